namespace OBROTRA.DataAccess.MailReceivedBy {
    using OBROTRA.Util;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data;

    public class MailReceivedByDataAccess : BaseDataAccess {

        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        #region Methods


        /// <summary>
        /// Return all MailReceivedBy of the database.
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static System.Data.DataSet GetAllMailReceivedBy() {
            return GetAllMailReceivedBy(_dbOBROTRA);
        }

        /// <summary>
        /// Return all MailReceivedBy of the database.
        /// </summary>
        /// <param name="db">
        /// db
        /// </param>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static System.Data.DataSet GetAllMailReceivedBy(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spMailReceivedByGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion
    }
}
