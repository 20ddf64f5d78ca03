/*
 * Wraps the agreement stored procedures and two direct queries behind static methods. Most calls
 * come as a pair: an overload without a Database that forwards the class-wide _dbOBROTRA, and an
 * overload taking a Database that builds a DbCommand, binds parameters with
 * BaseDataAccess.SPAddInParameter and runs it through an executor. Results come back as an
 * IDataReader, a DataSet or an int scalar. For GetKLAgreement the result is an objKLAgreement
 * mapped through LINQ to SQL. Insert writes the new key back into the object it is given, so that
 * object can then go to Update. Update and Delete turn any exception into false, while Insert and
 * the query methods have no catch of their own.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Linq;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Agreement;
using Microsoft.Practices.EnterpriseLibrary.Data;


namespace OBROTRA.DataAccess.Agreement
{
    public partial class KLAgreementDataAccess : BaseDataAccess
    {
        #region Static Fields
        /// <value>Database access with <see cref="OBROTRA.Util.ConnectionManager.DBKSIInstance()"/></value>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion Z. Shared Fields

        #region Shared Methods

        #region Load / Get
        #region LoadKLAgreementByID
        /// <summary>
        /// Retrieves KLAgreement by its Id.
        /// </summary>
        /// <param name="IDKLAgreement">The Id</param>
        /// <returns>A IDataReader object</returns>
        public static IDataReader LoadKLAgreementByID(int IDKLAgreement)
        {
            // Uses the static _dbOBROTRA captured at class load, shared by every parameterless
            // overload in this class.
            return KLAgreementDataAccess.LoadKLAgreementByID(_dbOBROTRA, IDKLAgreement);
        }

        /// <summary>
        /// Retrieves KLAgreement by its Id.
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <param name="IDKLAgreement">The Id</param>
        /// <returns>A IDataReader object</returns>
        public static IDataReader LoadKLAgreementByID(Database db, int IDKLAgreement)
        {
            // Parameters below are added by name, so each name must match a parameter the
            // procedure declares.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementGetByID");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", IDKLAgreement);

            // The reader covers whatever rows spKLAgreementGetByID returns for the id, and the
            // caller must read and dispose it.
            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion LoadKLAgreementByID

        #region GetKLAgreementPKIByID
        /// <summary>
        /// The period start is nullable while the period end is required, unlike
        /// GetPKIProducedHours, where both bounds are nullable.
        /// </summary>
        public static IDataReader GetKLAgreementPKIByID(int IDKLAgreement, string sPKIName, DateTime? startDate, DateTime endDate)
        {
            return KLAgreementDataAccess.GetKLAgreementPKIByID(_dbOBROTRA, IDKLAgreement, sPKIName, startDate, endDate);
        }

        /// <summary>
        /// sPKIName and a possibly null startDate are passed to SPAddInParameter unchanged, and no
        /// default is substituted at this level.
        /// </summary>
        public static IDataReader GetKLAgreementPKIByID(Database db, int IDKLAgreement, string sPKIName, DateTime? startDate, DateTime endDate)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementPKIGetByID");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", IDKLAgreement);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@PKIName", sPKIName);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@StartPeriod", startDate);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@EndPeriod", endDate);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion GetKLAgreementPKIByID

        #region GetPKIProducedHours

        /// <summary>
        /// Both period bounds may be null here and are forwarded unchanged to the Database
        /// overload.
        /// </summary>
        public static IDataReader GetPKIProducedHours(int IDKLAgreement, DateTime? startDate, DateTime? endDate)
        {
            return KLAgreementDataAccess.GetPKIProducedHours(_dbOBROTRA, IDKLAgreement, startDate, endDate);
        }

        public static IDataReader GetPKIProducedHours(Database db, int IDKLAgreement, DateTime? startDate, DateTime? endDate)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementPKIGetProducedHoursByID");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", IDKLAgreement);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@StartPeriod", startDate);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@EndPeriod", endDate);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion GetPKIProducedHours

        #region CanCReateAgreement

        /// <summary>
        /// Returns the int the procedure yields, and this layer attaches no meaning to it, so
        /// callers must interpret the value.
        /// </summary>
        public static int CanCreateAgreement(int IDKLAgreement, int IDEntityCustomer, int IDWObjectStatusType, int InvoiceFrequency,
                                             int IDKLLawArea, int IDKLAgreementType)
        {
            return KLAgreementDataAccess.CanCreateAgreement(_dbOBROTRA, IDKLAgreement, IDEntityCustomer, IDWObjectStatusType, InvoiceFrequency,
                                                            IDKLLawArea, IDKLAgreementType);
        }

        /// <summary>
        /// InvoiceFrequency arrives here already as an int, whereas Insert and Update cast the
        /// agreement's InvoiceFrequency property before binding it.
        /// </summary>
        public static int CanCreateAgreement(Database db, int IDKLAgreement, int IDEntityCustomer, int IDWObjectStatusType, int InvoiceFrequency,
                                             int IDKLLawArea, int IDKLAgreementType)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCanCreateAgreement");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", IDKLAgreement);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDEntityCustomer", IDEntityCustomer);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDWObjectStatusType", IDWObjectStatusType);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceFrequency", InvoiceFrequency);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLLawArea", IDKLLawArea);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreementType", IDKLAgreementType);

            // The scalar from spCanCreateAgreement becomes the method's int result as is.
            return KLAgreementDataAccess.SQLExecuteScalar(db, dbCommand);
        }
        #endregion CanCReateAgreement
        #endregion Load

        #region Insert
        /// <summary>
        /// Forwards to the Database overload with the shared _dbOBROTRA, and the passed
        /// objKLAgreement is modified by that call.
        /// </summary>
        public static bool Insert(objKLAgreement objKLAgreement, int IDUser)
        {
            return KLAgreementDataAccess.Insert(_dbOBROTRA, objKLAgreement, IDUser);
        }

        public static bool Insert(Database db, objKLAgreement myKLAgreementProps, int IDUser)
        {
                DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementInsert");

                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDEntityCustomer", myKLAgreementProps.IDEntityCustomer);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@AgreementObject", myKLAgreementProps.AgreementObject);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLLawArea", myKLAgreementProps.IDKLLawArea);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreementType", myKLAgreementProps.IDKLAgreementType);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@FixedValue", myKLAgreementProps.FixedValue);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@ActionValue", myKLAgreementProps.ActionValue);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@RecoveryValue", myKLAgreementProps.RecoveryValue);
                // InvoiceFrequency is cast to int, so its numeric value is what gets bound.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceFrequency", (int)myKLAgreementProps.InvoiceFrequency);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceDay", myKLAgreementProps.InvoiceDay);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceDescription", myKLAgreementProps.InvoiceDescription);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IncludePeriodExpenses", myKLAgreementProps.IncludePeriodExpenses);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDContractFile", myKLAgreementProps.IDContractFile);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDWObjectStatusType", myKLAgreementProps.IDStatus);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLInvoiceType", myKLAgreementProps.IDKLInvoiceType);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@CreatedByUser", IDUser);
                // On insert the folders are always bound, flattened into one argument by
                // DBUtils.BuildInclauseRange, whereas Update binds them only when IsFoldersLoaded
                // is set.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InClauseFolders", DBUtils.BuildInclauseRange(myKLAgreementProps.AssociatedFolders));
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitHours", myKLAgreementProps.LimitHours);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitMonthlyFolders", myKLAgreementProps.LimitMonthlyFolders);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitMonthlyCases", myKLAgreementProps.LimitMonthlyCases);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitActiveCases", myKLAgreementProps.LimitActiveCases);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitHoursValueNotCumulate", myKLAgreementProps.LimitHoursValueNotCumulate);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@StartDate", myKLAgreementProps.StartDate);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@EndDate", myKLAgreementProps.EndDate);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@AgreementDurationDays", myKLAgreementProps.AgreementDurationDays);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDCurrency", myKLAgreementProps.IDCurrency);

                    // The scalar returned by spKLAgreementInsert is stored as the object's
                    // IDKLAgreement, so the same instance then carries the key that Update binds
                    // as @IDKLAgreement.
                    myKLAgreementProps.IDKLAgreement = KLAgreementDataAccess.SQLExecuteScalar(db, dbCommand);

                // Reached only when execution did not throw, so true means the procedure ran, not
                // that a particular key was produced.
                return true;
        }
        #endregion Insert

        #region Update

        #region GetAll
        /// <summary>
        /// Retrieves all KLAgreement rows from KLAgreement table.
        /// </summary>
        /// <returns>A DataSet object</returns>
        public static DataSet GetAllKLAgreement()
        {
            // Forwards the shared _dbOBROTRA.
            return KLAgreementDataAccess.GetAllKLAgreement(_dbOBROTRA);
        }

        /// <summary>
        /// Retrieves all KLAgreement rows from KLAgreement table.
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <returns>A DataSet object</returns>
        public static DataSet GetAllKLAgreement(Database db)
        {
            // The procedure takes no parameters, and the whole result is buffered into a DataSet
            // before the method returns.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementGetAll");
            return KLAgreementDataAccess.SQLExecuteDataSet(db, dbCommand);
        }
        #endregion GetAllKLAgreement
        #region Update
        /// <summary>
        /// Forwards to the Database overload, which reports a failure as false rather than as an
        /// exception.
        /// </summary>
        public static bool Update(objKLAgreement objKLAgreement, int IDUser)
        {
            return KLAgreementDataAccess.Update(_dbOBROTRA, objKLAgreement, IDUser);
        }

        public static bool Update(Database db, objKLAgreement myKLAgreementProps, int IDUser)
        {
            // The catch below takes every exception, including ones raised while building the
            // command, and turns it into false, so the cause is not visible to callers.
            try
            {
                DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementUpdate");

                // IDKLAgreement selects the row to update; for an object that went through Insert,
                // this is the key written back there.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", myKLAgreementProps.IDKLAgreement);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDEntityCustomer", myKLAgreementProps.IDEntityCustomer);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@AgreementObject", myKLAgreementProps.AgreementObject);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLLawArea", myKLAgreementProps.IDKLLawArea);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreementType", myKLAgreementProps.IDKLAgreementType);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@FixedValue", myKLAgreementProps.FixedValue);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@ActionValue", myKLAgreementProps.ActionValue);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@RecoveryValue", myKLAgreementProps.RecoveryValue);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceFrequency", (int)myKLAgreementProps.InvoiceFrequency);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceDay", myKLAgreementProps.InvoiceDay);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceDescription", myKLAgreementProps.InvoiceDescription);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IncludePeriodExpenses", myKLAgreementProps.IncludePeriodExpenses);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDContractFile", myKLAgreementProps.IDContractFile);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDWObjectStatusType", myKLAgreementProps.IDStatus);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLInvoiceType", myKLAgreementProps.IDKLInvoiceType);
                // The acting user is recorded as @ModifiedByUser, where Insert uses
                // @CreatedByUser.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@ModifiedByUser", IDUser);

                // When IsFoldersLoaded is false, @InClauseFolders is left off the command entirely
                // rather than sent as an empty list.
                if (myKLAgreementProps.IsFoldersLoaded)
                {
                    BaseDataAccess.SPAddInParameter(db, dbCommand, "@InClauseFolders", DBUtils.BuildInclauseRange(myKLAgreementProps.AssociatedFolders));
                }
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitHours", myKLAgreementProps.LimitHours);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitMonthlyFolders", myKLAgreementProps.LimitMonthlyFolders);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitMonthlyCases", myKLAgreementProps.LimitMonthlyCases);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitActiveCases", myKLAgreementProps.LimitActiveCases);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@LimitHoursValueNotCumulate", myKLAgreementProps.LimitHoursValueNotCumulate);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@StartDate", myKLAgreementProps.StartDate);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@EndDate", myKLAgreementProps.EndDate);
                // The three SetFolder* values are bound only on update, and Insert has no
                // counterpart for them.
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@SetFolderClose", myKLAgreementProps.SetFolderClose);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@SetFolderNotAgreementAlways", myKLAgreementProps.SetFolderNotAgreementAlways);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@SetFolderNotAgreementDate", myKLAgreementProps.SetFolderNotAgreementDate);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@AgreementDurationDays", myKLAgreementProps.AgreementDurationDays);
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDCurrency", myKLAgreementProps.IDCurrency);

                // The non-query result is not inspected, so true below means no exception was
                // thrown, not that a row matched IDKLAgreement.
                BaseDataAccess.SQLExecuteNonQuery(db, dbCommand);

                return true;
            }
            catch
            {
                // Every exception from the try block ends here, and the method reports false with
                // no further detail.
                return false;
            }
        }
        #endregion Update

        #region GetAll
        #region GetAllKLAgreementFoldersByID
        /// <summary>
        /// Retrieves all folders associated with a KLAgreement.
        /// </summary>
        /// <param name="IDKLAgreement">Agreement ID of the agreement which the folders are to be displayed</param>
        /// <returns>IDataReader object</returns>
        public static IDataReader LoadKLAgreementFoldersByID(int IDKLAgreement)
        {
            // Forwards the shared _dbOBROTRA with the agreement id.
            return KLAgreementDataAccess.LoadKLAgreementFoldersByID(_dbOBROTRA, IDKLAgreement);
        }

        /// <summary>
        /// Retrieves all folders associated with a KLAgreement.
        /// <param name="db">The Managed Database</param>
        /// <param name="IDKLAgreement">Agreement ID of the agreement which the folders are to be displayed</param>
        /// <returns>IDataReader object</returns>
        /// </summary>
        public static IDataReader LoadKLAgreementFoldersByID(Database db, int IDKLAgreement)
        {
            // Lists the folders attached to one agreement, returned as a reader that the caller
            // disposes.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementGetAllFolders");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", IDKLAgreement);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion GetAllKLAgreementFoldersByID
        #endregion GetAll
        #endregion Update

        #region Delete

        #region DeleteByID
        /// <summary>
        /// Delete KLAgreement by its Id.
        /// </summary>
        /// <param name="IDKLAgreement">The Id</param>
        /// <returns>Boolean object: true for success, false otherwise</returns>
        public static bool Delete(int IDKLAgreement)
        {
            // Forwards the shared _dbOBROTRA with the agreement id.
            return KLAgreementDataAccess.Delete(_dbOBROTRA, IDKLAgreement);
        }

        public static bool Delete(Database db, int IDKLAgreement)
        {

            // As in Update, any exception becomes false, and the affected-row count is not
            // checked, so true only means nothing threw.
            try
            {
                DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementDeleteByID");
                BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", IDKLAgreement);

                BaseDataAccess.SQLExecuteNonQuery(db, dbCommand);

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion DeleteByID
        #endregion Delete

        #region GetAllKLAgreementByIDKLfolder
        public static DataSet GetAllKLAgreementByIDKLfolder(int idKLfolder)
        {
            return KLAgreementDataAccess.GetAllKLAgreementByIDKLfolder(_dbOBROTRA, idKLfolder);
        }

        public static DataSet GetAllKLAgreementByIDKLfolder(Database db, int idKLFolder)
        {
            // spKLAgreementGetAllByKLFolder is a different procedure from the
            // spKLAgreementGetByIDKLFolder used by GetKLAgreementByIDKLFolder, although both take
            // the same folder id and return a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementGetAllByKLFolder");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }
        #endregion GetAllKLAgreementByIDKLfolder

        #region GetAllKLAgreementByIDEntityCustomer
        /// <summary>
        /// Takes the customer filter as one prebuilt string and forwards it unchanged.
        /// </summary>
        public static DataSet GetAllKLAgreementByIDEntityCustomer(string inClauseIDEntityCustomer)
        {
            return KLAgreementDataAccess.GetAllKLAgreementByIDEntityCustomer(_dbOBROTRA, inClauseIDEntityCustomer);
        }

        public static DataSet GetAllKLAgreementByIDEntityCustomer(Database db, string inClauseIDEntityCustomer)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementGetAllByIDEntityCustomer");
            // The string is bound as @inClauseIDEntityCustomer as given, with no parsing or
            // validation of its content here.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@inClauseIDEntityCustomer", inClauseIDEntityCustomer);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }
        #endregion GetAllKLAgreementByIDEntityCustomer

        #region GetAgreementToInvoice
        /// <summary>
        /// Returns a reader over spKLAgreementToInvoice for the date range;
        /// GetAgreeToInvoicingWizard runs the same procedure with the same two dates but buffers
        /// the rows into a DataSet.
        /// </summary>
        public static IDataReader GetAgreementToInvoice(DateTime dateStart, DateTime dateEnd)
        {
            return KLAgreementDataAccess.GetAgreementToInvoice(_dbOBROTRA, dateStart, dateEnd);
        }

        public static IDataReader GetAgreementToInvoice(Database db, DateTime dateStart, DateTime dateEnd)
        {
            // Both bounds are non-nullable DateTime values, so a period is always supplied, unlike
            // in the PKI queries.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementToInvoice");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateStart", dateStart);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateEnd", dateEnd);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion GetAgreementToInvoice

        #region GetAgreeToInvoicingWizard
        public static DataSet GetAgreeToInvoicingWizard(DateTime dateStart, DateTime dateEnd)
        {
            return KLAgreementDataAccess.GetAgreeToInvoicingWizard(_dbOBROTRA, dateStart, dateEnd);
        }

        public static DataSet GetAgreeToInvoicingWizard(Database db, DateTime dateStart, DateTime dateEnd)
        {
            // Same procedure and parameters as GetAgreementToInvoice, with only the executor
            // differing, so any change to the procedure's parameters has to be made in both
            // methods.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementToInvoice");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateStart", dateStart);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateEnd", dateEnd);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }
        #endregion GetAgreeToInvoicingWizard

        #region GetAgreementInvoiced
        public static IDataReader GetAgreementInvoiced(DateTime dateStart, DateTime dateEnd)
        {
            return KLAgreementDataAccess.GetAgreementInvoiced(_dbOBROTRA, dateStart, dateEnd);
        }

        public static IDataReader GetAgreementInvoiced(Database db, DateTime dateStart, DateTime dateEnd)
        {
            // spKLAgreementInvoiced takes the same @DateStart/@DateEnd pair as
            // spKLAgreementToInvoice.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementInvoiced");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateStart", dateStart);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@DateEnd", dateEnd);

            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion GetAgreementInvoiced

        #region GetKLAgreementByIDKLFolder
        public static DataSet GetKLAgreementByIDKLFolder(int idKLFolder)
        {
            return KLAgreementDataAccess.GetKLAgreementByIDKLFolder(_dbOBROTRA, idKLFolder);
        }

        public static DataSet GetKLAgreementByIDKLFolder(Database db, int idKLFolder)
        {
            // Returns a DataSet from spKLAgreementGetByIDKLFolder, which is a different procedure
            // from the one GetAllKLAgreementByIDKLfolder uses.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementGetByIDKLFolder");
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);

            return BaseDataAccess.SQLExecuteDataSet(db, dbCommand);
        }
        #endregion GetKLAgreementByIDKLFolder

        #region InvoiceAgreemt
        /// <summary>
        /// Forwards the invoice object, the acting user and the application id with the shared
        /// _dbOBROTRA.
        /// </summary>
        public static IDataReader InvoiceAgreement(objAgreementInvoice oAgreementToInvoice, int iIDUser, int applicationID)
        {
            return KLAgreementDataAccess.InvoiceAgreement(_dbOBROTRA, oAgreementToInvoice, iIDUser, applicationID);
        }

        public static IDataReader InvoiceAgreement(Database db, objAgreementInvoice oAgreementToInvoice, int iIDUser, int applicationID)
        {
            // Every argument except @IDUser and @ApplicationID is read from the
            // objAgreementInvoice, and the procedure's output is returned as a reader rather than
            // a scalar.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGDocumentCreateDebitDocument");

            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDDocumentType", oAgreementToInvoice.IDDocumentType);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDAttributeCustomer", oAgreementToInvoice.IDAttributeCustomer);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDKLAgreement", oAgreementToInvoice.IDKLAgreement);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceDescription", oAgreementToInvoice.InvoiceDescription);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoiceValue", oAgreementToInvoice.InvoiceValue);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDTax", oAgreementToInvoice.IDTax);
            // The object's IncludePeriodExpenses property is bound under the procedure-side name
            // @IncludeExpense.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IncludeExpense", oAgreementToInvoice.IncludePeriodExpenses);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoceDateStart", oAgreementToInvoice.InvoceDateStart);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@InvoceDateEnd", oAgreementToInvoice.InvoceDateEnd);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDUser", iIDUser);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@SerieID", oAgreementToInvoice.SerieID);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDCompany", oAgreementToInvoice.IDCompany);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@AcronymBilling", oAgreementToInvoice.AcronymBilling);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@ApplicationID", applicationID);
            // The expense range is bound separately from the invoice period bound above.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@ExpensesFromDate", oAgreementToInvoice.ExpensesFromDate);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@ExpensesToDate", oAgreementToInvoice.ExpensesToDate);
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@IDCurrency", oAgreementToInvoice.IDCurrency);
            // @Exchange travels with @IDCurrency, both taken from the invoice object.
            BaseDataAccess.SPAddInParameter(db, dbCommand, "@Exchange", oAgreementToInvoice.Exchange);
            return BaseDataAccess.SQLExecuteReader(db, dbCommand);
        }
        #endregion InvoiceAgreemt

        #region CheckAgreementForClient
        /// <summary>
        /// Forwards the shared _dbOBROTRA with the customer id.
        /// </summary>
        public static int CheckAgreementForClient(int idEntity)
        {
            return CheckAgreementForClient(_dbOBROTRA, idEntity);
        }
        /// <summary>
        /// Runs inline SQL rather than a procedure, binding the id with db.AddInParameter as
        /// DbType.Int32 instead of going through SPAddInParameter.
        /// </summary>
        public static int CheckAgreementForClient(Database db, int idEntity)
        {
            // The customer id is a bound parameter, not text concatenated into the query, and
            // COUNT over IDKLAgreement counts non-null keys for that customer.
            string querySubLawArea = @"select      count(IDKLAgreement) from KLAgreement where IDEntityCustomer = @IDEntityCustomer";

            DbCommand dbCommand = db.GetSqlStringCommand(querySubLawArea);
            db.AddInParameter(dbCommand, "@IDEntityCustomer", DbType.Int32, idEntity);
            // ExecuteScalar returns the first column of the first row, which here is the count.
            object count = db.ExecuteScalar(dbCommand);

            // Guards against both a null result and a value whose text is empty, as DBNull.Value's
            // is. For example, a customer with 3 agreements yields the object 3, whose text "3"
            // passes the check, and Convert.ToInt32 returns 3.
            if (count != null && !string.IsNullOrEmpty(count.ToString()))
                return Convert.ToInt32(count);

            // Reached only when the scalar was null or empty, and a customer with no agreements
            // already gets 0 from COUNT, so both paths give 0.
            return 0;
        }
        #endregion CheckAgreementForClient

        #region AgreementActiveGet
        /// <summary>
        /// Forwards the shared _dbOBROTRA, the folder id and dateEndMax to the overload that takes
        /// a Database.
        /// </summary>
        public static int AgreementActiveGet(int idKLFolder, DateTime dateEndMax)
        {
            return AgreementActiveGet(_dbOBROTRA, idKLFolder, dateEndMax);
        }
        #endregion AgreementActiveGet

        #region Get - Linq
        #region Get Agreement
        /// <summary>
        /// Public entry to the LINQ lookup; the Database overload is private, so this
        /// shared-connection path is the only way in.
        /// </summary>
        public static objKLAgreement GetKLAgreement(int idAgreement)
        {
            return KLAgreementDataAccess.GetKLAgreement(_dbOBROTRA, idAgreement);
        }

        /// <summary>
        /// Builds a LINQ to SQL DataContext from the Database's connection string, so
        /// objKLAgreement must carry table and column mappings for GetTable to work.
        /// </summary>
        private static objKLAgreement GetKLAgreement(Database db, int idAgreement)
        {
            DataContext context = new DataContext(db.ConnectionString);

            // The query is deferred, and nothing reaches the database until FirstOrDefault runs
            // it.
            var agreement = from agreement1 in context.GetTable<objKLAgreement>()
                            where agreement1.IDKLAgreement == idAgreement
                            select agreement1;

            // Returns the first agreement whose IDKLAgreement equals idAgreement, or null when no
            // row matches, since GetTable entities are reference types.
            return agreement.FirstOrDefault();
        }
        #endregion Get Agreement
        #endregion Get - Linq
        #endregion Shared Methods
    }
}
