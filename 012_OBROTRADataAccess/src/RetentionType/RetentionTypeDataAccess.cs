/*
 * Keeps the retention types in the KGDW database in line with a list edited elsewhere. The
 * single-row Insert, Update and Delete each open their own RetentionTypeDataContext. Save reads
 * the current rows and splits the incoming list into new, changed and removed items by
 * TiporetencaoID. It then applies inserts, updates and deletes in that order, using one context
 * per item.
 */
using OBROTRA.BusinessObjects.RetentionType;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Linq;

namespace OBROTRA.DataAccess.RetentionType
{
    public class RetentionTypeDataAccess
    {
        /// <summary>
        /// The _db KG
        /// </summary>
        private static Database _dbKG
        {
            get
            {
                // Resolved on every access, so each context created below asks ConnectionManager
                // again.
                return ConnectionManager.GetInstance().GetDatabase(EnumConnection.KGDW);//KGDW
            }
        }

        /// <summary>
        /// /metodo to get all tipos de retencao
        /// </summary>
        /// <returns></returns>
        public static List<objRetentionType> GetAll()
        {
            using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
            {
                var multipleResults = dba.GetAll();
                // The list is built before the context is disposed, because the result set is read
                // lazily.
                return multipleResults.GetResult<objRetentionType>().ToList();
            }
        }

        /// <summary>
        /// Method to inser tipos de retencao
        /// </summary>
        /// <param name="retentionType"></param>
        /// <param name="createdByUser"></param>
        public static void Insert(objRetentionType retentionType, int createdByUser)
        {
            using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
            {
                dba.Insert(retentionType, createdByUser);
            }
        }

        /// <summary>
        /// /Method to update tipos de retencao
        /// </summary>
        /// <param name="retentionType"></param>
        /// <param name="modifiedByUser"></param>
        public static void Update(objRetentionType retentionType, int modifiedByUser)
        {
            using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
            {
                dba.Update(retentionType, modifiedByUser);
            }
        }

        /// <summary>
        /// Method to delet tipos de retencao
        /// </summary>
        /// <param name="idRetentionType"></param>
        public static void Delete(int idRetentionType)
        {
            using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
            {
                dba.Delete(idRetentionType);
            }
        }

        /// <summary>
        /// /metodo to save
        /// </summary>
        /// <param name="lstRetentionType"></param>
        /// <param name="idUser"></param>
        public static void Save(List<objRetentionType> lstRetentionType, int idUser)
        {
            //db reasons
            var lstDatabase = GetAll();
            //deleted reasons
            var deleted = DeletedGet(lstDatabase, lstRetentionType);
            //inserted reasons
            var inserted = InsertedGet(lstDatabase, lstRetentionType);
            // All three sets are computed from the snapshot read at the start, so rows written
            // during Save do not change which items count as inserted, updated or deleted.
            // Example: stored IDs 1, 2 and 3 with incoming IDs 2, 3 and 0 give 0 to insert and 1
            // to delete. IDs 2 and 3 are updated only if a field differs.
            if (inserted.Count > 0)
                inserted.ForEach(item =>
                {
                    // Each item gets its own context and connection, and the calls are not grouped
                    // together. If one throws, the earlier writes stay applied and the later ones
                    // are skipped.
                    using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
                    {
                        dba.Insert(item, idUser);
                    }
                });

            //updated reasons
            var updated = UpdatedGet(lstDatabase, lstRetentionType);
            // Only incoming items whose ID matches a stored row and that differ from it in at
            // least one compared field are written; unchanged items cause no call.
            if (updated.Count > 0)
                updated.ForEach(item =>
                {
                    using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
                    {
                        dba.Update(item, idUser);
                    }
                });

            //deleted
            if (deleted.Count > 0)
                deleted.ForEach(item =>
                {
                    // Deletes run last and send only the stored row's TiporetencaoID.
                    using (RetentionTypeDataContext dba = new RetentionTypeDataContext(_dbKG.ConnectionString))
                    {
                        dba.Delete(item.TiporetencaoID);
                    }
                });
        }

        /// <summary>
        /// method to get inserted
        /// </summary>
        /// <param name="lstDatabase"></param>
        /// <param name="lstRetentionType"></param>
        /// <returns></returns>
        private static List<objRetentionType> InsertedGet(List<objRetentionType> lstDatabase, List<objRetentionType> lstRetentionType)
        {
            // An incoming item counts as new when no stored row has its TiporetencaoID. Two
            // incoming items that share an unmatched ID, such as both 0, are each inserted.
            return lstRetentionType.Where(d => (!lstDatabase.Select(s => s).Any(item => item.TiporetencaoID == d.TiporetencaoID))).ToList();
        }

        /// <summary>
        /// method to get updated
        /// </summary>
        /// <param name="lstDatabase"></param>
        /// <param name="lstRetentionType"></param>
        /// <returns></returns>
        private static List<objRetentionType> UpdatedGet(List<objRetentionType> lstDatabase, List<objRetentionType> lstRetentionType)
        {
            // Keeps an incoming item if some stored row with the same TiporetencaoID differs from
            // it by != in Sigla, Descricao, Taxa, Obs, DisplayOrder, IsDefault, IsActive or
            // IDSetup. Example: stored ID 2 with Taxa 10 and incoming ID 2 with Taxa 12 gives an
            // update; equal fields give none.
            return lstRetentionType.Where(d => lstDatabase.Where(s => s.Sigla != d.Sigla || s.Descricao != d.Descricao || s.Taxa != d.Taxa || s.Obs != d.Obs || s.DisplayOrder != d.DisplayOrder ||
                                                                        s.IsDefault != d.IsDefault || s.IsActive != d.IsActive || s.IDSetup != d.IDSetup)
                                                                .Any(item => item.TiporetencaoID == d.TiporetencaoID)).ToList();
        }

        /// <summary>
        /// /method to get deleted
        /// </summary>
        /// <param name="lstDatabase"></param>
        /// <param name="lstRetentionType"></param>
        /// <returns></returns>
        private static List<objRetentionType> DeletedGet(List<objRetentionType> lstDatabase, List<objRetentionType> lstRetentionType)
        {
            // Stored rows whose TiporetencaoID appears nowhere in the incoming list are removed,
            // so an empty incoming list deletes every stored row.
            return lstDatabase.Where(s => (!lstRetentionType.Select(d => d).Any(item => item.TiporetencaoID == s.TiporetencaoID))).ToList();
        }
    }
}
