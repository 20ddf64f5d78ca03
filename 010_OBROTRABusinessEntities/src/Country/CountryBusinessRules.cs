/*
 * Serves country lists and a country check from the data access layer. Only the parameterless list
 * goes through DBUtils.DSTranslate, keyed on IDCountry. The culture overload and the PT check
 * return the data access result unchanged.
 */
using System.Data;
using OBROTRA.DataAccess.Country;
using OBROTRA.Util;


namespace OBROTRA.BusinessEntities.Country
{
    public class CountryBusinessRules
    {
        public static DataSet GetAllCountry()
        {
            DataSet dsCountry = CountryDataAccess.GetAllCountry();

            return DBUtils.DSTranslate(dsCountry, "Country", "IDCountry", "Country");
        }

        public static DataSet GetAllCountry(string CultureKey)
        {
            return CountryDataAccess.GetAllCountry(CultureKey);
        }

        public static bool CountryIsPT(int iDCountry)
        {
            return CountryDataAccess.CountryIsPT(iDCountry);
        }
    }
}
