/*
 * Holds the identity of the signed-in user and their company as public fields, filled once by the
 * constructor.
 */
using System;

namespace OBROTRA.Util
{
    public class UserContext
    {
        #region Class Interface

        public UserContext(string companyName, string companyTaxID, string countryISO, string companyAddress, int iDUser,
            string userName, string loginName, string loginDomain)
        {
            CompanyName = companyName;
            CompanyTaxID = companyTaxID;
            CountryISO = countryISO;
            CompanyAddress = companyAddress;

            IDUser = iDUser;
            UserName = userName;
            LoginName = loginName;
            LoginDomain = loginDomain;

            // Taken from the running machine rather than passed in. No field is validated, so null
            // arguments are stored as null.
            MachineName = System.Environment.MachineName;
        }
        #endregion

        #region Class Variable Declarations

        public string CompanyName;
        public string CompanyTaxID;
        public string CountryISO;
        public string CompanyAddress;

        public int IDUser;
        public string UserName;
        public string LoginName;
        public string LoginDomain;
        public string MachineName;

        #endregion
    }
}
