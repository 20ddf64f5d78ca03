/*
 * Lists payment conditions from the data layer, either as a raw DataSet or as a list of
 * objPaymentCondition objects built one per reader row. Null columns keep the object's default
 * values.
 */
using System.Collections.Generic;
using System.Data;

using OBROTRA.DataAccess.PaymentCondition;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Document;

namespace OBROTRA.BusinessEntities.PaymentCondition
{
    public class PaymentConditionBusinessRules
	{
        public static DataSet GetAllPaymentCondition()
        {
            return PaymentConditionDataAccess.GetAllPaymentCondition();
        }

        /// <summary>
        /// Returns an empty list, not null, when the reader has no rows; items keep the order in
        /// which the reader returns rows.
        /// </summary>
        public static List<objPaymentCondition> PaymentConditionGetAll()
        {
            List<objPaymentCondition> lPaymentCondition = new List<objPaymentCondition>();
            using (IDataReader dr = PaymentConditionDataAccess.PaymentConditionGetAll())
            {
                while(dr.Read())
                {
                    // A new object for each row, so null columns keep that type's default and no
                    // value carries over from a previous row.
                    objPaymentCondition obj = new objPaymentCondition();
                    if (!dr.IsDBNull(dr.GetOrdinal("FormaPagamentoID")))
                    {
                        obj.FormaPagamentoID = dr.GetInt32(dr.GetOrdinal("FormaPagamentoID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("FormaPagamento")))
                    {
                        obj.FormaPagamento = dr.GetString(dr.GetOrdinal("FormaPagamento"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Utilizada")))
                    {
                        // GetBoolean needs a boolean or bit column; an integer Utilizada column
                        // would throw InvalidCastException.
                        obj.Utilizada = dr.GetBoolean(dr.GetOrdinal("Utilizada"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Tempo")))
                    {
                        obj.Tempo = dr.GetInt32(dr.GetOrdinal("Tempo"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("PeriodoID")))
                    {
                        obj.PeriodoID = dr.GetInt32(dr.GetOrdinal("PeriodoID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Obs")))
                    {
                        obj.Obs = dr.GetString(dr.GetOrdinal("Obs"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("UtilizadorID")))
                    {
                        obj.UtilizadorID = dr.GetInt32(dr.GetOrdinal("UtilizadorID"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Manual")))
                    {
                        // Manual is read as an int, while IsDefault below is read as a bool, so
                        // each column's database type must match its getter.
                        obj.Manual = dr.GetInt32(dr.GetOrdinal("Manual"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("DisplayOrder")))
                    {
                        obj.DisplayOrder = dr.GetInt32(dr.GetOrdinal("DisplayOrder"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IsDefault")))
                    {
                        obj.IsDefault = dr.GetBoolean(dr.GetOrdinal("IsDefault"));
                    }
                    lPaymentCondition.Add(obj);
                }
            }
            return lPaymentCondition;
        }
	}
}
