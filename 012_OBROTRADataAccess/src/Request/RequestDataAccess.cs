/*
 * Reads and writes the judicial requests of a KL case, and their increase/decrease entries,
 * through stored procedures. The default connection is cached in a static field from GetDatabase.
 * Inserts return the first value their procedure selects, as an int from SQLExecuteScalar. Updates
 * name the row by its own id along with the case. The DeleteAll...ButThese methods pass a case id,
 * a list of ids as one text parameter and the user to their procedures. Every write sends the
 * acting user's id.
 */
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects.Request;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Request
{
    public class RequestDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().GetDatabase(Util.Enums.EnumConnection.OBROTRA);

        public static IDataReader GetByIDKLcase(int idKLCase)
        {
            return GetByIDKLcase(_dbOBROTRA, idKLCase);
        }
        /// <summary>
        /// The caller must dispose the returned reader. This overload calls ExecuteReader directly,
        /// while the increase/decrease variant goes through SQLExecuteReader.
        /// </summary>
        public static IDataReader GetByIDKLcase(Database db, int idKLCase)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestGetAllByIDKLcase");
            SPAddInParameter(db, c, "@IDKLCase", idKLCase);
            return db.ExecuteReader(c);
        }

        public static IDataReader GetRequestIncDecByIDKLCase(int idKLCase)
        {
            return GetRequestIncDecByIDKLCase(_dbOBROTRA, idKLCase);
        }
        /// <summary>
        /// Because this overload is private, outside callers always run this query on the cached
        /// connection.
        /// </summary>
        private static IDataReader GetRequestIncDecByIDKLCase(Database db, int idKLCase)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestIncDecGetAllByIDKLcase");
            SPAddInParameter(db, c, "@IDKLCase", idKLCase);
            return SQLExecuteReader(db, c);
        }

        public static int InsertRequest(objRequest objRequest, int idUser)
        {
            return InsertRequest(_dbOBROTRA, objRequest, idUser);
        }
        public static int InsertRequest(Database db, objRequest objRequest, int idUser)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestInsert");
            SPAddInParameter(db, c, "@IDKLCase", objRequest.IDKLCase);
            SPAddInParameter(db, c, "@IDEntity", objRequest.IDEntity);            
            SPAddInParameter(db, c, "@Ammount", objRequest.Ammount);
            SPAddInParameter(db, c, "@Description", objRequest.Description);
            SPAddInParameter(db, c, "@IDUser", idUser);           
            return SQLExecuteScalar(db, c);
        }

        public static void UpdateRequest(objRequest objRequest, int idUser)
        {
            UpdateRequest(_dbOBROTRA, objRequest, idUser);
        }
        public static void UpdateRequest(Database db, objRequest objRequest, int idUser)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestUpdate");
            SPAddInParameter(db, c, "@IDKLCaseJudicialRequest", objRequest.IDKLRequest);
            SPAddInParameter(db, c, "@IDKLCase", objRequest.IDKLCase);
            SPAddInParameter(db, c, "@IDEntity", objRequest.IDEntity);
            SPAddInParameter(db, c, "@Ammount", objRequest.Ammount);            
            SPAddInParameter(db, c, "@Description", objRequest.Description);
            SPAddInParameter(db, c, "@IDUser", idUser);
            SQLExecuteNonQuery(db, c);            
        }

        public static int InsertRequestIncDec(objRequestIncreaseDecrease objRequestIncreaseDecrease, int idUser)
        {
            return InsertRequestIncDec(_dbOBROTRA, objRequestIncreaseDecrease, idUser);
        }
        public static int InsertRequestIncDec(Database db, objRequestIncreaseDecrease objRequestIncDec, int idUser)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestIncDecInsert");
            SPAddInParameter(db, c, "@IDKLCase", objRequestIncDec.IDKLCase);
            SPAddInParameter(db, c, "@Description", objRequestIncDec.Description);
            SPAddInParameter(db, c, "@Date", objRequestIncDec.Date);
            SPAddInParameter(db, c, "@Ammount", objRequestIncDec.Ammount);
            SPAddInParameter(db, c, "@IDUser", idUser);
            SPAddInParameter(db, c, "@IDEntity", objRequestIncDec.IDEntity);
            return SQLExecuteScalar(db, c);
        }

        public static void UpdateRequestIncDec(objRequestIncreaseDecrease objRequestIncreaseDecrease, int idUser)
        {
            UpdateRequestIncDec(_dbOBROTRA, objRequestIncreaseDecrease, idUser);
        }
        public static void UpdateRequestIncDec(Database db, objRequestIncreaseDecrease objRequestIncDec, int idUser)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestIncDecUpdate");
            SPAddInParameter(db, c, "@IDKLCaseJudicialRequestIncDec", objRequestIncDec.IDKLRequestIncreaseDecrease);
            SPAddInParameter(db, c, "@IDKLCase", objRequestIncDec.IDKLCase);
            SPAddInParameter(db, c, "@Description", objRequestIncDec.Description);
            SPAddInParameter(db, c, "@Date", objRequestIncDec.Date);
            SPAddInParameter(db, c, "@Ammount", objRequestIncDec.Ammount);
            SPAddInParameter(db, c, "@IDUser", idUser);
            SPAddInParameter(db, c, "@IDEntity", objRequestIncDec.IDEntity);
            SQLExecuteNonQuery(db, c);
        }

        public static void DeleteAllRequestByIDKLCaseButThese(string inClauseRequestIDs, int idKLCase, int idUser)
        {
            DeleteAllRequestByIDKLCaseButThese(_dbOBROTRA, inClauseRequestIDs, idKLCase, idUser);
        }
        /// <summary>
        /// The ids travel as a single string parameter rather than as SQL text, so the string must
        /// keep whatever format the procedure expects.
        /// </summary>
        public static void DeleteAllRequestByIDKLCaseButThese(Database db, string inClauseRequestIDs, int idKLCase, int idUser)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestDeleteAllButThese");
            SPAddInParameter(db, c, "@IDKLCase", idKLCase);
            SPAddInParameter(db, c, "@InClauseIDs", inClauseRequestIDs);
            SPAddInParameter(db, c, "@IDUser", idUser);
            SQLExecuteNonQuery(db, c);
        }

        public static void DeleteAllRequestIncDecByIDKLCaseButThese(string inClauseRequestIncDecIDs, int idKLCase, int idUser)
        {
            DeleteAllRequestIncDecByIDKLCaseButThese(_dbOBROTRA, inClauseRequestIncDecIDs, idKLCase, idUser);
        }
        /// <summary>
        /// Works the same as the request version but for increase/decrease entries, using its own
        /// procedure.
        /// </summary>
        public static void DeleteAllRequestIncDecByIDKLCaseButThese(Database db, string inClauseRequestIncDecIDs, int idKLCase, int idUser)
        {
            DbCommand c = db.GetStoredProcCommand("spKLCaseJudicialRequestIncDecDeleteAllButThese");
            SPAddInParameter(db, c, "@IDKLCase", idKLCase);
            SPAddInParameter(db, c, "@InClauseIDs", inClauseRequestIncDecIDs);
            SPAddInParameter(db, c, "@IDUser", idUser);
            SQLExecuteNonQuery(db, c);
        }
    }
}
