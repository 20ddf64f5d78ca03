/*
 * Reads application options held by the WinApplicationContext singleton and converts their Value
 * to int, bool or decimal. Each method casts the entry for the given EnumOption to objOption and
 * returns a fallback when Value is null. Otherwise it parses Value.ToString() and returns a
 * fallback when parsing fails. Only the int reader separates an unset value (null) from an
 * unparseable one (0).
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Facade;

namespace OBROTRA.Windows.Util
{
    public class OptionUtils
    {
        /// <summary>
        /// Context is fetched once, when the class is first used, and reused for every lookup.
        /// </summary>
        private static WinApplicationContext WinAppContext = WinApplicationContext.GetInstance();
        /// <summary>
        /// A null Value yields null; otherwise int.TryParse is used, so "12" gives 12 while "12.5"
        /// or "abc" give 0, not null.
        /// </summary>
        public static int? getIntDefaultValue(EnumOption enumOption)
        {

            if (((OBROTRA.BusinessObjects.Option.objOption)WinAppContext.Options[enumOption]).Value == null)
            {
                return null;
            }
            else
            {
                int iVal;
                if (int.TryParse(((OBROTRA.BusinessObjects.Option.objOption)WinAppContext.Options[enumOption]).Value.ToString(), out iVal))
                {
                    return iVal;
                }
                else
                {
                    return 0;
                }
            }

        }

        /// <summary>
        /// A null or unparseable Value yields false; bool.TryParse accepts "True" or "false" in any
        /// letter case but not "1" or "yes".
        /// </summary>
        public static bool getBooleanValue(EnumOption enumOption)
        {
            if (((OBROTRA.BusinessObjects.Option.objOption)WinAppContext.Options[enumOption]).Value == null)
            {
                return false;
            }
            else
            {
                bool bVal = false;
                // The TryParse result is ignored because a failed parse already leaves bVal false.
                bool.TryParse(((OBROTRA.BusinessObjects.Option.objOption)WinAppContext.Options[enumOption]).Value.ToString(), out bVal);
                return bVal;
            }
        }

        /// <summary>
        /// Unlike the int reader, a null Value returns 0 rather than null, so callers cannot tell
        /// an unset option from a zero one; parsing uses the current culture's number format.
        /// </summary>
        public static decimal getDecimalDefaultValue(EnumOption enumOption)
        {
            if (((OBROTRA.BusinessObjects.Option.objOption)WinAppContext.Options[enumOption]).Value == null)
            {
                return 0;
            }
            else
            {
                decimal dVal;
                if (decimal.TryParse(((OBROTRA.BusinessObjects.Option.objOption)WinAppContext.Options[enumOption]).Value.ToString(), out dVal))
                {
                    return dVal;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
