/*
 * Builds display lists from an int-based enum, pairing each member's value with a label that is
 * either looked up through DBUtils.stringTranslateWithPrefix or left as the raw member name. The
 * short overloads call the three-argument EnumToList with no prefix, so the prefix becomes the
 * enum's simple type name. EnumNamesToList returns labels only and passes the unshortened type
 * string as its prefix.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.Util
{
    public class EnumCollection
    {
        public const string KEY = "Key";
        public const string VALUE = "Value";
        public const string NONE = "NONE";

        /// <summary>
        /// Looks up labels by each member's numeric value, as a string.
        /// </summary>
        public static List<KeyValuePair<int, string>> EnumToList(Type enumType)
        {
            return EnumToList(enumType, null, KEY);
        }

        /// <summary>
        /// Looks up labels by each member's name instead of its number.
        /// </summary>
        public static List<KeyValuePair<int, string>> EnumToListTransLatedByValue(Type enumType)
        {
            return EnumToList(enumType, null, VALUE);
        }

        public static List<KeyValuePair<int, string>> EnumToList(Type enumType, string prefix, string translateBy)
        {
            if (!enumType.IsEnum)
            {
                throw new InvalidCastException("EnumCollection only supports ‘enum’ types.");
            }
            List<KeyValuePair<int, string>> theReturnResult = new List<KeyValuePair<int, string>>();
            string[] Names = Enum.GetNames(enumType);
            int[] Values = (int[])Enum.GetValues(enumType);
            if (String.IsNullOrEmpty(prefix))
            {
                // No Prefix given, prepend the Enum
                prefix = enumType.ToString();
                if (prefix.Contains("."))
                {
                    // Keeps only the text after the last dot, so a type string "A.B.Color" gives
                    // the prefix "Color".
                    prefix = prefix.Substring(prefix.LastIndexOf(".") + 1);
                }
            }
            // A null translateBy throws here, before any mode is chosen.
            if (translateBy.Equals(KEY)) {
                for (int I = 0; I <= Names.Length - 1; I++)
                {
                    // A member with value 2 is looked up with the key "2".
                    theReturnResult.Add(new KeyValuePair<int, string>(Values[I], DBUtils.stringTranslateWithPrefix(prefix, Values[I].ToString(), Names[I])));
                }
                return theReturnResult;
            } else if (translateBy.Equals(VALUE)) {
                for (int I = 0; I <= Names.Length - 1; I++)
                {
                    theReturnResult.Add(new KeyValuePair<int, string>(Values[I], DBUtils.stringTranslateWithPrefix(prefix, Names[I], Names[I])));
                }         
                return theReturnResult;
            }
            else if (translateBy.Equals(NONE))
            {
                for (int I = 0; I <= Names.Length - 1; I++)
                {
                    theReturnResult.Add(new KeyValuePair<int, string>(Values[I], Names[I]));
                }
                return theReturnResult;
            }
            else throw new Exception("No valid translation was selected.");

        }

        public static List<String> EnumNamesToList(Type enumType)
        {
            if (!enumType.IsEnum)
            {
                throw new InvalidCastException("EnumCollection only supports ‘enum’ types.");
            }
            List<String> theReturnResult = new List<String>();
            string[] Names = Enum.GetNames(enumType);
            int[] Values = (int[])Enum.GetValues(enumType);
            for (int I = 0; I <= Names.Length - 1; I++)
            {
                // Unlike EnumToList, the prefix keeps the namespace, so lookups use a different
                // prefix.
                theReturnResult.Add(DBUtils.stringTranslateWithPrefix(enumType.ToString(), Values[I].ToString(), Names[I]));
            }
            return theReturnResult;
        }
    }
}
