using System;
using System.Text.RegularExpressions;

namespace OBROTRA.Util
{
    /// <summary>
    /// Lenient conversions of database and grid values: null, DBNull and text that does not parse give the type's
    /// default (0, "", false, DateTime.MinValue). Also usable as extensions (value.ToInt(), value.ToStr()).
    /// </summary>
    public static class Converter
    {
        static bool IsEmpty(object value)
        {
            return value == null || value is DBNull;
        }

        public static int ToInt(this object value)
        {
            if (IsEmpty(value)) return 0;
            if (value is string) return DBUtils.TryParseDefault(((string)value).Trim(), 0);
            try { return Convert.ToInt32(value); }
            catch { return 0; }
        }

        public static string ToStr(this object value)
        {
            return IsEmpty(value) ? string.Empty : value.ToString();
        }

        public static decimal ToDecimal(this object value)
        {
            if (IsEmpty(value)) return 0m;
            if (value is string) return DBUtils.TryParseDefault(((string)value).Trim(), 0m);
            try { return Convert.ToDecimal(value); }
            catch { return 0m; }
        }

        /// <summary>Text "true"/"false" or a number (non-zero is true).</summary>
        public static bool ToBool(this object value)
        {
            if (IsEmpty(value)) return false;
            if (value is string)
            {
                string s = ((string)value).Trim();
                return DBUtils.TryParseDefault(s, DBUtils.TryParseDefault(s, 0) != 0);
            }
            try { return Convert.ToBoolean(value); }
            catch { return false; }
        }

        public static DateTime ToDateTime(this object value)
        {
            if (IsEmpty(value)) return DateTime.MinValue;
            if (value is DateTime) return (DateTime)value;
            DateTime d;
            return DateTime.TryParse(value.ToString(), out d) ? d : DateTime.MinValue;
        }

        /// <summary>The first run of digits in the text as a number, 0 when there is none.</summary>
        public static int StringToInt(string value)
        {
            return DBUtils.TryParseDefault(DBUtils.GetNumericValuesFromString(value ?? string.Empty), 0);
        }

        /// <summary>The first length characters, or the whole text when it is shorter.</summary>
        public static string Left(string value, int length)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return value.Length <= length ? value : value.Substring(0, length);
        }

        /// <summary>Keeps only the digits, e.g. a tax number "PT 501 234 567" gives "501234567".</summary>
        public static string removeNonNumericCharacter(string value)
        {
            return value == null ? string.Empty : Regex.Replace(value, @"\D", string.Empty);
        }

        public static string RemoveXmlInvalidChars(string value)
        {
            return XmlUtils.RemoveInvalidXmlChars(value);
        }
    }
}
