/*
 * Reads, upserts and deletes objDocumentFile rows through LINQ to SQL. A row is found by the pair
 * of document ID and file extension ID rather than by its own key. Each public static method
 * fetches the database from ConnectionManager and hands it to a private overload. That overload
 * opens a fresh DataContext on the database's connection string, so no change tracking is shared
 * between calls. A save goes through Update, which copies onto an existing row or falls back to
 * Insert.
 */
using System;
using System.Data.Linq;
using System.Linq;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Document
{
    public class DocumentFileDataAccess : BaseDataAccess
    {
        #region _dbOBROTRA
        /// <summary>
        /// Banco de dados OBROTRA
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                // Evaluated on every access, so each public call asks ConnectionManager for the
                // database again; nothing is cached in this class.
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        #endregion

        #region Obter dados

        #region DocumentFileGet(int idDocument, int idFileExtension)
        public static objDocumentFile DocumentFileGet(int idDocument, int idFileExtension)
        {
            return DocumentFileGet(_dbOBROTRA, idDocument, idFileExtension);
        }
        private static objDocumentFile DocumentFileGet(Database db, int idDocument, int idFileExtension)
        {
            var dc = new DataContext(db.ConnectionString);
            var query =
                dc.GetTable<objDocumentFile>().Where(documentFile => documentFile.IDDocument == idDocument &&
                                                            documentFile.IDFileExtension == idFileExtension);

            // Returns null when no row has both IDs; if several match, only the first one the
            // database returns is given.
            return query.FirstOrDefault();
        }
        #endregion

        #endregion

        #region Salvando ( Inserindo/Atualizando) os dados

        #region DocumentFileSave(objDocumentFile documentFile)
        public static void DocumentFileSave(objDocumentFile documentFile)
        {
            DocumentFileSave(_dbOBROTRA, documentFile);
        }
        private static void DocumentFileSave(Database db, objDocumentFile documentFile)
        {
            // Delegates to the public DocumentFileUpdate, so a save updates the row matching
            // IDDocument and IDFileExtension, or inserts one when none exists.
            DocumentFileUpdate(documentFile);
        }
        #endregion

        #region DocumentFileInsert(objDocumentFile documentFile)
        public static void DocumentFileInsert(objDocumentFile documentFile)
        {
            DocumentFileInsert(_dbOBROTRA, documentFile);
        }
        private static void DocumentFileInsert(Database db, objDocumentFile documentFile)
        {
            var dc = new DataContext(db.ConnectionString);
            
            // insertDocumentFile is the same object the caller passed, since GetTable requires a
            // class type, so the caller's own CreateDate is overwritten with the local time.
            var insertDocumentFile = documentFile;
            insertDocumentFile.CreateDate = DateTime.Now;

            dc.GetTable<objDocumentFile>().InsertOnSubmit(insertDocumentFile);
            dc.SubmitChanges();
        }
        #endregion

        #region DocumentFileUpdate(objDocumentFile documentFile)
        public static void DocumentFileUpdate(objDocumentFile documentFile)
        {
            DocumentFileUpdate(_dbOBROTRA, documentFile);
        }
        private static void DocumentFileUpdate(Database db, objDocumentFile documentFile)
        {
            var dc = new DataContext(db.ConnectionString);
            // Fetched through this context so it is tracked, which lets SubmitChanges below write
            // the property changes made to it.
            var updateDocumentFile = dc.GetTable<objDocumentFile>().
                                                        FirstOrDefault(
                                                            oform => oform.IDDocument == documentFile.IDDocument &&
                                                                     oform.IDFileExtension == documentFile.IDFileExtension);

            if (updateDocumentFile != null)
            {
                // The key and CreateDate are read before PropertiesCopy and put back after it, so
                // the stored row keeps its own values whatever the input holds. For example, an
                // input with IDDocumentFile 0 still updates the row whose key is 42, and that
                // row's creation time stays unchanged.
                var mantainKeyValue = updateDocumentFile.IDDocumentFile;
                var mantainCreateDate = updateDocumentFile.CreateDate;
                ConvertCollection.PropertiesCopy(documentFile, updateDocumentFile);
                updateDocumentFile.IDDocumentFile = mantainKeyValue;
                updateDocumentFile.CreateDate = mantainCreateDate;
                // Stamped with the local time on every update, even when no other value changed.
                updateDocumentFile.ModifyDate = DateTime.Now;

                dc.SubmitChanges();
            }
            else
            {
                // No row exists for this pair yet, so the object is inserted instead, through the
                // public overload, which fetches the database again.
                DocumentFileInsert(documentFile);
            }

        }
        #endregion

        #endregion

        #region DocumentFileDelete(objDocumentFile documentFile)
        public static void DocumentFileDelete(objDocumentFile documentFile)
        {
            DocumentFileDelete(_dbOBROTRA, documentFile);
        }
        #endregion

        #region Deletar dados

        #region DocumentFileDelete(Database db, objDocumentFile documentFile)
        private static void DocumentFileDelete(Database db, objDocumentFile documentFile)
        {
            var dc = new DataContext(db.ConnectionString);
            // Single throws InvalidOperationException when no row, or more than one row, has this
            // pair. Unlike the ID-based overload below, this delete fails on a missing row.
            var deleteForm = dc.GetTable<objDocumentFile>().Single(oform => oform.IDDocument == documentFile.IDDocument &&
                                                        oform.IDFileExtension == documentFile.IDFileExtension);

            dc.GetTable<objDocumentFile>().DeleteOnSubmit(deleteForm);
            dc.SubmitChanges();
        }
        #endregion

        #region DocumentFileDelete(int idDocument, int idFileExtension)
        public static void DocumentFileDelete(int idDocument, int idFileExtension)
        {
            DocumentFileDelete(_dbOBROTRA, idDocument, idFileExtension);
        }
        private static void DocumentFileDelete(Database db, int idDocument, int idFileExtension)
        {
            var dc = new DataContext(db.ConnectionString);
            // FirstOrDefault makes a missing row a silent no-op, and at most one matching row is
            // removed.
            var deleteForm = dc.GetTable<objDocumentFile>().FirstOrDefault(oform => oform.IDDocument == idDocument &&
                                                oform.IDFileExtension == idFileExtension);

            if (deleteForm != null)
            {
                dc.GetTable<objDocumentFile>().DeleteOnSubmit(deleteForm);
                dc.SubmitChanges();
            }
        }
        #endregion

        #endregion
    }
}
