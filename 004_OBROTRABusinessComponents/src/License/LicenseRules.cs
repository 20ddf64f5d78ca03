/*
 * Holds static licensing checks for companies and modules: PIN prefix and per-machine PIN2
 * validation, module activation, and creating, reading and rewriting license files through
 * IntelliLock project files. Many members simply forward to business-rule classes in the entity
 * layer, while the rest combine several of those calls. License data travels as key/value pairs in
 * the project's LicenseInformation table under fixed keys such as "PIN", "End Date" and "PINID".
 * CreateLicenceFile writes these keys, ReadKeyLicenceFile looks them up and UpdateLicenceFile
 * overwrites them. The KL checks load a PinKLCollection into the shared static myPins field, and
 * each KL status check replaces it.
 */
using System;
using System.Collections;

using BridaNor;

using OBROTRA.Util.Enums;
using OBROTRA.Util;

using OBROTRA.BusinessEntities.PinKL;
using OBROTRA.BusinessEntities.Pin;
using PinData = OBROTRA.BusinessEntities.Pin.PinData;

namespace OBROTRA.BusinessComponents.License
{
    public class LicenseRules
    {
        /// <summary>
        /// Each member has an explicit number, so reordering the members keeps each key's value.
        /// </summary>
        public enum EnumModuleKey
        {
            ALERTS = 58,
            SAFT = 59,
            CONTRACT = 60,
            CERTIFIEDBILLING = 61
        }

        /// <summary>
        /// Shared by all callers and reassigned by every getKLLicenseStatus call, so it holds the
        /// collection from the most recent KL load.
        /// </summary>
        public static PinKLCollection myPins;

        public LicenseRules()
        {
        }

        /// <summary>
        /// Returns true only when more than one PIN is counted; zero or one PIN gives false.
        /// </summary>
        public static bool NumeroPinsValido()
        {
            if (PinBusinessRules.CountPins() > 1)
                return true;

            return false;
        }

        /// <summary>
        /// Accepts the company only if its PIN starts with one of three fixed five-character
        /// prefixes and a PIN2 for this machine can then be read back. On failure, sMensagem
        /// carries the reason in Portuguese. A PIN shorter than five characters makes Substring
        /// throw instead of returning false.
        /// </summary>
        public static bool EmpresaValida(int empresaID, out string sMensagem)
        {
            bool bRetorno = false;
            PinData data;
            Pin2Data data2;
            string sSistema = string.Empty;
            string sPIN2 = string.Empty;

            sMensagem = string.Empty;

            data = PinBusinessRules.GetPinByEmpresa(empresaID);

            if (data.Pin.ToString().Substring(0, 5) == "ABY33" || data.Pin.ToString().Substring(0, 5) == "ABY82" || data.Pin.ToString().Substring(0, 5) == "ABY73")
            {
                sSistema = SystemInfo.ComputerName;
                // PIN2 is machine name, a colon, then the company NC; for example, machine PC1
                // with NC 123 gives "PC1:123".
                sPIN2 = sSistema + ":" + OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.GetEmpresaNC(empresaID);

                Pin2BusinessRules.Actualiza(sSistema, sPIN2);

                // The lookup comes after Actualiza, so it reads whatever Actualiza left stored for
                // this PIN2.
                data2 = Pin2BusinessRules.GetPin2ByPin2(sPIN2);

                // A positive ID alone is not enough; the stored PIN2 must also equal the string
                // built above exactly.
                if (data2.Pin2ID > 0 && data2.Pin2 == sPIN2)
                    bRetorno = true;
                else
                    sMensagem = "Não foi possível obter um PIN2 válido. Corra a versão normal do KamaeGest neste computador.";
            }
            else
            {
                sMensagem = "O PIN que tem atribuído não lhe permite usar esta versão de KamaeGest.";
            }

            return bRetorno;
        }

        /// <summary>
        /// Fills the passed record in place and returns that same instance. PIN2 is first built as
        /// machine name plus NC and then replaced by the looked-up value, so it ends up holding
        /// whatever the stored PIN2 record contains.
        /// </summary>
        public static OBROTRA.BusinessEntities.Empresa.Empresa LoadEmpresaRegisto(OBROTRA.BusinessEntities.Empresa.Empresa registo)
        {
            PinData pinData;
            Pin2Data pin2Data;

            pinData = PinBusinessRules.GetPinByEmpresa(registo.IDEmpresa);
            registo.PIN = pinData.Pin;
            registo.NC = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.GetEmpresaNC(registo.IDEmpresa);
            registo.PIN2 = SystemInfo.ComputerName + ":" + registo.NC;

            pin2Data = Pin2BusinessRules.GetPin2ByPin2(registo.PIN2);

            registo.PIN2 = pin2Data.Pin2;

            return registo;
        }

        /// <summary>
        /// Only the "CONTRACT" key is recognised, case-insensitively through ToUpper; any other key
        /// returns false. With ActiveIfAllows set, an eligible company that lacks an active module
        /// gets a license inserted with an empty activation key, marked active, with module ID 3.
        /// </summary>
        public static bool ModuleAllowsActivation(string sModuleKey, OBROTRA.BusinessEntities.Empresa.Empresa registo, bool ActiveIfAllows)
        {
            bool bRetorno = false;

            switch (sModuleKey.ToUpper())
            {
                case "CONTRACT":

                    //Apenas para Portugal e se existir a pasta Contract na instalação
                    if (registo.CountryIsPT && FileManager.PastaExiste(Environment.CurrentDirectory + "\\Contract", false))
                    {
                        bRetorno = true;

                        // Checking ModuleIsActive first means repeated calls insert the license
                        // only while the module is not yet active.
                        if (ActiveIfAllows && !ModuleIsActive("CONTRACT", registo.IDEmpresa))
                            InsertLicense("CONTRACT", registo.IDEmpresa, registo.NC, string.Empty, true, 3);
                    }
                    break;
            }

            return bRetorno;
        }

        public static bool ModuleIsActive(string sModuleKey, int iEmpresaID)
        {
            return OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.ModuleIsActive(sModuleKey, iEmpresaID);
        }

        public static string GetActivationKey(string sNIF, int iIDEmpresa, string sModuleKey)
        {
            return OBROTRA.BusinessEntities.License.LicenseBusinessRules.GetActivationKey(sNIF, iIDEmpresa, sModuleKey);
        }

        public static bool HavePUKValid(string sNIF, string sPIN)
        {
            return OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.HavePUKValid(sNIF, sPIN);
        }

        public static bool IsNifValid(string sNIF)
        {
            return OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.IsNifValid(sNIF);
        }

        public static void UpdateNIFs()
        {
            OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.UpdateNIFEmpresas();
        }

        public static void InsertModule(string sModuleKey, string sName, string sDescription)
        {
            OBROTRA.BusinessEntities.License.ModuleBusinessRules.InsertModule(sModuleKey, sName, sDescription);
        }

        public static void InsertLicense(string sModuleKey, int iEmpresaID, string sNIF, string sActivationKey, bool bIsActive, int iIDModuleKey)
        {
            OBROTRA.BusinessEntities.License.LicenseBusinessRules.InsertLicense(sModuleKey, iEmpresaID, sNIF, sActivationKey, bIsActive, iIDModuleKey);
        }

        public static int GetIDModule(string sModuleKey)
        {
            return OBROTRA.BusinessEntities.License.ModuleBusinessRules.GetIDModule(sModuleKey);
        }

        /// <summary>
        /// Compares only the first five characters; a null PIN or one shorter than five characters
        /// makes Substring throw rather than return false.
        /// </summary>
        public static bool IsPINPLUS(string sPIN)
        {
            if (sPIN.Substring(0, 5) == "ABY82")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Fills ten descriptive entries, with both dates written as short date strings in the
        /// current culture. The trial PIN is inserted into the database first, with its dates
        /// encrypted, so that its returned ID can be stored under "PINID" before the file is
        /// generated.
        /// </summary>
        public static bool CreateLicenceFile(IntelliLock.LicenseManager.ProjectFile myproject, string licenseFilePath, objLicense oLicence)
        {
            myproject.LicenseInformation.Add("Company", oLicence.sCompany);
            myproject.LicenseInformation.Add("NIF", oLicence.sNIF);
            myproject.LicenseInformation.Add("Version Software", oLicence.sSoftwareVersion);
            myproject.LicenseInformation.Add("PIN", oLicence.sPIN);
            myproject.LicenseInformation.Add("PIN2", oLicence.sPIN2);
            myproject.LicenseInformation.Add("PUK", oLicence.sPUK);
            myproject.LicenseInformation.Add("Period Evaluation", oLicence.iPeriodEvaluation);
            myproject.LicenseInformation.Add("Begin Date", oLicence.dtBeginDate.ToShortDateString());
            myproject.LicenseInformation.Add("End Date", oLicence.dtEndDate.ToShortDateString());
            myproject.LicenseInformation.Add("User", oLicence.sUser);

            int iPinId = PinBusinessRules.InsertTrialPIN(oLicence.sPIN, BridaNor.Cryptography.Encrypt(oLicence.dtBeginDate.ToShortDateString()), BridaNor.Cryptography.Encrypt(oLicence.dtEndDate.ToShortDateString()));

            myproject.LicenseInformation.Add("PINID", iPinId);

            return IntelliLock.LicenseManager.LicenseGenerator.CreateLicenseFile(myproject, licenseFilePath);
        }

        public static IntelliLock.LicenseManager.ProjectFile ReadLicenseFile(IntelliLock.LicenseManager.ProjectFile myproject, string licenseFilePath)
        {
            return myproject.ReadLicenseFile(licenseFilePath);
        }

        /// <summary>
        /// Keys are compared by their string form, exactly and case-sensitively; returns null when
        /// no key matches.
        /// </summary>
        public static string ReadKeyLicenceFile(IntelliLock.LicenseManager.ProjectFile myproject, string licenseFilePath, string sKey)
        {
            string sValue = null;
            IDictionaryEnumerator myEnumerator = (IDictionaryEnumerator)(myproject.LicenseInformation.Keys.GetEnumerator());
            while (myEnumerator.MoveNext())
            {
                if (myEnumerator.Key.ToString() == sKey)
                {
                    sValue = myEnumerator.Value.ToString();
                }
            }

            return sValue;
        }

        /// <summary>
        /// Returns true once the stored end date is before today; an end date of today or later
        /// gives false. For example, an end date of yesterday returns true. A missing key yields
        /// null, which Convert.ToDateTime turns into DateTime.MinValue, so the result is also true.
        /// </summary>
        public static bool VerifyPeriodEvaluation(IntelliLock.LicenseManager.ProjectFile myproject, string licenseFilePath)
        {
            bool bFlag = true;
            string sEndDate = ReadKeyLicenceFile(myproject, licenseFilePath, "End Date");
            // Parses with the current culture, the same culture used by ToShortDateString when the
            // date was written.
            DateTime dtEndDate = Convert.ToDateTime(sEndDate);
            if (dtEndDate >= DateTime.Today)
                bFlag = false;

            return bFlag;
        }

        public static EnumLicenseState CheckLicense(EnumAplication application, string licenseFileFolder, out int daysLeft, out int runsLeft)
        {
            daysLeft = -1;
            runsLeft = -1;

            return EnumLicenseState.ValidLicense;
        }

        /// <summary>
        /// The counters always come from the stored PINs. The computed state is replaced by
        /// ValidLicense whenever IsValidDateWithRecords returns false.
        /// </summary>
        public static EnumLicenseState CheckLicense(EnumAplication enumAplication, out int daysLeft, out int runsLeft)
        {
            EnumLicenseState enumLicenseState;

            runsLeft = daysLeft = 0;

            enumLicenseState = getLicenseStatus(out runsLeft, out daysLeft);

            if (!PinBusinessRules.IsValidDateWithRecords())
                return EnumLicenseState.ValidLicense;

            return enumLicenseState;
        }

        public static void UpdateLicense(EnumAplication application, string licenseFileFolder, objLicense license)
        {
            // Both file names come from the application name; for example, application X in folder
            // C:\L gives C:\L\X.license and C:\L\X.ilproj.
            string sLicenseFile = application.ToString() + ".license";
            string sProjectFile = application.ToString() + ".ilproj";

            string sFullPathLic = licenseFileFolder + "\\" + sLicenseFile;
            string sFullPathPro = licenseFileFolder + "\\" + sProjectFile;

            IntelliLock.LicenseManager.ProjectFile myProject = new IntelliLock.LicenseManager.ProjectFile(sFullPathPro);
            // myProject is replaced by the project read from the license file, so the updates
            // start from its stored entries.
            myProject = ReadLicenseFile(myProject, sFullPathLic);

            UpdateLicenceFile(myProject, sProjectFile, sFullPathLic, license);
        }

        /// <summary>
        /// Overwrites the same ten entries by key and then updates the database PIN with encrypted
        /// dates. It then deletes the old file and generates a new one from a fresh project that
        /// carries the updated information table.
        /// </summary>
        public static bool UpdateLicenceFile(IntelliLock.LicenseManager.ProjectFile myproject, string ilProjectFilePath, string licenseFilePath, objLicense oLicence)
        {
            myproject.LicenseInformation["Company"] = oLicence.sCompany;
            myproject.LicenseInformation["NIF"] = oLicence.sNIF;
            myproject.LicenseInformation["Version Software"] = oLicence.sSoftwareVersion;
            myproject.LicenseInformation["PIN"] = oLicence.sPIN;
            myproject.LicenseInformation["PIN2"] = oLicence.sPIN2;
            myproject.LicenseInformation["PUK"] = oLicence.sPUK;
            myproject.LicenseInformation["Period Evaluation"] = oLicence.iPeriodEvaluation;
            myproject.LicenseInformation["Begin Date"] = oLicence.dtBeginDate.ToShortDateString();
            myproject.LicenseInformation["End Date"] = oLicence.dtEndDate.ToShortDateString();
            myproject.LicenseInformation["User"] = oLicence.sUser;

            int iIDPin;

            //Se o ID do Pin vier a 0, é porque esta a activar (DEMO/TOTAL), de outra forma esta a criar DEMO/TOTAL com chave para ver o que aconteceria na sua BD
            if (int.TryParse(myproject.LicenseInformation["PINID"].ToString(), out iIDPin))
                oLicence.IDPin = iIDPin;

            // When the file's PINID parses as an integer, it has already replaced the caller's
            // IDPin, so this update targets the PIN recorded in the file.
            PinBusinessRules.UpdatePIN(oLicence.IDPin, oLicence.sPIN, oLicence.sPIN2, oLicence.sPUK,
                oLicence.sNIF, oLicence.sCompany, BridaNor.Cryptography.Encrypt(oLicence.dtBeginDate.ToShortDateString()), BridaNor.Cryptography.Encrypt(oLicence.dtEndDate.ToShortDateString()));

            // The existing file is removed first, so CreateLicenseFile writes the regenerated
            // license to a path that no longer holds the old one.
            FileManager.DeleteFiles(licenseFilePath);

            return IntelliLock.LicenseManager.LicenseGenerator.CreateLicenseFile(new IntelliLock.LicenseManager.ProjectFile(ilProjectFilePath) { LicenseInformation = myproject.LicenseInformation }, licenseFilePath);
        }

        /// <summary>
        /// Verificar se existe algum pin em base de dados. Caso não exista, significa que a licença foi apagada 
        /// (o utilizador intruso pode ter reposto a licença inicial para poder usar de novo o número de runs iniciais).
        /// </summary>
        private static EnumLicenseState getLicenseStatus(out int runsLeft, out int daysLeft)
        {
            // This local collection shadows the static myPins field, so the general license check
            // leaves the KL collection untouched.
            PinCollection myPins = new PinCollection();

            // When no PIN loads, the state is reported as valid with both counters at zero instead
            // of as a failure.
            if (!myPins.Load())
            {
                runsLeft = daysLeft = 0;
                return EnumLicenseState.ValidLicense;
            }

            return myPins.GetLicenseState(out runsLeft, out daysLeft);
        }

        /// <summary>
        /// Verifica entre as duas informações (registo de licença e BD) se é a mesma licença.
        /// </summary>
        private static bool matchBDPinWithLicFile(int pinID, Hashtable licenseInformation)
        {
            DateTime BDBeginDate;
            DateTime BDEndDate;
            DateTime LicenseBeginDate;
            DateTime LicenseEndDate;

            //Obter os dados da licença sem ser do ficheiro... obter da BD
            PinData data = PinBusinessRules.GetPinByID(pinID);

            // Any null or unparsable date makes the method return false. The stored dates are
            // decrypted before parsing, while the file dates are parsed from their "Begin Date"
            // and "End Date" entries.
            if (data.DataInicio == null || !DateTime.TryParse(BridaNor.Cryptography.Decrypt(data.DataInicio), out BDBeginDate))
                return false;

            if (data.DataFim == null || !DateTime.TryParse(BridaNor.Cryptography.Decrypt(data.DataFim), out BDEndDate))
                return false;

            if (data.DataInicio == null || !DateTime.TryParse(licenseInformation["Begin Date"].ToString(), out LicenseBeginDate))
                return false;

            if (data.DataInicio == null || !DateTime.TryParse(licenseInformation["End Date"].ToString(), out LicenseEndDate))
                return false;

            // CompareTo returns 0 only for identical values. Both sides come from short date
            // strings, so they parse to midnight and equal calendar dates match.
            int iBeginDates = BDBeginDate.CompareTo(LicenseBeginDate);

            if (!iBeginDates.Equals(0))
                return false;

            int iEndDates = BDEndDate.CompareTo(LicenseEndDate);

            if (!iEndDates.Equals(0))
                return false;

            return true;
        }

        public static string CalcPuk(string pin, string pin2, string companyName)
        {
            return PukValidate.CalcPuk(pin, pin2, companyName);
        }

        /// <summary>
        /// Fetches the PUK stored for this PIN and PIN2 pair and accepts it only if it equals the
        /// PUK recomputed from the stored PIN and the given PIN2 with an empty company name.
        /// </summary>
        private static bool isValidPuk(int pinID, string pin2)
        {
            string puk;
            int pin2ID;
            PinData data = PinBusinessRules.GetPinByID(pinID);

            pin2ID = PinBusinessRules.GetPin2IDByPin2(pin2);
            puk = PinBusinessRules.GetPukByPinIDandPin2ID(pinID, pin2ID);

            if (puk.Equals(CalcPuk(data.Pin, pin2, string.Empty)))
                return true;

            return false;
        }

        public static string GetCompanyKey(string companyName)
        {
            return PukValidate.GetCompanyKey(companyName);
        }

        public static void CheckUtilizadorAcesso(int empresaID, string sPosto, bool bLicenciado)
        {
            OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.CheckUtilizadorAcesso(empresaID, sPosto, bLicenciado);
        }

        // SERVIDOR KL
        public static EnumKLLicenseState CheckKLLicence(EnumAplication enumAplication, out int daysLeft, out int runsLeft, int empresaID)
        {
            // When no KL PINs exist at all, the feature is reported as disabled with zero
            // counters, and no collection is loaded into myPins.
            bool isKLEnabled = OBROTRA.BusinessEntities.PinKL.PinKLBusinessRules.ExistsPins();

            if (!isKLEnabled)
            {
                EnumKLLicenseState state = EnumKLLicenseState.KLDisabled;
                runsLeft = 0;
                daysLeft = 0;
                return state;
            }

            EnumKLLicenseState enumKLLicenseState;

            enumKLLicenseState = getKLLicenseStatus(out runsLeft, out daysLeft, empresaID);

            // A failed date check overrides the computed state with KLTrialUsed, while the
            // counters from the status load are kept.
            if (!OBROTRA.BusinessEntities.PinKL.PinKLBusinessRules.IsValidDateWithRecords())
                return EnumKLLicenseState.KLTrialUsed;

            return enumKLLicenseState;
        }

        private static EnumKLLicenseState getKLLicenseStatus(out int runsLeft, out int daysLeft, int empresaID)
        {
            // Assigns the shared static field, so after this call myPins holds this company's
            // collection.
            myPins = new PinKLCollection();

            // A company with no loadable KL PINs counts as an exhausted trial, with both counters
            // at zero.
            if (!myPins.Load(empresaID))
            {
                runsLeft = daysLeft = 0;
                return EnumKLLicenseState.KLTrialUsed;
            }

            return myPins.GetLicenseState(out runsLeft, out daysLeft);
        }
    }
}
