/*
 * Reads and writes bank rows in the database reached through the DbKG connection, giving each call
 * its own short-lived BankDataContext. GetAll, Insert, Update and Delete each wrap one
 * stored-procedure call. Save reconciles a whole list against the stored rows. It reads them once,
 * then inserts, updates and deletes in that order, using three private helpers that match items to
 * that one snapshot by BancoID.
 */
namespace OBROTRA.DataAccess.Bank
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using OBROTRA.BusinessObjects.Bank;
    using OBROTRA.Util;
    using OBROTRA.Util.Enums;

    /// <summary>
    /// Class BankDataAccess.
    /// </summary>
    public class BankDataAccess
    {
        /// <summary>
        /// Gets the _db KG.
        /// </summary>
        /// <value>The _db KG.</value>
        private static Database _dbKG
        {
            get
            {
                // Resolved on every access rather than cached, so each data context is built from
                // whatever database the connection manager returns at that moment.
                return ConnectionManager.GetInstance().GetDatabase(EnumConnection.DbKG);
            }
        }
            
        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>List{objBank}.</returns>
        public static List<objBank> GetAll()
        {
            using (var dtc = new BankDataContext(_dbKG.ConnectionString))
            {
                var result = dtc.GetAll();
                // ToList runs inside the using block so that every row is read before the context
                // is disposed; returning the lazy result would leave it pointing at a closed
                // context.
                return result.GetResult<objBank>().ToList();
            }
        }

        /// <summary>
        /// Inserts the specified bank.
        /// </summary>
        /// <param name="bank">The bank.</param>
        /// <param name="createdByUser">The created by user.</param>
        public static void Insert(objBank bank, int createdByUser)
        {
            using (var dtc = new BankDataContext(_dbKG.ConnectionString))
            {
                dtc.Insert(bank, createdByUser);
            }
        }

        /// <summary>
        /// Updates the specified bank.
        /// </summary>
        /// <param name="bank">The bank.</param>
        /// <param name="modifiedByUser">The modified by user.</param>
        public static void Update(objBank bank, int modifiedByUser)
        {
            using (var dtc = new BankDataContext(_dbKG.ConnectionString))
            {
                dtc.Update(bank, modifiedByUser);
            }
        }

        /// <summary>
        /// Deletes the specified id bank.
        /// </summary>
        /// <param name="idBank">The id bank.</param>
        public static void Delete(int idBank)
        {
            using (var dtc = new BankDataContext(_dbKG.ConnectionString))
            {
                dtc.Delete(idBank);
            }
        }


        /// <summary>
        /// Makes the stored banks match lstBank, stamping idUser on inserts and updates. Example:
        /// stored IDs 1, 2 and 3 against a list holding 2, 3 (with Fax changed) and 7 give an
        /// insert of 7, an update of 3 and a delete of 1, while 2 is left alone. Each item opens
        /// its own context, and an exception stops Save at that item after the earlier calls have
        /// already run.
        /// </summary>
        public static void Save(List<objBank> lstBank, int idUser)
        {
            // Read once before any write, so all three comparisons see the rows as they stood when
            // Save started.
            List<objBank> lstDatabase = GetAll();

            List<objBank> lstInsert = InsertedGet(lstDatabase, lstBank);

            if (lstInsert.Count > 0)
                lstInsert.ForEach(item =>
                {
                    using (BankDataContext db = new BankDataContext(_dbKG.ConnectionString))
                    {
                        db.Insert(item, idUser);
                    }
                });

            List<objBank> lstUpdate = UpdatedGet(lstDatabase, lstBank);

            if (lstUpdate.Count > 0)
                lstUpdate.ForEach(item => {
                    using (BankDataContext db = new BankDataContext(_dbKG.ConnectionString))
                    {
                        db.Update(item, idUser);
                    }
                });

            List<objBank> lstDelete = DeletedGet(lstDatabase, lstBank);

            if (lstDelete.Count > 0)
                lstDelete.ForEach(item => {
                    using (BankDataContext db = new BankDataContext(_dbKG.ConnectionString))
                    {
                        db.Delete(item.BancoID);
                    }
                });

        }

        /// <summary>
        /// Returns the items whose BancoID matches no stored row. If two list items share such an
        /// ID, both are returned and both are inserted.
        /// </summary>
        private static List<objBank> InsertedGet(List<objBank> lstDatabase, List<objBank> lstBank)
        {
            return (from d in lstBank
                    where !(from s in lstDatabase
                            select s).Any(item => item.BancoID == d.BancoID)
                    select d).ToList();
        }

        /// <summary>
        /// Returns the items whose stored row with the same BancoID differs in at least one of the
        /// listed fields. A property left out of this list is never compared, so a change to it
        /// alone triggers no update. Items with no stored match are not returned here.
        /// </summary>
        private static List<objBank> UpdatedGet(List<objBank> lstDatabase, List<objBank> lstBank)
        {
            return (from d in lstBank
                    where (from s in lstDatabase
                           where
                           (s.Banco != d.Banco
                            || s.SiglaBanco != d.SiglaBanco
                            || s.Morada != d.Morada
                            || s.Localidade != d.Localidade
                            || s.CodPostal != d.CodPostal
                            || s.CodPostalLocal != d.CodPostalLocal
                            || s.Telefone != d.Telefone
                            || s.Fax != d.Fax
                            || s.Email != d.Email
                            || s.HomePage != d.HomePage
                            || s.Obs != d.Obs
                            || s.DisplayOrder != d.DisplayOrder
                            || s.IsDefault != d.IsDefault
                            || s.IsActive != d.IsActive)
                           select s).Any(item => item.BancoID == d.BancoID)
                    select d).ToList();
        }

        /// <summary>
        /// Returns the stored rows whose BancoID appears nowhere in lstBank, so an empty list makes
        /// Save delete every stored bank.
        /// </summary>
        private static List<objBank> DeletedGet(List<objBank> lstDatabase, List<objBank> lstBank)
        {
            return (from s in lstDatabase
                    where !(from d in lstBank
                            select d).Any(item => item.BancoID == s.BancoID)
                    select s).ToList();
        }
    }
}
