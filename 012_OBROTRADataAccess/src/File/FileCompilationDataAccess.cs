using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.File;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.File
{
    public class FileCompilationDataAccess : BaseDataAccess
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
        /// Inserts FileCompilation in database.
        /// </summary>
        /// <param name="fileCompilation">Specifies FileCompilation object.</param>
        public static void Insert(objFileCompilation fileCompilation)
        {
            Insert(_dbOBROTRA, fileCompilation);
        }
        /// <summary>
        /// Inserts FileCompilation in database.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="fileCompilation">Specifies FileCompilation object.</param>
        public static void Insert(Database db, objFileCompilation fileCompilation)
        {
            // A single call stores the compilation header. InClauseIDFile carries the file id list
            // as one string for the procedure to expand.
            DbCommand cmd = db.GetStoredProcCommand("spFileCompilationInsert");

            // The id is sent as is, even though this is an insert. The procedure decides whether
            // it is used.
            SPAddInParameter(db, cmd, "@IDFileCompilation", fileCompilation.IDFileCompilation);
            SPAddInParameter(db, cmd, "@Name", fileCompilation.Name);
            SPAddInParameter(db, cmd, "@DateStart", fileCompilation.DateStart);
            SPAddInParameter(db, cmd, "@DateEnd", fileCompilation.DateEnd);
            SPAddInParameter(db, cmd, "@NumberFiles", fileCompilation.NumberFiles);
            SPAddInParameter(db, cmd, "@CreatedByUser", fileCompilation.CreatedByUser);
            SPAddInParameter(db, cmd, "@InClauseIDFile", fileCompilation.InClauseIDFile);
            
            SQLExecuteNonQuery(db, cmd);
        }
        #endregion

        #region Get

        /// <summary>
        /// Gets the file compilations by folder and case.
        /// </summary>
        /// <param name="idKLFolder">Specifies the IDKLFolder.</param>
        /// <param name="idKLCase">Specifies the IDKLCase.</param>
        /// <returns>Da type DataSet.</returns>
        public static DataSet GetFilesCompilation(int idKLFolder, int idKLCase)
        {
            return GetFilesCompilation(_dbOBROTRA, idKLFolder, idKLCase);
        }
        /// <summary>
        /// Gets the file compilations by folder and case.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="idKLFolder">Specifies the IDKLFolder.</param>
        /// <param name="idKLCase">Specifies the IDKLCase.</param>
        /// <returns>Da type DataSet.</returns>
        public static DataSet GetFilesCompilation(Database db, int idKLFolder, int idKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileGetCompilation");

            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", idKLCase);
            
            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Checks the file compilations of a folder in the specified period.
        /// </summary>
        /// <param name="idKLFolder">Specifies the IDKLFolder.</param>
        /// <param name="dateStart">Specifies the start date of compilation.</param>
        /// <param name="dateEnd">Specifies the end date of compilation.</param>
        /// <returns>Da type DataSet.</returns>
        public static DataSet CheckFileCompilation(int idKLFolder, DateTime dateStart, DateTime dateEnd)
        {
            return CheckFileCompilation(_dbOBROTRA, idKLFolder, dateStart, dateEnd);
        }
        /// <summary>
        /// Checks the file compilations of a folder in the specified period.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="idKLFolder">Specifies the IDKLFolder.</param>
        /// <param name="dateStart">Specifies the start date of compilation.</param>
        /// <param name="dateEnd">Specifies the end date of compilation.</param>
        /// <returns>Da type DataSet.</returns>
        public static DataSet CheckFileCompilation(Database db, int idKLFolder, DateTime dateStart, DateTime dateEnd)
        {
            // The period bounds are passed as is. Whether they are inclusive is decided by the
            // procedure.
            DbCommand cmd = db.GetStoredProcCommand("spFileCheckCompilation");

            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, cmd, "@DateStart", dateStart);
            SPAddInParameter(db, cmd, "@DateEnd", dateEnd);

            return SQLExecuteDataSet(db, cmd);
        }
        /// <summary>
        /// Gets the last file compilation.
        /// </summary>
        /// <param name="idKLFolder">Specifies the IDKLFolder.</param>
        /// <returns>Da type DataSet.</returns>
        public static DataSet GetFileLastCompilation(int idKLFolder)
        {
            return GetFileLastCompilation(_dbOBROTRA, idKLFolder);
        }
        /// <summary>
        /// Gets the last file compilation.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="idKLFolder">Specifies the IDKLFolder.</param>
        /// <returns>Da type DataSet.</returns>
        public static DataSet GetFileLastCompilation(Database db, int idKLFolder)
        {
            // What "last" means is decided by the procedure. The caller gets a DataSet, which may
            // have no rows.
            DbCommand cmd = db.GetStoredProcCommand("spFileGetLastCompilation");

            SPAddInParameter(db, cmd, "@IDKLFolder", idKLFolder);

            return SQLExecuteDataSet(db, cmd);
        }

        /// <summary>
        /// Gets the number of files in compilation.
        /// </summary>
        /// <param name="idFileCompilation">Specifies the IDFileCompilation.</param>
        /// <returns>Da type int.</returns>
        public static int GetNumberFiles(int idFileCompilation)
        {
            return GetNumberFiles(_dbOBROTRA, idFileCompilation);
        }
        /// <summary>
        /// Gets the number of files in compilation.
        /// </summary>
        /// <param name="db">Specifies connection database.</param>
        /// <param name="idFileCompilation">Specifies the IDFileCompilation.</param>
        /// <returns>Da type int.</returns>
        public static int GetNumberFiles(Database db, int idFileCompilation)
        {
            // Reads the stored count, not a live count of linked files.
            string sql = "select NumberFiles from FileCompilation where IDFileCompilation = @IDFileCompilation";

            DbCommand cmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(cmd, "@IDFileCompilation", DbType.Int32, idFileCompilation);
            var result = db.ExecuteScalar(cmd);

            // A missing row gives null, and a NULL column gives DBNull, whose ToString is empty.
            // Both return 0, so 0 cannot be told apart from "not found".
            if (result != null && !String.IsNullOrEmpty(result.ToString()))
            {
                // Convert handles whatever numeric type the column comes back as. For example, a
                // stored 12 returns 12.
                return Convert.ToInt32(result);
            }
            else
            {
                return 0;
            }
        }
        #endregion
    }
}
