/*
 * Declares a class whose only member is an empty constructor.
 */
using OBROTRA.Util.Enums;


namespace OBROTRA.BusinessComponents.Security
{
    public class Permission
    {
        public Permission()
        {
        }
    }
}
