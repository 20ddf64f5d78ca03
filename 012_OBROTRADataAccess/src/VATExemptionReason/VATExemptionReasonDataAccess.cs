/*
 * Static data access for VAT exemption reasons on the KG database. Each call creates its own
 * VATExemptionReasonDataContext from the KG connection string and disposes it when done, so no
 * context or transaction is shared between calls. Save synchronises the table with a full list
 * supplied by the caller. It reads the current rows once, then derives inserts, updates and
 * deletes by comparing IDMotivoIsencao, and applies them in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.VATExemptionReason;
using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;
namespace OBROTRA.DataAccess.VATExemptionReason
{
	public class VATExemptionReasonDataAccess
	{
        /// <summary>
        /// Looked up from ConnectionManager on every access; the result is not cached.
        /// </summary>
        private static Database _dbKG
        {
            get
            {
                return ConnectionManager.GetInstance().GetDatabase(Enums.EnumConnection.KG);
            }
        }
		#region GET
		public static List<objVATExemptionReason> GetAll()
		{
            using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
            {
                var exemptionReason = db.GetAll();
                // ToList reads all rows while the context is still open. A lazy sequence returned
                // past the using block would be read after disposal.
                return exemptionReason.GetResult<objVATExemptionReason>().ToList();
            }
		}
		#endregion		
		#region INSERT
		public static void Insert(objVATExemptionReason vatExemptionReason, int createdByUser)
		{
            using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
            {
                db.Insert(vatExemptionReason, createdByUser);
            }
		}
		#endregion		
		#region UPDATE
		public static void Update(objVATExemptionReason vatExemptionReason, int modifiedByUser)
		{
            using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
            {
                db.Update(vatExemptionReason, modifiedByUser);
            }
		}
		#endregion		
		#region DELETE
		public static void Delete(int idVATExemptionReason)
		{
            using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
            {
                db.Delete(idVATExemptionReason);
            }
		}
		#endregion
        #region Others

        /// <summary>
        /// Each insert, update and delete uses a fresh context with no common transaction, so a
        /// failure part-way leaves earlier changes in place. All three lists come from the same
        /// snapshot, taken before any write.
        /// </summary>
        public static void Save(List<objVATExemptionReason> lstVATExemptionReason, int idUser)
        {
            List<objVATExemptionReason> lstDatabase = GetAll();

            List<objVATExemptionReason> lstToInsert = InsertedGet(lstDatabase, lstVATExemptionReason);
            if (lstToInsert.Count > 0)
                lstToInsert.ForEach(item => {
                    using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
                    {
                        db.Insert(item, idUser);
                    }
                });


            List<objVATExemptionReason> lstToUpdate = UpdatedGet(lstDatabase, lstVATExemptionReason);
            if (lstToUpdate.Count > 0)
                lstToUpdate.ForEach(item => {
                    using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
                    {
                        db.Update(item, idUser);
                    }
                });

            List<objVATExemptionReason> lstToDelete = DeletedGet(lstDatabase, lstVATExemptionReason);
            if (lstToDelete.Count > 0)
                lstToDelete.ForEach(item =>
                {
                    using (VATExemptionReasonDataContext db = new VATExemptionReasonDataContext(_dbKG.ConnectionString))
                    {
                        db.Delete(item.IDMotivoIsencao);
                    }
                });
        }

        private static List<objVATExemptionReason> InsertedGet(List<objVATExemptionReason> lstDatabase, List<objVATExemptionReason> lstVATExemptionReason)
        {
            // An item counts as new when no database row has the same IDMotivoIsencao. For
            // example, database ids {1,2,3} and incoming ids {2,3,0} give {0}. Two incoming items
            // that share one new id are both inserted.
            return (lstVATExemptionReason.Where(d => !lstDatabase.Select(s => s).Any(item => item.IDMotivoIsencao == d.IDMotivoIsencao)).ToList());
        }

        private static List<objVATExemptionReason> UpdatedGet(List<objVATExemptionReason> lstDatabase, List<objVATExemptionReason> lstVATExemptionReason)
        {
            // An incoming item is updated only when the database row with its id differs in
            // MotivoIsencao, Ordem, Codigo, Normas or DisponivelPT. A change in any other field
            // alone triggers no update.
            return (lstVATExemptionReason.Where(d => lstDatabase.Where(s =>
                                                    s.MotivoIsencao != d.MotivoIsencao 
                                                    || s.Ordem != d.Ordem
                                                    || s.Codigo != d.Codigo
                                                    || s.Normas != d.Normas
                                                    || s.DisponivelPT != d.DisponivelPT)
                                                 .Any(item => item.IDMotivoIsencao == d.IDMotivoIsencao)).ToList());
        }

        private static List<objVATExemptionReason> DeletedGet(List<objVATExemptionReason> lstDatabase, List<objVATExemptionReason> lstVATExemptionReason)
        {
            // Returns the database rows whose id is absent from the incoming list. With the
            // example above, id 1 is deleted.
            return (lstDatabase.Where(s => !lstVATExemptionReason.Select(d => d).Any(item => item.IDMotivoIsencao == s.IDMotivoIsencao)).ToList());
        }

        #endregion
    }
}
