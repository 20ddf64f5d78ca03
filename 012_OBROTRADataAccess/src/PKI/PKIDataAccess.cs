/*
 * Runs the performance-indicator stored procedures and returns their results as data sets,
 * readers, decimals or a date string. Each operation comes in a pair: the short form passes the
 * shared static handle to the overload that takes a Database, and that overload builds the
 * command, binds inputs through the base class helpers and runs it. Most indicator queries take
 * the procedure name from the caller, bind a fixed set of named inputs and apply the connection
 * manager's command timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.PKI
{
    /// <summary>
    /// Performance indicator access; every public call has an overload taking the database, and
    /// without it the OBROTRA instance is used.
    /// </summary>
    public class PKIDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Evaluated once when the type is initialized; every overload without a Database argument
        /// reuses this same handle.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet LoadRates()
        {
            return LoadRates(_dbOBROTRA);
        }

        public static DataSet LoadRates(Database db)
        {
            // Binds no inputs and keeps the command's default timeout, unlike the indicator
            // queries below, which use the configured timeout.
            DbCommand cmd = db.GetStoredProcCommand("spPKIGetDisponivel");
            return db.ExecuteDataSet(cmd);
        }

        public static DataSet GetIndicatorBySQL(string SQL, int IDCustomer,int year)
        {
            return GetIndicatorBySQL(_dbOBROTRA,SQL,IDCustomer,year);
        }

        public static DataSet GetIndicatorBySQL(Database db, string SQL, int IDCustomer, int year)
        {
            // SQL is the name of a stored procedure, not query text, because GetStoredProcCommand
            // builds a stored-procedure command from it. The named procedure must accept the
            // customer and year inputs bound below.
            DbCommand cmd = db.GetStoredProcCommand(SQL);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            SPAddInParameter(db, cmd, "IDEntityCustomer", IDCustomer);
            SPAddInParameter(db, cmd, "Ano", year);
            return db.ExecuteDataSet(cmd);

        }

        public static DataSet GetIndicatorBySQL(string SQL)
        {
            return GetIndicatorBySQL(_dbOBROTRA, SQL);
        }

        public static DataSet GetIndicatorBySQL(Database db, string SQL)
        {
            // Binds no inputs, so this overload suits only procedures whose parameters are all
            // optional or absent.
            DbCommand cmd = db.GetStoredProcCommand(SQL);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;            
            return db.ExecuteDataSet(cmd);

        }

        public static DataSet GetIndicatorBySQLByIDCustomer(string SQL, int IDCustomer)
        {
            return GetIndicatorBySQLByIDCustomer(_dbOBROTRA, SQL, IDCustomer);
        }

        public static DataSet GetIndicatorBySQLByIDCustomer(Database db, string SQL, int IDCustomer)
        {
            DbCommand cmd = db.GetStoredProcCommand(SQL);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            SPAddInParameter(db, cmd, "IDEntityCustomer", IDCustomer);
            return db.ExecuteDataSet(cmd);
        }

        public static DataSet GetIndicatorBySQLByYear(string SQL, int year)
        {
            return GetIndicatorBySQLByYear(_dbOBROTRA, SQL,  year);
        }

        public static DataSet GetIndicatorBySQLByYear(Database db, string SQL, int year)
        {
            DbCommand cmd = db.GetStoredProcCommand(SQL);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            SPAddInParameter(db, cmd, "Ano", year);
            return db.ExecuteDataSet(cmd);

        }

        public static void ResetYear(int year)
        {
            ResetYear(_dbOBROTRA, year);
        }

        public static void ResetYear(Database db, int year)
        {
            // Runs through ExecuteNonQuery, so nothing is returned and any effect of the reset
            // stays on the database side.
            DbCommand cmd = db.GetStoredProcCommand("spPKIResetAno");
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            SPAddInParameter(db, cmd, "Ano", year);
            db.ExecuteNonQuery(cmd);
        }
        
        public static DataSet GetIndicatorBySQLByTeamYear(string SQL, int IDEntityLawyer, int year)
        {
            return GetIndicatorBySQLByTeamYear(_dbOBROTRA, SQL, IDEntityLawyer, year);
        }

        public static DataSet GetIndicatorBySQLByTeamYear(Database db, string SQL, int IDEntityLawyer, int year)
        {
            DbCommand cmd = db.GetStoredProcCommand(SQL);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;
            SPAddInParameter(db, cmd, "IDEntityLawyer", IDEntityLawyer);
            SPAddInParameter(db, cmd, "Ano", year);
            return db.ExecuteDataSet(cmd);

        }

        public static DataSet GetIndicatorBySQLByYear(string SQL, int Year, int Month, int IDLawyer, int IDCustomer, int IDKLFolder, string cultureKey)
        {
            return GetIndicatorBySQLByYear(_dbOBROTRA, SQL, Year, Month, IDLawyer, IDCustomer, IDKLFolder, cultureKey);
        }

        public static DataSet GetIndicatorBySQLByYear(Database db, string SQL, int Year, int Month, int IDLawyer, int IDCustomer, int IDKLFolder, string cultureKey)
        {
            // Builds a variant of the year query that binds customer, lawyer, folder, year and
            // month on every call, whatever the procedure is.
            DbCommand cmd = db.GetStoredProcCommand(SQL);
            cmd.CommandTimeout = ConnectionManager.GetInstance().CommandTimeOut;

            List<string> SpParameters = new List<string>();
            // The procedure's declared parameters are read before binding, so that the optional
            // culture input can be added only where it exists.
            SpParameters = GetSPParameters(db, SQL);

            SPAddInParameter(db, cmd, "IDEntityCustomer", IDCustomer);
            SPAddInParameter(db, cmd, "IDEntityLawyer", IDLawyer);
            SPAddInParameter(db, cmd, "IDKLFolder", IDKLFolder);
            SPAddInParameter(db, cmd, "Ano", Year);
            SPAddInParameter(db, cmd, "Mes", Month);

            // This is an exact, case-sensitive match against "@CultureKey", so GetSPParameters
            // must report names in that form. For example, a list holding "@IDEntityCustomer",
            // "@Ano" and "@CultureKey" gets the culture bound, and a list without the last entry
            // runs without it.
            if (SpParameters.Contains("@CultureKey"))
            {
                SPAddInParameter(db, cmd, "CultureKey", cultureKey);
            }

            return db.ExecuteDataSet(cmd);

        }

        public static IDataReader LoadItems(int Year)
        {
            return LoadItems(_dbOBROTRA, Year);
        }

        public static IDataReader LoadItems(Database db, int Year)
        {
            DbCommand cmd = db.GetStoredProcCommand("spPKIItemGetAll");
            SPAddInParameter(db, cmd, "Year", Year);
            // Returns an open reader. The caller owns it and must close or dispose it to release
            // the underlying connection.
            return db.ExecuteReader(cmd);
        }

        public static void SaveItem(int IDPKIItemValue, decimal Value)
        {
            SaveItem(_dbOBROTRA, IDPKIItemValue, Value);
        }

        public static void SaveItem(Database db, int IDPKIItemValue, decimal Value)
        {

            // Writes one item value, selected by its IDPKIItemValue key, with no result returned.
            DbCommand cmd = db.GetStoredProcCommand("spPKIItemUpdate");
            SPAddInParameter(db, cmd, "IDPKIItemValue", IDPKIItemValue);
            SPAddInParameter(db, cmd, "Value", Value);
            db.ExecuteNonQuery(cmd);
        }

        public static decimal GetCalculatedValue(string spToExecute, int year,int schedulePart)
        {
            return GetCalculatedValue(_dbOBROTRA, spToExecute, year, schedulePart);
        }
        
        public static decimal GetCalculatedValue(Database db, string spToExecute, int year, int schedulePart)
        {
            DbCommand cmd = db.GetStoredProcCommand(spToExecute);
            // The base class helper reads the procedure's result as a decimal.
            return SQLExecuteDecimal(db, cmd);
        }

        public static void CheckAndRunPKI(bool immediately)
        {
            CheckAndRunPKI(_dbOBROTRA, immediately);
        }

        public static void CheckAndRunPKI(Database db, bool immediately) 
        {
            // Passes the immediately flag to the recurrence procedure unchanged and discards any
            // result.
            DbCommand cmd = db.GetStoredProcCommand("spPKIRecurrence");
            SPAddInParameter(db, cmd, "@Immediately", immediately);
            SQLExecuteNonQuery(db, cmd);
        }

        public static string GetLastUpdateDate()
        {
            return GetLastUpdateDate(_dbOBROTRA);
        }

        public static string GetLastUpdateDate(Database db) 
        {
            DbCommand cmd = db.GetStoredProcCommand("spPKIGetLastUpdateDate");
            string value = SQLExecuteString(db, cmd);
            DateTime updateDate;
            // When parsing fails, TryParse leaves updateDate at DateTime.MinValue. A value such as
            // "abc" or an empty string therefore falls through to the empty return below. Parsing
            // and the later ToString both use the current culture.
            DateTime.TryParse(value, out updateDate);

            // A stored value that parses to DateTime.MinValue itself can't be told apart from a
            // failed parse, so it also yields "".
            if (updateDate != DateTime.MinValue)
            {
                return updateDate.ToString();
            }
            else
            {
                return "";
            }            
        }
    }
}
