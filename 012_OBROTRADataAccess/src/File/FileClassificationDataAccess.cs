using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.File
{
	public class FileClassificationDataAccess : BaseDataAccess
	{

		#region Private Static Properties

		/// <summary>
		/// Returns 
		///     the Database Data Block Instance to connect to the OBROTRA DataBase
		/// </summary>
		private static Database _dbOBROTRA
		{
			// Looked up on each access, so no Database instance is held between calls.
			get { return ConnectionManager.GetInstance().DBKSIInstance(); }
		}

		#endregion

		#region InterFace Methods

		/// <summary>
		/// Overloaded method which Accepts no parameter
		/// Intended to be called form the Business layer
		/// </summary>
		/// <param> NONE</param>
		/// <returns>Dataset</returns>
		public static DataSet GetAll()
		{
			return GetAll(_dbOBROTRA);
		}

		/// <summary>
		/// Returns 
		///     Dataset from the spFileClassificationGetAll stored procedure 
		/// Input 
		///     Database object
		/// </summary>
		public static DataSet GetAll(Database db)
		{
			DbCommand cmd = db.GetStoredProcCommand("spFileClassificationGetAll");
			return BaseDataAccess.SQLExecuteDataSet(db, cmd);
		}

        /// <summary>
        /// Overloaded method which Accepts the classification ID
        /// Intended to be called form the Business layer
        /// </summary>
        /// <param name="idFileClassification">ID of the file classification</param>
        /// <returns>Classification name</returns>
        public static string GetClassificationByID(int idFileClassification)
        {
            // The database overload is private, so every caller goes through the default database.
            return GetClassificationByID(_dbOBROTRA, idFileClassification);
        }

        /// <summary>
        /// Returns 
        ///     the classification name read from the FileClassification table 
        /// Input 
        ///     Database object, classification ID
        /// </summary>
        private static string GetClassificationByID(Database db, int idFileClassification)
        {
            // A parameterized query rather than a stored procedure; the ID travels as an Int32
            // parameter and is never concatenated into the SQL text.
            DbCommand cmd = db.GetSqlStringCommand("Select FileClassification from dbo.FileClassification where IDFileClassification = @IDFileClassification");
            db.AddInParameter(cmd, "@IDFileClassification", DbType.Int32, idFileClassification);
            // Returns a single string, so only the first column of the first matching row is read.
            return BaseDataAccess.SQLExecuteString(db, cmd);
        }
		

		#endregion


	}
}
