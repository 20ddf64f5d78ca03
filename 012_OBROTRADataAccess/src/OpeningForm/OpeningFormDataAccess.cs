/*
 * Reads opening form data for open requests. The field list comes back as objKLFolderLawfirm
 * objects through OpeningFormDataContext. The form values come back as DataSets from stored
 * procedures run directly on the Enterprise Library Database. Each call asks ConnectionManager for
 * the DBKSI database through the _dbOBROTRA property.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.OpeningForm;

namespace OBROTRA.DataAccess.OpeningForm
{
    public class OpeningFormDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }
        public static List<objKLFolderLawfirm> OpeningFormFieldsGetAll()
        {
            using (OpeningFormDataContext db = new OpeningFormDataContext(_dbOBROTRA.ConnectionString))
            {
                System.Data.Linq.IMultipleResults result = db.OpeningFormFieldsGetAll();
                // ToList reads every row before the using block disposes the context and its
                // connection.
                return result.GetResult<objKLFolderLawfirm>().ToList();
            }
        }

        
        /// <summary>
        /// Retrieves the opening form for a specified  open request
        /// </summary>
        /// <param name="idOpenRequest">Open Request ID</param>
        /// <returns>Open Request Opening Form</returns>
        public static DataSet OpeningFormGetByIDOpenRequest(int idOpenRequest)
        {          
            Database db = _dbOBROTRA;
            // The command is disposed only after ExecuteDataSet has filled the DataSet, so the
            // returned data no longer depends on it.
            using (DbCommand dbcmd = db.GetStoredProcCommand("spOpeningFormGetByIDOpenRequest"))
            {
                SPAddInParameter(db, dbcmd, "@IDOpenRequest", idOpenRequest);

                return db.ExecuteDataSet(dbcmd);
            }            
        }

        /// <summary>
        /// Retrieves the opening form for all open requests
        /// </summary>
        /// <returns>all opening forms</returns>
        public static DataSet OpeningFormDataGetAll()
        {
            Database db = _dbOBROTRA;
            // Same pattern with no parameters, returning the forms for all open requests at once.
            using (DbCommand dbcmd = db.GetStoredProcCommand("spOpeningFormDataGetAll"))
            {
                return db.ExecuteDataSet(dbcmd);
            }
        }

        
    }//OpeningFormDataAccess
}//OBROTRA.DataAccess.OpeningForm
