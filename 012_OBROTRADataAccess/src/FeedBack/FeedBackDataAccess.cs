/*
 * Saves one feedback record by binding its fields as named inputs to a stored procedure and
 * executing it, either on the shared static database or on one the caller supplies.
 */
using OBROTRA.BusinessObjects.FeedBack;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace OBROTRA.DataAccess.FeedBack
{
    public class FeedBackDataAccess
    {

        /// <summary>
        /// Set once when the class is first used, so every call to the one-argument overload shares
        /// this database.
        /// </summary>
        private static Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        public static void InsertFeedBack(objFeedBack oFeedBack)
        {
            InsertFeedBack(_dbOBROTRA, oFeedBack);
        }

        public static void InsertFeedBack(Database db, objFeedBack oFeedBack)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spFeedBackInsert");
            // Only the date is reformatted through DBUtils.FormatDate; the other fields are bound
            // as they are.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Date", DBUtils.FormatDate(oFeedBack.Date));
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@QuestionType", oFeedBack.QuestionType);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Notes", oFeedBack.Notes);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@SoftwareVersion", oFeedBack.SoftwareVersion);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Form", oFeedBack.Form);
            // The User property supplies the @IDUser parameter.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", oFeedBack.User);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Email", oFeedBack.Email);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Hour", oFeedBack.Hour);
            BaseDataAccess.SQLExecuteNonQuery(db, dbCommand);
        }  

    }
}
