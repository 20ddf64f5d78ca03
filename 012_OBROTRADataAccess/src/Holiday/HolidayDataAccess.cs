/*
 * Maintains holiday records through stored procedures: a reader over the holidays, plus insert,
 * update and delete commands for a single holiday. Each overload without a Database forwards to
 * its Database overload, passing a connection captured once in a static field when the class is
 * first used. The write methods return nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Holiday
{
    public class HolidayDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Attribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region select
        public static IDataReader Get()
        {
            return Get(_dbOBROTRA);
        }
        /// <summary>
        /// Select Holidays
        /// </summary>
        public static IDataReader Get(Database db)
        {
            // No filter parameter is sent, so the procedure alone decides which holidays come
            // back. The rows are not materialised here; they are read through the returned reader.
            DbCommand cmd = db.GetStoredProcCommand("spHolidayGet");

            return SQLExecuteReader(db, cmd);
        }
        #endregion

        #region Insert
        public static void Insert(int Year, DateTime Date, string HolidayName, int CreatedByUser)
        {
            Insert(_dbOBROTRA, Year, Date, HolidayName, CreatedByUser);
        }

        public static void Insert(Database db ,int Year, DateTime Date, string HolidayName, int CreatedByUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spHolidayInsert");
            // Year is sent as its own parameter rather than derived from Date, so the caller
            // supplies both values.
            SPAddInParameter(db, cmd, "@Year", Year);
            SPAddInParameter(db, cmd, "@Date", Date);
            SPAddInParameter(db, cmd, "@HolidayName", HolidayName);
            SPAddInParameter(db, cmd, "@CreatedByUser", CreatedByUser);

            SQLExecuteNonQuery(db, cmd);
        }
        #endregion

        #region update
        public static void Update(int IDHoliday, int Year, DateTime Date, string HolidayName, int CreatedByUser)
        {
            // The value this overload receives as CreatedByUser is passed into the Database
            // overload's ModifiedByUser parameter, so it reaches the procedure as @ModifiedByUser.
            Update(_dbOBROTRA, IDHoliday, Year, Date, HolidayName, CreatedByUser);
        }

        public static void Update(Database db, int IDHoliday, int Year, DateTime Date, string HolidayName, int ModifiedByUser)
        {
            DbCommand cmd = db.GetStoredProcCommand("spHolidayUpdate");
            SPAddInParameter(db, cmd, "@IDHoliday", IDHoliday);
            SPAddInParameter(db, cmd, "@Year", Year);
            SPAddInParameter(db, cmd, "@Date", Date);
            SPAddInParameter(db, cmd, "@HolidayName", HolidayName);
            SPAddInParameter(db, cmd, "@ModifiedByUser", ModifiedByUser);

            SQLExecuteNonQuery(db, cmd);
        }
        #endregion

        #region Delete
        public static void Delete(int IDHoliday)
        {
            Delete(_dbOBROTRA, IDHoliday);

        }
        public static void Delete(Database db, int IDHoliday)
        {
            DbCommand cmd = db.GetStoredProcCommand("spHolidayDelete");

            // Only the id is sent, so the procedure decides what happens when no holiday has that
            // id.
            SPAddInParameter(db, cmd, "@IDHoliday", IDHoliday);
            SQLExecuteNonQuery(db, cmd);
        }
        #endregion
    }
}
