/*
 * Holds one setting with its key, description, EnumSetting identity, and separate default and
 * current values as strings.
 */
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Setting
{
    public class objSetting
    {
        #region "Properties"

        public int IDSetting { get; set; }
        public string Key { get; set; }
        public string DefaultValue { get; set; }
        public string Description { get; set; }
        public EnumSetting Setting { get; set; }
        public string Value { get; set; }

        #endregion
    }
}
