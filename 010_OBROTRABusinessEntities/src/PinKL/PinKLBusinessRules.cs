/*
 * Loads licence PIN rows through PinKLDataAccess into PinKL objects. It also wraps the data-access
 * calls that record opening attempts, count a PIN's users and manage PUK associations. Both
 * GetAllPins overloads copy the encrypted columns into the *Enc properties as they stand, and
 * PinKLCollection.Load decrypts them afterwards. CheckPukDataConsistency and
 * InsertPukAssociationWithPinAndPin2 build the same separator-free hash string, so each
 * association row is tied to a PukId from the row before it.
 */
using System;
using System.Linq;
using System.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.PinKL;
using BridaNor;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.PinKL
{
    public class PinKLBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Appends one company's PINs to pins. Unlike the parameterless overload, it does not read
        /// Pin2 or Puk, so those stay at their defaults.
        /// </summary>
        public static void GetAllPins(PinKLCollection pins, int empresaID)
        {
            // The using block disposes the reader when the loop ends or a read throws.
            using (IDataReader dr = PinKLDataAccess.GetAllPins(empresaID))
            {
                while (dr.Read())
                {
                    PinKL pin = new PinKL();
                    pin.PinID = GetDRInt32(dr, "PinID");
                    pin.PinValueEnc = GetDRString(dr, "Pin");
                    pin.Master = GetDRInt32(dr, "Principal");
                    pin.StartDateEnc = GetDRString(dr, "DataInicio");
                    pin.EndDateEnc = GetDRString(dr, "DataFim");
                    pin.Key = GetDRString(dr, "Chave");
                    pin.RunsLeftEnc = GetDRString(dr, "RunsLeft");
                    pin.Activated = GetDRBoolean(dr, "Activated");
                    pins.Add(pin);
                }
            }
        }

        /// <summary>
        /// Appends every PIN regardless of company, including Pin2 and Puk. Rows are added, not
        /// replaced, so calling it on a non-empty collection keeps earlier entries.
        /// </summary>
        public static void GetAllPins(PinKLCollection pins)
        {
            using (IDataReader dr = PinKLDataAccess.GetAllPins())
            {
                while (dr.Read())
                {
                    PinKL pin = new PinKL();
                    pin.PinID = GetDRInt32(dr, "PinID");
                    pin.PinValueEnc = GetDRString(dr, "Pin");
                    pin.Master = GetDRInt32(dr, "Principal");
                    pin.StartDateEnc = GetDRString(dr, "DataInicio");
                    pin.EndDateEnc = GetDRString(dr, "DataFim");
                    pin.Key = GetDRString(dr, "Chave");
                    pin.RunsLeftEnc = GetDRString(dr, "RunsLeft");
                    pin.Pin2 = GetDRString(dr, "Pin2");
                    pin.Puk = GetDRString(dr, "Puk");
                    pin.Activated = GetDRBoolean(dr, "Activated");
                    pins.Add(pin);
                }
            }
        }

        public static bool IsValidDateWithRecords()
        {
            return PinKLDataAccess.IsValidDateWithRecords();
        }

        /// <summary>
        /// Sends the *Enc properties of current exactly as they are held, so they must already
        /// contain encrypted values. PinID and Key are not passed.
        /// </summary>
        public static bool AddNewPinToDataBase(PinKL current,string companyName,string vatNumber,string code)
        {
            return PinKLDataAccess.AddNewPinToDataBase(current.PinValueEnc, current.Pin2, current.Puk, current.StartDateEnc, current.EndDateEnc, current.RunsLeftEnc, current.Activated, companyName, vatNumber, code);
        }

        public static long GetNextUserSessionId()
        {
            return PinKLDataAccess.GetNextUserSessionId();
        }

        /// <summary>
        /// Returns true only when the allowance decoded from the PIN is strictly greater than the
        /// count returned by the data layer. For example, an allowance of 5 with 4 gives true, and
        /// 5 with 5 gives false.
        /// </summary>
        public static bool PinHasAvailableUsers(string pin)
        {
            int val = PinKLDataAccess.PinHasAvailableUsers(pin);
            int users = PinKL.GetAllowedUsersFromPin(pin, true);

            if (users > val)
            {
                return true;
            }

            return false;
        }

        public static bool ExistsPins()
        {
            return PinKLDataAccess.ExistsPins();
        }

        public static int InsertElementOpeningTryRecord(string machineName, string nif, string currentDate, int idEmpresa, int idUtilizador, string elementOpened)
        {
            return PinKLDataAccess.InsertElementOpeningTryRecord(machineName, nif, currentDate, idEmpresa,idUtilizador,elementOpened);
        }

        /// <summary>
        /// Row shape for PUK association result sets, filled by ToEntity and ToList.
        /// InsertPukAssociationWithPinAndPin2 matches NomeComputador and Pin2 against the current
        /// machine.
        /// </summary>
        private class PukPin2Record
        {
            public int PukId { get; set; }
            public int PinId { get; set; }
            public int Pin2Id { get; set; }
            public string HashSec { get; set; }
            public int IDEmpresa { get; set; }
            public int IDUtilizador { get; set; }
            public string Element { get; set; }
            public string Pin2 { get; set; }
            public string NomeComputador { get; set; }
        }

        /// <summary>
        /// Returns false when there is no table or no rows. A single row passes only if it is the
        /// blank seed row, with null HashSec and Element and zero company and user. With more rows,
        /// each row from the last down to the second must carry a HashSec equal to Encrypt of its
        /// own fields plus the previous row's PukId, and the first row must again be the blank
        /// seed.
        /// </summary>
        public static bool CheckPukDataConsistency()
        {
            using (DataSet data = PinKLDataAccess.GetPukAssociationsData())
            {
                if (data.Tables.Count <= 0)
                {
                    return false;
                }

                if (data.Tables[0].Rows.Count <= 0)
                {
                    return false;
                }

                if (data.Tables[0].Rows.Count == 1)
                {
                    var item = data.Tables[0].ToEntity<PukPin2Record>();

                    if (item.HashSec == null && item.Element == null && item.IDEmpresa == 0 && item.IDUtilizador == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                var list = data.Tables[0].ToList<PukPin2Record>();

                // i is a 1-based position walked backwards. For three rows, i=3 checks index 2
                // against index 1's PukId, i=2 checks index 1 against index 0's PukId, and i=1
                // only checks that index 0 is the seed.
                for (var i = list.Count; i > 0; i--)
                {
                    if (i == 1)
                    {
                        if (list[i - 1].HashSec == null && list[i - 1].Element == null && list[i - 1].IDEmpresa == 0 && list[i - 1].IDUtilizador == 0)
                        {
                            break;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    var pukid = list[i - 2].PukId;

                    // The fields are joined with no separators, in the same order as strTest in
                    // InsertPukAssociationWithPinAndPin2. Changing the order on either side breaks
                    // every comparison.
                    var strTest = list[i - 1].PinId.ToString() + list[i - 1].Pin2Id.ToString() + list[i - 1].IDUtilizador.ToString() + list[i - 1].IDEmpresa.ToString() + Cryptography.Decrypt(list[i - 1].Element) + pukid.ToString();

                    var strTestEnc = Cryptography.Encrypt(strTest);

                    Cryptography.Decrypt(list[i - 1].HashSec);

                    // Ciphertexts are compared directly, so a match requires Encrypt to return the
                    // same output each time for the same input.
                    if (list[i - 1].HashSec != strTestEnc)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Stores the encrypted limit date and decrypts the date the data layer returns. If that
        /// parses, it is returned. Otherwise the stored date is forced to the encrypted current
        /// time and DateTime.Now is returned. ToString and TryParse both use the current culture,
        /// so writer and reader need the same culture settings.
        /// </summary>
        public static DateTime SetEndDesactivationDateOfInconsistency(DateTime limitDate)
        {
            var limitDateEncStr = Cryptography.Encrypt(limitDate.ToString());

            var currentEncryptedDate = PinKLDataAccess.SetDesactivationDateOfInconsistency(limitDateEncStr);

            currentEncryptedDate = Cryptography.Decrypt(currentEncryptedDate);

            DateTime returnDate;

            if (DateTime.TryParse(currentEncryptedDate, out returnDate))
            {
                return returnDate;
            }

            limitDateEncStr = Cryptography.Encrypt(DateTime.Now.ToString());

            PinKLDataAccess.ForceDesactivationDateOfInconsistency(limitDateEncStr);

            return DateTime.Now;
        }

        /// <summary>
        /// Returns the PukId to use for element. The result is -1 when the lookup has no table or
        /// the element already has allowedUserForElement rows, and an existing PukId when a row
        /// matches this machine. Otherwise it is the result of inserting a new association. The
        /// lookup matches on Encrypt(element), which again relies on repeatable encryption.
        /// </summary>
        public static int InsertPukAssociationWithPinAndPin2(int idPin, int idPin2, int idEmpresa, string clientNIF, int idUtilizador, string element, int allowedUserForElement)
        {
            using (DataSet data = PinKLDataAccess.GetPukPin2AssociatedRecordsWithElement(Cryptography.Encrypt(element)))
            {
                if (data.Tables.Count <= 0)
                    return -1;

                int maxpuk;
                string strTest;

                if (data.Tables[0].Rows.Count <= 0)
                {
                    // The last inserted PUK id ends the hash string, playing the part of the
                    // previous-row PukId that CheckPukDataConsistency appends.
                    maxpuk = PinKLDataAccess.GetPukLastInsertedID();
                    strTest = idPin + idPin2.ToString() + idUtilizador + idEmpresa + element + maxpuk.ToString();
                    return PinKLDataAccess.InsertPukAssociationWithPinAndPin2(
                        idPin,
                        idPin2,
                        Cryptography.Encrypt(DateTime.Now.ToString()),
                        Cryptography.Encrypt(strTest),
                        Cryptography.Encrypt(element));
                }
                else
                {
                    var listofpuk = data.Tables[0].ToList<PukPin2Record>();

                    // A row matches this machine by NomeComputador or by Pin2 in the form
                    // machine:clientNIF. A match is checked before the limit, so an already
                    // associated machine still gets its PukId when the element is full.
                    if (listofpuk.Exists(item => (item.NomeComputador == Environment.MachineName) || (item.Pin2 == Environment.MachineName + ":" + clientNIF)))
                    {
                        return (from i in listofpuk where i.NomeComputador == Environment.MachineName || i.Pin2 == Environment.MachineName + ":" + clientNIF select i.PukId).FirstOrDefault();
                    }
                    else if (listofpuk.Count >= allowedUserForElement)
                    {
                        // For example, with allowedUserForElement 3, three rows for other machines
                        // return -1, while two rows lead to a new insert.
                        return -1;
                    }
                    else
                    {
                        maxpuk = PinKLDataAccess.GetPukLastInsertedID();
                        strTest = idPin + idPin2.ToString() + idUtilizador + idEmpresa + element + maxpuk.ToString();

                        return PinKLDataAccess.InsertPukAssociationWithPinAndPin2(
                            idPin,
                            idPin2,
                            Cryptography.Encrypt(DateTime.Now.ToString()),
                            Cryptography.Encrypt(strTest),
                            Cryptography.Encrypt(element));
                    }
                }
            }
        }
    }
}
