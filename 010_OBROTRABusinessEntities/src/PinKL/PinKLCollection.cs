/*
 * Holds the licence PINs and derives one overall licence picture from them. Load fills the list
 * through PinKLBusinessRules.GetAllPins and decrypts each PIN. It invalidates expired date-limited
 * PINs and run-limited PINs with negative runs, then adds the users, languages, modules, default
 * languages and states of the valid PINs to the collection's properties. GetLicenseState uses
 * those validity flags to compute days and runs left and to pick one state by a fixed priority.
 * Load must run first, and a second Load adds the rows and totals again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBROTRA.DataAccess.PinKL;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.PinKL
{
    public class PinKLCollection : List<PinKL>
    {
        /// <summary>
        /// Sum of UsersQuantity over valid PINs, added to on each Load.
        /// </summary>
        public int UsersQuantity { get; set; }

        /// <summary>
        /// Language entries from valid PINs. On a duplicate key, the first PIN's value is kept and
        /// values are not summed.
        /// </summary>
        public Dictionary<string, int> totValidLanguages { get; set; }
        public List<String> totValidDefaultLanguages { get; set; }
        /// <summary>
        /// Module entries from valid PINs. Values for the same key are summed across PINs.
        /// </summary>
        public Dictionary<String, int> totValidModules { get; set; }
        /// <summary>
        /// One entry per valid PIN, so repeated states appear more than once.
        /// </summary>
        public List<EnumKLLicenseState> validLicenses { get; set; }
     


        /// <summary>
        /// Creates the aggregates empty so that Load can add to them without null checks.
        /// </summary>
        public PinKLCollection()
        {
            totValidDefaultLanguages = new List<String>();
            totValidLanguages = new Dictionary<string, int>();
            totValidModules = new Dictionary<String, int>();
            validLicenses = new List<EnumKLLicenseState>();
        }

        /// <summary>
        /// -1 takes the all-company branch of Load(int).
        /// </summary>
        public bool Load()
        {
            return Load(-1);
        }

        /// <summary>
        /// A company id of zero or below loads every PIN, including Pin2 and Puk, while a positive
        /// id loads only that company's PINs. Returns true when at least one PIN is valid after the
        /// checks.
        /// </summary>
        public bool Load(int empresaID)
        {
            if (empresaID <= 0)
            {
                PinKLBusinessRules.GetAllPins(this);
            }
            else
            {
                PinKLBusinessRules.GetAllPins(this, empresaID);
            }

            foreach (PinKL pin in this)
            {
                pin.Decrypt();
                
                // Date-limited states need both dates set, and negative day counts are clamped to
                // 0. An end date of yesterday gives t.Days -1, so totDays is 0 and the PIN is
                // invalidated. An end date of tomorrow gives 1 and leaves isValidPin unchanged.
                if (pin.PinLicenseState == EnumKLLicenseState.studentNAC ||
                    pin.PinLicenseState == EnumKLLicenseState.studentTC ||
                    pin.PinLicenseState == EnumKLLicenseState.studentTNC ||
                    pin.PinLicenseState == EnumKLLicenseState.professionalNAC ||
                    pin.PinLicenseState == EnumKLLicenseState.professionalTC ||
                    pin.PinLicenseState == EnumKLLicenseState.professionalTNC)
                {
                    if (pin.StartDate != null && pin.EndDate != null)
                    {
                        int totDays = 0;
                        TimeSpan t = pin.EndDate.Value - DateTime.Today;
                        totDays = t.Days > totDays ? t.Days : totDays;

                        if (totDays <= 0)
                        {
                            pin.isValidPin = false;
                        }
                    }
                }
                else if (pin.PinLicenseState == EnumKLLicenseState.professionalNTC ||
                    pin.PinLicenseState == EnumKLLicenseState.studentNTC ||
                    pin.PinLicenseState == EnumKLLicenseState.mixedNTC)
                {
                    // Only a negative count invalidates, so a PIN with 0 runs left keeps its
                    // current validity.
                    if (pin.RunsLeft < 0)
                    {
                        pin.isValidPin = false;
                    }
                }


                // Only PINs still valid at this point feed the totals.
                if (pin.isValidPin)
                {
                    validLicenses.Add(pin.PinLicenseState);
                    this.UsersQuantity += pin.UsersQuantity;


                    /*
                     * Aqui vou buscar todos os modulos e languages disponiveis
                     */
                    if (pin.Languages != null)
                    {
                        pin.Languages.ToList().ForEach(itemLang =>
                        {
                            if (!totValidLanguages.ContainsKey(itemLang.Key))
                            {
                                totValidLanguages.Add(itemLang.Key, itemLang.Value);
                            }
                        });
                    }

                    if (pin.Modules != null)
                    {
                        pin.Modules.ToList().ForEach(entry =>
                        {
                            if (!this.totValidModules.ContainsKey(entry.Key))
                            {
                                this.totValidModules.Add(entry.Key, entry.Value);
                            }
                            else
                            {
                                this.totValidModules[entry.Key] += entry.Value;
                            }
                        });
                    }

                    // Null or empty defaults are skipped, and the rest are deduplicated by exact
                    // string match.
                    if (!String.IsNullOrEmpty(pin.DefaultLanguage))
                    {
                        if (!totValidDefaultLanguages.Contains(pin.DefaultLanguage))
                        {
                            totValidDefaultLanguages.Add(pin.DefaultLanguage);
                        }
                    }
                }
            }

            // Also returns false for an empty collection.
            if (!this.Exists(pin => pin.isValidPin))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// FindAll returns a new list, so changing it does not change which PINs this collection
        /// holds.
        /// </summary>
        public List<PinKL> GetAllValidPin()
        {
            return FindAll(pin => pin.isValidPin);
        }

        /// <summary>
        /// daysLeft and runsLeft start at 0 and only take maxima, so they never come out negative.
        /// The result is the first state, in the order of the checks below, held by a valid
        /// activated PIN. The trial states come first, then studentTNC, professionalTNC, mixedNTC,
        /// studentTC, professionalTC, studentNTC, studentNAC, professionalNAC and professionalNTC.
        /// </summary>
        public EnumKLLicenseState GetLicenseState(out int runsLeft, out int daysLeft)
        {
            runsLeft = daysLeft = 0;

            if (this.Exists(pin => (pin.isValidPin) && (pin.PinLicenseState == EnumKLLicenseState.professionalTC || pin.PinLicenseState == EnumKLLicenseState.professionalNAC || pin.PinLicenseState == EnumKLLicenseState.professionalTNC ||
            pin.PinLicenseState == EnumKLLicenseState.studentNAC || pin.PinLicenseState == EnumKLLicenseState.studentTC || pin.PinLicenseState == EnumKLLicenseState.studentTNC)))
            {
                // Every valid PIN with an end date counts here, not only the date-limited ones.
                // For example, end dates 5 and 20 days away give daysLeft 20.
                foreach (PinKL pin in this)
                {
                    if (pin.isValidPin)
                    {
                        if (pin.EndDate != null)
                        {
                            TimeSpan t = pin.EndDate.Value - DateTime.Today;
                            daysLeft = t.Days > daysLeft ? t.Days : daysLeft;
                        }
                    }
                }
            }

            if (this.Exists(pin => (pin.isValidPin && pin.PinLicenseState == EnumKLLicenseState.professionalNTC) || pin.PinLicenseState == EnumKLLicenseState.mixedNTC ||
                pin.PinLicenseState == EnumKLLicenseState.studentNTC))
            {
                foreach (PinKL pin in this)
                {
                    if (pin.isValidPin)
                    {
                        // For example, valid PINs with 3 and 10 runs left give runsLeft 10.
                        runsLeft = pin.RunsLeft > runsLeft ? pin.RunsLeft : runsLeft;
                    }
                }
            }

            //Verifica se existe algum mixedTrialState
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.mixedTrialState)))
            {
                return EnumKLLicenseState.mixedTrialState;
            }
            //Verifica se existe algum professionalTrialState
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.professionalTrialState)))
            {
                return EnumKLLicenseState.professionalTrialState;
            }
            //Verifica se existe algum studentTrialState
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.studentTrialState)))
            {
                return EnumKLLicenseState.studentTrialState;
            }
            //Verifica se existe algum studentTNC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.studentTNC)) && daysLeft >= 0)
            {
                return EnumKLLicenseState.studentTNC;
            }
            //Verifica se existe algum professionalTNC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.professionalTNC)) && daysLeft >= 0)
            {
                return EnumKLLicenseState.professionalTNC;
            }
            //Verifica se existe algum mixedNTC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.mixedNTC)) && runsLeft >= 0)
            {
                return EnumKLLicenseState.mixedNTC;
            }
            //Verifica se existe algum studentTC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.studentTC)) && daysLeft >= 0)
            {
                return EnumKLLicenseState.studentTC;
            }
            //Verifica se existe algum professionalTC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.professionalTC)) && daysLeft >= 0)
            {
                return EnumKLLicenseState.professionalTC;
            }
            //Verifica se existe algum studentNTC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.studentNTC)) && runsLeft >= 0)
            {
                return EnumKLLicenseState.studentNTC;
            }
            //Verifica se existe algum studentNAC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.studentNAC)) && daysLeft >= 0)
            {
                return EnumKLLicenseState.studentNAC;
            }
            //Verifica se existe algum professionalNAC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.professionalNAC)) && daysLeft >= 0)
            {
                return EnumKLLicenseState.professionalNAC;
            }
            //Verifica se existe algum professionalNTC
            if (this.Exists(pin => (pin.isValidPin && pin.Activated && pin.PinLicenseState == EnumKLLicenseState.professionalNTC)) && runsLeft >= 0)
            {
                return EnumKLLicenseState.professionalNTC;
            }
            // NÃO há nenhum PIN que esteja Activado
            if (this.Exists(pin => (pin.isValidPin && !pin.Activated)))
            {
                //Calcular os Dias Restantes
                foreach (PinKL pin in this)
                {
                    // Reached only when no activated valid PIN matched above but some valid PIN is
                    // not activated. daysLeft may already hold a value from the first pass, and
                    // the larger value is kept.
                    if (pin.isValidPin)
                    {
                        if (pin.EndDate != null)
                        {
                            TimeSpan t = pin.EndDate.Value - DateTime.Today;
                            daysLeft = t.Days > daysLeft ? t.Days : daysLeft;
                        }
                    }
                }


                // The state comes from the Model of any PIN in the list, valid or not, tested in
                // the order P, B, L. With no match, control falls through to invalidPin.
                if (this.Exists(pin => pin.Model == "P"))
                {
                    return EnumKLLicenseState.professionalTNC;
                }
                else if (this.Exists(pin => pin.Model == "B"))
                {
                    return EnumKLLicenseState.professionalNAC;
                }
                else if (this.Exists(pin => pin.Model == "L"))
                {
                    return EnumKLLicenseState.professionalTC;
                }

            }

            // Also returned for an empty collection.
            return EnumKLLicenseState.invalidPin;
        }
    }

}
