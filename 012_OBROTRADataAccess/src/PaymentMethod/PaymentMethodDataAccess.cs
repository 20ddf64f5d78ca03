/*
 * Keeps the stored payment methods in line with a list supplied by the caller. Save loads the
 * current rows once through GetAll, then splits the incoming list by FormaPagamentoID into new,
 * changed and missing entries. It runs the inserts, then the updates, then the deletes, each with
 * its own short-lived PaymentMethodDataContext, and every comparison uses the single snapshot
 * taken before any write. The single-row Insert, Update and Delete methods make the same calls
 * without any comparison.
 */
using OBROTRA.BusinessObjects.PaymentMethod;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Linq;

namespace OBROTRA.DataAccess.PaymentMethod
{
    public class PaymentMethodDataAccess
    {
        /// <summary>
        /// OBROTRA
        /// </summary>
        static Database _dbKG
        { get { return ConnectionManager.GetInstance().GetDatabase(Util.Enums.EnumConnection.KoalaGestaoProd_Logs); } }
        #region [Get]
        public static List<objPaymentMethod> GetAll()
        {
            using (PaymentMethodDataContext paymentMethod = new PaymentMethodDataContext(_dbKG.ConnectionString))
            {
                var result = paymentMethod.GetAll();
                // ToList runs inside the using block, so all rows are read before the context is
                // disposed.
                return result.GetResult<objPaymentMethod>().ToList();
            }
        }
        #endregion [Get]

        #region [Save]
        public static void Insert(objPaymentMethod paymentMethod, int createdByUser)
        {
            using (PaymentMethodDataContext dagPaymentMethod = new PaymentMethodDataContext(_dbKG.ConnectionString))
            {
                dagPaymentMethod.Insert(paymentMethod, createdByUser);
            }
        }

        public static void Update(objPaymentMethod paymentMethod, int modifiedByUser)
        {
            using (PaymentMethodDataContext dagPaymentMethod = new PaymentMethodDataContext(_dbKG.ConnectionString))
            {
                dagPaymentMethod.Update(paymentMethod, modifiedByUser);
            }
        }

        public static void Delete(int idPaymentMethod)
        {
            using (PaymentMethodDataContext dagPaymentMethod = new PaymentMethodDataContext(_dbKG.ConnectionString))
            {
                dagPaymentMethod.Delete(idPaymentMethod);
            }
        }

        public static void Save(List<objPaymentMethod> lstPaymentMethod, int idUser)
        {
            // The snapshot is read once and never reloaded, so rows written later in this call are
            // not compared again.
            var lstDatabase = GetAll();

            // Worked case: with database ids {1, 2} and incoming ids {2, 5}, 5 is inserted, 2 is
            // updated only if a compared field differs, and 1 is deleted.
            var lstInserted = InsertedGet(lstDatabase, lstPaymentMethod);
            if (lstInserted.Count > 0)
            {
                lstInserted.ForEach((item) =>
                {
                    // Each item gets a new context, so each write completes on its own; if one
                    // fails partway through, the items already written stay written.
                    using (PaymentMethodDataContext dataContext = new PaymentMethodDataContext(_dbKG.ConnectionString))
                    {
                        dataContext.Insert(item, idUser);
                    }
                });
            }

            var lstUpdated = UpdatedGet(lstDatabase, lstPaymentMethod);
            if (lstUpdated.Count > 0)
            {
                lstUpdated.ForEach((item) =>
                {
                    using (PaymentMethodDataContext dataContext = new PaymentMethodDataContext(_dbKG.ConnectionString))
                    {
                        dataContext.Update(item, idUser);
                    }
                });
            }

            var lstDel = DeletedGet(lstDatabase, lstPaymentMethod);
            if (lstDel.Count > 0)
            {
                lstDel.ForEach((item) =>
                {
                    using (PaymentMethodDataContext db = new PaymentMethodDataContext(_dbKG.ConnectionString))
                    {
                        // Only the id of the stored row is passed to Delete.
                        db.Delete(item.FormaPagamentoID);
                    }
                });
            }
        }

        private static List<objPaymentMethod> InsertedGet(List<objPaymentMethod> lstDatabase, List<objPaymentMethod> lstPaymentMethod)
        {
            // An incoming item counts as new when no database row has its FormaPagamentoID; if two
            // incoming items share such an id, both are returned and both are inserted.
            var changes = (from d in lstPaymentMethod
                           where !(from s in lstDatabase
                                   select s)
                               .Any(item => item.FormaPagamentoID == d.FormaPagamentoID)
                           select d);

            return changes.ToList();
        }

        private static List<objPaymentMethod> UpdatedGet(List<objPaymentMethod> lstDatabase, List<objPaymentMethod> lstPaymentMethod)
        {
            // An incoming item is returned when a database row with the same FormaPagamentoID
            // differs in at least one of the nine listed fields; a change in any other field never
            // triggers an update. Example: stored Tempo 30 and incoming Tempo 60 under the same id
            // produce an update.
            var changes = (from d in lstPaymentMethod
                           where (from s in lstDatabase
                                  where (s.FormaPagamento != d.FormaPagamento
                                      || s.Utilizada != d.Utilizada
                                      || s.Tempo != d.Tempo
                                      || s.PeriodoID != d.PeriodoID
                                      || s.Obs != d.Obs
                                      || s.UtilizadorID != d.UtilizadorID
                                      || s.Manual != d.Manual
                                      || s.DisplayOrder != d.DisplayOrder
                                      || s.IsDefault != d.IsDefault)
                                  select s)
                                .Any(item => item.FormaPagamentoID == d.FormaPagamentoID)
                           select d);

            return changes.ToList();
        }

        private static List<objPaymentMethod> DeletedGet(List<objPaymentMethod> lstDatabase, List<objPaymentMethod> lstPaymentMethod)
        {
            // Works in the opposite direction to InsertedGet: a stored row is returned when its id
            // appears nowhere in the incoming list, so an empty incoming list marks every stored
            // row for deletion.
            var deleted = from s in lstDatabase
                          where !(from d in lstPaymentMethod
                                  select d)
                               .Any(item => item.FormaPagamentoID == s.FormaPagamentoID)
                          select s;

            return deleted.ToList();
        }
        #endregion
    }
}
