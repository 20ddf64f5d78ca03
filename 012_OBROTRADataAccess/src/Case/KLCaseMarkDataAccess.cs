/*
 * Reads and writes KLCaseMark rows and their three child tables (deadlines, endorsements and
 * invoices) through LINQ to SQL, plus two reads that go through stored procedures. Most public
 * methods resolve the database through the _dbOBROTRA property and hand it to a private overload
 * that takes a Database. Each overload builds a fresh DataContext from that connection string, so
 * no change tracking is shared between calls. The child-list saves load the stored rows for a mark
 * once, split the incoming list into inserts, updates and deletes by primary key, and apply each
 * item in its own context with its own SubmitChanges. Deleting a mark by ID removes its invoices,
 * endorsements and deadlines before the mark row itself.
 */
using OBROTRA.BusinessObjects.Case;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;

namespace OBROTRA.DataAccess.Case
{
    /// <summary>
    /// Data access layer for KLCaseMark
    /// </summary>
    public class KLCaseMarkDataAccess : BaseDataAccess
    {
        #region Properties

        /// <summary>
        /// Get instance of DBKSIInstance
        /// </summary>
        private static Database _dbOBROTRA
        {
            // Evaluated on every access: each read calls
            // ConnectionManager.GetInstance().DBKSIInstance() again, and the class keeps no
            // Database in a field.
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #endregion

        #region KLCaseMark

        /// <summary>
        /// Get KLCaseMark by IDKLCase
        /// </summary>
        public static KLCaseMark KLCaseMarkGet(int idKLCase)
        {
            return KLCaseMarkGet(_dbOBROTRA, idKLCase);
        }

        /// <summary>
        /// Get KLCaseMark by IDKLCase
        /// </summary>
        private static KLCaseMark KLCaseMarkGet(Database db, int idKLCase)
        {
            // The context lives only for this call, so the returned entity is not tracked
            // afterwards; edits made to it are saved only by passing it to KLCaseMarkUpdate or
            // KLCaseMarkSave, which reload the row.
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            var caseMark =
                from xCaseMark in dbOBROTRA.GetTable<KLCaseMark>()
                where xCaseMark.IDKLCase == idKLCase
                select xCaseMark;

            // FirstOrDefault returns null when the case has no mark, which KLCaseMarkSave uses to
            // choose insert; if several rows share the IDKLCase, only the first in query order
            // comes back.
            return caseMark.FirstOrDefault();
        }

        /// <summary>
        /// Insert or Update do caso.
        /// Caso nao exista registro para o IDKLCase, insere o registro,
        /// caso contrario so realiza a alteração do registro
        /// </summary>
        public static void KLCaseMarkSave(KLCaseMark caseMark, int idUser)
        {
            // The existence check is by IDKLCase, but KLCaseMarkUpdate finds the row by
            // caseMark.IDKLCaseMark, so on the update path the passed object must already carry
            // the key of the stored row.
            KLCaseMark dbCaseMark = KLCaseMarkGet(caseMark.IDKLCase);
            if (dbCaseMark == null)
            {
                // Only the creator is stamped on insert and only the modifier on update; the
                // matching CreateDate or ModifyDate is set inside the insert or update method.
                caseMark.CreatedByUser = idUser;
                KLCaseMarkInsert(caseMark);
            }
            else
            {
                caseMark.ModifiedByUser = idUser;
                KLCaseMarkUpdate(caseMark);
            }
        }

        /// <summary>
        /// Insert do caso
        /// </summary>
        public static void KLCaseMarkInsert(KLCaseMark caseMark)
        {
            KLCaseMarkInsert(_dbOBROTRA, caseMark);
        }

        /// <summary>
        /// Insert do caso
        /// </summary>
        private static void KLCaseMarkInsert(Database db, KLCaseMark caseMark)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // dbCaseMark is the same reference as caseMark, so CreateDate is written onto the
            // caller's object and that object is the one tracked and inserted by this context.
            KLCaseMark dbCaseMark = caseMark;
            dbCaseMark.CreateDate = DateTime.Now;
            dbOBROTRA.GetTable<KLCaseMark>().InsertOnSubmit(dbCaseMark);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Update do caso
        /// </summary>
        public static void KLCaseMarkUpdate(KLCaseMark caseMark)
        {
            KLCaseMarkUpdate(_dbOBROTRA, caseMark);
        }

        /// <summary>
        /// Update do caso
        /// </summary>
        private static void KLCaseMarkUpdate(Database db, KLCaseMark caseMark)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // Single throws InvalidOperationException when no row, or more than one, has this
            // IDKLCaseMark, so a missing row makes the update fail instead of doing nothing.
            KLCaseMark dbCaseMark = dbOBROTRA.GetTable<KLCaseMark>().Single(oform => oform.IDKLCaseMark == caseMark.IDKLCaseMark);
            // The stored row is loaded into this context so its changes are tracked; the incoming
            // object is given first to PropertiesCopy and the loaded row second, and only the
            // loaded row is submitted.
            ConvertCollection.PropertiesCopy(caseMark, dbCaseMark);
            // ModifyDate is assigned after the copy, so the value set here is the one submitted
            // whatever the incoming object held.
            dbCaseMark.ModifyDate = DateTime.Now;
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Exclui o caso
        /// </summary>
        public static void KLCaseMarkDelete(KLCaseMark caseMark)
        {
            KLCaseMarkDelete(_dbOBROTRA, caseMark);
        }

        /// <summary>
        /// Exclui o caso
        /// </summary>
        private static void KLCaseMarkDelete(Database db, KLCaseMark caseMark)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // DeleteOnSubmit needs an entity attached to this DataContext, so the row is reloaded
            // by key; only IDKLCaseMark of the passed object is used, and Single throws if the row
            // is gone.
            KLCaseMark dbCaseMark = dbOBROTRA.GetTable<KLCaseMark>().Single(oform => oform.IDKLCaseMark == caseMark.IDKLCaseMark);
            dbOBROTRA.GetTable<KLCaseMark>().DeleteOnSubmit(dbCaseMark);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Get KLCaseMarks
        /// </summary>
        public static DataSet KLCaseMarkGetAll(string cultureKey)
        {
            return KLCaseMarkGetAll(_dbOBROTRA, cultureKey);
        }

        /// <summary>
        /// Get KLCaseMarks
        /// </summary>
        private static DataSet KLCaseMarkGetAll(Database db, string cultureKey)
        {
            DbCommand dbCommand;
            // This read uses the Enterprise Library command path, not LINQ to SQL; the rows and
            // columns of the DataSet come from the stored procedure, which receives the culture
            // key as @CultureKey.
            dbCommand = db.GetStoredProcCommand("spKLCaseMarkList");

            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);

            // SPAddInParameter and SQLExecuteDataSet are helpers inherited from BaseDataAccess.
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Delete pedido de marca.
        /// Exclui apenas pedido de marca.
        /// Para excluir caso de marca, devera ser excluido tambem caso de patente.
        /// </summary>
        public static void KLCaseMarkDelete(int idKLCaseMark)
        {
            KLCaseMarkDelete(_dbOBROTRA, idKLCaseMark);
        }

        /// <summary>
        /// Delete pedido de marca.
        /// Exclui apenas pedido de marca.
        /// Para excluir caso de marca, devera ser excluido tambem caso de patente.
        /// </summary>
        private static void KLCaseMarkDelete(Database db, int idKLCaseMark)
        {
            // One DataContext serves all four deletions here. Children go first because invoices,
            // endorsements and deadlines all point at the mark through IDKLCaseMark, and the mark
            // row is removed last.
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);

            // Apagar fatura de pedido de marca
            var lstKLCaseMarkInvoice = dbOBROTRA.GetTable<KLCaseMarkInvoice>().Where(oform => oform.IDKLCaseMark == idKLCaseMark).ToList();
            if (lstKLCaseMarkInvoice != null)
            {
                foreach (KLCaseMarkInvoice KLCaseMarkInvoice in lstKLCaseMarkInvoice)
                {
                    dbOBROTRA.GetTable<KLCaseMarkInvoice>().DeleteOnSubmit(KLCaseMarkInvoice);
                    // SubmitChanges runs inside the loop, so each invoice is deleted in its own
                    // round trip; if one fails, the invoices already submitted stay deleted and
                    // the steps below are not reached.
                    dbOBROTRA.SubmitChanges();
                }
            }

            // Apagar endosso de pedido de marca
            var lstKLCaseMarkEndorsement = dbOBROTRA.GetTable<KLCaseMarkEndorsement>().Where(oform => oform.IDKLCaseMark == idKLCaseMark).ToList();
            if (lstKLCaseMarkEndorsement != null)
            {
                foreach (KLCaseMarkEndorsement KLCaseMarkEndorsement in lstKLCaseMarkEndorsement)
                {
                    dbOBROTRA.GetTable<KLCaseMarkEndorsement>().DeleteOnSubmit(KLCaseMarkEndorsement);
                    // Same per-row submit as the invoices; this runs only after every invoice of
                    // the mark has been submitted.
                    dbOBROTRA.SubmitChanges();
                }
            }

            // Apagar prazo de pedido de marca
            var lstKLCaseMarkDeadline = dbOBROTRA.GetTable<KLCaseMarkDeadline>().Where(oform => oform.IDKLCaseMark == idKLCaseMark).ToList();
            if (lstKLCaseMarkDeadline != null)
            {
                foreach (KLCaseMarkDeadline KLCaseMarkDeadline in lstKLCaseMarkDeadline)
                {
                    dbOBROTRA.GetTable<KLCaseMarkDeadline>().DeleteOnSubmit(KLCaseMarkDeadline);
                    // Deadlines are the last children removed before the mark row itself.
                    dbOBROTRA.SubmitChanges();
                }
            }

            //Apagar pedido de marca do caso
            KLCaseMark KLCaseMark = dbOBROTRA.GetTable<KLCaseMark>().FirstOrDefault(oform => oform.IDKLCaseMark == idKLCaseMark);
            dbOBROTRA.GetTable<KLCaseMark>().DeleteOnSubmit(KLCaseMark);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Get pedido de marca por caso
        /// </summary>
        public static IDataReader KLCaseMarkByIDKLCaseGet(int idKLCase)
        {
            return KLCaseMarkByIDKLCaseGet(_dbOBROTRA, idKLCase);
        }

        /// <summary>
        /// Get pedido de marca por caso
        /// </summary>
        private static IDataReader KLCaseMarkByIDKLCaseGet(Database db, int idKLCase)
        {
            DbCommand dbCommand;
            dbCommand = db.GetStoredProcCommand("spKLCaseMarkByIDKLCaseGet");

            SPAddInParameter(db, dbCommand, "@IDKLCase", idKLCase);

            // The reader is handed back open, so the caller owns it and must read it and dispose
            // it.
            return SQLExecuteReader(db, dbCommand);
        }

        #endregion KLCaseMark

        #region KLCaseMarkDeadline

        /// <summary>
        /// List Deadline por pedido de marca
        /// </summary>
        public static List<KLCaseMarkDeadline> KLCaseMarkDeadlineGet(int idKLCaseMark)
        {
            return KLCaseMarkDeadlineGet(_dbOBROTRA, idKLCaseMark);
        }

        /// <summary>
        /// List Deadline por pedido de marca
        /// </summary>
        private static List<KLCaseMarkDeadline> KLCaseMarkDeadlineGet(Database db, int idKLCaseMark)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            var caseMarkDeadline =
                from xCaseMarkDeadline in dbOBROTRA.GetTable<KLCaseMarkDeadline>()
                where xCaseMarkDeadline.IDKLCaseMark == idKLCaseMark
                select xCaseMarkDeadline;

            // ToList runs the query at once and returns a detached list, empty when the mark has
            // no deadlines; KLCaseMarkDeadlineSave uses this as its snapshot of the stored rows.
            return caseMarkDeadline.ToList();
        }

        /// <summary>
        /// Salva a lista de Deadline do pedido de marca
        /// </summary>
        public static void KLCaseMarkDeadlineSave(int idKLCaseMark, List<KLCaseMarkDeadline> lstCaseMarkDeadline, int idUser)
        {
            // The stored rows are read once, before any write, so all three diffs compare against
            // the same snapshot and an item inserted in this call cannot show up as an update or a
            // deletion.
            List<KLCaseMarkDeadline> lstDatabase = KLCaseMarkDeadlineGet(_dbOBROTRA, idKLCaseMark);

            // Example: stored IDs 1, 2, 3; incoming 2 with a changed Number, 3 unchanged with the
            // same IDKLCaseMark, and 9. Then 9 is inserted, 2 updated and 1 deleted, while 3 is
            // untouched. A null incoming list makes this LINQ diff throw ArgumentNullException
            // before anything is written.
            List<KLCaseMarkDeadline> lstInserted = KLCaseMarkDeadlineInsertedGet(lstDatabase, lstCaseMarkDeadline);
            // IDKLCaseMark is forced to the target mark before insert, so incoming items need not
            // carry it; each insert opens its own DataContext and submits separately.
            if (lstInserted.Count > 0) lstInserted.ForEach(item => { item.IDKLCaseMark = idKLCaseMark; item.CreatedByUser = idUser; KLCaseMarkDeadlineInsert(_dbOBROTRA, item); });

            // An item counts as updated only when a stored row has the same IDKLCaseMarkDeadline
            // and differs in IDKLCaseMark, IDPeriodicity, IDType, Number or Date; a change
            // confined to any other property is not detected and not saved.
            List<KLCaseMarkDeadline> lstUpdated = KLCaseMarkDeadlineUpdatedGet(lstDatabase, lstCaseMarkDeadline);
            // The mark ID is reassigned after the diff, so an incoming item whose IDKLCaseMark
            // differs from the stored row counts as changed and is rewritten to this mark. Two
            // incoming items with the same key are both applied in list order, and the later one
            // wins.
            if (lstUpdated.Count > 0) lstUpdated.ForEach(item => { item.IDKLCaseMark = idKLCaseMark; item.ModifiedByUser = idUser; KLCaseMarkDeadlineUpdate(_dbOBROTRA, item); });

            List<KLCaseMarkDeadline> lstDeleted = KLCaseMarkDeadlineDeletedGet(lstDatabase, lstCaseMarkDeadline);
            // Stored rows whose key is missing from the incoming list are deleted, so an empty
            // incoming list removes every deadline of the mark.
            if (lstDeleted.Count > 0) lstDeleted.ForEach(item => KLCaseMarkDeadlineDelete(_dbOBROTRA, item));
        }

        /// <summary>
        /// Insert do caso
        /// </summary>
        private static void KLCaseMarkDeadlineInsert(Database db, KLCaseMarkDeadline caseMarkDeadline)
        {
            var dbOBROTRA = new DataContext(db.ConnectionString);
            // The same reference as the incoming list element, so CreateDate lands on the caller's
            // object.
            var dbCaseMarkDeadline = caseMarkDeadline;
            dbCaseMarkDeadline.CreateDate = DateTime.Now;
            dbOBROTRA.GetTable<KLCaseMarkDeadline>().InsertOnSubmit(dbCaseMarkDeadline);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Update do caso
        /// </summary>
        private static void KLCaseMarkDeadlineUpdate(Database db, KLCaseMarkDeadline caseMarkDeadline)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // Single throws if the row was removed after the snapshot in KLCaseMarkDeadlineSave
            // was read.
            KLCaseMarkDeadline dbCaseMarkDeadline = dbOBROTRA.GetTable<KLCaseMarkDeadline>().Single(oform => oform.IDKLCaseMarkDeadline == caseMarkDeadline.IDKLCaseMarkDeadline);
            ConvertCollection.PropertiesCopy(caseMarkDeadline, dbCaseMarkDeadline);
            // Set after PropertiesCopy so the copy cannot replace it.
            dbCaseMarkDeadline.ModifyDate = DateTime.Now;

            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Exclui Deadline
        /// </summary>
        private static void KLCaseMarkDeadlineDelete(Database db, KLCaseMarkDeadline caseMarkDeadline)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // The row is reloaded by key so that DeleteOnSubmit gets an entity attached to this
            // context, not the snapshot object loaded by another context.
            KLCaseMarkDeadline KLcaseMarkDeadline = dbOBROTRA.GetTable<KLCaseMarkDeadline>().Single(oform => oform.IDKLCaseMarkDeadline == caseMarkDeadline.IDKLCaseMarkDeadline);
            dbOBROTRA.GetTable<KLCaseMarkDeadline>().DeleteOnSubmit(KLcaseMarkDeadline);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Retorna lista de itens inseridos na interface
        /// </summary>
        private static List<KLCaseMarkDeadline> KLCaseMarkDeadlineInsertedGet(
          List<KLCaseMarkDeadline> lstDatabase,
          List<KLCaseMarkDeadline> lstCaseMarkDeadline)
        {
            // Linha esta na interface e nao esta no database
            return
              (from d in lstCaseMarkDeadline
               where !(from s in lstDatabase select s).Any(item => item.IDKLCaseMarkDeadline == d.IDKLCaseMarkDeadline)
               select d).ToList();
        }

        /// <summary>
        /// Retorna lista de itens alterados na interface
        /// </summary>
        private static List<KLCaseMarkDeadline> KLCaseMarkDeadlineUpdatedGet(
          List<KLCaseMarkDeadline> lstDatabase,
          List<KLCaseMarkDeadline> lstCaseMarkDeadline)
        {
            // Linha atual da interface existe no database e foi alterado
            return
              (from d in lstCaseMarkDeadline
               where (from s in lstDatabase
                      where (s.IDKLCaseMark == d.IDKLCaseMark &&
                             s.IDPeriodicity == d.IDPeriodicity &&
                             s.IDType == d.IDType &&
                             s.Number == d.Number &&
                             s.Date == d.Date) == false
                      select s).Any(item => item.IDKLCaseMarkDeadline == d.IDKLCaseMarkDeadline)
               select d).ToList();
        }

        /// <summary>
        /// Retorna lista de itens deletados na interface
        /// </summary>
        private static List<KLCaseMarkDeadline> KLCaseMarkDeadlineDeletedGet(
          List<KLCaseMarkDeadline> lstDatabase,
          List<KLCaseMarkDeadline> lstCaseMarkDeadline)
        {
            // Existe no database e nao esta na interface 
            return
              (from s in lstDatabase
               where !(from d in lstCaseMarkDeadline select d).Any(item => item.IDKLCaseMarkDeadline == s.IDKLCaseMarkDeadline)
               select s).ToList();
        }

        #endregion KLCaseMarkDeadline

        #region KLCaseMarkEndorsement

        /// <summary>
        /// List endorsement por pedido de marca
        /// </summary>
        public static List<KLCaseMarkEndorsement> KLCaseMarkEndorsementGet(int idKLCaseMark)
        {
            return KLCaseMarkEndorsementGet(_dbOBROTRA, idKLCaseMark);
        }

        /// <summary>
        /// List endorsement por pedido de marca
        /// </summary>
        private static List<KLCaseMarkEndorsement> KLCaseMarkEndorsementGet(Database db, int idKLCaseMark)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            var caseMarkEndorsement =
                from xCaseMarkEndorsement in dbOBROTRA.GetTable<KLCaseMarkEndorsement>()
                where xCaseMarkEndorsement.IDKLCaseMark == idKLCaseMark
                select xCaseMarkEndorsement;

            // A detached snapshot, empty when the mark has no endorsements;
            // KLCaseMarkEndorsementSave diffs against it.
            return caseMarkEndorsement.ToList();
        }

        /// <summary>
        /// Salva a lista de endorsement do pedido de marca
        /// </summary>
        public static void KLCaseMarkEndorsementSave(int idKLCaseMark, List<KLCaseMarkEndorsement> lstCaseMarkEndorsement, int idUser)
        {
            // As with deadlines, one snapshot taken before any write drives all three diffs.
            List<KLCaseMarkEndorsement> lstDatabase = KLCaseMarkEndorsementGet(_dbOBROTRA, idKLCaseMark);

            // Insertion is decided by key alone: any incoming item whose IDKLCaseMarkEndorsement
            // matches no row loaded for this mark is inserted.
            List<KLCaseMarkEndorsement> lstInserted = KLCaseMarkEndorsementInsertedGet(lstDatabase, lstCaseMarkEndorsement);
            if (lstInserted.Count > 0) lstInserted.ForEach(item => { item.IDKLCaseMark = idKLCaseMark; item.CreatedByUser = idUser; KLCaseMarkEndorsementInsert(_dbOBROTRA, item); });

            // Update detection compares IDKLCaseMark, IDType, Name, DateDelivery,
            // DateCommunication, DatePublish and OB against the stored row with the same key;
            // edits to other properties are not picked up.
            List<KLCaseMarkEndorsement> lstUpdated = KLCaseMarkEndorsementUpdatedGet(lstDatabase, lstCaseMarkEndorsement);
            // Each update reloads the row in a fresh context, so two incoming items with the same
            // key are both written and the later one wins.
            if (lstUpdated.Count > 0) lstUpdated.ForEach(item => { item.IDKLCaseMark = idKLCaseMark; item.ModifiedByUser = idUser; KLCaseMarkEndorsementUpdate(_dbOBROTRA, item); });

            List<KLCaseMarkEndorsement> lstDeleted = KLCaseMarkEndorsementDeletedGet(lstDatabase, lstCaseMarkEndorsement);
            // Stored endorsements whose key is absent from the incoming list are deleted; an empty
            // list removes them all.
            if (lstDeleted.Count > 0) lstDeleted.ForEach(item => KLCaseMarkEndorsementDelete(_dbOBROTRA, item));
        }

        /// <summary>
        /// Insert do caso
        /// </summary>
        private static void KLCaseMarkEndorsementInsert(Database db, KLCaseMarkEndorsement caseMarkEndorsement)
        {
            var dbOBROTRA = new DataContext(db.ConnectionString);
            var dbCaseMarkEndorsement = caseMarkEndorsement;
            // Stamped on the caller's object, which is the instance inserted.
            dbCaseMarkEndorsement.CreateDate = DateTime.Now;
            dbOBROTRA.GetTable<KLCaseMarkEndorsement>().InsertOnSubmit(dbCaseMarkEndorsement);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Update do caso
        /// </summary>
        private static void KLCaseMarkEndorsementUpdate(Database db, KLCaseMarkEndorsement caseMarkEndorsement)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // Single throws InvalidOperationException if no endorsement has this key.
            KLCaseMarkEndorsement dbCaseMarkEndorsement = dbOBROTRA.GetTable<KLCaseMarkEndorsement>().Single(oform => oform.IDKLCaseMarkEndorsement == caseMarkEndorsement.IDKLCaseMarkEndorsement);
            ConvertCollection.PropertiesCopy(caseMarkEndorsement, dbCaseMarkEndorsement);
            // Assigned after the copy, so this timestamp is what is submitted.
            dbCaseMarkEndorsement.ModifyDate = DateTime.Now;

            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Exclui endorsement
        /// </summary>
        private static void KLCaseMarkEndorsementDelete(Database db, KLCaseMarkEndorsement caseMarkEndorsement)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // Reloaded by key because DeleteOnSubmit needs an entity attached to this context.
            KLCaseMarkEndorsement KLcaseMarkEndorsement = dbOBROTRA.GetTable<KLCaseMarkEndorsement>().Single(oform => oform.IDKLCaseMarkEndorsement == caseMarkEndorsement.IDKLCaseMarkEndorsement);
            dbOBROTRA.GetTable<KLCaseMarkEndorsement>().DeleteOnSubmit(KLcaseMarkEndorsement);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Retorna lista de itens inseridos na interface
        /// </summary>
        private static List<KLCaseMarkEndorsement> KLCaseMarkEndorsementInsertedGet(
          List<KLCaseMarkEndorsement> lstDatabase,
          List<KLCaseMarkEndorsement> lstCaseMarkEndorsement)
        {
            // Linha esta na interface e nao esta no database
            return
              (from d in lstCaseMarkEndorsement
               where !(from s in lstDatabase select s).Any(item => item.IDKLCaseMarkEndorsement == d.IDKLCaseMarkEndorsement)
               select d).ToList();
        }

        /// <summary>
        /// Retorna lista de itens alterados na interface
        /// </summary>
        private static List<KLCaseMarkEndorsement> KLCaseMarkEndorsementUpdatedGet(
          List<KLCaseMarkEndorsement> lstDatabase,
          List<KLCaseMarkEndorsement> lstCaseMarkEndorsement)
        {
            // Linha atual da interface existe no database e foi alterado
            return
              (from d in lstCaseMarkEndorsement
               where (from s in lstDatabase
                      where (s.IDKLCaseMark == d.IDKLCaseMark &&
                             s.IDType == d.IDType &&
                             s.Name == d.Name &&
                             s.DateDelivery == d.DateDelivery &&
                             s.DateCommunication == d.DateCommunication &&
                             s.DatePublish == d.DatePublish &&
                             s.OB == d.OB) == false
                      select s).Any(item => item.IDKLCaseMarkEndorsement == d.IDKLCaseMarkEndorsement)
               select d).ToList();
        }

        /// <summary>
        /// Retorna lista de itens deletados na interface
        /// </summary>
        private static List<KLCaseMarkEndorsement> KLCaseMarkEndorsementDeletedGet(
          List<KLCaseMarkEndorsement> lstDatabase,
          List<KLCaseMarkEndorsement> lstCaseMarkEndorsement)
        {
            // Existe no database e nao esta na interface 
            return
              (from s in lstDatabase
               where !(from d in lstCaseMarkEndorsement select d).Any(item => item.IDKLCaseMarkEndorsement == s.IDKLCaseMarkEndorsement)
               select s).ToList();
        }

        #endregion KLCaseMarkEndorsement

        #region KLCaseMarkInvoice

        /// <summary>
        /// List fatura por pedido de marca
        /// </summary>
        public static List<KLCaseMarkInvoice> KLCaseMarkInvoiceGet(int idKLCaseMark)
        {
            return KLCaseMarkInvoiceGet(_dbOBROTRA, idKLCaseMark);
        }

        /// <summary>
        /// List fatura por pedido de marca
        /// </summary>
        private static List<KLCaseMarkInvoice> KLCaseMarkInvoiceGet(Database db, int idKLCaseMark)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            var caseMarkInvoice =
                from xCaseMarkInvoice in dbOBROTRA.GetTable<KLCaseMarkInvoice>()
                where xCaseMarkInvoice.IDKLCaseMark == idKLCaseMark
                select xCaseMarkInvoice;

            // A detached snapshot of the mark's invoices, empty when there are none.
            return caseMarkInvoice.ToList();
        }

        /// <summary>
        /// Salva a lista de faturas do pedido de marca
        /// </summary>
        public static void KLCaseMarkInvoiceSave(int idKLCaseMark, List<KLCaseMarkInvoice> lstCaseMarkInvoice, int idUser)
        {
            // The snapshot is read before any write, so invoices inserted below cannot be treated
            // as updates or deletions in the same call.
            List<KLCaseMarkInvoice> lstDatabase = KLCaseMarkInvoiceGet(_dbOBROTRA, idKLCaseMark);

            // Example: stored invoice IDs 4 and 7; incoming 7 with a new Value and 12. Then 12 is
            // inserted, 7 updated and 4 deleted. A null incoming list throws ArgumentNullException
            // here, before any write.
            List<KLCaseMarkInvoice> lstInserted = KLCaseMarkInvoiceInsertedGet(lstDatabase, lstCaseMarkInvoice);
            if (lstInserted.Count > 0) lstInserted.ForEach(item => { item.IDKLCaseMark = idKLCaseMark; item.CreatedByUser = idUser; KLCaseMarkInvoiceInsert(_dbOBROTRA, item); });

            // Update detection compares IDKLCaseMark, IDDocument, IDStatus, Value, DateInvoice and
            // DatePayment; a change in any other property leaves the invoice out of this list.
            List<KLCaseMarkInvoice> lstUpdated = KLCaseMarkInvoiceUpdatedGet(lstDatabase, lstCaseMarkInvoice);
            // The mark ID and modifier are set only on items already chosen for update, so the
            // reassignment itself never causes an update.
            if (lstUpdated.Count > 0) lstUpdated.ForEach(item => { item.IDKLCaseMark = idKLCaseMark; item.ModifiedByUser = idUser; KLCaseMarkInvoiceUpdate(_dbOBROTRA, item); });

            List<KLCaseMarkInvoice> lstDeleted = KLCaseMarkInvoiceDeletedGet(lstDatabase, lstCaseMarkInvoice);
            // Deleted invoices are those stored for the mark but absent from the incoming list, so
            // an empty incoming list removes all of them.
            if (lstDeleted.Count > 0) lstDeleted.ForEach(item => KLCaseMarkInvoiceDelete(_dbOBROTRA, item));
        }

        /// <summary>
        /// Insert do caso
        /// </summary>
        private static void KLCaseMarkInvoiceInsert(Database db, KLCaseMarkInvoice caseMarkInvoice)
        {
            var dbOBROTRA = new DataContext(db.ConnectionString);
            var dbCaseMarkInvoice = caseMarkInvoice;
            // CreateDate is set on the caller's object, which is the instance inserted.
            dbCaseMarkInvoice.CreateDate = DateTime.Now;
            dbOBROTRA.GetTable<KLCaseMarkInvoice>().InsertOnSubmit(dbCaseMarkInvoice);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Update do caso
        /// </summary>
        private static void KLCaseMarkInvoiceUpdate(Database db, KLCaseMarkInvoice caseMarkInvoice)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // Single throws if the invoice was removed after the snapshot was read.
            KLCaseMarkInvoice dbCaseMarkInvoice = dbOBROTRA.GetTable<KLCaseMarkInvoice>().Single(oform => oform.IDKLCaseMarkInvoice == caseMarkInvoice.IDKLCaseMarkInvoice);
            ConvertCollection.PropertiesCopy(caseMarkInvoice, dbCaseMarkInvoice);
            // Set after PropertiesCopy so the copy cannot replace it.
            dbCaseMarkInvoice.ModifyDate = DateTime.Now;

            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Exclui fatura
        /// </summary>
        private static void KLCaseMarkInvoiceDelete(Database db, KLCaseMarkInvoice caseMarkInvoice)
        {
            DataContext dbOBROTRA = new DataContext(db.ConnectionString);
            // Reloaded by key so that DeleteOnSubmit receives an entity tracked by this context.
            KLCaseMarkInvoice KLcaseMarkInvoice = dbOBROTRA.GetTable<KLCaseMarkInvoice>().Single(oform => oform.IDKLCaseMarkInvoice == caseMarkInvoice.IDKLCaseMarkInvoice);
            dbOBROTRA.GetTable<KLCaseMarkInvoice>().DeleteOnSubmit(KLcaseMarkInvoice);
            dbOBROTRA.SubmitChanges();
        }

        /// <summary>
        /// Retorna lista de itens inseridos na interface
        /// </summary>
        private static List<KLCaseMarkInvoice> KLCaseMarkInvoiceInsertedGet(
          List<KLCaseMarkInvoice> lstDatabase,
          List<KLCaseMarkInvoice> lstCaseMarkInvoice)
        {
            // Linha esta na interface e nao esta no database
            return
              (from d in lstCaseMarkInvoice
               where !(from s in lstDatabase select s).Any(item => item.IDKLCaseMarkInvoice == d.IDKLCaseMarkInvoice)
               select d).ToList();
        }

        /// <summary>
        /// Retorna lista de itens alterados na interface
        /// </summary>
        private static List<KLCaseMarkInvoice> KLCaseMarkInvoiceUpdatedGet(
          List<KLCaseMarkInvoice> lstDatabase,
          List<KLCaseMarkInvoice> lstCaseMarkInvoice)
        {
            // Linha atual da interface existe no database e foi alterado
            return
              (from d in lstCaseMarkInvoice
               where (from s in lstDatabase
                      where (s.IDKLCaseMark == d.IDKLCaseMark &&
                             s.IDDocument == d.IDDocument &&
                             s.IDStatus == d.IDStatus &&
                             s.Value == d.Value &&
                             s.DateInvoice == d.DateInvoice &&
                             s.DatePayment == d.DatePayment) == false
                      select s).Any(item => item.IDKLCaseMarkInvoice == d.IDKLCaseMarkInvoice)
               select d).ToList();
        }

        /// <summary>
        /// Retorna lista de itens deletados na interface
        /// </summary>
        private static List<KLCaseMarkInvoice> KLCaseMarkInvoiceDeletedGet(
          List<KLCaseMarkInvoice> lstDatabase,
          List<KLCaseMarkInvoice> lstCaseMarkInvoice)
        {
            // Existe no database e nao esta na interface 
            return
              (from s in lstDatabase
               where !(from d in lstCaseMarkInvoice select d).Any(item => item.IDKLCaseMarkInvoice == s.IDKLCaseMarkInvoice)
               select s).ToList();
        }

        #endregion KLCaseMarkInvoice
    }
}
