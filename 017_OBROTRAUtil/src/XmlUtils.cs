using System.Text;
using System.Xml;

namespace OBROTRA.Util
{
    public static class XmlUtils
    {
        /// <summary>True when the file exists and parses as XML.</summary>
        public static bool IsValidXml(string fileName)
        {
            try
            {
                new XmlDocument().Load(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Drops the characters that XML 1.0 does not allow (control characters, lone surrogates, FFFE/FFFF).</summary>
        public static string RemoveInvalidXmlChars(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                    sb.Append(c).Append(text[++i]);
                else if (XmlConvert.IsXmlChar(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
