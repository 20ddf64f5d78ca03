/*
 * Holds one option as a Key and Value string pair within an option group, with Option typing it by
 * EnumOption.
 */
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Option
{
    public class objOption
    {
        #region "Properties"

        public int IDOption { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public int IDOptionGroup { get; set; }
        public string Description { get; set; }
        public EnumOption Option {get; set;}

        #endregion
    }
}
