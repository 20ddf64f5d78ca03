/*
 * Records that a file belongs to a compilation by running spFileCompilationFileInsert with the
 * parent file id, the member file id and the creating user. The single-argument Insert uses the
 * default connection, while the Database overload lets a caller choose another one. Neither
 * overload returns a value.
 */
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.File;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.File
{
    public class FileCompilationFileDataAccess : BaseDataAccess
    {
        #region Database
        /// <summary>
        /// Atribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA
        {
            // This getter runs on every access, so each Insert call asks ConnectionManager for the
            // connection again instead of caching it.
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts FileCompilationFile in database.
        /// </summary>
        /// <param name="fileCompilationFile">Specifies FileCompilationFile object.</param>
        public static void Insert(objFileCompilationFile fileCompilationFile)
        {
            Insert(_dbOBROTRA, fileCompilationFile);
        }
        /// <summary>
        /// Inserts FileCompilationFile in database.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="fileCompilationFile">Specifies FileCompilationFile object.</param>
        public static void Insert(Database db, objFileCompilationFile fileCompilationFile)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileCompilationFileInsert");

            // All three values go to the stored procedure as input parameters through the
            // base-class helper, taken straight from the object with no checks here.
            SPAddInParameter(db, cmd, "@IDFileParent", fileCompilationFile.IDFileParent);
            SPAddInParameter(db, cmd, "@IDFile", fileCompilationFile.IDFile);
            SPAddInParameter(db, cmd, "@CreatedByUser", fileCompilationFile.CreatedByUser);
            
            SQLExecuteNonQuery(db, cmd);
        }
        #endregion
    }
}
