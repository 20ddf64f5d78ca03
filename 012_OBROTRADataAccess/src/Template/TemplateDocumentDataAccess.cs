/*
 * Reads and writes template documents, their lines, categories and classifications through LINQ to
 * SQL, plus one stored procedure that lists all documents for a culture. Each public method
 * resolves the database from the shared ConnectionManager instance and hands it to a private
 * overload. Each overload opens its own DataContext, so every call is a separate unit of work and
 * entities returned by one call are not tracked by the next. Saving a document first decides
 * between insert and update by looking up its ID, then brings the stored lines into line with the
 * supplied list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Template;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
namespace OBROTRA.DataAccess.Template
{
    public class TemplateDocumentDataAccess : BaseDataAccess
    {

        #region Property
        /// <summary>
        /// Get the OBROTRA_SYS Database using the class ConnectionManager
        /// </summary>
        private static Database _dbOBROTRA
        {
            // Evaluated on every access, so each call asks ConnectionManager's single instance for
            // the database again; nothing is cached in this class.
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        #endregion

        #region TemplateDocument
        /// <summary>
        /// Get a TemplateDocument
        /// </summary>
        public static TemplateDocument TemplateDocumentGet(int idTemplateDocument)
        {
            return TemplateDocumentGet(_dbOBROTRA, idTemplateDocument);
        }

        private static TemplateDocument TemplateDocumentGet(Database db, int idTemplateDocument)
        {
            var dc = new DataContext(db.ConnectionString);
            var q = from templateDocument in dc.GetTable<TemplateDocument>()
                    where templateDocument.IDTemplateDocument == idTemplateDocument
                    select templateDocument;
            // FirstOrDefault yields null when no row has the ID, which TemplateDocumentSave relies
            // on to choose an insert.
            return q.FirstOrDefault<TemplateDocument>();
        }

        /// <summary>
        /// Save a TemplateDocument
        /// </summary>
        public static void TemplateDocumentSave(TemplateDocument templateDocument, int idUser)
        {
            // Chooses between insert and update by looking the ID up again: a null result means no
            // row with that ID, so the object is inserted with CreatedByUser set; otherwise it is
            // updated with ModifiedByUser set.
            TemplateDocument olnTemplateDocument = TemplateDocumentGet(templateDocument.IDTemplateDocument);
            if (olnTemplateDocument == null)
            {
                templateDocument.CreatedByUser = idUser;
                TemplateDocumentInsert(templateDocument);
            }
            else
            {
                templateDocument.ModifiedByUser = idUser;
                TemplateDocumentUpdate(templateDocument);
            }

            // Runs after the document row is written, using the ID as read at this point, so the
            // lines are synchronised against that document whichever branch ran.
            TemplateDocumentLineSave(templateDocument.IDTemplateDocument, templateDocument.TemplateDocumentLine, idUser);
        }

        /// <summary>
        /// Insert a TemplateDocument
        /// </summary>
        public static void TemplateDocumentInsert(TemplateDocument templateDocument)
        {
            TemplateDocumentInsert(_dbOBROTRA, templateDocument);
        }

        private static void TemplateDocumentInsert(Database db, TemplateDocument templateDocument)
        {
            var dc = new DataContext(db.ConnectionString);
            TemplateDocument odbTemplateDocument = templateDocument;
            // CreateDate is stamped here with local time, so any value the caller set is
            // overwritten.
            odbTemplateDocument.CreateDate = DateTime.Now;
            dc.GetTable<TemplateDocument>().InsertOnSubmit(odbTemplateDocument);
            dc.SubmitChanges();
        }

        /// <summary>
        /// Update a TemplateDocument
        /// </summary>
        public static void TemplateDocumentUpdate(TemplateDocument templateDocument)
        {
            TemplateDocumentUpdate(_dbOBROTRA, templateDocument);
        }

        private static void TemplateDocumentUpdate(Database db, TemplateDocument templateDocument)
        {
            var dc = new DataContext(db.ConnectionString);
            // The object passed in is not attached to this new context, so the stored row is
            // loaded with Single (which throws if no row or more than one row matches) and the
            // incoming values are copied onto it by ConvertCollection.PropertiesCopy before
            // ModifyDate is stamped.
            var q = dc.GetTable<TemplateDocument>().Single(oform => oform.IDTemplateDocument == templateDocument.IDTemplateDocument);
            ConvertCollection.PropertiesCopy(templateDocument, q);
            q.ModifyDate = DateTime.Now;
            dc.SubmitChanges();
        }

        /// <summary>
        /// Delete a TemplateDocument
        /// </summary>
        public static void TemplateDocumentDelete(TemplateDocument templateDocument)
        {
            TemplateDocumentDelete(_dbOBROTRA, templateDocument);
        }

        private static void TemplateDocumentDelete(Database db, TemplateDocument templateDocument)
        {
            var dc = new DataContext(db.ConnectionString);
            // Only the document row is removed here; its lines are left as they are, unlike the
            // overload that takes an ID.
            var q = dc.GetTable<TemplateDocument>().Single(oform => oform.IDTemplateDocument == templateDocument.IDTemplateDocument);
            dc.GetTable<TemplateDocument>().DeleteOnSubmit(q);
            dc.SubmitChanges();
        }

        /// <summary>
        /// Get all TemplateDocument
        /// </summary>
        public static DataSet TemplateDocumentAll(string cultureKey)
        {
            return TemplateDocumentAll(_dbOBROTRA, cultureKey);
        }

        private static DataSet TemplateDocumentAll(Database db, string cultureKey)
        {
            // Returns whatever spTemplateDocumentGetAll produces for the given culture key, as a
            // DataSet built by the base class helpers.
            DbCommand dbCommand = db.GetStoredProcCommand("spTemplateDocumentGetAll");
            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Delete a TemplateDocument
        /// </summary>
        public static void TemplateDocumentDelete(int idTemplateDocument)
        {
            TemplateDocumentDelete(_dbOBROTRA, idTemplateDocument);
        }
        private static void TemplateDocumentDelete(Database db, int idTemplateDocument)
        {
            var dc = new DataContext(db.ConnectionString);

            // Lines are removed before the document so that no line rows remain carrying this
            // document's ID; each deletion is submitted on its own.
            var qLine = (from oform in dc.GetTable<TemplateDocumentLine>() where oform.IDTemplateDocument == idTemplateDocument select oform).ToList();
            if (qLine != null)
            {
                foreach (TemplateDocumentLine item in qLine)
                {
                    dc.GetTable<TemplateDocumentLine>().DeleteOnSubmit(item);
                    dc.SubmitChanges();
                }
            }
            // FirstOrDefault here gives null when the ID is unknown.
            var q = (from oform in dc.GetTable<TemplateDocument>() where oform.IDTemplateDocument == idTemplateDocument select oform).FirstOrDefault<TemplateDocument>();
            dc.GetTable<TemplateDocument>().DeleteOnSubmit(q);
            dc.SubmitChanges();
        }


        #endregion

        #region TemplateDocumentLine
        /// <summary>
        /// Get a TemplateDocumentLine
        /// </summary>
        public static List<TemplateDocumentLine> TemplateDocumentLineGet(int idTemplateDocument)
        {
            return TemplateDocumentLineGet(_dbOBROTRA, idTemplateDocument);
        }

        private static List<TemplateDocumentLine> TemplateDocumentLineGet(Database db, int idTemplateDocument)
        {
            var dc = new DataContext(db.ConnectionString);
            var q = from templateDocumentLine in dc.GetTable<TemplateDocumentLine>()
                    where templateDocumentLine.IDTemplateDocument == idTemplateDocument
                    select templateDocumentLine;
            // Returns an empty list, not null, when the document has no lines.
            return q.ToList<TemplateDocumentLine>();
        }

        /// <summary>
        /// Save a TemplateDocumentLine
        /// </summary>
        private static void TemplateDocumentLineSave(int idTemplateDocument, List<TemplateDocumentLine> lstTemplateDocumentLine, int idUser)
        {
            // The stored lines are read once, and all three diffs below are computed against this
            // same snapshot, so rows inserted in the first pass do not affect the update and
            // delete passes. Example: stored IDs {1, 2} and supplied IDs {2, 0} give inserted {0},
            // updated {2} only if it differs, deleted {1}. An empty supplied list deletes every
            // stored line.
            List<TemplateDocumentLine> lstDatabase = TemplateDocumentLineGet(_dbOBROTRA, idTemplateDocument);
            List<TemplateDocumentLine> lstInserted = TemplateDocumentLineInsertedGet(lstDatabase, lstTemplateDocumentLine);
            if (lstInserted.Count > 0)
                lstInserted.ForEach(item =>
                {
                    // Inserted and updated lines are tied to the parent ID passed in, whatever
                    // IDTemplateDocument they arrived with.
                    item.IDTemplateDocument = idTemplateDocument;
                    item.CreatedByUser = idUser;
                    TemplateDocumentLineInsert(_dbOBROTRA, item);
                });

            List<TemplateDocumentLine> lstUpdated = TemplateDocumentLineUpdatedGet(lstDatabase, lstTemplateDocumentLine);
            if (lstUpdated.Count > 0)
                lstUpdated.ForEach(item =>
                {
                    item.IDTemplateDocument = idTemplateDocument;
                    item.ModifiedByUser = idUser;
                    TemplateDocumentLineUpdate(_dbOBROTRA, item);
                });

            List<TemplateDocumentLine> lstDeleted = TemplateDocumentLineDeletedGet(lstDatabase, lstTemplateDocumentLine);
            if (lstDeleted.Count > 0)
                lstDeleted.ForEach(item => { TemplateDocumentLineDelete(_dbOBROTRA, item); });
        }

        private static void TemplateDocumentLineInsert(Database db, TemplateDocumentLine templateDocumentLine)
        {
            var dc = new DataContext(db.ConnectionString);
            TemplateDocumentLine odbTemplateDocumentLine = templateDocumentLine;
            // Each new line gets local-time CreateDate and is submitted in its own context, one
            // round trip per line.
            odbTemplateDocumentLine.CreateDate = DateTime.Now;
            dc.GetTable<TemplateDocumentLine>().InsertOnSubmit(odbTemplateDocumentLine);
            dc.SubmitChanges();
        }

        private static void TemplateDocumentLineUpdate(Database db, TemplateDocumentLine templateDocumentLine)
        {
            var dc = new DataContext(db.ConnectionString);
            // As for documents, the stored line is reloaded by IDTemplateDocumentLine with Single
            // before the supplied values are copied onto it and ModifyDate is stamped.
            var q = dc.GetTable<TemplateDocumentLine>().Single(oform => oform.IDTemplateDocumentLine == templateDocumentLine.IDTemplateDocumentLine);
            ConvertCollection.PropertiesCopy(templateDocumentLine, q);
            q.ModifyDate = DateTime.Now;
            dc.SubmitChanges();
        }

        private static void TemplateDocumentLineDelete(Database db, TemplateDocumentLine templateDocumentLine)
        {
            var dc = new DataContext(db.ConnectionString);
            // Single throws if the line ID no longer matches exactly one row.
            var q = dc.GetTable<TemplateDocumentLine>().Single(oform => oform.IDTemplateDocumentLine == templateDocumentLine.IDTemplateDocumentLine);
            dc.GetTable<TemplateDocumentLine>().DeleteOnSubmit(q);
            dc.SubmitChanges();
        }

        private static List<TemplateDocumentLine> TemplateDocumentLineInsertedGet(List<TemplateDocumentLine> lstDatabase, List<TemplateDocumentLine> lstTemplateDocumentLine)
        {
            // A supplied line counts as new when no stored line has the same
            // IDTemplateDocumentLine; several supplied lines sharing an ID that is not stored are
            // all returned.
            return lstTemplateDocumentLine.Where(d => !lstDatabase.Select(s => s).Any(item => item.IDTemplateDocumentLine == d.IDTemplateDocumentLine)).ToList();
        }

        private static List<TemplateDocumentLine> TemplateDocumentLineUpdatedGet(List<TemplateDocumentLine> lstDatabase, List<TemplateDocumentLine> lstTemplateDocumentLine)
        {
            return lstTemplateDocumentLine.Where(d => lstDatabase.Where(s => s.IDTemplateDocument != d.IDTemplateDocument
                || s.IDProduct != d.IDProduct
                || s.Description != d.Description).Any(item => item.IDTemplateDocumentLine == d.IDTemplateDocumentLine)).ToList();
        }

        private static List<TemplateDocumentLine> TemplateDocumentLineDeletedGet(List<TemplateDocumentLine> lstDatabase, List<TemplateDocumentLine> lstTemplateDocumentLine)
        {
            // A stored line counts as deleted when its IDTemplateDocumentLine appears nowhere in
            // the supplied list.
            return lstDatabase.Where(s => !lstTemplateDocumentLine.Select(d => d).Any(item => item.IDTemplateDocumentLine == s.IDTemplateDocumentLine)).ToList();
        }
        #endregion

        #region Category
        /// <summary>
        /// Get all Category
        /// </summary>
        public static List<Category> CategoryGetAll()
        {
            return CategoryGetAll(_dbOBROTRA);
        }

        private static List<Category> CategoryGetAll(Database db)
        {
            var dc = new DataContext(db.ConnectionString);
            // Categories come back in ascending DisplayOrder.
            var q = from category in dc.GetTable<Category>()
                    orderby category.DisplayOrder
                    select category;
            return q.ToList<Category>();
        }
        #endregion

        #region Classification
        public static List<Classification> ClassificationGetAll()
        {
            return ClassificationGetAll(_dbOBROTRA);
        }

        private static List<Classification> ClassificationGetAll(Database db)
        {
            var dc = new DataContext(db.ConnectionString);
            // Classifications come back in ascending DisplayOrder, the same way as categories.
            var q = from classification in dc.GetTable<Classification>()
                    orderby classification.DisplayOrder
                    select classification;
            return q.ToList<Classification>();
        }
        #endregion

    }
}
