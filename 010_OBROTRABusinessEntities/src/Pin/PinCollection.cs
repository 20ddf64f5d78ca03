/*
 * Gathers every stored pin and derives one license picture from them. Load fills the list through
 * PinBusinessRules.GetAllPins, decrypts each pin, and totals user counts and distinct languages
 * over valid pins other than TRIALPIN and EVALPIN. GetLicenseState then reads the decrypted pins,
 * choosing one state by fixed priority and reporting remaining days and runs. It relies on
 * isValidPin, the dates and RunsLeft, which only Pin.Decrypt sets, so Load has to come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBROTRA.BusinessEntities.Pin
{
    public class PinCollection : List<Pin>
    {
        #region properties

        public int UsersQuantity { get; set; }

        public List<string> Languages { get; set; }

        #endregion 

        #region constructors
        
        public PinCollection()
        {
            this.Languages = new List<string>();
        }

        #endregion

        #region public methods

        public bool Load()
        {
            PinBusinessRules.GetAllPins(this);

            // Each pin is decrypted before it is counted, because its validity is only known
            // afterwards. TRIALPIN and EVALPIN pins never add to UsersQuantity or Languages.
            foreach (Pin item in this)
            {
                item.Decrypt();

                if (item.isValidPin && !item.PinValue.Equals(Pin.TRIALPIN) && !item.PinValue.Equals(Pin.EVALPIN))
                {
                    this.UsersQuantity += item.UsersQuantity;

                    if (item.Language != null && !Languages.Contains(item.Language))
                        this.Languages.Add(item.Language);
                }
            }

            // Fails only when no pin is valid and at least one pin is TRIALPIN; an empty
            // collection returns true.
            if (!this.Exists(pin => pin.isValidPin) && this.Exists(pin => pin.PinValue.Equals(Pin.TRIALPIN)))
            {
                return false;
            }

            return true;
        }

        public List<Pin> GetAllValidPin() 
        {
            // FindAll returns a new list, empty when no pin is valid.
            return this.FindAll(pin => pin.isValidPin);
        }

        /// <summary>
        /// Gets the actual license state. It is acquired by reading the total number of pin codes inserted.
        /// </summary>
        public OBROTRA.Util.Enums.EnumLicenseState GetLicenseState(out int runsLeft, out int daysLeft)
        {
            // Both outputs start at 0 and are only ever raised, so each ends as a maximum floored
            // at zero.
            runsLeft = daysLeft = 0;

            // When any valid pin is Leasing, CourtesyPeriod, NotAllowed or Trial, daysLeft becomes
            // the largest (EndDate - today).Days over all valid pins with an end date. End dates
            // 10 and 25 days away give 25, while only past dates leave 0.
            if (this.Exists(pin => pin.isValidPin && (pin.PinLicenseState == Util.Enums.EnumLicenseState.Leasing || pin.PinLicenseState == Util.Enums.EnumLicenseState.CourtesyPeriod || pin.PinLicenseState == Util.Enums.EnumLicenseState.NotAllowed || pin.PinLicenseState == Util.Enums.EnumLicenseState.Trial )))
            {
                foreach (Pin item in this)
                {
                    if (item.isValidPin)
                    {
                        if (item.EndDate != null)
                        {
                            daysLeft = ((DateTime)item.EndDate - System.DateTime.Today).Days > daysLeft ? ((DateTime)item.EndDate - System.DateTime.Today).Days : daysLeft;
                        }
                    }
                }
            }

            // Once any valid pin is Evaluation, runsLeft is the highest RunsLeft among all valid
            // pins, not only the evaluation ones.
            if (this.Exists(pin => pin.isValidPin && pin.PinLicenseState == Util.Enums.EnumLicenseState.Evaluation))
            {
                foreach (Pin item in this)
                {
                    if (item.isValidPin)
                    {
                        runsLeft = item.RunsLeft > runsLeft ? item.RunsLeft : runsLeft;
                    }
                }
            }

            // States are tested in priority order and the first match wins. Among valid activated
            // pins, Locked beats Purchased, which beats Leasing, CourtesyPeriod, NotAllowed and
            // Expired in turn, so one activated Locked pin outweighs any number of Purchased ones.
            if (this.Exists(pin => pin.isValidPin && pin.Activated && pin.PinLicenseState == Util.Enums.EnumLicenseState.Locked))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.Locked;
            }
            if (this.Exists(pin => pin.isValidPin && pin.Activated && pin.PinLicenseState == Util.Enums.EnumLicenseState.Purchased))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.Purchased;
            }
            if (this.Exists(pin => pin.isValidPin && pin.Activated && pin.PinLicenseState == Util.Enums.EnumLicenseState.Leasing))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.Leasing;
            }
            if (this.Exists(pin => pin.isValidPin && pin.Activated && pin.PinLicenseState == Util.Enums.EnumLicenseState.CourtesyPeriod))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.CourtesyPeriod;
            }
            if (this.Exists(pin => pin.isValidPin && pin.Activated && pin.PinLicenseState == Util.Enums.EnumLicenseState.NotAllowed))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.NotAllowed;
            }
            if (this.Exists(pin => pin.isValidPin && pin.Activated && pin.PinLicenseState == Util.Enums.EnumLicenseState.Expired))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.Expired;
            }
            // Trial and Evaluation here are recognised by the PinValue text and need no
            // activation.
            if (this.Exists(pin => pin.isValidPin && pin.PinValue.Equals(Pin.TRIALPIN)))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.Trial;
            }
            
            if (this.Exists(pin => pin.isValidPin && pin.PinValue.Equals(Pin.EVALPIN)))
            {
                return OBROTRA.Util.Enums.EnumLicenseState.Evaluation;
            }

            // A valid pin that is not activated yields Trial, with daysLeft recomputed the same
            // way. Free covers an empty collection, no valid pin, or only valid activated pins
            // whose state matched none of the tests above.
            if (this.Exists(pin => pin.isValidPin && !pin.Activated))
            {
                foreach (Pin item in this)
                {
                    if (item.isValidPin)
                    {
                        if (item.EndDate != null)
                        {
                            daysLeft = (((DateTime)item.EndDate - System.DateTime.Today).Days > daysLeft) ? ((DateTime)item.EndDate - System.DateTime.Today).Days : daysLeft;
                        }
                    }
                }
                return OBROTRA.Util.Enums.EnumLicenseState.Trial;
            }

            return OBROTRA.Util.Enums.EnumLicenseState.Free;
        }        

        #endregion        
    }
}
