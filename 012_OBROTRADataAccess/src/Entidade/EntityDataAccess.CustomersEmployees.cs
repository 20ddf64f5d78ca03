/*
 * Sends customer and employee attribute records to SQL Server stored procedures through the
 * Enterprise Library Database abstraction, as part of the partial EntityDataAccess class. Each
 * write builds a stored-procedure command, attaches named input parameters one at a time, and runs
 * it with ExecuteNonQuery. The command runs inside a caller-supplied DbTransaction, or on its own
 * connection when the transaction is null. The overloads without a Database argument forward to
 * the full overloads with the class's _dbOBROTRA database and a null transaction, so they never
 * join an outer transaction. The customer writers leave off most parameters whose values are zero,
 * negative, null or empty, while the employee update hands every value to SPAddInParameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects;

namespace OBROTRA.DataAccess.Entidade
{
    public partial class EntityDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Updates one customer attribute record, identified by iIDAttributeCustomer, using the
        /// caller's Database and optional transaction. Nothing is returned and the row count from
        /// ExecuteNonQuery is discarded, so the caller gets no signal when no row matched. The
        /// arguments are positional and many share a type, such as the canvasser ints and decimals
        /// at the end. Swapping two of them still compiles, so callers must keep the exact order.
        /// </summary>
        public static void UpdateCustomer(Database db, DbTransaction dbTransaction, int iIDAttributeCustomer, int iIDPaymentCondition, int iIDPaymentMethod, int iIDCustomerType, int iIDEntityManager, int iIDEntitySubstituteManager, int iIDBusinessActivity, int iIDEntityResponsible, string sInternalReference, string sAccountableReference, int iIDWCustomerStatus, string sSchedule, string sComercialName, string sDimension, decimal dSocialCapital, string sComercialRegisterNumber, System.DateTime dtComercialRegisterDate, string sComercialRegisterLocal, string sSituation, decimal dPriceHour, decimal dCreditValue, decimal dBilledCredit, decimal dNotBilledCredit, int iDefaultPriceType, decimal dCurrentAccountBalance, decimal dTotalBilled, decimal dTotalPayed, decimal dAdvancedBalance, string sNotes, string sSocialPurpose, bool bIsActive, string sHowHearAboutUs, bool bNewsletter, bool bPublish, bool bActiveAlerts, int iIDUser, int iIDSecondaryCurrency, int iIDEntityCanvasser, string treatment, string purchaseOrder, int idTax, decimal canvasserPercentage5, int idEntityCanvasser5, decimal canvasserPercentage4, int idEntityCanvasser4, decimal canvasserPercentage3, int idEntityCanvasser3, decimal canvasserPercentage2, int idEntityCanvasser2, decimal canvasserPercentage, int idRetention, int idBankAccount, int idFiscalSource)
        {
            // The command is a stored-procedure command, so SqlClient binds the parameters below
            // by name. Each name must match the procedure's parameter, but the order in which they
            // are added does not matter.
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeCustomerUpdate");

            // This guard pattern runs through most of the method: an int is sent only when it is
            // greater than zero, so 0 or a negative id means "not supplied" and the parameter is
            // left off the command. If iIDAttributeCustomer is 0, the identifying parameter itself
            // is missing from the call.
            if (iIDAttributeCustomer > 0)
            {
                db.AddInParameter(dbCommand, "@IDAttributeCustomer", DbType.Int32, iIDAttributeCustomer);
            }

            if (iIDPaymentCondition > 0)
            {
                db.AddInParameter(dbCommand, "@IDPaymentCondition", DbType.Int32, iIDPaymentCondition);
            }

            if (iIDPaymentMethod > 0)
            {
                db.AddInParameter(dbCommand, "@IDPaymentMethod", DbType.Int32, iIDPaymentMethod);
            }

            if (iIDCustomerType > 0)
            {
                db.AddInParameter(dbCommand, "@IDCustomerType", DbType.Int32, iIDCustomerType);
            }

            if (iIDEntityManager > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntityManager", DbType.Int32, iIDEntityManager);
            }

            if (iIDEntitySubstituteManager > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntitySubstituteManager", DbType.Int32, iIDEntitySubstituteManager);
            }

            if (iIDBusinessActivity > 0)
            {
                db.AddInParameter(dbCommand, "@IDBusinessActivity", DbType.Int32, iIDBusinessActivity);
            }

            if (iIDEntityResponsible > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntityResponsible", DbType.Int32, iIDEntityResponsible);
            }

            // Strings are sent only when they are non-null and non-empty. "" is treated the same
            // as null, so this method cannot send an empty string for these fields.
            if (sInternalReference != null && sInternalReference.Length > 0)
            {
                db.AddInParameter(dbCommand, "@InternalReference", DbType.String, sInternalReference);
            }


            if (sAccountableReference != null && sAccountableReference.Length > 0)
            {
                db.AddInParameter(dbCommand, "@AccountableReference", DbType.String, sAccountableReference);
            }

            // The status id follows the int rule, so a status of 0 is never sent.
            if (iIDWCustomerStatus > 0)
            {
                db.AddInParameter(dbCommand, "@IDWCustomerStatus", DbType.Int32, iIDWCustomerStatus);
            }

            if (sSchedule != null && sSchedule.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Schedule", DbType.String, sSchedule);
            }

            if (sComercialName != null && sComercialName.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ComercialName", DbType.String, sComercialName);
            }

            if (sDimension != null && sDimension.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Dimension", DbType.String, sDimension);
            }

            if (System.Convert.ToDouble(dSocialCapital) > 0)
            {
                db.AddInParameter(dbCommand, "@SocialCapital", DbType.Decimal, dSocialCapital);
            }

            if (sComercialRegisterNumber != null && sComercialRegisterNumber.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ComercialRegisterNumber", DbType.String, sComercialRegisterNumber);
            }

            // The date has no guard in this method and is handed to SPAddInParameter as is,
            // including DateTime.MinValue when the caller never set it. What happens to such a
            // value is decided by SPAddInParameter.
            SPAddInParameter(db, dbCommand, "@ComercialRegisterDate", dtComercialRegisterDate);

            if (sComercialRegisterLocal != null && sComercialRegisterLocal.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ComercialRegisterLocal", DbType.String, sComercialRegisterLocal);
            }

            if (sSituation != null && sSituation.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Situation", DbType.String, sSituation);
            }

            // Money amounts follow the same strictly-positive rule, so 0 and negative values are
            // both dropped. For example, dPriceHour = 0m omits @PriceHour, and so does -10m.
            if (dPriceHour > 0)
            {
                db.AddInParameter(dbCommand, "@PriceHour", DbType.Decimal, dPriceHour);
            }

            if (dCreditValue > 0)
            {
                db.AddInParameter(dbCommand, "@CreditValue", DbType.Decimal, dCreditValue);
            }

            if (dBilledCredit > 0)
            {
                db.AddInParameter(dbCommand, "@BilledCredit", DbType.Decimal, dBilledCredit);
            }

            if (dNotBilledCredit > 0)
            {
                db.AddInParameter(dbCommand, "@NotBilledCredit", DbType.Decimal, dNotBilledCredit);
            }

            // DefaultPriceType is an int code guarded like the ids, so a price type of 0 cannot be
            // sent through this method.
            if (iDefaultPriceType > 0)
            {
                db.AddInParameter(dbCommand, "@DefaultPriceType", DbType.Int32, iDefaultPriceType);
            }

            // Balances must also be strictly positive to be sent. A dCurrentAccountBalance of
            // -250m or 0m leaves @CurrentAccountBalance off the command, so a negative or zero
            // balance cannot be passed through this method.
            if (dCurrentAccountBalance > 0)
            {
                db.AddInParameter(dbCommand, "@CurrentAccountBalance", DbType.Decimal, dCurrentAccountBalance);
            }

            if (dTotalBilled > 0)
            {
                db.AddInParameter(dbCommand, "@TotalBilled", DbType.Decimal, dTotalBilled);
            }

            if (dTotalPayed > 0)
            {
                db.AddInParameter(dbCommand, "@TotalPayed", DbType.Decimal, dTotalPayed);
            }

            if (dAdvancedBalance > 0)
            {
                db.AddInParameter(dbCommand, "@AdvancedBalance", DbType.Decimal, dAdvancedBalance);
            }

            // Notes and the social purpose follow the string rule: null and "" both omit the
            // parameter.
            if (sNotes != null && sNotes.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Notes", DbType.String, sNotes);
            }

            if (sSocialPurpose != null && sSocialPurpose.Length > 0)
            {
                db.AddInParameter(dbCommand, "@SocialPurpose", DbType.String, sSocialPurpose);
            }

            // A bool has no "unset" value, so @IsActive is always added and false is sent as a
            // real value.
            db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, bIsActive);

            if (sHowHearAboutUs != null && sHowHearAboutUs.Length > 0)
            {
                db.AddInParameter(dbCommand, "@HowHearAboutUs", DbType.String, sHowHearAboutUs);
            }

            // The same holds for these three flags: each call always sends all three, so callers
            // must pass the values they want sent, not placeholders.
            db.AddInParameter(dbCommand, "@Newsletter", DbType.Boolean, bNewsletter);
            db.AddInParameter(dbCommand, "@Publish", DbType.Boolean, bPublish);
            db.AddInParameter(dbCommand, "@ActiveAlerts", DbType.Boolean, bActiveAlerts);
            // The user id is sent as @ModifiedByUser here (the insert uses @CreatedByUser), and
            // only when it is greater than zero.
            if (iIDUser > 0)
            {
                db.AddInParameter(dbCommand, "@ModifiedByUser", DbType.Int32, iIDUser);
            }

            // From here on, every remaining value goes to SPAddInParameter with no guard in this
            // method. Ids and percentages of 0 reach that helper instead of being skipped here.
            SPAddInParameter(db, dbCommand, "@IDSecondaryCurrency", iIDSecondaryCurrency);

            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser", iIDEntityCanvasser);
            // Treatment and purchaseOrder are passed even when null or empty, unlike the guarded
            // string fields above.
            SPAddInParameter(db, dbCommand, "@Treatment", treatment);

            SPAddInParameter(db, dbCommand, "@PurchaseOrder", purchaseOrder);
            SPAddInParameter(db, dbCommand, "@IDTax", idTax);


            // Canvasser slots 5 down to 2 each pair a percentage with an entity id, and the
            // unnumbered @CanvasserPercentage goes with iIDEntityCanvasser, added earlier. Each
            // value is a separate positional argument, so a swapped percentage or id still
            // compiles.
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage5", canvasserPercentage5);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser5", idEntityCanvasser5);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage4", canvasserPercentage4);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser4", idEntityCanvasser4);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage3", canvasserPercentage3);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser3", idEntityCanvasser3);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage2", canvasserPercentage2);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser2", idEntityCanvasser2);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage", canvasserPercentage);

            // The retention, bank account and fiscal source ids are also passed unguarded.
            SPAddInParameter(db, dbCommand, "@IDRetention", idRetention);

            SPAddInParameter(db, dbCommand, "@IDBankAccount", idBankAccount);

            SPAddInParameter(db, dbCommand, "@IDFiscalSource", idFiscalSource);


            // With a transaction, Enterprise Library runs the command on that transaction's
            // connection, so the update commits or rolls back with the caller's other work. The
            // caller keeps ownership of the transaction and must commit or roll it back.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            }
            else
            {
                // Without a transaction, Database opens a connection, runs the command and closes
                // it, so the update commits on its own.
                db.ExecuteNonQuery(dbCommand);
            }
        }       

        /// <summary>
        /// Convenience overload that inserts through the class's _dbOBROTRA database with a null
        /// transaction, so the insert always stands alone. Its argument list mirrors the full
        /// overload and is forwarded in the same order.
        /// </summary>
        public static void InsertCustomer(int iIDEntity, int iIDPaymentCondition, int iIDPaymentMethod, int iIDCustomerType, int iIDEntityManager, int iIDEntitySubstituteManager, int iIDBusinessActivity, int iIDEntityResponsible, string sInternalReference, string sAccountableReference, int iIDWCustomerStatus, string sSchedule, string sComercialName, string sDimension, decimal dSocialCapital, string sComercialRegisterNumber, System.DateTime dtComercialRegisterDate, string sComercialRegisterLocal, string sSituation, decimal dPriceHour, decimal dCreditValue, decimal dBilledCredit, decimal dNotBilledCredit, int iDefaultPriceType, decimal dCurrentAccountBalance, decimal dTotalBilled, decimal dTotalPayed, decimal dAdvancedBalance, string sNotes, string sSocialPurpose, bool bIsActive, string sHowHearAboutUs, bool bNewsletter, bool bPublish, bool bActiveAlerts, int iIDUser, int iIDSecondaryCurrency, int iIDEntityCanvasser, string treatment, string purchaseOrder, int idTax, decimal canvasserPercentage5, int idEntityCanvasser5, decimal canvasserPercentage4, int idEntityCanvasser4, decimal canvasserPercentage3, int idEntityCanvasser3, decimal canvasserPercentage2, int idEntityCanvasser2, decimal canvasserPercentage, int idRetention, int idBankAccount, int idFiscalSource)
        {
            // Adding or reordering a customer field means changing this signature, the full
            // overload and this call together.
            EntityDataAccess.InsertCustomer(EntityDataAccess._dbOBROTRA, null, iIDEntity, iIDPaymentCondition, iIDPaymentMethod, iIDCustomerType, iIDEntityManager, iIDEntitySubstituteManager, iIDBusinessActivity, iIDEntityResponsible, sInternalReference, sAccountableReference, iIDWCustomerStatus, sSchedule, sComercialName, sDimension, dSocialCapital, sComercialRegisterNumber, dtComercialRegisterDate, sComercialRegisterLocal, sSituation, dPriceHour, dCreditValue, dBilledCredit, dNotBilledCredit, iDefaultPriceType, dCurrentAccountBalance, dTotalBilled, dTotalPayed, dAdvancedBalance, sNotes, sSocialPurpose, bIsActive, sHowHearAboutUs, bNewsletter, bPublish, bActiveAlerts, iIDUser, iIDSecondaryCurrency, iIDEntityCanvasser, treatment, purchaseOrder, idTax, canvasserPercentage5, idEntityCanvasser5, canvasserPercentage4, idEntityCanvasser4, canvasserPercentage3, idEntityCanvasser3, canvasserPercentage2, idEntityCanvasser2, canvasserPercentage, idRetention, idBankAccount, idFiscalSource);
        }

        /// <summary>
        /// Creates a customer attribute record for the entity given by iIDEntity, under the same
        /// rules as UpdateCustomer. Ints and decimals are sent only when &gt; 0, strings only when
        /// non-empty, booleans always, and the rest go through SPAddInParameter. No new id is read
        /// back, because the command has no output parameter and the result of ExecuteNonQuery is
        /// ignored.
        /// </summary>
        public static void InsertCustomer(Database db, DbTransaction dbTransaction, int iIDEntity, int iIDPaymentCondition, int iIDPaymentMethod, int iIDCustomerType, int iIDEntityManager, int iIDEntitySubstituteManager, int iIDBusinessActivity, int iIDEntityResponsible, string sInternalReference, string sAccountableReference, int iIDWCustomerStatus, string sSchedule, string sComercialName, string sDimension, decimal dSocialCapital, string sComercialRegisterNumber, System.DateTime dtComercialRegisterDate, string sComercialRegisterLocal, string sSituation, decimal dPriceHour, decimal dCreditValue, decimal dBilledCredit, decimal dNotBilledCredit, int iDefaultPriceType, decimal dCurrentAccountBalance, decimal dTotalBilled, decimal dTotalPayed, decimal dAdvancedBalance, string sNotes, string sSocialPurpose, bool bIsActive, string sHowHearAboutUs, bool bNewsletter, bool bPublish, bool bActiveAlerts, int iIDUser, int iIDSecondaryCurrency, int iIDEntityCanvasser, string treatment, string purchaseOrder, int idTax, decimal canvasserPercentage5, int idEntityCanvasser5, decimal canvasserPercentage4, int idEntityCanvasser4, decimal canvasserPercentage3, int idEntityCanvasser3, decimal canvasserPercentage2, int idEntityCanvasser2, decimal canvasserPercentage, int idRetention, int idBankAccount, int idFiscalSource)
        {
            // The insert procedure gets the same parameter set as the update, except that
            // @IDEntity replaces @IDAttributeCustomer and @CreatedByUser replaces @ModifiedByUser.
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeCustomerInsert");
            // An iIDEntity of 0 or less leaves @IDEntity off, so the procedure receives no entity
            // id from this call.
            if (iIDEntity > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);
            }
            if (iIDPaymentCondition > 0)
            {
                db.AddInParameter(dbCommand, "@IDPaymentCondition", DbType.Int32, iIDPaymentCondition);
            }
            if (iIDPaymentMethod > 0)
            {
                db.AddInParameter(dbCommand, "@IDPaymentMethod", DbType.Int32, iIDPaymentMethod);
            }
            if (iIDCustomerType > 0)
            {
                db.AddInParameter(dbCommand, "@IDCustomerType", DbType.Int32, iIDCustomerType);
            }
            if (iIDEntityManager > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntityManager", DbType.Int32, iIDEntityManager);
            }
            if (iIDEntitySubstituteManager > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntitySubstituteManager", DbType.Int32, iIDEntitySubstituteManager);
            }
            if (iIDBusinessActivity > 0)
            {
                db.AddInParameter(dbCommand, "@IDBusinessActivity", DbType.Int32, iIDBusinessActivity);
            }
            if (iIDEntityResponsible > 0)
            {
                db.AddInParameter(dbCommand, "@IDEntityResponsible", DbType.Int32, iIDEntityResponsible);
            }
            if (sInternalReference != null && sInternalReference.Length > 0)
            {
                db.AddInParameter(dbCommand, "@InternalReference", DbType.String, sInternalReference);
            }
            if (sAccountableReference != null && sAccountableReference.Length > 0)
            {
                db.AddInParameter(dbCommand, "@AccountableReference", DbType.String, sAccountableReference);
            }
            if (iIDWCustomerStatus > 0)
            {
                db.AddInParameter(dbCommand, "@IDWCustomerStatus", DbType.Int32, iIDWCustomerStatus);
            }
            if (sSchedule != null && sSchedule.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Schedule", DbType.String, sSchedule);
            }
            if (sComercialName != null && sComercialName.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ComercialName", DbType.String, sComercialName);
            }
            if (sDimension != null && sDimension.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Dimension", DbType.String, sDimension);
            }
            if (dSocialCapital > 0)
            {
                db.AddInParameter(dbCommand, "@SocialCapital", DbType.Decimal, dSocialCapital);
            }
            if (sComercialRegisterNumber != null && sComercialRegisterNumber.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ComercialRegisterNumber", DbType.String, sComercialRegisterNumber);
            }
            // As in UpdateCustomer, the registration date is passed unguarded to SPAddInParameter.
            SPAddInParameter(db, dbCommand, "@ComercialRegisterDate", dtComercialRegisterDate);
            if (sComercialRegisterLocal != null && sComercialRegisterLocal.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ComercialRegisterLocal", DbType.String, sComercialRegisterLocal);
            }
            if (sSituation != null && sSituation.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Situation", DbType.String, sSituation);
            }
            if (dPriceHour > 0)
            {
                db.AddInParameter(dbCommand, "@PriceHour", DbType.Decimal, dPriceHour);
            }
            if (dCreditValue > 0)
            {
                db.AddInParameter(dbCommand, "@CreditValue", DbType.Decimal, dCreditValue);
            }
            if (dBilledCredit > 0)
            {
                db.AddInParameter(dbCommand, "@BilledCredit", DbType.Decimal, dBilledCredit);
            }
            if (dNotBilledCredit > 0)
            {
                db.AddInParameter(dbCommand, "@NotBilledCredit", DbType.Decimal, dNotBilledCredit);
            }
            if (iDefaultPriceType > 0)
            {
                db.AddInParameter(dbCommand, "@DefaultPriceType", DbType.Int32, iDefaultPriceType);
            }
            if (dCurrentAccountBalance > 0)
            {
                db.AddInParameter(dbCommand, "@CurrentAccountBalance", DbType.Decimal, dCurrentAccountBalance);
            }
            if (dTotalBilled > 0)
            {
                db.AddInParameter(dbCommand, "@TotalBilled", DbType.Decimal, dTotalBilled);
            }
            if (dTotalPayed > 0)
            {
                db.AddInParameter(dbCommand, "@TotalPayed", DbType.Decimal, dTotalPayed);
            }
            if (dAdvancedBalance > 0)
            {
                db.AddInParameter(dbCommand, "@AdvancedBalance", DbType.Decimal, dAdvancedBalance);
            }
            if (sNotes != null && sNotes.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Notes", DbType.String, sNotes);
            }
            if (sSocialPurpose != null && sSocialPurpose.Length > 0)
            {
                db.AddInParameter(dbCommand, "@SocialPurpose", DbType.String, sSocialPurpose);
            }
            // IsActive, Newsletter, Publish and ActiveAlerts are always sent, so a new customer
            // gets exactly what the caller passes, false included.
            db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, bIsActive);
            if (sHowHearAboutUs != null && sHowHearAboutUs.Length > 0)
            {
                db.AddInParameter(dbCommand, "@HowHearAboutUs", DbType.String, sHowHearAboutUs);
            }
            db.AddInParameter(dbCommand, "@Newsletter", DbType.Boolean, bNewsletter);
            db.AddInParameter(dbCommand, "@Publish", DbType.Boolean, bPublish);
            db.AddInParameter(dbCommand, "@ActiveAlerts", DbType.Boolean, bActiveAlerts);
            // The creating user is recorded only for ids above zero.
            if (iIDUser > 0)
            {
                db.AddInParameter(dbCommand, "@CreatedByUser", DbType.Int32, iIDUser);
            }
            // These parameters are unguarded here too, matching the update.
            SPAddInParameter(db, dbCommand, "@IDSecondaryCurrency", iIDSecondaryCurrency);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser", iIDEntityCanvasser);
            SPAddInParameter(db, dbCommand, "@Treatment", treatment);

            SPAddInParameter(db, dbCommand, "@PurchaseOrder", purchaseOrder);
            SPAddInParameter(db, dbCommand, "@IDTax", idTax);


            SPAddInParameter(db, dbCommand, "@CanvasserPercentage5", canvasserPercentage5);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser5", idEntityCanvasser5);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage4", canvasserPercentage4);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser4", idEntityCanvasser4);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage3", canvasserPercentage3);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser3", idEntityCanvasser3);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage2", canvasserPercentage2);
            SPAddInParameter(db, dbCommand, "@IDEntityCanvasser2", idEntityCanvasser2);
            SPAddInParameter(db, dbCommand, "@CanvasserPercentage", canvasserPercentage);

            SPAddInParameter(db, dbCommand, "@IDRetention", idRetention);

            SPAddInParameter(db, dbCommand, "@IDBankAccount", idBankAccount);

            SPAddInParameter(db, dbCommand, "@IDFiscalSource", idFiscalSource);


            // The transaction rule matches UpdateCustomer: the command joins the caller's
            // transaction when one is given, and otherwise runs on a connection opened just for
            // this call.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbCommand);
            }
        }

        #region Employee DataAccess
        /// <summary>
        /// Updates an employee attribute record through _dbOBROTRA with a null transaction,
        /// forwarding every argument unchanged. The signature takes the finish date before the
        /// start date, and both are DateTime, so swapping them compiles without warning.
        /// </summary>
        public static void UpdateEmployee(int iIDAttributeEmployee, bool bIntern, bool bIsActive, System.DateTime dtContractFinishDate, System.DateTime dtContractStartDate, int iIDContractType, string sAccountableReference, string sCategory, string sEmployeeFunction, string sInternalReference, string sNotes, string sNotesContract, string sSocialSecurityNumber, int iIDKLTeamRate, decimal dValueHour, decimal dCostHour, int iIDUser, int workableHours, int workPercentage, decimal dRemuneration, int iFrequency, decimal dPercRevenue, int globalCostIDScheduleFrequency, decimal globalCost, int workableHoursIDScheduleFrequency)
        {
            EntityDataAccess.UpdateEmployee(EntityDataAccess._dbOBROTRA, null, iIDAttributeEmployee, bIntern, bIsActive, dtContractFinishDate, dtContractStartDate, iIDContractType, sAccountableReference, sCategory, sEmployeeFunction, sInternalReference, sNotes, sNotesContract, sSocialSecurityNumber, iIDKLTeamRate, dValueHour, dCostHour, iIDUser, workableHours, workPercentage, dRemuneration, iFrequency, dPercRevenue, globalCostIDScheduleFrequency, globalCost, workableHoursIDScheduleFrequency);
        }

        /// <summary>
        /// Full update for the employee attribute identified by iIDAttributeEmployee. Unlike the
        /// customer methods, it has no guards of its own. Every argument, including the identifying
        /// id, zero amounts and null strings, is handed to SPAddInParameter, which decides what
        /// reaches the procedure.
        /// </summary>
        public static void UpdateEmployee(Database db, DbTransaction dbTransaction, int iIDAttributeEmployee, bool bIntern, bool bIsActive, System.DateTime dtContractFinishDate, System.DateTime dtContractStartDate, int iIDContractType, string sAccountableReference, string sCategory, string sEmployeeFunction, string sInternalReference, string sNotes, string sNotesContract, string sSocialSecurityNumber, int iIDKLTeamRate, decimal dValueHour, decimal dCostHour, int iIDUser, int workableHours, int workPercentage, decimal dRemuneration, int iFrequency, decimal dPercRevenue, int globalCostIDScheduleFrequency, decimal globalCost, int workableHoursIDScheduleFrequency)
        {
            // The procedure's parameter names must match the names below, since SqlClient binds
            // stored-procedure parameters by name.
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeEmployeeUpdate");

            SPAddInParameter(db, dbCommand, "@IDAttributeEmployee", iIDAttributeEmployee);
            SPAddInParameter(db, dbCommand, "@IDContractType", iIDContractType);
            SPAddInParameter(db, dbCommand, "@InternalReference", sInternalReference);
            SPAddInParameter(db, dbCommand, "@AccountableReference", sAccountableReference);
            SPAddInParameter(db, dbCommand, "@SocialSecurityNumber", sSocialSecurityNumber);
            SPAddInParameter(db, dbCommand, "@Intern", bIntern);
            SPAddInParameter(db, dbCommand, "@IsActive", bIsActive);
            // The start date is added before the finish date here, although the signature lists
            // finish first. Names, not order, tie each value to the procedure, so only the
            // argument order at the call site matters.
            SPAddInParameter(db, dbCommand, "@ContractStartDate", dtContractStartDate);
            SPAddInParameter(db, dbCommand, "@ContractFinishDate", dtContractFinishDate);
            SPAddInParameter(db, dbCommand, "@Notes", sNotes);
            SPAddInParameter(db, dbCommand, "@NotesContract", sNotesContract);
            SPAddInParameter(db, dbCommand, "@EmployeeFunction", sEmployeeFunction);
            SPAddInParameter(db, dbCommand, "@Category", sCategory);
            SPAddInParameter(db, dbCommand, "@IDKLTeamRate", iIDKLTeamRate);
            SPAddInParameter(db, dbCommand, "@ValueHour", dValueHour);
            SPAddInParameter(db, dbCommand, "@CostHour", dCostHour);
            // The user id goes to @ModifiedByUser with no > 0 check in this method.
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", iIDUser);

            // WorkableHours and WorkPercentage are ints, so a fractional percentage has to be
            // rounded by the caller before it gets here.
            SPAddInParameter(db, dbCommand, "@WorkableHours", workableHours);
            SPAddInParameter(db, dbCommand, "@WorkPercentage", workPercentage);
            SPAddInParameter(db, dbCommand, "@Remuneration", dRemuneration);
            SPAddInParameter(db, dbCommand, "@Frequency", iFrequency);
            SPAddInParameter(db, dbCommand, "@PercRevenue", dPercRevenue);
            // Global cost and workable hours each carry their own schedule-frequency id, separate
            // from the @Frequency value added above.
            SPAddInParameter(db, dbCommand, "@GlobalCostIDScheduleFrequency", globalCostIDScheduleFrequency);
            SPAddInParameter(db, dbCommand, "@GlobalCost", globalCost);
            SPAddInParameter(db, dbCommand, "@WorkableHoursIDScheduleFrequency", workableHoursIDScheduleFrequency);

            // Transaction handling matches the customer methods: the caller's transaction when
            // given, otherwise a standalone execution.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Inserts an employee attribute for iIDEntity by forwarding to the overload that takes a
        /// Database and a transaction, passing _dbOBROTRA and null, so the insert commits on its
        /// own. The arguments keep the same order as UpdateEmployee, with iIDEntity in place of the
        /// attribute id.
        /// </summary>
        public static void InsertEmployee(int iIDEntity, bool bIntern, bool bIsActive, System.DateTime dtContractFinishDate, System.DateTime dtContractStartDate, int iIDContractType, string sAccountableReference, string sCategory, string sEmployeeFunction, string sInternalReference, string sNotes, string sNotesContract, string sSocialSecurityNumber, int iIDKLTeamRate, decimal dValueHour, decimal dCostHour, int iIDUser, int workableHours, int workPercentage, decimal dRemuneration, int iFrequency, decimal dPercRevenue, int globalCostIDScheduleFrequency, decimal globalCost, int workableHoursIDScheduleFrequency)
        {
            // Every argument passes through in the same position, so adding an employee field
            // means changing both signatures and this call.
            EntityDataAccess.InsertEmployee(EntityDataAccess._dbOBROTRA, null, iIDEntity, bIntern, bIsActive, dtContractFinishDate, dtContractStartDate, iIDContractType, sAccountableReference, sCategory, sEmployeeFunction, sInternalReference, sNotes, sNotesContract, sSocialSecurityNumber, iIDKLTeamRate, dValueHour, dCostHour, iIDUser, workableHours, workPercentage, dRemuneration, iFrequency, dPercRevenue, globalCostIDScheduleFrequency, globalCost, workableHoursIDScheduleFrequency); 
        }       
        #endregion

    }
}
