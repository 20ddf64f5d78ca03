/*
 * Wraps the TSA stored procedures (spTSAGetAll, spTSAGetByID, spTSAInsert, spTSAUpdate,
 * spTSADelete, spTSACheckExists) as static methods in pairs. In each pair, one overload uses the
 * shared Database and forwards to the other, which takes any Database. The Database overloads
 * build a stored-procedure command, bind values through the inherited SPAddInParameter and run it
 * with a BaseDataAccess helper. Insert and CheckExists are the exceptions: they call ExecuteScalar
 * themselves and map a missing result to -1.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using System.Data.Common;

namespace OBROTRA.DataAccess.TSA
{
    public class TSADataAccess : BaseDataAccess
    {
        /// <summary>
        /// Resolved once, when the type is first initialized, and reused by every overload without
        /// a Database argument; TemplateTaskDataAccess and TextDataAccesscs instead expose it as a
        /// property that asks ConnectionManager again on each access.
        /// </summary>
        private static readonly Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAll()
        {
            return GetAll(_dbOBROTRA);
        }

        public static DataSet GetAll(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTSAGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        public static IDataReader GetByID(int idTSA)
        {
            return GetByID(_dbOBROTRA, idTSA);
        }

        /// <summary>
        /// The reader is returned without being closed here, so the caller reads its rows and
        /// disposes it.
        /// </summary>
        public static IDataReader GetByID(Database db, int idTSA)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTSAGetByID");
            SPAddInParameter(db, dbCommand, "@IDTSA", idTSA);
            return SQLExecuteReader(db, dbCommand);
        }

        public static int Insert(BusinessObjects.TSA.objTSA obj)
        {
            return Insert(_dbOBROTRA, obj);
        }

        public static int Insert(Database db, BusinessObjects.TSA.objTSA obj)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTSAInsert");
            SPAddInParameter(db, dbCommand, "@IDEntity", obj.IDEntity);
            SPAddInParameter(db, dbCommand, "@Title", obj.Title);
            SPAddInParameter(db, dbCommand, "@DateStart", obj.DateStart);
            SPAddInParameter(db, dbCommand, "@DateEnd", obj.DateEnd);
            SPAddInParameter(db, dbCommand, "@AmountMinClaim", obj.AmountMinClaim);
            SPAddInParameter(db, dbCommand, "@AmountMaxAnnual", obj.AmountMaxAnnual);
            SPAddInParameter(db, dbCommand, "@CreatedByUser", obj.CreatedByUser);

            // ExecuteScalar gives the first column of the first row, or null if no row comes back;
            // a database NULL arrives as DBNull, whose ToString is empty, so both cases fall to
            // -1, while a value such as 42 goes through Converter.ToInt.
            object objectScalar = db.ExecuteScalar(dbCommand);

            //Check If Call To spTSAInsert returned a valid ID
            if (objectScalar != null && !string.IsNullOrEmpty(objectScalar.ToString()))
                return Converter.ToInt(objectScalar);
            else
                return -1;
        }

        public static void Update(BusinessObjects.TSA.objTSA obj)
        {
            Update(_dbOBROTRA, obj);
        }

        public static void Update(Database db, BusinessObjects.TSA.objTSA obj)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTSAUpdate");
            SPAddInParameter(db, dbCommand, "@IDTSA", obj.IDTSA);
            SPAddInParameter(db, dbCommand, "@IDEntity", obj.IDEntity);
            SPAddInParameter(db, dbCommand, "@Title", obj.Title);
            SPAddInParameter(db, dbCommand, "@DateStart", obj.DateStart);
            SPAddInParameter(db, dbCommand, "@DateEnd", obj.DateEnd);
            SPAddInParameter(db, dbCommand, "@AmountMinClaim", obj.AmountMinClaim);
            SPAddInParameter(db, dbCommand, "@AmountMaxAnnual", obj.AmountMaxAnnual);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", obj.ModifiedByUser);

            SQLExecuteNonQuery(db, dbCommand);
        }
        
        public static void Delete(int idTSA)
        {
            Delete(_dbOBROTRA, idTSA);
        }

        public static void Delete(Database db, int idTSA)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTSADelete");
            SPAddInParameter(db, dbCommand, "@IDTSA", idTSA);

            SQLExecuteNonQuery(db, dbCommand);
        }

        public static int CheckExists(int idEntity, System.DateTime dateStart, System.DateTime dateEnd, bool checkAmount)
        {
            return CheckExists(_dbOBROTRA, idEntity, dateStart, dateEnd, checkAmount);
        }

        public static int CheckExists(Database db, int idEntity, System.DateTime dateStart, System.DateTime dateEnd, bool checkAmount)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spTSACheckExists");
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@DateStart", dateStart);
            SPAddInParameter(db, dbCommand, "@DateEnd", dateEnd);
            SPAddInParameter(db, dbCommand, "@CheckAmount", checkAmount);

            // Same scalar handling as Insert: null or DBNull yields -1, anything else goes through
            // Converter.ToInt, so a result of -1 can also mean no value came back.
            object objectScalar = db.ExecuteScalar(dbCommand);

            if (objectScalar != null && !string.IsNullOrEmpty(objectScalar.ToString()))
                return Converter.ToInt(objectScalar);
            else
                return -1;
        }
    }
}
