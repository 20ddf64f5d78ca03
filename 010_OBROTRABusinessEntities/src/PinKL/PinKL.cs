/*
 * Holds one license pin read from the database, turns its encrypted columns into plain values,
 * checks the pin's layout and splits it into type, product, model, languages, modules and user
 * count. Callers fill the encrypted properties and then call Decrypt. Decrypt decrypts, sets
 * isValidPin and stores the parsed parts in properties. PinLicenseState and the GetPinEnum methods
 * read those properties first and parse PinValue again only when a property is null. Static
 * helpers answer the same type questions for a raw pin string, decrypting it first when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaNor;

using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.PinKL
{
    /// <summary>
    /// The plain pin is read by position. A 13-character head holds the type at character 0, the
    /// product at 1-2, the model at 3 and a three-digit count at 10-12. Index 13 is a separator,
    /// and the rest is a '|'-separated tail. The tail's first part is not read here; the second
    /// holds the default language and then language entries, the third the user count, and the
    /// fourth module entries, a '-' and a checksum. Each language or module entry is five
    /// characters: a two-letter code, then three digits.
    /// </summary>
    public class PinKL
    {
        /// <summary>
        /// Allowed values that validatePin checks each pin section against; the constructor fills
        /// them.
        /// </summary>
        List<string> typeOptions;
        List<string> productOptions;
        List<string> modelOptions;
        List<string> languageOptions;
        List<string> moduleOptions;
        List<KeyValuePair<string, EnumKLLicenseState>> pinCodeLicStateRelation;


        public int PinID { get; set; }
        public string PinValue { get; set; }
        /// <summary>
        /// Decrypt fills PinValue from this column; when it is null or empty, PinValue keeps
        /// whatever the caller set.
        /// </summary>
        public string PinValueEnc { get; set; }
        public int Master { get; set; }
        /// <summary>
        /// Decrypt decrypts and parses this into StartDate; unparsable text marks the pin invalid
        /// and leaves StartDate unchanged, and EndDateEnc works the same way.
        /// </summary>
        public string StartDateEnc { get; set; }
        public DateTime? StartDate { get; set; }
        public string EndDateEnc { get; set; }
        public DateTime? EndDate { get; set; }
        public string Key { get; set; }
        /// <summary>
        /// Holds a total run count; Decrypt stores in RunsLeft what remains after subtracting the
        /// next user session id.
        /// </summary>
        public string RunsLeftEnc { get; set; }
        public string Pin2 { get; set; }
        public string Puk { get; set; }
        public bool Activated { get; set; }
        public int RunsLeft { get; set; } //Decripted from specific column on Database
        /// <summary>
        /// Type, Model and Product are the head codes, set by Decrypt; PinLicenseState and the
        /// GetPinEnum methods read them before parsing PinValue again.
        /// </summary>
        public string Type { get; set; }
        public string Product { get; set; }
        public string Model { get; set; }
        public string DefaultLanguage{ get; set; }
        /// <summary>
        /// Maps each language code to the three-digit number after it; the default language is not
        /// a key unless it is also listed as an entry.
        /// </summary>
        public Dictionary<string, int> Languages { get; set; }
        public Dictionary<string, int> Modules { get; set; }
        /// <summary>
        /// Set by Decrypt from the third tail part, and UsersQuantityStr holds the same number as
        /// text.
        /// </summary>
        public int UsersQuantity { get; set; }
        public string UsersQuantityStr { get; set; }
        

        /* This is a work-around -- one should use this field to check if pin is valid
        */
        public bool isValidPin { get; set; }

        /// <summary>
        /// Gets the Pin license state (based on the pin code)
        /// </summary>
        public EnumKLLicenseState PinLicenseState
        {
            // Combines Type (T, V, U or R) with Model (B, P or L) into one of twelve states, e.g.
            // Type "V" with Model "P" gives Vital_Mini. It reads only the properties, so it
            // returns NotDefined until Decrypt or a caller sets both, and for any other pair.
            get 
            {
                switch (Type)
                {
                    case "T":
                        switch (Model)
                        {
                            case "B":
                                return EnumKLLicenseState.Standard_Trial;
                            case "P":
                                return EnumKLLicenseState.Mini_Trial;
                            case "L":
                                return EnumKLLicenseState.Curriculum_Trial;
                            default:
                                break;
                        }
                        // An unknown model breaks out to the final NotDefined rather than trying
                        // another type.
                        break;
                    case "V":
                        switch (Model)
                        {
                            case "B":
                                return EnumKLLicenseState.Vital_Standard;
                            case "P":
                                return EnumKLLicenseState.Vital_Mini;
                            case "L":
                                return EnumKLLicenseState.Vital_Curriculum;
                            default:
                                break;
                        }
                        break;
                    case "U":
                        switch (Model)
                        {
                            case "B":
                                return EnumKLLicenseState.Uses_Standard;
                            case "P":
                                return EnumKLLicenseState.Uses_Mini;
                            case "L":
                                return EnumKLLicenseState.Uses_Curriculum;
                            default:
                                break;
                        }
                        break;
                    case "R":
                        switch (Model)
                        {
                            case "B":
                                return EnumKLLicenseState.Rent_Standard;
                            case "P":
                                return EnumKLLicenseState.Rent_Mini;
                            case "L":
                                return EnumKLLicenseState.Rent_Curriculum;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }

                return EnumKLLicenseState.NotDefined;
            }
        }


        /// <summary>
        /// Every instance starts valid; only Decrypt clears the flag and nothing in this class sets
        /// it back, so calling Decrypt again cannot restore a pin already marked invalid.
        /// </summary>
        public PinKL()
        {
            isValidPin = true;

            typeOptions = new List<string>() { "R", "T", "V", "U" };
            productOptions = new List<string>() { "KL" };
            modelOptions = new List<string>() { "B", "P", "L" };
            languageOptions = new List<string>() { "pt", "br", "es", "fr", "en", "tr", "zh" };
            moduleOptions = new List<string>() { "Ks", "Aw", "Ao", "Ae", "Ap" };
        }

        /// <summary>
        /// Runs in a fixed order: decrypt the pin, dates and run count, with each failure clearing
        /// isValidPin; then run validatePin only if the pin is still valid; then parse the pin
        /// parts whenever PinValue is non-empty, whether validation passed or not.
        /// </summary>
        public void Decrypt()
        {
            //Get PinValueEnc from Database and Decrypt it
            if (!String.IsNullOrEmpty(PinValueEnc))
                PinValue = Cryptography.Decrypt(PinValueEnc);

            // Only a pin that is still empty here is invalid, and clearing the flag keeps
            // validatePin from running on a null or empty pin.
            if (String.IsNullOrEmpty(PinValue))
                isValidPin = false;

            //Get StartDateEnc from Database and Decrypt it
            if (StartDateEnc != null && !StartDateEnc.Equals(String.Empty))
            {
                DateTime startDate;

                // A null or empty column is skipped and leaves StartDate null; DateTime.TryParse
                // uses the current culture, and rejected text clears isValidPin.
                if (DateTime.TryParse(Cryptography.Decrypt(StartDateEnc), out startDate))
                    StartDate = startDate;
                else
                    isValidPin = false;
            }

            //Get EndDateEnc from Database and Decrypt it
            if (EndDateEnc != null && !EndDateEnc.Equals(String.Empty))
            {
                DateTime endDate;

                if (DateTime.TryParse(Cryptography.Decrypt(EndDateEnc), out endDate))
                    EndDate = endDate;
                else
                    isValidPin = false;
            }

            if (!String.IsNullOrEmpty(RunsLeftEnc))
            {
                long pinRunsLeftOnKL;

                //Get RunsLeftEnc from table and Decrypt it
                if (Int64.TryParse(Cryptography.Decrypt(RunsLeftEnc), out pinRunsLeftOnKL))
                {
                    // The stored value is a total, not what remains. Stored 50 with next id 12
                    // gives RunsLeft 38. Stored 10 with next id 12 marks the pin invalid and
                    // leaves RunsLeft unchanged.
                    long nextDatabaseOperation = PinKLBusinessRules.GetNextUserSessionId();

                    //UserGroup / NextUserSessionId= RunsLeft + 1
                    if (pinRunsLeftOnKL >= nextDatabaseOperation)
                        RunsLeft = (int)(pinRunsLeftOnKL - nextDatabaseOperation);
                    else
                        isValidPin = false;
                }
                else
                    isValidPin = false;
            }

            // validatePin indexes PinValue directly, so it runs only while the flag is still true.
            if (isValidPin)
                isValidPin = validatePin();

            // These parse steps run for any non-empty pin, valid or not, so Product, Type, Model
            // and the rest are filled even when isValidPin is false.
            if (!String.IsNullOrEmpty(PinValue))
                Product = GetPinProduct();
            
            if (!String.IsNullOrEmpty(PinValue))
                Type = GetPinLicenseType();
           
            if(!String.IsNullOrEmpty(PinValue))
                Model = GetPinModel();

            if (!String.IsNullOrEmpty(PinValue))
            {
                DefaultLanguage = GetDefaultLanguage();
                Languages = GetPinLanguages();
            }

            if (!String.IsNullOrEmpty(PinValue))
                Modules = GetPinModules();

            if (!String.IsNullOrEmpty(PinValue))
            {
                // GetPinUsersQuantityByPinString returns -1 only for an empty pin, which the
                // surrounding check excludes.
                UsersQuantity = GetPinUsersQuantityByPinString();
                UsersQuantityStr = UsersQuantity.ToString();
            }
        }

        /// <summary>
        /// Returns false at the first failed check, in this order: head length, type, product,
        /// model, default language, each language code, each module code, checksum. The digits
        /// after language and module codes are not checked here; GetPinLanguages and GetPinModules
        /// convert them later.
        /// </summary>
        private bool validatePin()
        {
            // The head is the text before the first '|'. Requiring exactly 13 characters puts that
            // separator at index 13, which is why the tail is taken from index 14.
            string pinValue = PinValue.Split('|').First();
            
            //pin lenght
            if (pinValue.Length != 13)
                return false;

            //licenseType
            if (!typeOptions.Contains(PinValue.Substring(0, 1)))
                return false;

            //productLicenseName
            if (!productOptions.Contains(PinValue.Substring(1, 2)))
                return false;

            //productModel
            if (!modelOptions.Contains(PinValue.Substring(3, 1)))
                return false;

            //pin3
            string pin3 = PinValue.Substring(14, PinValue.Length - 13 - 1);
            // Tail parts used below: index 1 for languages, index 3 for modules and checksum.
            string[] pin3Array = pin3.Split('|');

            //language
            if (!languageOptions.Contains(pin3Array[1].Substring(0, 2)))
                return false;

            // => max languages
            for (int i = 2; i < pin3Array[1].Length; i += 5)
            {
                // Starts after the two-character default language and steps over five-character
                // entries, checking only each two-letter code. For "enpt001es002" it checks en,
                // then pt at index 2 and es at index 7.
                if (!languageOptions.Contains(pin3Array[1].Substring(i, 2)))
                    return false;
            }

            //modules
            string modules = pin3Array[3].Split('-').First();
            
            // Module entries start at index 0 with no default prefix; the checksum after the first
            // '-' was cut off above.
            for (int i = 0; i < modules.Length; i += 5)
            {
                if (!moduleOptions.Contains(modules.Substring(i, 2)))
                    return false;
            }

            //checksum
            string checksum = PinManager.CalculateChecksum(PinValue.Split('-').First());
            // The checksum is computed over the whole pin up to its first '-', head and tail
            // included, and must equal the text after the last '-' in the module part.
            if(checksum != pin3Array[3].Split('-').Last())
                return false;

            return true;
        }

        /// <summary>
        /// Applies the same parse as GetPinUsersQuantityByPinString to a raw pin, decrypting it
        /// first when isPinEncrypted is true.
        /// </summary>
        public static int GetAllowedUsersFromPin(string pin, bool isPinEncrypted)
        {
            if (isPinEncrypted)
                pin = Cryptography.Decrypt(pin);

            //pin3
            string pin3 = pin.Substring(14, pin.Length - 13 - 1);
            string[] pin3Array = pin3.Split('|');

            return Convert.ToInt32(pin3Array[2]);
        }

        /// <summary>
        /// The empty check comes before decryption, so a null or empty pin returns false with
        /// trialDays 0. Otherwise only character 0 decides; for a trial pin the digits at 10-12
        /// give the days, e.g. "030" gives 30.
        /// </summary>
        public static bool IsTrialPin(string pin, bool isPinEncrypted, out int trialDays)
        {
            trialDays = 0;

            if (String.IsNullOrEmpty(pin))
                return false;

            if (isPinEncrypted)
                pin = Cryptography.Decrypt(pin);

            if (pin.Substring(0, 1) == "T")
            {
                trialDays = Convert.ToInt32(pin.Substring(10, 3));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same pattern as IsTrialPin for type "R", where positions 10-12 hold the rent days.
        /// </summary>
        public static bool IsRentingPin(string pin, bool isPinEncrypted, out int rentDays)
        {
            rentDays = 0;

            if (String.IsNullOrEmpty(pin))
                return false;

            if (isPinEncrypted)
                pin = Cryptography.Decrypt(pin);

            if (pin.Substring(0, 1) == "R")
            {
                rentDays = Convert.ToInt32(pin.Substring(10, 3));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// For type "U", positions 10-12 hold a run count read straight from the pin, not the
        /// RunsLeft that Decrypt derives from RunsLeftEnc.
        /// </summary>
        public static bool IsUsagesPin(string pin, bool isPinEncrypted, out int runsLeft)
         {
            runsLeft = 0;

            if (String.IsNullOrEmpty(pin))
                return false;

            if (isPinEncrypted)
                pin = Cryptography.Decrypt(pin);

            if (pin.Substring(0, 1) == "U")
            {
                runsLeft = Convert.ToInt32(pin.Substring(10, 3));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Type "V" carries no count, so this check has no out value.
        /// </summary>
        public static bool IsVitalPin(string pin, bool isPinEncrypted)
        {
            if (String.IsNullOrEmpty(pin))
                return false;

            if (isPinEncrypted)
                pin = Cryptography.Decrypt(pin);

            if (pin.Substring(0, 1) == "V")
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Instance form of the static check, reading PinValue as already decrypted; a null
        /// PinValue returns false with rentDays 0.
        /// </summary>
        public bool IsRentingPin(out int rentDays)
        {
            rentDays = 0;

            if (PinValue != null)
            {
                if (PinValue.Substring(0, 1) == "R")
                {
                    rentDays = Convert.ToInt32(PinValue.Substring(10, 3));
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// runsAllowed is the count written in the pin head, not the RunsLeft value Decrypt
        /// computes.
        /// </summary>
        public bool IsUsagesPin(out int runsAllowed)
        {
            runsAllowed = 0;

            if (PinValue != null)
            {
                if (PinValue.Substring(0, 1) == "U")
                {
                    runsAllowed = Convert.ToInt32(PinValue.Substring(10, 3));
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public bool IsVitalPin()
        {
            if (PinValue != null)
            {
                if (PinValue.Substring(0, 1) == "V")
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Unlike IsTrialPin(out int), this overload does not read the day count, so it needs only
        /// character 0.
        /// </summary>
        public bool IsTrialPin()
        {
            if (PinValue != null)
            {
                if (PinValue.Substring(0, 1) == "T")
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public bool IsTrialPin(out int trialDays)
        {
            trialDays = 0;

            if (PinValue != null)
            {
                if (PinValue.Substring(0, 1) == "T")
                {
                    trialDays = Convert.ToInt32(PinValue.Substring(10, 3));
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// Reads character 0 of PinValue directly; Decrypt stores the result in Type.
        /// </summary>
        public string GetPinLicenseType()
        {
            if (String.IsNullOrEmpty(PinValue))
                return null;

            return PinValue.Substring(0, 1);    //type
        }

        /// <summary>
        /// Parses PinValue only when Type is null. An empty Type string is used as is and gives
        /// NotDefined.
        /// </summary>
        public EnumKLLicenseType GetPinEnumLicenceType()
        {
            string type = Type != null ? Type : GetPinLicenseType();

            if (!String.IsNullOrEmpty(type))
            {
                switch (type)
                {
                    case "R":
                        return EnumKLLicenseType.Rent;

                    case "T":
                        return EnumKLLicenseType.Trial;

                    case "V":
                        return EnumKLLicenseType.Vital;

                    case "U":
                        return EnumKLLicenseType.Uses;
                    default:
                        return EnumKLLicenseType.NotDefined;
                }
            }
            else
                return EnumKLLicenseType.NotDefined;
        }

        /// <summary>
        /// Characters 1-2 of PinValue; Decrypt stores them in Product.
        /// </summary>
        public string GetPinProduct()
        {
            if (String.IsNullOrEmpty(PinValue))
                return null;

            return PinValue.Substring(1, 2);    //product
        }

        /// <summary>
        /// Uses the same property-then-parse fallback as GetPinEnumLicenceType, applied to Product.
        /// </summary>
        public EnumKLLicenseProduct GetPinEnumProduct()
        {
            string product = Product != null ? Product : GetPinProduct();

            if (!String.IsNullOrEmpty(product))
            {
                switch (product)
                {
                    case "KL":
                        return EnumKLLicenseProduct.KL;

                    case "KG":
                        return EnumKLLicenseProduct.KG;

                    default:
                        return EnumKLLicenseProduct.NotDefined;
                }
            }
            else
                return EnumKLLicenseProduct.NotDefined;
        }

        /// <summary>
        /// Character 3 of PinValue; Decrypt stores it in Model.
        /// </summary>
        public string GetPinModel()
        {
            if (String.IsNullOrEmpty(PinValue))
                return null;

            return PinValue.Substring(3, 1);    //model
        }

        /// <summary>
        /// B, P and L map to Standard, Mini and Curriculum, the same letters PinLicenseState pairs
        /// with each type.
        /// </summary>
        public EnumKLLicenseModel GetPinEnumModel()
        {
            string model = Model != null ? Model : GetPinModel();

            if (!String.IsNullOrEmpty(model))
            {
                switch (model)
                {
                    case "B":
                        return EnumKLLicenseModel.Standard;

                    case "P":
                        return EnumKLLicenseModel.Mini;

                    case "L":
                        return EnumKLLicenseModel.Curriculum;

                    default:
                        return EnumKLLicenseModel.NotDefined;
                }
            }
            else
                return EnumKLLicenseModel.NotDefined;
        }

        /// <summary>
        /// Returns the first two characters of the second tail part; GetPinLanguages starts reading
        /// entries after them.
        /// </summary>
        public string GetDefaultLanguage()
        {
            if (String.IsNullOrEmpty(PinValue))
                return null;

            //pin3
            string pin3 = PinValue.Substring(14, PinValue.Length - 13 - 1);
            string[] pin3Array = pin3.Split('|');

            return pin3Array[1].Substring(0, 2);                            //language
        }

        public Dictionary<string, int> GetPinLanguages()
        {
            if (String.IsNullOrEmpty(PinValue))
                return null;

            //pin3
            string pin3 = PinValue.Substring(14, PinValue.Length - 13 - 1);
            string[] pin3Array = pin3.Split('|');

            // => languages
            Dictionary<string, int> languages = new Dictionary<string, int>();
            // Entries are five characters from index 2, a code then three digits, so
            // "enpt001es002" yields {pt: 1, es: 2}. A code listed twice makes Dictionary.Add throw
            // ArgumentException.
            for (int i = 2; i < pin3Array[1].Length; i += 5)
            {
                   string language = pin3Array[1].Substring(i, 2);
                   int presence = Convert.ToInt32(pin3Array[1].Substring(i + 2, 3));
                   languages.Add(language, presence);
            }

            return languages;
        }

        /// <summary>
        /// Lazy: nothing runs until the result is enumerated, so later changes to Languages or
        /// PinValue affect what is yielded. It yields one value per key, with NotDefined for any
        /// code outside the seven known ones.
        /// </summary>
        public IEnumerable<EnumKLLicenseLanguage> GetPinEnumLanguages()
        {
            // Only a null Languages property triggers parsing; an empty dictionary is used as is
            // and yields nothing.
            Dictionary<string, int> languages = this.Languages != null ? this.Languages : GetPinLanguages();

            if (languages != null)
            {
                foreach (string language in languages.Keys)
                {
                    switch (language)
                    {
                        case "pt":  yield return EnumKLLicenseLanguage.Portuguese;
                            break;
                        case "br":  yield return EnumKLLicenseLanguage.Brazilian;
                            break;
                        case "es":  yield return EnumKLLicenseLanguage.Spanish;
                            break;
                        case "fr":  yield return EnumKLLicenseLanguage.French;
                            break;
                        case "en":  yield return EnumKLLicenseLanguage.English;
                            break;
                        case "tr":  yield return EnumKLLicenseLanguage.Turkish;
                            break;
                        case "zh":  yield return EnumKLLicenseLanguage.Mandarin;
                            break;
                        default: yield return EnumKLLicenseLanguage.NotDefined;
                            break;
                    }
                }
            }
            else
                yield break;
        }

        public Dictionary<string, int> GetPinModules()
        {
            if (String.IsNullOrEmpty(PinValue))
                return null;

            //pin3
            string pin3 = PinValue.Substring(14, PinValue.Length - 13 - 1);
            string[] pin3Array = pin3.Split('|');

            // => Modules
            string modules = pin3Array[3].Split('-').First();
            Dictionary<string, int> modulesRetorno = new Dictionary<string, int>();

            // Entries are five characters from index 0, so "Ks001Ap003" before the '-' yields {Ks:
            // 1, Ap: 3}. A repeated code makes Dictionary.Add throw ArgumentException.
            for (int i = 0; i < modules.Length; i += 5)
            {
                string module = modules.Substring(i, 2);
                int moduleValue = Convert.ToInt32(modules.Substring(i + 2, 3));
                modulesRetorno.Add(module, moduleValue);
            }

            return modulesRetorno;
        }

        /// <summary>
        /// Same lazy mapping as GetPinEnumLanguages, applied to module codes; an unknown code
        /// yields NotDefined.
        /// </summary>
        public IEnumerable<EnumKLLicenseModule> GetPinEnumModules()
        {
            Dictionary<string, int> modules = this.Modules != null ? this.Modules : GetPinModules();

            if (modules != null)
            {
                foreach (string module in modules.Keys)
                {
                    switch (module)
                    {
                        case "Ks":  yield return EnumKLLicenseModule.Knowledge;
                            break;
                        case "Aw":  yield return EnumKLLicenseModule.AwardsToGo;
                            break;
                        case "Ae":  yield return EnumKLLicenseModule.Academic;
                            break;
                        case "Ao":  yield return EnumKLLicenseModule.Office;
                            break;
                        case "Ap":  yield return EnumKLLicenseModule.Approval;
                            break;
                        default: yield return EnumKLLicenseModule.NotDefined;
                            break;
                    }
                }
            }
            else
                yield break;

        }

        /// <summary>
        /// Returns -1 for a null or empty pin, otherwise the third tail part as an integer. A tail
        /// "x|enpt001|25|Ks001-c" gives 25.
        /// </summary>
        public int GetPinUsersQuantityByPinString()
        {
            if (String.IsNullOrEmpty(PinValue))
                return -1;

            //pin3
            string pin3 = PinValue.Substring(14, PinValue.Length - 13 - 1);
            string[] pin3Array = pin3.Split('|');

            return Convert.ToInt32(pin3Array[2]);
        }

        /// <summary>
        /// Returns the stored UsersQuantity without parsing, so it stays 0 until Decrypt or a
        /// caller sets it.
        /// </summary>
        public int GetPinUserQuantity()
        {
            int userQty = this.UsersQuantity;
            return userQty;
        }
    }
}
