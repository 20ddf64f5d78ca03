/*
 * Extends objSetting with a Control reference and gathers settings in a list that can be looked up
 * by key or by EnumSetting. Lookups return the first match, and the typed getters fall back to
 * false or 0.
 */
namespace OBROTRA.BusinessEntities.Setting
{
    using OBROTRA.BusinessObjects.Setting;
    using OBROTRA.Util.Enums;
    using System.Collections.Generic;

    public class Setting : objSetting
    {
        public object Control { get; set; }
    }

    public class SettingCollection : List<Setting>
    {
        /// <summary>
        /// Returns the first setting whose Key equals Name exactly (ordinal, case-sensitive), or
        /// null when none does.
        /// </summary>
        public Setting this[string Name]
        {
            get
            {
                return base.Find(delegate (Setting mySetting) {
                    return mySetting.Key == Name;
                });
            }
        }
        public Setting this[EnumSetting setting]
        {
            get
            {
                return base.Find(delegate (Setting mySetting) {
                    return mySetting.Setting == setting;
                });
            }
        }

        public bool Exists(EnumSetting setting)
        {
            return base.Exists(delegate (Setting mySetting) {
                return mySetting.Setting == setting;
            });
        }

        /// <summary>
        /// Reads the value as a bool. A missing setting, or text that TryParse rejects, gives
        /// false.
        /// </summary>
        public bool GetValue(EnumSetting setting)
        {
            bool retValue = false;
            if (Exists(setting))
            {
                bool.TryParse(this[setting].Value, out retValue);
            }
            return retValue;
        }

        /// <summary>
        /// Same for integers: a missing setting, non-numeric text or a number outside int range
        /// gives 0.
        /// </summary>
        public int GetValueInt(EnumSetting setting)
        {
            int retValue = 0;
            if (Exists(setting))
            {
                int.TryParse(this[setting].Value, out retValue);
            }
            return retValue;
        }
    }
}
