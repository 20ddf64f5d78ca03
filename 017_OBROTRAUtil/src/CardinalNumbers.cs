/*
 * Holds one culture's word tables for spelling numbers. The digit, teen, tens and hundreds arrays
 * are indexed by digit, and the scale arrays hold singular and plural scale words.
 */
namespace OBROTRA.Util
{
    public class CardinalNumbers
    {
        public string cultureKey;
        public string shundred;
        public string[] unit;
        public string[] dozen1;
        public string[] dozen2;
        public string[] hundred;
        public string[] singular;
        public string[] plural;
    }
}
