/*
 * Reads file categories in two ways: the whole list through the spFileCategoryGetAll stored
 * procedure, or one category name by its id through an inline query. Each public call without a
 * Database gets the connection anew through the _dbOBROTRA property and forwards to an overload
 * that takes a Database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.File
{
    public class FileCategoryDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Atribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }
        public static DataSet GetAll(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spFileCategoryGetAll");
            return SQLExecuteDataSet(db, cmd);
        }

        public static string GetCategoryByID(int idFileCategory)
        {
            return GetCategoryByID(_dbOBROTRA, idFileCategory);
        }
        private static string GetCategoryByID(Database db ,int idFileCategory)
        {
            // The id is sent as a typed Int32 parameter instead of being concatenated into the SQL
            // text. The single FileCategory column comes back as a string through
            // SQLExecuteString.
            DbCommand cmd = db.GetSqlStringCommand("Select FileCategory from dbo.FileCategory where IDFileCategory = @IDFileCategory");
            db.AddInParameter(cmd, "@IDFileCategory", DbType.Int32, idFileCategory);
            return SQLExecuteString(db, cmd);
        }

    }
}
