namespace OBROTRA.DataAccess.KConsole {
    using System;
    using System.Text;
    using OBROTRA.BusinessObjects.Deadline;
    using OBROTRA.Util;

    public class KConsoleDataAccess : BaseDataAccess {
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA = OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKConsole = OBROTRA.Util.ConnectionManager.GetInstance().DBKConsoleInstance();



        /// <summary>
        /// Runs the check against the main database connection, not the KConsole one. sysdatabases
        /// is server-wide, so either connection can see the database.
        /// </summary>
        public static bool ExistsKConsoleDB() {
            return ExistsKConsoleDB(_dbOBROTRA);
        }

        public static bool ExistsKConsoleDB(Microsoft.Practices.EnterpriseLibrary.Data.Database db) {

            // CAST of count(*) to bit yields 1 for any count above zero, so the result reads as a
            // boolean.
            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand("select CAST(count(*) AS bit) " +
                                                                             "from master.dbo.sysdatabases where name='KConsola'");
            return SQLExecuteBoolean(db, dbCommand);
        }

        public static void InsertTask(objDeadline myDeadline) {
            InsertTask(_dbKConsole, myDeadline);
        }

        /// <summary>
        /// Inserts the deadline as a task in the KConsole database and records the resulting id on
        /// myDeadline.
        /// </summary>
        public static void InsertTask(Microsoft.Practices.EnterpriseLibrary.Data.Database db, objDeadline myDeadline) {

            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spTaskInsert");
            SPAddInParameter(db, dbCommand, "@Description", myDeadline.Notes);
            SPAddInParameter(db, dbCommand, "@Location", myDeadline.Localization);
            SPAddInParameter(db, dbCommand, "@Created", myDeadline.Date);
            SPAddInParameter(db, dbCommand, "@Status", myDeadline.IDDeadlineStatus);
            SPAddInParameter(db, dbCommand, "@Subject", myDeadline.Title);
            SPAddInParameter(db, dbCommand, "@UserID", myDeadline.IDUserAssigned1);
            SPAddInParameter(db, dbCommand, "@EntryID", myDeadline.IDOutlookRecord);

            // Builds the @Reminder XML by hand as month/day/year followed by TimeOfDay, with no
            // leading zeros on month or day. For example, month 3, day 7 at 9:30 gives
            // AlertTime="3/7/<year> 09:30:00". If ReminderDate carries fractional seconds,
            // TimeOfDay appends them.
            var xmlReminder = new StringBuilder();
            xmlReminder.AppendLine("<Reminders>");
            xmlReminder.Append("<Reminder AlertTime=\"");
            xmlReminder.Append(myDeadline.ReminderDate.Month);
            xmlReminder.Append("/");
            xmlReminder.Append(myDeadline.ReminderDate.Day);
            xmlReminder.Append("/");
            xmlReminder.Append(myDeadline.ReminderDate.Year);
            xmlReminder.Append(" ");
            xmlReminder.Append(myDeadline.ReminderDate.TimeOfDay);
            xmlReminder.AppendLine("\" />");
            xmlReminder.AppendLine("</Reminders>");

            SPAddInParameter(db, dbCommand, "@Reminder", xmlReminder.ToString());

            // The scalar returned by spTaskInsert is written back to the deadline, so the caller
            // sees the new schedule item id.
            myDeadline.IDKLScheduleItem = SQLExecuteScalar(db, dbCommand);
        }
    }
}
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

namespace OBROTRA.DataAccess.KReportDesigner {

    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using OBROTRA.BusinessObjects.KReportDesigner;

    /// <summary>
    /// A LINQ to SQL context over the DocumentLayout table. Every write method calls SubmitChanges
    /// at once, so each call is its own unit of work.
    /// </summary>
    public class DocumentLayoutDataAccess : DataContext {

        #region Constructors


        /// <summary>
        /// The constructor from the DataContext Class.
        /// </summary>
        public DocumentLayoutDataAccess(string connectionString)
            : base(connectionString) {

        }

        #endregion

        #region Methods



        /// <summary>
        /// Gets all DocumentLayout (KLeX) from the database.
        /// </summary>
        /// <returns>The list of DocumentLayout (KLeX).</returns>
        public List<DocumentLayout> Get() {
            Table<DocumentLayout> _Table = GetTable<DocumentLayout>();
            return (from documentLayout in _Table select documentLayout).ToList();
        }

        /// <summary>
        /// Inserts a new Document Layout in the database.
        /// </summary>
        /// <param name="documentLayout">The new Document Layout.</param>
        public void Insert(DocumentLayout documentLayout) {
            DocumentLayout _DocumentLayout = documentLayout;
            // The passed-in object is the one that gets inserted, so its CreateDate is overwritten
            // on the caller's instance.
            _DocumentLayout.CreateDate = System.DateTime.Now;
            GetTable<DocumentLayout>().InsertOnSubmit(_DocumentLayout);
            this.SubmitChanges();
        }

        /// <summary>
        /// Method to update a existing DocumentLayout in the database.
        /// </summary>
        /// <param name="documentLayout">The DocumentLayout to update.</param>
        public void Update(DocumentLayout documentLayout) {
            // Single throws if the id matches no row or more than one row. Only LayoutFile and
            // ModifyDate are copied from the argument, and its other fields are ignored.
            DocumentLayout _DocumentLayout = GetTable<DocumentLayout>().Single(o => o.IDDocumentLayout == documentLayout.IDDocumentLayout);

            _DocumentLayout.LayoutFile = documentLayout.LayoutFile;
            _DocumentLayout.ModifyDate = System.DateTime.Now;
            this.SubmitChanges();
        }

        /// <summary>
        /// Delete a DocumentLayout from the database.
        /// </summary>
        /// <param name="documentLayout">The Document Layout to delete.</param>
        public void Delete(DocumentLayout documentLayout) {
            // The row is reloaded by id before it is deleted, because the argument is not attached
            // to this context. As with Update, a missing id throws.
            DocumentLayout _DocumentLayout = GetTable<DocumentLayout>().Single(o => o.IDDocumentLayout == documentLayout.IDDocumentLayout);
            GetTable<DocumentLayout>().DeleteOnSubmit(_DocumentLayout);
            this.SubmitChanges();
        }

        #endregion
    }
}

namespace OBROTRA.DataAccess.License {
    using OBROTRA.Util;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;

    public class LicenseDataAccess : BaseDataAccess {

        /// <summary>
        /// Licence data lives on the KGMaster connection, separate from the case database used by
        /// the other data access classes.
        /// </summary>
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKGMaster = ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.KGMaster);

        #region Methods

        public static void InsertLicense(string sModuleKey, int iIDEmpresa, string sNIF, string sActivationKey, bool bIsActive, int iIDModuleKey) {
            InsertLicense(_dbKGMaster, sModuleKey, iIDEmpresa, sNIF, sActivationKey, bIsActive, iIDModuleKey);
        }

        /// <summary>
        /// Inserts a licence row, or if a matching row already exists, only sets its IsActive flag.
        /// Null strings become empty strings, so a missing value is stored as empty text and never
        /// as NULL.
        /// </summary>
        public static void InsertLicense(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sModuleKey, int iIDEmpresa, string sNIF, string sActivationKey, bool bIsActive, int iIDModuleKey) {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.AppendLine("Declare @ModuleKey nvarchar(20)");
            sBuilder.AppendLine("Declare @IDEmpresa int");
            sBuilder.AppendLine("Declare @NIF varchar(50)");
            sBuilder.AppendLine("Declare @ActivationKey varchar(50)");
            sBuilder.AppendLine("Declare @IDModuleKey int");

            // The user-supplied strings arrive as parameters and are copied into local variables,
            // so the batch below can refer to one name throughout. The integer ids are written
            // straight into the SQL text.
            sBuilder.AppendLine("set @ModuleKey = @ModuleKeyValue");
            sBuilder.AppendLine("set @IDEmpresa =" + iIDEmpresa.ToString());
            // Spaces are stripped before the NIF is stored and compared. For example, "123 456
            // 789" is saved as "123456789".
            sBuilder.AppendLine("set @NIF =  REPLACE(@NIFValue, ' ' , '') ");
            sBuilder.AppendLine("set @ActivationKey = @ActivationKeyValue");
            sBuilder.AppendLine("set @IDModuleKey = " + iIDModuleKey);
            sBuilder.Append("");
            // The existence check and the insert both compare the NIF with all spaces removed, so
            // the same licence is not inserted twice when only the spacing of the NIF differs.
            sBuilder.AppendLine("IF not exists (select * from [FensatiaGestMaster].[dbo].[Licensa] where ModuleKey = @ModuleKey AND EmpresaID = @IDEmpresa ");
            sBuilder.AppendLine(" AND REPLACE(NIF, ' ', '') = @NIF AND ActivationKey = @ActivationKey AND IDModuleKey = @IDModuleKey )");
            sBuilder.AppendLine("begin");
            sBuilder.AppendLine("INSERT INTO [FensatiaGestMaster].[dbo].[Licensa]([ModuleKey],[EmpresaID],[NIF],[ActivationKey],[IsActive], IDModuleKey) ");
            sBuilder.Append(" VALUES ( @ModuleKey, @IDEmpresa, @NIF, @ActivationKey ");
            // IsActive is written into the SQL text as the literal 1 or 0 rather than passed as a
            // parameter. The same choice is made for the UPDATE branch below.
            if (bIsActive) {
                sBuilder.Append(", 1");
            }
            else {
                sBuilder.Append(", 0");
            }
            sBuilder.AppendLine(", @IDModuleKey )");
            sBuilder.AppendLine("End");
            sBuilder.AppendLine("ELSE BEGIN");
            sBuilder.AppendLine("UPDATE [FensatiaGestMaster].[dbo].[Licensa] ");
            sBuilder.Append("set [IsActive] = ");
            if (bIsActive) {
                sBuilder.AppendLine("1");
            }
            else {
                sBuilder.AppendLine("0");
            }
            // This WHERE compares the stored NIF as it is, while @NIF has its spaces removed. The
            // UPDATE therefore matches only rows whose stored NIF has no spaces. It also does not
            // filter on IDModuleKey, so it can change IsActive on every row with the same module
            // key, company, NIF and activation key.
            sBuilder.AppendLine("Where ModuleKey = @ModuleKey and EmpresaID = @IDEmpresa and NIF = @NIF and ActivationKey = @ActivationKey");
            sBuilder.AppendLine("END");

            DbCommand dbCommand = db.GetSqlStringCommand(sBuilder.ToString());
            db.AddInParameter(dbCommand, "@ModuleKeyValue", System.Data.DbType.String, sModuleKey ?? string.Empty);
            db.AddInParameter(dbCommand, "@NIFValue", System.Data.DbType.String, sNIF ?? string.Empty);
            db.AddInParameter(dbCommand, "@ActivationKeyValue", System.Data.DbType.String, sActivationKey ?? string.Empty);
            SQLExecuteNonQuery(db, dbCommand);
        }



        public static string GetActivationKey(string sNIF, int iIDEmpresa, string sModuleKey) {
            return GetActivationKey(_dbKGMaster, sNIF, iIDEmpresa, sModuleKey);
        }


        /// <summary>
        /// Returns the active activation key for this NIF, company and module key. When there is
        /// none, the batch may take the key of another company's active licence for the same
        /// module. That happens only when both companies share the same pinid and that pin matches
        /// the pattern tested below. Otherwise the result is null.
        /// </summary>
        public static string GetActivationKey(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sNIF, int iIDEmpresa, string sModuleKey) {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.Append(" Declare @ActivationKey nvarchar(50)");
            sBuilder.Append(" Declare @PinID int");
            // The NIF is compared with spaces removed on both sides, so stored and supplied values
            // match however they are spaced. If this subquery returns more than one row, SQL
            // Server raises an error, because the value is assigned with set.
            sBuilder.Append(" set @ActivationKey = (SELECT [ActivationKey] FROM [Licensa]  LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND REPLACE (NIF, ' ', '') = REPLACE(");
            sBuilder.Append("@NIF");
            sBuilder.Append(", ' ','') AND EmpresaID = ");
            sBuilder.Append(iIDEmpresa.ToString());
            sBuilder.Append(" AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append(")");

            // The fallback runs only when no key was found for this exact NIF and company.
            sBuilder.Append(" if(@ActivationKey is null) begin");

            sBuilder.Append(" if(" +
                            " exists (SELECT * FROM [Licensa] LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append(")) begin");

            // The company is taken with top 1 and no ORDER BY, so when several companies hold an
            // active licence for the module, which one is compared is not determined.
            sBuilder.Append(" set @PinID = (select pinid from empresas where empresaid = " +
                            "(SELECT top 1 empresaid FROM [Licensa] LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append("))");

            sBuilder.Append(" if( @PinID = (select pinid from empresas where empresaid = ");
            sBuilder.Append(iIDEmpresa.ToString());
            sBuilder.Append(") and exists(select pin from pin where pin like 'ABY8%' and pinID = @PinID)) begin"); // Detectar se o PIN é de demo. Só assim podemos passar para lá a licença do outro módulo.

            // top 1 without ORDER BY: with several active licences for the module, any one of
            // their keys may be returned.
            sBuilder.Append(" set @ActivationKey = (SELECT top 1 [ActivationKey] FROM [Licensa]  LEFT JOIN Modulos on Modulos.IDModule= Licensa.IDModuleKey " +
                            " WHERE IsActive = 1 AND Modulos.ModuleKey =");
            sBuilder.Append("@ModuleKey");
            sBuilder.Append(")");

            // The three end keywords close the null check, the exists check and the pin check, in
            // that order.
            sBuilder.Append(" end end end");
            sBuilder.Append(" select @ActivationKey as ActivationKey");

            DbCommand dbCommand = db.GetSqlStringCommand(sBuilder.ToString());
            db.AddInParameter(dbCommand, "@NIF", System.Data.DbType.String, sNIF ?? string.Empty);
            db.AddInParameter(dbCommand, "@ModuleKey", System.Data.DbType.String, sModuleKey ?? string.Empty);
            return SQLExecuteString(db, dbCommand);
        }



        public static void InsertTrialPin(string pin, string startDate, string endDate) {
        }

        /// <summary>
        /// Runs arbitrary SQL text against the licence master database and returns a single string
        /// result.
        /// </summary>
        public static string ExecuteSqlString(string sql) {
            DbCommand dbCommand = _dbKGMaster.GetSqlStringCommand(sql);
            return SQLExecuteString(_dbKGMaster, dbCommand);
        }

        public static void SQLExecuteNonQuery(string sql) {
            DbCommand dbCommand = _dbKGMaster.GetSqlStringCommand(sql);
            SQLExecuteNonQuery(_dbKGMaster, dbCommand);
        }

        public static string CalcPuk(string query) {
            return CalcPuk(_dbKGMaster, query);
        }

        public static string CalcPuk(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string query) {
            // The query text is run exactly as given through a new DataContext on the same
            // connection string. Only the first column of the first row is used, and
            // Converter.ToStr receives null when there are no rows.
            System.Data.Linq.DataContext dataContext = new System.Data.Linq.DataContext(db.ConnectionString);
            return Util.Converter.ToStr(dataContext.ExecuteQuery<string>(query).FirstOrDefault());
        }

        #endregion
    }

    public class ModuleDataAccess : BaseDataAccess {
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKGMaster = ConnectionManager.GetInstance().GetDatabase(OBROTRA.Util.Enums.EnumConnection.KGMaster);

        #region Methods


        public static void InsertModule(string sModuleKey, string sName, string sDescription) {
            InsertModule(_dbKGMaster, sModuleKey, sName, sDescription);
        }

        /// <summary>
        /// Null strings are stored as empty text. A second call with the same key inserts another
        /// row, because nothing here checks for an existing module.
        /// </summary>
        public static void InsertModule(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sModuleKey, string sName, string sDescription) {
            string sQuery = "INSERT INTO [FensatiaGestMaster].[dbo].[Modulos]([Name],[Description],[ModuleKey]) ";
            sQuery += " VALUES ( @Name, @Description, @ModuleKey";
            sQuery += " )";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCommand, "@Name", System.Data.DbType.String, sName ?? string.Empty);
            db.AddInParameter(dbCommand, "@Description", System.Data.DbType.String, sDescription ?? string.Empty);
            db.AddInParameter(dbCommand, "@ModuleKey", System.Data.DbType.String, sModuleKey ?? string.Empty);
            SQLExecuteNonQuery(db, dbCommand);

        }

        public static int GetIDModule(string sModuleKey) {
            return GetIDModule(_dbKGMaster, sModuleKey);
        }

        /// <summary>
        /// Looks the module up by key in the unqualified Modulos table on the licence master
        /// connection.
        /// </summary>
        public static int GetIDModule(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sModuleKey) {
            string sQuery = "SELECT IDModule FROM Modulos WHERE ModuleKey = @ModuleKey";

            System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(sQuery);
            db.AddInParameter(dbCommand, "@ModuleKey", System.Data.DbType.String, sModuleKey ?? string.Empty);
            return SQLExecuteScalar(db, dbCommand);
        }

        public static string ActivationKeyGet(string moduleKey, string nif) {
            return ActivationKeyGet(_dbKGMaster, moduleKey, nif);
        }

        public static string ActivationKeyGet(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string moduleKey, string nif) {

            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spActivationKeyGet");
            SPAddInParameter(db, dbCommand, "@ModuleKey", moduleKey);
            SPAddInParameter(db, dbCommand, "@NIF", nif);

            // The lookup rules, including any handling of spaces in the NIF, are those of
            // spActivationKeyGet, unlike GetActivationKey above.
            return SQLExecuteString(db, dbCommand);
        }

        #endregion
    }
}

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
