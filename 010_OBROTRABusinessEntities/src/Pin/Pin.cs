/*
 * Models one license pin: a fixed-layout code string plus encrypted dates and run count. Character
 * positions in PinValue hold sale country, product, model, version, distributor, copy number,
 * language and a two-letter user count. The typed properties read slices of PinValue, and their
 * setters rewrite those slices only while isValidPin is true and the new value is in the matching
 * options list. Decrypt must run after the encrypted fields are loaded: it fills StartDate,
 * EndDate and RunsLeft, checks the layout through validatePin, then checks PUK and machine name,
 * and any failure clears isValidPin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaNor;

namespace OBROTRA.BusinessEntities.Pin
{
    public class Pin
    {
        #region fields
        
        /// <summary>
        /// A PinValue equal to TRIALPIN or EVALPIN skips the layout check in validatePin and makes
        /// Model report the Trial or Evaluation code instead of reading characters.
        /// </summary>
        public const string TRIALPIN = "TRIAL";
        public const string EVALPIN = "EVAL";
        /// <summary>
        /// Each options list holds the accepted values for one slice of PinValue. Both validatePin
        /// and the setters test membership, so adding a value widens what both accept.
        /// </summary>
        private List<string> saleCountryOptions;
        private List<string> productOptions;
        private List<string> modelOptions;
        /// <summary>
        /// Pairs model codes with license states. Model searches it by state and PinLicenseState
        /// searches it by code.
        /// </summary>
        private List<KeyValuePair<string, Util.Enums.EnumLicenseState>> pinCodeLicStateRelation;
        private List<string> versionOptions;
        private List<string> distributorOptions;
        private List<string> languageOptions;

        #endregion

        #region properties

        public int PinID { get; set; }
        public string PinValue { get; set; }
        public int Master { get; set; }
        public string StartDateEnc { get; set; }
        public DateTime? StartDate { get; set; }
        public string EndDateEnc { get; set; }
        public DateTime? EndDate { get; set; }
        public string Key { get; set; }
        public string RunsLeftEnc { get; set; }
        public string Pin2 { get; set; }
        public string Puk { get; set; }
        public bool Activated { get; set; }

        /// <summary>
        /// Character 0 of PinValue. Setters here and below copy PinValue to a char array and
        /// replace only their own positions; they do nothing when the pin is invalid or the value
        /// is not an allowed option.
        /// </summary>
        public string SaleCountry 
        { 
            get
            {
                if (this.isValidPin)
                    return PinValue.Substring(0, 1);

                return string.Empty;
            }

            set
            {
                if (this.isValidPin && this.saleCountryOptions.Contains(value))
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[0] = value[0];
                    PinValue = new string(aux);
                }
            }
        }

        /// <summary>
        /// Characters 1-2 of PinValue.
        /// </summary>
        public string Product 
        { 
            get
            {
                if (this.isValidPin)
                    return PinValue.Substring(1, 2);

                return string.Empty;
            } 

            set
            {
                if (this.isValidPin && this.productOptions.Contains(value))
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[1] = value[0];
                    aux[2] = value[1];
                    PinValue = new string(aux);
                }
            }
        }

        /// <summary>
        /// For TRIALPIN, or a null or empty PinValue, returns the code paired with Trial; for
        /// EVALPIN it returns the code paired with Evaluation. These short values therefore still
        /// map to a state; any other PinValue gives characters 3-4.
        /// </summary>
        public string Model 
        { 
            get
            {
                if (this.isValidPin)
                {
                    if (string.IsNullOrEmpty(PinValue) || PinValue.Equals(Pin.TRIALPIN))
                    {
                        KeyValuePair<string, OBROTRA.Util.Enums.EnumLicenseState> aux = this.pinCodeLicStateRelation.Find(a => a.Value == Util.Enums.EnumLicenseState.Trial);
                        return aux.Key;
                    }

                    if (string.IsNullOrEmpty(PinValue) || PinValue.Equals(Pin.EVALPIN))
                    {
                        return this.pinCodeLicStateRelation.Find(a => a.Value == Util.Enums.EnumLicenseState.Evaluation).Key;
                    }

                    return PinValue.Substring(3, 2);
                }

                return string.Empty;
            } 

            set
            {
                // Besides the options check, this setter leaves TRIALPIN and EVALPIN unchanged.
                if (this.isValidPin && this.modelOptions.Contains(value) && !PinValue.Equals(Pin.EVALPIN) && !PinValue.Equals(Pin.TRIALPIN))
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[3] = value[0];
                    aux[4] = value[1];
                    PinValue = new string(aux);
                }
            }
        }

        /// <summary>
        /// Looks up the state paired with Model: "91" gives Purchased and "31" gives Trial. When
        /// nothing matches, for example when an invalid pin's Model is empty, Find returns a
        /// default pair and the result is the enum's default value.
        /// </summary>
        public OBROTRA.Util.Enums.EnumLicenseState PinLicenseState
        {
            get
            {
                KeyValuePair<string, OBROTRA.Util.Enums.EnumLicenseState> aux = this.pinCodeLicStateRelation.Find(pinLic => pinLic.Key == this.Model);
                return aux.Value;
            }
        }

        /// <summary>
        /// Characters 5-6 of PinValue.
        /// </summary>
        public string Version 
        { 
            get 
            {
                if (this.isValidPin)
                    return PinValue.Substring(5, 2);

                return string.Empty;
            } 

            set
            {
                if (this.isValidPin && this.versionOptions.Contains(value))
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[5] = value[0];
                    aux[6] = value[1];
                    PinValue = new string(aux);
                }
            }
        }

        /// <summary>
        /// Characters 7-8 of PinValue. Characters 9-13 are checked by validatePin, but CopyNumber
        /// below is stored separately and does not read them.
        /// </summary>
        public string Distributor 
        { 
            get
            {
                if (this.isValidPin)
                    return PinValue.Substring(7, 2);

                return string.Empty;
            } 

            set
            {
                if (this.isValidPin && this.distributorOptions.Contains(value))
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[7] = value[0];
                    aux[8] = value[1];
                    PinValue = new string(aux);
                }
            }
        }

        public string CopyNumber { get; set; }

        /// <summary>
        /// Character 14 of PinValue.
        /// </summary>
        public string Language 
        { 
            get
            {
                if (this.isValidPin)
                    return PinValue.Substring(14, 1);

                return string.Empty;
            } 

            set
            {
                if (this.isValidPin && this.languageOptions.Contains(value))
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[14] = value[0];
                    PinValue = new string(aux);
                }
            }
        }

        /// <summary>
        /// Characters 15-16 hold the user count as two letters. Unlike the other setters, this one
        /// checks no options list, and it needs a value at least two characters long.
        /// </summary>
        public string UsersQuantityStr 
        { 
            get
            {
                if (this.isValidPin)
                    return PinValue.Substring(15, 2);

                return string.Empty;
            } 

            set
            {
                if (this.isValidPin)
                {
                    char[] aux = PinValue.ToCharArray();
                    aux[15] = value[0];
                    aux[16] = value[1];
                    PinValue = new string(aux);
                }
            }
        }

        /// <summary>
        /// Decodes the two letters as a base-26 number with A as zero: "BC" gives (1 * 26) + 2 =
        /// 28. "OO" is read as 0.
        /// </summary>
        public int UsersQuantity
        {
            get
            {
                if (this.isValidPin)
                {
                    char l1;
                    char l2;

                    int c1 = 0;
                    int c2 = 0;
                    int v = 0;

                    if (UsersQuantityStr.Equals("OO"))
                        return 0;

                    l1 = UsersQuantityStr[0];
                    l2 = UsersQuantityStr[1];

                    c1 = ((int)(l1)) - 65;
                    c2 = ((int)(l2)) - 65;

                    v = (c1 * 26) + c2;

                    // Undoes the setter's shift: a stored 870 is read back as 869.
                    if (v > 869)
                        v -= 1;

                    return v;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (this.isValidPin)
                {
                    if (value == 0)
                    {
                        UsersQuantityStr = "OO";
                        return;
                    }

                    // Values from 869 up are shifted by one before encoding, so the encoded number
                    // 869 is never written.
                    if (value >= 869)
                        value += 1;

                    // The quotient gives the first letter and the remainder the second. For 28: 28
                    // / 26 = 1 gives 'B' and 28 % 26 = 2 gives 'C', so "BC".
                    int q = Convert.ToInt32(value / 26) + 65;
                    int r = (value % 26) + 65;

                    char lq = (char)q;
                    char lr = (char)r;

                    UsersQuantityStr = lq.ToString() + lr.ToString();
                }
            }
        }

        public string CRC { get; set; }
        public int RunsLeft { get; set; }
        /// <summary>
        /// Reports 30 while Key is null or empty and 0 once a Key is set; it does not use EndDate.
        /// </summary>
        public int DaysLeft { get { return string.IsNullOrEmpty(this.Key) ? 30 : 0 ; } }

        /// <summary>
        /// Starts true and is cleared by Decrypt on any failed check; nothing in this class turns
        /// it back from false to true. Every slice setter is gated on it.
        /// </summary>
        public bool isValidPin { get; set; }

        #endregion

        #region constructors
        
        /// <summary>
        /// The options lists and model-to-state pairs are fixed here, so every Pin accepts the same
        /// codes.
        /// </summary>
        public Pin()
        {
            this.isValidPin = true;
            this.saleCountryOptions = new List<string> { "P", "E" };
            this.productOptions     = new List<string> { "KL" };
            this.modelOptions       = new List<string> { "21", "31", "41", "51", "61", "71", "81", "91" };
            this.versionOptions     = new List<string> { "0T" };
            this.distributorOptions = new List<string> { "01" };
            this.languageOptions    = new List<string> { "P", "E", "S", "F", "B", "Z", "O" };

            this.pinCodeLicStateRelation = new List<KeyValuePair<string, OBROTRA.Util.Enums.EnumLicenseState>>()
            { 
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("91", Util.Enums.EnumLicenseState.Purchased),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("81", Util.Enums.EnumLicenseState.Locked),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("71", Util.Enums.EnumLicenseState.Leasing),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("61", Util.Enums.EnumLicenseState.Suspended),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("51", Util.Enums.EnumLicenseState.CourtesyPeriod),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("41", Util.Enums.EnumLicenseState.NotAllowed),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("31", Util.Enums.EnumLicenseState.Trial),
                new KeyValuePair<string, Util.Enums.EnumLicenseState>("21", Util.Enums.EnumLicenseState.Evaluation)
            };
        }

        #endregion

        #region public methods

        /// <summary>
        /// Decrypt Pin fields
        /// </summary>
        public void Decrypt()
        {
            DateTime dtDateAux;

            // A null or empty encrypted date is skipped: the date stays null and the pin stays
            // valid. Only text that decrypts to something unparsable clears isValidPin.
            if (this.StartDateEnc != null && !this.StartDateEnc.Equals(string.Empty))
            {
                if (DateTime.TryParse(Cryptography.Decrypt(this.StartDateEnc), out dtDateAux))
                {
                    this.StartDate = dtDateAux;
                }
                else
                {
                    this.isValidPin = false;
                }
            }

            if (this.EndDateEnc != null && !this.EndDateEnc.Equals(string.Empty))
            {
                if (DateTime.TryParse(Cryptography.Decrypt(this.EndDateEnc), out dtDateAux))
                {
                    this.EndDate = dtDateAux;
                }
                else
                {
                    this.isValidPin = false;
                }
            }

            if (!string.IsNullOrEmpty(this.RunsLeftEnc))
            {
                long lRunsLeft;
                // The decrypted number must be an exact multiple of the next user session id, and
                // RunsLeft is the quotient. With id 50, 150 gives 3 runs, while 151 marks the pin
                // invalid.
                if (long.TryParse(Cryptography.Decrypt(this.RunsLeftEnc), out lRunsLeft))
                {
                    long nextUserSessionId = PinBusinessRules.GetNextUserSessionId();
                    if (lRunsLeft % nextUserSessionId == 0)
                    {
                        this.RunsLeft = (int)(lRunsLeft / nextUserSessionId);
                    }
                    else
                    {
                        this.isValidPin = false;
                    }
                }
                else
                {
                    this.isValidPin = false;
                }
            }

            // The layout is checked only if decryption passed, so an earlier failure is never
            // overwritten by a passing validatePin result.
            if (this.isValidPin)
            {
                this.isValidPin = this.validatePin();
            }

            // A Pin2 equal to EVALPIN skips both the PUK and the machine-name checks.
            if (this.isValidPin && !this.Pin2.Equals(Pin.EVALPIN))
            {
                // The PUK computed from PinValue and Pin2 must equal the stored Puk exactly.
                if (!BridaNor.PukValidate.CalcPuk(this.PinValue, this.Pin2, string.Empty).Equals(this.Puk))
                {
                    this.isValidPin = false;
                }          

                // When Pin2 contains a colon, the text before the first colon must equal this
                // computer's name: "HOST1:abc" validates only on a machine named HOST1.
                if (this.Pin2.Contains(':') && !Environment.MachineName.Equals(this.Pin2.Substring(0, this.Pin2.IndexOf(':'))))
                {
                    this.isValidPin = false;
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Validates pin rules
        /// </summary>
        private bool validatePin()
        {
            // The two sentinel values pass at once. Any other PinValue must be exactly 20
            // characters, and its slices are checked left to right, stopping at the first failure.
            if (this.PinValue.Equals(Pin.EVALPIN) || this.PinValue.Equals(Pin.TRIALPIN))
                return true;

            if (this.PinValue.Length != 20)
                return false;

            if (!saleCountryOptions.Contains(this.PinValue.Substring(0, 1)))
                return false;

            if (!productOptions.Contains(this.PinValue.Substring(1, 2)))
                return false;

            if (!modelOptions.Contains(this.PinValue.Substring(3, 2)))
                return false;

            if (!versionOptions.Contains(this.PinValue.Substring(5, 2)))
                return false;

            if (!distributorOptions.Contains(this.PinValue.Substring(7, 2)))
                return false;

            int iCopyNumber;
            // The copy number must parse as an int. Int32.TryParse also accepts a leading sign or
            // surrounding spaces, and the parsed number is discarded.
            if (!int.TryParse(this.PinValue.Substring(9, 5), out iCopyNumber))
                return false;

            if (!languageOptions.Contains(this.PinValue.Substring(14, 1)))
                return false;

            // Characters 15-19 count toward the length but are not checked here.
            return true;
        }

        #endregion
    }
}
