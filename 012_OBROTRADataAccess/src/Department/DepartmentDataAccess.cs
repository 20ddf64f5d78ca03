/*
 * Manages department records through stored procedures, covering reads, writes and a pre-delete
 * check. Each short overload uses _dbOBROTRA, a static field filled once when the class is
 * initialised, and passes it to an overload that takes a Database. Most Database overloads build a
 * stored procedure command with input parameters; GetAllDepartment instead sends the procedure
 * name as command text. Writes call the library's ExecuteNonQuery or ExecuteScalar directly, while
 * reads return a DataSet or a reader.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Department
{
    /// <summary>
    /// Summary description for DepartmentDataAccess
    /// </summary>
    public class DepartmentDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Captured once when the type is initialised, unlike the property used in the currency and
        /// deadline classes. Later changes in the connection manager do not change which Database
        /// this field holds.
        /// </summary>
        private static Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllDepartment()
        {
            return GetAllDepartment(_dbOBROTRA);
        }

        public static DataSet GetAllDepartment(Database db)
        {
            String cmd;

            // Sent as plain command text with no parameters, so no @IDEntity value is supplied.
            // GetAllByEntity, by contrast, passes one to spDepartmentGetAllByIdEntity.
            cmd = " EXECUTE [spDepartmentGetAllByIDEntity] ";
            return SQLExecuteDataSet(db, cmd);
        }

        #region GetAllByEntity(int IDEntity)

        public static IDataReader GetAllByEntity(int IDEntity)
        {
            return GetAllByEntity(_dbOBROTRA, IDEntity);
        }
        #endregion

        #region GetAllByEntity (Database db, int IDEntity)

        public static IDataReader GetAllByEntity(Database db, int IDEntity)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDepartmentGetAllByIdEntity");

            SPAddInParameter(db, cmd, "@IDEntity", IDEntity);

            return SQLExecuteReader(db, cmd);
        }
        #endregion

        #region InsertDepartment(string sDepartmentName, int iIDEntity, int iIDUser, int idDepartmentParent)

        public static int InsertDepartment(string sDepartmentName, int iIDEntity, int iIDUser, int idDepartmentParent)
        {
            return InsertDepartment(_dbOBROTRA, sDepartmentName, iIDEntity, iIDUser, idDepartmentParent);
        }
        #endregion
        #region InsertDepartment(Database db, string sDepartmentName, int iIDEntity, int iIDUser, int idDepartmentParent)

        public static int InsertDepartment(Database db, string sDepartmentName, int iIDEntity, int iIDUser, int idDepartmentParent)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDepartmentInsert");

            SPAddInParameter(db, cmd, "@IDEntity", iIDEntity);
            SPAddInParameter(db, cmd, "@Name", sDepartmentName);
            SPAddInParameter(db, cmd, "@IDDepartmentParent", idDepartmentParent);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);

            // The cast unboxes the scalar, so the procedure must return an int in its first
            // column. A null result, or another numeric type such as decimal, throws instead of
            // converting.
            return (int)db.ExecuteScalar(cmd);
        }
        #endregion

        #region UpdateDepartment(string sDepartmentName, int iIDDepartment, int iIDUser )

        public static void UpdateDepartment(string sDepartmentName, int iIDDepartment, int iIDUser)
        {
            UpdateDepartment(_dbOBROTRA, sDepartmentName, iIDDepartment, iIDUser);
        }
        #endregion
        #region UpdateDepartment(Database db, string sDepartmentName, int iIDDepartment, int iIDUser)

        /// <summary>
        /// Sends only the department id, the new name and the user; entity and parent are not part
        /// of this call.
        /// </summary>
        public static void UpdateDepartment(Database db, string sDepartmentName, int iIDDepartment, int iIDUser)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDepartmentUpdate");

            SPAddInParameter(db, cmd, "@IDDepartment", iIDDepartment);
            SPAddInParameter(db, cmd, "@Name", sDepartmentName);
            SPAddInParameter(db, cmd, "@IDUser", iIDUser);

            db.ExecuteNonQuery(cmd);
        }
        #endregion

        #region DeleteDepartment(int iIDDepartment)

        public static void DeleteDepartment(int iIDDepartment)
        {
            DeleteDepartment(_dbOBROTRA, iIDDepartment);
        }
        #endregion
        #region DeleteDepartment(Database db, int iIDDepartment)

        /// <summary>
        /// Runs spDepartmentDelete with no prior check. Callers can call canDeleteDepartment first.
        /// </summary>
        public static void DeleteDepartment(Database db, int iIDDepartment)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDepartmentDelete");

            SPAddInParameter(db, cmd, "@IDDepartment", iIDDepartment);

            db.ExecuteNonQuery(cmd);
        }

        #endregion

        #region UpdateDepartmentHead(int iIDDepartment, int iIDEntity, int iIDUser)

        public static void UpdateDepartmentHead
            (int iIDDepartment, int iIDEntity, int iIDUser)
        {
            UpdateDepartmentHead
                (_dbOBROTRA, iIDDepartment, iIDEntity, iIDUser);
        }

        /// <summary>
        /// Both ids are ints, so swapping iIDEntity and iIDUser at a call site would still compile
        /// and would send the wrong values.
        /// </summary>
        public static void UpdateDepartmentHead
            (Database db, int iIDDepartment, int iIDEntity, int iIDUser)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDepartmentUpdateHead");

            SPAddInParameter
                (db, cmd, "@IDDepartment", iIDDepartment);
            SPAddInParameter
                (db, cmd, "@IDEntity", iIDEntity);
            SPAddInParameter
                (db, cmd, "@IDUser", iIDUser);

            db.ExecuteNonQuery(cmd);
        }

        #endregion

        #region canDeleteDepartment(int IDDpartmentToRemove)

        public static IDataReader canDeleteDepartment(int IDDpartmentToRemove)
        {
            return canDeleteDepartment(_dbOBROTRA, IDDpartmentToRemove);
        }

        #endregion
        #region  canDeleteDepartment(Database db, int IDDpartmentToRemove)

        /// <summary>
        /// Returns the reader from spDepartmentCanDelete rather than a bool, so the caller
        /// interprets the rows and must close the reader.
        /// </summary>
        public static IDataReader canDeleteDepartment(Database db, int IDDpartmentToRemove)
        {
            DbCommand cmd;

            cmd = db.GetStoredProcCommand("spDepartmentCanDelete");
            SPAddInParameter(db, cmd, "@IDDepartment", IDDpartmentToRemove);

            return SQLExecuteReader(db, cmd);
        }

        #endregion


    }
}
