/*
 * Writes a file's metadata rows and deletes metadata named by a prepared IN clause, working with
 * the transaction held by ConnectionManager. The Insert overloads lead into the Database-taking
 * one, which starts, commits or rolls back a transaction only when it is not taking part in a
 * caller's. DeleteInClause likewise picks an explicit transaction, the ambient one, or none.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.DataAccess;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.File;
using OBROTRA.DataAccess.File;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.File
{
    public class FileMetadataBusinessRules
    {

        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        #region Insert
        public static bool Insert(objFile oFile)
        {
            return Insert(oFile, false);
        }

        public static bool Insert(objFile oFile, bool bInCrossTransaction)
        {
            DbTransaction currentTrans = ConnectionManager.GetInstance().Transaction;
            // An open ambient transaction counts as a cross transaction, so this call joins it and
            // leaves commit or rollback to whoever opened it.
            return Insert(_dbOBROTRA, oFile, bInCrossTransaction || currentTrans != null, currentTrans);
        }

        public static bool Insert(Database db, objFile oFile, bool bInCrossTransaction, DbTransaction dbTrans)
        {
            bool bResult;
            try
            {
                // Start the transaction if not in other transaction
                if (!bInCrossTransaction && dbTrans == null)
                {
                    // This is the only branch where the method opens the transaction itself, so it
                    // also commits it or rolls it back.
                    dbTrans = ConnectionManager.GetInstance().BeginTransaction(db);
                }

                // With an empty MetaData list nothing is inserted, and the method still commits
                // and returns true.
                foreach (objFileMetaData paramValue in oFile.MetaData)
                {
                    // Each item is stamped with the parent file's id, and the key returned by the
                    // data layer is written back into it, so oFile.MetaData carries the new ids
                    // afterwards.
                    paramValue.IDFile = oFile.IDFile;
                    paramValue.IDFileMetaData = FileMetadataDataAccess.Insert(db, paramValue, dbTrans);
                }

                if (!bInCrossTransaction)
                {
                    ConnectionManager.GetInstance().CommitTransaction();
                }

                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
                if (!bInCrossTransaction)
                {
                    ConnectionManager.GetInstance().RollBackTransaction();
                }

                // The exception is rethrown after the rollback, so a failure reaches the caller as
                // an exception rather than as a false return.
                throw;
            }
            return bResult;
        }
        #endregion

        #region Delete
        public static void DeleteInClause(string sMetaDataRemovedInClause)
        {
            DeleteInClause(_dbOBROTRA, sMetaDataRemovedInClause, null);
        }

        public static void DeleteInClause(Database db, string sMetaDataRemovedInClause, DbTransaction trans)
        {
            // An empty clause deletes nothing. A null clause throws here, because Equals is called
            // on it.
            if (sMetaDataRemovedInClause.Equals(string.Empty))
                return;

            // Transaction order: the one passed in, then ConnectionManager's ambient one,
            // otherwise the data layer's overload that takes no transaction.
            if (trans != null)
                FileMetadataDataAccess.DeleteInClause(db, sMetaDataRemovedInClause, trans);
            else if (ConnectionManager.GetInstance().Transaction != null)
                FileMetadataDataAccess.DeleteInClause(db, sMetaDataRemovedInClause, ConnectionManager.GetInstance().Transaction);
            else
                FileMetadataDataAccess.DeleteInClause(sMetaDataRemovedInClause);
        }
        #endregion

        #region Select
        public static DataSet GetAllByIDFile(int iIDFile)
        {
            return FileMetadataDataAccess.GetAllByIDFile(iIDFile);
        }
        #endregion
    }
}
