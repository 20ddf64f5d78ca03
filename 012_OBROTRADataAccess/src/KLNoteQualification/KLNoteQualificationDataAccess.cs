namespace OBROTRA.DataAccess.KLNoteQualification {
    using OBROTRA.Util;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data;
    public class KLNoteQualificationDataAccess : BaseDataAccess {

        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        #region Methods


        /// <summary>
        /// Return all KLNoteQualification of the database.
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static System.Data.DataSet GetAllKLNoteQualification() {
            return GetAllKLNoteQualification(_dbOBROTRA);
        }

        /// <summary>
        /// Return all KLNoteQualification of the database.
        /// </summary>
        /// <param name="db">
        /// db
        /// </param>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static System.Data.DataSet GetAllKLNoteQualification(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLNoteQualificationGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }       
        #endregion
    }
}
