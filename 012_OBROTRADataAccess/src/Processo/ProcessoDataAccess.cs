/*
 * Reads and writes case records (the KLCase table) and their workflow status rows by building SQL
 * text and running it through the execution helpers inherited from BaseDataAccess. Every public
 * operation comes as a pair: a short overload that forwards to the shared static Database, and a
 * full overload that takes a Database and, for most writes, an optional DbTransaction. Numbers are
 * concatenated directly into the SQL. Strings pass through EscapeSql, and ID lists are rebuilt by
 * FormatIdRange. Inserts append an identity SELECT so the new key comes back as the scalar result,
 * and InsertObjectStatus chains two inserts through that key.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Processo
{
    /// <summary>
    /// All members are static, so the class is used without an instance. The SQL execution methods
    /// it calls come from BaseDataAccess.
    /// </summary>
    public class ProcessoDataAccess:BaseDataAccess
	{
        /// <summary>
        /// Resolved once, when the type is first initialised, and passed by every short overload
        /// below. If ConnectionManager throws here, the first use of the class fails with a
        /// TypeInitializationException.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public static DataSet GetAllCases()
        {
            return ProcessoDataAccess.GetAllCases(ProcessoDataAccess._dbOBROTRA);
        }

        /// <summary>
        /// The LEFT JOINs keep a case even when it has no entity, status or folder; those columns
        /// come back NULL. With no WHERE or ORDER BY, every case row is returned in whatever order
        /// the server produces.
        /// </summary>
        public static DataSet GetAllCases(Database db)
        {
            StringBuilder gSQLQuery = new StringBuilder();

            // The quoted aliases are the column captions seen by consumers of the DataSet. The
            // folder's InternalReference keeps its plain name, so it stays distinct from the
            // aliased case reference.
            gSQLQuery.Append("SELECT c.IDKLCase as Nº, c.InternalReference as [Ref. Interna], wost.StatusType as Estado, f.InternalReference, ");
            gSQLQuery.Append("e.Name, c.description FROM ");
            gSQLQuery.Append("KLCase c ");
            gSQLQuery.Append("LEFT JOIN EntityRoleEntity ere ON c.IDEntityRoleEntity = ere.IDEntityRoleEntity ");
            gSQLQuery.Append("LEFT JOIN Entity e ON ere.[IDEntity] = e.[IDEntity] ");            
            gSQLQuery.Append("LEFT JOIN WObjectStatus wos ON c.IDWCaseStatus = wos.IDWObjectStatus ");
            gSQLQuery.Append("LEFT JOIN WObjectStatusType wost ON wos.IDWObjectStatusType = wost.IDWObjectStatusType ");
            gSQLQuery.Append("LEFT JOIN KLFolder f ON f.IDKLFolder = c.IDKLFolder ");
            return SQLExecuteDataSet(db, gSQLQuery.ToString());
        }

        public static IDataReader GetCaseByID(int IDKLCase)
        {
            return GetCaseByID(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// Both KLCase and KLFolder have InternalReference, so the two are aliased
        /// CaseInternalReference and FolderInternalReference, and readers must use those names. The
        /// reader is returned open to the caller.
        /// </summary>
        public static IDataReader GetCaseByID(Database db, int IDKLCase)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            
            gSQLQuery.Append("SELECT c.IDKLCase, ");
            gSQLQuery.Append("c.IDKLFolder,  ");
            gSQLQuery.Append("c.IDKLSentence,  ");
            gSQLQuery.Append("c.IDEntityRoleEntity,  ");
            gSQLQuery.Append("c.IDWCaseStatus,  ");
            // IDWObjectType and StatusType are left unqualified, so their names must stay unique
            // across all the joined tables or the server rejects the query as ambiguous.
            gSQLQuery.Append("IDWObjectType,  ");
            gSQLQuery.Append("StatusType,  ");
            gSQLQuery.Append("c.IDKLCaseQuality,  ");
            gSQLQuery.Append("c.IDKLCaseParent,  ");
            gSQLQuery.Append("c.InternalReference as CaseInternalReference,  ");
            gSQLQuery.Append("c.ClientReference,  ");
            gSQLQuery.Append("c.Description,  ");
            gSQLQuery.Append("c.Date,  ");
            gSQLQuery.Append("c.Localization,  ");
            gSQLQuery.Append("c.SubLocalization,  ");
            gSQLQuery.Append("c.Prediction,  ");
            gSQLQuery.Append("c.ExtraJudicial,  ");
            gSQLQuery.Append("c.UrlFolder, ");
            gSQLQuery.Append("f.InternalReference as FolderInternalReference FROM ");
            gSQLQuery.Append("KLCase c ");
            gSQLQuery.Append("LEFT JOIN EntityRoleEntity ere ON c.IDEntityRoleEntity = ere.IDEntityRoleEntity ");
            gSQLQuery.Append("LEFT JOIN Entity e ON ere.[IDEntity] = e.[IDEntity] ");
            gSQLQuery.Append("LEFT JOIN WObjectStatus wos ON c.IDWCaseStatus = wos.IDWObjectStatus ");
            gSQLQuery.Append("LEFT JOIN WObjectStatusType wost ON wos.IDWObjectStatusType = wost.IDWObjectStatusType ");
            gSQLQuery.Append("LEFT JOIN KLFolder f ON f.IDKLFolder = c.IDKLFolder ");

            // The int is appended as plain digits; for example, 42 yields "WHERE IDKLCase = 42".
            gSQLQuery.Append("WHERE IDKLCase = " + IDKLCase);
            return SQLExecuteReader(db, gSQLQuery.ToString());
        }

        public static DataSet GetAllCourts()
        {
            return ProcessoDataAccess.GetAllCourts(ProcessoDataAccess._dbOBROTRA);

        }
        /// <summary>
        /// Lists entities that hold the court role, returning the EntityRoleEntity ID that case
        /// rows store in IDEntityRoleEntity.
        /// </summary>
        public static DataSet GetAllCourts(Database db)
        {
            StringBuilder gSQLQuery = new StringBuilder();


            gSQLQuery.Append("SELECT ere.IDEntityRoleEntity, e.Name FROM ");
            gSQLQuery.Append("Entity e ");
            gSQLQuery.Append("LEFT JOIN EntityRoleEntity ere ON e.[IDEntity] = ere.[IDEntity] ");
            gSQLQuery.Append("LEFT JOIN EntityRole er ON ere.IDEntityRole = er.IDEntityRole ");

            // Filtering on er after LEFT JOINs drops every entity without a matching role row, so
            // in effect the joins behave as inner joins. The enum is cast to its int value before
            // being appended.
            gSQLQuery.Append("WHERE er.IDEntityRole = " + (int)EntityRoleEnum.COURT);
            return SQLExecuteDataSet(db, gSQLQuery.ToString());
        }

        public static int InsertCase(int IDUser, DateTime CurrentDate, int IDKLFolder, int IDKLSentence, int IDEntityRoleEntity,
            int IDWCaseStatus, int IDKLCaseQuality, int IDKLCaseParent, string InternalReference,
            string ClientReference, string Description, DateTime Date, string Localization, string SubLocalitation, string Prediction, bool ExtraJudicial, string UrlFolder)
        {
            // Passing a null transaction makes the insert run on its own, outside any caller
            // transaction.
            return InsertCase(_dbOBROTRA, null, IDUser, CurrentDate, IDKLFolder, IDKLSentence, IDEntityRoleEntity,
            IDWCaseStatus, IDKLCaseQuality, IDKLCaseParent, InternalReference,
            ClientReference, Description, Date, Localization, SubLocalitation, Prediction, ExtraJudicial, UrlFolder);
        }

        /// <summary>
        /// The column list and the VALUES sequence must stay aligned one-for-one (17 of each);
        /// reordering either side silently stores values in the wrong columns. Returns the scalar
        /// produced by the trailing identity SELECT.
        /// </summary>
        public static int InsertCase(Database db, DbTransaction trans, int IDUser, DateTime CurrentDate, int IDKLFolder, int IDKLSentence, int IDEntityRoleEntity,
            int IDWCaseStatus, int IDKLCaseQuality, int IDKLCaseParent, string InternalReference,
            string ClientReference, string Description, DateTime Date, string Localization, string SubLocalitation, string Prediction, bool ExtraJudicial, string UrlFolder)
        {
            StringBuilder gSQLQuery = new StringBuilder();

            gSQLQuery.Append("INSERT INTO KLCase (CreatedByUser, CreateDate, IDKLFolder, ");
            gSQLQuery.Append("IDKLSentence, IDEntityRoleEntity , IDWCaseStatus, ");
            gSQLQuery.Append("IDKLCaseQuality, IDKLCaseParent, InternalReference, ");
            gSQLQuery.Append("ClientReference, Description, Date, Localization, ");
            gSQLQuery.Append("SubLocalization, Prediction, ExtraJudicial, UrlFolder ) VALUES(");

            gSQLQuery.Append(IDUser + ", ");
            // Only the first value has no leading comma; every value after it starts with ", ", so
            // new columns must follow that pattern.
            gSQLQuery.Append("'" + DBUtils.FormatDate(CurrentDate) + "'");

            // Both -1 and 0 mean "no reference" and are stored as NULL. For example, IDKLFolder 0
            // appends ", NULL" and IDKLFolder 15 appends ", 15". The same rule applies to the five
            // ID columns that follow.
            if (IDKLFolder == -1 || IDKLFolder ==0)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", " + IDKLFolder);

            if (IDKLSentence == -1 || IDKLSentence == 0)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", " + IDKLSentence);

            if (IDEntityRoleEntity == -1 || IDEntityRoleEntity == 0)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", " + IDEntityRoleEntity);

            if (IDWCaseStatus == -1 || IDWCaseStatus == 0)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", " + IDWCaseStatus);

            if (IDKLCaseQuality == -1 || IDKLCaseQuality == 0)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", " + IDKLCaseQuality);

            if (IDKLCaseParent == -1 || IDKLCaseParent == 0)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", " + IDKLCaseParent);

            // InternalReference and Description become NULL only when they equal "". The other
            // text fields become NULL only when they are null, so for those an empty string is
            // stored as empty text.
            if (InternalReference == "")
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(InternalReference) + "'");

            // A null value here becomes SQL NULL, but an empty string is written as ''.
            if (ClientReference == null)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(ClientReference) + "'");

            if (Description == "")
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(Description) + "'");

            // The case date is always written and is never NULL.
            gSQLQuery.Append(", '" + DBUtils.FormatDate(Date) + "'");

            if (Localization == null)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(Localization) + "'");

            if (SubLocalitation == null)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(SubLocalitation) + "'");

            if (Prediction == null)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(Prediction) + "'");

            // The flag is written as the string 'True' or 'False', which SQL Server converts to a
            // bit value.
            if (ExtraJudicial)
                gSQLQuery.Append(", 'True'");
            else
                gSQLQuery.Append(", 'False'");

            if (UrlFolder == null)
                gSQLQuery.Append(", NULL");
            else
                gSQLQuery.Append(", '" + EscapeSql(UrlFolder) + "'");

            gSQLQuery.Append(")");
            // @@IDENTITY gives the last identity value generated in the session, including one
            // generated by a trigger. Its int value is the scalar this batch returns.
            gSQLQuery.Append(" select cast(@@IDENTITY as int)");


            // A non-null transaction makes the insert part of the caller's unit of work.
            if (trans != null)
                return SQLExecuteScalar(db, trans, gSQLQuery.ToString());
            else
                return SQLExecuteScalar(db, gSQLQuery.ToString());
        }

        public static DataSet GetAllCasesWithoutFolder()
        {
            return ProcessoDataAccess.GetAllCasesWithoutFolder(ProcessoDataAccess._dbOBROTRA);
        }

        /// <summary>
        /// Returns the same columns as GetAllCasesByFolderDS, but only for cases with no folder, so
        /// the joined f.InternalReference is always NULL. Both InternalReference columns come back
        /// unaliased, and DataSet filling renames the second one (to InternalReference1).
        /// </summary>
        public static DataSet GetAllCasesWithoutFolder(Database db)
        {
           StringBuilder gSQLQuery = new StringBuilder();

            gSQLQuery.Append("SELECT c.IDKLCase, c.InternalReference, wost.StatusType, f.InternalReference, ");
            gSQLQuery.Append("e.Name, c.description FROM ");
            gSQLQuery.Append("KLCase c ");
            gSQLQuery.Append("LEFT JOIN EntityRoleEntity ere ON c.IDEntityRoleEntity = ere.IDEntityRoleEntity ");
            gSQLQuery.Append("LEFT JOIN Entity e ON ere.[IDEntity] = e.[IDEntity] ");
            gSQLQuery.Append("LEFT JOIN WObjectStatus wos ON c.IDWCaseStatus = wos.IDWObjectStatus ");
            gSQLQuery.Append("LEFT JOIN WObjectStatusType wost ON wos.IDWObjectStatusType = wost.IDWObjectStatusType ");
            gSQLQuery.Append("LEFT JOIN KLFolder f ON f.IDKLFolder = c.IDKLFolder ");
            gSQLQuery.Append("WHERE c.IDKLFolder is NULL ");            
            return SQLExecuteDataSet(db, gSQLQuery.ToString());
        }

        public static int InsertObjectStatus(int IDUser, DateTime Date, int IDKLCase, int StatusType)
        {
            return InsertObjectStatus(_dbOBROTRA, null, IDUser, Date, IDKLCase, StatusType);
        }

        /// <summary>
        /// Creates a WObject row for the case and then a WObjectStatus row pointing to it. Returns
        /// the identity of the WObjectStatus row, not of the WObject.
        /// </summary>
        public static int InsertObjectStatus(Database db, DbTransaction trans, int IDUser, DateTime Date, int IDKLCase, int StatusType)
        {
            int result;
            StringBuilder gSQLQuery = new StringBuilder();
       
                gSQLQuery.Append("INSERT INTO WObject (CreatedByUser, CreateDate, IDRegister, ");
            gSQLQuery.Append("IDWObjectType, IDWClass) VALUES( ");

            gSQLQuery.Append(IDUser + ", ");
            gSQLQuery.Append("'" + OBROTRA.Util.DBUtils.FormatDate(Date) + "'");
            gSQLQuery.Append(", " + IDKLCase);
            // The case class value is written to both IDWObjectType and IDWClass.
            gSQLQuery.Append(", " + (int)WClassTypeEnum.CASE);
            gSQLQuery.Append(", " + (int)WClassTypeEnum.CASE);

            gSQLQuery.Append(") ");
            gSQLQuery.Append(" select cast(@@IDENTITY as int)");
            // The first insert must run first, because its identity result becomes the IDWobject
            // of the status row.
            if (trans != null)

                result = SQLExecuteScalar(db, trans, gSQLQuery.ToString());
            else
                result = SQLExecuteScalar(db, gSQLQuery.ToString());

                // Without a transaction the two inserts commit separately, and a failure here
                // leaves the WObject row in place. Pass a transaction so both commit or roll back
                // together.
                gSQLQuery = new StringBuilder();
                gSQLQuery.Append("INSERT INTO WObjectStatus (CreatedByUser, CreateDate, IDWobject, ");
                gSQLQuery.Append("IDWObjectStatusType) VALUES(");
                gSQLQuery.Append(IDUser + ", ");
                gSQLQuery.Append("'" + OBROTRA.Util.DBUtils.FormatDate(Date) + "'");

                gSQLQuery.Append(", " + result);
                gSQLQuery.Append(", " + StatusType);

                gSQLQuery.Append(")");
                gSQLQuery.Append(" select cast(@@IDENTITY as int)");
                if (trans != null)
                    return SQLExecuteScalar(db, trans, gSQLQuery.ToString());
                else
                    return SQLExecuteScalar(db, gSQLQuery.ToString());
        }

        public static int GetIDSubStatus(int status, string substatus)
        {
            return GetIDSubStatus(_dbOBROTRA, null, status, substatus);
        }

        /// <summary>
        /// Looks up the WObjectStatusType ID whose object type is status and whose text is
        /// substatus. The result is the scalar returned by SQLExecuteScalar.
        /// </summary>
        public static int GetIDSubStatus(Database db, DbTransaction trans, int status, string substatus)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            
            gSQLQuery.Append("SELECT IDWObjectStatusType FROM WObjectStatusType ");

            // The text is compared as a quoted literal after quote doubling; for example, A'B
            // becomes 'A''B'.
            gSQLQuery.Append("WHERE IDWObjectType = " + status + " AND StatusType = '" + EscapeSql(substatus) + "'");
            
            return SQLExecuteScalar(db, gSQLQuery.ToString());
        }

        public static void UpdateKLCaseStatus(int SubStatus, int IDKLCase)
        {
            UpdateKLCaseStatus(_dbOBROTRA, null, SubStatus, IDKLCase);
        }


        /// <summary>
        /// The joins in this class match IDWCaseStatus against WObjectStatus.IDWObjectStatus, so
        /// the value stored here is read back as a status-row ID.
        /// </summary>
        public static void UpdateKLCaseStatus(Database db, DbTransaction trans, int SubStatus, int IDKLCase)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("UPDATE KLCase ");
            gSQLQuery.Append("SET IDWCaseStatus = " + SubStatus );
            gSQLQuery.Append(" WHERE IDKLCase = " + IDKLCase);

            if(trans != null)
                SQLExecuteNonQuery(db, trans, gSQLQuery.ToString());
            else
                SQLExecuteNonQuery(db, gSQLQuery.ToString());
        }

        public static void UpdateFolderCaseByRange(string sInclauseRange, int IDKLCase)
        {
            ProcessoDataAccess.UpdateFolderCaseByRange(_dbOBROTRA, sInclauseRange, IDKLCase);
        }

        /// <summary>
        /// Moves every listed case into one folder: the IDKLCase argument is written to IDKLFolder.
        /// For example, range "(3, 7)" with 9 gives "UPDATE KLCase SET IDKLFolder = 9 WHERE
        /// IDKLCase IN (3,7)".
        /// </summary>
        public static void UpdateFolderCaseByRange(Database db, string sInclauseRange, int IDKLCase)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("UPDATE KLCase ");
            gSQLQuery.Append("SET IDKLFolder = " + IDKLCase);
            // FormatIdRange runs while the SQL is still being built, so a malformed range throws
            // before anything is executed and no row is changed.
            gSQLQuery.Append(" WHERE IDKLCase IN " + FormatIdRange(sInclauseRange));
            SQLExecuteNonQuery(ProcessoDataAccess._dbOBROTRA, gSQLQuery.ToString());
        }

        public static void ResetFolderCase(int IDKLCase)
        {
            ProcessoDataAccess.ResetFolderCase(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// Clears the case's folder, after which the case appears in GetAllCasesWithoutFolder.
        /// </summary>
        public static void ResetFolderCase(Database db, int IDKLCase)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("UPDATE KLCase ");
            gSQLQuery.Append("SET IDKLFolder = NULL");
            gSQLQuery.Append(" WHERE IDKLCase = " + IDKLCase);
            SQLExecuteNonQuery(ProcessoDataAccess._dbOBROTRA, gSQLQuery.ToString());
        }

        public static IDataReader GetAllCasesByFolder(int IDKLFolder)
        {
            return GetAllCasesByFolder(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Reads ID and reference from the KL_Case table for one folder, with no ordering; the
        /// reader is returned open.
        /// </summary>
        public static IDataReader GetAllCasesByFolder(Database db, int IDKLFolder)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("SELECT IDKLCase, InternalReference ");
            gSQLQuery.Append("FROM KL_Case ");
            gSQLQuery.Append("WHERE IDKLFolder = " + IDKLFolder );
            return SQLExecuteReader(db, gSQLQuery.ToString());
        }

        public static IDataReader HKLGetAllCasesByFolder(int IDKLFolder)
        {
            return HKLGetAllCasesByFolder(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// IDKLCase is returned twice, the second time under the alias ProcessoID, and the
        /// reference is aliased ReferenciaInterna. Rows come sorted by case ID, ascending.
        /// </summary>
        public static IDataReader HKLGetAllCasesByFolder(Database db, int IDKLFolder)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("SELECT IDKLCase, IDKLCase as ProcessoID,");
            gSQLQuery.Append(" InternalReference as ReferenciaInterna, IDKLCaseQuality");
            gSQLQuery.Append(" FROM KLCase");
            gSQLQuery.Append(" WHERE IDKLFolder = " + IDKLFolder);
            gSQLQuery.Append(" order by IDKLCase");
            return SQLExecuteReader(db, gSQLQuery.ToString());
        }

        public static DataSet GetAllCasesByFolderDS(int IDKLFolder)
        {
            return ProcessoDataAccess.GetAllCasesByFolderDS(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Same columns and joins as GetAllCasesWithoutFolder, restricted to a single folder.
        /// </summary>
        public static DataSet GetAllCasesByFolderDS(Database db, int IDKLFolder)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            
            gSQLQuery.Append("SELECT c.IDKLCase, c.InternalReference, wost.StatusType, f.InternalReference, ");
            gSQLQuery.Append("e.Name, c.description FROM ");
            gSQLQuery.Append("KLCase c ");
            gSQLQuery.Append("LEFT JOIN EntityRoleEntity ere ON c.IDEntityRoleEntity = ere.IDEntityRoleEntity ");
            gSQLQuery.Append("LEFT JOIN Entity e ON ere.[IDEntity] = e.[IDEntity] ");            
            gSQLQuery.Append("LEFT JOIN WObjectStatus wos ON c.IDWCaseStatus = wos.IDWObjectStatus ");
            gSQLQuery.Append("LEFT JOIN WObjectStatusType wost ON wos.IDWObjectStatusType = wost.IDWObjectStatusType ");
            gSQLQuery.Append("LEFT JOIN KLFolder f ON f.IDKLFolder = c.IDKLFolder ");
            gSQLQuery.Append("WHERE c.IDKLFolder = " + IDKLFolder);
            
            return SQLExecuteDataSet(db, gSQLQuery.ToString());
        }

        public static DataSet HKLGetAllCasesByFolderDS(int IDKLFolder)
        {
               return HKLGetAllCasesByFolderDS(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Calls the stored procedure spHKLGetAllCasesByFolderDS with the folder ID bound as an
        /// Int32 parameter rather than concatenated into the SQL. It runs through the Enterprise
        /// Library Database directly instead of the base-class helpers.
        /// </summary>
        public static DataSet HKLGetAllCasesByFolderDS(Database db, int IDKLFolder)
        {
            DbCommand cmd = db.GetStoredProcCommand("spHKLGetAllCasesByFolderDS");

            db.AddInParameter(cmd, "@IDKLFolder", DbType.Int32, IDKLFolder);

            return db.ExecuteDataSet(cmd);
        }

        public static void UpdateKLCase(int IDUser, DateTime Date, int IDKLCase, int IDKLFolder, int IDKLSentence, int IDEntityRoleEntity,
            int IDWCaseStatus, int IDKLCaseQuality, int IDKLCaseParent, string InternalReference,
            string ClientReference, string Description, DateTime KLCaseDate, string Localization, string SubLocalization, string Prediction, bool ExtraJudicial, string UrlFolder)
        {
            UpdateKLCase(_dbOBROTRA, null, IDUser, Date, IDKLCase, IDKLFolder, IDKLSentence, IDEntityRoleEntity,
             IDWCaseStatus, IDKLCaseQuality, IDKLCaseParent, InternalReference,
             ClientReference, Description, KLCaseDate, Localization, SubLocalization, Prediction, ExtraJudicial, UrlFolder);
        }

        /// <summary>
        /// -1 leaves an ID column unchanged, but 0 is written as 0, unlike InsertCase, where 0
        /// becomes NULL. Text columns are skipped when null or empty. The case date and
        /// ExtraJudicial are always written.
        /// </summary>
        public static void UpdateKLCase(Database db, DbTransaction trans, int IDUser, DateTime Date, int IDKLCase, int IDKLFolder, int IDKLSentence, int IDEntityRoleEntity,
            int IDWCaseStatus, int IDKLCaseQuality, int IDKLCaseParent, string InternalReference,
            string ClientReference, string Description, DateTime KLCaseDate, string Localization, string SubLocalization, string Prediction, bool ExtraJudicial, string UrlFolder)
        {
            StringBuilder gSQLQuery = new StringBuilder();

            gSQLQuery.Append("UPDATE KLCase SET ");

            // ModifiedByUser is always present and always first, which lets every later optional
            // clause start with ", " without producing a dangling comma.
            gSQLQuery.Append("ModifiedByUser = " + IDUser);
            gSQLQuery.Append(", ModifyDate = '" + DBUtils.FormatDate(Date) + "'");
              
            if(IDKLFolder != -1)
                gSQLQuery.Append(", IDKLFolder = " + IDKLFolder );
            
            if(IDKLSentence != -1)
                gSQLQuery.Append(", IDKLSentence = " + IDKLSentence );
            
            if(IDEntityRoleEntity != -1) 
                gSQLQuery.Append(", IDEntityRoleEntity = " + IDEntityRoleEntity );
       
            if(IDKLCaseQuality != -1)
                gSQLQuery.Append(", IDKLCaseQuality = " + IDKLCaseQuality);

            if(IDKLCaseParent != -1)
                gSQLQuery.Append(", IDKLCaseParent = " + IDKLCaseParent );

            if (InternalReference != "" && InternalReference != null)
                gSQLQuery.Append(", InternalReference = '" + EscapeSql(InternalReference) + "'");

            // ClientReference is skipped when it is null or empty.
            if (ClientReference != "" && ClientReference != null)
                gSQLQuery.Append(", ClientReference = '" + EscapeSql(ClientReference) + "'");

            if (Description != "" && Description != null)
                gSQLQuery.Append(", Description = '" + EscapeSql(Description) + "'");

            gSQLQuery.Append(", Date = '" + DBUtils.FormatDate(KLCaseDate) + "'" );

            if (Localization != "" && Localization != null)
                gSQLQuery.Append(", Localization = '" + EscapeSql(Localization) + "'");

            if (SubLocalization != "" && SubLocalization != null)
                gSQLQuery.Append(", SubLocalization = '" + EscapeSql(SubLocalization) + "'");

            if (Prediction != "" && Prediction != null)
                gSQLQuery.Append(", Prediction = '" + EscapeSql(Prediction) + "'");

            if (ExtraJudicial)
                gSQLQuery.Append(", ExtraJudicial = 'True'");
            else
                gSQLQuery.Append(", ExtraJudicial = 'False'");

            // UrlFolder is skipped only when null, so an empty string overwrites the stored value
            // with empty text.
            if (UrlFolder != null)
                gSQLQuery.Append(", UrlFolder = '" + EscapeSql(UrlFolder) + "'");


              // Without this clause every KLCase row would be updated.
              gSQLQuery.Append(" WHERE IDKLCase = " + IDKLCase );


              if(trans != null)
                  SQLExecuteNonQuery(db, trans, gSQLQuery.ToString());
              else
                  SQLExecuteNonQuery(db, gSQLQuery.ToString());
        }

        public static void UpdateCaseStatus(int IDUser, DateTime Date, int IDWObjectStatus, int newStatus)
        {
            UpdateCaseStatus(_dbOBROTRA, null, IDUser, Date, IDWObjectStatus, newStatus);
        }

        /// <summary>
        /// Changes the type of an existing WObjectStatus row, found by its own ID rather than by
        /// case ID. newStatus is a WObjectStatusType ID, such as the value returned by
        /// GetIDSubStatus, and the row also gets the modifying user and date.
        /// </summary>
        public static void UpdateCaseStatus(Database db, DbTransaction trans, int IDUser, DateTime Date, int IDWObjectStatus, int newStatus)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("UPDATE WObjectStatus SET ");

            gSQLQuery.Append("ModifiedByUser = " + IDUser);
            gSQLQuery.Append(", ModifyDate = '" + DBUtils.FormatDate(Date) + "'");

              gSQLQuery.Append(", IDWObjectStatusType = " + newStatus);
                   gSQLQuery.Append(" WHERE  IDWObjectStatus= " + IDWObjectStatus );


                   if(trans != null)
                       SQLExecuteNonQuery(db, trans, gSQLQuery.ToString());
                   else
                       SQLExecuteNonQuery(db, gSQLQuery.ToString());
        }

        public static DataSet GetAllKL_Processo(int iIDKLFolder, int clienteID)
        {
            return ProcessoDataAccess.GetAllKL_Processo(_dbOBROTRA, iIDKLFolder, clienteID);
        }

        /// <summary>
        /// Filters KL_Processo by DossierID, which receives the folder argument, and by client.
        /// Rows are ordered by IDKLCase even though that column is not selected.
        /// </summary>
        public static DataSet GetAllKL_Processo(Database db, int iIDKLFolder, int clienteID)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            
            gSQLQuery.Append(" SELECT DossierID, Descricao ");
            gSQLQuery.Append(" FROM KL_Processo ");
            gSQLQuery.Append(" WHERE  DossierID = " + iIDKLFolder);
            gSQLQuery.Append(" AND  ClienteID = " + clienteID);
            gSQLQuery.Append(" ORDER BY IDKLCase");
            
            return SQLExecuteDataSet(db, gSQLQuery.ToString());

        }

        public static string GetKL_ProcessoIntRefByID(int iIDKLCase)
        {
            return GetKL_ProcessoIntRefByID(_dbOBROTRA, iIDKLCase);
        }

        /// <summary>
        /// Returns the ReferenciaInterna of one KL_Processo row as the string produced by
        /// SQLExecuteString.
        /// </summary>
        public static string GetKL_ProcessoIntRefByID(Database db, int iIDKLCase)
        {
            StringBuilder gSQLQuery = new StringBuilder();
            gSQLQuery.Append("SELECT ReferenciaInterna ");
            gSQLQuery.Append("FROM KL_Processo ");
            gSQLQuery.Append("WHERE IDKLCase = " + iIDKLCase);
            
            return SQLExecuteString(db, gSQLQuery.ToString());
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. A null stays null, and "'" + null + "'" then yields ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds an IN list from integers only. For example, " (3, 7,12) " is trimmed, one outer
        /// pair of parentheses is removed, and the pieces are split and parsed, giving "(3,7,12)".
        /// Parentheses in the input are optional. A null range throws on Trim.
        /// </summary>
        private static string FormatIdRange(string range)
        {
            string inner = range.Trim();
            if (inner.StartsWith("(") && inner.EndsWith(")"))
                inner = inner.Substring(1, inner.Length - 2);

            string[] parts = inner.Split(',');
            StringBuilder sb = new StringBuilder("(");
            for (int i = 0; i < parts.Length; i++)
            {
                // NumberStyles.Integer allows surrounding whitespace and a leading sign, so "-4"
                // passes. An empty or non-numeric piece throws FormatException, and a value
                // outside the Int32 range throws OverflowException.
                int id = int.Parse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                // A comma goes before every ID except the first, so the list never ends with a
                // trailing comma.
                if (i > 0)
                    sb.Append(",");
                sb.Append(id.ToString(CultureInfo.InvariantCulture));
            }
            sb.Append(")");
            return sb.ToString();
        }

	}
}
