/*
 * Forwards license operations to LicenseDataAccess unchanged: storing a license, fetching an
 * activation key by NIF, company and module key, and running SQL text.
 */
using OBROTRA.DataAccess.License;

namespace OBROTRA.BusinessEntities.License
{
    public class LicenseBusinessRules
    {

        public static void InsertLicense(string sModuleKey, int iIDEmpresa, string sNIF, string sActivationKey, bool bIsActive, int iIDModuleKey)
        {
            LicenseDataAccess.InsertLicense(sModuleKey, iIDEmpresa, sNIF, sActivationKey, bIsActive, iIDModuleKey);
        }

        public static string GetActivationKey(string sNIF, int iIDEmpresa, string sModuleKey)
        {
            return LicenseDataAccess.GetActivationKey( sNIF,  iIDEmpresa,  sModuleKey);
        }

        /// <summary>
        /// The statement text is handed to LicenseDataAccess exactly as received, and its string
        /// result is returned as is.
        /// </summary>
        public static string ExecuteSqlString(string sql)
        {
            return LicenseDataAccess.ExecuteSqlString(sql);
        }

        public static void SQLExecuteNonQuery(string sql)
        {
            LicenseDataAccess.SQLExecuteNonQuery(sql);
        }



    }
}
