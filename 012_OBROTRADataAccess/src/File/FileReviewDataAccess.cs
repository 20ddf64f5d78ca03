using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.File;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.File
{
    /// <summary>
    /// Writes review records and their entity links. Each write can run inside a caller's
    /// transaction.
    /// </summary>
    public class FileReviewDataAccess : BaseDataAccess
    {
        #region Database
        /// <summary>
        /// Atribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                // Resolved on every access, not cached.
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts FileReview in database.
        /// </summary>
        /// <param name="oFileReview">Specifies FileReview object.</param>
        public static int Insert(objFileReview oFileReview)
        {
            // The null transaction makes the insert run on its own, outside any caller
            // transaction.
            return Insert(_dbOBROTRA, oFileReview, null);
        }
        /// <summary>
        /// Inserts FileReview in database.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="oFileReview">Specifies FileReview object.</param>
        public static int Insert(Database db, objFileReview oFileReview, DbTransaction trans)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileReviewInsert");

            SPAddInParameter(db, cmd, "@IDFile", oFileReview.IDFile);
            // The user goes through the foreign-key helper, so how an empty value is handled is up
            // to that helper.
            SPAddInParameterIntFK(db, cmd, "@IDUser", oFileReview.CreatedByUser);
            
            // Returns the procedure's scalar, which callers use as the new review id, for example
            // to pass to InsertEntity.
            return SQLExecuteScalar(db, trans, cmd);
        }
        /// <summary>
        /// Inserts FileReviewEntity in database.
        /// </summary>
        /// <param name="oFileReviewEntity">Specifies FileReview object.</param>
        public static int InsertEntity(objFileReviewEntity oFileReviewEntity)
        {
            // Runs outside any transaction. To group it with the review insert, use the overload
            // and pass the same transaction.
            return InsertEntity(_dbOBROTRA, oFileReviewEntity, null);
        }
        /// <summary>
        /// Inserts FileReviewEntity in database.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="oFileReviewEntity">Specifies FileReview object.</param>
        public static int InsertEntity(Database db, objFileReviewEntity oFileReviewEntity, DbTransaction trans)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileReviewEntityInsert");

            // This needs the id that Insert returned. Call Insert first.
            SPAddInParameter(db, cmd, "@IDFileReview", oFileReviewEntity.IDFileReview);
            SPAddInParameterIntFK(db, cmd, "@IDEntity", oFileReviewEntity.IDEntity);
            SPAddInParameterIntFK(db, cmd, "@IDUser", oFileReviewEntity.CreatedByUser);

            return SQLExecuteScalar(db, trans, cmd);
        }
        #endregion
    }
}
