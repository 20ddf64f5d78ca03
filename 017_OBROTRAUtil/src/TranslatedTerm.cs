/*
 * Groups an original text, its translated text and a key, within this assembly.
 */
namespace OBROTRA.Util
{
    internal struct TranslatedTerm
    {
        public string OriginalText;
        public string TranslatedText;
        public string Key;
    }
}
