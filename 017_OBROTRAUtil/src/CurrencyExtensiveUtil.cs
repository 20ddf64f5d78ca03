/*
 * Spells an amount out in words, using word tables for each culture. CurrencyGetExtensive strips
 * separators and pads the digits so the first twelve hold the integer part, as four groups of
 * three, and the rest hold the decimals. For each nonzero group it appends hundred, tens, unit and
 * scale words, then the unit name, then the decimal words and the decimal name. The words come
 * from GetTranslatedCardinals. It looks up each base key through ResourcesManager for the
 * requested culture, falls back to built-in pt-PT or en-US words, and caches the result per
 * culture key in a static list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Resources;

namespace OBROTRA.Util
{
    public class CurrencyExtensiveUtil
    {
        #region Fields
        /// <summary>
        /// Tables already built, one per culture key; filled only by GetTranslatedCardinals and
        /// never cleared, so a cached culture is not looked up again.
        /// </summary>
        private static List<CardinalNumbers> lstCardinalTranlated = null;
        #endregion

        #region Properties
        /// <summary>
        /// Creates the list on first access, so code that goes through this property never sees
        /// null.
        /// </summary>
        private static List<CardinalNumbers> CardinalTranlatedList
        {
            get
            {
                if (CurrencyExtensiveUtil.lstCardinalTranlated == null)
                {
                    CurrencyExtensiveUtil.lstCardinalTranlated = new List<CardinalNumbers>();
                }

                return CurrencyExtensiveUtil.lstCardinalTranlated;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds a fresh table whose entries are resource keys, not words; GetTranslatedCardinals
        /// replaces each key with its looked-up text. The digit arrays have an empty entry at index
        /// 0, and the scale arrays run billions, millions, thousands, then an empty entry for the
        /// units group.
        /// </summary>
        private static CardinalNumbers GetBaseCardinalNumber()
        {
            var cardinalNumber = new CardinalNumbers
            {
                unit = new string[] { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" },
                dozen1 = new string[] { "", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" },
                dozen2 = new string[] { "", "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" },
                hundred = new string[] { "", "OneHundred", "TwoHundred", "ThreeHundred", "FourHundred", "FiveHundred", "SixHundred", "SevenHundred", "EightHundred", "NineHundred" },
                plural = new string[] { "Billions", "Millions", "Thousands", "" },
                singular = new string[] { "Billion", "Million", "Thousand", "" },
                shundred = "OnlyHundred"
            };

            return cardinalNumber;
        }

        /// <summary>
        /// Fallback Portuguese words used when a lookup comes back empty. Each piece carries its
        /// own leading space and joining "e", so concatenation gives forms like " e cento e vinte e
        /// três"; CurrencyGetExtensive strips the "e " left at the front.
        /// </summary>
        private static CardinalNumbers GetCardinalNumberPtPT()
        {
            var cardinalNumber = new CardinalNumbers
            {
                cultureKey = "pt-PT",
                unit = new string[] { "", " e um", " e dois", " e três", " e quatro", " e cinco", " e seis", " e sete", " e oito", " e nove" },
                dozen1 = new string[] { "", " e onze", " e doze", " e treze", " e quatorze", " e quinze", " e dezesseis", " e dezessete", " e dezoito", " e dezenove" },
                dozen2 = new string[] { "", " e dez", " e vinte", " e trinta", " e quarenta", " e cinquenta", " e sessenta", " e setenta", " e oitenta", " e noventa" },
                hundred = new string[] { "", " e cento", " e duzentos", " e trezentos", " e quatrocentos", " e quinhentos", " e seiscentos", " e setecentos", " e oitocentos", " e novecentos" },
                plural = new string[] { " biliões", " milhões", " mil", "" },
                singular = new string[] { " bilião", " milhão", " mil", "" },
                shundred = " e cem"
            };

            return cardinalNumber;
        }

        /// <summary>
        /// Fallback English words used when a lookup comes back empty; each has a leading space so
        /// pieces join directly, e.g. " one hundred" + " twenty" + " three".
        /// </summary>
        private static CardinalNumbers GetCardinalNumberEnUS()
        {
            var cardinalNumber = new CardinalNumbers
            {
                cultureKey = "en-US",
                unit = new string[] { "", " one", " two", " three", " four", " five", " six", " seven", " eight", " nine" },
                dozen1 = new string[] { "", " eleven", " twelve", " thirteen", " fourteen", " fifteen", " sixteen", " seventeen", " eighteen", " nineteen" },
                dozen2 = new string[] { "", " ten", " twenty", " thirty", " forty", " fifty", " sixty", " seventy", " eighty", " ninety" },
                hundred = new string[] { "", " one hundred", " two hundred", " three hundred", " four hundred", " five hundred", " six hundred", " seven hundred", " eight hundred", " nine hundred" },
                plural = new string[] { " billions", " millions", " thousands", "" },
                singular = new string[] { " billion", " million", " thousand", "" },
                shundred = " one hundred"
            };

            return cardinalNumber;
        }
        #endregion

        #region Methods
        /// <summary>
        /// All dots and commas are removed and the digits are split by position, so value must
        /// carry exactly decPlace decimal digits and at most twelve integer digits. With decPlace
        /// 2, "1.234,56" becomes "00000000123456", which gives integer part 1234 and decimals 56.
        /// Returns empty text for a zero amount.
        /// </summary>
        public static string CurrencyGetExtensive(string value, int decPlace, string extensiveUnit, string extensiveDec, string cultureKey)
        {
            // Declared outside the try so the catch can return the text built so far.
            string value_Extensive = "";

            try
            {
                value = value.Replace(" ", string.Empty);
                CardinalNumbers cardNumbers = GetTranslatedCardinals(cultureKey);

                string strValue;
                int intDecPlace = decPlace - 2;

                string NumStr = value.Replace(",", "").Trim();
                // Padding to 14 + (decPlace - 2), that is 12 + decPlace, puts the integer part in
                // the first twelve characters whatever the number of decimals.
                NumStr = NumStr.Replace(".", "").PadLeft(14 + intDecPlace, '0');
                // Integer words are built only for a nonzero integer part, so an amount below one
                // yields just the decimal words.
                if (Int64.Parse(NumStr.Substring(0, 12)) > 0)
                {
                    // Indexes 0 to 3 are the billions, millions, thousands and units groups; an
                    // all-zero group adds nothing, not even a scale word.
                    for (int index = 0; index < 4; index++)
                    {
                        strValue = NumStr.Substring(index * 3, 3);
                        if (Int32.Parse(strValue) != 0)
                        {
                            // Exactly 100 takes the standalone word, because the hundred table's
                            // entry is the form that is followed by further digits ("cento"
                            // against "cem" in the Portuguese fallback).
                            if (Int32.Parse(strValue.Substring(0, 3)) == 100)
                                value_Extensive = value_Extensive + cardNumbers.shundred;
                            else
                            {
                                value_Extensive = value_Extensive + cardNumbers.hundred[Int32.Parse(strValue.Substring(0, 1))];

                                // Last two digits 11 to 19 take one teen word indexed by the last
                                // digit, so 115 gives hundred[1] + dozen1[5]. Ten and 20 to 99
                                // take the tens-plus-unit branch, where 10 is dozen2[1] followed
                                // by the empty unit[0].
                                if (Int32.Parse(strValue.Substring(1, 2)) > 10 && Int32.Parse(strValue.Substring(1, 2)) < 20)
                                    value_Extensive = value_Extensive + cardNumbers.dozen1[Int32.Parse(strValue.Substring(2, 1))];
                                else
                                {
                                    value_Extensive = value_Extensive + cardNumbers.dozen2[Int32.Parse(strValue.Substring(1, 1))];
                                    value_Extensive = value_Extensive + cardNumbers.unit[Int32.Parse(strValue.Substring(2, 1))];
                                }
                            }

                            // The tail from this group onward, minus the group's own leading
                            // digits, less two characters, gives a length used to pick the
                            // scale word. For "000001000000" at index 1 the tail "001000000" plus
                            // two decimals becomes "00000000" after removing "001", so the length
                            // of 6 falls in the millions range. Only the group's own three digits
                            // are removed, so repeated digit groups do not change the scale
                            // chosen.
                            string strNoValue = NumStr.Substring(index * 3, NumStr.Length - (index * 3));
                            strNoValue = strNoValue.Substring(strValue.Length);
                            strNoValue = strNoValue.Substring(0, strNoValue.Length - 2);
                            // With decPlace 2 the lengths for indexes 0 to 3 are 9, 6, 3 and 0;
                            // decPlace 3 gives 10, 7, 4 and 1, which fall in the same bands. The
                            // units group matches no band and gets no scale word.
                            if (strNoValue.Length >= 9)
                                if (Int32.Parse(strValue) == 1)
                                    value_Extensive = value_Extensive + cardNumbers.singular[0];
                                else
                                    value_Extensive = value_Extensive + cardNumbers.plural[0];
                            else if (strNoValue.Length >= 6 && strNoValue.Length <= 8)
                            {
                                // A group of exactly 1 takes the singular scale word, any other
                                // count the plural.
                                if (Int32.Parse(strValue) == 1)
                                    value_Extensive = value_Extensive + cardNumbers.singular[1];
                                else
                                    value_Extensive = value_Extensive + cardNumbers.plural[1];
                            }
                            else if (strNoValue.Length >= 3 && strNoValue.Length <= 5)
                            {
                                // Thousands always use the singular entry, which is the same word,
                                // "mil", for one or many in the Portuguese fallback.
                                value_Extensive = value_Extensive + cardNumbers.singular[2];

                                // Drops the "um" so one thousand reads "mil" rather than "um mil"
                                // in the Portuguese words; this matches only when the billions and
                                // millions groups are zero.
                                if (value_Extensive == " e um mil")
                                    value_Extensive = " e mil";
                            }
                        }
                    }
                    // Both branches append the same unit name, so the count does not change its
                    // form.
                    if (Int64.Parse(NumStr.Substring(0, 12)) > 1)
                        value_Extensive = value_Extensive + " " + extensiveUnit;
                    else
                        value_Extensive = value_Extensive + " " + extensiveUnit;
                }

                // The decimals are the decPlace characters after the first twelve, e.g. "05" from
                // "00000000110005".
                strValue = NumStr.Substring(12, decPlace);
                if (Int32.Parse(strValue) > 0)
                {
                    // This compares the whole decimal string with the 11 to 19 range. With
                    // decPlace 2 that means cents 11 to 19. With three decimal places such values
                    // start with 0, so dozen1 is indexed from the last digit.
                    if (Int32.Parse(strValue.Substring(0, decPlace)) > 10 && Int32.Parse(strValue.Substring(0, decPlace)) < 20)
                        value_Extensive = value_Extensive + cardNumbers.dozen1[Int32.Parse(strValue.Substring(decPlace - 1, 1))];
                    else
                    {
                        // With decPlace 2, "05" gives the empty dozen2[0] plus unit[5], and "45"
                        // gives dozen2[4] plus unit[5].
                        value_Extensive = value_Extensive + cardNumbers.dozen2[Int32.Parse(strValue.Substring(0, 1))];

                        if (strValue.Length > 1)
                            value_Extensive = value_Extensive + cardNumbers.unit[Int32.Parse(strValue.Substring(1, 1))];

                        if (strValue.Length > 2)
                            value_Extensive = value_Extensive + cardNumbers.unit[Int32.Parse(strValue.Substring(2, 1))];
                    }

                    if (Int32.Parse(strValue) > 1)
                        value_Extensive = value_Extensive + " " + extensiveDec;
                    else
                        value_Extensive = value_Extensive + " " + extensiveDec;
                }

                // Every piece starts with a space, and the Portuguese pieces also with a joining
                // "e", so both are removed before the first letter is capitalised. With the en-US
                // fallback words, 1,100.05 becomes "One thousand one hundred", the unit name,
                // "five", then the decimal name.
                if (value_Extensive != "")
                {
                    value_Extensive = value_Extensive.TrimStart();
                    // Only the exact key "en-US" skips removing a leading "e ".
                    if (cultureKey != "en-US")
                    {
                        if (value_Extensive.StartsWith("e "))
                        {
                            value_Extensive = value_Extensive.Substring(2);
                        }
                    }
                    value_Extensive = Char.ToUpper(value_Extensive[0]) + value_Extensive.Substring(1);
                }
                else
                    value_Extensive = "";

                return value_Extensive;
            }
            catch
            {
                // Any exception ends here and returns the text built before it, often empty.
                // Causes include a non-digit character making a Parse call throw, a null value, or
                // a failure inside GetTranslatedCardinals.
                return value_Extensive;
            }
        }

        /// <summary>
        /// Returns the cached table for cultureKey or builds one, looking each base key up in that
        /// culture. Empty results take the pt-PT fallback when the key starts with "pt" and the
        /// en-US fallback otherwise. The table is cached only after every lookup succeeds, so a
        /// failed build is retried on the next call.
        /// </summary>
        private static CardinalNumbers GetTranslatedCardinals(string cultureKey)
        {
            CardinalNumbers transledCardinalsByCulture = CardinalTranlatedList.Find(c => c.cultureKey == cultureKey);

            if (transledCardinalsByCulture == null)
            {
                transledCardinalsByCulture = CurrencyExtensiveUtil.GetBaseCardinalNumber();
                transledCardinalsByCulture.cultureKey = cultureKey;

                CardinalNumbers cardinalNumbersFadder = null;
                if (cultureKey.StartsWith("pt"))
                {
                    cardinalNumbersFadder = CurrencyExtensiveUtil.GetCardinalNumberPtPT();
                }
                else
                {
                    cardinalNumbersFadder = CurrencyExtensiveUtil.GetCardinalNumberEnUS();
                }

                // Created before the try, so if this constructor throws, ResourcesManager has not
                // been changed and the exception reaches the caller's catch.
                CultureInfo cultureTranslated = new CultureInfo(transledCardinalsByCulture.cultureKey);
                // Given a starting value so the finally block has a culture to restore even if
                // reading CurrentCulture throws.
                var oldCulture = ResourcesManager.getPTCulture;
                try
                {
                    oldCulture = ResourcesManager.CurrentCulture;

                    // The manager's culture is shared state: it is switched to the target culture
                    // for the lookups and set back in finally, with ReleaseResources called before
                    // each change.
                    ResourcesManager.ReleaseResources();
                    ResourcesManager.CurrentCulture = cultureTranslated;
                    transledCardinalsByCulture.shundred = ResourcesManager.Instance.GetString(transledCardinalsByCulture.shundred, cultureTranslated);
                    if (System.String.IsNullOrEmpty(transledCardinalsByCulture.shundred))
                        transledCardinalsByCulture.shundred = cardinalNumbersFadder.shundred;
                    // A leading space is forced because CurrencyGetExtensive joins words with no
                    // separator.
                    if (!transledCardinalsByCulture.shundred.StartsWith(" "))
                        transledCardinalsByCulture.shundred = " " + transledCardinalsByCulture.shundred;

                    // Each array is filled in place; the base arrays are new on every build, so no
                    // two cached tables share them.
                    transledCardinalsByCulture.dozen1 = CurrencyExtensiveUtil.TranslateStringList(transledCardinalsByCulture.dozen1, cardinalNumbersFadder.dozen1, cultureTranslated);
                    transledCardinalsByCulture.dozen2 = CurrencyExtensiveUtil.TranslateStringList(transledCardinalsByCulture.dozen2, cardinalNumbersFadder.dozen2, cultureTranslated);
                    transledCardinalsByCulture.hundred = CurrencyExtensiveUtil.TranslateStringList(transledCardinalsByCulture.hundred, cardinalNumbersFadder.hundred, cultureTranslated);
                    transledCardinalsByCulture.plural = CurrencyExtensiveUtil.TranslateStringList(transledCardinalsByCulture.plural, cardinalNumbersFadder.plural, cultureTranslated);
                    transledCardinalsByCulture.singular = CurrencyExtensiveUtil.TranslateStringList(transledCardinalsByCulture.singular, cardinalNumbersFadder.singular, cultureTranslated);
                    transledCardinalsByCulture.unit = CurrencyExtensiveUtil.TranslateStringList(transledCardinalsByCulture.unit, cardinalNumbersFadder.unit, cultureTranslated);

                    CurrencyExtensiveUtil.CardinalTranlatedList.Add(transledCardinalsByCulture);
                }
                finally
                {
                    ResourcesManager.ReleaseResources();
                    ResourcesManager.CurrentCulture = oldCulture;
                }
            }

            return transledCardinalsByCulture;
        }

        /// <summary>
        /// Replaces each key in lstCardinals with its text in culture, in place, and returns the
        /// same array. An empty or null lookup takes the fallback at the same index, so
        /// lstDefaultTranslated must be at least as long. A space is added only where the fallback
        /// starts with one, so empty fallback entries do not gain a space.
        /// </summary>
        private static string[] TranslateStringList(string[] lstCardinals, string[] lstDefaultTranslated, CultureInfo culture)
        {
            int index = 0;
            foreach (string cardinal in lstCardinals)
            {
                lstCardinals[index] = ResourcesManager.Instance.GetString(cardinal, culture);
                if (String.IsNullOrEmpty(lstCardinals[index]))
                {
                    lstCardinals[index] = lstDefaultTranslated[index];
                }

                if (lstDefaultTranslated[index].StartsWith(" ") && !lstCardinals[index].StartsWith(" "))
                {
                    lstCardinals[index] = " " + lstCardinals[index];
                }

                index++;
            }

            return lstCardinals;
        }
        #endregion
    }
}
