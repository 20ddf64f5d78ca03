/*
 * Static business rules for folder records, sitting between callers and FolderDataAccess. Most
 * methods forward their arguments to the data layer, some first adding a default such as a user id
 * of 0 or -1. The rest turn data readers into objFolder, team, cost, customer and suggestion
 * objects. LoadFolder is the main assembler: it reads the folder row, then the team rows, then one
 * cost query per team member, then the customer list. Multi-statement writes use the shared
 * ConnectionManager instance in the order BeginTransaction, data calls, CommitTransaction,
 * RollBackTransaction on error and EndTransaction in finally.
 */
namespace OBROTRA.BusinessEntities.Folder
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Data;
    using OBROTRA.BusinessEntities.Tarefa;
    using OBROTRA.BusinessObjects.Folder;
    using OBROTRA.BusinessObjects.Suggestion;
    using OBROTRA.DataAccess.Folder;
    using OBROTRA.Util;
    using OBROTRA.Util.Enums;
    using Enums = OBROTRA.Util.Enums;
    using OBROTRA.BusinessObjects.Case;
    using OBROTRA.BusinessEntities.Case;

    #endregion

    /// <summary>
    /// Every member is static. The GetDRInt32, GetDRString, GetDRDecimal, GetDRDate, GetDRBoolean
    /// and GetDRDateOrNull helpers are called unqualified but not declared here, so they come from
    /// BaseBusinessRules; their null handling is defined there and not in this class.
    /// </summary>
    public class FolderBusinessRules : BaseBusinessRules
    {
        #region Consistency

        /// <summary>
        /// Validates the consistency of folder, Case and the folder possibility to receive more entities
        /// </summary>
        /// <param name="IDEntityCustomer"></param>
        /// <param name="IDKLFolder"></param>
        /// <param name="IDKLCase"></param>
        /// <param name="KeyMessage"></param>
        /// <returns></returns>
        public static bool ValidateContext(int IDEntityCustomer, int IDKLFolder, int IDKLCase, out string KeyMessage)
        {
            // The result stays false unless the data layer returns exactly 0, so every nonzero
            // code counts as a failed validation.
            bool ret = false;

            // The data layer answers with an integer code that this method maps to a message key.
            // For example, -1 gives false with "Msg_INFO_InconsistentEntityFolder" and -2 gives
            // false with "Msg_INFO_InconsistentFolderCase".
            int iRetorno = FolderDataAccess.ValidateContext(IDEntityCustomer, IDKLFolder, IDKLCase);
            if (iRetorno == 0)
            {
                // Success is the only path that sets the return value to true; its message key is
                // empty.
                ret = true;
                KeyMessage = String.Empty;
            }
            else if (iRetorno == -1)
            {
                KeyMessage = "Msg_INFO_InconsistentEntityFolder";
            }
            else if (iRetorno == -2)
            {
                KeyMessage = "Msg_INFO_InconsistentFolderCase";
            }
            else
            {
                // Any other code, such as -3 or 1, returns false with an empty key. Callers must
                // check the boolean result, because an empty key alone does not tell this case
                // apart from success.
                KeyMessage = String.Empty;
            }

            return ret;
        }

        #endregion

        #region Get

        #region Get Objects

        /// <summary>
        /// Get Folder by ID
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderById(int IDKLFolder)
        {
            // This overload passes 0 as the user id to the user-filtered data call. The reader it
            // returns belongs to the caller, who must dispose it, as LoadFolder does with its
            // using block.
            return FolderDataAccess.GetFolderById(IDKLFolder, 0);
        }

        /// <summary>
        /// Get Folder by ID whith accessorship by IDUser
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderById(int IDKLFolder, int iIDUser)
        {
            // Same query as the one-argument overload, but with the caller's user id in place of
            // the 0 passed there.
            return FolderDataAccess.GetFolderById(IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Get Folder Team by ID
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderTeamById(int IDKLFolder)
        {
            // Same zero-user pattern as GetFolderById; the returned reader must be disposed by the
            // caller.
            return FolderDataAccess.GetFolderTeamById(IDKLFolder, 0);
        }

        /// <summary>
        /// Get Folder Team by ID whith accessorship by IDUser
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderTeamById(int IDKLFolder, int iIDUser)
        {
            // Called by LoadFolder only when the folder id is positive; otherwise LoadFolder reads
            // every team through GetAllTeamForFolder.
            return FolderDataAccess.GetFolderTeamById(IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Get Folder Team cost by ID
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderTeamCostById(int IDKLFolder, int IDEntity)
        {
            // Costs are keyed by both folder and team-member entity; this overload fills in 0 as
            // the user id.
            return FolderDataAccess.GetFolderTeamCostById(IDKLFolder, IDEntity, 0);
        }

        /// <summary>
        /// Get Folder Team cost by ID whith accessorship by IDUser
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderTeamCostById(int IDKLFolder, int IDEntity, int iIDUser)
        {
            // LoadFolder calls this once per team row, so the number of cost queries equals the
            // number of team members read.
            return FolderDataAccess.GetFolderTeamCostById(IDKLFolder, IDEntity, iIDUser);
        }

        /// <summary>
        /// Monta objeto Folder, Team e Team Cost
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static objFolder LoadFolder(int iIDKLFolder, int iIDUser)
        {
            // IDKLFolder is set before any read, so the returned object carries the requested id
            // even when the folder query returns no row.
            objFolder oFolder = new objFolder();
            oFolder.IDKLFolder = iIDKLFolder;

            // IDataRecord.GetOrdinal throws when a column name is not in the result set, so every
            // column named below must be returned by the folder query, even when its value is
            // null.
            using (IDataReader dr = GetFolderById(iIDKLFolder, iIDUser))
            {
                // Each row overwrites the same object, so with several rows the last row's
                // non-null values win. With no rows, every property other than IDKLFolder keeps
                // the value a new objFolder starts with.
                while (dr.Read())
                {
                    // Each field is guarded by IsDBNull because the typed getters throw on a
                    // database null; a null column leaves the property untouched instead.
                    if (!dr.IsDBNull(dr.GetOrdinal("IDFolderStatus")))
                    {
                        oFolder.IDFolderStatus = dr.GetInt32(dr.GetOrdinal("IDFolderStatus"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLFolderParent")))
                    {
                        oFolder.IDKLFolderParent = dr.GetInt32(dr.GetOrdinal("IDKLFolderParent"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Description")))
                    {
                        // GetString, GetInt32, GetDateTime and GetBoolean do not convert between
                        // types, so each column must come back with the type its getter expects,
                        // or the read throws InvalidCastException.
                        oFolder.Description = dr.GetString(dr.GetOrdinal("Description"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("OpenDate")))
                    {
                        oFolder.OpenDate = dr.GetDateTime(dr.GetOrdinal("OpenDate"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CloseDate")))
                    {
                        oFolder.CloseDate = dr.GetDateTime(dr.GetOrdinal("CloseDate"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("InternalReference")))
                    {
                        oFolder.InternalReference = dr.GetString(dr.GetOrdinal("InternalReference"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CreatedByUser")))
                    {
                        oFolder.CreatedByUser = dr.GetInt32(dr.GetOrdinal("CreatedByUser"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ModifiedByUser")))
                    {
                        oFolder.ModifiedByUser = dr.GetInt32(dr.GetOrdinal("ModifiedByUser"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("CreateDate")))
                    {
                        oFolder.CreateDate = dr.GetDateTime(dr.GetOrdinal("CreateDate"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ModifyDate")))
                    {
                        oFolder.ModifyDate = dr.GetDateTime(dr.GetOrdinal("ModifyDate"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCategory")))
                    {
                        oFolder.IDKLCategory = dr.GetInt32(dr.GetOrdinal("IDKLCategory"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCategorySetup")))
                    {
                        oFolder.IDKLCategorySetup = dr.GetInt32(dr.GetOrdinal("IDKLCategorySetup"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDManager")))
                    {
                        oFolder.IDManager = dr.GetInt32(dr.GetOrdinal("IDManager"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDDepartment")))
                    {
                        oFolder.IDDepartment = dr.GetInt32(dr.GetOrdinal("IDDepartment"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLLocalization")))
                    {
                        oFolder.IDKLLocalization = dr.GetInt32(dr.GetOrdinal("IDKLLocalization"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("Private")))
                    {
                        oFolder.Private = dr.GetBoolean(dr.GetOrdinal("Private"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("FolderURL")))
                    {
                        oFolder.FolderURL = dr.GetString(dr.GetOrdinal("FolderURL"));
                    }
                    // The same FolderURL column is read a second time into FolderURLOriginal.
                    // Because strings are immutable, later assignments to FolderURL do not change
                    // this copy of the loaded value.
                    if (!dr.IsDBNull(dr.GetOrdinal("FolderURL")))
                    {
                        oFolder.FolderURLOriginal = dr.GetString(dr.GetOrdinal("FolderURL"));
                    }
                    if (!dr.IsDBNull(dr.GetOrdinal("ArchivedNotes")))
                    {
                        oFolder.ArchivedNotes = dr.GetString(dr.GetOrdinal("ArchivedNotes"));
                    }
                    //IDEntityContact
                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntityContact")))
                    {
                        // The contact fields come straight from the folder row as a flat set of
                        // id, name and contact strings, each written only when its column is not
                        // null.
                        oFolder.IDEntityContact = dr.GetInt32(dr.GetOrdinal("IDEntityContact"));
                    }
                    //ContactName
                    if (!dr.IsDBNull(dr.GetOrdinal("ContactName")))
                    {
                        oFolder.ContactName = dr.GetString(dr.GetOrdinal("ContactName"));
                    }
                    //ContactEmail
                    if (!dr.IsDBNull(dr.GetOrdinal("ContactEmail")))
                    {
                        oFolder.ContactEmail = dr.GetString(dr.GetOrdinal("ContactEmail"));
                    }
                    //ContactTelephone
                    if (!dr.IsDBNull(dr.GetOrdinal("ContactTelephone")))
                    {
                        oFolder.ContactTelephone = dr.GetString(dr.GetOrdinal("ContactTelephone"));
                    }
                    //ContactFax
                    if (!dr.IsDBNull(dr.GetOrdinal("ContactFax")))
                    {
                        oFolder.ContactFax = dr.GetString(dr.GetOrdinal("ContactFax"));
                    }
                    //ContactAddress
                    if (!dr.IsDBNull(dr.GetOrdinal("ContactAddress")))
                    {
                        oFolder.ContactAddress = dr.GetString(dr.GetOrdinal("ContactAddress"));
                    }
                    //IDEntityCustomer
                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntityCustomer")))
                    {
                        // This value comes from the folder row itself. The customer list loaded at
                        // the end of this method is read by a separate query.
                        oFolder.IDEntityCustomer = dr.GetInt32(dr.GetOrdinal("IDEntityCustomer"));
                    }
                    //NrByYearAndCategory
                    if (!dr.IsDBNull(dr.GetOrdinal("NrByYearAndCategory")))
                    {
                        // Read as an integer; GetSequencialNrByYearAndCategory in this class reads
                        // a sequence number from the data layer per category.
                        oFolder.NrByYearAndCategory = dr.GetInt32(dr.GetOrdinal("NrByYearAndCategory"));
                    }
                    //GlobalNotes
                    if (!dr.IsDBNull(dr.GetOrdinal("GlobalNotes")))
                    {
                        oFolder.GlobalNotes = dr.GetString((dr.GetOrdinal("GlobalNotes")));
                    }
                    //IDLanguage
                    if (!dr.IsDBNull(dr.GetOrdinal("IDLanguage")))
                    {
                        oFolder.IDLanguage = dr.GetInt32(dr.GetOrdinal("IDLanguage"));
                    }
                    //IDKLComplexity
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLComplexity")))
                    {
                        oFolder.IDKLComplexity = dr.GetInt32(dr.GetOrdinal("IDKLComplexity"));
                    }
                    //AllowOnlyAnActiveCase
                    if (!dr.IsDBNull(dr.GetOrdinal("AllowOnlyAnActiveCase")))
                    {
                        // The two case-policy flags are booleans and must come back as bit-typed
                        // columns for GetBoolean to succeed.
                        oFolder.AllowOnlyAnActiveCase = dr.GetBoolean(dr.GetOrdinal("AllowOnlyAnActiveCase"));
                    }
                    //AllowOnlyCaseFromAnother
                    if (!dr.IsDBNull(dr.GetOrdinal("AllowOnlyCaseFromAnother")))
                    {
                        oFolder.AllowOnlyCaseFromAnother = dr.GetBoolean(dr.GetOrdinal("AllowOnlyCaseFromAnother"));
                    }

                    //IDKLFolderRisk
                    oFolder.IDKLFolderRisk = GetDRInt32(dr, "IDKLFolderRisk");

                    //IDSubstituteManager
                    if (!dr.IsDBNull(dr.GetOrdinal("IDSubstituteManager")))
                    {
                        // A separate field beside IDManager, filled with the same null-guard
                        // pattern.
                        oFolder.IDSubstituteManager = dr.GetInt32(dr.GetOrdinal("IDSubstituteManager"));
                    }

                    // IDCanvasser
                    if (!dr.IsDBNull(dr.GetOrdinal("IDCanvasser")))
                    {
                        oFolder.IDCanvasser = dr.GetInt32(dr.GetOrdinal("IDCanvasser"));
                    }

                    #region Finance

                    // BudgetPredicted
                    if (!dr.IsDBNull(dr.GetOrdinal("BudgetPredicted")))
                    {
                        // Finance fields are written through the nested oFolder.Finance object,
                        // which must already exist on a new objFolder or these assignments throw
                        // NullReferenceException.
                        oFolder.Finance.BudgetPredicted = dr.GetDecimal(dr.GetOrdinal("BudgetPredicted"));
                    }

                    // PlafondFee
                    if (!dr.IsDBNull(dr.GetOrdinal("PlafondFee")))
                    {
                        oFolder.Finance.PlafondFee = dr.GetDecimal(dr.GetOrdinal("PlafondFee"));
                    }

                    // PlafondExpense
                    if (!dr.IsDBNull(dr.GetOrdinal("PlafondExpense")))
                    {
                        oFolder.Finance.PlafondExpense = dr.GetDecimal(dr.GetOrdinal("PlafondExpense"));
                    }

                    //IDInvoiceType
                    if (!dr.IsDBNull(dr.GetOrdinal("IDInvoiceType")))
                    {
                        oFolder.Finance.IDInvoiceType = dr.GetInt32(dr.GetOrdinal("IDInvoiceType"));
                    }

                    //IDKLAgreement
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLAgreement")))
                    {
                        oFolder.Finance.IDKLAgreement = dr.GetInt32(dr.GetOrdinal("IDKLAgreement"));
                    }

                    // HoursPredicted
                    if (!dr.IsDBNull(dr.GetOrdinal("HoursPredicted")))
                    {
                        // HoursPredicted is read with GetInt32 while HoursValue is read with
                        // GetDecimal, so the two columns must be integer and decimal typed
                        // respectively.
                        oFolder.Finance.HoursPredicted = dr.GetInt32(dr.GetOrdinal("HoursPredicted"));
                    }

                    // HoursValue
                    if (!dr.IsDBNull(dr.GetOrdinal("HoursValue")))
                    {
                        oFolder.Finance.HoursValue = dr.GetDecimal(dr.GetOrdinal("HoursValue"));
                    }

                    // DiscountHoursValue
                    if (!dr.IsDBNull(dr.GetOrdinal("DiscountHoursValue")))
                    {
                        // DiscountHoursValue is read as an integer, not a decimal, despite sitting
                        // next to the decimal HoursValue.
                        oFolder.Finance.DiscountHoursValue = dr.GetInt32(dr.GetOrdinal("DiscountHoursValue"));
                    }

                    // FolderBalance
                    if (!dr.IsDBNull(dr.GetOrdinal("FolderBalance")))
                    {
                        oFolder.Finance.FolderBalance = dr.GetDecimal(dr.GetOrdinal("FolderBalance"));
                    }

                    // CostCenter
                    if (!dr.IsDBNull(dr.GetOrdinal("CostCenter")))
                    {
                        oFolder.Finance.CostCenter = dr.GetString(dr.GetOrdinal("CostCenter"));
                    }

                    // CanvasserValue
                    if (!dr.IsDBNull(dr.GetOrdinal("CanvasserValue")))
                    {
                        // CanvasserValue is also read with GetInt32, while the canvasser
                        // percentages further down use the decimal helper.
                        oFolder.Finance.CanvasserValue = dr.GetInt32(dr.GetOrdinal("CanvasserValue"));
                    }

                    // Folder Value
                    if (!dr.IsDBNull(dr.GetOrdinal("FolderValue")))
                    {
                        oFolder.Finance.FolderValue = dr.GetDecimal(dr.GetOrdinal("FolderValue"));
                    }

                    // KLAgreementCustomerName
                    if (!dr.IsDBNull(dr.GetOrdinal("KLAgreementCustomerName")))
                    {
                        oFolder.Finance.KLAgreementCustomerName = dr.GetString(dr.GetOrdinal("KLAgreementCustomerName"));
                    }

                    // Notes
                    if (!dr.IsDBNull(dr.GetOrdinal("Notes")))
                    {
                        oFolder.Finance.Notes = dr.GetString(dr.GetOrdinal("Notes"));
                    }

                    // SuccessFee
                    if (!dr.IsDBNull(dr.GetOrdinal("SuccessFeeType")))
                    {
                        // The success-fee group has five columns: type, amount, notes, invoiced
                        // flag and document id. Each is set independently, so a row can carry some
                        // and not others.
                        oFolder.Finance.SuccessFeeType = dr.GetInt32(dr.GetOrdinal("SuccessFeeType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("SuccessFee")))
                    {
                        oFolder.Finance.SuccessFee = dr.GetDecimal(dr.GetOrdinal("SuccessFee"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("SuccessFeeNotes")))
                    {
                        oFolder.Finance.SuccessFeeNotes = dr.GetString(dr.GetOrdinal("SuccessFeeNotes"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("SuccessFeeInvoiced")))
                    {
                        oFolder.Finance.SuccessFeeInvoiced = dr.GetBoolean(dr.GetOrdinal("SuccessFeeInvoiced"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("SuccessFeeIDDocument")))
                    {
                        oFolder.Finance.SuccessFeeIDDocument = dr.GetInt32(dr.GetOrdinal("SuccessFeeIDDocument"));
                    }

                    // Times
                    if (!dr.IsDBNull(dr.GetOrdinal("BillingTimeFrequency")))
                    {
                        // The billing-time group has five columns: frequency, day, start date,
                        // installment count and plan flag. Each is read only when not null.
                        oFolder.Finance.BillingTimeFrequency = dr.GetInt32(dr.GetOrdinal("BillingTimeFrequency"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("BillingTimeDay")))
                    {
                        oFolder.Finance.BillingTimeDay = dr.GetInt32(dr.GetOrdinal("BillingTimeDay"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("BillingTimeDateStart")))
                    {
                        oFolder.Finance.BillingTimeDateStart = dr.GetDateTime(dr.GetOrdinal("BillingTimeDateStart"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("BillingTimeInstallments")))
                    {
                        oFolder.Finance.BillingTimeInstallments = dr.GetInt32(dr.GetOrdinal("BillingTimeInstallments"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("BillingTimePlan")))
                    {
                        oFolder.Finance.BillingTimePlan = dr.GetBoolean(dr.GetOrdinal("BillingTimePlan"));
                    }

                    //HourValueCurrency
                    oFolder.Finance.HourValueCurrency = GetDRInt32(dr, "HourValueCurrency");

                    //ReferenceOnClient
                    oFolder.Finance.ReferenceOnClient = GetDRString(dr, "ReferenceOnClient");

                    //IDTax
                    oFolder.Finance.IDTax = GetDRInt32(dr, "IDTax");

                    //CanvasserPercentage
                    oFolder.Finance.CanvasserPercentage = GetDRDecimal(dr, "CanvasserPercentage");

                    //IDEntityCanvasser2
                    oFolder.Finance.IDEntityCanvasser2 = GetDRInt32(dr, "IDEntityCanvasser2");

                    //CanvasserPercentage2
                    oFolder.Finance.CanvasserPercentage2 = GetDRDecimal(dr, "CanvasserPercentage2");

                    //IDEntityCanvasser3
                    oFolder.Finance.IDEntityCanvasser3 = GetDRInt32(dr, "IDEntityCanvasser3");

                    //CanvasserPercentage3
                    oFolder.Finance.CanvasserPercentage3 = GetDRDecimal(dr, "CanvasserPercentage3");

                    //IDEntityCanvasser4
                    oFolder.Finance.IDEntityCanvasser4 = GetDRInt32(dr, "IDEntityCanvasser4");

                    //CanvasserPercentage4
                    oFolder.Finance.CanvasserPercentage4 = GetDRDecimal(dr, "CanvasserPercentage4");

                    //IDEntityCanvasser5
                    oFolder.Finance.IDEntityCanvasser5 = GetDRInt32(dr, "IDEntityCanvasser5");

                    //CanvasserPercentage5
                    oFolder.Finance.CanvasserPercentage5 = GetDRDecimal(dr, "CanvasserPercentage5");

                    // BillingPrint
                    oFolder.Finance.RefPrint = GetDRString(dr, "ReferencePrint");

                    #endregion

                    #region Alerts

                    // Alert Folder Inactive
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertFolderInactive")))
                    {
                        // Alerts are written into the nested oFolder.Alerts object. The first five
                        // alert kinds each have four columns: flag, value, type and operator.
                        oFolder.Alerts.AlertFolderInactive = dr.GetBoolean(dr.GetOrdinal("AlertFolderInactive"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertFolderInactiveValue")))
                    {
                        // Alert values are read with GetInt16, so these columns must come back as
                        // 16-bit integers; a 32-bit column would throw InvalidCastException.
                        oFolder.Alerts.AlertFolderInactiveValue = dr.GetInt16(dr.GetOrdinal("AlertFolderInactiveValue"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertFolderInactiveType")))
                    {
                        oFolder.Alerts.AlertFolderInactiveType = dr.GetInt32(dr.GetOrdinal("AlertFolderInactiveType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertFolderInactiveOperador")))
                    {
                        // The operator is kept as a string exactly as stored, with no parsing
                        // here.
                        oFolder.Alerts.AlertFolderInactiveOperador = dr.GetString(dr.GetOrdinal("AlertFolderInactiveOperador"));
                    }

                    // Alert Profit
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertProfit")))
                    {
                        oFolder.Alerts.AlertProfit = dr.GetBoolean(dr.GetOrdinal("AlertProfit"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertProfitValue")))
                    {
                        oFolder.Alerts.AlertProfitValue = dr.GetInt16(dr.GetOrdinal("AlertProfitValue"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertProfitType")))
                    {
                        oFolder.Alerts.AlertProfitType = dr.GetInt32(dr.GetOrdinal("AlertProfitType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertProfitOperador")))
                    {
                        oFolder.Alerts.AlertProfitOperador = dr.GetString(dr.GetOrdinal("AlertProfitOperador"));
                    }

                    // Alert Hours Charged
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertHoursCharged")))
                    {
                        oFolder.Alerts.AlertHoursCharged = dr.GetBoolean(dr.GetOrdinal("AlertHoursCharged"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertHoursChargedValue")))
                    {
                        oFolder.Alerts.AlertHoursChargedValue = dr.GetInt16(dr.GetOrdinal("AlertHoursChargedValue"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertHoursChargedType")))
                    {
                        oFolder.Alerts.AlertHoursChargedType = dr.GetInt32(dr.GetOrdinal("AlertHoursChargedType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertHoursChargedOperador")))
                    {
                        oFolder.Alerts.AlertHoursChargedOperador = dr.GetString(dr.GetOrdinal("AlertHoursChargedOperador"));
                    }

                    // Alert Expenses Charged
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertExpensesCharged")))
                    {
                        oFolder.Alerts.AlertExpensesCharged = dr.GetBoolean(dr.GetOrdinal("AlertExpensesCharged"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertExpensesChargedValue")))
                    {
                        oFolder.Alerts.AlertExpensesChargedValue = dr.GetInt16(dr.GetOrdinal("AlertExpensesChargedValue"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertExpensesChargedType")))
                    {
                        oFolder.Alerts.AlertExpensesChargedType = dr.GetInt32(dr.GetOrdinal("AlertExpensesChargedType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertExpensesChargedOperador")))
                    {
                        oFolder.Alerts.AlertExpensesChargedOperador = dr.GetString(dr.GetOrdinal("AlertExpensesChargedOperador"));
                    }

                    // Alert Team
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertTeam")))
                    {
                        oFolder.Alerts.AlertTeam = dr.GetBoolean(dr.GetOrdinal("AlertTeam"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertTeamValue")))
                    {
                        oFolder.Alerts.AlertTeamValue = dr.GetInt16(dr.GetOrdinal("AlertTeamValue"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertTeamType")))
                    {
                        oFolder.Alerts.AlertTeamType = dr.GetInt32(dr.GetOrdinal("AlertTeamType"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertTeamOperador")))
                    {
                        oFolder.Alerts.AlertTeamOperador = dr.GetString(dr.GetOrdinal("AlertTeamOperador"));
                    }

                    // Alert Fee Plafond
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertFeePlafond")))
                    {
                        // The fee-plafond, expenses-plafond, low-value-hour and hours-expected
                        // alerts have only two columns each: flag and type, with no value or
                        // operator.
                        oFolder.Alerts.AlertFeePlafond = dr.GetBoolean(dr.GetOrdinal("AlertFeePlafond"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertFeePlafondType")))
                    {
                        oFolder.Alerts.AlertFeePlafondType = dr.GetInt32(dr.GetOrdinal("AlertFeePlafondType"));
                    }

                    // Alert Expenses Plafond
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertExpensesPlafond")))
                    {
                        oFolder.Alerts.AlertExpensesPlafond = dr.GetBoolean(dr.GetOrdinal("AlertExpensesPlafond"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertExpensesPlafondType")))
                    {
                        oFolder.Alerts.AlertExpensesPlafondType = dr.GetInt32(dr.GetOrdinal("AlertExpensesPlafondType"));
                    }

                    // Alert Low Value Hour
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertLowValueHour")))
                    {
                        oFolder.Alerts.AlertLowValueHour = dr.GetBoolean(dr.GetOrdinal("AlertLowValueHour"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertLowValueHourType")))
                    {
                        oFolder.Alerts.AlertLowValueHourType = dr.GetInt32(dr.GetOrdinal("AlertLowValueHourType"));
                    }

                    // Alert Number Hours Expected
                    if (!dr.IsDBNull(dr.GetOrdinal("AlertNumberHoursExpected")))
                    {
                        oFolder.Alerts.AlertNumberHoursExpected = dr.GetBoolean(dr.GetOrdinal("AlertNumberHoursExpected"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("AlertNumberHoursExpectedType")))
                    {
                        oFolder.Alerts.AlertNumberHoursExpectedType = dr.GetInt32(dr.GetOrdinal("AlertNumberHoursExpectedType"));
                    }

                    #endregion

                    #region AdditionalData

                    // Field1
                    if (!dr.IsDBNull(dr.GetOrdinal("Field1")))
                    {
                        // Ten free-form string slots go into oFolder.AdditionalData.
                        // LoadAdditionalFields in this class reads their display labels
                        // separately.
                        oFolder.AdditionalData.Field1 = dr.GetString(dr.GetOrdinal("Field1"));
                    }

                    // Field2
                    if (!dr.IsDBNull(dr.GetOrdinal("Field2")))
                    {
                        oFolder.AdditionalData.Field2 = dr.GetString(dr.GetOrdinal("Field2"));
                    }

                    // Field3
                    if (!dr.IsDBNull(dr.GetOrdinal("Field3")))
                    {
                        oFolder.AdditionalData.Field3 = dr.GetString(dr.GetOrdinal("Field3"));
                    }

                    // Field4
                    if (!dr.IsDBNull(dr.GetOrdinal("Field4")))
                    {
                        oFolder.AdditionalData.Field4 = dr.GetString(dr.GetOrdinal("Field4"));
                    }

                    // Field5
                    if (!dr.IsDBNull(dr.GetOrdinal("Field5")))
                    {
                        oFolder.AdditionalData.Field5 = dr.GetString(dr.GetOrdinal("Field5"));
                    }

                    // Field6
                    if (!dr.IsDBNull(dr.GetOrdinal("Field6")))
                    {
                        oFolder.AdditionalData.Field6 = dr.GetString(dr.GetOrdinal("Field6"));
                    }

                    // Field7
                    if (!dr.IsDBNull(dr.GetOrdinal("Field7")))
                    {
                        oFolder.AdditionalData.Field7 = dr.GetString(dr.GetOrdinal("Field7"));
                    }

                    // Field8
                    if (!dr.IsDBNull(dr.GetOrdinal("Field8")))
                    {
                        oFolder.AdditionalData.Field8 = dr.GetString(dr.GetOrdinal("Field8"));
                    }

                    // Field9
                    if (!dr.IsDBNull(dr.GetOrdinal("Field9")))
                    {
                        oFolder.AdditionalData.Field9 = dr.GetString(dr.GetOrdinal("Field9"));
                    }

                    // Field10
                    if (!dr.IsDBNull(dr.GetOrdinal("Field10")))
                    {
                        oFolder.AdditionalData.Field10 = dr.GetString(dr.GetOrdinal("Field10"));
                    }
                    #endregion AdditionalData



                    #region InsurerData
                    //Policy
                    oFolder.InsurerData.Policy = GetDRString(dr, "Policy");
                    //Sinister
                    oFolder.InsurerData.Sinister = GetDRString(dr, "Sinister");
                    //IDInsuranceBranchPolicy
                    oFolder.InsurerData.IDInsuranceBranchPolicy = GetDRInt32(dr, "IDInsuranceBranchPolicy");
                    //IDInsuranceProduct
                    oFolder.InsurerData.IDInsuranceProduct = GetDRInt32(dr, "IDInsuranceProduct");
                    //SinisterDate
                    oFolder.InsurerData.SinisterDate = GetDRDateOrNull(dr, "SinisterDate");
                    //IDEntityInsured
                    oFolder.InsurerData.IDEntityInsured = GetDRInt32(dr, "IDEntityInsured");
                    //IDEntityInsurer
                    oFolder.InsurerData.IDEntityInsurer = GetDRInt32(dr, "IDEntityInsurer");
                    //InsuredName
                    oFolder.InsurerData.InsuredName = GetDRString(dr, "InsuredName");
                    //InsurerName
                    oFolder.InsurerData.InsurerName = GetDRString(dr, "InsurerName");
                    #endregion

                }
            }

            //Instead of using all the teams from all folders, we will get only the teams from the folder id
            using (IDataReader Reader = (iIDKLFolder > 0) ? GetFolderTeamById(iIDKLFolder, iIDUser) : GetAllTeamForFolder())
            {
                // Captured once from IDKLFolder, which was set at the start of the method and is
                // therefore never null. When the requested id is 0 or negative, every team row
                // from GetAllTeamForFolder has its costs looked up with that same id, for example
                // folder 0.
                int tmpIDKLFolder = oFolder.IDKLFolder.Value;

                // Each team row becomes one Team object; a null column leaves that Team property
                // unset.
                while (Reader.Read())
                {
                    OBROTRA.BusinessObjects.Folder.Team oTeam = new OBROTRA.BusinessObjects.Folder.Team();

                    if (!Reader.IsDBNull(Reader.GetOrdinal("IDEntity")))
                    {
                        // The entity id read here is also the key for the cost query below,
                        // alongside the folder id.
                        oTeam.IDEntity = Reader.GetInt32(Reader.GetOrdinal("IDEntity"));
                    }

                    if (!Reader.IsDBNull(Reader.GetOrdinal("EntityName")))
                    {
                        oTeam.EntityName = Reader.GetString(Reader.GetOrdinal("EntityName"));
                    }

                    if (!Reader.IsDBNull(Reader.GetOrdinal("IDEntityRole")))
                    {
                        oTeam.IDEntityRole = Reader.GetInt32(Reader.GetOrdinal("IDEntityRole"));
                    }

                    if (!Reader.IsDBNull(Reader.GetOrdinal("EntityRoleName")))
                    {
                        oTeam.EntityRoleName = Reader.GetString(Reader.GetOrdinal("EntityRoleName"));
                    }

                    // A nested reader is opened for every team member while the outer team reader
                    // is still open, so the connection must allow a second active reader. The
                    // using block disposes each cost reader before the next team row is read.
                    using (IDataReader dr1 = GetFolderTeamCostById(tmpIDKLFolder, oTeam.IDEntity, iIDUser))
                    {
                        while (dr1.Read())
                        {
                            // One TeamCost per cost row, holding a start date, an end date, a
                            // decimal cost and the cost record id.
                            TeamCost oTeamCost = new TeamCost();

                            if (!dr1.IsDBNull(dr1.GetOrdinal("StartDate")))
                            {
                                oTeamCost.StartDate = dr1.GetDateTime(dr1.GetOrdinal("StartDate"));
                            }

                            if (!dr1.IsDBNull(dr1.GetOrdinal("EndDate")))
                            {
                                oTeamCost.EndDate = dr1.GetDateTime(dr1.GetOrdinal("EndDate"));
                            }

                            if (!dr1.IsDBNull(dr1.GetOrdinal("Cost")))
                            {
                                oTeamCost.Cost = dr1.GetDecimal(dr1.GetOrdinal("Cost"));
                            }

                            if (!dr1.IsDBNull(dr1.GetOrdinal("IDKLFolderTeamCost")))
                            {
                                oTeamCost.IDKLFolderTeamCost = dr1.GetInt32(dr1.GetOrdinal("IDKLFolderTeamCost"));
                            }

                            // Costs are appended in the order the data layer returns them; nothing
                            // here sorts or deduplicates them.
                            oTeam.TeamCost.Add(oTeamCost);
                        }
                    }
                    // The team member is added after its cost list is complete, so the folder
                    // never holds a partly built Team.
                    oFolder.Team.Add(oTeam);
                }
            }

            //Load Customers
            oFolder.KLCaseCustomers = FolderBusinessRules.GetAllCustomersByIDKLFolder(oFolder.IDKLFolder, iIDUser);

            // Returned even when the folder row was missing; callers cannot tell that case from
            // the object except by its unset fields.
            return oFolder;
        }

        /// <summary>
        /// Private and called only from LoadFolder, when the requested folder id is not positive.
        /// </summary>
        private static IDataReader GetAllTeamForFolder()
        {
            return FolderDataAccess.GetAllTeamForFolder();
        }

        /// <summary>
        /// The nullable id goes to the data layer as is; this method adds no handling of null.
        /// </summary>
        public static int GetAllFolderForKLAgreement(int? IDKLFolder)
        {
            return FolderDataAccess.GetAllFolderForKLAgreement(IDKLFolder);
        }
        #endregion

        #region Save

        /// <summary>
        /// Update Folder, its finance invoices and billing times
        /// </summary>
        /// <param name="myFolder"></param>
        /// <param name="iIDUser"></param>
        public static void UpdateFolder(objFolder myFolder, int iIDUser)
        {
            // GetInstance returns the shared connection manager whose Transaction property carries
            // the open transaction between the calls below.
            ConnectionManager myCNInstance = ConnectionManager.GetInstance();
            try
            {
                // The same DBKSIInstance database object is used to begin the transaction and to
                // run the folder update inside it.
                myCNInstance.BeginTransaction(myCNInstance.DBKSIInstance());
                FolderDataAccess.UpdateFolder(myCNInstance.DBKSIInstance(), myCNInstance.Transaction, myFolder, iIDUser);
                // The folder row update is committed here, before the invoice and billing-time
                // saves run.
                myCNInstance.CommitTransaction();

                // These two saves take no transaction argument, so they are not part of the
                // committed update. An exception from either still reaches the catch block below
                // and is rethrown. Unlike InsertFolder, both are called even when the lists are
                // empty.
                FolderDataAccess.FinanceInvoiceSave(Converter.ToInt(myFolder.IDKLFolder), Converter.ToInt(myFolder.Finance.IDInvoiceType), myFolder.FolderFinanceInvoice, iIDUser);
                FolderDataAccess.BillingTimeSave(Converter.ToInt(myFolder.IDKLFolder), myFolder.FolderBillingTime, iIDUser);
            }
            catch
            {
                myCNInstance.RollBackTransaction();
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
            finally
            {
                // EndTransaction runs on success and on failure alike, so it is the one place
                // where the manager's transaction state is always closed.
                myCNInstance.EndTransaction();
            }
        }

        /// <summary>
        /// Insert Folder, its finance invoices and billing times
        /// </summary>
        /// <param name="myFolder"></param>
        /// <param name="iIDUser"></param>
        /// <returns></returns>
        public static int InsertFolder(objFolder myFolder, int iIDUser)
        {
            // Holds the id returned by the insert; it becomes the folder key for the follow-up
            // saves and the return value.
            int iRetorno;
            ConnectionManager myCNInstance = ConnectionManager.GetInstance();
            try
            {
                myCNInstance.BeginTransaction(myCNInstance.DBKSIInstance());
                // The insert runs inside the transaction on DBKSIInstance; its return value is
                // taken as the new folder id.
                iRetorno = FolderDataAccess.InsertFolder(myCNInstance.DBKSIInstance(), myCNInstance.Transaction, myFolder, iIDUser);
                // The folder insert is committed before the child saves, which take no transaction
                // argument.
                myCNInstance.CommitTransaction();

                // Invoice rows are saved only when the list is non-empty. With 0 items the data
                // call is skipped, while UpdateFolder calls it regardless.
                if (myFolder.FolderFinanceInvoice.Count > 0)
                {
                    FolderDataAccess.FinanceInvoiceSave(iRetorno, Converter.ToInt(myFolder.Finance.IDInvoiceType), myFolder.FolderFinanceInvoice, iIDUser);
                }

                // The same non-empty rule holds for billing times, keyed by the newly returned
                // folder id.
                if (myFolder.FolderBillingTime.Count > 0)
                {
                    FolderDataAccess.BillingTimeSave(iRetorno, myFolder.FolderBillingTime, iIDUser);
                }
            }
            catch
            {
                myCNInstance.RollBackTransaction();
                throw;
            }
            finally
            {
                myCNInstance.EndTransaction();
            }
            // Only reached when no exception was thrown, so the returned id is always the one from
            // a completed insert.
            return iRetorno;
        }

        #endregion

        #region Get Data

        /// <summary>
        /// Get DataType KLCategory
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLCategory()
        {
            // The raw category DataSet is passed to DBUtils.DSTranslateSetupItems with table and
            // column name "KLCategory", and the same DataSet instance is returned.
            DataSet ds = FolderDataAccess.GetKLCategory();
            DBUtils.DSTranslateSetupItems(ds, "KLCategory", "KLCategory");
            return ds;

        }

        /// <summary>
        /// Get the folder name by the id
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static string GetFolderName(int? IDKLFolder)
        {
            // A null id and an id of 0 both return an empty string without querying. The null
            // check is needed because null != 0 is true for a nullable int.
            if ((IDKLFolder != 0) && IDKLFolder != null)
            {
                return FolderDataAccess.GetFolderName(IDKLFolder);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Carrega DS para dropdown de Tipos de Faturação
        /// </summary>
        /// <returns></returns>
        public static DataSet GetKLInvoiceType()
        {
            // The invoice-type DataSet is passed through DBUtils.DSTranslate for table
            // "KLInvoiceType" with "Description" as both of the last two arguments.
            return DBUtils.DSTranslate(FolderDataAccess.GetKLInvoiceType(), "KLInvoiceType", "Description", "Description");
        }

        /// <summary>
        /// Carrega DS para DG de Alertas
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAlertType()
        {
            // Returned without translation, unlike the invoice-type and category lists above.
            return FolderDataAccess.GetAlertType();
        }

        /// <summary>
        /// GetLocalization
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetLocalization()
        {
            // The zero-user overload; the returned reader must be disposed by the caller.
            return FolderDataAccess.GetLocalization(0);
        }

        /// <summary>
        /// GetLocalization with filters by IDUser
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetLocalization(int iIDUser)
        {
            // Same query with the caller's user id in place of 0.
            return FolderDataAccess.GetLocalization(iIDUser);
        }

        /// <summary>
        /// UpdateLocalization
        /// </summary>
        /// <param name="tabela"></param>
        public static DataTable UpdateLocalization(DataTable tabela)
        {
            // The DataTable is handed to the data layer with user id 0, and the table the data
            // layer returns is passed back.
            return FolderDataAccess.UpdateLocalization(tabela, 0);
        }

        /// <summary>
        /// UpdateLocalization with accessorship by IDUser
        /// </summary>
        /// <param name="tabela"></param>
        public static DataTable UpdateLocalization(DataTable tabela, int iIDUser)
        {
            // Same as the one-argument overload, but with an explicit user id.
            return FolderDataAccess.UpdateLocalization(tabela, iIDUser);
        }

        public static DataSet GetKLEntityTeamRoles()
        {
            // Passes 0 as the user id, following the same overload pattern as the localization and
            // folder getters.
            return FolderDataAccess.GetKLEntityTeamRoles(0);
        }

        public static DataSet GetKLEntityTeamRoles(int IDUser)
        {
            // Forwards the caller's user id unchanged.
            return FolderDataAccess.GetKLEntityTeamRoles(IDUser);
        }


        /// <summary>
        /// Get all data created on Site Tool for Table KLFolder, KLFolder, KLFolderFinance, KLFolderAdditionalData, KLFolderAlert
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllForCreateSite()
        {
            // Pure pass-through; the DataSet comes back exactly as the data layer builds it.
            return FolderDataAccess.GetAllForCreateSite();
        }

        /// <summary>
        /// Get all objFolderSPS who are used FileCheck
        /// </summary>
        /// <returns></returns>
        public static List<objFolderSPS> GetAllForSPSFileCheck()
        {
            // Column names are taken from the objFolderSPS.PropNames enum via ToString, so
            // renaming an enum member changes the column this method reads.
            List<objFolderSPS> fList = new List<objFolderSPS>();
            using (IDataReader dr = FolderDataAccess.GetAllForSPSFileCheck())
            {
                while (dr.Read())
                {
                    objFolderSPS fSPS = new objFolderSPS();
                    // One objFolderSPS per row, with five fields read through the base-class
                    // helpers; the list keeps row order.
                    fSPS.IDKLFolder = GetDRInt32(dr, objFolderSPS.PropNames.IDKLFolder.ToString());
                    fSPS.FolderURL = GetDRString(dr, objFolderSPS.PropNames.FolderURL.ToString());
                    fSPS.DocumentoLibraryURL = GetDRString(dr, objFolderSPS.PropNames.DocumentoLibraryURL.ToString());
                    fSPS.SPSLastCheckedField = GetDRString(dr, objFolderSPS.PropNames.SPSLastCheckedField.ToString());
                    fSPS.SPSNextField = GetDRString(dr, objFolderSPS.PropNames.SPSNextField.ToString());
                    fList.Add(fSPS);
                }
            }
            return fList;
        }

        /// <summary>
        /// Get all objFolderSPS who are used FieldCheck
        /// </summary>
        /// <returns></returns>
        public static List<objFolderSPS> GetAllForSPSFieldCheck()
        {
            // Same mapping as GetAllForSPSFileCheck; only the data-layer query differs.
            List<objFolderSPS> fList = new List<objFolderSPS>();
            using (IDataReader dr = FolderDataAccess.GetAllForSPSFieldCheck())
            {
                while (dr.Read())
                {
                    objFolderSPS fSPS = new objFolderSPS();
                    fSPS.IDKLFolder = GetDRInt32(dr, objFolderSPS.PropNames.IDKLFolder.ToString());
                    fSPS.FolderURL = GetDRString(dr, objFolderSPS.PropNames.FolderURL.ToString());
                    fSPS.DocumentoLibraryURL = GetDRString(dr, objFolderSPS.PropNames.DocumentoLibraryURL.ToString());
                    fSPS.SPSLastCheckedField = GetDRString(dr, objFolderSPS.PropNames.SPSLastCheckedField.ToString());
                    fSPS.SPSNextField = GetDRString(dr, objFolderSPS.PropNames.SPSNextField.ToString());
                    fList.Add(fSPS);
                }
            }
            return fList;
        }



        /// <summary>
        /// Update Folder SPS Columns: LastFileChecked, LastFileCheckedPath, LastFieldChecked, FolderChildrenCount
        /// </summary>
        /// <returns></returns>
        public static void UpdateFolderSPSFile(objFolderSPS oFolder)
        {
            // The whole objFolderSPS is passed down; which of its fields are written is decided in
            // the data layer.
            FolderDataAccess.UpdateFolderSPSFile(oFolder);
        }

        /// <summary>
        /// Carrega Dataset com lista de objFolder
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllFolders(int? IDKLfolder)
        {
            // The nullable id is forwarded unchanged; this layer gives no special meaning to null.
            return FolderDataAccess.GetAllFolders(IDKLfolder);
        }

        /// <summary>
        /// notInClauseIDs is passed as a raw string, so its format is whatever the data layer
        /// inserts into its exclusion; nothing is checked here.
        /// </summary>
        public static DataSet GetAllFoldersExcludingIDs(string notInClauseIDs, int idCustomer)
        {
            return FolderDataAccess.GetAllFoldersExcludingIDs(notInClauseIDs, idCustomer);
        }

        /// <summary>
        /// The same exclusion without the customer filter.
        /// </summary>
        public static DataSet GetAllFoldersExcludingIDs(string notInClauseIDs)
        {
            return FolderDataAccess.GetAllFoldersExcludingIDs(notInClauseIDs);
        }

        /// <summary>
        /// Atualiza a URL da Pasta
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <param name="sURL"></param>
        public static void UpdateURL(int IDKLFolder, string sURL)
        {
            // Writes the URL directly with no transaction; LoadFolder reads it back into both
            // FolderURL and FolderURLOriginal.
            FolderDataAccess.UpdateURL(IDKLFolder, sURL);
        }

        /// <summary>
        /// Get Folder URL by IDKLFolder
        /// </summary>
        /// <param name="IDKLFolder"></param>
        public static string GetFolderURL(int IDKLFolder)
        {
            // Pass-through; GetFolderURLByID below also takes a folder id and forwards to a
            // different data-layer method.
            return FolderDataAccess.GetFolderURL(IDKLFolder);
        }

        /// <summary>
        /// Get Folder Reference
        /// </summary>
        /// <param name="IDFolder"></param>
        public static string GetFolderReferenceByID(int IDFolder)
        {
            // Returns the data layer's string unchanged.
            return FolderDataAccess.GetFolderReferenceByID(IDFolder);
        }

        /// <summary>
        /// Get Folder URL by IDKLFolder
        /// </summary>
        /// <param name="IDFolder"></param>
        public static string GetFolderURLByID(int IDFolder)
        {
            // Separate from GetFolderURL although both take a folder id; each calls its own
            // data-layer method.
            return FolderDataAccess.GetFolderURLByID(IDFolder);
        }
        
        /// <summary>
        /// Atualiza/Insere os registo dos custos do utilizador (pode ser de variao emtre Advogados/Tarefas)
        /// </summary>
        /// <param name="dtDossierAdvogado"></param>
        public static void UpdateInsertFolderTeamFromFee(DataSetTarefa.DTDossierAdvogadoDataTable dtDossierAdvogado, int iIDIDUser)
        {
            // All rows in the table are written inside this single transaction, so either every
            // update and insert is committed or none is.
            ConnectionManager cmOBROTRAFee = ConnectionManager.GetInstance();
            try
            {
                cmOBROTRAFee.BeginTransaction(cmOBROTRAFee.DBKSIInstance());

                // Rows are processed in table order, and each row takes exactly one of the two
                // branches below.
                foreach (DataSetTarefa.DTDossierAdvogadoRow datRow in dtDossierAdvogado.Rows)
                {
                    // Only rows flagged as existing that also carry a team-cost id are updated.
                    // Every other row, including an existing row whose cost id is null, falls
                    // through to the insert.
                    if (datRow.DossierAdvogadoExiste && !datRow.IsIDKLFolderTeamCostNull())
                    {
                        // The row's original ValorHora is compared with its current value, and the
                        // update call is made only when they differ. For example, 50 to 50 writes
                        // nothing and 50 to 60 writes 60. Reading DataRowVersion.Original requires
                        // the row to have an original version, which added rows lack.
                        if (decimal.Parse(datRow["ValorHora", DataRowVersion.Original].ToString()) != datRow.ValorHora)
                        {
                            FolderDataAccess.UpdateFolderTeamCostFromFee(cmOBROTRAFee.DBKSIInstance(), cmOBROTRAFee.Transaction, datRow.IDKLFolderTeamCost, datRow.ValorHora, iIDIDUser);
                        }
                    }
                    else
                    {
                        // New cost records are created from the row's DossierID, AdvogadoID and
                        // ValorHora, with null passed for the three other arguments.
                        FolderDataAccess.InsertFolderTeamCostFromFee(cmOBROTRAFee.DBKSIInstance(), 
                                                                     cmOBROTRAFee.Transaction, 
                                                                     null, 
                                                                     datRow.DossierID, 
                                                                     datRow.AdvogadoID,
                                                                     null,
                                                                     null,
                                                                     datRow.ValorHora, 
                                                                     iIDIDUser);
                    }
                }
                // Committed only after every row has been handled; an exception on any row skips
                // this line.
                cmOBROTRAFee.CommitTransaction();
            }
            catch
            {
                // The rollback is attempted only when a transaction was actually opened, for
                // example not when BeginTransaction itself threw.
                if (cmOBROTRAFee.Transaction != null)
                {
                    cmOBROTRAFee.RollBackTransaction();
                }
                throw;
            }
            finally
            {
                // Always closes the manager's transaction state, whether the loop committed or
                // failed.
                cmOBROTRAFee.EndTransaction();
            }
        }

        public static bool IsInternalReferenceUnique(int? IDKLFolder, string InternalReference)
        {
            // The folder id is nullable, so a reference can be checked for a folder that has no id
            // yet; how null is treated is up to the data layer.
            return FolderDataAccess.IsInternalReferenceUnique(IDKLFolder, InternalReference);
        }

        /// <summary>
        /// This method is used to Reports
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static DataSet ReportGetFolderById(int IDKLFolder, int iIDUser)
        {
            // Returns a DataSet instead of the reader used by GetFolderById.
            return FolderDataAccess.ReportGetFolderById(IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Get Folder Atributes
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderAttributesById(int IDKLFolder)
        {
            // The returned reader must be disposed by the caller.
            return FolderDataAccess.GetFolderAttributesById(IDKLFolder);
        }


        /// <summary>
        /// Method used to get all folders depending on IDEntity
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static DataSet GetAllFolderByEntityId(int iIDEntity)
        {
            // Defaults to including archived folders by passing false for bExcludeArchived.
            return GetAllFolderByEntityId(iIDEntity, false);
        }

        /// <summary>
        /// Method used to get all folders depending on IDEntity
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="bExcludeArchived"></param>
        /// <returns></returns>
        public static DataSet GetAllFolderByEntityId(int iIDEntity, bool bExcludeArchived)
        {
            // The flag is forwarded unchanged to the data layer.
            return FolderDataAccess.GetAllFolderByEntityId(iIDEntity, bExcludeArchived);
        }

        /// <summary>
        /// Can be deleted if no movements have been made on it
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static bool CanDeleteFolder(int IDKLFolder)
        {
            // Only asks the data layer; DeleteFolder does not call this check itself.
            return FolderDataAccess.CanDeleteFolder(IDKLFolder);
        }

        /// <summary>
        /// Delete folder and all folder movements
        /// </summary>
        /// <param name="IDKLFolder"></param>
        public static void DeleteFolder(int IDKLFolder)
        {
            // Passes -1 as the user id, unlike the zero used by the read overloads in this class.
            DeleteFolder(IDKLFolder, -1);
        }

        /// <summary>
        /// Delete folder and all folder movements with user account
        /// </summary>
        /// <param name="IDKLFolder"></param>
        public static void DeleteFolder(int IDKLFolder, int idUser)
        {
            // Deletes with no transaction and no CanDeleteFolder check at this level.
            FolderDataAccess.DeleteFolder(IDKLFolder, idUser);
        }

        /// <summary>
        /// Checks if a folder is closed or not
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static bool IsFolderClosed(int iIDKLFolder)
        {
            // Pass-through to the data layer's status check.
            return FolderDataAccess.IsFolderClosed(iIDKLFolder);
        }

        /// <summary>
        /// Checks if a folder has legal cases inside
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static bool ContainsJudicialCases(int iIDKLFolder)
        {
            // Pass-through; returns the data layer's answer unchanged.
            return FolderDataAccess.ContainsJudicialCases(iIDKLFolder);
        }

        #region KLFolderAlert
        /// <summary>
        /// GetAlertsFolderByIDFolder
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static DataSet GetAlertsFolderByIDFolder(int IDKLFolder)
        {
            // The DataSet is returned as loaded, with no translation step.
            DataSet ds = FolderDataAccess.GetAlertsFolderByIDFolder(IDKLFolder);

            return ds;
        }
        #endregion
        #region Decombine BusinessRules
        public static string GetDefaultCustomerByIDKLFolder(int idKLFolder)
        {
            // Returns a string from the data layer, while GetDefaultCustomerIDByIDKLFolder below
            // returns the numeric entity id.
            return FolderDataAccess.GetDefaultCustomerByIDKLFolder(idKLFolder);
        }

        /// <summary>
        /// Get the Default Customer IDEntity From Folder
        /// </summary>
        /// <param name="idKLFolder"></param>
        /// <returns></returns>
        public static int GetDefaultCustomerIDByIDKLFolder(int idKLFolder)
        {
            // Returns 0 when there is no row or the IDEntity column is null.
            int iIDEntity = 0;

            using (IDataReader dr = FolderDataAccess.GetDefaultCustomerIDByIDKLFolder(idKLFolder))
            {
                // Only the first row is read; any further rows are ignored.
                if (dr.Read() && !dr.IsDBNull(dr.GetOrdinal("IDEntity")))
                {
                    iIDEntity = dr.GetInt32(dr.GetOrdinal("IDEntity"));
                }
            }

            return iIDEntity;
        }

        #endregion

       
        /// <summary>
        /// CountFolder
        /// </summary>
        /// <returns></returns>
        public static int CountFolder()
        {
            // Counts through the data layer on every call, with no caching.
            return FolderDataAccess.CountFolder();
        }

        /// <summary>
        /// Check if Folder limitation was reached
        /// </summary>
        /// <returns></returns>
        public static bool FreeLimitExceeded()
        {
            // True once the count reaches 100: 99 folders give false, 100 or more give true.
            return CountFolder() >= 100;
        }
        /// <summary>
        /// Get Folder Department
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetFolderDepartmentById(int IDKLFolder)
        {
            // The returned reader must be disposed by the caller.
            return FolderDataAccess.GetFolderDepartmentById(IDKLFolder);
        }

        /// <summary>
        /// Check if InvoiceType is diferent on selected folders
        /// </summary>
        /// <param name="iFolderSource"></param>
        /// <param name="iFolderDestination"></param>
        /// <returns></returns>
        public static bool CheckFolderInvoiceTypeDifferenc(int iFolderSource, int iFolderDestination)
        {
            // Both values keep these defaults when the query returns no rows or the columns are
            // null, which makes the result false.
            bool bDifferent = false;
            int iFoldersWithAgreement = 0;
            using (IDataReader dr = FolderDataAccess.CheckFolderInvoiceTypeDifferenc(iFolderSource, iFolderDestination))
            {
                // With several rows, each non-null value overwrites the previous one, so the last
                // row's values win.
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("InvoiceTypeIsDiferent")))
                    {
                        bDifferent = dr.GetBoolean(dr.GetOrdinal("InvoiceTypeIsDiferent"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("FoldersWithAgreement")))
                    {
                        iFoldersWithAgreement = dr.GetInt32(dr.GetOrdinal("FoldersWithAgreement"));
                    }
                }
            }

            // True only when the types differ and exactly one of the folders has an agreement. For
            // example, different with a count of 1 gives true, different with a count of 2 gives
            // false, and the same type gives false.
            if (bDifferent && iFoldersWithAgreement == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get The internal reference by folder ID
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <returns></returns>
        public static IDataReader GetInternalReferenceByFolderId(int IDKLFolder)
        {
            // The returned reader must be disposed by the caller.
            return FolderDataAccess.GetInternalReferenceByFolderId(IDKLFolder);
        }

        /// <summary>
        /// Insert HCC Folder
        /// </summary>
        /// <param name="myFolder"></param>
        /// <param name="iIDUser"></param>
        /// <returns></returns>
        public static int InsertFolderHCC(objFolder myFolder, int iIDUser)
        {
            int iRetorno;
            ConnectionManager myCNInstance = ConnectionManager.GetInstance();
            try
            {
                myCNInstance.BeginTransaction(myCNInstance.DBKSIInstance());
                // The insert runs inside the open transaction and returns the id of the new
                // folder.
                iRetorno = FolderDataAccess.InsertFolderHCC(myCNInstance.DBKSIInstance(), myCNInstance.Transaction, myFolder, iIDUser);

                // The cases are reassigned while the folder insert transaction is still open. An
                // exception from any case therefore rolls back that insert. oCase.IDKLFolder and
                // the update call both use the new ID.
                foreach (objCase oCase in myFolder.Cases)
                {
                    oCase.IDKLFolder = iRetorno;
                    CaseBusinessRules.UpdateCaseIDKLFolder(oCase.IDKLCase, iRetorno, iIDUser);
                }
                // Committed only after every case has been reassigned.
                myCNInstance.CommitTransaction();
            }
            catch
            {
                myCNInstance.RollBackTransaction();
                throw;
            }
            finally
            {
                myCNInstance.EndTransaction();
            }
            return iRetorno;
        }

        /// <summary>
        /// Update HCC Folder
        /// </summary>
        /// <param name="myFolder"></param>
        /// <param name="iIDUser"></param>
        public static void UpdateFolderHCC(objFolder myFolder, int iIDUser)
        {
            // Same transaction pattern as InsertFolderHCC, applied to an existing folder.
            ConnectionManager myCNInstance = ConnectionManager.GetInstance();
            try
            {
                myCNInstance.BeginTransaction(myCNInstance.DBKSIInstance());
                // The folder update runs inside the transaction before any case is touched.
                FolderDataAccess.UpdateFolderHCC(myCNInstance.DBKSIInstance(), myCNInstance.Transaction, myFolder, iIDUser);

                foreach (objCase oCase in myFolder.Cases)
                {
                    oCase.IDKLFolder = myFolder.IDKLFolder;
                    // myFolder.IDKLFolder must have a value; .Value on a null nullable throws
                    // InvalidOperationException before any case is updated.
                    CaseBusinessRules.UpdateCaseIDKLFolder(oCase.IDKLCase, myFolder.IDKLFolder.Value, iIDUser);
                }
                // Committed after the folder update and all case reassignments have finished
                // without error.
                myCNInstance.CommitTransaction();
            }
            catch
            {
                myCNInstance.RollBackTransaction();
                throw;
            }
            finally
            {
                myCNInstance.EndTransaction();
            }
        }

        /// <summary>
        /// Get ALL KLFolder
        /// </summary>
        /// <returns></returns>
        public static DataSet GetALLKLFolder()
        {
            // Pass-through returning every folder as a DataSet.
            return FolderDataAccess.GetALLKLFolder();
        }

        /// <summary>
        /// Get all Additional Fields names
        /// </summary>
        /// <returns></returns>
        public static List<string> LoadAdditionalFields()
        {
            // Returned empty when the labels row has no non-null column whose name starts with
            // "Label".
            List<string> lstAdditionalFields = new List<string>();

            using (IDataReader dr = FolderDataAccess.LoadAdditionalFields())
            {
                // Only the first row is used; the return value of Read is not checked.
                dr.Read();
                // Columns are visited in result-set order, so the list order follows the query's
                // column order.
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    // A column is taken only if its name starts with "Label" and its value is not
                    // null. For example, Label1 = "Ref" is added, Label2 = null is skipped, and
                    // Field1 is ignored by name.
                    if (!dr.IsDBNull(i) && dr.GetName(i).StartsWith("Label"))
                    {
                        lstAdditionalFields.Add(dr.GetString(i));
                    }
                }
            }

            return lstAdditionalFields;
        }

        /// <summary>
        /// Get the last Internal Reference
        /// </summary>
        /// <returns></returns>
        public static string GetLastInternalReference()
        {
            // Returns the data layer's string unchanged; no incrementing is done here.
            return FolderDataAccess.GetLastInternalReference();
        }

        /// <summary>
        /// Get the last Internal Reference of the customer
        /// </summary>
        /// <returns></returns>
        public static string GetLastInternalReferenceCustomer(int IDEntityCustomer)
        {
            // Same as GetLastInternalReference but limited to one customer.
            return FolderDataAccess.GetLastInternalReferenceCustomer(IDEntityCustomer);
        }

        #region SearchPannel
        public static DataSet GetFolderHistory(int idKLFolder)
        {
            // Pass-through returning the folder's history as a DataSet.
            return FolderDataAccess.GetFolderHistory(idKLFolder);
        }
        #endregion

        /// <summary>
        /// Load Folder internal reference suggestions
        /// </summary>
        /// <returns></returns>
        public static List<string> LoadFolderIntRefSuggestions()
        {
            // Collects only the Suggestion column. LoadKLFolderIntRefSuggestion below reads the
            // same query into full objects.
            List<string> suggestions = new List<string>();

            using (IDataReader dr = FolderDataAccess.LoadFolderIntRefSuggestions())
            {
                while (dr.Read())
                {
                    // One entry per row in row order, whatever the helper yields for a null value.
                    suggestions.Add(GetDRString(dr, "Suggestion"));
                }
            }

            return suggestions;
        }

        /// <summary>
        /// Gets all folderdata
        /// </summary>
        /// <param name="idKLFolder"></param>
        public static DataSet GetFolderData(int idKLFolder)
        {
            // Pass-through returning the folder's data as a DataSet.
            return FolderDataAccess.GetFolderData(idKLFolder);
        }

        /// <summary>
        /// Gets the folder category idsetup by folder id
        /// <param name="idKLFolder"></param>
        /// </summary>
        public static int GetFolderCategoryIDSetup(int idKLFolder)
        {
            // -1 is the default, but int.TryParse writes 0 to its out argument when parsing fails.
            int fId = -1;
            // Reads the "IDCategorySetup" attribute through the object overload and parses its
            // text. A missing attribute returns the boxed -1, which parses back to -1, while a
            // non-numeric value such as a date or "True" yields 0.
            int.TryParse(GetFolderCategoryIDSetup(idKLFolder, "IDCategorySetup").ToString(), out fId);
            return fId;
        }

        /// <summary>
        /// Gets the folder category idsetup by folder id
        /// <param name="idKLFolder"></param>
        /// <param name="AttributeName"></param>
        /// </summary>
        public static object GetFolderCategoryIDSetup(int idKLFolder, string AttributeName)
        {
            // Boxed -1 is returned when the query yields no rows.
            object fAttributeValue = -1;
            using (IDataReader dr = FolderDataAccess.GetFolderAttributeValueByAttributeName(idKLFolder, AttributeName))
            {
                // With several rows, each overwrites the previous value, so the last row decides
                // both the type and the value.
                while (dr.Read())
                {
                    // The stored type name is compared in upper case, so "Int" and "INT" both
                    // select the integer helper.
                    switch (GetDRString(dr, "AttributeDataType").ToUpper())
                    {
                        case "STRING":
                            fAttributeValue = GetDRString(dr, "AttributeValue");
                            break;
                        case "INT":
                            fAttributeValue = GetDRInt32(dr, "AttributeValue");
                            break;
                        case "DATETIME":
                            fAttributeValue = GetDRDate(dr, "AttributeValue");
                            break;
                        case "BOOLEAN":
                            fAttributeValue = GetDRBoolean(dr, "AttributeValue");
                            break;
                        // Any unrecognised type name falls back to reading the value as a string.
                        default:
                            fAttributeValue = GetDRString(dr, "AttributeValue");
                            break;
                    }
                }
            }

            return fAttributeValue;
        }

        /// <summary>
        /// Close folder and related cases
        /// </summary>
        /// <param name="idFolder"></param>
        /// <param name="idUser"></param>
        public static void CloseFolder(int idFolder, int idUser)
        {
            // A single data-layer call with no transaction managed here.
            FolderDataAccess.CloseFolder(idFolder, idUser);
        }

        public static DataSet GetAllFolderByIDKLFolderInClause(string inClauseIDKLFolder)
        {
            // The IN-clause string is passed through unchanged; its format is set by the data
            // layer.
            return FolderDataAccess.GetAllFolderByIDKLFolderInClause(inClauseIDKLFolder);
        }

        public static void UpdateLastCheckedField(int idKLFolder, string lastCheckedField)
        {
            // Writes the value directly with no transaction.
            FolderDataAccess.UpdateLastCheckedField(idKLFolder, lastCheckedField);
        }

        public static int GetSequencialNrByYearAndCategory(int IDKLCategory)
        {
            // Returns the data layer's number for the given category unchanged.
            return FolderDataAccess.GetSequencialNrByYearAndCategory(IDKLCategory);
        }

        public static List<objCaseCustomers> GetAllCustomersByIDKLFolder(int? IDKLFolder, int IDUser)
        {
            // One objCaseCustomers per row, kept in row order; an empty list is returned when
            // there are no rows.
            List<objCaseCustomers> lst = new List<objCaseCustomers>();
            objCaseCustomers oCase;
            using (IDataReader dr = FolderDataAccess.GetAllCustomersByIDKLFolder(IDKLFolder, IDUser))
            {
                while (dr.Read())
                {
                    oCase = new objCaseCustomers();

                    // As in LoadFolder, every named column must exist in the result set or
                    // GetOrdinal throws.
                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLCaseCustomers")))
                    {
                        oCase.ID = dr.GetInt32(dr.GetOrdinal("IDKLCaseCustomers"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDKLFolder")))
                    {
                        oCase.IDKLFolder = dr.GetInt32(dr.GetOrdinal("IDKLFolder"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntity")))
                    {
                        oCase.IDEntity = dr.GetInt32(dr.GetOrdinal("IDEntity"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("IDAttributeCustomer")))
                    {
                        // The IDAttributeCustomer column fills the IDEntityCustomer property; the
                        // names differ.
                        oCase.IDEntityCustomer = dr.GetInt32(dr.GetOrdinal("IDAttributeCustomer"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("CustomerName")))
                    {
                        // The CustomerName column fills EntityName.
                        oCase.EntityName = dr.GetString(dr.GetOrdinal("CustomerName"));
                    }

                    if (!dr.IsDBNull(dr.GetOrdinal("DefaultCustomer")))
                    {
                        oCase.DefaultCustomer = dr.GetBoolean(dr.GetOrdinal("DefaultCustomer"));
                    }

                    lst.Add(oCase);
                }
            }

            return lst;
        }

        #region PKI

        public static void GetPKI(objFolder folder, string pKIName, DateTime? startDate, DateTime? endDate)
        {

            // Uses the folder's nullable IDKLFolder; results are written back into the same folder
            // object and nothing is returned.
            using (IDataReader dr = FolderDataAccess.GetPKI(folder.IDKLFolder, pKIName, startDate, endDate))
            {
                // With several rows the last row's values remain.
                while (dr.Read())
                {
                    // pKIName is compared with enum member names, so only those exact strings
                    // select a branch. Any other name reads the rows but changes nothing.
                    if (pKIName == Enums.EnumPKIFolder.HoursPriceAnalysis.ToString())
                    {
                        folder.AvgValueHour = GetDRDecimal(dr, "AvgValueHour");
                        folder.HourValueCost = GetDRDecimal(dr, "HourValueCost");

                    }
                    else if (pKIName == Enums.EnumPKIFolder.Hours.ToString())
                    {
                        folder.TotalHoursTasks = GetDRDecimal(dr, "TotalHoursTasks");
                        folder.HoursNotBilled = GetDRDecimal(dr, "HoursNotBilled");
                    }
                    else if (pKIName == Enums.EnumPKIFolder.Expenses.ToString())
                    {
                        folder.TotalExpenses = GetDRDecimal(dr, "TotalExpenses");
                        folder.TotalExpensesNotBilled = GetDRDecimal(dr, "TotalExpensesNotBilled");
                    }
                    else if (pKIName == Enums.EnumPKIFolder.Profitability.ToString())
                    {
                        folder.Profitability = GetDRDecimal(dr, "Profitability");
                        // HourValueCost is also set by the HoursPriceAnalysis branch; each call
                        // sets it from whichever PKI was requested.
                        folder.HourValueCost = GetDRDecimal(dr, "HourValueCost");
                    }

                }
            }
        }

        public static DataSet GetChart(int? idKLfolder, string pKIName)
        {
            // The nullable folder id and the PKI name go to the data layer unchanged.
            return FolderDataAccess.GetChart(idKLfolder, pKIName);
        }

        #endregion
        #region CostCenter
        public static DataSet GetFolderKeysLawfirm()
        {
            // Pass-through returning the data layer's DataSet.
            return FolderDataAccess.GetFolderKeysLawfirm();
        }
        #endregion


        /// <summary>
        /// Load Folder keys, regular expressions and eventual substitutions
        /// </summary>
        /// <returns></returns>
        public static List<objKLFolderIntRefSuggestion> LoadKLFolderIntRefSuggestion()
        {
            List<objKLFolderIntRefSuggestion> suggestions = new List<objKLFolderIntRefSuggestion>();
            objKLFolderIntRefSuggestion oSuggestion;
            // Same data-layer query as LoadFolderIntRefSuggestions, but all six columns are mapped
            // into objects here.
            using (IDataReader dr = FolderDataAccess.LoadFolderIntRefSuggestions())
            {
                while (dr.Read())
                {
                    oSuggestion = new objKLFolderIntRefSuggestion();
                    oSuggestion.IDKLFolderIntRefSuggestion = GetDRInt32(dr, "IDKLFolderIntRefSuggestion");
                    oSuggestion.SuggestionKey = GetDRString(dr, "SuggestionKey");
                    oSuggestion.Suggestion = GetDRString(dr, "Suggestion");
                    oSuggestion.RegExpression = GetDRString(dr, "RegExpression");
                    oSuggestion.FindExpression = GetDRString(dr, "FindExpression");
                    oSuggestion.FormatExpression = GetDRString(dr, "FormatExpression");
                    suggestions.Add(oSuggestion);
                }
            }

            return suggestions;
        }

        /// <summary>
        /// Gets a folder language.
        /// </summary>
        /// <param name="idKLFolder"></param>
        public static int GetFolderLanguage(int idKLFolder)
        {
            // Returns the data layer's language id unchanged.
            return FolderDataAccess.GetFolderLanguage(idKLFolder);
        }

        /// <summary>
        /// Gets a folder category.
        /// </summary>
        /// <param name="idKLFolder"></param>
        public static int GetFolderCategory(int idKLFolder)
        {
            // Returns the data layer's category id unchanged.
            return FolderDataAccess.GetFolderCategory(idKLFolder);
        }

        public static void UpdateFolderLanguage(int idKLFolder, int idLanguage, int idUser)
        {
            // A single data-layer write with no transaction managed here.
            FolderDataAccess.UpdateFolderLanguage(idKLFolder, idLanguage, idUser);
        }

        #region To Invoice
        public static List<FolderSlim> GetToInvoiceByCustomer(int idAttributeCustomer)
        {
            // A customer id of 0 or less returns an empty list without querying.
            if (idAttributeCustomer > 0)
            {
                // Only the customer filter is set; the entity filter is passed as null.
                return GetToInvoice(null, idAttributeCustomer);
            }
            return new List<FolderSlim>();
        }

        public static List<FolderSlim> GetToInvoiceByEntity(int idEntity)
        {
            if (idEntity > 0)
            {
                // Same rule as GetToInvoiceByCustomer: a non-positive entity id gives an empty
                // list, otherwise only the entity filter is set.
                return GetToInvoice(idEntity, null);
            }
            return new List<FolderSlim>();
        }

        private static List<FolderSlim> GetToInvoice(int? idEntity, int? idAttributeCustomer)
        {
            // Reached only with exactly one of the two filters non-null, because both public
            // callers build it that way.
            List<FolderSlim> fList = new List<FolderSlim>();
            using (IDataReader dr = FolderDataAccess.GetToInvoice(idEntity, idAttributeCustomer))
            {
                while (dr.Read())
                {
                    FolderSlim f = new FolderSlim();
                    // Column names come from the FolderSlim.PropName enum, so each enum member
                    // name must match a result column.
                    f.IDKLFolder = GetDRInt32(dr, FolderSlim.PropName.IDKLFolder.ToString());
                    f.Description = GetDRString(dr, FolderSlim.PropName.Description.ToString());
                    f.InternalReference = GetDRString(dr, FolderSlim.PropName.InternalReference.ToString());
                    fList.Add(f);
                }
            }
            return fList;
        }
        #endregion

        /// <summary>
        /// Gets all folders whose internal ref was modified
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllFolderWithInternalRefModified()
        {
            // Pass-through returning the folders flagged by the data layer.
            return FolderDataAccess.GetAllFolderWithInternalRefModified();
        }

        /// <summary>
        /// Updates a registered folder status back to normal
        /// </summary>
        /// <param name="idKLFolderInternalRefModified"></param>
        public static void UpdateFolderWithInternalRefModified(int idKLFolderInternalRefModified)
        {
            // Takes the id of the modification record, not the folder id.
            FolderDataAccess.UpdateFolderWithInternalRefModified(idKLFolderInternalRefModified);
        }

        public static DataSet KLComplexityGetAll()
        {
            // Pass-through with no translation step.
            return FolderDataAccess.KLComplexityGetAll();
        }

        public static DataSet SuccessFeeDocumentGetAll(int idKLFolder, string cultureKey)
        {
            // The culture key is forwarded to the data layer; no translation is applied here.
            return FolderDataAccess.SuccessFeeDocumentGetAll(idKLFolder, cultureKey);
        }

        public static DataSet SuccessFeeFolderNotInvoiced()
        {
            // The result goes through DBUtils.dsDataTranslate with "Key", the same step used by
            // the two not-invoiced queries below.
            return DBUtils.dsDataTranslate(FolderDataAccess.SuccessFeeFolderNotInvoiced(), "Key");
        }

        public static DataSet FolderFinanceInvoiceNotInvoiced()
        {
            // Same translation step as SuccessFeeFolderNotInvoiced, applied to finance invoices.
            return DBUtils.dsDataTranslate(FolderDataAccess.FolderFinanceInvoiceNotInvoiced(), "Key");
        }

        public static DataSet FolderBillingTimeNotInvoiced()
        {
            // Same translation step, applied to billing times.
            return DBUtils.dsDataTranslate(FolderDataAccess.FolderBillingTimeNotInvoiced(), "Key");
        }

        public static List<KLFolderFinanceInvoice> FinanceInvoiceGet(int idKLFolder)
        {
            // The data layer builds the typed list directly; no mapping is done here.
            return FolderDataAccess.FinanceInvoiceGet(idKLFolder);
        }

        public static int FolderKLInvoiceTypeGet(int idKLFolder)
        {
            // Returns the folder's invoice type id as given by the data layer.
            return FolderDataAccess.FolderKLInvoiceTypeGet(idKLFolder);
        }

        public static List<KLFolderBillingTime> BillingTimeGet(int idKLFolder)
        {
            // The data layer builds the typed list directly.
            return FolderDataAccess.BillingTimeGet(idKLFolder);
        }

        public static Finance KLFolderFinanceGet(int idKLFolder)
        {
            // Returns a Finance object built in the data layer, separate from the Finance fields
            // that LoadFolder fills.
            return FolderDataAccess.KLFolderFinanceGet(idKLFolder);
        }
        #endregion

        #endregion
    }
}
