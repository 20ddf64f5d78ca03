/*
 * Reads and writes interest data for the OBROTRA database. Lookup lists (interest types, interests
 * of one type, calculations of one folder) come back as DataSets from stored procedures run
 * through the base class helpers. Each lookup has one overload that takes a Database and one that
 * uses the shared static connection. A calculation record and its two child lists, interest lines
 * and apport lines, go through LINQ to SQL: the public methods open a new DataContext, write the
 * parent row, then call InterestCalculateSave. That method compares the stored child rows with the
 * lists on the object and inserts, updates or deletes the difference, and each step calls
 * SubmitChanges on its own.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

using OBROTRA.Util;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Linq.Expressions;

using OBROTRA.BusinessObjects.Interest;
using OBROTRA.BusinessObjects;

namespace OBROTRA.DataAccess.Interest
{
    public class InterestDataAccess : BaseDataAccess
    {
        #region Variables
        //Opens the OBROTRA connection
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion


        #region InterestType
        /// <summary>
        /// Function to get all interest Types
        /// </summary>
        /// <returns>Returns the Interest Types dataset</returns>
        public static DataSet GetAllInterestType()
        {
            // Uses the shared Database that is created once, when the class is first used.
            return GetAllInterestType(_dbOBROTRA);
        }
        /// <summary>
        /// Function to get all interest Types
        /// </summary>
        /// <param name="db">Database</param>
        /// <returns>Returns the Interest Types dataset</returns> 
        public static DataSet GetAllInterestType(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllInterestType");
            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion

        #region Interest

        /// <summary>
        /// Function to get all interest
        /// </summary>
        /// <param name="IDInterestType">ID Interest Type</param>
        /// <returns>Returns the dataset</returns>
        public static DataSet GetInterestByIDInterestType(int IDInterestType)
        {
            return GetInterestByIDInterestType(_dbOBROTRA, IDInterestType);
        }
        /// <summary>
        /// Function to get all interest
        /// </summary>
        /// <param name="db">Database</param>
        /// <param name="IDInterestType">ID Interest Type</param>
        /// <returns>Returns the dataset</returns> 
        public static DataSet GetInterestByIDInterestType(Database db, int IDInterestType)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spGetInterest");
            // The parameter is attached through _dbOBROTRA, while the command is built and run on
            // db.
            SPAddInParameter(_dbOBROTRA, dbCommand, "@IDInterestType", IDInterestType);
            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion

        #region InterestCalculate

        public static DataSet InterestCalculateGetAll(int idKLFolder)
        {
            return InterestCalculateGetAll(_dbOBROTRA, idKLFolder);
        }
        public static DataSet InterestCalculateGetAll(Database db, int idKLFolder)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spInterestCalculateGetAll");
            // The folder ID is the only filter sent to spInterestCalculateGetAll; the parameter is
            // attached the same way as in the interest lookup above.
            SPAddInParameter(_dbOBROTRA, dbCommand, "@IDKLFolder", idKLFolder);
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static KLInterestCalculate InterestCalculateGet(int idKLInterestCalculate)
        {
            // Each call gets a new DataContext built from the shared connection string, so the
            // returned object is tracked only by that context.
            return InterestCalculateGet(new DataContext(_dbOBROTRA.ConnectionString), idKLInterestCalculate);
        }
        public static KLInterestCalculate InterestCalculateGet(DataContext context, int idKLInterestCalculate)
        {
            // These three queries are only built here; none reaches the database until
            // FirstOrDefault or ToList runs it.
            IQueryable<KLInterestCalculate> lstInterestCalc = context.GetTable<KLInterestCalculate>().Where(ic => ic.IDKLInterestCalculate == idKLInterestCalculate);
            IQueryable<KLInterestCalculateInterest> lstKLInterestCalculateInterest = context.GetTable<KLInterestCalculateInterest>().Where(ici => ici.IDKLInterestCalculate == idKLInterestCalculate);
            IQueryable<KLInterestCalculateApport> lstKLInterestCalculateApport = context.GetTable<KLInterestCalculateApport>().Where(ica => ica.IDKLInterestCalculate == idKLInterestCalculate);

            KLInterestCalculate recordKLInterestCalculate = lstInterestCalc.FirstOrDefault();
            // When no parent row matches, null is returned before either child query is executed.
            if (recordKLInterestCalculate == null)
                return null;
            // The children are attached as plain lists; in this class, changes made to them later
            // are written only by InterestCalculateSave, which compares them with the stored rows.
            recordKLInterestCalculate.KLInterestCalculateInterest = lstKLInterestCalculateInterest.ToList();
            recordKLInterestCalculate.KLInterestCalculateApport = lstKLInterestCalculateApport.ToList();

            return recordKLInterestCalculate;
        }

        /// <summary>
        /// Brings the stored child rows of obj in line with obj.KLInterestCalculateInterest and
        /// obj.KLInterestCalculateApport, matching rows by their own key. Both lists must be
        /// non-null, and obj.IDKLInterestCalculate must already hold the parent's key. If the items
        /// in those lists are the same tracked instances this context returns, stored and final
        /// values are the same objects, so the update step finds no difference.
        /// </summary>
        public static void InterestCalculateSave(DataContext context, KLInterestCalculate obj)
        {
            // Each ToList below runs this query again, after the previous step's SubmitChanges, so
            // rows inserted in the first step are among those the update and delete steps compare
            // against.
            IQueryable<KLInterestCalculateInterest> lstInterestCalcOld = context.GetTable<KLInterestCalculateInterest>().Where(ici => ici.IDKLInterestCalculate == obj.IDKLInterestCalculate);
            IQueryable<KLInterestCalculateApport> lstInterestCalcApportOld = context.GetTable<KLInterestCalculateApport>().Where(ica => ica.IDKLInterestCalculate == obj.IDKLInterestCalculate);

            List<KLInterestCalculateInterest> lstKLInterestCalculateInterestInserted = null;
            List<KLInterestCalculateInterest> lstKLInterestCalculateInterestUpdated = null;
            List<KLInterestCalculateInterest> lstKLInterestCalculateInterestDeleted = null;

            List<KLInterestCalculateApport> lstKLInterestCalculateApportInserted = null;
            List<KLInterestCalculateApport> lstKLInterestCalculateApportUpdated = null;
            List<KLInterestCalculateApport> lstKLInterestCalculateApportDeleted = null;

            // List<KLInterestCalculateInterest> Inserted
            lstKLInterestCalculateInterestInserted = InterestCalculateInterestInsertedGet(lstInterestCalcOld.ToList(), obj.KLInterestCalculateInterest);
            if (lstKLInterestCalculateInterestInserted.Count > 0)
            {
                // Every inserted child takes the parent's ID and the parent's CreatedByUser,
                // replacing whatever the item carried.
                InterestCalculateInterestInsert(context, lstKLInterestCalculateInterestInserted, obj.IDKLInterestCalculate.ToInt(), obj.CreatedByUser.ToInt());
            }

            // List<KLInterestCalculateInterest> Updated
            lstKLInterestCalculateInterestUpdated = InterestCalculateInterestUpdatedGet(lstInterestCalcOld.ToList(), obj.KLInterestCalculateInterest);
            // Only items whose key matches a stored row and whose compared fields differ are
            // rewritten; unchanged items cause no database write.
            if (lstKLInterestCalculateInterestUpdated.Count > 0)
            {
                InterestCalculateInterestUpdate(context, lstKLInterestCalculateInterestUpdated, obj.ModifiedByUser.ToInt());
            }

            // List<KLInterestCalculateInterest> Deleted
            lstKLInterestCalculateInterestDeleted = InterestCalculateInterestDeletedGet(lstInterestCalcOld.ToList(), obj.KLInterestCalculateInterest);
            // Stored rows whose key is missing from obj's list are removed, so an empty list
            // deletes every interest line of this calculation.
            if (lstKLInterestCalculateInterestDeleted.Count > 0)
            {
                InterestCalculateInterestDelete(context, lstKLInterestCalculateInterestDeleted);
            }

            // List<KLInterestCalculateApport> Inserted
            lstKLInterestCalculateApportInserted = InterestCalculateApportInsertedGet(lstInterestCalcApportOld.ToList(), obj.KLInterestCalculateApport);
            // The apport lines go through the same insert, update and delete order, each with its
            // own SubmitChanges.
            if (lstKLInterestCalculateApportInserted.Count > 0)
            {
                InterestCalculateApportInsert(context, lstKLInterestCalculateApportInserted, obj.IDKLInterestCalculate.ToInt(), obj.CreatedByUser.ToInt());
            }

            // List<KLInterestCalculateApport> Updated
            lstKLInterestCalculateApportUpdated = InterestCalculateApportUpdatedGet(lstInterestCalcApportOld.ToList(), obj.KLInterestCalculateApport);
            if (lstKLInterestCalculateApportUpdated.Count > 0)
            {
                InterestCalculateApportUpdate(context, lstKLInterestCalculateApportUpdated, obj.ModifiedByUser.ToInt());
            }

            // List<KLInterestCalculateApport> Deleted
            lstKLInterestCalculateApportDeleted = InterestCalculateApportDeletedGet(lstInterestCalcApportOld.ToList(), obj.KLInterestCalculateApport);
            if (lstKLInterestCalculateApportDeleted.Count > 0)
            {
                InterestCalculateApportDelete(context, lstKLInterestCalculateApportDeleted);
            }
        }

        public static void InterestCalculateInsert(KLInterestCalculate obj)
        {
            InterestCalculateInsert(new DataContext(_dbOBROTRA.ConnectionString), obj);
        }
        private static void InterestCalculateInsert(DataContext context, KLInterestCalculate obj)
        {
            // Only CreateDate is set here; CreatedByUser stays as the caller set it and is also
            // copied onto every child inserted by InterestCalculateSave.
            obj.CreateDate = DateTime.Now;
            context.GetTable<KLInterestCalculate>().InsertOnSubmit(obj);
            // The parent is submitted before the children because InterestCalculateSave reads
            // obj.IDKLInterestCalculate to link them to it.
            context.SubmitChanges();

            InterestCalculateSave(context, obj);
        }

        public static void InterestCalculateUpdate(KLInterestCalculate obj)
        {
            InterestCalculateUpdate(new DataContext(_dbOBROTRA.ConnectionString), obj);
        }
        private static void InterestCalculateUpdate(DataContext context, KLInterestCalculate obj)
        {
            // Single throws when no row or more than one row has this key, and then nothing is
            // written.
            KLInterestCalculate record = context.GetTable<KLInterestCalculate>().Single(oform => oform.IDKLInterestCalculate == obj.IDKLInterestCalculate);
            ConvertCollection.PropertiesCopy(obj, record);
            // Set after the copy, so whatever the copy writes, the stored row gets the current
            // time.
            record.ModifyDate = DateTime.Now;
            context.SubmitChanges();

            // The children are compared using obj, not the loaded record, so the lists the caller
            // passed decide what is inserted, updated or deleted.
            InterestCalculateSave(context, obj);
        }

        public static void InterestCalculateDelete(KLInterestCalculate obj)
        {
            InterestCalculateDelete(new DataContext(_dbOBROTRA.ConnectionString), obj);
        }
        private static void InterestCalculateDelete(DataContext context, KLInterestCalculate obj)
        {
            // Child rows run first. obj's lists are emptied, so every stored child row is removed
            // before the parent row.
            obj.KLInterestCalculateInterest = new List<KLInterestCalculateInterest>();
            obj.KLInterestCalculateApport = new List<KLInterestCalculateApport>();
            InterestCalculateSave(context, obj);
            // If no parent row matches, Single throws after the child deletions have already been
            // submitted.
            KLInterestCalculate recordInterest = context.GetTable<KLInterestCalculate>().Single(oform => oform.IDKLInterestCalculate == obj.IDKLInterestCalculate);
            context.GetTable<KLInterestCalculate>().DeleteOnSubmit(recordInterest);
            context.SubmitChanges();
        }

        private static void InterestCalculateInterestInsert(DataContext context, List<KLInterestCalculateInterest> KLInterestCalculateInterest, int idKLInterestCalculate, int idUser)
        {
            // DateTime.Now is read once per item, so items in one batch can carry slightly
            // different creation times.
            KLInterestCalculateInterest.ForEach(item =>
            {
                item.IDKLInterestCalculate = idKLInterestCalculate;
                item.CreatedByUser = idUser;
                item.CreateDate = DateTime.Now;
                context.GetTable<KLInterestCalculateInterest>().InsertOnSubmit(item);
            });
            // One SubmitChanges writes the whole batch; InterestCalculateSave calls this only when
            // the list is not empty.
            context.SubmitChanges();
        }

        private static void InterestCalculateApportInsert(DataContext context, List<KLInterestCalculateApport> KLInterestCalculateApport, int idKLInterestCalculate, int idUser)
        {
            KLInterestCalculateApport.ForEach(item =>
            {
                item.IDKLInterestCalculate = idKLInterestCalculate;
                item.CreatedByUser = idUser;
                item.CreateDate = DateTime.Now;
                context.GetTable<KLInterestCalculateApport>().InsertOnSubmit(item);
            });
            context.SubmitChanges();

        }

        private static void InterestCalculateInterestUpdate(DataContext context, List<KLInterestCalculateInterest> KLInterestCalculateInterest, int idUser)
        {
            KLInterestCalculateInterest.ForEach(item =>
            {
                // The stored row is loaded by its key and receives the item's values; Single
                // throws if that row no longer exists, and rows already changed earlier in the
                // loop stay unsaved because SubmitChanges comes after the loop.
                KLInterestCalculateInterest record = context.GetTable<KLInterestCalculateInterest>().Single(oform => oform.IDKLInterestCalculateInterest == item.IDKLInterestCalculateInterest);
                ConvertCollection.PropertiesCopy(item, record);
                record.ModifiedByUser = idUser;
                record.ModifyDate = DateTime.Now;
            });
            context.SubmitChanges();
        }

        private static void InterestCalculateApportUpdate(DataContext context, List<KLInterestCalculateApport> KLInterestCalculateApport, int idUser)
        {
            KLInterestCalculateApport.ForEach(item =>
            {
                // Same per-item load, copy and stamp as for interest lines, keyed by
                // IDKLInterestCalculateApport.
                KLInterestCalculateApport record = context.GetTable<KLInterestCalculateApport>().Single(oform => oform.IDKLInterestCalculateApport == item.IDKLInterestCalculateApport);
                ConvertCollection.PropertiesCopy(item, record);
                record.ModifiedByUser = idUser;
                record.ModifyDate = DateTime.Now;
            });
            context.SubmitChanges();
        }

        private static void InterestCalculateInterestDelete(DataContext context, List<KLInterestCalculateInterest> KLInterestCalculateInterest)
        {
            KLInterestCalculateInterest.ForEach(item =>
            {
                // The row is loaded from this context rather than passing item, because
                // DeleteOnSubmit needs an entity that the context is tracking.
                KLInterestCalculateInterest record = context.GetTable<KLInterestCalculateInterest>().Single(oform => oform.IDKLInterestCalculateInterest == item.IDKLInterestCalculateInterest);
                context.GetTable<KLInterestCalculateInterest>().DeleteOnSubmit(record);
            });
            context.SubmitChanges();
        }

        private static void InterestCalculateApportDelete(DataContext context, List<KLInterestCalculateApport> KLInterestCalculateApport)
        {
            KLInterestCalculateApport.ForEach(item =>
            {
                // Same lookup as for interest lines; a key with no stored row makes Single throw
                // before anything is deleted.
                KLInterestCalculateApport record = context.GetTable<KLInterestCalculateApport>().Single(oform => oform.IDKLInterestCalculateApport == item.IDKLInterestCalculateApport);
                context.GetTable<KLInterestCalculateApport>().DeleteOnSubmit(record);
            });
            context.SubmitChanges();
        }

        #region Private: Get List<T> for (Inserted, Updated, Deleted)
        private static List<KLInterestCalculateInterest> InterestCalculateInterestInsertedGet(List<KLInterestCalculateInterest> lstDatabase, List<KLInterestCalculateInterest> lstFinal)
        {
            // An item counts as new when its key matches no stored row; for example, with stored
            // keys 4 and 5, final items with keys 5 and 0 give a list holding only the item with
            // key 0.
            return lstFinal.Where(d => !lstDatabase.Select(s => s).Any(item => item.IDKLInterestCalculateInterest == d.IDKLInterestCalculateInterest)).ToList();
        }

        private static List<KLInterestCalculateInterest> InterestCalculateInterestUpdatedGet(List<KLInterestCalculateInterest> lstDatabase, List<KLInterestCalculateInterest> lstFinal)
        {
            // An item counts as changed when a stored row has the same key and differs in
            // IDKLInterestCalculate, IDInterest or Interest; for example, stored {key 5, Interest
            // 2.5} against final {key 5, Interest 3.0} is returned, while a change to any other
            // field is not detected.
            return lstFinal.Where(d => lstDatabase.Where(s => s.IDKLInterestCalculate != d.IDKLInterestCalculate ||
                                                               s.IDInterest != d.IDInterest ||
                                                               s.Interest != d.Interest
                                                   ).Any(item => item.IDKLInterestCalculateInterest == d.IDKLInterestCalculateInterest)).ToList();
        }
        private static List<KLInterestCalculateInterest> InterestCalculateInterestDeletedGet(List<KLInterestCalculateInterest> lstDatabase, List<KLInterestCalculateInterest> lstFinal)
        {
            // A stored row counts as removed when no final item has its key; with stored keys 4
            // and 5 and final keys 5 and 0, only the row with key 4 is returned.
            return lstDatabase.Where(s => !lstFinal.Select(d => d).Any(item => item.IDKLInterestCalculateInterest == s.IDKLInterestCalculateInterest)).ToList();
        }


        private static List<KLInterestCalculateApport> InterestCalculateApportInsertedGet(List<KLInterestCalculateApport> lstDatabase, List<KLInterestCalculateApport> lstFinal)
        {
            // Same rule as for interest lines, keyed by IDKLInterestCalculateApport.
            return lstFinal.Where(d => !lstDatabase.Select(s => s).Any(item => item.IDKLInterestCalculateApport == d.IDKLInterestCalculateApport)).ToList();
        }

        private static List<KLInterestCalculateApport> InterestCalculateApportUpdatedGet(List<KLInterestCalculateApport> lstDatabase, List<KLInterestCalculateApport> lstFinal)
        {
            // For apport lines the compared fields are IDKLInterestCalculate, Entity and
            // AmountClaimed; a change anywhere else leaves the item out of the update list.
            return lstFinal.Where(d => lstDatabase.Where(s => s.IDKLInterestCalculate != d.IDKLInterestCalculate ||
                                                              s.Entity != d.Entity ||
                                                              s.AmountClaimed != d.AmountClaimed
                                                   ).Any(item => item.IDKLInterestCalculateApport == d.IDKLInterestCalculateApport)).ToList();
        }
        private static List<KLInterestCalculateApport> InterestCalculateApportDeletedGet(List<KLInterestCalculateApport> lstDatabase, List<KLInterestCalculateApport> lstFinal)
        {
            // Same rule as for interest lines: stored apport rows with no matching key in the
            // final list are returned.
            return lstDatabase.Where(s => !lstFinal.Select(d => d).Any(item => item.IDKLInterestCalculateApport == s.IDKLInterestCalculateApport)).ToList();
        }
        #endregion


        #endregion
    }
}
