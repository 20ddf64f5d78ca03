namespace OBROTRA.DataAccess.MailType {
    using OBROTRA.Util;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data;

    public class MailTypeDataAccess : BaseDataAccess {

        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        #region Methods


        /// <summary>
        /// Return all objMailType of the database.
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static System.Data.DataSet GetAllMailType() {
            return GetAllMailType(_dbOBROTRA);
        }

        /// <summary>
        /// Return all objMailType of the database.
        /// </summary>
        /// <param name="db">
        /// db
        /// </param>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        private static System.Data.DataSet GetAllMailType(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spMailTypeGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion
    }
}
