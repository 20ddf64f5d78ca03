/*
 * Reads the structure of modules and forms, switches modules on or off, and checks whether an
 * object is shown by company. It does all this through stored procedures on the shared connection
 * from DBKSIInstance. Each public method has an overload taking an explicit Database, and the
 * overload without one passes the static handle to it. The two Load methods return open readers
 * that the caller owns and must close.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Module
{
    public class ModuleDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Set once, on first use of the class, and shared by all the overloads that take no
        /// Database.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static IDataReader LoadModulesStructure()
        {
            return LoadModulesStructure(_dbOBROTRA);
        }
        /// <summary>
        /// Runs spModuleGetAll with no parameters and returns its reader without reading it.
        /// </summary>
        public static IDataReader LoadModulesStructure(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spModuleGetAll");
            return db.ExecuteReader(dbCommand);
        }

        public static IDataReader LoadFormsStructure()
        {
            return LoadFormsStructure(_dbOBROTRA);
        }
        public static IDataReader LoadFormsStructure(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spModuleGetAllForms");
            return db.ExecuteReader(dbCommand);
        }

        public static void UpdateModule(string sModuleKey, bool bActive)
        {
            UpdateModule(_dbOBROTRA, sModuleKey, bActive);
        }

        /// <summary>
        /// Sends the module key and the flag to spModuleUpdate, so the procedure decides which rows
        /// change.
        /// </summary>
        public static void UpdateModule(Database db, string sModuleKey, bool bActive)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spModuleUpdate");
            SPAddInParameter(db, dbCommand, "@ModuleKey", sModuleKey);
            SPAddInParameter(db, dbCommand, "@Active", bActive);
            // Runs through ExecuteNonQuery, so no reader is left open.
            db.ExecuteNonQuery(dbCommand);
        }

        public static bool ShowByCompany(int idObject)
        {
            return ShowByCompany(_dbOBROTRA, idObject);
        }
        public static bool ShowByCompany(Database db, int idObject)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spModuleShowByCompanyGet");
            SPAddInParameter(db, dbCommand, "@IDObject", idObject);
            // The single value from spModuleShowByCompanyGet is turned into a bool by
            // Converter.ToBool.
            return Converter.ToBool(db.ExecuteScalar(dbCommand));
        }
    }
}
