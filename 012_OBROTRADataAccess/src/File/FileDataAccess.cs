using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using OBROTRA.BusinessObjects.File;
using OBROTRA.Util;
using System.Data.SqlClient;

namespace OBROTRA.DataAccess.File
{
    /// <summary>
    /// Static data access for files, versions, check-out control, scanned imports and reviews. Each
    /// operation comes in pairs: a short overload that uses the shared database with no
    /// transaction, and a full one that takes the Database and, where offered, a DbTransaction, so
    /// a caller can enlist several calls in one transaction.
    /// </summary>
    public class FileDataAccess : BaseDataAccess
    {
        /// <summary>
        /// This is re-read from ConnectionManager on every access, so each short overload asks it
        /// for the instance again instead of holding a cached one.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        public static int Insert(objFile oFile)
        {
            // Short overloads pass null for trans, so the call runs as a statement of its own and
            // is not tied to any other call's work.
            return Insert(_dbOBROTRA, oFile, null);
        }

        /// <summary>
        /// A caller that passes trans keeps ownership of it. Nothing in this class commits, rolls
        /// back or disposes a transaction, whether the call succeeds or fails.
        /// </summary>
        public static int Insert(Database db, objFile oFile, DbTransaction trans)
        {
            DbCommand dbCmd;
            // Stored procedure parameters bind by name, so every name added below has to match a
            // parameter of the procedure. The order they are added in does not matter.
            dbCmd = db.GetStoredProcCommand("spFileInsert");

            // IntFK parameters are added through a separate helper from the plain ones, and
            // nullable strings go through the AllowNull helper. Each call decides how an empty or
            // zero value reaches the procedure.
            SPAddInParameter(db, dbCmd, "@Name", oFile.Name);
            SPAddInParameterIntFK(db, dbCmd, "@IDFileClassification", oFile.IDFileClassification);
            SPAddInParameterIntFK(db, dbCmd, "@IDFileExtension", oFile.IDFileExtension);
            SPAddInParameterIntFK(db, dbCmd, "@IDFileType", oFile.IDFileType);
            SPAddInParameterStringAllowNull(db, dbCmd, "@FileExtension", oFile.Extension);
            SPAddInParameter(db, dbCmd, "@FileIcon", oFile.FileIcon);
            SPAddInParameterStringAllowNull(db, dbCmd, "@Description", oFile.Description);
            SPAddInParameterStringAllowNull(db, dbCmd, "@FileURL", oFile.FileURL);
            SPAddInParameter(db, dbCmd, "@File", oFile.File);
            SPAddInParameterIntFK(db, dbCmd, "@IDFileEntry", oFile.IDFileEntry);
            SPAddInParameterIntFK(db, dbCmd, "@IDWRuleSet", oFile.IDWRuleSet);
            SPAddInParameterIntFK(db, dbCmd, "@CreatedByUser", oFile.CreatedByUser);
            SPAddInParameter(db, dbCmd, "@CreateDate", oFile.CreateDate);
            SPAddInParameter(db, dbCmd, "@IsModel", oFile.IsModel);
            // These two ids use the plain helper, not the IntFK one used for the ids above, so a
            // zero value here reaches the procedure under the plain helper's rule.
            SPAddInParameter(db, dbCmd, "@IDFileModelStatus", oFile.IDFileModelStatus);
            SPAddInParameter(db, dbCmd, "@IDFileCategory", oFile.IDFileCategory);
            SPAddInParameter(db, dbCmd, "@Keywords", oFile.Keywords);
            SPAddInParameter(db, dbCmd, "@IsAutoFill", oFile.IsAutoFill);
            SPAddInParameter(db, dbCmd, "@CreatedByUserName", oFile.sCreatedByUser);
            // BinarySize is sent as the object holds it and is not recomputed from File, so the
            // caller keeps the two consistent.
            SPAddInParameter(db, dbCmd, "@BinarySize", oFile.BinarySize);
            SPAddInParameter(db, dbCmd, "@Date", oFile.Date);
            SPAddInParameter(db, dbCmd, "@IDStatus", oFile.IDStatus);
            SPAddInParameter(db, dbCmd, "@IDEntityReviewer", oFile.IDEntityReviewer);
            SPAddInParameter(db, dbCmd, "@NotesReview", oFile.NotesReview);

            // The return value is the scalar the procedure selects first, taken as an int.
            return SQLExecuteScalar(db, trans, dbCmd);
        }

        public static int Update(objFile oFile)
        {
            return Update(_dbOBROTRA, oFile, null);
        }

        /// <summary>
        /// Unlike Insert, IDFileClassification and Description go through the plain helper here,
        /// not the IntFK or AllowNull ones. A zero id or an empty description is therefore passed
        /// the way the plain helper passes it.
        /// </summary>
        public static int Update(Database db, objFile oFile, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileUpdate");

            SPAddInParameter(db, dbCmd, "@IDFile", oFile.IDFile);
            SPAddInParameter(db, dbCmd, "@Name", oFile.Name);
            SPAddInParameter(db, dbCmd, "@IDFileClassification", oFile.IDFileClassification);
            SPAddInParameter(db, dbCmd, "@Description", oFile.Description);
            SPAddInParameter(db, dbCmd, "@ModifiedByUser", oFile.ModifiedByUser);
            SPAddInParameter(db, dbCmd, "@IDFileCategory", oFile.IDFileCategory);
            SPAddInParameter(db, dbCmd, "@Keywords", oFile.Keywords);
            SPAddInParameter(db, dbCmd, "@BinarySize", oFile.BinarySize);
            SPAddInParameter(db, dbCmd, "@File", oFile.File);
            // ModifyDate and ModifiedByUser come from the object, and nothing here stamps the time
            // or the user.
            SPAddInParameter(db, dbCmd, "@ModifyDate", oFile.ModifyDate);            

            // Only the fields listed here are sent, so extension, type, URL, status and reviewer
            // are left as they are by this update.
            return SQLExecuteScalar(db, trans, dbCmd);          

        }

        public static void UpdateFileURL(Int32 iIDFile, string sFileURL)
        {
            UpdateFileURL(_dbOBROTRA, iIDFile, sFileURL, null);
        }

        /// <summary>
        /// Only the URL is sent, so the stored binary and its size stay as they were.
        /// UpdateFileBinaryAndURL changes all three together.
        /// </summary>
        public static void UpdateFileURL(Database db, Int32 iIDFile, string sFileURL, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileUpdateFileURL");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@FileURL", sFileURL);
            SQLExecuteNonQuery(db, dbCmd, trans);
        }        

        public static void UpdateFileBinaryAndURL(Int32 iIDFile, string sFileURL, byte[] File, Int32 iBinarySize)
        {
            UpdateFileBinaryAndURL(_dbOBROTRA, iIDFile, sFileURL, File, iBinarySize, null);
        }

        public static void UpdateFileBinaryAndURL(Database db, Int32 iIDFile, string sFileURL, byte[] File, Int32 iBinarySize, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileUpdateFileBinaryAndURL");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@FileURL", sFileURL);
            SPAddInParameter(db, dbCmd, "@File", File);
            // The size is taken from iBinarySize, not from File.Length, so the caller keeps them
            // in step. For example, a 2048-byte array goes with 2048.
            SPAddInParameter(db, dbCmd, "@BinarySize", iBinarySize);
            SQLExecuteNonQuery(db, dbCmd, trans);
        } 

        public static void Delete(Int32 iIDFile)
        {
            Delete(_dbOBROTRA, iIDFile, null);
        }

        public static void Delete(Database db, Int32 iIDFile, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileDelete");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            // No row count comes back, so a caller cannot tell an id that matched nothing from one
            // that was deleted.
            SQLExecuteNonQuery(db, dbCmd, trans);
        }

        public static void Remove(Int32 iIDFile)
        {
            Remove(_dbOBROTRA, iIDFile, null);
        }

        /// <summary>
        /// Remove calls spFileRemove, a different procedure from Delete's spFileDelete, so the two
        /// calls are not interchangeable.
        /// </summary>
        public static void Remove(Database db, Int32 iIDFile, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileRemove");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            SQLExecuteNonQuery(db, dbCmd, trans);
        }

        public static IDataReader GetListByMetaDataOrUser(objFileMetaData oMetaDataContext, Int32 idUser, Int32 pageCurrent, Int32 pageSize)
        {
            // A metadata context, when present, takes priority and the user id is ignored. Only a
            // null context falls back to the user's checked-out files. Both paths are paged with
            // the same page arguments.
            if (oMetaDataContext != null)
                return GetAllByMetaDataDR(oMetaDataContext, pageCurrent, pageSize);
            else
                return GetAllCheckOutByUserDR(idUser, pageCurrent, pageSize);
        }

        public static DataSet GetAllByMetaData(objFileMetaData oMetaDataContext)
        {
            return GetAllByMetaData(_dbOBROTRA, oMetaDataContext);
        }

        public static DataSet GetAllByMetaData(Database db, objFileMetaData oMetaDataContext)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetAllByMetaData");

            // oMetaDataContext is dereferenced here, so a null context throws before any database
            // call. GetListByMetaDataOrUser is the entry that accepts null.
            SPAddInParameterIntFK(db, dbCmd, "@IDRegister", oMetaDataContext.IDRegister);
            SPAddInParameterIntFK(db, dbCmd, "@IDWClass", oMetaDataContext.IDWClass);

            // The DataSet is filled completely before returning, so no connection stays open
            // afterwards, unlike with the reader methods.
            return SQLExecuteDataSet(db, dbCmd);
        }

        public static IDataReader GetAllByMetaDataDR(objFileMetaData oMetaDataContext, Int32 pageCurrent, Int32 pageSize)
        {
            return GetAllByMetaDataDR(_dbOBROTRA, oMetaDataContext, pageCurrent, pageSize);
        }

        public static IDataReader GetAllByMetaDataDR(Database db, objFileMetaData oMetaDataContext, Int32 pageCurrent, Int32 pageSize)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetAllByMetaDataPaged");

            SPAddInParameterIntFK(db, dbCmd, "@IDRegister", oMetaDataContext.IDRegister);
            SPAddInParameterIntFK(db, dbCmd, "@IDWClass", oMetaDataContext.IDWClass);
            // Page number and size are not checked here. Zero, negative or oversized values go to
            // the procedure as given.
            SPAddInParameter(db, dbCmd, "@PageCurrent", pageCurrent);
            SPAddInParameter(db, dbCmd, "@PageSize", pageSize);

            // The reader keeps its connection open until the caller disposes it, which applies to
            // every method here that returns an IDataReader.
            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// This takes the register and class ids directly instead of an objFileMetaData, so there
        /// is no context object that could be null.
        /// </summary>
        public static IDataReader GetAllByRegister(Int32 idRegister, Int32 idWClass, bool bIncludeDeleted)
        {
            return GetAllByRegister(_dbOBROTRA, idRegister, idWClass, bIncludeDeleted);
        }

        public static IDataReader GetAllByRegister(Database db, Int32 idRegister, Int32 idWClass, bool bIncludeDeleted)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetAllByMetaData");

            SPAddInParameterIntFK(db, dbCmd, "@IDRegister", idRegister);
            SPAddInParameterIntFK(db, dbCmd, "@IDWClass", idWClass);
            SPAddInParameter(db, dbCmd, "@IncludeDeleted", bIncludeDeleted);

            return SQLExecuteReader(db, dbCmd);
        }

        public static DataSet GetFileByIDDS(Int32 idFile)
        {
            return GetFileByIDDS(_dbOBROTRA, idFile);
        }

        public static DataSet GetFileByIDDS(Database db, Int32 idFile)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetByIDDS");

            SPAddInParameterIntFK(db, dbCmd, "@IDFile", idFile);

            return SQLExecuteDataSet(db, dbCmd);
        }

        public static DataSet GetAllCheckOutByUser(Int32 iIDUser)
        {
            return GetAllCheckOutByUser(_dbOBROTRA, iIDUser);
        }

        /// <summary>
        /// This is the unpaged form, which loads the user's whole check-out list into memory.
        /// GetAllCheckOutByUserDR reads it page by page.
        /// </summary>
        public static DataSet GetAllCheckOutByUser(Database db, Int32 iIDUser)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlGetAllCheckOutByUser");

            SPAddInParameterIntFK(db, dbCmd, "@IDUser", iIDUser);

            return SQLExecuteDataSet(db, dbCmd);
        }

        public static IDataReader GetAllCheckOutByUserDR(Int32 iIDUser, Int32 pageCurrent, Int32 pageSize)
        {
            return GetAllCheckOutByUserDR(_dbOBROTRA, iIDUser, pageCurrent, pageSize);
        }

        public static IDataReader GetAllCheckOutByUserDR(Database db, Int32 iIDUser, Int32 pageCurrent, Int32 pageSize)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlGetAllCheckOutByUserPaged");

            SPAddInParameterIntFK(db, dbCmd, "@IDUser", iIDUser);
            SPAddInParameter(db, dbCmd, "@PageCurrent", pageCurrent);
            SPAddInParameter(db, dbCmd, "@PageSize", pageSize);

            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene los archivos a los que se les hizo antes check-in.
        /// </summary>
        public static DataSet GetFileSearch(string sName,
            Int32 iIDFileTye,
            Int32 iIDFileClassification,
            string sCustomerField,
            string sCustomer,
            string sFolderField,
            string sFolder,
            string sCaseField,
            string sCase,
            Int32 iItemIDWClass,
            string sItemField,
            string sItem,
            string sUser,
            DateTime dtmStartDate,
            DateTime dtmEndDate,
            bool bModels,
            Int32? iIDFileModelStatus,
            int idFileCategory,
            string keywords,
            bool? IsAutoFill,
            string sFileDescription)
        {
            // The arguments are forwarded by position, and many of them share a type. Swapping two
            // strings or two ints still compiles and sends a value to the wrong filter.
            return GetFileSearch(
                _dbOBROTRA,
                sName,
                iIDFileTye,
                iIDFileClassification,
                sCustomerField,
                sCustomer,
                sFolderField,
                sFolder,
                sCaseField,
                sCase,
                iItemIDWClass,
                sItemField,
                sItem,
                sUser,
                dtmStartDate,
                dtmEndDate,
                bModels,
                iIDFileModelStatus,
                idFileCategory,
                keywords,
                IsAutoFill,
                sFileDescription);
        }

        /// <summary>
        /// Metodo que obtiene los archivos a los que se les hizo antes check-in.
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static DataSet GetFileSearch(
            Database db,
            string sName,
            Int32 iIDFileTye,
            Int32 iIDFileClassification,
            string sCustomerField,
            string sCustomer,
            string sFolderField,
            string sFolder,
            string sCaseField,
            string sCase,
            Int32 iItemIDWClass,
            string sItemField,
            string sItem,
            string sUser,
            DateTime dtmStartDate,
            DateTime dtmEndDate,
            bool bModels,
            Int32? iIDFileModelStatus,
            int idFileCategory,
            string keywords,
            bool? IsAutoFill,
            string sFileDescription)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileSearch");

            SPAddInParameter(db, dbCmd, "@Name", sName);
            // Only the id filters go through the IntFK helper. The text and date filters are
            // passed unchanged.
            SPAddInParameterIntFK(db, dbCmd, "@IDFileType", iIDFileTye);
            SPAddInParameterIntFK(db, dbCmd, "@IDFileClassification", iIDFileClassification);
            SPAddInParameter(db, dbCmd, "@CustomerField", sCustomerField);
            SPAddInParameter(db, dbCmd, "@Customer", sCustomer);
            SPAddInParameter(db, dbCmd, "@FolderField", sFolderField);
            SPAddInParameter(db, dbCmd, "@Folder", sFolder);
            SPAddInParameter(db, dbCmd, "@CaseField", sCaseField);
            SPAddInParameter(db, dbCmd, "@Case", sCase);
            SPAddInParameter(db, dbCmd, "@ItemIDWClass", iItemIDWClass);
            SPAddInParameter(db, dbCmd, "@ItemField", sItemField);
            SPAddInParameter(db, dbCmd, "@Item", sItem);
            SPAddInParameter(db, dbCmd, "@User", sUser);
            // These dates get no MinValue mapping, unlike in GetFileByIDKLFolder. Both are sent as
            // given.
            SPAddInParameter(db, dbCmd, "@StartDate", dtmStartDate);
            SPAddInParameter(db, dbCmd, "@EndDate", dtmEndDate);
            SPAddInParameter(db, dbCmd, "@IsModel", bModels);
            // A null model status is passed as given, and so is a null IsAutoFill. The two
            // nullable filters are treated the same way.
            SPAddInParameter(db, dbCmd, "@IDFileModelStatus", iIDFileModelStatus);
            SPAddInParameter(db, dbCmd, "@IDFileCategory", idFileCategory);
            SPAddInParameter(db, dbCmd, "@Keywords", keywords);
            SPAddInParameter(db, dbCmd, "@IsAutoFill", IsAutoFill);
            SPAddInParameter(db, dbCmd, "@FileDescription", sFileDescription);

            return SQLExecuteDataSet(db, dbCmd);
        }

        public static IDataReader CheckOut(Int32 iIDFile, Int32 iIDuser)
        {
            return CheckOut(_dbOBROTRA, iIDFile, iIDuser, null);
        }

        /// <summary>
        /// The procedure's result rows, such as the file control data, are returned as a reader.
        /// Within a transaction, the reader runs on that transaction's connection.
        /// </summary>
        public static IDataReader CheckOut(Database db, Int32 iIDFile, Int32 iIDuser, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlCheckout");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@IDuser", iIDuser);
            // While this reader is open on a transaction's connection, another command on that
            // connection fails unless the connection allows multiple active result sets. Close the
            // reader before the next call that uses the same trans.
            return SQLExecuteReader(db, trans, dbCmd);
        }

        public static void FileControlUpdate(Int32 iIDFileControl, string sMachineName, string sFileFullPath)
        {
            FileControlUpdate(_dbOBROTRA, iIDFileControl, sMachineName, sFileFullPath, null);
        }

        /// <summary>
        /// This records the machine and local path for an existing file-control row identified by
        /// iIDFileControl.
        /// </summary>
        public static void FileControlUpdate(Database db, Int32 iIDFileControl, string sMachineName, string sFileFullPath, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlUpdate");

            SPAddInParameter(db, dbCmd, "@IDFileControl", iIDFileControl);
            SPAddInParameter(db, dbCmd, "@MachineName", sMachineName);
            SPAddInParameter(db, dbCmd, "@FileFullPath", sFileFullPath);
            SQLExecuteNonQuery(db, dbCmd, trans);
        }

        /// <summary>
        /// When bForceUndoCheckout is set, the procedure is asked to undo even if the check-out may
        /// not belong to iIDUser. The result comes back as a reader.
        /// </summary>
        public static IDataReader UndoCheckOut(Int32 iIDFile, Int32 iIDUser, bool bForceUndoCheckout)
        {
            return UndoCheckOut(_dbOBROTRA, iIDFile, iIDUser, bForceUndoCheckout, null);
        }

        public static IDataReader UndoCheckOut(Database db
            , Int32 iIDFile
            , Int32 iIDuser
            , bool bForceUndoCheckout
            , DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlUndoCheckout");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@IDuser", iIDuser);
            SPAddInParameter(db, dbCmd, "@ForceUndoCheckout", bForceUndoCheckout);
            return SQLExecuteReader(db, trans, dbCmd);
        }

        /// <summary>
        /// The short overload passes null for the transaction as the fifth argument, because the
        /// full overload takes the transaction before the review fields rather than last.
        /// </summary>
        public static IDataReader CheckIn(Int32 iIDFile, Int32 iIDUser, byte[] file, Int32 idStatus, string inClauseIDEntityReviewer, string notesReview)
        {
            return CheckIn(_dbOBROTRA, iIDFile, iIDUser, file, null, idStatus, inClauseIDEntityReviewer, notesReview);
        }

        public static IDataReader CheckIn(Database db, Int32 iIDFile, Int32 iIDuser, byte[] file, DbTransaction trans, Int32 idStatus, string inClauseIDEntityReviewer, string notesReview)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlCheckin");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@IDuser", iIDuser);
            SPAddInParameter(db, dbCmd, "@File", file);
            SPAddInParameter(db, dbCmd, "@IDStatus", idStatus);
            // The reviewer list is sent as a single string, passed through unchanged for the
            // procedure to use as an IN-clause list.
            SPAddInParameter(db, dbCmd, "@IDEntityReviewer", inClauseIDEntityReviewer);
            SPAddInParameter(db, dbCmd, "@NotesReview", notesReview);
            return SQLExecuteReader(db, trans, dbCmd);
        }

        public static IDataReader GetCheckOutByIDFile(Int32 iIDFile)
        {
            return GetCheckOutByIDFile(_dbOBROTRA, iIDFile, null);
        }

        public static IDataReader GetCheckOutByIDFile(Database db, Int32 iIDFile, DbTransaction trans)
        {

            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlGetCheckOutByIDFile");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            // Passing the same trans used by CheckOut or CheckIn lets this read see that
            // transaction's uncommitted check-out state.
            return SQLExecuteReader(db, trans, dbCmd);
        }

        public static IDataReader GetBinaryByID(Int32 iIDFile)
        {
            // Passing null as the third argument selects the overload with a DbTransaction
            // parameter, so this runs spFileGetBinaryByID and not spFileBinaryByIDGet.
            return GetBinaryByID(_dbOBROTRA, iIDFile, null);
        }

        public static IDataReader GetBinaryByID(Database db, Int32 iIDFile, DbTransaction trans)
        {

            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetBinaryByID");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            return SQLExecuteReader(db, trans, dbCmd);
        }

        /// <summary>
        /// This overload has no transaction parameter and calls a different procedure name than the
        /// one above. Which overload a call resolves to therefore decides which procedure runs.
        /// </summary>
        public static IDataReader GetBinaryByID(Database db, Int32 iIDFile)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileBinaryByIDGet");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            return SQLExecuteReader(db, dbCmd);
        }

        public static Byte[] GetDigidocBinaryByID(Int32 iIDFileDigidoc)
        {
            return GetDigidocBinaryByID(_dbOBROTRA, iIDFileDigidoc, null);
        }

        public static Byte[] GetDigidocBinaryByID(Database db, Int32 iIDFileDigidoc, DbTransaction trans)
        {
            Byte[] oFile;
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileDigidocGetBinaryByID");

            // The key here is IDFileDigidoc, the id of the Digidoc row, not an IDFile.
            SPAddInParameter(db, dbCmd, "@IDFileDigidoc", iIDFileDigidoc);

            // The scalar is the first column of the first row and must be binary for the cast.
            // When no row comes back, ExecuteScalar returns null and null is returned.
            if (trans != null)
                oFile = (Byte[])db.ExecuteScalar(dbCmd, trans);
            else
                oFile = (Byte[])db.ExecuteScalar(dbCmd);

            return oFile;
        }

        public static IDataReader Delete(Int32 iIDFile, Int32 iIDuser)
        {
            return Delete(_dbOBROTRA, iIDFile, iIDuser, null);
        }

        public static IDataReader Delete(Database db, Int32 iIDFile, Int32 iIDuser, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileDelete");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@IDUser", iIDuser);

            return SQLExecuteReader(db, trans, dbCmd);
        }

        public static Int32 CountCheckOutByUser(Int32 iIDUser)
        {
            return CountCheckOutByUser(_dbOBROTRA, iIDUser);
        }

        public static Int32 CountCheckOutByUser(Database db, Int32 iIDUser)
        {

            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlCountCheckOutByUser");

            SPAddInParameterIntFK(db, dbCmd, "@IDUser", iIDUser);

            // The count is the first scalar returned by the procedure.
            return SQLExecuteScalar(db, dbCmd);
        }

        public static string GetExtensionFile(Int32 iIDFileExtension)
        {
            return GetExtensionFile(_dbOBROTRA, iIDFileExtension);
        }

        public static string GetExtensionFile(Database db, Int32 iIDFileExtension)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetExtensionByID");

            SPAddInParameter(db, dbCmd, "@IDFileExtension", iIDFileExtension);

            // The extension text is the first scalar returned by the procedure.
            return SQLExecuteString(db, dbCmd);
        }

        public static DataSet GetAllFileTag()
        {
            return GetAllFileTag(_dbOBROTRA);
        }

        public static DataSet GetAllFileTag(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileTagGetAll");

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Obtiene el Tag del campo
        /// </summary>
        /// <param name="sField">Nombre del campo</param>
        /// <param name="iIDWClass">Id de la clase</param>
        public static string GetTagByField(string sField, Int32 iIDWClass)
        {
            return GetTagByField(_dbOBROTRA, sField, iIDWClass);
        }

        /// <summary>
        /// Obtiene el Tag del campo
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        /// <param name="sField">Nombre del campo</param>
        public static string GetTagByField(Database db, string sField, Int32 iIDWClass)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileTagGetTagByField");
            SPAddInParameter(db, dbCmd, "@Field", sField);
            SPAddInParameter(db, dbCmd, "@IDWClass", iIDWClass);

            // The tag depends on both the field name and the class id.
            return SQLExecuteString(db, dbCmd);
        }

        /// <summary>
        /// Obtiene todos los nombres de los archivos
        /// </summary>
        public static DataSet GetAllFileName()
        {
            return GetAllFileName(_dbOBROTRA);
        }

        /// <summary>
        /// Obtiene todos los nombres de los archivos
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static DataSet GetAllFileName(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetAllNames");

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Obtiene todos los archivos por su nombre
        /// </summary>
        /// <param name="strName">Nombre del archivo</param>
        public static IDataReader GetFileName(string strName)
        {
            return GetFileName(_dbOBROTRA, strName);
        }

        /// <summary>
        /// Obtiene todos los archivos por su nombre
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        /// <param name="strName">Nombre del archivo</param>
        public static IDataReader GetFileName(Database db, string strName)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetByName");

            SPAddInParameter(db, dbCmd, "@Name", strName);

            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// Actualizar el estado del archivo
        /// </summary>
        /// <param name="iIDFile">Id del archivo.</param>
        /// <param name="iIDFileModelSatatus">ID del Estado.</param>
        /// <param name="sNotes">Notas de actualizacion</param>
        /// <param name="iIDUser">ID del usuario que actualizo</param>
        public static void UpdateFileModelStatus(Int32 iIDFile, Int32 iIDFileModelSatatus, string sNotes, Int32 iIDUser)
        {
            UpdateFileModelStatus(_dbOBROTRA, iIDFile, iIDFileModelSatatus, sNotes, iIDUser, null);
        }

        /// <summary>
        /// Actualizar el estado del archivo
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        /// <param name="iIDFile">Id del archivo.</param>
        /// <param name="iIDFileModelSatatus">ID del Estado.</param>
        /// <param name="sNotes">Notas de actualizacion</param>
        /// <param name="iIDUser">ID del usuario que actualizo</param>
        public static void UpdateFileModelStatus(Database db, Int32 iIDFile, Int32 iIDFileModelSatatus, string sNotes, Int32 iIDUser, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileUpdateStatus");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@IDFileModelStatus", iIDFileModelSatatus);
            SPAddInParameter(db, dbCmd, "@Notes", sNotes);
            SPAddInParameter(db, dbCmd, "IDUser", iIDUser);

            SQLExecuteNonQuery(db, dbCmd, trans);
        }

        /// <summary>
        /// Obtener los últimos archivos usados por el usuario registrado en la aplicación
        /// </summary>
        /// <param name="idFileType">ID tipo de archivo.</param>
        public static DataSet GetRecentFiles(int idFileType, int iIDUser)
        {
            return GetRecentFiles(_dbOBROTRA, idFileType, iIDUser);
        }

        /// <summary>
        /// Obtener los últimos archivos usados por el usuario registrado en la aplicación
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        /// <param name="idFileType">ID tipo de archivo.</param>
        public static DataSet GetRecentFiles(Database db, int idFileType, int iIDUser)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spRecentFileSearch");

            SPAddInParameter(db, dbCmd, "@IDFileType", idFileType);
            SPAddInParameter(db, dbCmd, "@IDUser", iIDUser);

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene los archivos procesados con Digidoc.
        /// </summary>
        public static DataSet GetAllFileDigiDoc(Boolean bToProcess)
        {
            return GetAllFileDigiDoc(_dbOBROTRA, bToProcess);
        }

        /// <summary>
        /// Metodo que obtiene los archivos procesados con Digidoc.
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static DataSet GetAllFileDigiDoc(Database db, Boolean bToProcess)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileDigidocGetAll");

            SPAddInParameter(db, dbCmd, "@ToProcess", bToProcess);

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene los archivos procesados con Digidoc que estan pendientes de cargar.
        /// </summary>
        public static DataSet GetAllFileToImport()
        {
            return GetAllFileToImport(_dbOBROTRA);
        }

        /// <summary>
        /// Metodo que obtiene los archivos procesados con Digidoc que estan pendientes de cargar.
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static DataSet GetAllFileToImport(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileToImportGetAll");

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Métodos que obtiene los archivos de ImageNow que fueron trasladados a otra carpeta
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllFileWithFolderChanged()
        {
            return GetAllFileWithFolderChanged(_dbOBROTRA);
        }

        public static DataSet GetAllFileWithFolderChanged(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileWithFolderChange");

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Metodo que cambia el estatus del archivo procesado con Digidoc.
        /// </summary>
        public static void UpdateFileDigiDoc(Int32 iIDFileDigiDoc, Int32 iIDFile, string sErrorMessage)
        {
            UpdateFileDigiDoc(_dbOBROTRA, iIDFileDigiDoc, iIDFile, sErrorMessage);
        }

        /// <summary>
        /// Metodo que cambia el estatus del archivo procesado con Digidoc.
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static void UpdateFileDigiDoc(Database db, Int32 iIDFileDigiDoc, Int32 iIDFile, string sErrorMessage)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileDigidocUpdate");

            SPAddInParameter(db, dbCmd, "@IDFileDigiDoc", iIDFileDigiDoc);
            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);
            SPAddInParameter(db, dbCmd, "@ErrorMessage", sErrorMessage);

            // This always runs outside any transaction, because neither overload accepts one.
            SQLExecuteNonQuery(db, dbCmd);
        }

        /// <summary>
        /// Metodo que chequea si el ID del file es consistente.
        /// </summary>
        public static bool FileIsConsistency(Int32 iIDFile)
        {
            return FileIsConsistency(_dbOBROTRA, iIDFile);
        }

        /// <summary>
        /// Metodo que chequea si el ID del file es consistente.
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static bool FileIsConsistency(Database db, Int32 iIDFile)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileIsConsistency");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            // The procedure's scalar is read as a boolean.
            return SQLExecuteBoolean(db, dbCmd);
        }

        /// <summary>
        /// Metodo que devuelve un archivo que contenga el parametro pasado. 
        /// </summary>
        public static bool FileNameExists(string sFileName)
        {
            return FileNameExists(_dbOBROTRA, sFileName);
        }

        /// <summary>
        /// Metodo que devuelve un archivo que contenga el parametro pasado. 
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static bool FileNameExists(Database db, string sFileName)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileNameWordExists");

            SPAddInParameter(db, dbCmd, "@FileName", sFileName);

            // The procedure's scalar is read as a boolean that answers whether the name exists.
            return SQLExecuteBoolean(db, dbCmd);
        }

        public static Int32? GenerateClassificationNumber(Int32 idFile)
        {
            return GenerateClassificationNumber(_dbOBROTRA, idFile, null);
        }

        public static Int32? GenerateClassificationNumber(Database db, Int32 idFile, DbTransaction trans)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGenerateClassificationNumber");

            SPAddInParameter(db, dbCmd, "@idFile", idFile);

            // This returns null instead of a number when the procedure yields no value, which is
            // why the return type is nullable.
            return SQLExecuteScalarOrNull(db, dbCmd, trans);
        }

        /// <summary>
        /// Método que obtiene los archivos con la fecha más vieja
        /// </summary>
        /// <param name="bIsModel"></param>
        /// <param name="iIDFileModelSatus"></param>
        /// <returns></returns>
        public static IDataReader GetFileMinDate(bool bIsModel, Int32? iIDFileModelSatus)
        {
            return GetFileMinDate(_dbOBROTRA, bIsModel, iIDFileModelSatus);
        }

        /// <summary>
        /// Método que obtiene los archivos con la fecha más vieja
        /// </summary>
        /// <param name="db"></param>
        /// <param name="bIsModel"></param>
        /// <param name="iIDFileModelSatus"></param>
        /// <returns></returns>
        public static IDataReader GetFileMinDate(Database db, bool bIsModel, Int32? iIDFileModelSatus)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetMinDate");

            SPAddInParameter(db, dbCmd, "@IsModel", bIsModel);
            SPAddInParameter(db, dbCmd, "@IDFileModelStatus", iIDFileModelSatus);

            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// Método que obtiene el archivo según el ID del archivo y/o el URL
        /// </summary>
        /// <param name="idFile"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IDataReader GetFileByID(Int32 idFile, string url)
        {
            return GetFileByID(_dbOBROTRA, idFile, url);
        }

        /// <summary>
        /// Método que obtiene el archivo según el ID del archivo y/o el URL
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idFile"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IDataReader GetFileByID(Database db, Int32 idFile, string url)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetByID");
            SPAddInParameter(db, dbCmd, "@IDFile", idFile);
            // The id and the URL are both sent, so the procedure can match the file on either one.
            SPAddInParameter(db, dbCmd, "@url", url);

            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// Método que obtiene la clasificacion y categoria del archivo de metadata
        /// </summary>
        /// <param name="IDFileClassificationSetup"></param>
        /// <param name="IDFileCategorySetup"></param>
        /// <returns></returns>
        public static IDataReader GetAutoFill(Int32 IDFileClassificationSetup, Int32 IDFileCategorySetup)
        {
            return GetAutoFill(_dbOBROTRA, IDFileClassificationSetup, IDFileCategorySetup);
        }

        /// <summary>
        /// Método que obtiene la clasificacion y categoria del archivo de metadata
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDFileClassificationSetup"></param>
        /// <param name="IDFileCategorySetup"></param>
        /// <returns></returns>
        public static IDataReader GetAutoFill(Database db, Int32 IDFileClassificationSetup, Int32 IDFileCategorySetup)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetAutoFill");
            SPAddInParameter(db, dbCmd, "@IDFileClassificationSetup", IDFileClassificationSetup);
            SPAddInParameter(db, dbCmd, "@IDFileCategorySetup", IDFileCategorySetup);

            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// Método que obtiene el contexto por ID FILE
        /// </summary>
        /// <param name="iIDFile"></param>
        /// <returns></returns>
        public static IDataReader GetContextByIDFile(Int32 iIDFile)
        {
            return GetContextByIDFile(_dbOBROTRA, iIDFile);
        }

        /// <summary>
        /// Método que obtiene el contexto por IDFile
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDFile"></param>
        /// <returns></returns>
        public static IDataReader GetContextByIDFile(Database db, Int32 iIDFile)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spGetContextByIDFile");
            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            return SQLExecuteReader(db, dbCmd);
        }

        /// <summary>
        /// Método que obtiene la etiqueta adicional de carpeta
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLFolderAdditionalLabel()
        {
            return GetKLFolderAdditionalLabel(_dbOBROTRA);
        }

        /// <summary>
        /// Método que obtiene la etiqueta adicional de carpeta
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetKLFolderAdditionalLabel(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spAddinGetKLFolderAdditionalLabel");

            return SQLExecuteDataSet(db, dbCmd);

        }

        /// <summary>
        /// Método que obtiene la etiqueta adicional de expediente
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLCaseAdditionalLabel()
        {
            return GetKLCaseAdditionalLabel(_dbOBROTRA);
        }

        /// <summary>
        /// Método que obtiene la etiqueta adicional de expediente
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static DataSet GetKLCaseAdditionalLabel(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spAddinGetKLCaseAdditionalLabel");

            return SQLExecuteDataSet(db, dbCmd);

        }

        /// <summary>
        /// Metodo que obtiene los Files con URL pero sin el file físico
        /// </summary>
        public static DataSet GetURLFiles()
        {
            #region SQLProc
            // This builds its own SqlDatabase from the "OBROTRA01" connection string instead of
            // using the shared instance. The command is created from that database's connection
            // and run through SQLExecuteDataSet.
            SqlDatabase db = new SqlDatabase(System.Configuration.ConfigurationManager.ConnectionStrings["OBROTRA01"].ConnectionString.ToString());
            DbCommand cmd = db.CreateConnection().CreateCommand();
            // This selects only files that have a non-empty URL and a NULL binary column. An
            // empty-string URL is excluded the same way a NULL one is.
            cmd.CommandText = "select idfile, name, fileUrl from [file] where fileurl is not null and fileurl <> '' and [file] is null";
            cmd.CommandType = System.Data.CommandType.Text;
            return SQLExecuteDataSet(db, cmd);
            #endregion
        }

        /// <summary>
        /// Metodo que guarda el binario de un archivo cuando solo tiene URL
        /// </summary>
        public static void SaveBinary(Int32 iIDFile, byte[] File, Int32 iBinarySize)
        {
            // This opens a direct ADO.NET connection on "OBROTRA01", outside the Enterprise
            // Library helpers, so it cannot join a caller's DbTransaction. The using block
            // disposes the connection even if ExecuteNonQuery throws.
            using (SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["OBROTRA01"].ConnectionString.ToString()))
            {
                conn.Open();
                string strSQL = "update [file] set [File] = @bin_value, BinarySize = @BinarySize where idfile = @IDFile";
                using (SqlCommand command = conn.CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = strSQL;
                    // AddWithValue infers the SQL type from the value: byte[] maps to varbinary
                    // and Int32 maps to int.
                    command.Parameters.AddWithValue("@bin_value", File);
                    command.Parameters.AddWithValue("@BinarySize", iBinarySize);
                    // The size is not checked against File.Length, the same as in
                    // UpdateFileBinaryAndURL.
                    command.Parameters.AddWithValue("@IDFile", iIDFile);
                    // A non-matching IDFile updates zero rows and raises no error.
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }


        public static DataSet GetFilesCourtByIDKLFolder(int IDKLFolder)
        {
            return GetFilesCourtByIDKLFolder(_dbOBROTRA, IDKLFolder);
        }

        public static DataSet GetFilesCourtByIDKLFolder(Database db, int IDKLFolder)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFilesCourtByIDKLFolder");
            // The folder id goes through the IntFK helper.
            SPAddInParameterIntFK(db, dbCmd, "@IDKLFolder", IDKLFolder);

            return SQLExecuteDataSet(db, dbCmd);
        }

        public static int CheckFileNameExists(int? idKLFolder, string name, string extension)
        {
            return CheckFileNameExists(_dbOBROTRA, idKLFolder, name, extension);
        }

        public static int CheckFileNameExists(Database db, int? idKLFolder, string name, string extension)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileCheckFileNameExists");

            SPAddInParameter(db, dbCmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCmd, "@Name", name);
            SPAddInParameter(db, dbCmd, "@Extension", extension);

            // The procedure's first scalar is returned as an int. A null folder id is passed
            // through as given.
            return SQLExecuteScalar(db, dbCmd);
        }

        public static string GetNewFileName(int? idKLFolder, string name, string extension)
        {
            return GetNewFileName(_dbOBROTRA, idKLFolder, name, extension);
        }

        /// <summary>
        /// The procedure produces the new name from the folder, base name and extension, and it is
        /// returned as a string.
        /// </summary>
        public static string GetNewFileName(Database db, int? idKLFolder, string name, string extension)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetNewFileName");

            SPAddInParameter(db, dbCmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCmd, "@Name", name);
            SPAddInParameter(db, dbCmd, "@Extension", extension);

            return SQLExecuteString(db, dbCmd);
        }

        /// <summary>
        /// Obtiene el FileControl por FullPath.
        /// </summary>
        public static int GetFileControlByFullPath(string fullPath, string machineName, bool checkIn)
        {
            return GetFileControlByFullPath(_dbOBROTRA, fullPath, machineName, checkIn);
        }

        /// <summary>
        /// Obtiene el FileControl por FullPath.
        /// </summary>
        public static int GetFileControlByFullPath(Database db, string fullPath, string machineName, bool checkIn)
        {
            // This returns the scalar the procedure selects first, which is the id matched by path
            // and machine. @CheckIn lets the procedure change how it matches.
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileControlGetIDFileByFullPath");
            SPAddInParameter(db, dbCmd, "@FullPath", fullPath);
            SPAddInParameter(db, dbCmd, "@MachineName", machineName);
            SPAddInParameter(db, dbCmd, "@CheckIn", checkIn);

            return SQLExecuteScalar(db, dbCmd);
        }

        /// <summary>
        /// Obtener los archivos pertenecientes al expediente o la carpeta
        /// </summary>
        /// <param name="idKLFolder">ID de la carpeta</param>
        /// <param name="idKLCase">Id del expediente</param>
        /// <param name="dateStart">Fecha de inicio</param>
        /// <param name="dateEnd">Fecha de fin</param>
        /// <returns></returns>
        public static DataSet GetFileByIDKLFolder(int idKLFolder, int idKLCase, DateTime dateStart, DateTime dateEnd, int idFileCompilation)
        {
            return GetFileByIDKLFolder(_dbOBROTRA, idKLFolder, idKLCase, dateStart, dateEnd, idFileCompilation);
        }

        /// <summary>
        /// Obtener los archivos pertenecientes al expediente o la carpeta
        /// </summary>
        /// <param name="idKLFolder">ID de la carpeta</param>
        /// <param name="idKLCase">Id del expediente</param>
        /// <param name="dateStart">Fecha de inicio</param>
        /// <param name="dateEnd">Fecha de fin</param>
        /// <returns></returns>
        public static DataSet GetFileByIDKLFolder(Database db, int idKLFolder, int idKLCase, DateTime dateStart, DateTime dateEnd, int idFileCompilation)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileGetByIDKLFolder");
            // Unlike the dates below, the folder and case ids get no sentinel mapping, so a zero
            // id is sent as zero.
            SPAddInParameter(db, dbCmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCmd, "@IDKLCase", idKLCase);
            // DateTime.MinValue means "no start bound" and is sent as DBNull, so the procedure can
            // tell an open range from a real date. A non-nullable DateTime cannot carry null
            // itself.
            if (dateStart != DateTime.MinValue)
                db.AddInParameter(dbCmd, "@DateStart", DbType.DateTime, dateStart);
            else
                db.AddInParameter(dbCmd, "@DateStart", DbType.DateTime, DBNull.Value);
            // The same MinValue rule applies to the end bound. Each side is handled on its own, so
            // a range may be open on one end only.
            if (dateEnd != DateTime.MinValue)
                db.AddInParameter(dbCmd, "@DateEnd", DbType.DateTime, dateEnd);
            else
                db.AddInParameter(dbCmd, "@DateEnd", DbType.DateTime, DBNull.Value);
            // The compilation id is sent as a plain int with no MinValue-style mapping.
            SPAddInParameter(db, dbCmd, "@IDFileCompilation", idFileCompilation);

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene lo archivos que tengan SPS
        /// </summary>
        public static DataSet GetSPSFileToCheck()
        {
            return GetSPSFileToCheck(_dbOBROTRA);
        }

        /// <summary>
        /// Metodo que obtiene lo archivos que tengan SPS
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static DataSet GetSPSFileToCheck(Database db)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spOBROTRAFileSPSFileSelect");

            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Metodo que actualiza en la tabla OBROTRAFileSPSFile indicando el resultado del SPS en cada chequeo.
        /// </summary>
        public static void UpdateSPSFileChecked(Int32 iIDFile, bool? bFileExists, bool? bCaseOK, bool? bCaseFixed)
        {
            UpdateSPSFileChecked(_dbOBROTRA, iIDFile, bFileExists, bCaseOK, bCaseFixed);
        }

        /// <summary>
        /// Metodo que actualiza en la tabla OBROTRAFileSPSFile indicando el resultado del SPS en cada chequeo.
        /// </summary>
        /// <param name="db">Base de datos a utilizar.</param>
        public static void UpdateSPSFileChecked(Database db, Int32 iIDFile, bool? bFileExists, bool? bCaseOK, bool? bCaseFixed)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spOBROTRAFileSPSFileUpdate");

            SPAddInParameter(db, dbCmd, "@IDFile", iIDFile);

            // When a flag is null, its parameter is not added at all. The procedure then uses its
            // own default for it, which lets a caller update one outcome without touching the
            // others. For example, passing only bCaseFixed = true sends @IDFile and @CaseFixed and
            // nothing else.
            if (bFileExists != null)
                SPAddInParameter(db, dbCmd, "@FileExists", (bool)bFileExists);

            if (bCaseOK != null)
                SPAddInParameter(db, dbCmd, "@CaseOK", (bool)bCaseOK);

            if (bCaseFixed != null)
                SPAddInParameter(db, dbCmd, "@CaseFixed", (bool)bCaseFixed);

            SQLExecuteNonQuery(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene un conteo de los archivos marcados por un Legal Pal
        /// </summary>
        public static int FilesToReviewCheck(Int32 idEntity)
        {
            return FilesToReviewCheck(_dbOBROTRA, idEntity);
        }

        /// <summary>
        /// Metodo que obtiene un conteo de los archivos marcados por un Legal Pal
        /// </summary>
        public static int FilesToReviewCheck(Database db, Int32 idEntity)
        {
            //Query para obtener el total de archivos que estan marcados para su revisiones por los LegalPal
            string sQuery = @"select count(*) from [File] f
inner join
    (
        select
            IDFileReview = max(IDFileReview),
            IDFile 
        from FileReview 
        group by IDFile
    ) as fr1 on fr1.IDFile = f.IDFile 
inner join FileReview fr2 on fr2.IDFileReview = fr1.IDFileReview
left join
(
    select 
        IDFileReview,
        [IDEntity] = max([IDEntity])
    from FileReviewEntity
    group by IDFileReview
) as fre on fre.IDFileReview = fr2.IDFileReview
where f.IDStatus in(99001, 99002) and fre.[IDEntity] = @IDEntity";

            // The query is plain text and the entity id is passed as a typed Int32 parameter
            // rather than spliced into the string.
            DbCommand dbCmd;
            // The count covers files whose IDStatus is one of the two listed values and whose
            // newest review (the highest IDFileReview) has its highest reviewer IDEntity equal to
            // @IDEntity. For example, a newest review assigned to entities 5 and 9 counts for
            // entity 9 only.
            dbCmd = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCmd, "@IDEntity", DbType.Int32, idEntity);

            // count(*) always returns one row, so no match yields 0 and never null.
            return SQLExecuteScalar(db, dbCmd);
        }

        /// <summary>
        /// Retorna la version actual del archivo
        /// </summary>
        /// <param name="idFile">ID del archivo.</param>
        /// <returns></returns>
        public static int FilesToReviewVersionGet(Int32 idFile)
        {
            return FilesToReviewVersionGet(_dbOBROTRA, idFile);
        }

        /// <summary>
        /// Retorna la version actual del archivo
        /// </summary>
        /// <param name="idFile">ID del archivo.</param>
        /// <returns></returns>
        public static int FilesToReviewVersionGet(Database db, Int32 idFile)
        {
            // The subquery takes the highest IDFileReview per file as that file's current review
            // row, so the version comes from the newest review row only. When the file has no
            // review row, the inner joins yield nothing and the method returns 1, the same value a
            // file whose review is at version 1 would give.
            string sQuery = @"select fr2.Version from [File] f
inner join
    (
        select
            IDFileReview = max(IDFileReview),
            IDFile 
        from FileReview 
        group by IDFile
    ) as fr1 on fr1.IDFile = f.IDFile 
inner join FileReview fr2 on fr2.IDFileReview = fr1.IDFileReview
where f.IDFile = @IDFile";

            // Comando a ejecutar
            DbCommand dbCmd;
            dbCmd = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCmd, "@IDFile", DbType.Int32, idFile);

            // Ejecutando
            object ret = db.ExecuteScalar(dbCmd);

            // Validando
            if (ret != null && !string.IsNullOrEmpty(ret.ToString()))
                return Convert.ToInt32(ret);
            else
                return 1;
        }

        /// <summary>
        /// Metodo que obtiene los archivos marcados para su revisión por el Legal Pal según su estatus 
        /// </summary>
        public static DataSet FilesToReviewGet(string inClauseIDStatus, Int32 idEntity)
        {
            return FilesToReviewGet(_dbOBROTRA, inClauseIDStatus, idEntity);
        }

        /// <summary>
        /// Metodo que obtiene los archivos marcados para su revisión por el Legal Pal según su estatus 
        /// </summary>
        public static DataSet FilesToReviewGet(Database db, string inClauseIDStatus, Int32 idEntity)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFilesToReviewGet");

            // The status list is sent as one string for the procedure to expand, so its format
            // must match what the procedure expects.
            SPAddInParameter(db, dbCmd, "@inClauseIDStatus", inClauseIDStatus);
            SPAddInParameter(db, dbCmd, "@IDEntity", idEntity);
            return SQLExecuteDataSet(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene cambia el estatus de un archivo en revision por el Legal Pal
        /// </summary>
        public static bool FileReviewChangeStatus(Int32 idFile, Int32 idStatus, string notesReview, Int32 idUser)
        {
            return FileReviewChangeStatus(_dbOBROTRA, idFile, idStatus, notesReview, idUser);
        }

        /// <summary>
        /// Metodo que obtiene cambia el estatus de un archivo en revision por el Legal Pal
        /// </summary>
        public static bool FileReviewChangeStatus(Database db, Int32 idFile, Int32 idStatus, string notesReview, Int32 idUser)
        {
            DbCommand dbCmd;
            dbCmd = db.GetStoredProcCommand("spFileReviewChangeStatus");

            SPAddInParameter(db, dbCmd, "@IDFile", idFile);
            SPAddInParameter(db, dbCmd, "@IDStatus", idStatus);
            SPAddInParameter(db, dbCmd, "@NotesReview", notesReview);
            SPAddInParameter(db, dbCmd, "@IDUser", idUser);
            // The procedure's scalar is read as a boolean result of the status change.
            return SQLExecuteBoolean(db, dbCmd);
        }

        /// <summary>
        /// Metodo que obtiene el estatus actual del archivo
        /// </summary>
        public static int FilesToReviewGetStatus(int idFile)
        {
            return FilesToReviewGetStatus(_dbOBROTRA, idFile);
        }

        /// <summary>
        /// Metodo que obtiene el estatus actual del archivo
        /// </summary>
        public static int FilesToReviewGetStatus(Database db, int idFile)
        {
            // This reads the status straight from the File row. A missing file or a NULL status
            // returns 0, unlike the review helpers nearby, which fall back to 1.
            string sQuery = "select IDStatus from [File] where [IDFile] = @IDFile";

            // Comando a ejecutar
            DbCommand dbCmd;
            dbCmd = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCmd, "@IDFile", DbType.Int32, idFile);

            // Ejecutando
            object ret = db.ExecuteScalar(dbCmd);

            // Validando
            if (ret != null && !string.IsNullOrEmpty(ret.ToString()))
                return Convert.ToInt32(ret);
            else
                return 0;
        }

        /// <summary>
        /// Metodo que obtiene el IdEntity del revisor actual a un archivo.
        /// </summary>
        public static int FileGetReviewer(int idFile)
        {
            return FileGetReviewer(_dbOBROTRA, idFile);
        }

        /// <summary>
        /// Metodo que obtiene el IdEntity del revisor actual a un archivo.
        /// </summary>
        public static int FileGetReviewer(Database db, int idFile)
        {
            // This uses the same latest-review rule as the methods around it, but the join to
            // FileReviewEntity is not aggregated, so a review with several entities returns
            // several rows. ExecuteScalar keeps the first column of the first row, and SQL Server
            // fixes no order for it without an ORDER BY. When the file has no review or no entity,
            // the method returns 1.
            string sQuery = @"select fre.[IDEntity] from [File] f
inner join 
    (
        select 
            IDFileReview = max(IDFileReview),
            IDFile 
        from FileReview 
        group by IDFile
    ) as fr1 on fr1.IDFile = f.IDFile
inner join FileReview fr2 on fr2.IDFileReview = fr1.IDFileReview
inner join FileReviewEntity fre on fre.IDFileReview = fr2.IDFileReview
where f.IDFile = @IDFile";

            // Comando a ejecutar
            DbCommand dbCmd;
            dbCmd = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCmd, "@IDFile", DbType.Int32, idFile);

            // Ejecutando
            object ret = db.ExecuteScalar(dbCmd);

            // Validando
            if (ret != null && !string.IsNullOrEmpty(ret.ToString()))
                return Convert.ToInt32(ret);
            else
                return 1;
        }

        /// <summary>
        /// Metodo que obtiene el IdEntity del creador del archivo.
        /// </summary>
        public static int FileGetCreator(int idFile)
        {
            return FileGetCreator(_dbOBROTRA, idFile);
        }

        /// <summary>
        /// Metodo que obtiene el IdEntity del creador del archivo.
        /// </summary>
        public static int FileGetCreator(Database db, int idFile)
        {
            // The creator here is the user who created the latest review row (fr2.CreatedByUser),
            // mapped to that user's IDEntity. It is not read from the file's own CreatedByUser.
            // When no review row exists, the method returns 1.
            string sQuery = @"select u.[IDEntity] from [File] f
inner join 
    (
        select 
            IDFileReview = max(IDFileReview),
            IDFile 
        from FileReview 
        group by IDFile
    ) as fr1 on fr1.IDFile = f.IDFile
inner join FileReview fr2 on fr2.IDFileReview = fr1.IDFileReview
inner join [User] u on u.IDUser = fr2.CreatedByUser
where f.IDFile = @IDFile";

            // Comando a ejecutar
            DbCommand dbCmd;
            dbCmd = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCmd, "@IDFile", DbType.Int32, idFile);

            // Ejecutando
            object ret = db.ExecuteScalar(dbCmd);

            // Validando
            if (ret != null && !string.IsNullOrEmpty(ret.ToString()))
                return Convert.ToInt32(ret);
            else
                return 1;
        }
    }
}
