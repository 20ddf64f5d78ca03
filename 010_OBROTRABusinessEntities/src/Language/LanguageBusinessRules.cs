/*
 * Reads the language list from LanguageDataAccess in two forms. GetAllLanguage returns a DataSet
 * that has been passed through DBUtils.DSTranslate. GetAll builds a list of Language objects row
 * by row from a data reader, and takes each description from a resource string keyed by the
 * language ID, with the stored name passed as the second argument.
 */
using System.Data;
using System.Collections.Generic;
using OBROTRA.Util;
using OBROTRA.DataAccess.Language;

namespace OBROTRA.BusinessEntities.Language
{
    using BusinessObjects = OBROTRA.BusinessObjects.Language;
    using DataAccess = OBROTRA.DataAccess.Language;

    public static class LanguageBusinessRules
    {
        public static DataSet GetAllLanguage()
        {
            DataSet ds = DataAccess.LanguageDataAccess.GetAllLanguage();
            // DSTranslate receives the table name "Language", the key column "IDLanguage" and the
            // column "Language"; DBUtils decides what is changed in the returned DataSet.
            return OBROTRA.Util.DBUtils.DSTranslate(ds, "Language", "IDLanguage", "Language");
        }

        public static List<BusinessObjects.Language> GetAll()
        {
            List<BusinessObjects.Language> list = new List<BusinessObjects.Language>();
            BusinessObjects.Language languageLocal;

            // The using block disposes the reader once the loop ends, and also when a column read
            // throws part way through.
            using (IDataReader datareader = DataAccess.LanguageDataAccess.GetAll())
            {
                while (datareader.Read())
                {
                    languageLocal = new BusinessObjects.Language();

                    // Each column is copied only when it is not DBNull, so a null column leaves
                    // the new object's default value for that property.
                    if (!datareader.IsDBNull(datareader.GetOrdinal("IDLanguage")))
                        languageLocal.IDLanguage = datareader.GetInt32(datareader.GetOrdinal("IDLanguage"));

                    if (!datareader.IsDBNull(datareader.GetOrdinal("Language")))
                        languageLocal.Description = DBUtils.GetResourceString("Language_Language_" + datareader.GetInt32(datareader.GetOrdinal("IDLanguage")), datareader.GetString(datareader.GetOrdinal("Language")));

                    if (!datareader.IsDBNull(datareader.GetOrdinal("HasTranslation")))
                        languageLocal.HasTranslation = datareader.GetBoolean(datareader.GetOrdinal("HasTranslation"));

                    if (!datareader.IsDBNull(datareader.GetOrdinal("CultureKey")))
                        languageLocal.CultureKey = datareader.GetString(datareader.GetOrdinal("CultureKey"));

                    list.Add(languageLocal);
                }
            }

            return list;
        }
    }
}
