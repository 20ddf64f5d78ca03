/*
 * Reads one record by id or by its Pin2 value into a Pin2Data, and forwards an update of the
 * computer name and Pin2 pair. Both read methods use the same column mapping: an absent row
 * returns a default Pin2Data, and null text columns become empty strings.
 */
using System.Data;
using OBROTRA.DataAccess.Pin;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Pin
{
    public class Pin2BusinessRules
    {
        public Pin2BusinessRules() { }

        public static Pin2Data GetPin2(int pin2ID)
        {
            // If the reader yields no rows, this default object is returned. If it yields several,
            // later rows overwrite earlier ones.
            Pin2Data ret = new Pin2Data();

            using (IDataReader dr = Pin2DataAccess.Get(pin2ID))
            {
                while (dr.Read())
                {
                    // Pin2ID and Pin2 are only set when non-null, so a null in a later row keeps
                    // the value from an earlier row.
                    if (dr.IsDBNull(dr.GetOrdinal("Pin2ID")) == false)
                        ret.Pin2ID = dr.GetInt32(dr.GetOrdinal("Pin2ID"));

                    if (dr.IsDBNull(dr.GetOrdinal("Pin2")) == false)
                        ret.Pin2 = dr.GetString(dr.GetOrdinal("Pin2"));

                    // The date columns are read with GetString, so they must come back as text. A
                    // null becomes an empty string, not a default date.
                    if (dr.IsDBNull(dr.GetOrdinal("DataRegisto")) == false)
                        ret.DataRegisto = dr.GetString(dr.GetOrdinal("DataRegisto"));
                    else
                        ret.DataRegisto = "";

                    if (dr.IsDBNull(dr.GetOrdinal("DataUltimoAcesso")) == false)
                        ret.DataUltimoAcesso = dr.GetString(dr.GetOrdinal("DataUltimoAcesso"));
                    else
                        ret.DataUltimoAcesso = "";

                    if (dr.IsDBNull(dr.GetOrdinal("DataLimite")) == false)
                        ret.DataLimite = dr.GetString(dr.GetOrdinal("DataLimite"));
                    else
                        ret.DataLimite = "";

                    if (dr.IsDBNull(dr.GetOrdinal("NomeComputador")) == false)
                        ret.NomeComputador = dr.GetString(dr.GetOrdinal("NomeComputador"));
                    else
                        ret.NomeComputador = "";
                    
                }
            }

            return ret;
        }

        public static Pin2Data GetPin2ByPin2(string pin2)
        {
            // Same mapping as GetPin2, but the row is found by the Pin2 value itself.
            Pin2Data ret = new Pin2Data();

            using (IDataReader dr = Pin2DataAccess.GetByPin2(pin2))
            {
                while (dr.Read())
                {
                    if (dr.IsDBNull(dr.GetOrdinal("Pin2ID")) == false)
                        ret.Pin2ID = dr.GetInt32(dr.GetOrdinal("Pin2ID"));

                    if (dr.IsDBNull(dr.GetOrdinal("Pin2")) == false)
                        ret.Pin2 = dr.GetString(dr.GetOrdinal("Pin2"));

                    if (dr.IsDBNull(dr.GetOrdinal("DataRegisto")) == false)
                        ret.DataRegisto = dr.GetString(dr.GetOrdinal("DataRegisto"));
                    else
                        ret.DataRegisto = "";

                    if (dr.IsDBNull(dr.GetOrdinal("DataUltimoAcesso")) == false)
                        ret.DataUltimoAcesso = dr.GetString(dr.GetOrdinal("DataUltimoAcesso"));
                    else
                        ret.DataUltimoAcesso = "";

                    if (dr.IsDBNull(dr.GetOrdinal("DataLimite")) == false)
                        ret.DataLimite = dr.GetString(dr.GetOrdinal("DataLimite"));
                    else
                        ret.DataLimite = "";

                    if (dr.IsDBNull(dr.GetOrdinal("NomeComputador")) == false)
                        ret.NomeComputador = dr.GetString(dr.GetOrdinal("NomeComputador"));
                    else
                        ret.NomeComputador = "";

                }
            }

            return ret;
        }

        /// <summary>
        /// Passes the computer name and Pin2 value straight to Pin2DataAccess.Actualiza, with no
        /// checks here.
        /// </summary>
        public static void Actualiza(string sPC, string sPin2)
        {
            Pin2DataAccess.Actualiza(sPC, sPin2);
        }
    }
}
