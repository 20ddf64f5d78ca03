/*
 * Reads and writes license PIN records through PinDataAccess, mapping reader rows onto PinData or
 * Pin objects. PinHasAvailableUsers compares the number of logged users with a limit decoded from
 * two letters of the PIN, or with a single session for "TRIAL". UpdatePinIfEval loads every PIN
 * through GetAllPins. It then decrements each encrypted run counter, using the next user session
 * id as a divisor, and stores the result back encrypted.
 */
using System;
using System.Text;
using System.Data;
using OBROTRA.DataAccess.Pin;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Pin
{
    public class PinBusinessRules : BaseBusinessRules
    {
        public PinBusinessRules() { }

        public static int CountPins()
        {
            return PinDataAccess.CountPins();
        }

        public static PinData GetPin(int pinID)
        {
            // With no rows this default object is returned. With several, the last row wins,
            // except that PinID, Pin and Principal keep earlier values when a later row has nulls.
            PinData ret = new PinData();

            using (IDataReader dr = PinDataAccess.Get(pinID))
            {
                while (dr.Read())
                {
                    if (dr.IsDBNull(dr.GetOrdinal("PinID")) == false)
                        ret.PinID = dr.GetInt32(dr.GetOrdinal("PinID"));

                    if (dr.IsDBNull(dr.GetOrdinal("Pin")) == false)
                        ret.Pin = dr.GetString(dr.GetOrdinal("Pin"));

                    if (dr.IsDBNull(dr.GetOrdinal("Principal")) == false)
                        ret.Principal = dr.GetInt32(dr.GetOrdinal("Principal"));

                    if (dr.IsDBNull(dr.GetOrdinal("DataInicio")) == false)
                        ret.DataInicio = dr.GetString(dr.GetOrdinal("DataInicio"));
                    else
                        ret.DataInicio = "";

                    if (dr.IsDBNull(dr.GetOrdinal("DataFim")) == false)
                        ret.DataFim = dr.GetString(dr.GetOrdinal("DataFim"));
                    else
                        ret.DataFim = "";

                    if (dr.IsDBNull(dr.GetOrdinal("Chave")) == false)
                        ret.Chave = dr.GetString(dr.GetOrdinal("Chave"));
                    else
                        ret.Chave = "";
                }
            }

            return ret;
        }

        public static PinData GetPinByEmpresa(int empresaID)
        {
            PinData ret = new PinData();

            // Same mapping as GetPin, but the row is selected by company id.
            using (IDataReader dr = PinDataAccess.GetByEmpresa(empresaID))
            {
                while (dr.Read())
                {
                    if (dr.IsDBNull(dr.GetOrdinal("PinID")) == false)
                        ret.PinID = dr.GetInt32(dr.GetOrdinal("PinID"));

                    if (dr.IsDBNull(dr.GetOrdinal("Pin")) == false)
                        ret.Pin = dr.GetString(dr.GetOrdinal("Pin"));

                    if (dr.IsDBNull(dr.GetOrdinal("Principal")) == false)
                        ret.Principal = dr.GetInt32(dr.GetOrdinal("Principal"));

                    if (dr.IsDBNull(dr.GetOrdinal("DataInicio")) == false)
                        ret.DataInicio = dr.GetString(dr.GetOrdinal("DataInicio"));
                    else
                        ret.DataInicio = "";

                    if (dr.IsDBNull(dr.GetOrdinal("DataFim")) == false)
                        ret.DataFim = dr.GetString(dr.GetOrdinal("DataFim"));
                    else
                        ret.DataFim = "";

                    if (dr.IsDBNull(dr.GetOrdinal("Chave")) == false)
                        ret.Chave = dr.GetString(dr.GetOrdinal("Chave"));
                    else
                        ret.Chave = "";

                }
            }

            return ret;
        }

        public static PinData GetTrialPin()
        {
            PinData ret = new PinData();

            using (IDataReader dr = PinDataAccess.GetTrialPin())
            {
                // Only the first row is read, through the base class GetDR helpers, and a missing
                // row leaves the default PinData.
                if (dr.Read())
                {
                    ret.Chave = GetDRString(dr, "Chave");
                    ret.DataFim = GetDRString(dr, "DataFim");
                    ret.DataInicio = GetDRString(dr, "DataInicio");
                    ret.Pin = GetDRString(dr, "Pin");
                    ret.PinID = GetDRInt32(dr, "PinID");
                    ret.Principal = GetDRInt32(dr, "Principal");
                }
            }

            return ret;
        }

        public static int InsertTrialPIN(string pin, string dateStart, string dateEnd)
        {
            return PinDataAccess.InsertTrialPIN(pin, dateStart, dateEnd);
        }


        public static void UpdatePIN(int idPin, string pin, string pin2, string puk, string vat, string company, string dateStart, string dateEnd)
        {
            PinDataAccess.UpdatePIN(idPin, pin, pin2, puk, vat, company, dateStart, dateEnd);
        }

        public static PinData GetPinByID(int pinID)
        {
            PinData ret = new PinData();

            // Uses the same first-row mapping as GetTrialPin, looked up by PIN id.
            using (IDataReader dr = PinDataAccess.GetPinByID(pinID))
            {
                if (dr.Read())
                {
                    ret.Chave = GetDRString(dr, "Chave");
                    ret.DataFim = GetDRString(dr, "DataFim");
                    ret.DataInicio = GetDRString(dr, "DataInicio");
                    ret.Pin = GetDRString(dr, "Pin");
                    ret.PinID = GetDRInt32(dr, "PinID");
                    ret.Principal = GetDRInt32(dr, "Principal");
                }
            }

            return ret;
        }

        public static bool IsValidDateWithRecords()
        {
            return PinDataAccess.IsValidDateWithRecords();
        }

        public static int GetPin2IDByPin2(string machineName)
        {
            return PinDataAccess.GetPin2IDByPin2(machineName);
        }

        public static string GetPukByPinIDandPin2ID(int pinID, int pin2ID)
        {
            return PinDataAccess.GetPukByPinIDandPin2ID(pinID, pin2ID);
        }

        public static void GetAllPins(PinCollection pins)
        {
            // Rows are appended to the caller's collection, which is not cleared first. The date
            // and runs-left columns are kept in their encrypted text form.
            using (IDataReader dr = PinDataAccess.GetAllPins())
            {
                while (dr.Read())
                {
                    Pin item = new Pin();
                    item.PinID = GetDRInt32(dr, "PinID");
                    item.PinValue = GetDRString(dr, "Pin");
                    item.Master = GetDRInt32(dr, "Principal");
                    item.StartDateEnc = GetDRString(dr, "DataInicio");
                    item.EndDateEnc = GetDRString(dr, "DataFim");
                    item.Key = GetDRString(dr, "Chave");
                    item.RunsLeftEnc = GetDRString(dr, "RunsLeft");
                    item.Pin2 = GetDRString(dr, "Pin2");
                    item.Puk = GetDRString(dr, "Puk");
                    item.Activated = GetDRBoolean(dr, "Activated");
                    pins.Add(item);
                }
            }
        }


        public static long GetNextUserSessionId()
        {
            return PinDataAccess.GetNextUserSessionId();
        }


        public static bool PinHasAvailableUsers(string pin)
        {
            // The data layer's result is the number of users currently logged in under this PIN.
            int currentUsersLogged = PinDataAccess.PinHasAvailableUsers(pin);

            // The "TRIAL" PIN allows a login only when nobody is logged in under it.
            if (pin.Equals("TRIAL"))
            {
                if (currentUsersLogged > 0)
                    return false;
                else
                    return true;
            }
            else //its a lic
            {
                // The two characters at positions 15 and 16 carry the user limit, so any other PIN
                // must be at least 17 characters or Substring throws.
                string usersToken = pin.Substring(15, 2);
                char c1, c2;
                int t1 = 0, t2 = 0;
                int maxUsers = 0;
                // "OO" gives a limit of zero, so the method returns false for that PIN.
                if (usersToken.Equals("OO"))
                    maxUsers = 0;
                else
                {
                    c1 = usersToken[0];
                    c2 = usersToken[1];

                    // Each letter becomes a digit with 'A' as 0, and the pair is read as base 26.
                    // For example, "BC" gives 1*26+2 = 28. A decoded limit above 869 is reduced by
                    // one before the comparison.
                    t1 = (int)c1 - 65;
                    t2 = (int)c2 - 65;

                    maxUsers = t1 * 26 + t2;

                    if (maxUsers > 869)
                        maxUsers--;
                }

                // The check is strict: with a limit of 28 and 28 users logged in, no further login
                // is allowed.
                if (maxUsers > currentUsersLogged)
                    return true;
            }

            return false;
        }

        public static bool AddNewPinToDataBase(Pin current, string companyName, string vatNumber, string code)
        {
            // The dates and run count are passed in their encrypted form, along with the
            // activation flag. The method returns whatever the data layer reports.
            return PinDataAccess.AddNewPinToDataBase(
                    current.PinValue,
                    current.Pin2,
                    current.Puk,
                    current.StartDateEnc,
                    current.EndDateEnc,
                    current.RunsLeftEnc,
                    current.Activated,
                    companyName,
                    vatNumber,
                    code
                    );
        }

        public static bool UpdatePinIfEval()
        {
            PinCollection pins = new PinCollection();
            PinBusinessRules.GetAllPins(pins);

            // The divisor is one less than the next session id. When the next id is 1 the divisor
            // is zero, and the modulo below throws DivideByZeroException.
            long divisor = PinBusinessRules.GetNextUserSessionId()-1;

            long runsLeft;
            string toStore;
            foreach (Pin p in pins)
            {
                // PINs with an empty counter, or whose decrypted counter is not a number, are
                // skipped.
                if (!string.IsNullOrEmpty(p.RunsLeftEnc) && long.TryParse(BridaNor.Cryptography.Decrypt(p.RunsLeftEnc), out runsLeft))
                {
                    if (runsLeft % divisor == 0) //this check prevents multiple updates due to multiple log outs with 1 account
                    {
                        // Worked case: a divisor of 4 and a stored value of 20 give 20/4-1 = 4.
                        // Then 4*(4+1) = 20 is encrypted and stored, so the counter is kept as
                        // runs left times the next divisor.
                        runsLeft = (int)(runsLeft / divisor) - 1;
                        // A result below zero stores nothing, so the counter stays as it was once
                        // runs are used up.
                        if (runsLeft >= 0)
                        {
                            toStore = BridaNor.Cryptography.Encrypt((runsLeft * (divisor + 1)).ToString());
                            PinDataAccess.UpdatePinIfEval(p.PinID, toStore);
                        }
                    }
                }
            }

            // Returns true whatever happened to the individual PINs.
            return true;
        }

        public static bool EnableTrial()
        {
            // Delegates directly, returning the data layer's result.
            return PinDataAccess.EnableTrial();
        }

    }
}
