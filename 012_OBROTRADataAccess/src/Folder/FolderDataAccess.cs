/*
 * Reads and writes folder records, and the team, cost, customer, insurer, localization, invoice
 * and billing-time rows attached to them, in the SQL Server database returned by
 * ConnectionManager. Many operations come as a pair: a short overload uses the shared _dbOBROTRA
 * database, and a longer one takes a Database, and sometimes a DbTransaction, for callers that
 * manage their own connection or transaction. Whole-folder saves follow a fixed order: the folder
 * row first, then for each member the team row, its costs and its deleted costs, then removed
 * members, then customer links and insurer data. Each command joins the caller's transaction when
 * one is passed. Lookups run stored procedures or SQL text built in place and return open readers,
 * DataSets or single values. Finance invoices and billing times use a LINQ to SQL DataContext per
 * call, and their saves compare the stored list with the caller's list to decide what to insert,
 * update and delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Linq;
using System.Data.Sql;
using System.Data.SqlClient;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Folder;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace OBROTRA.DataAccess.Folder
{
    /// <summary>
    /// Static class with no instance data: each method builds its own DbCommand or DataContext, so
    /// calls share nothing but the database and any transaction a caller passes in. A convenience
    /// overload forwards to the Database-taking overload with _dbOBROTRA, and with null where a
    /// DbTransaction is expected, which makes each command in that call run and commit on its own.
    /// </summary>
    public class FolderDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Evaluated on every read by asking the ConnectionManager singleton for DBKSIInstance.
        /// Nothing is stored here, so the parameterless overloads use whatever database that call
        /// returns at that moment.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        /// <summary>
        /// Gets the folder by id.
        /// </summary>
        /// <param name="iIDKLFolder">The i ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderById(int IDKLFolder, int iIDUser)
        {
            return GetFolderById(_dbOBROTRA, IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Gets the folder by id.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="iIDKLFolder">The i ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderById(Database db, int IDKLFolder, int IDUser)
        {
            StringBuilder sb = new StringBuilder();
            // The two IDs are appended to the EXECUTE text as numbers, folder first and user
            // second; folder 15 and user 3 give "EXECUTE spFolderGetByID 15, 3". The reader is
            // returned open and the caller must close it. ReportGetFolderById runs the same
            // procedure through typed parameters and returns a DataSet.
            sb.AppendLine("EXECUTE spFolderGetByID " + IDKLFolder.ToString() + ", " + IDUser.ToString());
            return SQLExecuteReader(db, sb.ToString());
        }

        /// <summary>
        /// Gets the folder team by id.
        /// </summary>
        /// <param name="iIDKLFolder">The i ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderTeamById(int IDKLFolder, int iIDUser)
        {
            return GetFolderTeamById(_dbOBROTRA, IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Gets the folder team by id.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="iIDKLFolder">The i ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderTeamById(Database db, int IDKLFolder, int IDUser)
        {
            StringBuilder sb = new StringBuilder();
            // Same pattern as GetFolderById, with folder then user appended to the EXECUTE text.
            // Append adds no trailing newline here, which does not change the statement.
            sb.Append("EXECUTE spFolderGetTeamByID " + IDKLFolder.ToString() + ", " + IDUser.ToString());
            return SQLExecuteReader(db, sb.ToString());
        }

        public static IDataReader GetFolderTeamCostById(int IDKLFolder, int IDEntity, int iIDUser)
        {
            return GetFolderTeamCostById(_dbOBROTRA, IDKLFolder, IDEntity, iIDUser);
        }

        public static IDataReader GetFolderTeamCostById(Database db, int IDKLFolder, int IDEntity, int IDUser)
        {
            StringBuilder sb = new StringBuilder();
            // Three ints in the fixed order folder, entity, user; folder 15, entity 42 and user 3
            // give "EXECUTE spFolderGetTeamCostByID 15, 42, 3". All three are plain ints, so
            // arguments swapped at the call site still compile and query other rows.
            sb.AppendLine("EXECUTE spFolderGetTeamCostByID " + IDKLFolder.ToString() + ", " + IDEntity.ToString() + ", " + IDUser.ToString());
            return SQLExecuteReader(db, sb.ToString());
        }

        /// <summary>
        /// Updates the folder.
        /// </summary>
        /// <param name="Folder">The objFolder.</param>
        /// <returns>int</returns>
        public static void UpdateFolder(objFolder Folder, int IDUser)
        {
            // A null transaction means every command in the save commits as it runs. If a later
            // step throws, the folder row and any team or cost rows written before it stay saved.
            UpdateFolder(_dbOBROTRA, null, Folder, IDUser);
        }

        /// <summary>
        /// Updates the folder.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbTransaction">The db transaction.</param>
        /// <param name="Folder">The folder.</param>
        /// <returns></returns>
        public static void UpdateFolder(Database db, DbTransaction dbTransaction, objFolder Folder, int IDUser)
        {
            // Update do Folder
            DbCommand commandSQL = db.GetStoredProcCommand("spFolderUpdate");
            // Parameter names must match those declared by spFolderUpdate. The method sends base
            // folder fields, then contact and agreement values, then Folder.Finance, Folder.Alerts
            // and Folder.AdditionalData. Those three sub-objects are dereferenced without checks,
            // so they must be non-null before the call. Values whose DbType is fixed go through
            // db.AddInParameter; the others go through SPAddInParameter with no DbType given here.
            db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
            db.AddInParameter(commandSQL, "@IDFolderStatus", System.Data.DbType.Int32, Folder.IDFolderStatus);
            db.AddInParameter(commandSQL, "@IDKLFolderParent", System.Data.DbType.Int32, Folder.IDKLFolderParent);
            db.AddInParameter(commandSQL, "@Description", DbType.String, Folder.Description);
            db.AddInParameter(commandSQL, "@OpenDate", DbType.DateTime, Folder.OpenDate);
            db.AddInParameter(commandSQL, "@CloseDate", DbType.DateTime, Folder.CloseDate);
            db.AddInParameter(commandSQL, "@InternalReference", DbType.String, Folder.InternalReference);
            SPAddInParameter(db, commandSQL, "@IDKLCategory", Folder.IDKLCategory);
            db.AddInParameter(commandSQL, "@IDManager", System.Data.DbType.Int32, Folder.IDManager);
            db.AddInParameter(commandSQL, "@IDDepartment", System.Data.DbType.Int32, Folder.IDDepartment);
            SPAddInParameter(db, commandSQL, "@IDKLLocalization", Folder.IDKLLocalization);
            db.AddInParameter(commandSQL, "@Private", DbType.Boolean, Folder.Private);
            db.AddInParameter(commandSQL, "@FolderURL", DbType.String, Folder.FolderURL);
            db.AddInParameter(commandSQL, "@FolderURLOriginal", DbType.String, Folder.FolderURLOriginal);
            SPAddInParameter(db, commandSQL, "@IDCanvasser", Folder.IDCanvasser);
            db.AddInParameter(commandSQL, "@IDSubstituteManager", System.Data.DbType.Int32, Folder.IDSubstituteManager);
            db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
            db.AddInParameter(commandSQL, "@ArchivedNotes", DbType.String, Folder.ArchivedNotes);
            
            // The contact, agreement-date and case-permission values all go through
            // SPAddInParameter. Their parameter type is therefore set by that helper from the
            // value, not by a DbType chosen at this point.
            SPAddInParameter(db, commandSQL, "@IDEntityContact", Folder.IDEntityContact);
            SPAddInParameter(db, commandSQL, "@ContactName", Folder.ContactName);
            SPAddInParameter(db, commandSQL, "@ContactEmail", Folder.ContactEmail);
            SPAddInParameter(db, commandSQL, "@ContactTelephone", Folder.ContactTelephone);
            SPAddInParameter(db, commandSQL, "@ContactFax", Folder.ContactFax);
            SPAddInParameter(db, commandSQL, "@ContactAddress", Folder.ContactAddress);
            SPAddInParameter(db, commandSQL, "@Date",                   Folder.Date);
            SPAddInParameter(db, commandSQL, "@SetAgreeInactive",       Folder.SetAgreeInactive);
            SPAddInParameter(db, commandSQL, "@SetFolderNotAgreement",  Folder.SetFolderNotAgreement);
            SPAddInParameter(db, commandSQL, "@SetFolderNotAgreementDate", Folder.SetFolderNotAgreementDate);
            SPAddInParameter(db, commandSQL, "@SetFolderAgreement",     Folder.SetFolderAgreement);
            SPAddInParameter(db, commandSQL, "@SetFolderAgreementDate", Folder.SetFolderAgreementDate);
            
            SPAddInParameter(db, commandSQL, "@NrByYearAndCategory", Folder.NrByYearAndCategory);
            SPAddInParameter(db, commandSQL, "@GlobalNotes",      Folder.GlobalNotes);
            SPAddInParameter(db, commandSQL, "@IDLanguage", Folder.IDLanguage);
            SPAddInParameter(db, commandSQL, "@IDKLComplexity", Folder.IDKLComplexity);
            SPAddInParameter(db, commandSQL, "@AllowOnlyAnActiveCase", Folder.AllowOnlyAnActiveCase);
            SPAddInParameter(db, commandSQL, "@AllowOnlyCaseFromAnother", Folder.AllowOnlyCaseFromAnother);
            SPAddInParameter(db, commandSQL, "@IDKLFolderRisk", Folder.IDKLFolderRisk);
            
            //Financial Data
            SPAddInParameter(db, commandSQL, "@IDTax", Folder.Finance.IDTax);
            // Canvassers are sent as pairs of entity ID and percentage for numbers 2 to 5. The
            // first canvasser's entity comes from Folder.IDCanvasser, and only its percentage is
            // sent here as @CanvasserPercentage.
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage", Folder.Finance.CanvasserPercentage);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser2", Folder.Finance.IDEntityCanvasser2);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage2", Folder.Finance.CanvasserPercentage2);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser3", Folder.Finance.IDEntityCanvasser3);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage3", Folder.Finance.CanvasserPercentage3);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser4", Folder.Finance.IDEntityCanvasser4);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage4", Folder.Finance.CanvasserPercentage4);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser5", Folder.Finance.IDEntityCanvasser5);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage5", Folder.Finance.CanvasserPercentage5);

            // Money amounts are declared as Decimal. HoursPredicted is declared as Int32, so it
            // carries whole hours only.
            db.AddInParameter(commandSQL, "@BudgetPredicted", DbType.Decimal, Folder.Finance.BudgetPredicted);
            db.AddInParameter(commandSQL, "@PlafondFee", DbType.Decimal, Folder.Finance.PlafondFee);
            db.AddInParameter(commandSQL, "@PlafondExpense", DbType.Decimal, Folder.Finance.PlafondExpense);
            db.AddInParameter(commandSQL, "@IDInvoiceType", DbType.Int32, Folder.Finance.IDInvoiceType);
            db.AddInParameter(commandSQL, "@IDKLAgreement", DbType.Int32, Folder.Finance.IDKLAgreement);
            db.AddInParameter(commandSQL, "@HoursPredicted", DbType.Int32, Folder.Finance.HoursPredicted);
            db.AddInParameter(commandSQL, "@HoursValue", DbType.Decimal, Folder.Finance.HoursValue);
            db.AddInParameter(commandSQL, "@DiscountHoursValue", DbType.Decimal, Folder.Finance.DiscountHoursValue);
            db.AddInParameter(commandSQL, "@FolderBalance", DbType.Decimal, Folder.Finance.FolderBalance);
            db.AddInParameter(commandSQL, "@CostCenter", DbType.String, Folder.Finance.CostCenter);
            
            db.AddInParameter(commandSQL, "@CanvasserValue", DbType.Decimal, Folder.Finance.CanvasserValue);
            db.AddInParameter(commandSQL, "@FolderValue", DbType.Decimal, Folder.Finance.FolderValue);
            SPAddInParameter(db, commandSQL, "@Notes", Folder.Finance.Notes);
            SPAddInParameter(db, commandSQL, "@SuccessFeeType", Folder.Finance.SuccessFeeType);
            SPAddInParameter(db, commandSQL, "@SuccessFee", Folder.Finance.SuccessFee);
            SPAddInParameter(db, commandSQL, "@SuccessFeeNotes", Folder.Finance.SuccessFeeNotes);
            SPAddInParameter(db, commandSQL, "@SuccessFeeInvoiced", Folder.Finance.SuccessFeeInvoiced);
            SPAddInParameter(db, commandSQL, "@SuccessFeeIDDocument", Folder.Finance.SuccessFeeIDDocument);
            SPAddInParameter(db, commandSQL, "@BillingTimePlan", Folder.Finance.BillingTimePlan);
            SPAddInParameter(db, commandSQL, "@BillingTimeFrequency", Folder.Finance.BillingTimeFrequency);
            SPAddInParameter(db, commandSQL, "@BillingTimeDay", Folder.Finance.BillingTimeDay);
            SPAddInParameter(db, commandSQL, "@BillingTimeDateStart", Folder.Finance.BillingTimeDateStart);
            SPAddInParameter(db, commandSQL, "@BillingTimeInstallments", Folder.Finance.BillingTimeInstallments);
            SPAddInParameter(db, commandSQL, "@HourValueCurrency", Folder.Finance.HourValueCurrency);
            SPAddInParameter(db, commandSQL, "@ReferenceOnClient", Folder.Finance.ReferenceOnClient);
            SPAddInParameter(db, commandSQL, "@ReferencePrint", Folder.Finance.RefPrint);

            //Alerts
            db.AddInParameter(commandSQL, "@AlertFolderInactive", DbType.Boolean, Folder.Alerts.AlertFolderInactive);
            // Most alerts are sent as four parameters: an on/off flag, a threshold value as Int32,
            // a type as Int32 and an operator as a string. The fee-plafond, expenses-plafond,
            // low-value-hour and expected-hours alerts further down send only the flag and the
            // type.
            db.AddInParameter(commandSQL, "@AlertFolderInactiveValue", DbType.Int32, Folder.Alerts.AlertFolderInactiveValue);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveType", DbType.Int32, Folder.Alerts.AlertFolderInactiveType);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveOperador", DbType.String, Folder.Alerts.AlertFolderInactiveOperador);

            db.AddInParameter(commandSQL, "@AlertProfit", DbType.Boolean, Folder.Alerts.AlertProfit);
            db.AddInParameter(commandSQL, "@AlertProfitValue", DbType.Int32, Folder.Alerts.AlertProfitValue);
            db.AddInParameter(commandSQL, "@AlertProfitType", DbType.Int32, Folder.Alerts.AlertProfitType);
            db.AddInParameter(commandSQL, "@AlertProfitOperador", DbType.String, Folder.Alerts.AlertProfitOperador);

            db.AddInParameter(commandSQL, "@AlertHoursCharged", DbType.Boolean, Folder.Alerts.AlertHoursCharged);
            db.AddInParameter(commandSQL, "@AlertHoursChargedValue", DbType.Int32, Folder.Alerts.AlertHoursChargedValue);
            db.AddInParameter(commandSQL, "@AlertHoursChargedType", DbType.Int32, Folder.Alerts.AlertHoursChargedType);
            db.AddInParameter(commandSQL, "@AlertHoursChargedOperador", DbType.String, Folder.Alerts.AlertHoursChargedOperador);
            
            db.AddInParameter(commandSQL, "@AlertExpensesCharged", DbType.Boolean, Folder.Alerts.AlertExpensesCharged);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedValue", DbType.Int32, Folder.Alerts.AlertExpensesChargedValue);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedType", DbType.Int32, Folder.Alerts.AlertExpensesChargedType);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedOperador", DbType.String, Folder.Alerts.AlertExpensesChargedOperador);

            db.AddInParameter(commandSQL, "@AlertTeam", DbType.Boolean, Folder.Alerts.AlertTeam);
            db.AddInParameter(commandSQL, "@AlertTeamValue", DbType.Int32, Folder.Alerts.AlertTeamValue);
            db.AddInParameter(commandSQL, "@AlertTeamType", DbType.Int32, Folder.Alerts.AlertTeamType);
            db.AddInParameter(commandSQL, "@AlertTeamOperador", DbType.String, Folder.Alerts.AlertTeamOperador);

            db.AddInParameter(commandSQL, "@AlertFeePlafond", DbType.Boolean, Folder.Alerts.AlertFeePlafond);
            db.AddInParameter(commandSQL, "@AlertFeePlafondType", DbType.Int32, Folder.Alerts.AlertFeePlafondType);

            db.AddInParameter(commandSQL, "@AlertExpensesPlafond", DbType.Boolean, Folder.Alerts.AlertExpensesPlafond);
            db.AddInParameter(commandSQL, "@AlertExpensesPlafondType", DbType.Int32, Folder.Alerts.AlertExpensesPlafondType);

            db.AddInParameter(commandSQL, "@AlertLowValueHour", DbType.Boolean, Folder.Alerts.AlertLowValueHour);
            db.AddInParameter(commandSQL, "@AlertLowValueHourType", DbType.Int32, Folder.Alerts.AlertLowValueHourType);

            db.AddInParameter(commandSQL, "@AlertNumberHoursExpected", DbType.Boolean, Folder.Alerts.AlertNumberHoursExpected);
            db.AddInParameter(commandSQL, "@AlertNumberHoursExpectedType", DbType.Int32, Folder.Alerts.AlertNumberHoursExpectedType);

            // The ten AdditionalData fields are sent as strings. The HCC insert and update further
            // down send only Field1 to Field5.
            db.AddInParameter(commandSQL, "@Field1", DbType.String, Folder.AdditionalData.Field1);
            db.AddInParameter(commandSQL, "@Field2", DbType.String, Folder.AdditionalData.Field2);
            db.AddInParameter(commandSQL, "@Field3", DbType.String, Folder.AdditionalData.Field3);
            db.AddInParameter(commandSQL, "@Field4", DbType.String, Folder.AdditionalData.Field4);
            db.AddInParameter(commandSQL, "@Field5", DbType.String, Folder.AdditionalData.Field5);
            db.AddInParameter(commandSQL, "@Field6", DbType.String, Folder.AdditionalData.Field6);
            db.AddInParameter(commandSQL, "@Field7", DbType.String, Folder.AdditionalData.Field7);
            db.AddInParameter(commandSQL, "@Field8", DbType.String, Folder.AdditionalData.Field8);
            db.AddInParameter(commandSQL, "@Field9", DbType.String, Folder.AdditionalData.Field9);
            db.AddInParameter(commandSQL, "@Field10", DbType.String, Folder.AdditionalData.Field10);
            

            // With a transaction, the command joins it and runs on that transaction's connection.
            // Without one, the Enterprise Library Database runs it on a connection of its own.
            // Every command in this method uses this same two-way branch, so all of them share the
            // caller's transaction or none of them does.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(commandSQL, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(commandSQL);
            }

            // Objectos da pasta
            foreach (Team TM in Folder.Team)
            {
                #region objTeam

                // insert ou update da equipa
                commandSQL = db.GetStoredProcCommand("spFolderTeamInsert");
                // Called for each member in Folder.Team, including members already saved, so the
                // procedure receives folder and entity pairs that may already exist.
                db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(commandSQL, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(commandSQL);
                }

                // insert ou update dos custos
                foreach (TeamCost COST in TM.TeamCost)
                {
                    // IDKLFolderTeamCost equal to 0 marks a cost not yet stored and selects the
                    // insert procedure. Any other value selects the update procedure for that ID.
                    // Both procedures get the same parameter list, so the insert procedure must
                    // also accept @IDKLFolderTeamCost with the value 0.
                    if (COST.IDKLFolderTeamCost == 0)
                    {
                        commandSQL = db.GetStoredProcCommand("spFolderTeamCostInsert");
                    }
                    else
                    {
                        commandSQL = db.GetStoredProcCommand("spFolderTeamCostUpdate");
                    }

                    db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, COST.IDKLFolderTeamCost);
                    db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                    // @IDKLFolderTeam is sent as 0 for each cost. The cost is tied to its member
                    // through the folder and entity parameters instead.
                    db.AddInParameter(commandSQL, "@IDKLFolderTeam", System.Data.DbType.Int32, 0);
                    db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                    // DateTime.MinValue and DateTime.MaxValue mean the date is unset and are sent
                    // as null, while any other start date is sent unchanged. A StartDate left at
                    // default(DateTime) equals MinValue, so it goes out as null. MinValue is also
                    // below the lowest value SQL Server's datetime type can hold.
                    if ((COST.StartDate == DateTime.MinValue) || (COST.StartDate == DateTime.MaxValue))
                    {
                        db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, null);
                    }
                    else
                    {
                        db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, COST.StartDate);
                    }

                    // The end date is checked on its own with the same rule, so a cost can go out
                    // with a real start date and a null end date.
                    if ((COST.EndDate == DateTime.MinValue) || (COST.EndDate == DateTime.MaxValue))
                    {
                        db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, null);
                    }
                    else
                    {
                        db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, COST.EndDate);
                    }
                    db.AddInParameter(commandSQL, "@Cost", System.Data.DbType.Decimal, COST.Cost);
                    db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(commandSQL, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(commandSQL);
                    }
                }

                // IDs in TM.DeletedTeamCost are deleted after that member's current costs have
                // been written. An ID present in both lists would be updated first and then
                // deleted.
                foreach (int IDKLFolderTeamCost in TM.DeletedTeamCost)
                {
                    commandSQL = db.GetStoredProcCommand("spFolderTeamCostDelete");
                    db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, IDKLFolderTeamCost);
                    db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(commandSQL, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(commandSQL);
                    }
                }
                #endregion objTeam
            }


            // Delete team members
            foreach (int IDEntity in Folder.DeletedTeam)
            {
                // Runs after the whole team loop. A member listed in both Folder.Team and
                // Folder.DeletedTeam is therefore written first and then removed here.
                commandSQL = db.GetStoredProcCommand("spFolderTeamDelete");
                db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, IDEntity);
                db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(commandSQL, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(commandSQL);
                }
            }

            // Each customer link is written through UpdateCustomersByIDKLFolder with the same db
            // and transaction. The item's own IDKLFolder is sent, not Folder.IDKLFolder.
            // KLCaseCustomers must be a non-null List, because ForEach is called on it directly.
            Folder.KLCaseCustomers.ForEach(item => UpdateCustomersByIDKLFolder(db, dbTransaction, item, IDUser));

            #region InsurerData

            //Saves the Insurer information
            if (Folder.InsurerData.IsInsurancetype)
            {
                // Insurer attributes are written only when IsInsurancetype is true. commandSQL is
                // handed over, but the helper replaces it with a new command at once.
                saveFolderInsurance(commandSQL, db, dbTransaction, Folder.IDKLFolder, Folder.InsurerData); 
            }

            #endregion

        }

        /// <summary>
        /// Saves the folder insurance attributes.
        /// </summary>
        /// <param name="command">The SQL command.</param>
        /// <param name="db">The db.</param>
        /// <param name="dbTransaction">The DB transaction.</param>
        /// <param name="idKLFolder">The ID KL folder.</param>
        /// <param name="insurer">The insurer data.</param>
        private static void saveFolderInsurance(System.Data.Common.DbCommand command, Database db, System.Data.Common.DbTransaction dbTransaction, int? idKLFolder, InsurerFields insurer)
        {
            // The command parameter is replaced immediately, so the command the caller passed is
            // never used. The caller's own variable still refers to its old command, because the
            // reference is passed by value.
            command = db.GetStoredProcCommand("spKLFolderAttributeInsurerSave");
            // The folder ID and every insurer field go through SPAddInParameter. UpdateFolder and
            // InsertFolder both call this same procedure.
            BaseDataAccess.SPAddInParameter(db, command, "@IDKLFolder", idKLFolder);
            BaseDataAccess.SPAddInParameter(db, command, "@Policy", insurer.Policy);
            BaseDataAccess.SPAddInParameter(db, command, "@Sinister", insurer.Sinister);
            BaseDataAccess.SPAddInParameter(db, command, "@IDInsuranceBranchPolicy", insurer.IDInsuranceBranchPolicy);
            BaseDataAccess.SPAddInParameter(db, command, "@IDInsuranceProduct", insurer.IDInsuranceProduct);
            BaseDataAccess.SPAddInParameter(db, command, "@SinisterDate", insurer.SinisterDate);
            BaseDataAccess.SPAddInParameter(db, command, "@IDEntityInsured", insurer.IDEntityInsured);
            BaseDataAccess.SPAddInParameter(db, command, "@IDEntityInsurer", insurer.IDEntityInsurer);

            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(command, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Insere o Folder
        /// </summary>
        /// <param name="Folder"></param>
        public static void InsertFolder(objFolder Folder, int IDUser)
        {
            // The ID returned by the four-argument overload is dropped here. That overload also
            // writes the new ID into Folder.IDKLFolder, so the caller can read it from the object.
            InsertFolder(_dbOBROTRA, null, Folder, IDUser);
        }

        /// <summary>
        /// Insere o Folder
        /// </summary>
        /// <param name="db">BD</param>
        /// <param name="dbTransaction">transaçao</param>
        /// <param name="Folder"></param>
        public static int InsertFolder(Database db, DbTransaction dbTransaction, objFolder Folder, int IDUser)
        {

            DbCommand commandSQL;
            IDataReader reader;

            commandSQL = db.GetStoredProcCommand("spFolderInsert");
            // @IDKLFolder is sent from the object even on insert. The row that spFolderInsert
            // returns supplies the stored ID, which replaces this value below.
            db.AddInParameter(commandSQL, "@IDKLFolder", DbType.Int32, Folder.IDKLFolder);
            db.AddInParameter(commandSQL, "@IDFolderStatus", System.Data.DbType.Int32, Folder.IDFolderStatus);
            db.AddInParameter(commandSQL, "@IDKLFolderParent", DbType.Int32, Folder.IDKLFolderParent);
            db.AddInParameter(commandSQL, "@Description", DbType.String, Folder.Description);
            db.AddInParameter(commandSQL, "@OpenDate", DbType.DateTime, Folder.OpenDate);
            db.AddInParameter(commandSQL, "@CloseDate", DbType.DateTime, Folder.CloseDate);
            db.AddInParameter(commandSQL, "@InternalReference", DbType.String, Folder.InternalReference);
            SPAddInParameter(db, commandSQL, "@IDKLCategory", Folder.IDKLCategory);
            db.AddInParameter(commandSQL, "@IDManager", DbType.Int32, Folder.IDManager);
            db.AddInParameter(commandSQL, "@IDDepartment", DbType.Int32, Folder.IDDepartment);
            db.AddInParameter(commandSQL, "@IDKLLocalization", DbType.Int32, Folder.IDKLLocalization);
            db.AddInParameter(commandSQL, "@Private", DbType.Boolean, Folder.Private);
            db.AddInParameter(commandSQL, "@FolderURL", DbType.String, Folder.FolderURL);
            SPAddInParameter(db, commandSQL, "@IDCanvasser", Folder.IDCanvasser);
            db.AddInParameter(commandSQL, "@IDSubstituteManager", DbType.Int32, Folder.IDSubstituteManager);
            db.AddInParameter(commandSQL, "@IDUser", DbType.Int32, IDUser);
            db.AddInParameter(commandSQL, "@ArchivedNotes", DbType.String, Folder.ArchivedNotes);

            SPAddInParameter(db, commandSQL, "@ContactName", Folder.ContactName);
            SPAddInParameter(db, commandSQL, "@ContactEmail", Folder.ContactEmail);
            SPAddInParameter(db, commandSQL, "@ContactTelephone", Folder.ContactTelephone);

            // The TextToReplace values and OriginalFolderReferenceKey are sent only on insert;
            // UpdateFolder does not pass them.
            SPAddInParameter(db, commandSQL, "@TextToReplaceIDKLFolder", Folder.TextToReplaceIDKLFolder);
            SPAddInParameter(db, commandSQL, "@TextToReplaceIDKLFolderOnClient", Folder.TextToReplaceIDKLFolderOnClient);
            SPAddInParameter(db, commandSQL, "@TextToReplaceGlobalIntRefNr", Folder.TextToReplaceGlobalIntRefNr);
            SPAddInParameter(db, commandSQL, "@TextToReplaceAnnualNumber", Folder.TextToReplaceAnnualNumber);
            SPAddInParameter(db, commandSQL, "@OriginalFolderReferenceKey", Folder.OriginalFolderReferenceKey);

            // @IDEntityClient is sent only on insert. On update, customer links are written
            // through KLCaseCustomers instead.
            SPAddInParameter(db, commandSQL, "@IDEntityClient", Folder.IDEntityClient);
            SPAddInParameter(db, commandSQL, "@ContactFax", Folder.ContactFax);
            SPAddInParameter(db, commandSQL, "@ContactAddress", Folder.ContactAddress);
            SPAddInParameter(db, commandSQL, "@NrByYearAndCategory", Folder.NrByYearAndCategory);
            SPAddInParameter(db, commandSQL, "@GlobalNotes", Folder.GlobalNotes);
            SPAddInParameter(db, commandSQL, "@IDLanguage", Folder.IDLanguage);
            SPAddInParameter(db, commandSQL, "@IDKLComplexity", Folder.IDKLComplexity);
            SPAddInParameter(db, commandSQL, "@AllowOnlyAnActiveCase", Folder.AllowOnlyAnActiveCase);
            SPAddInParameter(db, commandSQL, "@AllowOnlyCaseFromAnother", Folder.AllowOnlyCaseFromAnother);
            SPAddInParameter(db, commandSQL, "@IDKLFolderRisk", Folder.IDKLFolderRisk);

            //Financial Data
            db.AddInParameter(commandSQL, "@BudgetPredicted", DbType.Decimal, Folder.Finance.BudgetPredicted);
            db.AddInParameter(commandSQL, "@PlafondFee", DbType.Decimal, Folder.Finance.PlafondFee);
            db.AddInParameter(commandSQL, "@PlafondExpense", DbType.Decimal, Folder.Finance.PlafondExpense);
            db.AddInParameter(commandSQL, "@IDInvoiceType", DbType.Int32, Folder.Finance.IDInvoiceType);
            db.AddInParameter(commandSQL, "@IDKLAgreement", DbType.Int32, Folder.Finance.IDKLAgreement);
            db.AddInParameter(commandSQL, "@HoursPredicted", DbType.Int32, Folder.Finance.HoursPredicted);
            db.AddInParameter(commandSQL, "@HoursValue", DbType.Decimal, Folder.Finance.HoursValue);
            db.AddInParameter(commandSQL, "@DiscountHoursValue", DbType.Decimal, Folder.Finance.DiscountHoursValue);
            db.AddInParameter(commandSQL, "@FolderBalance", DbType.Decimal, Folder.Finance.FolderBalance);
            db.AddInParameter(commandSQL, "@CostCenter", DbType.String, Folder.Finance.CostCenter);
            db.AddInParameter(commandSQL, "@CanvasserValue", DbType.Decimal, Folder.Finance.CanvasserValue);
            db.AddInParameter(commandSQL, "@FolderValue", DbType.Decimal, Folder.Finance.FolderValue);
            SPAddInParameter(db, commandSQL, "@Notes", Folder.Finance.Notes);
            SPAddInParameter(db, commandSQL, "@SuccessFeeType", Folder.Finance.SuccessFeeType);
            SPAddInParameter(db, commandSQL, "@SuccessFee", Folder.Finance.SuccessFee);
            SPAddInParameter(db, commandSQL, "@SuccessFeeNotes", Folder.Finance.SuccessFeeNotes);
            SPAddInParameter(db, commandSQL, "@SuccessFeeInvoiced", Folder.Finance.SuccessFeeInvoiced);
            SPAddInParameter(db, commandSQL, "@SuccessFeeIDDocument", Folder.Finance.SuccessFeeIDDocument);

            SPAddInParameter(db, commandSQL, "@IDTax", Folder.Finance.IDTax);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage", Folder.Finance.CanvasserPercentage);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser2", Folder.Finance.IDEntityCanvasser2);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage2", Folder.Finance.CanvasserPercentage2);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser3", Folder.Finance.IDEntityCanvasser3);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage3", Folder.Finance.CanvasserPercentage3);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser4", Folder.Finance.IDEntityCanvasser4);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage4", Folder.Finance.CanvasserPercentage4);
            SPAddInParameter(db, commandSQL, "@IDEntityCanvasser5", Folder.Finance.IDEntityCanvasser5);
            SPAddInParameter(db, commandSQL, "@CanvasserPercentage5", Folder.Finance.CanvasserPercentage5);

            SPAddInParameter(db, commandSQL, "@BillingTimePlan", Folder.Finance.BillingTimePlan);
            SPAddInParameter(db, commandSQL, "@BillingTimeFrequency", Folder.Finance.BillingTimeFrequency);
            SPAddInParameter(db, commandSQL, "@BillingTimeDay", Folder.Finance.BillingTimeDay);
            SPAddInParameter(db, commandSQL, "@BillingTimeDateStart", Folder.Finance.BillingTimeDateStart);
            SPAddInParameter(db, commandSQL, "@BillingTimeInstallments", Folder.Finance.BillingTimeInstallments);

            SPAddInParameter(db, commandSQL, "@HourValueCurrency", Folder.Finance.HourValueCurrency);
            SPAddInParameter(db, commandSQL, "@ReferenceOnClient", Folder.Finance.ReferenceOnClient);
            SPAddInParameter(db, commandSQL, "@ReferencePrint", Folder.Finance.RefPrint);

            //Alerts
            db.AddInParameter(commandSQL, "@AlertFolderInactive", DbType.Boolean, Folder.Alerts.AlertFolderInactive);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveValue", DbType.Int32, Folder.Alerts.AlertFolderInactiveValue);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveType", DbType.Int32, Folder.Alerts.AlertFolderInactiveType);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveOperador", DbType.String, Folder.Alerts.AlertFolderInactiveOperador);

            db.AddInParameter(commandSQL, "@AlertProfit", DbType.Boolean, Folder.Alerts.AlertProfit);
            db.AddInParameter(commandSQL, "@AlertProfitValue", DbType.Int32, Folder.Alerts.AlertProfitValue);
            db.AddInParameter(commandSQL, "@AlertProfitType", DbType.Int32, Folder.Alerts.AlertProfitType);
            db.AddInParameter(commandSQL, "@AlertProfitOperador", DbType.String, Folder.Alerts.AlertProfitOperador);

            db.AddInParameter(commandSQL, "@AlertHoursCharged", DbType.Boolean, Folder.Alerts.AlertHoursCharged);
            db.AddInParameter(commandSQL, "@AlertHoursChargedValue", DbType.Int32, Folder.Alerts.AlertHoursChargedValue);
            db.AddInParameter(commandSQL, "@AlertHoursChargedType", DbType.Int32, Folder.Alerts.AlertHoursChargedType);
            db.AddInParameter(commandSQL, "@AlertHoursChargedOperador", DbType.String, Folder.Alerts.AlertHoursChargedOperador);

            db.AddInParameter(commandSQL, "@AlertExpensesCharged", DbType.Boolean, Folder.Alerts.AlertExpensesCharged);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedValue", DbType.Int32, Folder.Alerts.AlertExpensesChargedValue);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedType", DbType.Int32, Folder.Alerts.AlertExpensesChargedType);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedOperador", DbType.String, Folder.Alerts.AlertExpensesChargedOperador);

            db.AddInParameter(commandSQL, "@AlertTeam", DbType.Boolean, Folder.Alerts.AlertTeam);
            db.AddInParameter(commandSQL, "@AlertTeamValue", DbType.Int32, Folder.Alerts.AlertTeamValue);
            db.AddInParameter(commandSQL, "@AlertTeamType", DbType.Int32, Folder.Alerts.AlertTeamType);
            db.AddInParameter(commandSQL, "@AlertTeamOperador", DbType.String, Folder.Alerts.AlertTeamOperador);

            db.AddInParameter(commandSQL, "@AlertFeePlafond", DbType.Boolean, Folder.Alerts.AlertFeePlafond);
            db.AddInParameter(commandSQL, "@AlertFeePlafondType", DbType.Int32, Folder.Alerts.AlertFeePlafondType);

            db.AddInParameter(commandSQL, "@AlertExpensesPlafond", DbType.Boolean, Folder.Alerts.AlertExpensesPlafond);
            db.AddInParameter(commandSQL, "@AlertExpensesPlafondType", DbType.Int32, Folder.Alerts.AlertExpensesPlafondType);

            db.AddInParameter(commandSQL, "@AlertLowValueHour", DbType.Boolean, Folder.Alerts.AlertLowValueHour);
            db.AddInParameter(commandSQL, "@AlertLowValueHourType", DbType.Int32, Folder.Alerts.AlertLowValueHourType);

            db.AddInParameter(commandSQL, "@AlertNumberHoursExpected", DbType.Boolean, Folder.Alerts.AlertNumberHoursExpected);
            db.AddInParameter(commandSQL, "@AlertNumberHoursExpectedType", DbType.Int32, Folder.Alerts.AlertNumberHoursExpectedType);
            
            db.AddInParameter(commandSQL, "@Field1", DbType.String, Folder.AdditionalData.Field1);
            db.AddInParameter(commandSQL, "@Field2", DbType.String, Folder.AdditionalData.Field2);
            db.AddInParameter(commandSQL, "@Field3", DbType.String, Folder.AdditionalData.Field3);
            db.AddInParameter(commandSQL, "@Field4", DbType.String, Folder.AdditionalData.Field4);
            db.AddInParameter(commandSQL, "@Field5", DbType.String, Folder.AdditionalData.Field5);
            db.AddInParameter(commandSQL, "@Field6", DbType.String, Folder.AdditionalData.Field6);
            db.AddInParameter(commandSQL, "@Field7", DbType.String, Folder.AdditionalData.Field7);
            db.AddInParameter(commandSQL, "@Field8", DbType.String, Folder.AdditionalData.Field8);
            db.AddInParameter(commandSQL, "@Field9", DbType.String, Folder.AdditionalData.Field9);
            db.AddInParameter(commandSQL, "@Field10", DbType.String, Folder.AdditionalData.Field10);

            #region obter o valor da PK

            // spFolderInsert runs as a reader because it returns a row holding the stored ID and
            // InternalReference. The using block closes the reader before the next command runs.
            // This matters with a transaction, because its single connection cannot run another
            // command while a reader is still open on it unless MARS is enabled.
            using (reader = (dbTransaction != null) ? db.ExecuteReader(commandSQL, dbTransaction) : db.ExecuteReader(commandSQL))
            {
                while (reader.Read())
                {
                    // Each row read overwrites both fields, so the last row wins. With no row, the
                    // object keeps its input IDKLFolder, and the final .Value throws
                    // InvalidOperationException if that ID is null. InternalReference is read with
                    // GetString, which throws on a NULL value.
                    Folder.IDKLFolder = reader.GetInt32(reader.GetOrdinal("IDKLFolder"));
                    Folder.InternalReference = reader.GetString(reader.GetOrdinal("InternalReference"));
                }
            }
            #endregion

            #region Sistema

            // All team members are written by one spFolderTeamInsert call that carries the single
            // value IDEntityTeamInClause, rather than one call per member as in UpdateFolder. This
            // call has to follow the reader block, because it needs the new Folder.IDKLFolder.
            commandSQL = db.GetStoredProcCommand("spFolderTeamInsert");
            db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
            db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
            SPAddInParameter(db, commandSQL, "@IDEntityInClause", Folder.IDEntityTeamInClause);
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(commandSQL, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(commandSQL);
            }
            #endregion

            //
            // Objectos da pasta
            //
            foreach (Team TM in Folder.Team)
            {
                #region objTeam

                // insert ou update dos custos
                foreach (TeamCost COST in TM.TeamCost)
                {

                    // For a new folder, every cost of every member goes through the insert
                    // procedure, whatever its IDKLFolderTeamCost. The start and end dates are
                    // passed exactly as held on the object.
                    commandSQL = db.GetStoredProcCommand("spFolderTeamCostInsert");
                    db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, COST.IDKLFolderTeamCost);
                    db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                    db.AddInParameter(commandSQL, "@IDKLFolderTeam", System.Data.DbType.Int32, 0);

                    db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                    db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, COST.StartDate);
                    db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, COST.EndDate);
                    db.AddInParameter(commandSQL, "@Cost", System.Data.DbType.Decimal, COST.Cost);
                    db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(commandSQL, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(commandSQL);
                    }
                }


                #endregion objTeam
            }

            #region InsurerData

            //Saves the Insurer information
            if (Folder.InsurerData.IsInsurancetype)
            {
                // Insurer data is saved with the ID just read back, so this step also has to come
                // after the reader block.
                saveFolderInsurance(commandSQL, db, dbTransaction, Folder.IDKLFolder, Folder.InsurerData); 
            }
            #endregion

            // Returns the ID taken from the insert result. .Value throws if the procedure returned
            // no row and the object held no ID.
            return Folder.IDKLFolder.Value;
        }

        /// <summary>
        /// Gets all kl folder.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetALLKLFolder()
        {
            return GetALLKLFolder(_dbOBROTRA);
        }

        /// <summary>
        /// Gets all KL folder.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetALLKLFolder(Database db)
        {
            // No parameters. The whole result of spFolderGetAllHCC is loaded into an in-memory
            // DataSet rather than streamed through a reader.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllHCC");
            return db.ExecuteDataSet(dbCommand);
        }


        public static IDataReader GetAllTeamForFolder()
        {
            return GetAllTeamForFolder(_dbOBROTRA);
        }

        public static IDataReader GetAllTeamForFolder(Database db)
        {
            // Unlike the DataSet methods nearby, this returns an open reader, which the caller
            // must close.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllAvailableTeam");
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Gets the folder count for the agreement of the folder.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static int GetAllFolderForKLAgreement(int? IDKLFolder)
        {
            return GetAllFolderForKLAgreement(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Gets the folder count for the agreement of the folder.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static int GetAllFolderForKLAgreement(Database db, int? IDKLFolder)
        {
            // IDKLFolder is nullable and passed through as given. The int count is the first cell
            // of the result, read through SQLExecuteScalar.
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllFolderForKLAgreement");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            return SQLExecuteScalar(db, dbCommand);
        }

        #region Categories

        /// <summary>
        /// Obtem as Categorias
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLCategory()
        {
            return GetKLCategory(_dbOBROTRA);
        }

        /// <summary>
        /// Obtem as Categorias
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLCategory(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderCategoryGetAll");
            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region GetFolderName

        /// <summary>
        /// Obtêm nome/descrição da pasta.
        /// </summary>
        /// <returns></returns>
        public static string GetFolderName(int? IDKLFolder)
        {
            return GetFolderName(IDKLFolder, _dbOBROTRA);
        }

        /// <summary>
        /// Obtêm nome/descrição da pasta.
        /// </summary>
        /// <returns></returns>
        public static string GetFolderName(int? IDKLFolder, Database db)
        {
            StringBuilder sbSQL = new StringBuilder();
            IDataReader reader;
            string sName = "";

            // The ID is appended to the query text as a number; folder 15 gives a query ending in
            // "where IDKLFolder = 15".
            sbSQL.Append(" Select description from [dbo].[KLFolder] where IDKLFolder = " + IDKLFolder.ToString());

            reader = SQLExecuteReader(db, sbSQL.ToString());

            // Reads every returned row and keeps the last non-null description. If no row matches,
            // or the description is NULL, sName stays an empty string and that is returned.
            while (reader.Read())
            {
                if (!reader.IsDBNull(reader.GetOrdinal("description")))
                {
                    sName = reader.GetString(reader.GetOrdinal("description"));
                }
            }

            return sName;
        }
        #endregion

        /// <summary>
        /// Validates the context.
        /// </summary>
        /// <param name="IDEntityCustomer">The ID entity customer.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <param name="IDKLCase">The ID KL case.</param>
        /// <returns></returns>
        public static int ValidateContext(int IDEntityCustomer, int IDKLFolder, int IDKLCase)
        {
            return ValidateContext(IDEntityCustomer, IDKLFolder, IDKLCase, _dbOBROTRA);
        }

        /// <summary>
        /// Validates the context.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDEntityCustomer">The ID entity customer.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <param name="IDKLCase">The ID KL case.</param>
        /// <returns></returns>
        public static int ValidateContext(int IDEntityCustomer, int IDKLFolder, int IDKLCase, Database db)
        {
            // spFolderValidateContext checks customer, folder and case together. The int returned
            // is the first cell of the result, and its meaning is set by the procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderValidateContext");
            SPAddInParameter(db, dbCommand, "@IDEntityCustomer", IDEntityCustomer);
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDKLCase", IDKLCase);
            return SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// KLs the invoice type.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLInvoiceType()
        {
            return GetKLInvoiceType(_dbOBROTRA);
        }

        /// <summary>
        /// KLs the invoice type.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet GetKLInvoiceType(Database db)
        {
            StringBuilder sbSQL = new StringBuilder();
            // Every column of KLInvoiceType, sorted by Description and loaded into a DataSet.
            sbSQL.Append(" SELECT * ");
            sbSQL.Append(" FROM KLInvoiceType ");
            sbSQL.Append(" ORDER BY Description ");

            return SQLExecuteDataSet(db, sbSQL.ToString());
        }

        #region Localization
        /// <summary>
        /// Gets the localization.
        /// </summary>
        /// <param name="iIDUser">The i ID user.</param>
        /// <returns></returns>
        public static IDataReader GetLocalization(int iIDUser)
        {
            return GetLocalization(_dbOBROTRA, iIDUser);
        }
        /// <summary>
        /// Gets the localization.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <returns></returns>
        public static IDataReader GetLocalization(Database db, int IDUser)
        {
            StringBuilder sbSQL = new StringBuilder();
            // Returns every localization row plus two computed columns, UsedByFolders and
            // UsedByCases.
            sbSQL.AppendLine("SELECT  l.*");
            // CAST(COUNT(*) AS bit) turns any non-zero count into 1 and zero into 0. A
            // localization used by three folders gives UsedByFolders = 1, and an unused one gives
            // 0.
            sbSQL.AppendLine("      , CAST((SELECT COUNT(*) FROM KLFolder f WHERE f.IDKLLocalization = l.IDKLLocalization) AS bit) AS UsedByFolders");
            sbSQL.AppendLine("      , CAST((SELECT COUNT(*) FROM KLCase c WHERE c.IDKLLocalization = l.IDKLLocalization) AS bit) AS UsedByCases");
            sbSQL.AppendLine("FROM KLLocalization l");
            // In SQL Server's ascending order, NULLs sort first, so rows with no parent come
            // before all rows that have one.
            sbSQL.AppendLine("ORDER BY l.IDParent");

            return SQLExecuteReader(db, sbSQL.ToString());
        }


        /// <summary>
        /// Updates the localization.
        /// </summary>
        /// <param name="Tabela">The tabela.</param>
        /// <param name="IDUser">The ID user.</param>
        /// <returns></returns>
        public static DataTable UpdateLocalization(DataTable Tabela, int IDUser)
        {
            return UpdateLocalization(_dbOBROTRA, Tabela, IDUser);
        }

        /// <summary>
        /// Updates the localization.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="Tabela">The tabela.</param>
        /// <param name="IDUser">The ID user.</param>
        /// <returns></returns>
        public static DataTable UpdateLocalization(Database db, DataTable Tabela, int IDUser)
        {
            IDataReader reader;
            DbCommand commandSQL;
            int IDKLLocalization;
            int? IDParent;
            string Order;
            int? Changed;
            string OrderPath;
            string Descricao;


            // Maps temporary IDs to stored IDs for rows inserted in this call. The IDParent column
            // holds the ID a row had in Tabela before insert, and IDNewParent holds the ID
            // returned by spLocalizationInsert. Later inserts whose parent is one of these
            // temporary IDs look it up here.
            DataTable tabelaLocalization = new DataTable();
            DataColumn colunaLocalization = new DataColumn();

            colunaLocalization.DataType = System.Type.GetType("System.Int32");
            colunaLocalization.ColumnName = "IDParent";
            colunaLocalization.AllowDBNull = true;
            tabelaLocalization.Columns.Add(colunaLocalization);

            colunaLocalization = new DataColumn();
            colunaLocalization.DataType = System.Type.GetType("System.Int32");
            colunaLocalization.ColumnName = "IDNewParent";
            colunaLocalization.AllowDBNull = true;
            tabelaLocalization.Columns.Add(colunaLocalization);

            // Rows are processed in table order, so a new child finds its new parent's stored ID
            // only if the parent row comes earlier in Tabela. No transaction is used: each insert,
            // delete and update commits as it runs, and a failure part way leaves the earlier rows
            // applied.
            for (int i = 0; i < Tabela.Rows.Count; i++)
            {

                // These cells are converted through ToString and int.Parse, so IDKLLocalization
                // and Changed must hold numbers. A DBNull there becomes an empty string, which
                // int.Parse rejects with a FormatException. IDParent is the only column checked
                // for DBNull first.
                IDKLLocalization = int.Parse(Tabela.Rows[i]["IDKLLocalization"].ToString());

                if (Tabela.Rows[i]["IDParent"] != System.DBNull.Value)
                {
                    IDParent = int.Parse(Tabela.Rows[i]["IDParent"].ToString());
                }
                else
                {
                    IDParent = null;
                }

                Order = Tabela.Rows[i]["Order"].ToString();
                Changed = int.Parse(Tabela.Rows[i]["Changed"].ToString());
                OrderPath = Tabela.Rows[i]["OrderPath"].ToString();
                Descricao = Tabela.Rows[i]["Description"].ToString();

                // Changed selects the action: 1 inserts, 2 deletes and 3 updates. Any other value,
                // such as 0, falls through the switch and leaves the row untouched.
                switch (Changed.GetValueOrDefault())
                {
                    // Insert
                    case 1:



                        // Only negative parent IDs are looked up in the map. Example: row A with
                        // IDKLLocalization -1 is inserted, and the database returns 57, so the map
                        // gains (-1, 57). A later row B with IDParent -1 then matches here and is
                        // sent with IDParent 57.
                        if (IDParent.HasValue && IDParent.GetValueOrDefault() < 0)
                        {
                            for (int x = 0; x < tabelaLocalization.Rows.Count; x++)
                            {
                                // Scans every map entry. After a match, IDParent holds the stored
                                // ID, so later entries are compared against that. A negative
                                // parent with no map entry is sent unchanged.
                                if (IDParent.GetValueOrDefault() == int.Parse(tabelaLocalization.Rows[x]["IDParent"].ToString()) && IDParent.HasValue)
                                {
                                    IDParent = int.Parse(tabelaLocalization.Rows[x]["IDNewParent"].ToString());
                                }
                            }
                        }


                        commandSQL = db.GetStoredProcCommand("spLocalizationInsert");
                        db.AddInParameter(commandSQL, "@IDKLLocalization", DbType.Int32, IDKLLocalization);
                        db.AddInParameter(commandSQL, "@IDParent", DbType.Int32, IDParent);
                        db.AddInParameter(commandSQL, "@Order", DbType.String, Order);
                        db.AddInParameter(commandSQL, "@Description", DbType.String, Descricao);
                        db.AddInParameter(commandSQL, "@IDUser", DbType.Int32, IDUser);

                        // Exactly one result row is expected, with the stored ID in a column named
                        // IDKLLocalization. If there is no row, Read returns false and GetInt32
                        // then throws. The reader is closed before the next command runs.
                        reader = db.ExecuteReader(commandSQL);
                        reader.Read();
                        DataRow row = tabelaLocalization.NewRow();
                        row["IDParent"] = IDKLLocalization;
                        row["IDNewParent"] = reader.GetInt32(reader.GetOrdinal("IDKLLocalization"));
                        reader.Close();
                        // The stored ID is written back into Tabela, which is the table returned.
                        // The caller therefore sees real IDs in place of the temporary ones.
                        Tabela.Rows[i]["IDKLLocalization"] = row["IDNewParent"];
                        tabelaLocalization.Rows.Add(row);
                        break;

                    // Delete
                    case 2:

                        // Deletes by the row's ID alone; the parent, order and description read
                        // above are not used in this branch.
                        commandSQL = db.GetStoredProcCommand("spLocalizationDelete");
                        db.AddInParameter(commandSQL, "@IDKLLocalization", DbType.Int32, IDKLLocalization);
                        db.AddInParameter(commandSQL, "@IDUser", DbType.Int32, IDUser);
                        db.ExecuteNonQuery(commandSQL);

                        break;

                    // Update
                    case 3:

                        // Updates send IDParent exactly as read from Tabela. Only inserts go
                        // through the map lookup.
                        commandSQL = db.GetStoredProcCommand("spLocalizationUpdate");
                        db.AddInParameter(commandSQL, "@IDKLLocalization", DbType.Int32, IDKLLocalization);
                        db.AddInParameter(commandSQL, "@IDParent", DbType.Int32, IDParent);
                        db.AddInParameter(commandSQL, "@Order", DbType.String, Order);
                        db.AddInParameter(commandSQL, "@Description", DbType.String, Descricao);
                        db.AddInParameter(commandSQL, "@IDUser", DbType.Int32, IDUser);
                        db.ExecuteNonQuery(commandSQL);

                        break;
                }
            }

            return Tabela;
        }
        #endregion

        /// <summary>
        /// Gets the KL entityTeam.
        /// </summary>
        /// <param name="IDUser">The ID user.</param>
        /// <returns></returns>
        public static DataSet GetKLEntityTeamRoles(int IDUser)
        {
            return GetKLEntityTeamRoles(_dbOBROTRA, IDUser);
        }

        /// <summary>
        /// Gets the KL entityTeam.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDUser">The ID user.</param>
        /// <returns></returns>
        public static DataSet GetKLEntityTeamRoles(Database db, int IDUser)
        {
            
            //Changked to load with the ido o the order quiery
            StringBuilder sb = new StringBuilder();
            // Returns the six roles listed in the WHERE clause, in a fixed order set by the CASE
            // column "ordem": role 26 first, then 1, 2, 3, 23 and 10. A role added to the IN list
            // without a CASE branch gets a NULL ordem, which sorts ahead of the others.
            sb.Append(" SELECT EntityRole.IDEntityRole, EntityRole.[Role], ");
            sb.Append(" \tCASE WHEN EntityRole.IDEntityRole = 26 THEN 1 ");
            sb.Append(" \t\tWHEN EntityRole.IDEntityRole = 1 THEN 2 ");
            sb.Append(" \t\tWHEN EntityRole.IDEntityRole = 2 THEN 3 ");
            sb.Append(" \t\tWHEN EntityRole.IDEntityRole = 3 THEN 4 ");
            sb.Append(" \t\tWHEN EntityRole.IDEntityRole = 23 THEN 5 ");
            sb.Append(" \t\tWHEN EntityRole.IDEntityRole = 10 THEN 6 ");
            sb.Append(" \tEND ordem ");
            sb.Append(" FROM dbo.EntityRole EntityRole ");
            sb.Append(" WHERE EntityRole.IDEntityRole in (1, 2, 3, 23, 10, 26) ");
            sb.Append(" ORDER BY ordem ");

            // The DataSet is loaded first and then edited in memory. The role text stored in the
            // database is used only when no translation is found.
            DataSet ds = SQLExecuteDataSet(db, sb.ToString());

            string languageID = "EntityRole";
            string languageTabela = "Role";

            foreach (System.Data.DataRow row in ds.Tables[0].Rows)
            {
                // Builds the resource key as EntityRole_Role_ followed by the role ID, so role 26
                // looks up "EntityRole_Role_26". When ResourcesManager returns null for a key, the
                // Role column keeps the database text.
                string Key = (string)languageID + "_" + (string)languageTabela + "_" + (string)row["IDEntityRole"].ToString();
                string value = OBROTRA.Util.ResourcesManager.Instance.GetString(Key);
                if (value != null)
                    row["Role"] = value;
            }
            return ds;
        }

        /// <summary>
        /// Create the site to the SPS by Case.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllForCreateSite()
        {
            return GetAllForCreateSite(_dbOBROTRA);
        }

        /// <summary>
        /// Create the site to the SPS by case.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet GetAllForCreateSite(Database db)
        {
            // No parameters; every row the procedure selects is loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllForCreateSite");
            return db.ExecuteDataSet(dbCommand);
        }

        #region SharePoint Services

        /// <summary>
        /// Gets the clients with SPS enable.
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetAllForSPSFileCheck()
        {
            return GetAllForSPSFileCheck(_dbOBROTRA);
        }

        /// <summary>
        /// Gets the clients with SPS enable.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static IDataReader GetAllForSPSFileCheck(Database db)
        {
            // Returns an open reader over the procedure's rows; the caller must close it.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllForSPSFileCheck");
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Gets the clients with SPS enable.
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetAllForSPSFieldCheck()
        {
            return GetAllForSPSFieldCheck(_dbOBROTRA);
        }

        /// <summary>
        /// Gets the clients with SPS enable.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static IDataReader GetAllForSPSFieldCheck(Database db)
        {
            // Same shape as GetAllForSPSFileCheck, but it runs the separate field-check procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllForSPSFieldCheck");
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Updates the folder SPS file.
        /// </summary>
        /// <param name="oFolder">The o folder.</param>
        public static void UpdateFolderSPSFile(objFolderSPS oFolder)
        {
            UpdateFolderSPSFile(_dbOBROTRA, oFolder);
        }

        /// <summary>
        /// Updates the folder SPS file.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="oFolder">The o folder.</param>
        public static void UpdateFolderSPSFile(Database db, objFolderSPS oFolder)
        {
            // A single procedure call, with no transaction, records one folder's check dates,
            // request details and notes. Every value goes through SPAddInParameter.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderSPSFileUpdateInsert");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", oFolder.IDKLFolder);
            SPAddInParameter(db, dbCommand, "@LastCheckDate", oFolder.LastCheckDate);
            SPAddInParameter(db, dbCommand, "@LastSPSModifiedDate", oFolder.LastSPSModifiedDate);
            SPAddInParameter(db, dbCommand, "@LastSPSDeletedDate", oFolder.LastSPSDeletedDate);
            SPAddInParameter(db, dbCommand, "@LastSPSFileDate", oFolder.LastSPSFileDate);
            SPAddInParameter(db, dbCommand, "@Request", oFolder.Request);
            SPAddInParameter(db, dbCommand, "@RequestByUser", oFolder.RequestByUser);
            SPAddInParameter(db, dbCommand, "@RequestDate", oFolder.RequestDate);
            SPAddInParameter(db, dbCommand, "@RequestMetDate", oFolder.RequestMetDate);
            SPAddInParameter(db, dbCommand, "@Notes", oFolder.Notes);
            SQLExecuteNonQuery(db, dbCommand);
        }
        #endregion SharePoint Services

        #region Update URL
        public static void UpdateURL(int IDKLFolder, string sURL)
        {
            UpdateURL(_dbOBROTRA, IDKLFolder, sURL);
        }
        public static void UpdateURL(Database db, int IDKLFolder, string sURL)
        {
            // A parameterised update of the FolderURL column only. A null URL is stored as an
            // empty string because of the ?? fallback.
            DbCommand dbCommand = db.GetSqlStringCommand(" Update [dbo].[KLFolder] set FolderURL = @FolderURL where IDKLFolder = @IDKLFolder");
            db.AddInParameter(dbCommand, "@FolderURL", DbType.String, sURL ?? "");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);

            SQLExecuteNonQuery(db, dbCommand);
        }
        #endregion

        #region Get URL
        public static string GetFolderURL(int IDKLFolder)
        {
            return GetFolderURL(_dbOBROTRA, IDKLFolder);
        }
        public static string GetFolderURL(Database db, int IDKLFolder)
        {
            StringBuilder sbSQL = new StringBuilder();

            // ISNULL turns a NULL FolderURL into an empty string, so a folder with no URL returns
            // "". The folder ID is appended to the query text.
            sbSQL.Append(" select isnull([FolderURL],'') as [FolderURL] from [dbo].[KLFolder] where IDKLFolder = ");
            sbSQL.Append(IDKLFolder.ToString());

            return SQLExecuteString(db, sbSQL.ToString());
        }
        #endregion



        //Obter Referencia da Pasta por Id
        public static string GetFolderReferenceByID(int IDFolder)
        {
            return GetFolderReferenceByID(_dbOBROTRA, IDFolder);
        }

        
        public static string GetFolderReferenceByID(Database database, int IDFolder)
        {
            StringBuilder sb = new StringBuilder();

            // Reads InternalReference for one folder, with the ID appended to the query text. The
            // first cell of the result is returned through SQLExecuteString.
            sb.Append("SELECT InternalReference ");
            sb.Append("FROM KLFolder ");
            sb.Append("WHERE IDKLFolder = " + IDFolder.ToString());

            string reference = SQLExecuteString(database, sb.ToString());

            return reference;

        }

        public static string GetFolderURLByID(int IDFolder)
        {
           return GetFolderURLByID(_dbOBROTRA, IDFolder);
        }


        public static string GetFolderURLByID(Database database, int IDFolder)
        {
            StringBuilder sb = new StringBuilder();

            // Same result as GetFolderURL: a NULL URL comes back as an empty string.
            sb.Append("SELECT ISNULL(FolderURL, '') ");
            sb.Append("FROM KLFolder ");
            sb.Append("WHERE IDKLFolder = " + IDFolder.ToString());

            string reference = SQLExecuteString(database, sb.ToString());

            return reference;

        }

        #region Folder Team Cost
        /// <summary>
        /// Updates the folder team cost from fee.
        /// </summary>
        /// <param name="iIDKLFolderTeamCost">The i ID KL folder team cost.</param>
        /// <param name="dCost">The d cost.</param>
        /// <param name="iIDUser">The i ID user.</param>
        public static void UpdateFolderTeamCostFromFee(int iIDKLFolderTeamCost, decimal dCost, int iIDUser)
        {
            UpdateFolderTeamCostFromFee(_dbOBROTRA, null, iIDKLFolderTeamCost, dCost, iIDUser);
        }

        /// <summary>
        /// Updates the folder team cost from fee.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbTransaction">The db transaction.</param>
        /// <param name="iIDKLFolderTeamCost">The i ID KL folder team cost.</param>
        /// <param name="dCost">The d cost.</param>
        /// <param name="iIDUser">The i ID user.</param>
        public static void UpdateFolderTeamCostFromFee(Database db, DbTransaction dbTransaction, int iIDKLFolderTeamCost, decimal dCost, int iIDUser)
        {
            // Changes only the amount of one stored team cost. The transaction is passed to
            // SQLExecuteNonQuery; the convenience overload passes null.
            DbCommand commandSQL = db.GetStoredProcCommand("spFolderTeamCostUpdateCost");
            db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, iIDKLFolderTeamCost);
            db.AddInParameter(commandSQL, "@Cost", System.Data.DbType.Decimal, dCost);
            db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, iIDUser);

            SQLExecuteNonQuery(db, commandSQL, dbTransaction);
        }


        /// <summary>
        /// Insert the folder team cost from fee.
        /// </summary>
        /// <param name="iIDKLFolderTeam">The i ID KL folder team.</param>
        /// <param name="iIDKLFolder">The i ID KL folder.</param>
        /// <param name="iIDEntity">The i ID entity.</param>
        /// <param name="dtStartDate">The dt start date.</param>
        /// <param name="dtEndDate">The dt end date.</param>
        /// <param name="dCost">The d cost.</param>
        /// <param name="iIDUser">The i ID user.</param>
        public static void InsertFolderTeamCostFromFee(int? iIDKLFolderTeam, int? iIDKLFolder, int? iIDEntity, DateTime? dtStartDate, DateTime? dtEndDate, decimal dCost, int iIDUser)
        {
            InsertFolderTeamCostFromFee(_dbOBROTRA, null, iIDKLFolderTeam, iIDKLFolder, iIDEntity, dtStartDate, dtEndDate, dCost, iIDUser);
        }

        /// <summary>
        /// Insert the folder team cost from fee.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbTransaction">The db transaction.</param>
        /// <param name="iIDKLFolderTeam">The i ID KL folder team.</param>
        /// <param name="iIDKLFolder">The i ID KL folder.</param>
        /// <param name="iIDEntity">The i ID entity.</param>
        /// <param name="dtStartDate">The dt start date.</param>
        /// <param name="dtEndDate">The dt end date.</param>
        /// <param name="dCost">The d cost.</param>
        /// <param name="iIDUser">The i ID user.</param>
        public static void InsertFolderTeamCostFromFee(Database db, DbTransaction dbTransaction, int? iIDKLFolderTeam, int? iIDKLFolder, int? iIDEntity, DateTime? dtStartDate, DateTime? dtEndDate, decimal dCost, int iIDUser)
        {
            // The team link, folder, entity and both dates are nullable and passed straight
            // through as parameter values. No MinValue or MaxValue check is made on the dates
            // here.
            DbCommand commandSQL = db.GetStoredProcCommand("spFolderTeamCostInsertFromFee");
            db.AddInParameter(commandSQL, "@IDKLFolderTeam", System.Data.DbType.Int32, iIDKLFolderTeam);
            db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, iIDKLFolder);
            db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, iIDEntity);
            db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, dtStartDate);
            db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, dtEndDate);
            db.AddInParameter(commandSQL, "@Cost", System.Data.DbType.Decimal, dCost);
            db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, iIDUser);

            SQLExecuteNonQuery(db, commandSQL, dbTransaction);
        }
        #endregion

        #region Verify if InternalReference is Unique

        public static bool IsInternalReferenceUnique(int? IDKLFolder, string InternalReference)
        {
            return IsInternalReferenceUnique(_dbOBROTRA, IDKLFolder, InternalReference);
        }

        public static bool IsInternalReferenceUnique(Database db, int? IDKLFolder, string InternalReference)
        {
            // IDKLFolder may be null; the procedure decides what a null ID means for the
            // uniqueness check.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderIsInternalReferenceUnique");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            db.AddInParameter(dbCommand, "@InternalReference", DbType.String, InternalReference);
            // The first cell of the result is unboxed straight to bool, so the procedure must
            // return a bit value. A NULL result or no row makes the cast throw.
            return (bool)db.ExecuteScalar(dbCommand);
        }
        #endregion

        #region Get All folders (for the Folders List)
        /// <summary>
        /// Gets all folders.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllFolders(int? IDKLFolder)
        {
            return GetAllFolders(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Gets all folders.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet GetAllFolders(Database db, int? IDKLFolder)
        {
            DbCommand dbCommand;
            // IDKLFolder is nullable and sent as a typed Int32 parameter.
            dbCommand = db.GetStoredProcCommand("spFolderGetAllForListCase");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Gets all folders excluding folders with IDs provided.
        /// </summary>
        /// <param name="notInClauseIDs">String of IDs of folders to leave them out</param>
        /// <returns></returns>
        public static DataSet GetAllFoldersExcludingIDs(string notInClauseIDs)
        {
            // Overloads without a customer pass -1 as idEntityCustomer, and the procedure receives
            // that value as it is.
            return GetAllFoldersExcludingIDs(notInClauseIDs, -1);
        }
        
        /// <summary>
        /// Gets all folders excluding folders with IDs provided.
        /// </summary>
        /// <param name="notInClauseIDs">String of IDs of folders to leave them out</param>
        /// <param name="idEntityCustomer">ID of customer to filter</param>
        /// <returns></returns>
        public static DataSet GetAllFoldersExcludingIDs(string notInClauseIDs, int idEntityCustomer)
        {
            return GetAllFoldersExcludingIDs(_dbOBROTRA, notInClauseIDs, idEntityCustomer);
        }


        /// <summary>
        /// Gets all folders excluding folders with IDs provided.
        /// </summary>
        /// <param name="db">Database to connect</param>
        /// <param name="notInClauseIDs">String of IDs of folders to leave them out</param>
        /// <returns></returns>
        public static DataSet GetAllFoldersExcludingIDs(Database db, string notInClauseIDs)
        {
            return GetAllFoldersExcludingIDs(db, notInClauseIDs, -1);
        }

        /// <summary>
        /// Gets all folders excluding folders with IDs provided.
        /// </summary>
        /// <param name="db">Database to connect</param>
        /// <param name="notInClauseIDs">String of IDs of folders to leave them out</param>
        /// <param name="idEntityCustomer">ID of customer to filter</param>
        /// <returns></returns>
        public static DataSet GetAllFoldersExcludingIDs(Database db, string notInClauseIDs, int idEntityCustomer)
        {
            // The IDs to exclude are passed as one string; how it is split and applied is up to
            // the procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllForModalListExcludingIDs");
            SPAddInParameter(db, dbCommand, "@NotInClauseIDs", notInClauseIDs);
            SPAddInParameter(db, dbCommand, "@IDEntityCustomer", idEntityCustomer);
            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region Reports
        public static DataSet ReportGetFolderById(int IDKLFolder, int IDUser)
        {
            return ReportGetFolderById(_dbOBROTRA, IDKLFolder, IDUser);
        }

        public static DataSet ReportGetFolderById(Database db, int IDKLFolder, int IDUser)
        {
            // Same procedure as GetFolderById, but with typed parameters, and the result is loaded
            // into a DataSet for reporting.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetByID");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Gets the folder attributes by id.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderAttributesById(int IDKLFolder)
        {
            return GetFolderAttributesById(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Gets the folder attributes by id.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderAttributesById(Database db, int IDKLFolder)
        {
            // Returns an open reader over the folder's attributes; the caller must close it.
            DbCommand dbCommand = db.GetStoredProcCommand("spAddinFolderGetAttributesById");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            return SQLExecuteReader(db, dbCommand);
        }

        #endregion

        #region Get Folders by Client ID
        /// <summary>
        /// Gets all folder by entity id.
        /// </summary>
        /// <param name="iIDEntity">The i ID entity.</param>
        /// <param name="bExcludeArchived">if set to <c>true</c> [b exclude archived].</param>
        /// <returns></returns>
        public static DataSet GetAllFolderByEntityId(int iIDEntity, bool bExcludeArchived)
        {
            return GetAllFolderByEntityId(_dbOBROTRA, iIDEntity, bExcludeArchived);
        }
        public static DataSet GetAllFolderByEntityId(Database db, int iIDEntity, bool bExcludeArchived)
        {
            // Folders of one customer entity. The archive filter is applied by the procedure
            // according to the flag.
            DbCommand dbCommand =
                db.GetStoredProcCommand("spFolderGetAllByIDEntityCustomer");

            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);
            // The archived flag goes through SPAddInParameterBool, not AddInParameter.
            SPAddInParameterBool(db, dbCommand, "@ExcludeArchived", bExcludeArchived);

            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region Alerts

        public static DataSet GetAlertType()
        {
            return GetAlertType(_dbOBROTRA);
        }

        public static DataSet GetAlertType(Database db)
        {
            StringBuilder sbSQL = new StringBuilder();
            // Only AlertType rows with active = 1, sorted by Description.
            sbSQL.Append(" SELECT * ");
            sbSQL.Append(" FROM AlertType ");
            sbSQL.Append(" WHERE active = 1 ");
            sbSQL.Append(" ORDER BY Description ");

            return SQLExecuteDataSet(db, sbSQL.ToString());
        }

        #endregion

        #region Delete Folder

        /// <summary>
        /// Verifica se a pasta pode ser eliminada - não tem processos associados.
        /// </summary>
        /// <returns></returns>
        public static bool CanDeleteFolder(int IDKLFolder)
        {
            return CanDeleteFolder(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Verifica se a pasta pode ser eliminada - não tem processos associados.
        /// </summary>
        /// <returns></returns>
        public static bool CanDeleteFolder(Database db, int IDKLFolder)
        {
            // The first cell is unboxed straight to bool, so spFolderCanDelete must return a bit
            // value. A NULL result throws.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderCanDelete");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            return (bool)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Remove a pasta com o id indicado.
        /// </summary>
        /// <param name="IDKLFolder">ID da pasta</param>
        /// <returns></returns>
        public static void DeleteFolder(int IDKLFolder, int idUser)
        {
            DeleteFolder(_dbOBROTRA, IDKLFolder, idUser);
        }

        /// <summary>
        /// Remove a pasta com o id indicado.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDKLFolder">ID da pasta</param>
        /// <returns></returns>
        public static void DeleteFolder(Database db, int IDKLFolder, int idUser)
        {
            // This context only reads the folder's invoices and billing times. Each delete below
            // opens its own context and reloads its row by ID before deleting it.
            DataContext dataContext = new DataContext(db.ConnectionString);

            List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> klFolderFinanceInvoiceList =
                (from folder in dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>()
                 where folder.IDKLFolder == IDKLFolder
                 select folder).ToList();

            // Invoices are removed before the folder row. Each delete commits on its own, so if
            // spFolderDelete later fails, these rows stay deleted.
            if (klFolderFinanceInvoiceList.Count > 0)
            {
                klFolderFinanceInvoiceList.ForEach(item => FinanceInvoiceDelete(db, item));
            }

            // Billing times are removed the same way, after the invoices and before the folder
            // row.
            List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> klFolderBillingTimeList =
                (from folder in dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>()
                 where folder.IDKLFolder == IDKLFolder
                 select folder).ToList();

            if (klFolderBillingTimeList.Count > 0)
            {
                klFolderBillingTimeList.ForEach(item => BillingTimeDelete(db, item));
            }

            // The folder row goes last, through the stored procedure, together with the acting
            // user. It runs outside any transaction.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderDelete");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);
            db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region Is Closed Folder
        /// <summary>
        /// Determina se a pasta está fechada
        /// </summary>
        /// <returns></returns>
        public static bool IsFolderClosed(int iIDKLFolder)
        {
            return IsFolderClosed(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Determina se a pasta está fechada
        /// </summary>
        /// <returns></returns>
        public static bool IsFolderClosed(Database db, int iIDKLFolder)
        {
            // The bool comes from SQLExecuteBoolean, the same helper that ContainsJudicialCases
            // uses.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderIsClosed");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, iIDKLFolder);
            return SQLExecuteBoolean(db, dbCommand);
        }
        #endregion

        #region Contains Judicial Cases

        /// <summary>
        /// Gets a value indicating whether it Folder contains judicial cases.
        /// </summary>
        public static bool ContainsJudicialCases(int iIDKLFolder)
        {
            return ContainsJudicialCases(_dbOBROTRA, iIDKLFolder);
        }

        /// <summary>
        /// Gets a value indicating whether it Folder contains judicial cases.
        /// </summary>
        public static bool ContainsJudicialCases(Database db, int iIDKLFolder)
        {
            // The judicial-case test is done inside the procedure; this method only converts its
            // result through SQLExecuteBoolean.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderContainsJudicialCases");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, iIDKLFolder);
            return SQLExecuteBoolean(db, dbCommand);
        }

        #endregion

        #region KL Folder Alertas

        public static DataSet GetAlertsFolderByIDFolder(int IDKLFolder)
        {
            return GetAlertsFolderByIDFolder(_dbOBROTRA, IDKLFolder);
        }

        public static DataSet GetAlertsFolderByIDFolder(Database db, int IDKLFolder)
        {
            // Loads the folder's alert rows into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderAlertGetByIDFolder");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region GetDefaultCustomerByIDKLFolder
        public static string GetDefaultCustomerByIDKLFolder(int idKLFolder)
        {
            return GetDefaultCustomerByIDKLFolder(_dbOBROTRA, idKLFolder);
        }

        public static string GetDefaultCustomerByIDKLFolder(Database db, int idKLFolder)
        {
            // Reads the procedure's result as a single string. GetDefaultCustomerIDByIDKLFolder
            // runs the same procedure but returns the open reader with every column.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetDefCustomerByIDKLFolder");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            return SQLExecuteString(db, dbCommand);
        }
        #endregion

        public static IDataReader GetDefaultCustomerIDByIDKLFolder(int idKLFolder)
        {
            return GetDefaultCustomerIDByIDKLFolder(_dbOBROTRA, idKLFolder);
        }

        public static IDataReader GetDefaultCustomerIDByIDKLFolder(Database db, int idKLFolder)
        {
            // Same procedure as GetDefaultCustomerByIDKLFolder, returned as an open reader so the
            // caller can read columns other than the first.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetDefCustomerByIDKLFolder");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            return SQLExecuteReader(db, dbCommand);
        }


        #region Count Folders (Executive Summary)
        /// <summary>
        /// Counts the folder.
        /// </summary>
        /// <returns></returns>
        public static int CountFolder()
        {
            return CountFolder(_dbOBROTRA);
        }
        /// <summary>
        /// Counts the folder.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static int CountFolder(Database db)
        {
            // COUNT(IDKLFolder) counts the rows of the whole table that have a non-null
            // IDKLFolder; no filter is applied.
            string commandSQL = @"select count(IDKLFolder) from KLFolder";
            return SQLExecuteScalar(db, commandSQL);
        }

        #endregion

        #region FolderGetJustNotAgreementFolders
        /// <summary>
        /// Folders the leave just not agreement folders.
        /// </summary>
        /// <param name="inClauseIDs">The in clause I ds.</param>
        /// <returns></returns>
        public static string FolderLeaveJustNotAgreementFolders(string inClauseIDs)
        {
            return FolderLeaveJustNotAgreementFolders(_dbOBROTRA, inClauseIDs);
        }
        /// <summary>
        /// Folders the leave just not agreement folders.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="inClauseIDs">The in clause I ds.</param>
        /// <returns></returns>
        public static string FolderLeaveJustNotAgreementFolders(Database db, string inClauseIDs)
        {
            // Passes a string of folder IDs to the procedure and returns its string result. The
            // format of both strings is set by the procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderLeaveJustNotAgreementFolders");
            SPAddInParameter(db, dbCommand, "@IDKLFolderInClause", inClauseIDs);
            return SQLExecuteString(db, dbCommand);
        }
        #endregion
        #region Get Folder Department By Id
        /// <summary>
        /// Gets the folder department by id.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetFolderDepartmentById(int IDKLFolder)
        {
            return GetFolderDepartmentById(_dbOBROTRA, IDKLFolder);
        }

        public static IDataReader GetFolderDepartmentById(Database db, int IDKLFolder)
        {
            StringBuilder sb = new StringBuilder();

            // The folder ID is appended to the EXECUTE text; the reader is returned open.
            sb.AppendLine("EXECUTE spFolderGetDepartmentByID " + IDKLFolder.ToString());
            return SQLExecuteReader(db, sb.ToString());
        }
        #endregion

        #region Folder Finance


        public static IDataReader CheckFolderInvoiceTypeDifferenc(int idFolderSource, int idFolderDestination)
        {
            return CheckFolderInvoiceTypeDifferenc(_dbOBROTRA, idFolderSource, idFolderDestination);
        }

        public static IDataReader CheckFolderInvoiceTypeDifferenc(Database db, int idFolderSource, int idFolderDestination)
        {
            // The procedure name is written in brackets. Both folder IDs are typed Int32
            // parameters.
            DbCommand dbCommand = db.GetStoredProcCommand("[spFolderFinanceCheckDifferenc]");
            db.AddInParameter(dbCommand, "@IDKLFolderSource", DbType.Int32, idFolderSource);
            db.AddInParameter(dbCommand, "@IDKLFolderDestination", DbType.Int32, idFolderDestination);
            return SQLExecuteReader(db, dbCommand);
        }


        #endregion

        #region GetInternalReferenceByFolderId
        /// <summary>
        /// Gets the internal reference by folder id.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetInternalReferenceByFolderId(int IDKLFolder)
        {
            return GetInternalReferenceByFolderId(_dbOBROTRA, IDKLFolder);
        }
        /// <summary>
        /// Gets the internal reference by folder id.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static IDataReader GetInternalReferenceByFolderId(Database db, int IDKLFolder)
        {
            StringBuilder sb = new StringBuilder();

            // Same EXECUTE pattern, with the folder ID appended as text.
            sb.AppendLine("EXECUTE spFolderGetInternaReferenceByIDFolder " + IDKLFolder.ToString());
            return SQLExecuteReader(db, sb.ToString());
        }
        #endregion

        #region InsertFolderHCC
        /// <summary>
        /// Inserts the folder HCC.
        /// </summary>
        /// <param name="Folder">The objFolder.</param>
        /// <param name="IDUser">The ID user.</param>
        public static void InsertFolderHCC(objFolder Folder, int IDUser)
        {
            // The new ID returned by the four-argument overload is discarded here. The object's
            // IDKLFolder still receives it.
            InsertFolderHCC(_dbOBROTRA, null, Folder, IDUser);
        }
        /// <summary>
        /// Inserts the folder HCC.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbTransaction">The db transaction.</param>
        /// <param name="Folder">The folder.</param>
        /// <param name="IDUser">The ID user.</param>
        /// <returns></returns>
        public static int InsertFolderHCC(Database db, DbTransaction dbTransaction, objFolder Folder, int IDUser)
        {

            DbCommand commandSQL;
            IDataReader reader;

            // A reduced insert: base fields, contact fax and address, language, finance amounts,
            // alerts, and Field1 to Field5. Parameters such as canvasser percentages, billing plan
            // and success fee are not sent, so spFolderInsert must supply its own defaults for
            // them.
            commandSQL = db.GetStoredProcCommand("spFolderInsert");
            db.AddInParameter(commandSQL, "@IDKLFolder", DbType.Int32, Folder.IDKLFolder);
            db.AddInParameter(commandSQL, "@IDFolderStatus", System.Data.DbType.Int32, Folder.IDFolderStatus);
            db.AddInParameter(commandSQL, "@IDKLFolderParent", DbType.Int32, Folder.IDKLFolderParent);
            db.AddInParameter(commandSQL, "@Description", DbType.String, Folder.Description);
            db.AddInParameter(commandSQL, "@OpenDate", DbType.DateTime, Folder.OpenDate);
            db.AddInParameter(commandSQL, "@CloseDate", DbType.DateTime, Folder.CloseDate);
            db.AddInParameter(commandSQL, "@InternalReference", DbType.String, Folder.InternalReference);
            db.AddInParameter(commandSQL, "@ContactFax", System.Data.DbType.String, Folder.ContactFax);
            db.AddInParameter(commandSQL, "@ContactAddress", System.Data.DbType.String, Folder.ContactAddress);
            SPAddInParameter(db, commandSQL, "@IDLanguage", Folder.IDLanguage);
            db.AddInParameter(commandSQL, "@IDKLCategory", DbType.Int32, Folder.IDKLCategory);
            db.AddInParameter(commandSQL, "@IDManager", DbType.Int32, Folder.IDManager);
            db.AddInParameter(commandSQL, "@IDDepartment", DbType.Int32, Folder.IDDepartment);
            db.AddInParameter(commandSQL, "@IDKLLocalization", DbType.Int32, Folder.IDKLLocalization);
            db.AddInParameter(commandSQL, "@Private", DbType.Boolean, Folder.Private);
            db.AddInParameter(commandSQL, "@FolderURL", DbType.String, Folder.FolderURL);
            db.AddInParameter(commandSQL, "@IDCanvasser", DbType.Int32, Folder.IDCanvasser);
            db.AddInParameter(commandSQL, "@IDSubstituteManager", DbType.Int32, Folder.IDSubstituteManager);
            db.AddInParameter(commandSQL, "@IDUser", DbType.Int32, IDUser);
            db.AddInParameter(commandSQL, "@ArchivedNotes", DbType.String, Folder.ArchivedNotes);

            db.AddInParameter(commandSQL, "@BudgetPredicted", DbType.Decimal, Folder.Finance.BudgetPredicted);
            db.AddInParameter(commandSQL, "@PlafondFee", DbType.Decimal, Folder.Finance.PlafondFee);
            db.AddInParameter(commandSQL, "@PlafondExpense", DbType.Decimal, Folder.Finance.PlafondExpense);
            db.AddInParameter(commandSQL, "@IDInvoiceType", DbType.Int32, Folder.Finance.IDInvoiceType);
            db.AddInParameter(commandSQL, "@IDKLAgreement", DbType.Int32, Folder.Finance.IDKLAgreement);
            db.AddInParameter(commandSQL, "@HoursPredicted", DbType.Int32, Folder.Finance.HoursPredicted);
            db.AddInParameter(commandSQL, "@HoursValue", DbType.Decimal, Folder.Finance.HoursValue);
            db.AddInParameter(commandSQL, "@DiscountHoursValue", DbType.Decimal, Folder.Finance.DiscountHoursValue);
            db.AddInParameter(commandSQL, "@FolderBalance", DbType.Decimal, Folder.Finance.FolderBalance);
            db.AddInParameter(commandSQL, "@CostCenter", DbType.String, Folder.Finance.CostCenter);
            db.AddInParameter(commandSQL, "@CanvasserValue", DbType.Decimal, Folder.Finance.CanvasserValue);
            db.AddInParameter(commandSQL, "@FolderValue", DbType.Decimal, Folder.Finance.FolderValue);

            //Alerts
            db.AddInParameter(commandSQL, "@AlertFolderInactive", DbType.Boolean, Folder.Alerts.AlertFolderInactive);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveValue", DbType.Int32, Folder.Alerts.AlertFolderInactiveValue);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveType", DbType.Int32, Folder.Alerts.AlertFolderInactiveType);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveOperador", DbType.String, Folder.Alerts.AlertFolderInactiveOperador);

            db.AddInParameter(commandSQL, "@AlertProfit", DbType.Boolean, Folder.Alerts.AlertProfit);
            db.AddInParameter(commandSQL, "@AlertProfitValue", DbType.Int32, Folder.Alerts.AlertProfitValue);
            db.AddInParameter(commandSQL, "@AlertProfitType", DbType.Int32, Folder.Alerts.AlertProfitType);
            db.AddInParameter(commandSQL, "@AlertProfitOperador", DbType.String, Folder.Alerts.AlertProfitOperador);

            db.AddInParameter(commandSQL, "@AlertHoursCharged", DbType.Boolean, Folder.Alerts.AlertHoursCharged);
            db.AddInParameter(commandSQL, "@AlertHoursChargedValue", DbType.Int32, Folder.Alerts.AlertHoursChargedValue);
            db.AddInParameter(commandSQL, "@AlertHoursChargedType", DbType.Int32, Folder.Alerts.AlertHoursChargedType);
            db.AddInParameter(commandSQL, "@AlertHoursChargedOperador", DbType.String, Folder.Alerts.AlertHoursChargedOperador);

            db.AddInParameter(commandSQL, "@AlertExpensesCharged", DbType.Boolean, Folder.Alerts.AlertExpensesCharged);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedValue", DbType.Int32, Folder.Alerts.AlertExpensesChargedValue);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedType", DbType.Int32, Folder.Alerts.AlertExpensesChargedType);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedOperador", DbType.String, Folder.Alerts.AlertExpensesChargedOperador);

            db.AddInParameter(commandSQL, "@AlertTeam", DbType.Boolean, Folder.Alerts.AlertTeam);
            db.AddInParameter(commandSQL, "@AlertTeamValue", DbType.Int32, Folder.Alerts.AlertTeamValue);
            db.AddInParameter(commandSQL, "@AlertTeamType", DbType.Int32, Folder.Alerts.AlertTeamType);
            db.AddInParameter(commandSQL, "@AlertTeamOperador", DbType.String, Folder.Alerts.AlertTeamOperador);

            db.AddInParameter(commandSQL, "@AlertFeePlafond", DbType.Boolean, Folder.Alerts.AlertFeePlafond);
            db.AddInParameter(commandSQL, "@AlertFeePlafondType", DbType.Int32, Folder.Alerts.AlertFeePlafondType);

            db.AddInParameter(commandSQL, "@AlertExpensesPlafond", DbType.Boolean, Folder.Alerts.AlertExpensesPlafond);
            db.AddInParameter(commandSQL, "@AlertExpensesPlafondType", DbType.Int32, Folder.Alerts.AlertExpensesPlafondType);

            db.AddInParameter(commandSQL, "@AlertLowValueHour", DbType.Boolean, Folder.Alerts.AlertLowValueHour);
            db.AddInParameter(commandSQL, "@AlertLowValueHourType", DbType.Int32, Folder.Alerts.AlertLowValueHourType);

            db.AddInParameter(commandSQL, "@AlertNumberHoursExpected", DbType.Boolean, Folder.Alerts.AlertNumberHoursExpected);
            db.AddInParameter(commandSQL, "@AlertNumberHoursExpectedType", DbType.Int32, Folder.Alerts.AlertNumberHoursExpectedType);

            db.AddInParameter(commandSQL, "@Field1", DbType.String, Folder.AdditionalData.Field1);
            db.AddInParameter(commandSQL, "@Field2", DbType.String, Folder.AdditionalData.Field2);
            db.AddInParameter(commandSQL, "@Field3", DbType.String, Folder.AdditionalData.Field3);
            db.AddInParameter(commandSQL, "@Field4", DbType.String, Folder.AdditionalData.Field4);
            db.AddInParameter(commandSQL, "@Field5", DbType.String, Folder.AdditionalData.Field5);
            

            #region obter o valor da PK

            // The reader is closed before the team commands run on the transaction's connection.
            // Only IDKLFolder is read back; InternalReference keeps the value that was sent.
            using (reader = (dbTransaction != null) ? db.ExecuteReader(commandSQL, dbTransaction) : db.ExecuteReader(commandSQL))
            {
                while (reader.Read())
                {
                    // The last row wins. With no row, IDKLFolder keeps its input value, and the
                    // final .Value throws if that is null.
                    Folder.IDKLFolder = reader.GetInt32(reader.GetOrdinal("IDKLFolder"));
                }
            }
            #endregion Comentar
            //
            // Objectos da pasta
            //
            foreach (Team TM in Folder.Team)
            {
                #region objTeam

                // insert ou update da equipa
                commandSQL = db.GetStoredProcCommand("spFolderTeamInsert");
                // Each member is inserted with its own call, as in UpdateFolder, not the single
                // in-clause call that InsertFolder uses.
                db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(commandSQL, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(commandSQL);
                }

                // insert ou update dos custos
                foreach (TeamCost COST in TM.TeamCost)
                {

                    // Every cost is inserted with its dates sent exactly as held on the object.
                    commandSQL = db.GetStoredProcCommand("spFolderTeamCostInsert");
                    db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, COST.IDKLFolderTeamCost);
                    db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                    db.AddInParameter(commandSQL, "@IDKLFolderTeam", System.Data.DbType.Int32, 0);

                    db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                    db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, COST.StartDate);
                    db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, COST.EndDate);
                    db.AddInParameter(commandSQL, "@Cost", System.Data.DbType.Decimal, COST.Cost);
                    db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(commandSQL, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(commandSQL);
                    }
                }


                #endregion objTeam
            }
            // Returns the ID read from the insert result, or the input ID if no row came back;
            // .Value throws when both are null.
            return Folder.IDKLFolder.Value;
        }

        #endregion

        #region Update Folder HCC
        /// <summary>
        /// Same order as UpdateFolder: the folder row, then for each member the team row, its costs
        /// and its deleted costs, then removed members. It sends the reduced HCC parameter set and
        /// has no customer or insurer step. There is no convenience overload, so the caller always
        /// supplies db and the transaction; null runs each command on its own.
        /// </summary>
        public static void UpdateFolderHCC(Database db, DbTransaction dbTransaction, objFolder Folder, int IDUser)
        {

            // Update do Folder
            DbCommand commandSQL = db.GetStoredProcCommand("spFolderUpdate");
            // Parameter names must match spFolderUpdate. Finance, Alerts and AdditionalData are
            // dereferenced, so they must be non-null.
            db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
            db.AddInParameter(commandSQL, "@IDFolderStatus", System.Data.DbType.Int32, Folder.IDFolderStatus);
            db.AddInParameter(commandSQL, "@IDKLFolderParent", System.Data.DbType.Int32, Folder.IDKLFolderParent);
            db.AddInParameter(commandSQL, "@Description", DbType.String, Folder.Description);
            db.AddInParameter(commandSQL, "@OpenDate", DbType.DateTime, Folder.OpenDate);
            db.AddInParameter(commandSQL, "@CloseDate", DbType.DateTime, Folder.CloseDate);
            db.AddInParameter(commandSQL, "@InternalReference", DbType.String, Folder.InternalReference);
            db.AddInParameter(commandSQL, "@ContactFax", System.Data.DbType.String, Folder.ContactFax);
            db.AddInParameter(commandSQL, "@ContactAddress", System.Data.DbType.String, Folder.ContactAddress);
            SPAddInParameter(db, commandSQL, "@IDLanguage", Folder.IDLanguage);
            SPAddInParameter(db, commandSQL, "@IDKLCategory", Folder.IDKLCategory);
            db.AddInParameter(commandSQL, "@IDManager", System.Data.DbType.Int32, Folder.IDManager);
            db.AddInParameter(commandSQL, "@IDDepartment", System.Data.DbType.Int32, Folder.IDDepartment);
            SPAddInParameter(db, commandSQL, "@IDKLLocalization", Folder.IDKLLocalization);
            db.AddInParameter(commandSQL, "@Private", DbType.Boolean, Folder.Private);
            db.AddInParameter(commandSQL, "@FolderURL", DbType.String, Folder.FolderURL);
            db.AddInParameter(commandSQL, "@FolderURLOriginal", DbType.String, Folder.FolderURLOriginal);
            db.AddInParameter(commandSQL, "@IDCanvasser", System.Data.DbType.Int32, Folder.IDCanvasser);
            db.AddInParameter(commandSQL, "@IDSubstituteManager", System.Data.DbType.Int32, Folder.IDSubstituteManager);
            db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
            db.AddInParameter(commandSQL, "@ArchivedNotes", DbType.String, Folder.ArchivedNotes);


            db.AddInParameter(commandSQL, "@BudgetPredicted", DbType.Decimal, Folder.Finance.BudgetPredicted);
            db.AddInParameter(commandSQL, "@PlafondFee", DbType.Decimal, Folder.Finance.PlafondFee);
            db.AddInParameter(commandSQL, "@PlafondExpense", DbType.Decimal, Folder.Finance.PlafondExpense);
            db.AddInParameter(commandSQL, "@IDInvoiceType", DbType.Int32, Folder.Finance.IDInvoiceType);
            db.AddInParameter(commandSQL, "@IDKLAgreement", DbType.Int32, Folder.Finance.IDKLAgreement);
            db.AddInParameter(commandSQL, "@HoursPredicted", DbType.Int32, Folder.Finance.HoursPredicted);
            db.AddInParameter(commandSQL, "@HoursValue", DbType.Decimal, Folder.Finance.HoursValue);
            db.AddInParameter(commandSQL, "@DiscountHoursValue", DbType.Decimal, Folder.Finance.DiscountHoursValue);
            db.AddInParameter(commandSQL, "@FolderBalance", DbType.Decimal, Folder.Finance.FolderBalance);
            db.AddInParameter(commandSQL, "@CostCenter", DbType.String, Folder.Finance.CostCenter);
            db.AddInParameter(commandSQL, "@CanvasserValue", DbType.Decimal, Folder.Finance.CanvasserValue);
            db.AddInParameter(commandSQL, "@FolderValue", DbType.Decimal, Folder.Finance.FolderValue);


            //Alerts
            db.AddInParameter(commandSQL, "@AlertFolderInactive", DbType.Boolean, Folder.Alerts.AlertFolderInactive);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveValue", DbType.Int32, Folder.Alerts.AlertFolderInactiveValue);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveType", DbType.Int32, Folder.Alerts.AlertFolderInactiveType);
            db.AddInParameter(commandSQL, "@AlertFolderInactiveOperador", DbType.String, Folder.Alerts.AlertFolderInactiveOperador);

            db.AddInParameter(commandSQL, "@AlertProfit", DbType.Boolean, Folder.Alerts.AlertProfit);
            db.AddInParameter(commandSQL, "@AlertProfitValue", DbType.Int32, Folder.Alerts.AlertProfitValue);
            db.AddInParameter(commandSQL, "@AlertProfitType", DbType.Int32, Folder.Alerts.AlertProfitType);
            db.AddInParameter(commandSQL, "@AlertProfitOperador", DbType.String, Folder.Alerts.AlertProfitOperador);

            db.AddInParameter(commandSQL, "@AlertHoursCharged", DbType.Boolean, Folder.Alerts.AlertHoursCharged);
            db.AddInParameter(commandSQL, "@AlertHoursChargedValue", DbType.Int32, Folder.Alerts.AlertHoursChargedValue);
            db.AddInParameter(commandSQL, "@AlertHoursChargedType", DbType.Int32, Folder.Alerts.AlertHoursChargedType);
            db.AddInParameter(commandSQL, "@AlertHoursChargedOperador", DbType.String, Folder.Alerts.AlertHoursChargedOperador);

            db.AddInParameter(commandSQL, "@AlertExpensesCharged", DbType.Boolean, Folder.Alerts.AlertExpensesCharged);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedValue", DbType.Int32, Folder.Alerts.AlertExpensesChargedValue);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedType", DbType.Int32, Folder.Alerts.AlertExpensesChargedType);
            db.AddInParameter(commandSQL, "@AlertExpensesChargedOperador", DbType.String, Folder.Alerts.AlertExpensesChargedOperador);

            db.AddInParameter(commandSQL, "@AlertTeam", DbType.Boolean, Folder.Alerts.AlertTeam);
            db.AddInParameter(commandSQL, "@AlertTeamValue", DbType.Int32, Folder.Alerts.AlertTeamValue);
            db.AddInParameter(commandSQL, "@AlertTeamType", DbType.Int32, Folder.Alerts.AlertTeamType);
            db.AddInParameter(commandSQL, "@AlertTeamOperador", DbType.String, Folder.Alerts.AlertTeamOperador);

            db.AddInParameter(commandSQL, "@AlertFeePlafond", DbType.Boolean, Folder.Alerts.AlertFeePlafond);
            db.AddInParameter(commandSQL, "@AlertFeePlafondType", DbType.Int32, Folder.Alerts.AlertFeePlafondType);

            db.AddInParameter(commandSQL, "@AlertExpensesPlafond", DbType.Boolean, Folder.Alerts.AlertExpensesPlafond);
            db.AddInParameter(commandSQL, "@AlertExpensesPlafondType", DbType.Int32, Folder.Alerts.AlertExpensesPlafondType);

            db.AddInParameter(commandSQL, "@AlertLowValueHour", DbType.Boolean, Folder.Alerts.AlertLowValueHour);
            db.AddInParameter(commandSQL, "@AlertLowValueHourType", DbType.Int32, Folder.Alerts.AlertLowValueHourType);

            db.AddInParameter(commandSQL, "@AlertNumberHoursExpected", DbType.Boolean, Folder.Alerts.AlertNumberHoursExpected);
            db.AddInParameter(commandSQL, "@AlertNumberHoursExpectedType", DbType.Int32, Folder.Alerts.AlertNumberHoursExpectedType);

            //Additional Data 
            db.AddInParameter(commandSQL, "@Field1", DbType.String, Folder.AdditionalData.Field1);
            db.AddInParameter(commandSQL, "@Field2", DbType.String, Folder.AdditionalData.Field2);
            db.AddInParameter(commandSQL, "@Field3", DbType.String, Folder.AdditionalData.Field3);
            db.AddInParameter(commandSQL, "@Field4", DbType.String, Folder.AdditionalData.Field4);
            db.AddInParameter(commandSQL, "@Field5", DbType.String, Folder.AdditionalData.Field5);

            // The same transaction branch as in UpdateFolder: with a transaction, every command in
            // this method joins it.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(commandSQL, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(commandSQL);
            }


            // Objectos da pasta
            foreach (Team TM in Folder.Team)
            {
                #region objTeam

                // insert ou update da equipa
                commandSQL = db.GetStoredProcCommand("spFolderTeamInsert");
                db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(commandSQL, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(commandSQL);
                }

                // insert ou update dos custos
                foreach (TeamCost COST in TM.TeamCost)
                {
                    // 0 marks a new cost, as in UpdateFolder. Below, MinValue and MaxValue dates
                    // are sent as null.
                    if (COST.IDKLFolderTeamCost == 0)
                    {
                        commandSQL = db.GetStoredProcCommand("spFolderTeamCostInsert");
                    }
                    else
                    {
                        commandSQL = db.GetStoredProcCommand("spFolderTeamCostUpdate");
                    }

                    db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, COST.IDKLFolderTeamCost);
                    db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                    db.AddInParameter(commandSQL, "@IDKLFolderTeam", System.Data.DbType.Int32, 0);
                    db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, TM.IDEntity);
                    // An unset date held as MinValue or MaxValue is sent as null; any other date
                    // is sent unchanged.
                    if ((COST.StartDate == DateTime.MinValue) || (COST.StartDate == DateTime.MaxValue))
                    {
                        db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, null);
                    }
                    else
                    {
                        db.AddInParameter(commandSQL, "@StartDate", System.Data.DbType.DateTime, COST.StartDate);
                    }

                    if ((COST.EndDate == DateTime.MinValue) || (COST.EndDate == DateTime.MaxValue))
                    {
                        db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, null);
                    }
                    else
                    {
                        db.AddInParameter(commandSQL, "@EndDate", System.Data.DbType.DateTime, COST.EndDate);
                    }
                    db.AddInParameter(commandSQL, "@Cost", System.Data.DbType.Decimal, COST.Cost);
                    db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(commandSQL, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(commandSQL);
                    }
                }

                foreach (int IDKLFolderTeamCost in TM.DeletedTeamCost)
                {
                    commandSQL = db.GetStoredProcCommand("spFolderTeamCostDelete");
                    db.AddInParameter(commandSQL, "@IDKLFolderTeamCost", System.Data.DbType.Int32, IDKLFolderTeamCost);
                    db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(commandSQL, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(commandSQL);
                    }
                }
                #endregion objTeam
            }


            // Delete team members
            //  - user that are no longer in the team
            foreach (int IDEntity in Folder.DeletedTeam)
            {
                // Removed members are deleted by folder and entity after all team and cost writes.
                commandSQL = db.GetStoredProcCommand("spFolderTeamDelete");
                db.AddInParameter(commandSQL, "@IDKLFolder", System.Data.DbType.Int32, Folder.IDKLFolder);
                db.AddInParameter(commandSQL, "@IDEntity", System.Data.DbType.Int32, IDEntity);
                db.AddInParameter(commandSQL, "@IDUser", System.Data.DbType.Int32, IDUser);
                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(commandSQL, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(commandSQL);
                }
            }
        }
        #endregion


        /// <summary>
        /// Get alll Additional Fields
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadAdditionalFields()
        {
            return LoadAdditionalFields(_dbOBROTRA);
        }

        /// <summary>
        /// Get alll Additional Fields
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        private static IDataReader LoadAdditionalFields(Database db)
        {
            // Private; reached only through the parameterless overload with the default database.
            // It returns an open reader over every additional-field label.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderAdditionalLabelGetAll");
            return SQLExecuteReader(db, dbCommand);
        }


        #region GetLastInternalReference
        /// <summary>
        /// Gets the last internal reference.
        /// </summary>
        /// <returns></returns>
        public static string GetLastInternalReference()
        {
            return GetLastInternalReference(_dbOBROTRA);
        }
        /// <summary>
        /// Gets the last internal reference.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static string GetLastInternalReference(Database db)
        {
            // No parameters; returns the procedure's single string result.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetLastInternalReference");
            return SQLExecuteString(db, dbCommand);
        }
        #endregion

        /// <summary>
        /// Gets the last internal reference customer.
        /// </summary>
        /// <param name="IDEntityCustomer">The ID entity customer.</param>
        /// <returns></returns>
        public static string GetLastInternalReferenceCustomer(int IDEntityCustomer)
        {
            return GetLastInternalReferenceCustomer(_dbOBROTRA, IDEntityCustomer);
        }

        /// <summary>
        /// Gets the last internal reference customer.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDEntityCustomer">The ID entity customer.</param>
        /// <returns></returns>
        public static string GetLastInternalReferenceCustomer(Database db, int IDEntityCustomer)
        {
            // The same lookup as GetLastInternalReference, limited to one customer entity.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetLastInternalReferenceCustomer");
            SPAddInParameter(db, dbCommand, "@IDEntityCustomer", IDEntityCustomer);
            return SQLExecuteString(db, dbCommand);
        }

        #region Folder PE History

        /// <summary>
        /// Gets the folder history.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static DataSet GetFolderHistory(int idKLFolder)
        {
            return GetFolderHistory(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// Gets the folder history.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static DataSet GetFolderHistory(Database db, int idKLFolder)
        {
            // The folder's history rows are loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetHistoryByID");
            SPAddInParameter(db, dbCommand, "@IDKLfolder", idKLFolder);
            return SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        #region Folder Internal Ref Suggestions

        /// <summary>
        /// Loads the folder internal ref details.
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadFolderIntRefSuggestions()
        {
            return LoadFolderIntRefSuggestions(_dbOBROTRA);
        }

        /// <summary>
        /// Loads the folder internal ref details.
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadFolderIntRefSuggestions(Database db)
        {
            // Returns an open reader over the internal-reference suggestions; the caller must
            // close it.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetIntRefSuggestions");
            return SQLExecuteReader(db, dbCommand);
        }

        #endregion
        #region Folder Report

        /// <summary>
        /// Gets the folder data.
        /// </summary>
        /// <param name="idKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static DataSet GetFolderData(int idKLFolder)
        {
            return GetFolderData(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// Gets the folder data.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The ID KL folder.</param>
        /// <returns></returns>
        public static DataSet GetFolderData(Database db, int idKLFolder)
        {
            // Report data for one folder, loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spReportFolderData");
            SPAddInParameter(db, dbCommand, "@IDKLfolder", idKLFolder);
            return SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        #region Get Folder Attribute Value
        /// <summary>
        /// Gets the folder attribute value.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <param name="AttributeName">Name of the attribute.</param>
        /// <returns></returns>
        public static IDataReader GetFolderAttributeValueByAttributeName(int IDKLFolder, string AttributeName)
        {
            return GetFolderAttributeValueByAttributeName(_dbOBROTRA, IDKLFolder, AttributeName);
        }

        /// <summary>
        /// Gets the folder attribute value.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <param name="AttributeName">Name of the attribute.</param>
        /// <returns></returns>
        public static IDataReader GetFolderAttributeValueByAttributeName(Database db, int IDKLFolder, string AttributeName)
        {
            // Looks up one named attribute of a folder. Both values are sent as typed parameters.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAttributeByName");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            db.AddInParameter(dbCommand, "@AttributeName", DbType.String, AttributeName);
            return SQLExecuteReader(db, dbCommand);
        }


        #endregion

        /// <summary>
        /// Closes the folder.
        /// </summary>
        /// <param name="idFolder">The id folder.</param>
        /// <param name="idUser">The id user.</param>
        public static void CloseFolder(int idFolder, int idUser)
        {
            String sql = "UPDATE [OBROTRA01].[dbo].[KLFolder]" +
                "SET IDFolderStatus= 2," +
                "CloseDate= GETDATE(), " +
                "ModifiedByUser=" + idUser +
                "WHERE IDKLFolder=" + idFolder;
            SQLExecuteNonQuery(_dbOBROTRA, sql);
        }
        /// <summary>
        /// Gets the last DB folder.
        /// </summary>
        /// <returns></returns>
        public static int getLastDBFolder()
        {
            // ISNULL(MAX(...), 0) returns 0 when KLFolder has no rows, so the caller gets 0
            // instead of NULL. The table is named together with its database, so the query reads
            // that database whatever catalog the connection opens on.
            String sql = "SELECT ISNULL(MAX(IDKLFolder),0) FROM [OBROTRA01].[dbo].[KLFolder]";


            return SQLExecuteScalar(_dbOBROTRA, sql);
        }
        /// <summary>
        /// Gets the folder clients.
        /// </summary>
        /// <param name="IDKLFolder">The ID KL folder.</param>
        /// <param name="IDKLCase">The ID KL case.</param>
        /// <returns></returns>
        public static DataSet getFolderClients(int IDKLFolder, int IDKLCase)
        {
            // Uses the default database directly, with no overload that takes a Database. Folder
            // and case IDs both go to GetClientByFolderID.
            DbCommand dbCommand = _dbOBROTRA.GetStoredProcCommand("GetClientByFolderID");
            SPAddInParameter(_dbOBROTRA, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(_dbOBROTRA, dbCommand, "@IDKLCase", IDKLCase);

            return SQLExecuteDataSet(_dbOBROTRA, dbCommand);
        }


        /// <summary>
        /// Gets all folder by I DKL folder in clause.
        /// </summary>
        /// <param name="inClauseIDKLFolder">The in clause I DKL folder.</param>
        /// <returns></returns>
        public static DataSet GetAllFolderByIDKLFolderInClause(string inClauseIDKLFolder)
        {
            return GetAllFolderByIDKLFolderInClause(_dbOBROTRA, inClauseIDKLFolder);
        }

        /// <summary>
        /// Gets all folder by I DKL folder in clause.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="inClauseIDKLFolder">The in clause I DKL folder.</param>
        /// <returns></returns>
        public static DataSet GetAllFolderByIDKLFolderInClause(Database db, string inClauseIDKLFolder)
        {
            // The folder IDs travel as one string; how they are split is up to the procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllFolderByIDKLFolderInClause");
            SPAddInParameter(db, dbCommand, "@inClauseIDKLFolder", inClauseIDKLFolder);
            return SQLExecuteDataSet(db, dbCommand);
        }

        #region SPSLastCheckedField

        /// <summary>
        /// Updates the last checked field.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="lastCheckedField">The last checked field.</param>
        public static void UpdateLastCheckedField(int idKLFolder, string lastCheckedField)
        {
            UpdateLastCheckedField(_dbOBROTRA, idKLFolder, lastCheckedField);
        }

        /// <summary>
        /// Updates the last checked field.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="lastCheckedField">The last checked field.</param>
        public static void UpdateLastCheckedField(Database db, int idKLFolder, string lastCheckedField)
        {
            // A parameterised update of SPSLastCheckedField only. A null value is stored as an
            // empty string.
            DbCommand dbCommand = db.GetSqlStringCommand(" Update [dbo].[KLFolder] set [SPSLastCheckedField] = @SPSLastCheckedField where IDKLFolder = @IDKLFolder");
            db.AddInParameter(dbCommand, "@SPSLastCheckedField", DbType.String, lastCheckedField ?? "");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, idKLFolder);

            SQLExecuteNonQuery(db, dbCommand);
        }

        #endregion
        #region GetSequencialNrByYearAndCategory
        /// <summary>
        /// Gets the sequencial nr by year and category.
        /// </summary>
        /// <param name="IDKLCategory">The ID KL category.</param>
        /// <returns></returns>
        public static int GetSequencialNrByYearAndCategory(int IDKLCategory)
        {
            return GetSequencialNrByYearAndCategory(_dbOBROTRA, IDKLCategory);
        }
        /// <summary>
        /// Gets the sequencial nr by year and category.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLCategory">The ID KL category.</param>
        /// <returns></returns>
        public static int GetSequencialNrByYearAndCategory(Database db, int IDKLCategory)
        {
            DbCommand dbCommand;
            // Returns the int that spGetSequencialNrByYearAndCategory produces for the given
            // category.
            dbCommand = db.GetStoredProcCommand("spGetSequencialNrByYearAndCategory");
            SPAddInParameter(db, dbCommand, "@IDKLCategory", IDKLCategory);
            return SQLExecuteScalar(db, dbCommand);
        }
        #endregion

        #region All Customers by IDKLFolder

        /// <summary>
        /// Gets the lists the customers by IDKLFolder.
        /// </summary>
        /// <param name="IDKLFolder">The IDKLFolder.</param>
        /// <param name="IDUser">The IDUser.</param>
        /// <returns></returns>
        public static IDataReader GetAllCustomersByIDKLFolder(int? IDKLFolder, int IDUser)
        {
            return GetAllCustomersByIDKLFolder(_dbOBROTRA, IDKLFolder, IDUser);
        }

        /// <summary>
        /// Gets the lists the customers by IDKLFolder.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="IDKLFolder">The IDKLFolder.</param>
        /// <param name="IDUser">The IDUser.</param>
        /// <returns></returns>
        public static IDataReader GetAllCustomersByIDKLFolder(Database db, int? IDKLFolder, int IDUser)
        {
            // Customer links of a folder. IDKLFolder may be null, and it is passed through
            // SPAddInParameter as given.
            DbCommand dbCommand = db.GetStoredProcCommand("spCasePlayersCustomersGetByID");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Updates the Customers by IDKLFolder.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="dbTransaction">The db transaction.</param>
        /// <param name="objCaseCustomers">The item.</param>
        /// <param name="IDUser">The IDUser.</param>
        public static void UpdateCustomersByIDKLFolder(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCaseCustomers objCaseCustomers, int IDUser)
        {
            // Writes one customer link: row ID, folder, entity, default-customer flag and acting
            // user. UpdateFolder calls this for each item with its own transaction, so the write
            // joins that transaction when one is given.
            DbCommand commandSQL = db.GetStoredProcCommand("spCasePlayersCustomerUpdate");
            SPAddInParameter(db, commandSQL, "@ID", objCaseCustomers.ID);
            SPAddInParameter(db, commandSQL, "@IDKLFolder", objCaseCustomers.IDKLFolder);
            SPAddInParameter(db, commandSQL, "@IDEntity", objCaseCustomers.IDEntity);
            SPAddInParameter(db, commandSQL, "@DefaultCustomer", objCaseCustomers.DefaultCustomer);
            SPAddInParameter(db, commandSQL, "@IDUser", IDUser);

            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(commandSQL, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(commandSQL);
            }
        }
        #endregion

        #region PKI

        /// <summary>
        /// Gets the PKI.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="pKIName">Name of the PKI.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns></returns>
        public static IDataReader GetPKI(int? idKLFolder, string pKIName, DateTime? startDate, DateTime? endDate)
        {
            return GetPKI(_dbOBROTRA, idKLFolder, pKIName, startDate, endDate);
        }

        /// <summary>
        /// Gets the PKI.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="pKIName">Name of the PKI.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <returns></returns>
        public static IDataReader GetPKI(Database db, int? idKLFolder, string pKIName, DateTime? startDate, DateTime? endDate)
        {
            // Same procedure as GetChart, plus a start and an end period. Null dates go through
            // SPAddInParameter as given.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderPKIGetByID");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCommand, "@PKIName", pKIName);
            SPAddInParameter(db, dbCommand, "@StartPeriod", startDate);
            SPAddInParameter(db, dbCommand, "@EndPeriod", endDate);

            return SQLExecuteReader(db, dbCommand);
        }


        /// <summary>
        /// Gets the chart.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="pKIName">Name of the PKI.</param>
        /// <returns></returns>
        public static DataSet GetChart(int? idKLFolder, string pKIName)
        {
            return GetChart(_dbOBROTRA, idKLFolder, pKIName);
        }

        /// <summary>
        /// Gets the chart.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="pKIName">Name of the PKI.</param>
        /// <returns></returns>
        public static DataSet GetChart(Database db, int? idKLFolder, string pKIName)
        {
            // The period parameters are not sent here, so the procedure must supply defaults for
            // @StartPeriod and @EndPeriod.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderPKIGetByID");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCommand, "@PKIName", pKIName);

            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion

        #region Keys
        /// <summary>
        /// Gets the folder keys.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetFolderKeysLawfirm()
        {
            return GetFolderKeysLawfirm(_dbOBROTRA);
        }
        /// <summary>
        /// Gets the folder keys.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet GetFolderKeysLawfirm(Database db)
        {
            // No parameters; the rows are loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetKeysLawfirm");
            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion

        #region Language
        /// <summary>
        /// Gets the folder language.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static int GetFolderLanguage(int idKLFolder)
        {
            return GetFolderLanguage(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// Gets the folder language.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static int GetFolderLanguage(Database db, int idKLFolder)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderLanguageGet");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            // ExecuteScalar gives null when no row comes back and DBNull.Value when the value is
            // NULL. DBNull.Value.ToString() is empty, so both cases return -1. Any other value is
            // converted through Converter.ToInt.
            object result = db.ExecuteScalar(dbCommand);
            if ((result != null) && (!String.IsNullOrEmpty(result.ToString())))
            {
                return OBROTRA.Util.Converter.ToInt(result);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Gets the folder category.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static int GetFolderCategory(int idKLFolder)
        {
            return GetFolderCategory(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// Gets the folder category.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static int GetFolderCategory(Database db, int idKLFolder)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderCategoryGet");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            // Same handling as GetFolderLanguage: no row or a NULL category gives -1.
            object result = db.ExecuteScalar(dbCommand);
            if ((result != null) && (!String.IsNullOrEmpty(result.ToString())))
            {
                return OBROTRA.Util.Converter.ToInt(result);
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// Updates the language of the folder.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="idLanguage">The id language.</param>
        /// <param name="idUser">The id user.</param>
        public static void UpdateFolderLanguage(int idKLFolder, int idLanguage, int idUser)
        {
            UpdateFolderLanguage(_dbOBROTRA, idKLFolder, idLanguage, idUser);
        }
        /// <summary>
        /// Updates the language of the folder.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="idLanguage">The id language.</param>
        /// <param name="idUser">The id user.</param>
        public static void UpdateFolderLanguage(Database db, int idKLFolder, int idLanguage, int idUser)
        {
            // Changes one folder's language, outside any transaction.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLFolderLanguageUpdate");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCommand, "@IDLanguage", idLanguage);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);
            db.ExecuteNonQuery(dbCommand);

        }
        #endregion

        #region  FolderGetToInvoice
        /// <summary>
        /// Gets to invoice.
        /// </summary>
        /// <param name="idEntity">The id entity.</param>
        /// <param name="idAttributeCustomer">The id attributecustomer.</param>
        /// <returns></returns>
        public static IDataReader GetToInvoice(int? idEntity, int? idAttributeCustomer)
        {
            return GetToInvoice(_dbOBROTRA, idEntity, idAttributeCustomer);
        }
        /// <summary>
        /// Gets to invoice.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idEntity">The id entity.</param>
        /// <param name="idAttributeCustomer">The id attributecustomer.</param>
        /// <returns></returns>
        public static IDataReader GetToInvoice(Database db, int? idEntity, int? idAttributeCustomer)
        {
            // Both filters are nullable and passed through SPAddInParameter as given; the reader
            // is returned open.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetToInvoiceByCustomer");
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@IDAttributeCustomer", idAttributeCustomer);
            return SQLExecuteReader(db, dbCommand);
        }
        #endregion

        #region All Folders with modified internalRef - cache
        /// <summary>
        /// Alls the folder with internal ref modified - cache.
        /// Obtém de uma cache disponibilizada na BD.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllFolderWithInternalRefModified()
        {
            return GetAllFolderWithInternalRefModified(_dbOBROTRA);
        }
        /// <summary>
        /// Alls the folder with internal ref modified - cache.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet GetAllFolderWithInternalRefModified(Database db)
        {
            // Reads the rows the procedure selects from the internal-reference cache. After a row
            // has been handled, UpdateFolderWithInternalRefModified sets its Updated flag to 1.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderGetAllInternalRefModified");
            return SQLExecuteDataSet(db, dbCommand);
        }


        /// <summary>
        /// Marca a cache da pasta como tendo já sido utilizada (e para poder ser eliminada) - cache
        /// </summary>
        /// <param name="idKLFolderInternalRefModified">The id KL folder internal ref modified.</param>
        public static void UpdateFolderWithInternalRefModified(int idKLFolderInternalRefModified)
        {
            UpdateFolderWithInternalRefModified(_dbOBROTRA, idKLFolderInternalRefModified);
        }
        /// <summary>
        /// Marca a cache da pasta como tendo já sido utilizada (e para poder ser eliminada) - cache
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolderInternalRefModified">The id KL folder internal ref modified.</param>
        public static void UpdateFolderWithInternalRefModified(Database db, int idKLFolderInternalRefModified)
        {
            // Sets Updated = 1 on the one row whose ID is appended to the statement text; the row
            // stays in the table.
            string sql = "update KLFolderInternalRefModified set Updated = 1 where IDKLFolderInternalRefModified = " + idKLFolderInternalRefModified;
            DbCommand dbCommand = db.GetSqlStringCommand(sql);
            db.ExecuteNonQuery(dbCommand);
        }

        #endregion


        #region Folder Complexity

        /// <summary>
        /// Gets all the folder complexity
        /// </summary>
        /// <returns></returns>
        public static DataSet KLComplexityGetAll()
        {
            return KLComplexityGetAll(_dbOBROTRA);
        }

        /// <summary>
        /// Gets all folder Complexity
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet KLComplexityGetAll(Database db)
        {
            // No parameters; the complexity rows are loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLComplexityGetAll");
            return SQLExecuteDataSet(db, dbCommand);
        }

        #endregion

        /// <summary>
        /// Gets the success fee document all.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="cultureKey">The culture key.</param>
        /// <returns></returns>
        public static DataSet SuccessFeeDocumentGetAll(int idKLFolder, string cultureKey)
        {
            return SuccessFeeDocumentGetAll(_dbOBROTRA, idKLFolder, cultureKey);
        }

        /// <summary>
        /// SuccessFees the document get all.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="cultureKey">The culture key.</param>
        /// <returns></returns>
        public static DataSet SuccessFeeDocumentGetAll(Database db, int idKLFolder, string cultureKey)
        {
            // The folder ID and the culture key are both passed to the procedure, the key as
            // given.
            DbCommand dbCommand = db.GetStoredProcCommand("spKGSuccessFeeDocumentGetAll");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);
            SPAddInParameter(db, dbCommand, "@CultureKey", cultureKey);
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Successes the fee folder not invoiced.
        /// </summary>
        /// <returns></returns>
        public static DataSet SuccessFeeFolderNotInvoiced()
        {
            return SuccessFeeFolderNotInvoiced(_dbOBROTRA);
        }

        /// <summary>
        /// spSuccessFeeFolderNotInvoiced
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet SuccessFeeFolderNotInvoiced(Database db)
        {
            // No parameters; the rows are loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spSuccessFeeFolderNotInvoiced");
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Folders the finance invoice not invoiced.
        /// </summary>
        /// <returns></returns>
        public static DataSet FolderFinanceInvoiceNotInvoiced()
        {
            return FolderFinanceInvoiceNotInvoiced(_dbOBROTRA);
        }

        /// <summary>
        /// spFolderFinanceInvoiceNotInvoiced
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet FolderFinanceInvoiceNotInvoiced(Database db)
        {
            // No parameters; the rows are loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderFinanceInvoiceNotInvoiced");
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// spsFolderBillingTimeNotInvoiced the alert management.
        /// </summary>
        /// <returns></returns>
        public static DataSet FolderBillingTimeNotInvoiced()
        {
            return FolderBillingTimeNotInvoiced(_dbOBROTRA);
        }

        /// <summary>
        /// spFolderBillingTimeNotInvoiced
        /// </summary>
        /// <param name="db">The db.</param>
        /// <returns></returns>
        public static DataSet FolderBillingTimeNotInvoiced(Database db)
        {
            // No parameters; the rows are loaded into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spFolderBillingTimeNotInvoiced");
            return SQLExecuteDataSet(db, dbCommand);
        }


        /// <summary>
        /// FinanceInvoices the get.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> FinanceInvoiceGet(int idKLFolder)
        {
            return FinanceInvoiceGet(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// FinanceInvoices the get.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> FinanceInvoiceGet(Database db, int idKLFolder)
        {
            // LINQ to SQL: the query is translated to SQL and runs when ToList is called, on a
            // context created for this call from the Database's connection string.
            DataContext dataContext = new DataContext(db.ConnectionString);

            IQueryable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> query =
                from folderFinanceInvoice in dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>()
                where (folderFinanceInvoice.IDKLFolder == idKLFolder)
                select folderFinanceInvoice;

            return query.ToList<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>();
        }

        /// <summary>
        /// Finances the invoice save.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="idKLInvoiceType">Type of the id KL invoice.</param>
        /// <param name="lstFolderFinanceInvoice">The LST folder finance invoice.</param>
        /// <param name="idUser">The id user.</param>
        public static void FinanceInvoiceSave(int idKLFolder, int idKLInvoiceType, List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstFolderFinanceInvoice, int idUser)
        {
            // The stored list is read once and used as the reference for all three comparisons
            // below; it is not reloaded between steps.
            List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstDatabase = FinanceInvoiceGet(_dbOBROTRA, idKLFolder);

            // Example: stored IDs 1, 2 and 3, and incoming IDs 2 (FixPrice changed), 3 (unchanged)
            // and 0 (new). This gives inserts {0}, updates {2} and deletes {1}.
            List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstInsertedGet = FinanceInvoiceInsertedGet(lstDatabase, lstFolderFinanceInvoice);
            if (lstInsertedGet.Count > 0)
            {
                // The folder, invoice type and creator are set on the incoming objects themselves,
                // so the caller's list reflects these values after the call.
                lstInsertedGet.ForEach(item =>
                {
                    item.IDKLFolder = idKLFolder;
                    item.IDKLInvoiceType = idKLInvoiceType;
                    item.CreatedByUser = idUser;
                    FinanceInvoiceInsert(_dbOBROTRA, item);
                });
            }

            // Items to update are chosen by comparing their incoming values with the stored row of
            // the same ID. This comparison happens before the folder and invoice type are
            // overwritten below.
            List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstUpdatedGet = FinanceInvoiceUpdatedGet(lstDatabase, lstFolderFinanceInvoice);
            if (lstUpdatedGet.Count > 0)
            {
                lstUpdatedGet.ForEach(item =>
                {
                    item.IDKLFolder = idKLFolder;
                    item.IDKLInvoiceType = idKLInvoiceType;
                    item.ModifiedByUser = idUser;
                    FinanceInvoiceUpdate(_dbOBROTRA, item);
                });
            }

            // Rows that are stored but absent from the incoming list are deleted. Each insert,
            // update and delete uses its own DataContext and commits on its own.
            List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstDeletedGet = FinanceInvoiceDeletedGet(lstDatabase, lstFolderFinanceInvoice);
            if (lstDeletedGet.Count > 0)
            {
                lstDeletedGet.ForEach(item => FinanceInvoiceDelete(_dbOBROTRA, item));
            }
        }

        /// <summary>
        /// Finances the invoice insert.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="folderFinanceInvoice">The folder finance invoice.</param>
        public static void FinanceInvoiceInsert(Database db, OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice folderFinanceInvoice)
        {
            // The passed object itself is queued for insert; CreateDate is set to local time on it
            // before SubmitChanges.
            DataContext dataContext = new DataContext(db.ConnectionString);

            OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice klFolderFinanceInvoice = folderFinanceInvoice;
            klFolderFinanceInvoice.CreateDate = DateTime.Now;
            dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>().InsertOnSubmit(klFolderFinanceInvoice);
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Finances the invoice update.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="folderFinanceInvoice">The folder finance invoice.</param>
        public static void FinanceInvoiceUpdate(Database db, OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice folderFinanceInvoice)
        {
            DataContext dataContext = new DataContext(db.ConnectionString);

            // Reloads the stored row by ID. Single throws if no row has that ID.
            OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice item =
                dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>().Single(oform => oform.IDKLFolderFinanceInvoice == folderFinanceInvoice.IDKLFolderFinanceInvoice);

            // PropertiesCopy writes the incoming values onto the tracked row, so change tracking
            // sees them. ModifyDate is set after the copy so the copy cannot overwrite it.
            ConvertCollection.PropertiesCopy(folderFinanceInvoice, item);

            item.ModifyDate = DateTime.Now;

            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Finances the invoice delete.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="folderFinanceInvoice">The folder finance invoice.</param>
        private static void FinanceInvoiceDelete(Database db, OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice folderFinanceInvoice)
        {
            DataContext dataContext = new DataContext(db.ConnectionString);

            // The row is loaded into this context first, because DeleteOnSubmit needs an entity
            // that the same DataContext tracks. Single throws if the row is already gone.
            OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice item =
                dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>().Single(oform => oform.IDKLFolderFinanceInvoice == folderFinanceInvoice.IDKLFolderFinanceInvoice);

            dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice>().DeleteOnSubmit(item);
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Finances the invoice inserted get.
        /// </summary>
        /// <param name="lstDatabase">The LST database.</param>
        /// <param name="lstFolderFinanceInvoice">The LST folder finance invoice.</param>
        /// <returns></returns>
        private static List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> FinanceInvoiceInsertedGet(List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstDatabase, List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstFolderFinanceInvoice)
        {
            // Incoming items whose ID does not appear in the stored list. An incoming item with ID
            // 0 counts as new as long as no stored row has ID 0.
            return lstFolderFinanceInvoice.Where(d => lstDatabase.Select(s => s).Any(item => item.IDKLFolderFinanceInvoice == d.IDKLFolderFinanceInvoice) == false).ToList();
        }
        /// <summary>
        /// Finances the invoice updated get.
        /// </summary>
        /// <param name="lstDatabase">The LST database.</param>
        /// <param name="lstFolderFinanceInvoice">The LST folder finance invoice.</param>
        /// <returns></returns>
        private static List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> FinanceInvoiceUpdatedGet(List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstDatabase, List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstFolderFinanceInvoice)
        {
            // An incoming item counts as updated when the stored row with the same ID differs in
            // folder, invoice type, document, FixPriceType, FixPrice or date. An item that matches
            // on all six is skipped, and an ID that is not stored is never picked here.
            return lstFolderFinanceInvoice.Where(d => lstDatabase.Where(s => (s.IDKLFolder != d.IDKLFolder) ||
                  (s.IDKLInvoiceType != d.IDKLInvoiceType) || (s.IDDocument != d.IDDocument) ||
                  (s.FixPriceType != d.FixPriceType) || (s.FixPrice != d.FixPrice) || (s.Date != d.Date)).Any(item => item.IDKLFolderFinanceInvoice == d.IDKLFolderFinanceInvoice)).ToList();
        }

        /// <summary>
        /// Finances the invoice deleted get.
        /// </summary>
        /// <param name="lstDatabase">The LST database.</param>
        /// <param name="lstFolderFinanceInvoice">The LST folder finance invoice.</param>
        /// <returns></returns>
        private static List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> FinanceInvoiceDeletedGet(List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstDatabase, List<OBROTRA.BusinessObjects.Folder.KLFolderFinanceInvoice> lstFolderFinanceInvoice)
        {
            // Stored rows whose ID is absent from the incoming list. An empty incoming list
            // therefore deletes every stored invoice of the folder.
            return lstDatabase.Where(s => lstFolderFinanceInvoice.Select(d => d).Any(item => item.IDKLFolderFinanceInvoice == s.IDKLFolderFinanceInvoice) == false).ToList();
        }

        /// <summary>
        /// Folders the KL invoice type get.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static int FolderKLInvoiceTypeGet(int idKLFolder)
        {
            return FolderKLInvoiceTypeGet(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// Folders the KL invoice type get.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static int FolderKLInvoiceTypeGet(Database db, int idKLFolder)
        {
            // Reads IDInvoiceType from the folder's Finance rows, through LINQ to SQL.
            DataContext dataContext = new DataContext(db.ConnectionString);

            IQueryable<int?> query =
                from folderFinance in dataContext.GetTable<OBROTRA.BusinessObjects.Folder.Finance>()
                where (folderFinance.IDKLFolder == idKLFolder)
                select folderFinance.IDInvoiceType;

            // FirstOrDefault gives null when the folder has no Finance row, and that null is
            // passed to Converter.ToInt.
            return OBROTRA.Util.Converter.ToInt(query.FirstOrDefault<int?>());
        }

        /// <summary>
        /// Billings the time get.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> BillingTimeGet(int idKLFolder)
        {
            return BillingTimeGet(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// Billings the time get.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> BillingTimeGet(Database db, int idKLFolder)
        {
            // Sorted by BillingDateNext, so BillingTimeSave and other callers get the rows in
            // next-billing order.
            DataContext dataContext = new DataContext(db.ConnectionString);

            IQueryable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> query =
                from folderBillingTime in dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>()
                where (folderBillingTime.IDKLFolder == idKLFolder)
                orderby folderBillingTime.BillingDateNext
                select folderBillingTime;

            return query.ToList<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>();
        }

        /// <summary>
        /// Billings the time save.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <param name="lstFolderBillingTime">The LST folder billing time.</param>
        /// <param name="idUser">The id user.</param>
        public static void BillingTimeSave(int idKLFolder, List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstFolderBillingTime, int idUser)
        {
            // Same three-way comparison as FinanceInvoiceSave, but with no invoice type. Inserts
            // set folder and creator on the incoming objects; updates set folder and modifier.
            List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstDatabase = BillingTimeGet(_dbOBROTRA, idKLFolder);

            // Incoming billing times whose ID is not stored are inserted, each with its own
            // DataContext.
            List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstInsertedGet = BillingTimeInsertedGet(lstDatabase, lstFolderBillingTime);
            if (lstInsertedGet.Count > 0)
            {
                lstInsertedGet.ForEach(item =>
                {
                    item.IDKLFolder = idKLFolder;
                    item.CreatedByUser = idUser;
                    BillingTimeInsert(_dbOBROTRA, item);
                });
            }

            // Updated when the folder, document, next billing date or billing date differs from
            // the stored row with the same ID.
            List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstUpdatedGet = BillingTimeUpdatedGet(lstDatabase, lstFolderBillingTime);
            if (lstUpdatedGet.Count > 0)
            {
                lstUpdatedGet.ForEach(item =>
                {
                    item.IDKLFolder = idKLFolder;
                    item.ModifiedByUser = idUser;
                    BillingTimeUpdate(_dbOBROTRA, item);
                });
            }

            // An empty incoming list deletes every stored billing time of the folder.
            List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstDeletedGet = BillingTimeDeletedGet(lstDatabase, lstFolderBillingTime);
            if (lstDeletedGet.Count > 0)
            {
                lstDeletedGet.ForEach(item => BillingTimeDelete(_dbOBROTRA, item));
            }
        }

        /// <summary>
        /// Billings the time insert.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="folderBillingTime">The folder billing time.</param>
        public static void BillingTimeInsert(Database db, OBROTRA.BusinessObjects.Folder.KLFolderBillingTime folderBillingTime)
        {
            // The passed object is queued for insert; CreateDate is set to local time on it first.
            DataContext dataContext = new DataContext(db.ConnectionString);

            OBROTRA.BusinessObjects.Folder.KLFolderBillingTime klFolderBillingTime = folderBillingTime;
            klFolderBillingTime.CreateDate = DateTime.Now;
            dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>().InsertOnSubmit(klFolderBillingTime);
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Billings the time update.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="folderBillingTime">The folder billing time.</param>
        public static void BillingTimeUpdate(Database db, OBROTRA.BusinessObjects.Folder.KLFolderBillingTime folderBillingTime)
        {
            DataContext dataContext = new DataContext(db.ConnectionString);

            // Reloads the stored row by ID; Single throws if no row has that ID.
            OBROTRA.BusinessObjects.Folder.KLFolderBillingTime item =
                dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>().Single(oform => oform.IDKLFolderBillingTime == folderBillingTime.IDKLFolderBillingTime);

            // The incoming values are copied onto the tracked row, and ModifyDate is set after the
            // copy.
            ConvertCollection.PropertiesCopy(folderBillingTime, item);

            item.ModifyDate = DateTime.Now;

            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Billings the time delete.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="folderBillingTime">The folder billing time.</param>
        private static void BillingTimeDelete(Database db, OBROTRA.BusinessObjects.Folder.KLFolderBillingTime folderBillingTime)
        {
            DataContext dataContext = new DataContext(db.ConnectionString);

            // Loaded into this context so DeleteOnSubmit receives a tracked entity.
            OBROTRA.BusinessObjects.Folder.KLFolderBillingTime item =
                dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>().Single(oform => oform.IDKLFolderBillingTime == folderBillingTime.IDKLFolderBillingTime);

            dataContext.GetTable<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime>().DeleteOnSubmit(item);
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Billings the time inserted get.
        /// </summary>
        /// <param name="lstDatabase">The LST database.</param>
        /// <param name="lstFolderBillingTime">The LST folder billing time.</param>
        /// <returns></returns>
        private static List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> BillingTimeInsertedGet(List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstDatabase, List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstFolderBillingTime)
        {
            // Incoming items whose ID is not among the stored IDs.
            return lstFolderBillingTime.Where(d => lstDatabase.Select(s => s).Any(item => item.IDKLFolderBillingTime == d.IDKLFolderBillingTime) == false).ToList();
        }
        /// <summary>
        /// Billings the time updated get.
        /// </summary>
        /// <param name="lstDatabase">The LST database.</param>
        /// <param name="lstFolderBillingTime">The LST folder billing time.</param>
        /// <returns></returns>
        private static List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> BillingTimeUpdatedGet(List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstDatabase, List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstFolderBillingTime)
        {
            // Only IDs present in both lists can be picked here, and only when at least one of the
            // four compared fields differs.
            return lstFolderBillingTime.Where(d => lstDatabase.Where(s => (s.IDKLFolder != d.IDKLFolder) ||
                  (s.IDDocument != d.IDDocument) || (s.BillingDateNext != d.BillingDateNext) || (s.BillingDate != d.BillingDate)).Any(item => item.IDKLFolderBillingTime == d.IDKLFolderBillingTime)).ToList();
        }

        /// <summary>
        /// Billings the time deleted get.
        /// </summary>
        /// <param name="lstDatabase">The LST database.</param>
        /// <param name="lstFolderBillingTime">The LST folder billing time.</param>
        /// <returns></returns>
        private static List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> BillingTimeDeletedGet(List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstDatabase, List<OBROTRA.BusinessObjects.Folder.KLFolderBillingTime> lstFolderBillingTime)
        {
            // Stored rows whose ID does not appear in the incoming list.
            return lstDatabase.Where(s => lstFolderBillingTime.Select(d => d).Any(item => item.IDKLFolderBillingTime == s.IDKLFolderBillingTime) == false).ToList();
        }

        /// <summary>
        /// KLs the folder finance get.
        /// </summary>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static OBROTRA.BusinessObjects.Folder.Finance KLFolderFinanceGet(int idKLFolder)
        {
            return KLFolderFinanceGet(_dbOBROTRA, idKLFolder);
        }

        /// <summary>
        /// KLs the folder finance get.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="idKLFolder">The id KL folder.</param>
        /// <returns></returns>
        public static OBROTRA.BusinessObjects.Folder.Finance KLFolderFinanceGet(Database db, int idKLFolder)
        {
            // LINQ to SQL query on the Finance table, filtered by folder.
            DataContext dataContext = new DataContext(db.ConnectionString);

            IQueryable<OBROTRA.BusinessObjects.Folder.Finance> query =
                from finance in dataContext.GetTable<OBROTRA.BusinessObjects.Folder.Finance>()
                where (finance.IDKLFolder == idKLFolder)
                select finance;

            // Returns the folder's first Finance row, or null when it has none.
            return query.FirstOrDefault<OBROTRA.BusinessObjects.Folder.Finance>();
        }
    }
}
