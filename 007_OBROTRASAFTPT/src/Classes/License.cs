/*
 * Checks and records licences for two modules, the SAFT module and the certified-billing module,
 * keyed by company NIF. LicenceValid compares a stored activation key against an encrypted prefix
 * plus NIF. ExistFiles and LoadInformationFromFilesToBD find licence .dat files in a directory,
 * parse them, check the NIF and PUK, and insert licence rows for the matching companies. The
 * module string picks the prefixes and search pattern in each method. RequireLicenceFile exempts
 * companies whose database setup version is on a fixed list.
 */
using System;
using System.IO;
using System.Resources;
using System.Collections;
using System.Data;

using BE_License = OBROTRA.BusinessEntities.License;
using BE_Empresa = OBROTRA.BusinessEntities.Empresa;
using OBROTRA.Util;
using BridaNor;
using BC_License = OBROTRA.BusinessComponents.License;

namespace OBROTRA.SAFTPT.Classes
{
    /// <summary>
    /// All members are static and share only the constants below. Callers pass "SAFT" or
    /// "CERTIFIEDBILLING" as the module in any letter case, because each switch upper-cases its
    /// input.
    /// </summary>
    public class License
    {
        #region Constantes
        /// <summary>
        /// The SAFT file pattern is the file prefix plus the extension. The activation-key prefix
        /// adds a trailing '-' so that the NIF can later be cut off after the last '-'.
        /// </summary>
        public const string LICENCEFILESAFT_EXTENSION = ".dat";
        public const string MODULEKEY = "SAFT";
        public const string SEARCH_LICENCEFILESAFT = "SAFT*.dat";
        public const string LICENCEFILESAFT_PREFIX = "SAFT";
        public const string ACTIVATIONKEY_PREFIX = "SAFT-";

        /// <summary>
        /// Certified-billing constants follow the same prefix, pattern and '-' separator layout as
        /// the SAFT ones.
        /// </summary>
        public const string MODULEKEY_CERTIFIEDBILLING = "CERTIFICADO";
        public const string SEARCH_CERTIFIEDBILLING = "CERTIFICADO*.dat";
        public const string LICENCEFILECERTIFICADA_PREFIX = "CERTIFICADO";
        public const string ACTIVATIONKEYCERTIFICADA_PREFIX = "CERTIFICADO-";
        #endregion

        /// <summary>
        /// Returns true when the company's stored activation key for the module matches the key
        /// built from the prefix and a NIF. Returns false when no key is stored.
        /// </summary>
        public static bool LicenceValid(string sModule, int iIDEmpresa, string sNIF)
        {
            bool isValid = false;
            string sActivationKeyPrefix = "";
            string sModuleKeyName = "";

            // Any other module value leaves both the prefix and the module name empty, so the key
            // lookup and the comparisons run with empty strings.
            switch ( sModule.ToUpper()) 
            { 
                case MODULEKEY:
                    sActivationKeyPrefix = ACTIVATIONKEY_PREFIX;
                    sModuleKeyName = MODULEKEY;
                    break;
                case "CERTIFIEDBILLING":
                    sActivationKeyPrefix = ACTIVATIONKEYCERTIFICADA_PREFIX;
                    sModuleKeyName = MODULEKEY_CERTIFIEDBILLING;
                    break;
            
            }
            string sActivationKey = BE_License.LicenseBusinessRules.GetActivationKey(sNIF, iIDEmpresa, sModuleKeyName);
            if (!string.IsNullOrEmpty(sActivationKey))
            {
                // Primary check: for NIF "123 456 789" under SAFT, the expected key is
                // Encrypt("SAFT-123456789"), with spaces removed before encrypting.
                if (sActivationKey != Cryptography.Encrypt(sActivationKeyPrefix + sNIF.Replace(" ", "")))
                {
                    // Fallback when the stored key does not match the NIF passed in. It decrypts
                    // the key, takes the text after its last '-' as the NIF, and accepts the key
                    // if re-encrypting the prefix plus that NIF gives the same stored string.
                    string sActivationKeyDecrypt = Cryptography.Decrypt(sActivationKey);
                    string sActivationNIF = sActivationKeyDecrypt.Substring(sActivationKeyDecrypt.LastIndexOf("-") + 1);
                    if (sActivationKey == Cryptography.Encrypt(sActivationKeyPrefix + sActivationNIF))
                    {
                        isValid = true;
                    }
                }
                else
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Method that check if there are any license files modulo specified in the paramater
        /// </summary>
        /// <param name="sModuleKey">Module KEY</param>
        /// <returns>True if there is any licence</returns>
        public static bool ExistFiles(string sModuleKey)
        {
            bool fileIsAvailable = false;
            string[] licenciesFiles = null;

            // The search always covers the application base directory. GetFileSystemEntries also
            // returns directories whose names fit the pattern.
            switch (sModuleKey.ToUpper()) 
            {
                case MODULEKEY:
                    licenciesFiles = System.IO.Directory.GetFileSystemEntries(AppDomain.CurrentDomain.BaseDirectory, SEARCH_LICENCEFILESAFT);
                    break;
                case "CERTIFIEDBILLING":
                    licenciesFiles = System.IO.Directory.GetFileSystemEntries(AppDomain.CurrentDomain.BaseDirectory, SEARCH_CERTIFIEDBILLING);
                    break;
            }

            // True as soon as at least one entry matches the module's pattern.
            if (licenciesFiles.Length > 0)
            {
                fileIsAvailable = true;
            }

            return fileIsAvailable;
        }

        /// <summary>
        /// Method that load information from all files
        /// in the current directory to the table License
        /// </summary>
        public static void LoadInformationFromFilesToBD(string sModuleKey)
        {
            // Delegates to the two-argument overload using the application base directory.
            string sFileLocation = AppDomain.CurrentDomain.BaseDirectory;
            LoadInformationFromFilesToBD(sFileLocation, sModuleKey);
        }

        /// <summary>
        /// Method that load information from all files
        /// in the directory to the table License
        /// </summary>
        /// <param name="sFileLocation">Files dir locations</param>
        /// <param name="sModule">If it is SAFT o CERTIFIEDBILLING</param>
        public static void LoadInformationFromFilesToBD(string sFileLocation, string sModule)
        {
            string[] licenciesFiles = null;
            int iModuleID = -1;
            string sActivationKeyPrefix = "";
            string sModuleKeyName = "";

            try
            {   
                // Both null and empty fall back to the application base directory.
                if (String.IsNullOrEmpty(sFileLocation))
                {
                    sFileLocation = AppDomain.CurrentDomain.BaseDirectory;
                }

                // Chooses the file search pattern, the module name used for the module ID lookup,
                // and the prefix used when building keys for PIN-plus companies.
                switch (sModule.ToUpper()) 
                { 
                    case MODULEKEY:
                        licenciesFiles = System.IO.Directory.GetFileSystemEntries(sFileLocation, SEARCH_LICENCEFILESAFT);
                        sModuleKeyName = MODULEKEY;
                        sActivationKeyPrefix = ACTIVATIONKEY_PREFIX;
                        break;
                    case "CERTIFIEDBILLING":
                        licenciesFiles = System.IO.Directory.GetFileSystemEntries(sFileLocation, SEARCH_CERTIFIEDBILLING);
                        sModuleKeyName = MODULEKEY_CERTIFIEDBILLING;
                        sActivationKeyPrefix = ACTIVATIONKEYCERTIFICADA_PREFIX;
                        break;
                }

                // Resolved once per call and stamped on every licence row this call inserts.
                iModuleID = BE_License.ModuleBusinessRules.GetIDModule(sModuleKeyName);   

                // Each file must have at least four lines: PUK, owner NIF, install ID and
                // activation key, each written as name=value. A shorter file throws and stops the
                // whole load.
                foreach (string sFile in licenciesFiles)
                {
                    // ler o conteudo do ficheiro
                    string[] sFileContent = System.IO.File.ReadAllLines(sFile);

                    // armazenar valores a introduzir na Licença
                    string sPUK = sFileContent[0].Substring(sFileContent[0].LastIndexOf("=") + 1).Trim();
                    // The first three values take the text after the last '=' on their line.
                    string sNIFProp = sFileContent[1].Substring(sFileContent[1].LastIndexOf("=") + 1).Trim();
                    string sInstallStudioID = sFileContent[2].Substring(sFileContent[2].LastIndexOf("=") +1).Trim();
                    // The activation key takes the text after the first '=', so any '=' characters
                    // inside the key itself are kept.
                    String sTmpActivationKey = sFileContent[3].Substring(sFileContent[3].IndexOf('=') + 1).Trim();
                    
                    try
                    {
                        // The NIF used for checking comes from the decrypted key, the text after
                        // its last '-', not from the owner NIF line.
                        string sTmpActivationKeyDecrypt = Cryptography.Decrypt(sTmpActivationKey);
                        string sTmpActivationNIF = sTmpActivationKeyDecrypt.Substring(sTmpActivationKeyDecrypt.LastIndexOf("-") +1);

                        // A licence is recorded only when the key's NIF is valid and the file's
                        // PUK is valid for that NIF. Otherwise the file is skipped without error.
                        if (OBROTRA.BusinessComponents.License.LicenseRules.IsNifValid(sTmpActivationNIF))
                            if (OBROTRA.BusinessComponents.License.LicenseRules.HavePUKValid(sTmpActivationNIF, sPUK))
                            {
                                //Actualizar os NIFs das empresas do SAFT
                                OBROTRA.BusinessComponents.License.LicenseRules.UpdateNIFs();

                                // For a PIN-plus PUK, a licence row is inserted for every company
                                // SelectAllCompanies returns for that PUK. Each row gets a freshly
                                // built key from the prefix and that company's NIF, not the key
                                // from the file.
                                if(OBROTRA.BusinessComponents.License.LicenseRules.IsPINPLUS(sPUK))
                                {                                        
                                    DataSet oDSCompanies = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.SelectAllCompanies(sPUK);
                                    // inserir informação para cada empresa
                                    foreach (DataRow oDRCompany in oDSCompanies.Tables[0].Rows)
                                    {
                                        try
                                        {
                                            // The install ID is upper-cased before storing. Any
                                            // failure on one company is rethrown and ends the load
                                            // for all remaining companies and files.
                                            OBROTRA.BusinessComponents.License.LicenseRules.InsertLicense(sInstallStudioID.ToUpper(), int.Parse(oDRCompany["EmpresaID"].ToString()), oDRCompany["NumContribuinte"].ToString(), Cryptography.Encrypt(sActivationKeyPrefix + oDRCompany["NumContribuinte"].ToString().Replace(" ", "")), true, iModuleID);
                                        }
                                        catch
                                        {
                                            throw;
                                        }
                                    }
                                }
                                else
                                {
                                    // Otherwise the file covers one company, found by the owner
                                    // NIF and PUK. The file's own encrypted key is stored, and
                                    // nothing is inserted when the ID is not positive.
                                    int iCompanyID = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.GetIDEmpresa(sNIFProp, sPUK);
                                    if (iCompanyID > 0)
                                    {
                                        OBROTRA.BusinessComponents.License.LicenseRules.InsertLicense(sInstallStudioID.ToUpper(), iCompanyID, sNIFProp, sTmpActivationKey, true, iModuleID);
                                    }
                                }
                            }
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Metodo que indica se é necessario um ficheiro de licença para seleccionar a empresa.
        /// Empresas criadas com as versões de BD_SETUP listadas não pedem licença para selecção.
        /// </summary>
        /// <param name="iIDEmpresa">identificacao da empresa na base de dados</param>
        /// <returns>true se pede ficheiro licença para selecção, false se não.</returns>
        public static bool RequireLicenceFile(int iIDEmpresa)
        { 
            // Defaults to requiring a file. Only an exact match of the company's setup version
            // string against the list below lifts the requirement.
            bool requireLicenceFile = true; // Dever sempre ser true, por defeito

            Hashtable htVersions = new Hashtable();

            // Guardar todas as versões da BD_SETUP 
            htVersions.Add("2.5.25", "2.5.25");
            htVersions.Add("2.5.27", "2.5.27");
            htVersions.Add("1.5.27", "1.5.27");
            htVersions.Add("2.5.29", "2.5.29");
            htVersions.Add("1.5.29", "1.5.29");
            htVersions.Add("2.5.31", "2.5.31");
            htVersions.Add("1.5.31", "1.5.31");
            htVersions.Add("2.5.35", "2.5.35");
            htVersions.Add("1.5.35", "1.5.35");
            htVersions.Add("1.6.01", "1.6.01");
            htVersions.Add("2.6.01", "2.6.01");

            try
            {
                // The lookup is an exact string match, so "1.6.1" would not match "1.6.01". A null
                // version makes ContainsKey throw, which the catch turns into true.
                if (htVersions.ContainsKey(OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.GetDBSetupVersion(iIDEmpresa)))    
                {
                    requireLicenceFile = false;
                }
                else
                {
                    requireLicenceFile = true;
                }
            }
            catch
            {
                // Any failure while reading the version means a licence file is required.
                requireLicenceFile = true;
            }

            return requireLicenceFile;
        }
    }
}
