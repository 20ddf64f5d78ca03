/*
 * Stores, deletes and lists file metadata rows through stored procedures, and separately lists
 * metadata search results. Each operation has an overload that uses the default database and one
 * taking a Database, plus a transaction for writes, so callers can group several steps in one
 * transaction. All execution goes through the shared BaseDataAccess helpers.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.File;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.File
{
    public class FileMetadataDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Evaluated on each access, so every call asks the connection manager for the database
        /// again.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        public static int Insert(objFileMetaData oFileMetadata)
        {
            return Insert(_dbOBROTRA, oFileMetadata, null);
        }

        public static int Insert(Database db, objFileMetaData oFileMetadata, DbTransaction trans) 
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileMetaDataInsert");
            BaseDataAccess.SPAddInParameterIntFK(db, cmd, "@IDFile", oFileMetadata.IDFile);
            BaseDataAccess.SPAddInParameterIntFK(db, cmd, "@IDRegister", oFileMetadata.IDRegister);
            BaseDataAccess.SPAddInParameterIntFK(db, cmd, "@IDWClass", oFileMetadata.IDWClass);
            // The procedure's scalar is the result; here the transaction precedes the command, the
            // reverse of SQLExecuteNonQuery's order below.
            return BaseDataAccess.SQLExecuteScalar(db, trans, cmd);
        }

        public static void DeleteInClause(string sMetaDataRemovedInClause)
        {
            DeleteInClause(_dbOBROTRA, sMetaDataRemovedInClause, null);
        }

        public static void DeleteInClause(Database db, string sMetaDataRemovedInClause, DbTransaction trans)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileMetaDataDeleteInClause");
            // The in-clause text is passed as one string parameter, unparsed by this method.
            BaseDataAccess.SPAddInParameter(db, cmd, "@IDFileMetaDataInClause", sMetaDataRemovedInClause);
            BaseDataAccess.SQLExecuteNonQuery(db, cmd, trans);
        }

        public static DataSet GetAllByIDFile(int iIDFile)
        {
            return GetAllByIDFile(_dbOBROTRA, iIDFile);
        }

        public static DataSet GetAllByIDFile(Database db, int iIDFile)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileMetadataGetAllByIDFile");
            BaseDataAccess.SPAddInParameterIntFK(db, cmd, "@IDFile", iIDFile);
            return BaseDataAccess.SQLExecuteDataSet(db, cmd);
        }

    }

    public class FileMetaDataSearchDataAccess
    {
        /// <summary>
        /// Unlike the property above, this field is resolved once when the class is first used and
        /// then reused.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }

         public static DataSet GetAll(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileMetaDataSearchGetAll");
            return BaseDataAccess.SQLExecuteDataSet(db, cmd);
        }

    }
}
