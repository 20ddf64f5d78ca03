/*
 * Offers static exchange rate operations over the KG database, each one opening a fresh
 * EchangeDataContext inside a using block. Save is the main entry point. It reads every stored
 * exchange and compares that list with the submitted one by CambioID. It then runs the inserts,
 * then the updates, then the deletes, each statement on its own context. The three private helpers
 * compute those sets from the same two lists and change neither list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;

using System.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Exchange;

using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Exchange
{
    public class ExchangeDataAccess
    {
        /// <summary>
        /// Data Base KG
        /// </summary>
        private static Database _dbKG
        {
            // The database is looked up on every access, so each operation asks ConnectionManager
            // for the KG database again rather than keeping one instance.
            get { return ConnectionManager.GetInstance().GetDatabase(Enums.EnumConnection.KG); }
        }

        /// <summary>
        /// Get All Exchanges 
        /// </summary>
        /// <returns>List<objExchange></returns>
        public static List<objExchange> GetAll()
        {
            using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
            {
                IMultipleResults imrBillingLegalItem = dc.GetAll();
                // ToList runs inside the using block so that every row is read before the context
                // and its connection are disposed.
                return imrBillingLegalItem.GetResult<objExchange>().ToList();
            }
        }

        /// <summary>
        /// insert exchange
        /// </summary>
        /// <param name="exchange">objExchange</param>
        /// <param name="createdByUser">createdByUser</param>
        public static void Insert(objExchange exchange, int createdByUser)
        {
            using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
            {
                dc.Insert(exchange, createdByUser);
            }
        }

        public static void Update(objExchange exchange, int modifiedByUser)
        {
            using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
            {
                dc.Update(exchange, modifiedByUser);
            }
        }

        public static void Delete(int idBankAccount)
        {
            using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
            {
                dc.Delete(idBankAccount);
            }
        }

        public static void Save(List<objExchange> lstExchange, int idUser)
        {
            // Taking one snapshot first means that all three diffs compare against the same
            // database state.
            List<objExchange> lstDatabase = GetAll();

            // Example: with stored IDs 1, 2 and 3, and a submitted list holding 2 with a new
            // Cambio, 3 unchanged and one item whose CambioID matches none, that item is inserted,
            // 2 is updated, 3 is left alone and 1 is deleted.
            List<objExchange> lstInserted = InsertedGet(lstDatabase, lstExchange);
            if (lstInserted.Count > 0)
               lstInserted.ForEach(item => {
                   using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
                   {
                       dc.Insert(item, idUser);
                   }
            });

            List<objExchange> lstUpdated = UpdatedGet(lstDatabase, lstExchange);
            if (lstUpdated.Count > 0)
                lstUpdated.ForEach(item =>
                {
                    using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
                    {
                        dc.Update(item, idUser);
                    }
                });

            List<objExchange> lstDeleted = DeletedGet(lstDatabase, lstExchange);
            if (lstDeleted.Count > 0)
               lstDeleted.ForEach(item =>
               {
                   using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
                   {
                       // Converter.ToInt turns CambioID into the int that the mapped delete
                       // expects.
                       dc.Delete(Converter.ToInt(item.CambioID));
                   }
            });
        }

        public static objExchange ExchangeDateDaysGet(int idCurrency)
        {
            using (EchangeDataContext dc = new EchangeDataContext(_dbKG.ConnectionString))
            {
                IMultipleResults imresult = dc.ExchangeDateDaysGet(idCurrency);
                // FirstOrDefault returns null when the procedure yields no row, so callers must
                // check for null.
                return imresult.GetResult<objExchange>().FirstOrDefault();
            }
        }


        private static List<objExchange> InsertedGet(List<objExchange> lstDatabase, List<objExchange> lstExchange)
        {
            // An item counts as new when no stored row shares its CambioID; two submitted items
            // with the same unmatched ID are both inserted.
            return lstExchange.Where(d =>
                         !(from s in lstDatabase
                            select s).Any(item => item.CambioID == d.CambioID)).ToList();
        }

        private static List<objExchange> UpdatedGet(List<objExchange> lstDatabase, List<objExchange> lstExchange)
        {
            // An item is updated only when a stored row with its CambioID differs in at least one
            // of these six fields; items whose fields all match are skipped, and any field not
            // compared here never triggers an update.
            return lstExchange.Where(d =>
                         (from s in lstDatabase
                          where (s.MoedaID != d.MoedaID
                          || s.Cambio != d.Cambio
                          || s.Euro != d.Euro
                          || s.CasasDecimais != d.CasasDecimais
                          || s.CasasDecimaisGravar != d.CasasDecimaisGravar
                          || s.ExchangeDate != d.ExchangeDate)
                          select s
                         ).Any(item => item.CambioID == d.CambioID)).ToList();
        }

        private static List<objExchange> DeletedGet(List<objExchange> lstDatabase, List<objExchange> lstExchange)
        {
            // Works in the other direction: stored rows whose CambioID no longer appears in the
            // submitted list are returned for deletion.
            return lstDatabase.Where(s =>
                         !(from d in lstExchange
                           select d).Any(item => item.CambioID == s.CambioID)).ToList();
        }
    }
}
