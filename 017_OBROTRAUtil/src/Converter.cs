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
        static bool IsEmpty(object value) => value == null || value is DBNull;

        public static int ToInt(this object value)
        {
            if (IsEmpty(value)) return 0;
            if (value is string s) return DBUtils.TryParseDefault(s.Trim(), 0);
            try { return Convert.ToInt32(value); }
            catch { return 0; }
        }

        public static string ToStr(this object value) => IsEmpty(value) ? string.Empty : value.ToString();

        public static decimal ToDecimal(this object value)
        {
            if (IsEmpty(value)) return 0m;
            if (value is string s) return DBUtils.TryParseDefault(s.Trim(), 0m);
            try { return Convert.ToDecimal(value); }
            catch { return 0m; }
        }

        /// <summary>Text "true"/"false" or a number (non-zero is true).</summary>
        public static bool ToBool(this object value)
        {
            if (IsEmpty(value)) return false;
            if (value is string s) return DBUtils.TryParseDefault(s.Trim(), DBUtils.TryParseDefault(s.Trim(), 0) != 0);
            try { return Convert.ToBoolean(value); }
            catch { return false; }
        }

        public static DateTime ToDateTime(this object value)
        {
            if (IsEmpty(value)) return DateTime.MinValue;
            if (value is DateTime d) return d;
            return DateTime.TryParse(value.ToString(), out d) ? d : DateTime.MinValue;
        }

        /// <summary>The first run of digits in the text as a number, 0 when there is none.</summary>
        public static int StringToInt(string value) => DBUtils.TryParseDefault(DBUtils.GetNumericValuesFromString(value ?? string.Empty), 0);

        /// <summary>The first length characters, or the whole text when it is shorter.</summary>
        public static string Left(string value, int length)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            return value.Length <= length ? value : value.Substring(0, length);
        }

        /// <summary>Keeps only the digits, e.g. a tax number "PT 501 234 567" gives "501234567".</summary>
        public static string removeNonNumericCharacter(string value) => value == null ? string.Empty : Regex.Replace(value, @"\D", string.Empty);

        public static string RemoveXmlInvalidChars(string value) => XmlUtils.RemoveInvalidXmlChars(value);
    }
}
