using OBROTRA.Util.Enums;
using OBROTRA.BusinessEntities.Seguranca;


namespace OBROTRA.BusinessComponents.Security
{
    public class Permission
    {
        public Permission()
        {
        }
    }
}
