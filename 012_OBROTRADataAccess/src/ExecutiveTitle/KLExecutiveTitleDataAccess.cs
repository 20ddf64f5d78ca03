namespace OBROTRA.DataAccess.ExecutiveTitle {
    using System;
    using System.Data;
    using System.Data.Common;
    using OBROTRA.BusinessObjects.ExecutiveTitle;
    using OBROTRA.Util;
    using OBROTRA.Util.Enums;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    public class KLExecutiveTitleDataAccess : BaseDataAccess {

        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();

        #region Methods

        /// <summary>
        /// Save KlExecutiveTitle.
        /// </summary>
        /// <param name="executiveTitle">
        /// KlExecutiveTitle to be Saved.
        /// </param>
        /// <param name="idUser">
        /// Id Of User.
        /// </param>
        /// <returns>
        /// The <see cref="objKLExecutiveTitle"/>.
        /// </returns>
        public static objKLExecutiveTitle SaveKLExecutiveTitle(objKLExecutiveTitle executiveTitle, int idUser) {
            return SaveKLExecutiveTitle(_dbOBROTRA, executiveTitle, idUser);
        }

        /// <summary>
        /// The save kl executive title.
        /// </summary>
        /// <param name="db">
        /// Database.
        /// </param>
        /// <param name="executiveTitle">
        /// Executive Title.
        /// </param>
        /// <param name="idUser">
        /// Id of User.
        /// </param>
        /// <returns>
        /// The <see cref="objKLExecutiveTitle"/>.
        /// </returns>
        public static objKLExecutiveTitle SaveKLExecutiveTitle(
                        Microsoft.Practices.EnterpriseLibrary.Data.Database db, objKLExecutiveTitle executiveTitle, int idUser) {
            System.Data.Common.DbCommand dbCommand;
            // An id above zero selects the update procedure. Zero or a negative id selects insert,
            // and the id is still passed as @IDKLExecutiveTitle.
            if (executiveTitle.IDKLExecutiveTitle > 0) {
                dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleUpdate");
            }
            else {
                dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleInsert");
            }

            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", executiveTitle.IDKLExecutiveTitle);
            SPAddInParameter(db, dbCommand, "@IDKLEpisode", executiveTitle.IDKLEpisode);
            SPAddInParameter(db, dbCommand, "@IDKLCase", executiveTitle.IDKLCase);
            SPAddInParameter(db, dbCommand, "@Balance", executiveTitle.Balance);
            SPAddInParameter(db, dbCommand, "@CreateDate", executiveTitle.CreateDate);
            SPAddInParameter(db, dbCommand, "@CancelDate", executiveTitle.CancelDate);
            SPAddInParameter(db, dbCommand, "@Date", executiveTitle.Date);
            SPAddInParameter(db, dbCommand, "@IDParent", executiveTitle.IDParent);
            SPAddInParameter(db, dbCommand, "@IDWStatus", executiveTitle.IDWStatus);
            SPAddInParameter(db, dbCommand, "@IDWExecutiveTitleType", executiveTitle.IDWExecutiveTitleType);
            SPAddInParameter(db, dbCommand, "@Notes", executiveTitle.Notes);
            SPAddInParameter(db, dbCommand, "@PrescriptionDate", executiveTitle.PrescriptionDate);
            SPAddInParameter(db, dbCommand, "@RefExecutiveTitle", executiveTitle.RefExecutiveTitle);
            SPAddInParameter(db, dbCommand, "@Tax", executiveTitle.Tax);
            SPAddInParameter(db, dbCommand, "@Total", executiveTitle.Total);
            SPAddInParameter(db, dbCommand, "@Value", executiveTitle.Value);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);
            SPAddInParameter(db, dbCommand, "@IDReplacementTitle", executiveTitle.IDReplacementTitle);
            SPAddInParameter(db, dbCommand, "@CancelFolderAndCase", executiveTitle.CancelFolderAndCase);

            // The id is replaced only when the procedure returns a positive value. A null or
            // non-positive result leaves the existing id as it is, which is the normal outcome for
            // an update that returns nothing.
            int? newId = SQLExecuteScalarOrNull(db, dbCommand);
            if (newId.HasValue && newId.HasValue && newId.Value > 0)
            {
                executiveTitle.IDKLExecutiveTitle = newId.Value;
            }

            return executiveTitle;
        }

        /// <summary>
        /// The get all executive title.
        /// </summary>
        /// <param name="titleStatus">
        /// Title Status.
        /// </param>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static DataSet GetAllExecutiveTitle(EnumDocumentoEstadoContencioso titleStatus) {
            return GetAllExecutiveTitle(_dbOBROTRA, titleStatus);
        }

        /// <summary>
        /// The get all executive title.
        /// </summary>
        /// <param name="db">
        /// Database.
        /// </param>
        /// <param name="titleStatus">
        /// Title Status.
        /// </param>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static DataSet GetAllExecutiveTitle(Microsoft.Practices.EnterpriseLibrary.Data.Database db, EnumDocumentoEstadoContencioso titleStatus) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleGetAll");
            // The enum is sent as its integer value, so renumbering EnumDocumentoEstadoContencioso
            // changes which titles are returned.
            SPAddInParameter(db, dbCommand, "@TitleStatus", (int)titleStatus);

            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// The load kl executive title.
        /// </summary>
        /// <param name="IDKLExecutiveTitle">
        /// IDKLExecutiveTitle.
        /// </param>
        /// <returns>
        /// The <see cref="IDataReader"/>.
        /// </returns>
        public static IDataReader LoadKLExecutiveTitle(int IDKLExecutiveTitle) {
            return LoadKLExecutiveTitle(_dbOBROTRA, IDKLExecutiveTitle);
        }

        /// <summary>
        /// The load kl executive title.
        /// </summary>
        /// <param name="db">
        /// Database.
        /// </param>
        /// <param name="IDKLExecutiveTitle">
        /// IDKLExecutiveTitle.
        /// </param>
        /// <returns>
        /// The <see cref="IDataReader"/>.
        /// </returns>
        public static IDataReader LoadKLExecutiveTitle(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKLExecutiveTitle) {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleGetByID");
            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", IDKLExecutiveTitle);

            // The caller owns the returned reader and must dispose it, because its connection
            // stays open until then.
            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// The check db entity name.
        /// </summary>
        /// <param name="entityName">
        /// Entity Name.
        /// </param>
        /// <param name="enumEntidadeTipoContencioso">
        /// Type of Entity.
        /// </param>
        /// <returns>
        /// The <see cref="IDataReader"/>.
        /// </returns>
        public static IDataReader CheckDBEntityName(string entityName, EnumEntidadeTipoContencioso enumEntidadeTipoContencioso) {
            return CheckDBEntityName(_dbOBROTRA, entityName, enumEntidadeTipoContencioso);
        }

        /// <summary>
        /// The check db entity name.
        /// </summary>
        /// <param name="db">
        /// Database.
        /// </param>
        /// <param name="entityName">
        /// Entity Name.
        /// </param>
        /// <param name="enumEntidadeTipoContencioso">
        /// Type of Entity.
        /// </param>
        /// <returns>
        /// The <see cref="IDataReader"/>.
        /// </returns>
        public static IDataReader CheckDBEntityName(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string entityName, EnumEntidadeTipoContencioso enumEntidadeTipoContencioso) {
            DbCommand dbCommand = null;
            // Only patient and responsible entity types have a lookup. Any other type returns null
            // without touching the database, so callers must handle a null reader.
            switch (enumEntidadeTipoContencioso) {
                case EnumEntidadeTipoContencioso.EntityPatient:
                    dbCommand = db.GetStoredProcCommand("spEntityPatientGetAllWithSameName");
                    break;
                case EnumEntidadeTipoContencioso.EntityResponsible:
                    dbCommand = db.GetStoredProcCommand("spEntityResponsibleGetAllWithSameName");
                    break;
            }

            if (dbCommand != null) {
                SPAddInParameter(db, dbCommand, "@Name", entityName);
                return db.ExecuteReader(dbCommand);
            }

            return null;
        }

        /// <summary>
        /// The KL Executive Title do not yet have a KLCase nor a KLFolder assigned
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static DataSet GetAllExecutiveTitleWithoutIDKLCase() {
            return GetAllExecutiveTitleWithoutIDKLCase(_dbOBROTRA);
        }

        /// <summary>
        /// The KL Executive Title do not yet have a KLCase nor a KLFolder assigned
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static DataSet GetAllExecutiveTitleWithoutIDKLCase(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleWithoutKLCase");
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// The get all executive title by id.
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static DataSet GetAllExecutiveTitleByID(string sExecutiveTitleIDs) {
            return GetAllExecutiveTitleByID(_dbOBROTRA, sExecutiveTitleIDs);
        }

        /// <summary>
        /// The get all executive title by id.
        /// </summary>
        /// <returns>
        /// The <see cref="DataSet"/>.
        /// </returns>
        public static DataSet GetAllExecutiveTitleByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sExecutiveTitleIDs) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleByID");
            // The ids are sent together as one string parameter. Splitting them into individual
            // ids is left to the stored procedure.
            db.AddInParameter(dbCommand, "@IDKLExecutiveTitle", System.Data.DbType.String, sExecutiveTitleIDs);
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Update the IDKLCase of the Kl Executive Title.
        /// </summary>
        public static void KLExecutiveTitleUpdateIDKLCase(int? IDKLCase,  int IDKLExecutiveTitle, int IDUser) {
            KLExecutiveTitleUpdateIDKLCase(_dbOBROTRA, IDKLCase, IDKLExecutiveTitle, IDUser);
        }

        /// <summary>
        /// Update the IDKLCase of the Kl Executive Title.
        /// </summary>
        public static void KLExecutiveTitleUpdateIDKLCase(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int? IDKLCase, int IDKLExecutiveTitle, int IDUser) {

            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleUpdateIDKLCase");
            db.AddInParameter(dbCommand, "@IDKLExecutiveTitle", System.Data.DbType.Int32, IDKLExecutiveTitle);
            // A null IDKLCase is sent as a database NULL, which lets the case link be cleared.
            db.AddInParameter(dbCommand, "@IDKLCase", System.Data.DbType.Int32, IDKLCase);
            db.AddInParameter(dbCommand, "@IDUser", System.Data.DbType.Int32, IDUser);

            SQLExecuteNonQuery(db, dbCommand);
        }


        /// <summary>
        /// This method has no overload that uses the default database. The caller supplies the
        /// transaction, so the delete commits or rolls back together with the caller's other work.
        /// </summary>
        public static void DeleteKLExecutiveTitleByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, System.Data.Common.DbTransaction dbTransaction, int idKLExecutiveTitle) {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleDeleteByID");
            SPAddInParameter(db, dbCommand, "@IDKLExecutiveTitle", idKLExecutiveTitle);

            SQLExecuteNonQuery(db, dbCommand, dbTransaction);
        }

        #region UPDATE DATES EXECUTIVE TITLE

        public static void UpdateExecutiveTitleDate(int idKLExecutivetitle, string propertyToUpdate, DateTime newDate){
            UpdateExecutiveTitleDate(_dbOBROTRA, idKLExecutivetitle, propertyToUpdate, newDate);
        }

        public static void UpdateExecutiveTitleDate(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int idKLExecutivetitle, string propertyToUpdate, DateTime newDate)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spKLExecutiveTitleUpdateDate");
            SPAddInParameter(db, dbCommand, "@IDKLExecutivetitle", idKLExecutivetitle);
            // The name of the column to change is passed as data. Which names are accepted depends
            // on spKLExecutiveTitleUpdateDate.
            SPAddInParameter(db, dbCommand, "@PropertyToUpdate", propertyToUpdate);
            // The date goes through DBUtils.FormatDate before it is sent, so its value is whatever
            // that formatting produces.
            SPAddInParameter(db, dbCommand, "@NewDate", DBUtils.FormatDate(newDate));

            SQLExecuteNonQuery(db, dbCommand);
        }

        #endregion UPDATE DATES EXECUTIVE TITLE
        #endregion
    }
}
