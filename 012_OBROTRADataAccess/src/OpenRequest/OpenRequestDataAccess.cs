using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.OpenRequest;

namespace OBROTRA.DataAccess.OpenRequest
{
    public class OpenRequestDataAccess:BaseDataAccess
    {
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        /// <summary>
        /// Stored returnds the open request identified by its ID
        /// </summary>
        /// <param name="idOpenRequest">Open Request ID</param>
        /// <returns>Open Request identified by its ID</returns>
        public static objOpenRequest OpenRequestGet(int idOpenRequest)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                System.Data.Linq.IMultipleResults result = db.OpenRequestGet(idOpenRequest);
                // FirstOrDefault returns null when the procedure yields no row, so a missing
                // request reaches the caller as null. Any extra rows are ignored.
                return result.GetResult<objOpenRequest>().FirstOrDefault();
            }

        }

        /// <summary>
        /// Get open request associated with an Opening Form
        /// </summary>
        /// <param name="idOpeningForm">Opening Form ID</param>
        /// <returns>Open Request</returns>
        public static objOpenRequest OpenRequestGetByIDOpeningForm(int idOpeningForm)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                System.Data.Linq.IMultipleResults result = db.OpenRequestGetByIDOpeningForm(idOpeningForm);
                return result.GetResult<objOpenRequest>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Retrieves all open requests (used by grids)
        /// </summary>
        /// <returns>DatSet cointaning all open requests</returns>
        public static DataSet OpenRequestGetAll(String cultureKey)
        {
            // This method uses the Enterprise Library helpers instead of a DataContext, and the
            // DataSet is filled before it returns.
            Database db = _dbOBROTRA;

            DbCommand dbcmd = db.GetStoredProcCommand("spOpenRequestGetAll");

            SPAddInParameter(db, dbcmd, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, dbcmd);
        }

        /// <summary>
        /// Obtener la lista de todos los estados de las solicitudes de apertura
        /// </summary>
        /// <returns>lista de los objOpenRequestStatus</returns>
        public static List<objOpenRequestStatus> OpenRequestStatusGetAll(String cultureKey)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                System.Data.Linq.IMultipleResults result = db.OpenRequestStatusGetAll(cultureKey);
                return result.GetResult<objOpenRequestStatus>().ToList();
            }
        }

        /// <summary>
        /// Inserts an Open Request
        /// </summary>
        /// <param name="openRequest">Open Request</param>
        /// <param name="createdByUser">User Creating the Request</param>
        /// <returns>Created Open Request ID</returns>
        public static int OpenRequestInsert(objOpenRequest openRequest, int createdByUser)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                // The value returned is the id the insert procedure gives back for the new
                // request.
                int result = db.OpenRequestInsert(openRequest, createdByUser);
                return result;
            }
        }

        /// <summary>
        /// Updates an Open Request
        /// </summary>
        /// <param name="openRequest">Open Request</param>
        /// <param name="modifiedByUser">User Updating the Request</param>      
        public static void OpenRequestUpdate(objOpenRequest openRequest, int modifiedByUser)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                db.OpenRequestUpdate(openRequest, modifiedByUser);
            }
        }

        /// <summary>
        /// Updates an Open Request, setting its Opening Form identifier
        /// </summary>
        /// <param name="idOpenRequest">Open Request ID</param>
        /// <param name="idOpeningForm">Opening Form ID</param>
        /// <param name="modifiedByUser">User Updating the Request</param>
        public static void OpenRequestUpdateOpeningFormID(int idOpenRequest, int idOpeningForm, int modifiedByUser)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                db.OpenRequestUpdateOpeningFormID(idOpenRequest, idOpeningForm, modifiedByUser);
            }
        }

        /// <summary>
        /// Delete an Open Request identified by its ID
        /// </summary>
        /// <param name="idOpenRequest">Open Request ID</param>
        public static void OpenRequestDelete(int idOpenRequest)
        {
            using (OpenRequestDataContext db = new OpenRequestDataContext(_dbOBROTRA.ConnectionString))
            {
                db.OpenRequestDelete(idOpenRequest);
            }
        }

        /// <summary>
        /// Saves the opening form of an Open Request
        /// </summary>
        /// <param name="openRequest">Open Request</param>        
        public static void SaveOpeningForm(objOpenRequest openRequest)
        {
            //Open Request Opening Form           
            System.Data.DataTable dtOpeningForm = openRequest.OpeningForm;

            //if the opening form doesn't exist don't save
            if (dtOpeningForm == null) return;

            // Only the first row of the form table is saved, and an empty table saves nothing.
            if (dtOpeningForm.Rows.Count > 0)
            {
                // The request id is written into the row before the SQL is built, so the request
                // must already be saved and carry its id.
                dtOpeningForm.Rows[0]["IDOpenRequest"] = openRequest.IDOpenRequest;
                System.Text.StringBuilder sqlCommand = new System.Text.StringBuilder();
                string commandText = string.Empty;
                //intert the row param data as new 
                if (dtOpeningForm.Rows[0]["ID"].ToInt() == 0)
                {
                    // A new row takes the negated request id as its ID, so request 42 gives ID
                    // -42. If IDOpenRequest is still 0, the ID stays 0.
                    dtOpeningForm.Rows[0]["ID"] = -openRequest.IDOpenRequest;                 

                    commandText = ExtensionMethods.BuildInsertSQL(dtOpeningForm);
                    sqlCommand.Append(commandText);
                    // The SQL text is built from the row's values, and each statement runs on its
                    // own with no transaction.
                    BaseDataAccess.SQLExecuteNonQuery(_dbOBROTRA, sqlCommand.ToStr());
                }
                //update row param is deleted to restore and update
                else if (dtOpeningForm.Rows[0]["ID"].ToInt() < 0 || dtOpeningForm.Rows[0]["ID"].ToInt() > 0)
                {
                    // Any nonzero ID, negative or positive, takes this update path.
                    commandText = ExtensionMethods.BuildUpdateSQL(dtOpeningForm);
                    sqlCommand.Append(commandText);
                   
                    BaseDataAccess.SQLExecuteNonQuery(_dbOBROTRA, sqlCommand.ToStr());
                }
                else
                {
                    commandText = ExtensionMethods.BuildDeleteSQL(dtOpeningForm);
                    sqlCommand.Append(commandText);
                    BaseDataAccess.SQLExecuteNonQuery(_dbOBROTRA, sqlCommand.ToStr());
                }
            }
        }
    }//OpenRequestDataAccess
}//OBROTRA.DataAccess.OpenRequest
