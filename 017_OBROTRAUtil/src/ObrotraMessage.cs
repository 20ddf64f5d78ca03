/*
 * Holds a numeric code, a key and a text as public fields, without behaviour.
 */
namespace OBROTRA.Util
{
    public class OBROTRAMessage
    {
        public int Code;
        public string Key;
        public string Text;
    }
}
