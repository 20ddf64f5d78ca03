/*
 * Wraps tax (IVA) queries and chooses the database each query runs against. GetAllTaxes and GetAll
 * first ask the connection manager for the SPS billing connection, and they fall back to the
 * configuration database when none is returned. The data views and the TaxesGetAll list are built
 * on top of those two calls. The KL tax, SelectAll and exemption-reason queries skip that choice.
 */
using System.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.Iva;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Iva;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Iva
{
    public class IVABusinessRules
    {
        public static DataSet GetAllTaxes()
        {
            // A null result from GetDatabase sends the query to the configuration database
            // instead.
            var sDB = OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(EnumConnection.ConnectionSPSBilling, false);

            if (sDB == null)
            {
                return IvaDataAccess.GetAllTaxes(ConnectionManager.GetInstance().DBConfigInstance());
            }
            else
            {
                return IvaDataAccess.GetAllTaxes(sDB);
            }
        }

        public static DataView GetAllTaxesDataView()
        {
            // Returns the table's shared DefaultView, so sorting or filtering done on it stays
            // with that DataTable. It throws if the DataSet has no tables.
            return GetAllTaxes().Tables[0].DefaultView;
        }

        public static IDataReader GetAll()
        {
            var sDB = OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(EnumConnection.ConnectionSPSBilling, false);

            if (sDB == null)
            {
                return IvaDataAccess.GetAll(ConnectionManager.GetInstance().DBConfigInstance());
            }
            else
            {
                return IvaDataAccess.GetAll(sDB);
            }
        }

        public static List<objTax> TaxesGetAll()
        {
            var ret = new List<objTax>();

            // The reader from GetAll is disposed when the loop ends. Every column is checked for
            // DBNull, so a null value leaves that objTax property at its default. A missing column
            // makes GetOrdinal throw.
            using (IDataReader dr = GetAll())
            {
                while (dr.Read())
                {
                    objTax item = new objTax();
                    if (!dr.IsDBNull(dr.GetOrdinal("IvaID")))
                        item.IvaID = dr.GetInt32(dr.GetOrdinal("IvaID"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Iva")))
                        item.Iva = dr.GetDecimal(dr.GetOrdinal("Iva"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Sigla")))
                        item.Sigla = dr.GetString(dr.GetOrdinal("Sigla"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Obs")))
                        item.Observacoes = dr.GetString(dr.GetOrdinal("Obs"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))
                        item.Descricao = dr.GetString(dr.GetOrdinal("Descricao"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Incluido")))
                        item.Incluido = dr.GetInt32(dr.GetOrdinal("Incluido"));
                    ret.Add(item);
                }
            }

            return ret;
        }

        public static DataSet GetAllKLTaxes()
        {
            return IvaDataAccess.GetAllKLTaxes();
        }

        public static DataView GetAllKLTaxesDataView()
        {
            // Unlike GetAllTaxesDataView, this builds a new DataView over the first table instead
            // of using its DefaultView.
            return new DataView(IvaDataAccess.GetAllKLTaxes().Tables[0]);
        }

        public static DataSet SelectAll()
        {
            // Always uses the configuration database and never the billing connection.
            return IvaDataAccess.SelectAll(ConnectionManager.GetInstance().DBConfigInstance());
        }

        public static DataSet SelectAllMotivoIsencao()
        {
            return IvaDataAccess.SelectAllMotivoIsencao();
        }
    }
}
