/*
 * Business-rule layer for legal cases: it loads lookup lists (many passed through the DBUtils
 * translation helpers), builds case objects from data-layer readers and DataSets, and saves cases,
 * players, marks, payments and outsourcing files. Loading follows one path: a reader row fills an
 * objCase or KLCase, then separate calls fill the sentence, outsourcing entries with their files,
 * the role-by-role player lists and the court details. Saves go through the instance returned by
 * ConnectionManager.GetInstance(): BeginTransaction, a data-access call given DBKSIInstance() and
 * the current Transaction, then CommitTransaction, with RollBackTransaction and a rethrow on
 * failure and EndTransaction in finally. Work done after the commit, such as outsourcing file
 * uploads and mark saves, falls outside that transaction.
 */
#region OBROTRA.BusinessEntities.Case
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Case;
using OBROTRA.DataAccess.Case;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessEntities.File;
using OBROTRA.BusinessEntities.Folder;
using OBROTRA.BusinessEntities.Processo;
using OBROTRA.BusinessObjects.Folder;
using OBROTRA.BusinessObjects.File;
using OBROTRA.SPSUtil;
namespace OBROTRA.BusinessEntities.Case
{
    /// <summary>
    /// All members are static and the class declares no fields, so nothing is kept between calls;
    /// the only shared state is the transaction held by the ConnectionManager instance while a save
    /// method runs.
    /// </summary>
    public class CaseBusinessRules : BaseBusinessRules
    {
        #region General Functions

        /// <summary>
        /// Passes the raw case-quality set through DBUtils.DSTranslate for table KLCaseQuality and
        /// column Description. The overload that takes a user id returns the set without this step.
        /// </summary>
        public static DataSet GetKLCaseQuality()
        {
            return DBUtils.DSTranslate(CaseDataAccess.GetKLCaseQuality(), "KLCaseQuality", "Description", "Description");
        }

        /// <summary>
        /// Returns the case-quality DataSet exactly as the data layer gives it, without the
        /// DSTranslate step of the parameterless overload.
        /// </summary>
        public static DataSet GetKLCaseQuality(int iIDUser)
        {
            return (CaseDataAccess.GetKLCaseQuality());
        }

        /// <summary>
        /// Builds (id, description) pairs in reader order. Each description is translated on its
        /// own through DBFieldTranslate, keyed by table KLCaseQuality, column Description and the
        /// row's IDKLCaseQuality. A reader with no rows gives an empty list, not null.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetKLCaseQualityList()
        {
            List<KeyValuePair<int, string>> myList = new List<KeyValuePair<int, string>>();
            // The using block disposes the reader even when a read or a translation throws, so the
            // connection behind it is not left open.
            using (IDataReader myReader = CaseDataAccess.GetKLCaseQualityDR())
            {
                while (myReader.Read())
                {
                    int myID = GetDRInt32(myReader, "IDKLCaseQuality");
                    string myDesc = GetDRString(myReader, "Description");
                    // The id read on the line above is the translation key, so the two reads must
                    // stay in this order.
                    myDesc = DBUtils.DBFieldTranslate("KLCaseQuality", "Description", myID, myDesc);
                    KeyValuePair<int, string> item = new KeyValuePair<int, string>(myID, myDesc);
                    myList.Add(item);
                }
            }
            return myList;
        }

        /// <summary>
        /// Calls the data layer with user 0 and returns the set untranslated; the overload taking a
        /// user id applies DSTranslate instead, the reverse of the GetKLCaseQuality pair.
        /// </summary>
        public static DataSet GetSuccessProbability()
        {
            return CaseDataAccess.GetSuccessProbability(0);
        }

        public static DataSet GetSuccessProbability(int iIDUser)
        {
            // Translates the Description column of the SuccessProbability set for the given user's
            // query.
            return DBUtils.DSTranslate(CaseDataAccess.GetSuccessProbability(iIDUser), "SuccessProbability", "Description", "Description");
        }

        /// <summary>
        /// Always queries with user 0 and translates through DSTranslate for table KLCaseType with
        /// the Key and Type columns; the overload taking a user returns the untranslated set.
        /// </summary>
        public static DataSet GetKLCaseType(int? IDKLCaseQuality)
        {
            return DBUtils.DSTranslate(CaseDataAccess.GetKLCaseType(IDKLCaseQuality, 0), "KLCaseType", "Key", "Type");
        }

        public static DataSet GetKLCaseType(int? IDKLCaseQuality, int iIDUser)
        {
            return CaseDataAccess.GetKLCaseType(IDKLCaseQuality, iIDUser);
        }

        /// <summary>
        /// Same as the filtered overload with a null quality filter, so whatever the data layer
        /// returns for no filter is listed.
        /// </summary>
        public static List<objCaseType> GetKLCaseTypeList()
        {
            return GetKLCaseTypeList(null);
        }

        /// <summary>
        /// Maps each reader row to a new objCaseType. Column names come from objCaseType.PropNames
        /// entries through ToString(), so renaming a PropNames member changes which column is read
        /// and can make GetDR* look up a column that does not exist.
        /// </summary>
        public static List<objCaseType> GetKLCaseTypeList(int? IDKLCaseQuality)
        {
            List<objCaseType> myList = new List<objCaseType>();
            using (IDataReader myReader = CaseDataAccess.GetKLCaseTypeDR(IDKLCaseQuality))
            {
                while (myReader.Read())
                {
                    var objCaseType = new objCaseType();
                    objCaseType.IDKLCaseType = GetDRInt32(myReader, objCaseType.PropNames.IDKLCaseType.ToString());
                    objCaseType.AttributeTable = GetDRString(myReader, objCaseType.PropNames.AttributeTable.ToString(), false);
                    objCaseType.IDKLCaseQuality = GetDRInt32(myReader, objCaseType.PropNames.IDKLCaseQuality.ToString());
                    objCaseType.IDWObjectType = GetDRInt32(myReader, objCaseType.PropNames.IDWObjectType.ToString());
                    objCaseType.Type = GetDRString(myReader, objCaseType.PropNames.Type.ToString());
                    // IDKLCaseType must already be set because it is the translation key; the
                    // Description column is read and translated in one step against table
                    // KLCaseType.
                    objCaseType.Description = DBUtils.DBFieldTranslate("KLCaseType", objCaseType.PropNames.Description.ToString(), objCaseType.IDKLCaseType, GetDRString(myReader, objCaseType.PropNames.Description.ToString()));
                    myList.Add(objCaseType);
                }
            }
            return myList;
        }

        /// <summary>
        /// The three GetKLLawArea overloads differ only in defaults: no quality filter and user 0
        /// here, user 0 in the next one.
        /// </summary>
        public static DataSet GetKLLawArea()
        {
            return CaseDataAccess.GetKLLawArea(null, 0);
        }

        public static DataSet GetKLLawArea(int? IDKLCaseQuality)
        {
            return CaseDataAccess.GetKLLawArea(IDKLCaseQuality, 0);
        }

        public static DataSet GetKLLawArea(int? IDKLCaseQuality, int iIDUser)
        {
            return CaseDataAccess.GetKLLawArea(IDKLCaseQuality, iIDUser);
        }

        public static LawAreaList GetListKLLawArea()
        {
            return CaseDataAccess.GetListKLLawArea();
        }

        /// <summary>
        /// Returns an open IDataReader; the caller owns it and must dispose it, as LoadCase does
        /// with a using block. This overload always passes user 0.
        /// </summary>
        public static IDataReader GetCaseById(int iIDKLCase)
        {
            return CaseDataAccess.GetCaseById(iIDKLCase, 0);
        }

        public static IDataReader GetCaseById(int iIDKLCase, int iIDUser)
        {
            return CaseDataAccess.GetCaseById(iIDKLCase, iIDUser);
        }

        #endregion
        #region Object Fill Funcions

        /// <summary>
        /// Builds a full objCase: it reads the case row, then loads the outsourcing entries, the
        /// sentence, the players and, for judicial cases, the court details through separate
        /// queries. The ids passed in are set first, so with no matching row the object keeps them
        /// and its default values. Players are loaded with the folder id as it stands after the
        /// read, which can differ from iIDKLFolder.
        /// </summary>
        public static objCase LoadCase(int iIDKLCase, int? iIDKLFolder, int iIDUser)
        {
            objCase myCase = new objCase();
            myCase.IDKLCase = iIDKLCase;
            myCase.IDKLFolder = iIDKLFolder;
            using (IDataReader myReader = GetCaseById(iIDKLCase, iIDUser))
            {
                // Every row overwrites the same object, so if the query returns several rows, the
                // last row's non-null values win and earlier values survive only where the later
                // row is null.
                while (myReader.Read())
                {
                    // Load Case object
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        myCase.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLFolder")))
                        myCase.IDKLFolder = myReader.GetInt32(myReader.GetOrdinal("IDKLFolder"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDWCaseStatus")))
                        myCase.IDWCaseStatus = myReader.GetInt32(myReader.GetOrdinal("IDWCaseStatus"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCaseQuality")))
                        myCase.IDKLCaseQuality = myReader.GetInt32(myReader.GetOrdinal("IDKLCaseQuality"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCaseParent")))
                        myCase.IDKLCaseParent = myReader.GetInt32(myReader.GetOrdinal("IDKLCaseParent"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("InternalReference")))
                        myCase.InternalReference = myReader.GetString(myReader.GetOrdinal("InternalReference"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ClientReference")))
                        myCase.ClientReference = myReader.GetString(myReader.GetOrdinal("ClientReference"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Description")))
                        myCase.Description = myReader.GetString(myReader.GetOrdinal("Description"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCaseType")))
                        myCase.IDKLCaseType = myReader.GetInt32(myReader.GetOrdinal("IDKLCaseType"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLDepartment")))
                        myCase.IDKLDepartment = myReader.GetInt32(myReader.GetOrdinal("IDKLDepartment"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLLawArea")))
                        myCase.IDKLLawArea = myReader.GetInt32(myReader.GetOrdinal("IDKLLawArea"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLClientPosition")))
                        myCase.IDKLClientPosition = myReader.GetInt32(myReader.GetOrdinal("IDKLClientPosition"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLClientPositionVersus")))
                        myCase.IDKLClientPositionVersus = myReader.GetInt32(myReader.GetOrdinal("IDKLClientPositionVersus"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("SuccessProbability")))
                        myCase.SuccessProbability = myReader.GetInt32(myReader.GetOrdinal("SuccessProbability"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("OpenDate")))
                        myCase.OpenDate = myReader.GetDateTime(myReader.GetOrdinal("OpenDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CloseDate")))
                        myCase.CloseDate = myReader.GetDateTime(myReader.GetOrdinal("CloseDate"));

                    // Team fields are read here and read again further down from the same columns;
                    // both reads give the same values, so either block can be changed only
                    // together with the other.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDManager")))
                        myCase.Team.IDManager = myReader.GetInt32(myReader.GetOrdinal("IDManager"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Outsourcing")))
                        myCase.Team.Outsourcing = myReader.GetBoolean(myReader.GetOrdinal("Outsourcing"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("OutsourcingEntity")))
                        myCase.Team.OutsourcingEntity = myReader.GetInt32(myReader.GetOrdinal("OutsourcingEntity"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLLocalization")))
                        myCase.IDKLLocalization = myReader.GetInt32(myReader.GetOrdinal("IDKLLocalization"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ConclusionNotes")))
                        myCase.ConclusionNotes = myReader.GetString(myReader.GetOrdinal("ConclusionNotes"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CreatedByUser")))
                        myCase.CreatedByUser = myReader.GetInt32(myReader.GetOrdinal("CreatedByUser"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ModifiedByUser")))
                        myCase.ModifiedByUser = myReader.GetInt32(myReader.GetOrdinal("ModifiedByUser"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CreateDate")))
                        myCase.CreateDate = myReader.GetDateTime(myReader.GetOrdinal("CreateDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ModifyDate")))
                        myCase.ModifyDate = myReader.GetDateTime(myReader.GetOrdinal("ModifyDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CaseNumByFolder")))
                        myCase.CaseNumByFolder = myReader.GetInt32(myReader.GetOrdinal("CaseNumByFolder"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ParentIntRef")))
                        myCase.ParentCaseIntRef = myReader.GetString(myReader.GetOrdinal("ParentIntRef"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("StatusType")))
                        myCase.StatusType = myReader.GetString(myReader.GetOrdinal("StatusType"));

                    // These two use the base-class GetDR* helpers instead of the IsDBNull pattern;
                    // what they return for a null column is decided by those helpers.
                    myCase.IDKLCaseReason = GetDRInt32(myReader, "IDKLCaseReason");

                    myCase.IDKLCaseResponsability = GetDRInt32(myReader, "IDKLCaseResponsability");

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDManager")))
                        myCase.Team.IDManager = myReader.GetInt32(myReader.GetOrdinal("IDManager"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Outsourcing")))
                        myCase.Team.Outsourcing = myReader.GetBoolean(myReader.GetOrdinal("Outsourcing"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("OutsourcingEntity")))
                        myCase.Team.OutsourcingEntity = myReader.GetInt32(myReader.GetOrdinal("OutsourcingEntity"));

                    // The Alerts sub-object is filled from the same flat row as the case itself.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("PrescriptionAlert")))
                        myCase.Alerts.PrescriptionAlert = myReader.GetBoolean(myReader.GetOrdinal("PrescriptionAlert"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("PrescriptionAlertValue")))
                        myCase.Alerts.PrescriptionAlertValue = myReader.GetInt32(myReader.GetOrdinal("PrescriptionAlertValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("PrescriptionDate")))
                        myCase.Alerts.PrescriptionDate = myReader.GetDateTime(myReader.GetOrdinal("PrescriptionDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AlertStatusChange")))
                        myCase.Alerts.AlertStatusChange = myReader.GetBoolean(myReader.GetOrdinal("AlertStatusChange"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AlertStatusChangeType")))
                        myCase.Alerts.AlertStatusChangeType = myReader.GetInt32(myReader.GetOrdinal("AlertStatusChangeType"));


                    if (!myReader.IsDBNull(myReader.GetOrdinal("AlertChangeRiskValue")))
                        myCase.Alerts.AlertChangeRiskValue = myReader.GetBoolean(myReader.GetOrdinal("AlertChangeRiskValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AlertChangeRiskValueType")))
                        myCase.Alerts.AlertChangeRiskValueType = myReader.GetInt32(myReader.GetOrdinal("AlertChangeRiskValueType"));

                    // The Alerts audit fields read the same CreatedByUser, ModifiedByUser,
                    // CreateDate and ModifyDate columns as the case, so both carry identical audit
                    // values.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("CreatedByUser")))
                        myCase.Alerts.CreatedByUser = myReader.GetInt32(myReader.GetOrdinal("CreatedByUser"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ModifiedByUser")))
                        myCase.Alerts.ModifiedByUser = myReader.GetInt32(myReader.GetOrdinal("ModifiedByUser"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CreateDate")))
                        myCase.Alerts.CreateDate = myReader.GetDateTime(myReader.GetOrdinal("CreateDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ModifyDate")))
                        myCase.Alerts.ModifyDate = myReader.GetDateTime(myReader.GetOrdinal("ModifyDate"));

                    // AdditionalData fields 1 to 8 use the null-checked reader pattern; fields 9
                    // to 11 below go through GetDRString.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field1")))
                        myCase.AdditionalData.Field1 = myReader.GetString(myReader.GetOrdinal("Field1"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field2")))
                        myCase.AdditionalData.Field2 = myReader.GetString(myReader.GetOrdinal("Field2"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field3")))
                        myCase.AdditionalData.Field3 = myReader.GetString(myReader.GetOrdinal("Field3"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field4")))
                        myCase.AdditionalData.Field4 = myReader.GetString(myReader.GetOrdinal("Field4"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field5")))
                        myCase.AdditionalData.Field5 = myReader.GetString(myReader.GetOrdinal("Field5"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field6")))
                        myCase.AdditionalData.Field6 = myReader.GetString(myReader.GetOrdinal("Field6"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field7")))
                        myCase.AdditionalData.Field7 = myReader.GetString(myReader.GetOrdinal("Field7"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field8")))
                        myCase.AdditionalData.Field8 = myReader.GetString(myReader.GetOrdinal("Field8"));

                    myCase.AdditionalData.Field9 = GetDRString(myReader, "Field9");
                    myCase.AdditionalData.Field10 = GetDRString(myReader, "Field10");
                    myCase.AdditionalData.Field11 = GetDRString(myReader, "Field11");

                    // The column is read as IDKLCaseActionanalisys, spelled differently from the
                    // property, so whether GetOrdinal finds it depends on how the reader matches
                    // names.
                    myCase.IDKLCaseActionAnalisys = GetDRInt32(myReader, "IDKLCaseActionanalisys");

                    // The reader columns are the plural HasCaseAgreements and
                    // HasCaseAgreementsPayment while the properties are singular; a change to one
                    // side must keep this mapping.
                    myCase.HasCaseAgreement = GetDRBoolean(myReader, "HasCaseAgreements");
                    myCase.HasCaseAgreementPayment = GetDRBoolean(myReader, "HasCaseAgreementsPayment");

                    //IDKLCaseIncident
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCategoryIncident")))
                        myCase.KLCaseIncident.IDKLCategoryIncident = myReader.GetInt32(myReader.GetOrdinal("IDKLCategoryIncident"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ContainerInternalRef")))
                        myCase.KLCaseIncident.ContainerInternalRef = myReader.GetString(myReader.GetOrdinal("ContainerInternalRef"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("DateDamage")))
                        myCase.KLCaseIncident.DateDamage = myReader.GetDateTime(myReader.GetOrdinal("DateDamage"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AmountClaimed")))
                        myCase.KLCaseIncident.AmountClaimed = myReader.GetDecimal(myReader.GetOrdinal("AmountClaimed"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ParticipationInsurance")))
                        myCase.KLCaseIncident.ParticipationInsurance = myReader.GetBoolean(myReader.GetOrdinal("ParticipationInsurance"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("PolicyType")))
                        myCase.KLCaseIncident.PolicyType = myReader.GetInt32(myReader.GetOrdinal("PolicyType"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("PolicyNumber")))
                        myCase.KLCaseIncident.PolicyNumber = myReader.GetInt32(myReader.GetOrdinal("PolicyNumber"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Franchise")))
                        myCase.KLCaseIncident.Franchise = myReader.GetDecimal(myReader.GetOrdinal("Franchise"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Refund")))
                        myCase.KLCaseIncident.Refund = myReader.GetDecimal(myReader.GetOrdinal("Refund"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ExaminationDate")))
                        myCase.KLCaseIncident.ExaminationDate = myReader.GetDateTime(myReader.GetOrdinal("ExaminationDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Examination")))
                        myCase.KLCaseIncident.Examination = myReader.GetBoolean(myReader.GetOrdinal("Examination"));

                    // AmountBilled, AmountPaid and Notes are read from columns prefixed with
                    // KLCaseIncident, not from the unprefixed Notes column used elsewhere in the
                    // row.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("KLCaseIncidentAmountBilled")))
                        myCase.KLCaseIncident.AmountBilled = myReader.GetDecimal(myReader.GetOrdinal("KLCaseIncidentAmountBilled"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("KLCaseIncidentAmountPaid")))
                        myCase.KLCaseIncident.AmountPaid = myReader.GetDecimal(myReader.GetOrdinal("KLCaseIncidentAmountPaid"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("KLCaseIncidentNotes")))
                        myCase.KLCaseIncident.Notes = myReader.GetString(myReader.GetOrdinal("KLCaseIncidentNotes"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CaseNumberInsurance")))
                        myCase.KLCaseIncident.CaseNumberInsurance = myReader.GetString(myReader.GetOrdinal("CaseNumberInsurance"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("TotalExpenses")))
                        myCase.KLCaseIncident.TotalExpenses = myReader.GetDecimal(myReader.GetOrdinal("TotalExpenses"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("TotalExpensesPaid")))
                        myCase.KLCaseIncident.TotalExpensesPaid = myReader.GetDecimal(myReader.GetOrdinal("TotalExpensesPaid"));

                    //Load Expropriation CaseType
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        myCase.KLCaseExpropriation.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Enterprise")))
                        myCase.KLCaseExpropriation.Enterprise = myReader.GetString(myReader.GetOrdinal("Enterprise"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Parcel")))
                        myCase.KLCaseExpropriation.Parcel = myReader.GetString(myReader.GetOrdinal("Parcel"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ArbitrationValue")))
                        myCase.KLCaseExpropriation.ArbitrationValue = myReader.GetDecimal(myReader.GetOrdinal("ArbitrationValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ExpropriatedValue")))
                        myCase.KLCaseExpropriation.ExpropriatedValue = myReader.GetDecimal(myReader.GetOrdinal("ExpropriatedValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ExpropriatingValue")))
                        myCase.KLCaseExpropriation.ExpropriatingValue = myReader.GetDecimal(myReader.GetOrdinal("ExpropriatingValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ExpertValue")))
                        myCase.KLCaseExpropriation.ExpertValue = myReader.GetDecimal(myReader.GetOrdinal("ExpertValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ProjectValue")))
                        myCase.KLCaseExpropriation.ProjectValue = myReader.GetDecimal(myReader.GetOrdinal("ProjectValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("TransactionValue")))
                        myCase.KLCaseExpropriation.TransactionValue = myReader.GetDecimal(myReader.GetOrdinal("TransactionValue"));

                    // Load TSATYpe
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        myCase.KLCaseTSA.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDTSA")))
                        myCase.KLCaseTSA.IDTSA = myReader.GetInt32(myReader.GetOrdinal("IDTSA"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("TSA")))
                        myCase.KLCaseTSA.TSA = myReader.GetString(myReader.GetOrdinal("TSA"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AmountMinClaim")))
                        myCase.KLCaseTSA.AmountMinClaim = myReader.GetDecimal(myReader.GetOrdinal("AmountMinClaim"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AmountMaxAnnual")))
                        myCase.KLCaseTSA.AmountMaxAnnual = myReader.GetDecimal(myReader.GetOrdinal("AmountMaxAnnual"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Amount")))
                        myCase.KLCaseTSA.Amount = myReader.GetDecimal(myReader.GetOrdinal("Amount"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("TSATotal")))
                        myCase.KLCaseTSA.TSATotal = myReader.GetDecimal(myReader.GetOrdinal("TSATotal"));
                }
            }

            // Load Outsourcing Inc
            myCase.KLCaseOutsourcingMaster = CaseBusinessRules.KLCaseOutsourcingGet(iIDKLCase);
            myCase.KLCaseOutsourcing = CaseBusinessRules.KLCaseOutsourcingGet(iIDKLCase);
            //Sentence                  
            myCase.Sentence = CaseBusinessRules.LoadSentence(iIDKLCase, iIDUser);


            // An existing case (id above zero) gets every player role; a case id of zero or below
            // gets only customers.
            if (iIDKLCase > 0)
            {
                myCase.CasePlayers = LoadPlayers(myCase.IDKLFolder, iIDKLCase, iIDUser);
            }
            else
            {
                // For a case not yet saved, only the folder's default customers are loaded;
                // LoadPlayersCustomers marks each of them Modified because the case id is not
                // positive.
                myCase.CasePlayers.CaseCustomers = LoadPlayersCustomers(myCase.IDKLFolder, myCase.IDKLCase, iIDUser, true);
            }
            //Load Case TYpe   
            switch (myCase.IDKLCaseQuality ?? 0)
            {
                case ((int)EnumCaseQuality.Judicial):
                    myCase.CaseCourt = LoadCaseCourt(iIDKLCase, iIDUser);
                    break;
                case ((int)EnumCaseQuality.NonJudicial):
                    myCase.CaseCourt = new objCaseCourt();
                    break;
                default:
                    myCase.CaseCourt = new objCaseCourt();
                    break;
            }
            return myCase;
        }

        /// <summary>
        /// Saves an existing case in a transaction, then stores outsourcing files and saves or
        /// deletes the trademark data. The last two steps run after the commit through their own
        /// calls.
        /// </summary>
        public static void UpdateCase(objCase Case, Int32 iIDUser)
        {
            ConnectionManager myConnectionManager = ConnectionManager.GetInstance();
            try
            {
                // The transaction is opened on the DBKSI instance, and the same instance and
                // Transaction are passed to the data layer so the update runs inside it.
                myConnectionManager.BeginTransaction(myConnectionManager.DBKSIInstance());
                CaseDataAccess.UpdateCase(myConnectionManager.DBKSIInstance(), myConnectionManager.Transaction, Case, iIDUser);
                // Only the case update is committed here; the file and mark writes below are not
                // covered by this transaction.
                myConnectionManager.CommitTransaction();

                // insert files Outsourcing
                foreach (objKLCaseOutsourcing obj in Case.KLCaseOutsourcing)
                {
                    KLCaseOutsourcingFileInsert(obj.IDKLCaseOutsourcing, Converter.ToInt(Case.IDKLFolder), Case.FolderRef, Case.IDKLCase, Case.InternalReference, obj.File);
                }

                //mark update
                if (Case.KLCaseMark.RegisterMN != string.Empty || Case.KLCaseMark.Mark != string.Empty)
                {
                    // The case id is copied onto the mark before saving so the mark row is tied to
                    // this case.
                    Case.KLCaseMark.IDKLCase = Case.IDKLCase;
                    KLCaseMarkDataAccess.KLCaseMarkSave(Case.KLCaseMark, iIDUser);
                    // The invoice, endorsement and deadline saves are keyed by IDKLCaseMark as it
                    // stands after KLCaseMarkSave, so they must run after it.
                    KLCaseMarkDataAccess.KLCaseMarkInvoiceSave(Case.KLCaseMark.IDKLCaseMark, Case.KLCaseMark.KLCaseMarkInvoice, iIDUser);
                    KLCaseMarkDataAccess.KLCaseMarkEndorsementSave(Case.KLCaseMark.IDKLCaseMark, Case.KLCaseMark.KLCaseMarkEndorsement, iIDUser);
                    KLCaseMarkDataAccess.KLCaseMarkDeadlineSave(Case.KLCaseMark.IDKLCaseMark, Case.KLCaseMark.KLCaseMarkDeadline, iIDUser);
                }
                else
                {
                    // When both mark strings are empty, an existing mark (id above zero) is
                    // deleted; a mark that was never stored (id zero or less) is left alone.
                    if (Case.KLCaseMark.IDKLCaseMark > 0)
                    {
                        // Delete KLCaseMark
                        KLCaseMarkDataAccess.KLCaseMarkDelete(Case.KLCaseMark.IDKLCaseMark);
                    }
                }

            }
            catch (Exception)
            {
                // Rolls back and rethrows with the original stack; throw without an argument keeps
                // the exception's trace.
                myConnectionManager.RollBackTransaction();
                throw;
            }
            finally
            {
                // Runs on success and on failure, so EndTransaction is reached on every path out
                // of the method.
                myConnectionManager.EndTransaction();
            }
        }

        /// <summary>
        /// Wraps a single new player in a fresh objCasePlayers, ready for UpdateCasePlayers. An
        /// entity id of zero or less, or an unhandled role, gives an empty container.
        /// </summary>
        public static objCasePlayers MakeCasePlayersToUpdate(int iNewIDentity, EnumCaseCourtPlayers PlayerRole, int idKLFolder, int idKLCase, string EntityName)
        {
            objCasePlayers CasePlayers = new objCasePlayers();
            AddPlayerToCasePlayersObject(CasePlayers, iNewIDentity, PlayerRole, idKLFolder, idKLCase, EntityName);
            return CasePlayers;
        }

        /// <summary>
        /// Appends one player of the given role to the matching list of newPlayers and marks it
        /// Modified. Nothing is added when iNewIDentity is zero or negative.
        /// </summary>
        public static void AddPlayerToCasePlayersObject(objCasePlayers newPlayers, int iNewIDentity, EnumCaseCourtPlayers PlayerRole,
                                                        int idKLFolder, int idKLCase, string EntityName)
        {
            if (iNewIDentity > 0)
            {
                // Only customers use this list: a positive case id becomes its single element, and
                // a case id of zero or less leaves it empty, so the customer is tied to the folder
                // only.
                List<int> lstIDKLCase = new List<int>(); ;
                if (idKLCase > 0)
                    lstIDKLCase.Add(idKLCase);

                switch (PlayerRole)
                {
                    // Customers are added as non-default, even if the entity is the folder's usual
                    // customer.
                    case EnumCaseCourtPlayers.Customer:
                        {
                            objCaseCustomers oCaseCustomers = new objCaseCustomers();
                            oCaseCustomers.DefaultCustomer = false;
                            oCaseCustomers.IDEntity = iNewIDentity;
                            oCaseCustomers.IDKLFolder = idKLFolder;
                            oCaseCustomers.IDKLCase = lstIDKLCase;
                            oCaseCustomers.EntityName = EntityName;
                            oCaseCustomers.Modified = true;
                            newPlayers.CaseCustomers.Add(oCaseCustomers);
                        }
                        break;
                    // All other roles store idKLCase as a plain int as given, including zero or
                    // negative values.
                    case EnumCaseCourtPlayers.VersusRepid:
                        {
                            objCaseVersusRepresentation obj = new objCaseVersusRepresentation();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseVersusRepresentation.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.VersusCode:
                        {
                            objCaseVersus obj = new objCaseVersus();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseVersus.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Others:
                        {
                            objCaseOthers obj = new objCaseOthers();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseOthers.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Insurer:
                        {
                            objCaseInsurer obj = new objCaseInsurer();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseInsurer.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Parties:
                        {
                            objCaseParties obj = new objCaseParties();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseParties.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.CourtHouse:
                        {
                            objCaseCourtHouse obj = new objCaseCourtHouse();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseCourtHouse.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Witness:
                        {
                            objCaseWitness obj = new objCaseWitness();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseWitness.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Experts:
                        {
                            objCaseExperts obj = new objCaseExperts();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseExperts.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Judge:
                        {
                            objCaseJudge obj = new objCaseJudge();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseJudge.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.Team:
                        {
                            objCaseTeam obj = new objCaseTeam();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseTeam.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.ExecutionAgent:
                        {
                            objCaseExecutionAgent obj = new objCaseExecutionAgent();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseExecutionAgent.Add(obj);
                        }
                        break;
                    case EnumCaseCourtPlayers.InsolvencyAdmin:
                        {
                            objCaseInsolvencyAdmin obj = new objCaseInsolvencyAdmin();
                            obj.IDEntity = iNewIDentity;
                            obj.IDKLFolder = idKLFolder;
                            obj.IDKLCase = idKLCase;
                            obj.Modified = true;
                            obj.EntityName = EntityName;
                            newPlayers.CaseInsolvencyAdmin.Add(obj);
                        }
                        break;
                    // Roles with no case here, such as PlayerTypeRepresentation,
                    // PlayerTypeWitnesses or PlayerTypeOthers, add nothing and raise no error.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the data-layer player update inside its own transaction, with the same begin,
        /// commit, rollback-and-rethrow and end steps as UpdateCase.
        /// </summary>
        public static void UpdateCasePlayers(objCasePlayers CasePlayers, EnumCaseCourtPlayers PlayerRole, Int32 IDUser)
        {
            ConnectionManager myConnectionManager = ConnectionManager.GetInstance();
            try
            {
                myConnectionManager.BeginTransaction(myConnectionManager.DBKSIInstance());
                CaseDataAccess.UpdateCasePlayers(myConnectionManager.DBKSIInstance(), myConnectionManager.Transaction, CasePlayers, PlayerRole, IDUser);
                myConnectionManager.CommitTransaction();
            }
            catch (Exception)
            {
                myConnectionManager.RollBackTransaction();
                throw;
            }
            finally
            {
                myConnectionManager.EndTransaction();
            }
        }

        /// <summary>
        /// Inserts a new case in a transaction and returns the object given back by the data layer;
        /// outsourcing files and the mark are written after the commit.
        /// </summary>
        public static objCase InsertCase(objCase Case, int iIDUser)
        {
            objCase newCase = new objCase();
            // The freshly built object is replaced at once; until the insert call returns, newCase
            // and Case are the same reference.
            newCase = Case;
            ConnectionManager myConnectionManager = ConnectionManager.GetInstance();
            try
            {
                myConnectionManager.BeginTransaction(myConnectionManager.DBKSIInstance());
                // The data layer returns the inserted case, whose IDKLCase is the one the mark
                // save below uses.
                newCase = CaseDataAccess.InsertCase(myConnectionManager.DBKSIInstance(), myConnectionManager.Transaction, Case, iIDUser);
                myConnectionManager.CommitTransaction();

                // insert files Outsourcing
                foreach (objKLCaseOutsourcing obj in Case.KLCaseOutsourcing)
                {
                    KLCaseOutsourcingFileInsert(obj.IDKLCaseOutsourcing, Converter.ToInt(Case.IDKLFolder), Case.FolderRef, Case.IDKLCase, Case.InternalReference, obj.File);
                }

                //mark insert
                if (newCase.KLCaseMark.RegisterMN != string.Empty || newCase.KLCaseMark.Mark != string.Empty)
                {
                    // The new case id is set on the mark first, so the saved mark row points at
                    // the inserted case.
                    newCase.KLCaseMark.IDKLCase = newCase.IDKLCase;
                    KLCaseMarkDataAccess.KLCaseMarkSave(newCase.KLCaseMark, iIDUser);
                    KLCaseMarkDataAccess.KLCaseMarkInvoiceSave(newCase.KLCaseMark.IDKLCaseMark, newCase.KLCaseMark.KLCaseMarkInvoice, iIDUser);
                    KLCaseMarkDataAccess.KLCaseMarkEndorsementSave(newCase.KLCaseMark.IDKLCaseMark, newCase.KLCaseMark.KLCaseMarkEndorsement, iIDUser);
                    KLCaseMarkDataAccess.KLCaseMarkDeadlineSave(newCase.KLCaseMark.IDKLCaseMark, newCase.KLCaseMark.KLCaseMarkDeadline, iIDUser);
                }
            }
            catch (Exception)
            {
                myConnectionManager.RollBackTransaction();
                throw;
            }
            finally
            {
                myConnectionManager.EndTransaction();
            }
            return newCase;
        }

        #endregion

        /*General methods*/
        public static IDataReader CasePlayersTreeListGetAll()
        {
            return CaseDataAccess.CasePlayersTreeListGetAll();
        }

        public static bool UpdateLawArea(LawAreaList LawAreaList, int IDUser)
        {
            return CaseDataAccess.UpdateLawArea(LawAreaList, IDUser);
        }

        /*Case sentence*/
        public static objSentence LoadSentence(int iIDKLCase, int iIDUser)
        {
            objSentence mySentence = new objSentence();
            using (IDataReader myReader = CaseDataAccess.CaseSentenceGetByCaseID(iIDKLCase, iIDUser))
            {
                while (myReader.Read())
                {
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        mySentence.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("AssociatedFile")))
                        mySentence.AssociatedFile = myReader.GetString(myReader.GetOrdinal("AssociatedFile"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Date")))
                        mySentence.Date = myReader.GetDateTime(myReader.GetOrdinal("Date"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCaseQuality")))
                        mySentence.IDKLCaseQuality = myReader.GetInt32(myReader.GetOrdinal("IDKLCaseQuality"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLSentenceResult")))
                        mySentence.IDKLSentenceResult = myReader.GetInt32(myReader.GetOrdinal("IDKLSentenceResult"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Notes")))
                        mySentence.Notes = myReader.GetString(myReader.GetOrdinal("Notes"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("DoomValue")))
                        mySentence.DoomValue = myReader.GetDecimal(myReader.GetOrdinal("DoomValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Currency")))
                        mySentence.Currency = myReader.GetString(myReader.GetOrdinal("Currency"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("InterestValue")))
                        mySentence.InterestValue = myReader.GetDecimal(myReader.GetOrdinal("InterestValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Total")))
                        mySentence.Total = myReader.GetDecimal(myReader.GetOrdinal("Total"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CauseValueGains")))
                        mySentence.CauseValueGains = myReader.GetDecimal(myReader.GetOrdinal("CauseValueGains"));
                }
            }
            return mySentence;
        }

        /*Case court*/
        public static objCaseCourt LoadCaseCourt(int iIDKLCase, int iIDUser)
        {
            objCaseCourt myCaseCourt = new objCaseCourt();
            using (IDataReader myReader = CaseDataAccess.GetCaseCourtById(iIDKLCase, iIDUser))
            {
                while (myReader.Read())
                {
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        myCaseCourt.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CaseNumber")))
                        myCaseCourt.CaseNumber = myReader.GetString(myReader.GetOrdinal("CaseNumber"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("DateEntranceCourt")))
                        myCaseCourt.DateEntranceCourt = myReader.GetDateTime(myReader.GetOrdinal("DateEntranceCourt"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CourtUnit")))
                        myCaseCourt.CourtUnit = myReader.GetString(myReader.GetOrdinal("CourtUnit"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("DistributionDate")))
                        myCaseCourt.DistributionDate = myReader.GetDateTime(myReader.GetOrdinal("DistributionDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CitationDate")))
                        myCaseCourt.CitationDate = myReader.GetDateTime(myReader.GetOrdinal("CitationDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CaseValue")))
                        myCaseCourt.CaseValue = myReader.GetDecimal(myReader.GetOrdinal("CaseValue"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Currency")))
                        myCaseCourt.Currency = myReader.GetString(myReader.GetOrdinal("Currency"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Notes")))
                        myCaseCourt.Notes = myReader.GetString(myReader.GetOrdinal("Notes"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Judgment")))
                        myCaseCourt.Judgment = myReader.GetString(myReader.GetOrdinal("Judgment"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Section")))
                        myCaseCourt.Section = myReader.GetString(myReader.GetOrdinal("Section"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Tipstaff")))
                        myCaseCourt.Tipstaff = myReader.GetString(myReader.GetOrdinal("Tipstaff"));

                    myCaseCourt.RequestedValue = GetDRDecimal(myReader, "RequestedValue");

                    myCaseCourt.InterestValue = GetDRDecimal(myReader, "InterestValue");
                }
                // Returning from inside the using block still disposes the reader before the
                // caller receives the object.
                return myCaseCourt;
            }
        }

        /*Case Players*/
        public static objCasePlayers LoadPlayers(int? IDKLFolder, int iIDKLCase, int iIDUser)
        {
            objCasePlayers myCasePlayers = new objCasePlayers();

            myCasePlayers.CaseCustomers = LoadPlayersCustomers(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseParties = LoadPlayersParties(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseExperts = LoadPlayersCaseExperts(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseWitness = LoadPlayersCaseWitness(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseCourtHouse = LoadPlayersCaseCourtHouse(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseVersusRepresentation = LoadPlayersCaseVersusRepresentation(IDKLFolder, iIDKLCase, iIDUser);

            myCasePlayers.CaseVersus = LoadPlayersCaseVersus(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseJudge = LoadPlayersCaseJudge(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseOthers = LoadPlayersCaseOthers(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseTeam = LoadPlayersCaseTeam(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseVersusRepresentationVersus = CasePlayersVersusRepresentationVersusGet(IDKLFolder, iIDKLCase, iIDUser);

            myCasePlayers.CaseInsurer = LoadPlayersCaseInsurer(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseInsolvencyAdmin = LoadPlayersCaseInsolvencyAdmin(IDKLFolder, iIDKLCase, iIDUser);
            myCasePlayers.CaseExecutionAgent = LoadPlayersCaseExecutionAgent(IDKLFolder, iIDKLCase, iIDUser);

            return myCasePlayers;
        }

        /// <summary>
        /// Loads every customer row, not just the folder defaults.
        /// </summary>
        public static List<objCaseCustomers> LoadPlayersCustomers(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            return LoadPlayersCustomers(IDKLFolder, IDKLCase, IDUser, false);
        }

        /// <summary>
        /// Returns one objCaseCustomers per entity, gathering the case ids of all its rows into
        /// that entity's IDKLCase list. With justDefault true, the data layer is asked only for
        /// default customers. For example, rows (entity 7, case 10) and (entity 7, case 11) give
        /// one customer with IDKLCase [10, 11].
        /// </summary>
        public static List<objCaseCustomers> LoadPlayersCustomers(int? IDKLFolder, int IDKLCase, int IDUser, bool justDefault)
        {
            List<objCaseCustomers> myCaseCustomers = new List<objCaseCustomers>();
            objCaseCustomers mytempCase;
            // The loop reads the underlying table's rows directly, so any sort or filter on the
            // DefaultView has no effect on order or content.
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Customer, IDKLFolder, IDKLCase, IDUser, justDefault).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                // Looks up an earlier customer with the same entity by linear search;
                // Converter.ToInt converts the row value before the compare.
                mytempCase = myCaseCustomers.FirstOrDefault(myCaseCustomer => myCaseCustomer.IDEntity == Converter.ToInt(PlayerRow["IDEntity"]));
                if (mytempCase != null)
                {
                    // For a repeated entity only the case id is merged; the other fields keep the
                    // values from the entity's first row. The is-int test also skips a DBNull case
                    // id.
                    if (PlayerRow["IDKLCase"] != null && PlayerRow["IDKLCase"] is int)
                    {
                        mytempCase.IDKLCase.Add((int)PlayerRow["IDKLCase"]);
                    }
                }
                else
                {
                    // First row for this entity: each column is copied when not DBNull, and the
                    // cast requires the stored type to be exactly int, string or bool.
                    mytempCase = new objCaseCustomers();

                    if (PlayerRow["IDKLCaseCustomers"] != DBNull.Value)
                        mytempCase.ID = (int)PlayerRow["IDKLCaseCustomers"];

                    if (PlayerRow["IDKLFolder"] != DBNull.Value)
                        mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                    if (PlayerRow["IDKLCase"] != DBNull.Value)
                        mytempCase.IDKLCase.Add((int)PlayerRow["IDKLCase"]);

                    if (PlayerRow["IDEntity"] != DBNull.Value)
                        mytempCase.IDEntity = (int)PlayerRow["IDEntity"];
                    if (PlayerRow["Notes"] != DBNull.Value)
                        mytempCase.Notes = (string)PlayerRow["Notes"];

                    if (PlayerRow["DefaultCustomer"] != DBNull.Value)
                        mytempCase.DefaultCustomer = (bool)PlayerRow["DefaultCustomer"];

                    if (PlayerRow["Name"] != DBNull.Value)
                        mytempCase.EntityName = (string)PlayerRow["Name"];

                    if (PlayerRow["HasRecords"] != DBNull.Value)
                        mytempCase.HasRecords = (bool)PlayerRow["HasRecords"];

                    // The column FolderNumByCustomer maps to the property FolderNumByClient, and
                    // IDCustomer below to IDEntityCustomer.
                    if (PlayerRow["FolderNumByCustomer"] != DBNull.Value)
                        mytempCase.FolderNumByClient = (int)PlayerRow["FolderNumByCustomer"];

                    if (PlayerRow["IDCustomer"] != DBNull.Value)
                        mytempCase.IDEntityCustomer = (int)PlayerRow["IDCustomer"];

                    myCaseCustomers.Add(mytempCase);
                }
                // For a case not yet saved (id zero or less), every customer touched by the loop,
                // new or merged, is marked Modified so it is written when the case is saved.
                if (IDKLCase <= 0)
                    mytempCase.Modified = true;
            }
            return myCaseCustomers;
        }


        /// <summary>
        /// Unlike customers, each row becomes its own object with a single int IDKLCase, so one
        /// entity in several rows appears several times. ExpertSide is copied as an int.
        /// </summary>
        public static List<objCaseExperts> LoadPlayersCaseExperts(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseExperts> myobjCaseExperts = new List<objCaseExperts>();
            objCaseExperts mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Experts, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseExperts();

                if (PlayerRow["IDKLCaseExperts"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseExperts"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                if (PlayerRow["FunctionDescription"] != DBNull.Value)
                    mytempCase.FunctionDescription = (string)PlayerRow["FunctionDescription"];

                if (PlayerRow["ExpertSide"] != DBNull.Value)
                    mytempCase.ExpertSide = (int)PlayerRow["ExpertSide"];

                myobjCaseExperts.Add(mytempCase);
            }
            return myobjCaseExperts;
        }

        /// <summary>
        /// Witness rows carry a side, an order and a quality; the column OrderRol maps to the
        /// property OrderRoll.
        /// </summary>
        public static List<objCaseWitness> LoadPlayersCaseWitness(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseWitness> myobjCaseWitness = new List<objCaseWitness>();
            objCaseWitness mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Witness, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseWitness();

                if (PlayerRow["IDKLCaseWitness"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseWitness"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                if (PlayerRow["WitnessSide"] != DBNull.Value)
                    mytempCase.WitnessSide = (int)PlayerRow["WitnessSide"];

                if (PlayerRow["OrderRol"] != DBNull.Value)
                    mytempCase.OrderRoll = (int)PlayerRow["OrderRol"];

                if (PlayerRow["Quality"] != DBNull.Value)
                    mytempCase.Quality = (string)PlayerRow["Quality"];

                myobjCaseWitness.Add(mytempCase);
            }
            return myobjCaseWitness;
        }

        /// <summary>
        /// IDCourtHouseNode is the only role-specific field copied for court houses.
        /// </summary>
        public static List<objCaseCourtHouse> LoadPlayersCaseCourtHouse(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseCourtHouse> myobjCaseCourtHouse = new List<objCaseCourtHouse>();
            objCaseCourtHouse mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.CourtHouse, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseCourtHouse();

                if (PlayerRow["IDKLCaseCourtHouse"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseCourtHouse"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                if (PlayerRow["IDCourtHouseNode"] != DBNull.Value)
                    mytempCase.IDCourtHouseNode = (int)PlayerRow["IDCourtHouseNode"];

                myobjCaseCourtHouse.Add(mytempCase);
            }
            return myobjCaseCourtHouse;
        }

        /// <summary>
        /// Each representation row carries IDKLCaseVersus, the id of the versus row it belongs to,
        /// read from the same query.
        /// </summary>
        public static List<objCaseVersusRepresentation> LoadPlayersCaseVersusRepresentation(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseVersusRepresentation> myobjCaseVersusRepresentation = new List<objCaseVersusRepresentation>();
            objCaseVersusRepresentation mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.VersusRepid, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseVersusRepresentation();

                if (PlayerRow["IDKLCaseVersusRepresentation"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseVersusRepresentation"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                if (PlayerRow["IDKLCaseVersus"] != DBNull.Value)
                    mytempCase.IDKLCaseVersus = (int)PlayerRow["IDKLCaseVersus"];

                myobjCaseVersusRepresentation.Add(mytempCase);
            }
            return myobjCaseVersusRepresentation;
        }

        /// <summary>
        /// Versus rows also carry Reference; the row key is IDKLCaseVersus.
        /// </summary>
        public static List<objCaseVersus> LoadPlayersCaseVersus(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseVersus> myobjCaseVersus = new List<objCaseVersus>();
            objCaseVersus mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.VersusCode, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseVersus();

                if (PlayerRow["IDKLCaseVersus"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseVersus"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Reference"] != DBNull.Value)
                    mytempCase.Reference = (string)PlayerRow["Reference"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseVersus.Add(mytempCase);
            }
            return myobjCaseVersus;
        }

        /// <summary>
        /// Judges keep only the common player fields.
        /// </summary>
        public static List<objCaseJudge> LoadPlayersCaseJudge(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseJudge> myobjCaseJudge = new List<objCaseJudge>();
            objCaseJudge mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Judge, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseJudge();

                if (PlayerRow["IDKLCaseJudge"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseJudge"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseJudge.Add(mytempCase);
            }
            return myobjCaseJudge;
        }

        public static List<objCaseOthers> LoadPlayersCaseOthers(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseOthers> myobjCaseOthers = new List<objCaseOthers>();
            objCaseOthers mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Others, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseOthers();

                if (PlayerRow["IDKLCaseOthers"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseOthers"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseOthers.Add(mytempCase);
            }
            return myobjCaseOthers;
        }

        /// <summary>
        /// Unlike the other roles, the insurer key is read from a column named ID.
        /// </summary>
        public static List<objCaseInsurer> LoadPlayersCaseInsurer(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseInsurer> myobjCaseInsurer = new List<objCaseInsurer>();
            objCaseInsurer mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Insurer, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseInsurer();

                if (PlayerRow["ID"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["ID"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseInsurer.Add(mytempCase);
            }
            return myobjCaseInsurer;
        }

        public static List<objCaseParties> LoadPlayersParties(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseParties> myobjCaseParties = new List<objCaseParties>();
            objCaseParties mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Parties, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseParties();

                if (PlayerRow["IDKLCaseParties"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseParties"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseParties.Add(mytempCase);
            }
            return myobjCaseParties;
        }

        /// <summary>
        /// Private, so it is reached only through LoadPlayers; it fills the same common fields as
        /// Judge and Others.
        /// </summary>
        private static List<objCaseExecutionAgent> LoadPlayersCaseExecutionAgent(int? idKLFolder, int idKLCase, int idUser)
        {
            List<objCaseExecutionAgent> myobjCaseExecutionAgent = new List<objCaseExecutionAgent>();
            objCaseExecutionAgent mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.ExecutionAgent, idKLFolder, idKLCase, idUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseExecutionAgent();

                if (PlayerRow["IDKLCaseExecutionAgent"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseExecutionAgent"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseExecutionAgent.Add(mytempCase);
            }
            return myobjCaseExecutionAgent;
        }

        private static List<objCaseInsolvencyAdmin> LoadPlayersCaseInsolvencyAdmin(int? idKLFolder, int idKLCase, int idUser)
        {
            List<objCaseInsolvencyAdmin> myobjCaseInsolvencyAdmin = new List<objCaseInsolvencyAdmin>();
            objCaseInsolvencyAdmin mytempCase;
            DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.InsolvencyAdmin, idKLFolder, idKLCase, idUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseInsolvencyAdmin();

                if (PlayerRow["IDKLCaseInsolvencyAdmin"] != DBNull.Value)
                    mytempCase.ID = (int)PlayerRow["IDKLCaseInsolvencyAdmin"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntity"] != DBNull.Value)
                    mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                if (PlayerRow["Notes"] != DBNull.Value)
                    mytempCase.Notes = (string)PlayerRow["Notes"];

                if (PlayerRow["Name"] != DBNull.Value)
                    mytempCase.EntityName = (string)PlayerRow["Name"];

                myobjCaseInsolvencyAdmin.Add(mytempCase);
            }
            return myobjCaseInsolvencyAdmin;
        }

        /// <summary>
        /// An existing case reads its stored team. With no case id, the folder's team is offered,
        /// or, with no folder either, every available team member; those entries get ID -1 and
        /// Modified true so they are saved as new rows.
        /// </summary>
        public static List<objCaseTeam> LoadPlayersCaseTeam(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseTeam> myobjCaseTeam = new List<objCaseTeam>();
            objCaseTeam mytempCase;
            if (IDKLCase > 0)
            {
                DataView myDataView = CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Team, IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
                foreach (DataRow PlayerRow in myDataView.Table.Rows)
                {
                    mytempCase = new objCaseTeam();

                    if (PlayerRow["IDKLCaseTeam"] != DBNull.Value)
                        mytempCase.ID = (int)PlayerRow["IDKLCaseTeam"];

                    if (PlayerRow["IDKLFolder"] != DBNull.Value)
                        mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                    if (PlayerRow["IDKLCase"] != DBNull.Value)
                        mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                    if (PlayerRow["IDEntity"] != DBNull.Value)
                        mytempCase.IDEntity = (int)PlayerRow["IDEntity"];

                    if (PlayerRow["Notes"] != DBNull.Value)
                        mytempCase.Notes = (string)PlayerRow["Notes"];

                    if (PlayerRow["Name"] != DBNull.Value)
                        mytempCase.EntityName = (string)PlayerRow["Name"];

                    myobjCaseTeam.Add(mytempCase);
                }
            }
            else
            {
                // The folder team reader comes from FolderBusinessRules when a folder id is
                // present; both readers must expose IDEntity and EntityName columns.
                using (IDataReader myReader = (IDKLFolder.HasValue) ? FolderBusinessRules.GetFolderTeamById(IDKLFolder.Value, IDUser) : CaseDataAccess.GetAllAvailableTeam())
                {
                    while (myReader.Read())
                    {
                        mytempCase = new objCaseTeam();

                        // ID -1 marks an entry not yet stored, and the folder id is set only when
                        // one was given.
                        mytempCase.ID = -1;
                        if (IDKLFolder.HasValue)
                            mytempCase.IDKLFolder = IDKLFolder.Value;
                        mytempCase.Modified = true;

                        if (!myReader.IsDBNull(myReader.GetOrdinal("IDEntity")))
                            mytempCase.IDEntity = myReader.GetInt32(myReader.GetOrdinal("IDEntity"));

                        if (!myReader.IsDBNull(myReader.GetOrdinal("EntityName")))
                            mytempCase.EntityName = myReader.GetString(myReader.GetOrdinal("EntityName"));

                        myobjCaseTeam.Add(mytempCase);
                    }
                }
            }
            return myobjCaseTeam;
        }

        /// <summary>
        /// Loads the links between each versus party and its representation, with both entity ids
        /// and both names taken from one query.
        /// </summary>
        public static List<objCaseVersusRepresentationVersus> CasePlayersVersusRepresentationVersusGet(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            List<objCaseVersusRepresentationVersus> myobjCaseVersusRepresentationVersus = new List<objCaseVersusRepresentationVersus>();
            objCaseVersusRepresentationVersus mytempCase;
            DataView myDataView = CaseDataAccess.CasePlayersVersusRepresentationVersusGet(IDKLFolder, IDKLCase, IDUser).Tables[0].DefaultView;
            foreach (DataRow PlayerRow in myDataView.Table.Rows)
            {
                mytempCase = new objCaseVersusRepresentationVersus();

                if (PlayerRow["IDKLCaseVersusRepresentationVersus"] != DBNull.Value)
                    mytempCase.IDKLCaseVersusRepresentationVersus = (int)PlayerRow["IDKLCaseVersusRepresentationVersus"];

                if (PlayerRow["IDKLCaseVersusRepresentation"] != DBNull.Value)
                    mytempCase.IDKLCaseVersusRepresentation = (int)PlayerRow["IDKLCaseVersusRepresentation"];

                if (PlayerRow["IDKLCaseVersus"] != DBNull.Value)
                    mytempCase.IDKLCaseVersus = (int)PlayerRow["IDKLCaseVersus"];

                if (PlayerRow["IDKLFolder"] != DBNull.Value)
                    mytempCase.IDKLFolder = (int)PlayerRow["IDKLFolder"];

                if (PlayerRow["IDKLCase"] != DBNull.Value)
                    mytempCase.IDKLCase = (int)PlayerRow["IDKLCase"];

                if (PlayerRow["IDEntityCaseVersus"] != DBNull.Value)
                    mytempCase.IDEntityVersus = (int)PlayerRow["IDEntityCaseVersus"];

                if (PlayerRow["IDEntityCaseVersusRepresentation"] != DBNull.Value)
                    mytempCase.IDEntityVersusRepresentation = (int)PlayerRow["IDEntityCaseVersusRepresentation"];

                if (PlayerRow["NameVersus"] != DBNull.Value)
                    mytempCase.NameVersus = (string)PlayerRow["NameVersus"];

                if (PlayerRow["NameVersusRepresentation"] != DBNull.Value)
                    mytempCase.NameVersusRepresentation = (string)PlayerRow["NameVersusRepresentation"];

                myobjCaseVersusRepresentationVersus.Add(mytempCase);
            }
            return myobjCaseVersusRepresentationVersus;
        }

        /// <summary>
        /// Returns the first table's default view of all players for the folder and case.
        /// </summary>
        public static DataView CasePlayersGetAll(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            return (CaseDataAccess.CasePlayersGetAll(IDKLFolder, IDKLCase, IDUser)).Tables[0].DefaultView;
        }

        /// <summary>
        /// IDKLFolder.Value throws InvalidOperationException when the folder id is null, so callers
        /// must pass a folder.
        /// </summary>
        public static DataView CasePlayersGetCustomers(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            return (CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Customer, IDKLFolder.Value, IDKLCase, IDUser)).Tables[0].DefaultView;
        }

        /// <summary>
        /// Maps the court role to an entity-role id with GetRoleEnum and lists every entity in that
        /// role. For example Witness maps to 20, so the list holds all entities with role 20.
        /// </summary>
        public static List<objEntityPlayer> LoadAllPlayersByRole(EnumCaseCourtPlayers PlayerRole)
        {
            List<objEntityPlayer> myPlayers = new List<objEntityPlayer>();
            objEntityPlayer myPlayer;
            int iIDEtRole = 0;
            iIDEtRole = GetRoleEnum(PlayerRole);

            using (IDataReader myReader = CaseDataAccess.CasePlayersGetAllEntitysByRole(iIDEtRole))
            {
                while (myReader.Read())
                {
                    myPlayer = new objEntityPlayer();

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDEntity")))
                        myPlayer.IDEntity = myReader.GetInt32(myReader.GetOrdinal("IDEntity"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Name")))
                        myPlayer.Entityname = myReader.GetString(myReader.GetOrdinal("Name"));

                    myPlayers.Add(myPlayer);
                }
            }
            return myPlayers;
        }

        #region KLCaseVersusRepresentationVersus
        /// <summary>
        /// Passes the versus id and null for the representation id; the next method does the
        /// reverse, so one data-layer query serves both checks.
        /// </summary>
        public static bool VersusExistsVersusRepresentationVersus(int IDKLCaseVersus, int idKLFolder, int idKLCase)
        {
            return CaseDataAccess.ExistsVersusRepresentationVersus(IDKLCaseVersus, null, idKLFolder, idKLCase);
        }

        public static bool RepresentationVersusExistsVersusRepresentationVersus(int IDKLCaseRepresentationVersus, int idKLFolder, int idKLCase)
        {
            return CaseDataAccess.ExistsVersusRepresentationVersus(null, IDKLCaseRepresentationVersus, idKLFolder, idKLCase);
        }
        #endregion
        /* SENTENCE */
        public static DataSet SentenceResultGetAll()
        {
            // Translates the SentenceResult column of table KLCaseSentenceResult.
            return DBUtils.DSTranslate(CaseDataAccess.SentenceResultGetAll(), "KLCaseSentenceResult", "SentenceResult");
        }

        /// <summary>
        /// Applies two translations in turn to the same DataSet, first Side and then OppositeSide,
        /// each on its returned value.
        /// </summary>
        public static DataSet ClientPositionGetAll(int? IDKLCaseQuality)
        {
            DataSet ds = CaseDataAccess.ClientPositionGetAll(IDKLCaseQuality);
            ds = DBUtils.DSTranslate(ds, "KLClientPosition", "Side", "Side");
            ds = DBUtils.DSTranslate(ds, "KLClientPosition", "OppositeSide", "OppositeSide");
            return ds;
        }

        /// <summary>
        /// Converts a court-player role to the entity-role id used by the entity queries. Several
        /// roles share an id, for example Customer and Parties both give 14. Roles with no case,
        /// such as Team, give 0.
        /// </summary>
        public static int GetRoleEnum(EnumCaseCourtPlayers PlayerRole)
        {
            int iIDEtRole = 0;
            switch (PlayerRole)
            {
                case EnumCaseCourtPlayers.Customer:
                case EnumCaseCourtPlayers.Parties:
                    iIDEtRole = 14; //PRoleCustomer ou PRoleParties
                    break;
                case EnumCaseCourtPlayers.VersusRepid:
                    iIDEtRole = 23; //PRolePlayerTypeRepresentation
                    break;
                case EnumCaseCourtPlayers.CourtHouse:
                    iIDEtRole = 5; //PRoleBuilding
                    break;
                case EnumCaseCourtPlayers.Judge:
                    iIDEtRole = 21; //PRolePlayerTypeJudge
                    break;
                case EnumCaseCourtPlayers.PlayerTypeRepresentation:
                case EnumCaseCourtPlayers.PlayerTypeWitnesses:
                    iIDEtRole = 23;
                    break;
                case EnumCaseCourtPlayers.PlayerTypeOthers:
                    iIDEtRole = 20;
                    break;
                case EnumCaseCourtPlayers.Others:
                case EnumCaseCourtPlayers.VersusCode:
                case EnumCaseCourtPlayers.Witness:
                case EnumCaseCourtPlayers.Experts:
                    iIDEtRole = 20; //PRolePlayerTypeOthers
                    break;
                case EnumCaseCourtPlayers.Insurer:
                    iIDEtRole = 27; //PRolePlayerTypeInsurance
                    break;
                case EnumCaseCourtPlayers.InsolvencyAdmin:
                    iIDEtRole = 28; //PRolePlayerInsolvencyAdmin
                    break;
                case EnumCaseCourtPlayers.ExecutionAgent:
                    iIDEtRole = 29; //PRoleExecutionAgent
                    break;
            }
            return iIDEtRole;
        }
        /// <summary>
        /// Returns an open reader over the folder's cases; the caller disposes it, as the methods
        /// below that use it do.
        /// </summary>
        public static IDataReader GetAllCasesByFolder(int IDKLFolder)
        {
            return CaseDataAccess.GetAllCasesByFolder(IDKLFolder);
        }

        /// <summary>
        /// The StatusType column is translated through DSTranslateFK against WObjectStatusType; the
        /// set is passed by ref so the helper can change it.
        /// </summary>
        public static DataSet GetAllCasesByFolderDS(int IDKLFolder, int iIDUser)
        {
            DataSet ds = CaseDataAccess.GetAllCasesByFolderDS(IDKLFolder, iIDUser);
            DBUtils.DSTranslateFK(ref ds, "WObjectStatusType", "StatusType", "StatusType", "StatusType");
            return ds;
        }

        /// <summary>
        /// NotInClause is handed to the data layer as a ready-made string.
        /// </summary>
        public static DataSet GetAllCasesByFolderNotInClause(int IDKLFolder, string NotInClause)
        {
            return CaseDataAccess.GetAllCasesByFolderNotInClause(IDKLFolder, NotInClause);
        }

        public static DataSet GetAllCaseChildrenByIDKLCase(int IDKLCase)
        {
            return CaseDataAccess.GetAllCaseChildrenByIDKLCase(IDKLCase);
        }

        public static DataSet GetAllCaseRelationsByIDKLCase(int IDKLCase)
        {
            return CaseDataAccess.GetAllCaseRelationsByIDKLCase(IDKLCase);
        }

        /// <summary>
        /// Uses the ToList variant of the data-layer query, not GetAllCasePlayersByFolderAndByRole
        /// used by the loaders above.
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers CasePlayerType, int IDKLFolder, int IDKLCase, int IDUser)
        {
            return CaseDataAccess.GetAllCasePlayersByFolderAndByRoleToList(CasePlayerType, IDKLFolder, IDKLCase, IDUser);
        }

        public static bool IsInternalReferenceUnique(int IDKLCase, string InternalReference)
        {
            return CaseDataAccess.IsInternalReferenceUnique(IDKLCase, InternalReference);
        }

        /// <summary>
        /// Translates StatusType the same way as GetAllCasesByFolderDS.
        /// </summary>
        public static DataSet GetAllCaseByEntityId(int iIDEntity)
        {
            DataSet ds = CaseDataAccess.GetAllCaseByEntityId(iIDEntity);
            DBUtils.DSTranslateFK(ref ds, "WObjectStatusType", "StatusType", "StatusType", "StatusType");
            return ds;
        }

        public static void DeleteCaseByID(int iIDKLCase, int idUser)
        {
            CaseDataAccess.DeleteCaseByID(iIDKLCase, idUser);
        }

        public static string GetCaseReferenceByID(int iIDKLCase)
        {
            return CaseDataAccess.GetCaseReferenceByID(iIDKLCase);
        }

        /// <summary>
        /// Returns an open reader the caller must dispose.
        /// </summary>
        public static IDataReader CanDeleteCase(int iIDKLCase)
        {
            return CaseDataAccess.CanDeleteCase(iIDKLCase);
        }

        /// <summary>
        /// Returns the folder's case id only when the folder holds exactly one case, and -1 for
        /// none or for two or more. For example, one row with IDKLCase 42 gives 42, and two rows
        /// give -1. A single row with a null IDKLCase also gives -1, the initial value.
        /// </summary>
        public static int getIDCaseIfUniqueOnFolder(int IDKLFolder)
        {
            int id = -1;
            using (IDataReader myReader = GetAllCasesByFolder(IDKLFolder))
            {
                if (!myReader.Read())
                    return -1;
                if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                    id = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));
                // A second successful Read means more than one case, so -1 is returned; the using
                // block still disposes the reader.
                if (myReader.Read())
                    return -1;
            }
            return id;
        }

        /// <summary>
        /// Collects every case id of the folder in reader order; an empty folder gives an empty
        /// list.
        /// </summary>
        public static List<int> GetIDKLCasesOnFolder(int IDKLFolder)
        {
            List<int> IDKLCases = new List<int>();
            using (IDataReader myReader = GetAllCasesByFolder(IDKLFolder))
            {
                while (myReader.Read())
                {
                    IDKLCases.Add(GetDRInt32(myReader, "IDKLCase"));
                }
            }
            return IDKLCases;
        }

        /// <summary>
        /// Returns the single matching case id, or -1 when the folder has zero or several cases of
        /// that quality.
        /// </summary>
        public static int GetIDKLCasesByFolderAndQualityIfUnique(int IDKLFolder, int IDKLCaseQuality)
        {
            DataSet myDataSet = CaseDataAccess.GetAllCasesByFolderAndQuality(IDKLFolder, IDKLCaseQuality);
            if (myDataSet.Tables[0].Rows.Count == 1)
            {
                // The value goes through ToString and int.Parse, so a DBNull IDKLCase would make
                // Parse throw FormatException.
                return int.Parse(myDataSet.Tables[0].Rows[0]["IDKLCase"].ToString());
            }

            return -1;
        }

        public static DataSet GetAllCasesByFolderAndQuality(int IDKLFolder, int IDKLCaseQuality)
        {
            return CaseDataAccess.GetAllCasesByFolderAndQuality(IDKLFolder, IDKLCaseQuality);
        }

        public static IDataReader GetCaseById1(int iIDKLCase)
        {
            return CaseDataAccess.GetCaseById1(iIDKLCase);
        }

        public static IDataReader GetCaseVersusById(int IDKLFolder, int iIDKLCase)
        {
            return CaseDataAccess.GetCaseVersusById(IDKLFolder, iIDKLCase);
        }

        public static IDataReader GetCaseVersusRepresentationById(int IDKLFolder, int iIDKLCase)
        {
            return CaseDataAccess.GetCaseVersusRepresentationById(IDKLFolder, iIDKLCase);
        }

        /// <summary>
        /// Hands the unbind straight to the data layer, with no transaction of its own.
        /// </summary>
        public static void UnbindEntityByID(EnumCaseCourtPlayers PlayerRole, int IDEntity, int IDKLFolder, int ID, int IDUser)
        {
            CaseDataAccess.UnbindEntityByID(PlayerRole, IDEntity, IDKLFolder, ID, IDUser);
        }

        /*Object property names*/
        public static List<string> LoadAdditionalFields()
        {
            List<string> myAdditionalFields = new List<string>();

            using (IDataReader myReader = CaseDataAccess.LoadAdditionalFields())
            {
                myReader.Read();

                for (int i = 0; i < myReader.FieldCount; i++)
                {
                    if (!myReader.IsDBNull(i) && myReader.GetName(i).StartsWith("Label"))
                    {
                        myAdditionalFields.Add(myReader.GetString(i));
                    }
                }
            }

            return myAdditionalFields;
        }

        #region "CaseLimit"
        public static int CountCase()
        {
            return CaseDataAccess.CountCase();
        }

        /// <summary>
        /// True once the case count reaches 100: a count of 99 gives false, 100 gives true.
        /// </summary>
        public static bool FreeLimitExceeded()
        {
            return CountCase() >= 100;
        }
        #endregion

        public static string GetJudicialDetailsToDeadline(int idKLCase)
        {
            return CaseDataAccess.GetJudicialDetailsToDeadline(idKLCase);
        }

        public static int GetIDKLFolderByIDKLCase(int idKLCase)
        {
            return CaseDataAccess.GetIDKLFolderByIDKLCase(idKLCase);
        }

        #region HCC

        /// <summary>
        /// Inserts a case and its payments in one transaction; unlike InsertCase, the payment save
        /// receives the open Transaction and runs before the commit, so a failing payment rolls
        /// back the insert too.
        /// </summary>
        public static objCase InsertCaseHCC(KLCase mycase, int iIDUser)
        {
            KLCase myCase = new KLCase();

            myCase = mycase;
            ConnectionManager myConnectionManager = ConnectionManager.GetInstance();
            try
            {
                myConnectionManager.BeginTransaction(myConnectionManager.DBKSIInstance());
                // The data layer's return value is cast back to KLCase; a different type would
                // throw InvalidCastException and trigger the rollback.
                myCase = (KLCase)CaseDataAccess.InsertCaseHCC(myConnectionManager.DBKSIInstance(), myConnectionManager.Transaction, myCase, iIDUser);

                // The new case id is copied onto the payments before saving so they refer to the
                // inserted case.
                myCase.Payments.IDKLCase = myCase.IDKLCase;
                Payment.PaymentBusinessRules.SavePayment(myCase.Payments, iIDUser, myConnectionManager.Transaction);

                myConnectionManager.CommitTransaction();
            }
            catch (Exception)
            {
                myConnectionManager.RollBackTransaction();
                throw;
            }
            finally
            {
                myConnectionManager.EndTransaction();
            }
            return myCase;
        }

        public static DataSet GetCasesWhithoutFolder()
        {
            return CaseDataAccess.GetCasesWhithoutFolder();
        }

        public static DataSet GetListKLCaseSubStatus()
        {
            return CaseDataAccess.GetListKLCaseSubStatus();
        }

        public static DataSet GetRepaymentsBYCase(int IDKLCase)
        {
            return CaseDataAccess.GetRepaymentsBYCase(IDKLCase);
        }

        public static DataSet GetExpensesBYCase(int IDKLCase)
        {
            return CaseDataAccess.GetExpensesBYCase(IDKLCase);
        }

        public static DataSet GetAllCases()
        {
            return CaseDataAccess.GetAllCases();
        }

        /// <summary>
        /// Builds a KLCase with a smaller set of columns than LoadCase, then always loads the
        /// sentence, the court details, three responsible lists and the payments.
        /// </summary>
        public static KLCase LoadCaseHCC(int iIDKLCase, int? iIDKLFolder, int iIDUser)
        {
            KLCase myCase = new KLCase();
            myCase.IDKLCase = iIDKLCase;
            myCase.IDKLFolder = iIDKLFolder;
            using (IDataReader myReader = GetCaseById(iIDKLCase, iIDUser))
            {
                while (myReader.Read())
                {
                    // Load Case object
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        myCase.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLFolder")))
                        myCase.IDKLFolder = myReader.GetInt32(myReader.GetOrdinal("IDKLFolder"));

                    // A null status is set to null explicitly instead of keeping whatever the
                    // object held before.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDWCaseStatus")))
                        myCase.IDWCaseStatus = myReader.GetInt32(myReader.GetOrdinal("IDWCaseStatus"));
                    else
                        myCase.IDWCaseStatus = null;

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCaseQuality")))
                        myCase.IDKLCaseQuality = myReader.GetInt32(myReader.GetOrdinal("IDKLCaseQuality"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("InternalReference")))
                        myCase.InternalReference = myReader.GetString(myReader.GetOrdinal("InternalReference"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ClientReference")))
                        myCase.ClientReference = myReader.GetString(myReader.GetOrdinal("ClientReference"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Description")))
                        myCase.Description = myReader.GetString(myReader.GetOrdinal("Description"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("OpenDate")))
                        myCase.OpenDate = myReader.GetDateTime(myReader.GetOrdinal("OpenDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Outsourcing")))
                        myCase.Team.Outsourcing = myReader.GetBoolean(myReader.GetOrdinal("Outsourcing"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("OutsourcingEntity")))
                        myCase.Team.OutsourcingEntity = myReader.GetInt32(myReader.GetOrdinal("OutsourcingEntity"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLLocalization")))
                        myCase.IDKLLocalization = myReader.GetInt32(myReader.GetOrdinal("IDKLLocalization"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ConclusionNotes")))
                        myCase.ConclusionNotes = myReader.GetString(myReader.GetOrdinal("ConclusionNotes"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CreatedByUser")))
                        myCase.CreatedByUser = myReader.GetInt32(myReader.GetOrdinal("CreatedByUser"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ModifiedByUser")))
                        myCase.ModifiedByUser = myReader.GetInt32(myReader.GetOrdinal("ModifiedByUser"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("CreateDate")))
                        myCase.CreateDate = myReader.GetDateTime(myReader.GetOrdinal("CreateDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("ModifyDate")))
                        myCase.ModifyDate = myReader.GetDateTime(myReader.GetOrdinal("ModifyDate"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDManager")))
                        myCase.Team.IDManager = myReader.GetInt32(myReader.GetOrdinal("IDManager"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Outsourcing")))
                        myCase.Team.Outsourcing = myReader.GetBoolean(myReader.GetOrdinal("Outsourcing"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("OutsourcingEntity")))
                        myCase.Team.OutsourcingEntity = myReader.GetInt32(myReader.GetOrdinal("OutsourcingEntity"));

                    //Additional Data
                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field7")))
                        myCase.AdditionalData.Field7 = myReader.GetString(myReader.GetOrdinal("Field7"));

                    if (!myReader.IsDBNull(myReader.GetOrdinal("Field8")))
                        myCase.AdditionalData.Field8 = myReader.GetString(myReader.GetOrdinal("Field8"));
                }
            }

            //Sentence                  
            myCase.Sentence = CaseBusinessRules.LoadSentence(iIDKLCase, iIDUser);


            // Only court-house players are loaded here, and only for an existing case.
            if (iIDKLCase > 0)
            {
                myCase.CasePlayers = LoadPlayersHCC(myCase.IDKLFolder, iIDKLCase, iIDUser);
            }
            // Unlike LoadCase, the court row is read whatever the case quality is.
            myCase.CaseCourt = LoadCaseCourt(iIDKLCase, iIDUser);

            // Quality 2 and role 15 are passed as given; each row adds an IDEntity and Name pair,
            // with IDEntity parsed through int.Parse.
            DataSet dsResponsiblePre = CaseBusinessRules.GetResponsibleByIDKLCase(2, myCase.IDKLCase, 15);
            foreach (DataRow dr in dsResponsiblePre.Tables[0].Rows)
            {
                myCase.KLCaseResponsiblePreLitigation.Add(int.Parse(dr["IDEntity"].ToString()), dr["Name"].ToString());
            }

            // GetHashCode on an int-backed enum returns its numeric value, so this passes the
            // Judicial quality value.
            DataSet dsResponsiblePro = CaseBusinessRules.GetResponsibleByIDKLCase(EnumCaseQuality.Judicial.GetHashCode(), myCase.IDKLCase, 15);
            foreach (DataRow dr in dsResponsiblePro.Tables[0].Rows)
            {
                myCase.KLCaseResponsibleLitigation.Add(int.Parse(dr["IDEntity"].ToString()), dr["Name"].ToString());
            }

            // Same query with role 25; the rows fill KLArguido.
            DataSet dsArguido = CaseBusinessRules.GetResponsibleByIDKLCase(EnumCaseQuality.Judicial.GetHashCode(), myCase.IDKLCase, 25);
            foreach (DataRow dr in dsArguido.Tables[0].Rows)
            {
                myCase.KLArguido.Add(int.Parse(dr["IDEntity"].ToString()), dr["Name"].ToString());
            }

            // Payments are read by case, with null for the executive title.
            myCase.Payments = Payment.PaymentBusinessRules.GetPaymentByIDKLExecutiveTitle(null, myCase.IDKLCase);

            return myCase;
        }

        /// <summary>
        /// Loads only the court-house list; every other role list keeps the default of a new
        /// objCasePlayers.
        /// </summary>
        public static objCasePlayers LoadPlayersHCC(int? IDKLFolder, int iIDKLCase, int iIDUser)
        {
            objCasePlayers myCasePlayers = new objCasePlayers();
            myCasePlayers.CaseCourtHouse = LoadPlayersCaseCourtHouse(IDKLFolder, iIDKLCase, iIDUser);
            return myCasePlayers;
        }

        public static DataSet GetResponsibleByIDKLCase(int IDKLQuality, int IDKLCase, int IDEntityRole)
        {
            return CaseDataAccess.GetResponsibleByIDKLCase(IDKLQuality, IDKLCase, IDEntityRole);
        }

        public static DataSet GetAllDocumentsByIDKLCase(int IDKLCase)
        {
            return CaseDataAccess.GetAllDocumentsByIDKLCase(IDKLCase);
        }

        /// <summary>
        /// Updates the case and saves its payments within one transaction, so a payment failure
        /// also rolls back the case update.
        /// </summary>
        public static void UpdateCaseHCC(KLCase myCase, Int32 iIDUser)
        {
            ConnectionManager myConnectionManager = ConnectionManager.GetInstance();
            try
            {
                myConnectionManager.BeginTransaction(myConnectionManager.DBKSIInstance());
                CaseDataAccess.UpdateCaseHCC(myConnectionManager.DBKSIInstance(), myConnectionManager.Transaction, myCase, iIDUser);
                myCase.IDKLCase = myCase.IDKLCase;
                Payment.PaymentBusinessRules.SavePayment(myCase.Payments, iIDUser, myConnectionManager.Transaction);
                myConnectionManager.CommitTransaction();
            }
            catch (Exception)
            {
                myConnectionManager.RollBackTransaction();
                throw;
            }
            finally
            {
                myConnectionManager.EndTransaction();
            }
        }
        #endregion

        /// <summary>
        /// The ids are passed as a single string in whatever format the data layer expects.
        /// </summary>
        public static DataSet GetCaseByIds(string sIDKLCase)
        {
            return CaseDataAccess.GetCaseByIds(sIDKLCase);
        }

        public static void UpdateCaseIDKLFolder(int IDKLCase, int? IDKLFolder, Int32 IDUser)
        {
            CaseDataAccess.UpdateCaseIDKLFolder(IDKLCase, IDKLFolder, IDUser);
        }

        public static IDataReader GetEntitiesFromCaseByIds(string sIDKLCase)
        {
            return CaseDataAccess.GetEntitiesFromCaseByIds(sIDKLCase);
        }

        public static DataSet GetAllCaseByIDKLFolder(int IDKLFolder)
        {
            return CaseDataAccess.GetAllCaseByIDKLFolder(IDKLFolder);
        }

        public static DataSet GetAllCaseByIDKLFolderInClause(string inClauseDossierID)
        {
            return CaseDataAccess.GetAllCaseByIDKLFolderInClause(inClauseDossierID);
        }

        public static DataSet GetAllCaseByIDKLFolder(int IDKLFolder, int idKLcase)
        {
            return CaseDataAccess.GetAllCaseByIDKLFolder(IDKLFolder, idKLcase);
        }

        public static void DeleteKLCaseEntity(int IDKLCase, int IDEntity)
        {
            CaseDataAccess.DeleteKLCaseEntity(IDKLCase, IDEntity);
        }

        public static DataSet GetAllKLCase()
        {
            return CaseDataAccess.GetAllKLCase();
        }

        public static IDataReader CanDeleteKLCase(int iIDKLCase)
        {
            return CaseDataAccess.CanDeleteKLCase(iIDKLCase);
        }

        public static void DeleteKLCaseByID(int iIDKLCase)
        {
            CaseDataAccess.DeleteKLCaseByID(iIDKLCase);
        }

        public static DataSet GetAllDocumentsByDocIDs(string klExecutiveTitlesIDs)
        {
            return CaseDataAccess.GetAllDocumentsByDocIDs(klExecutiveTitlesIDs);
        }

        /// <summary>
        /// Builds a table with SNS and BI keys from the reader; it expects at most one row, because
        /// Hashtable.Add throws ArgumentException when a second row repeats an existing key.
        /// </summary>
        public static Hashtable GetSnsNumberByIDKLExecutiveTitle(int idKLExecutiveTitle)
        {
            Hashtable myHash = new Hashtable();
            using (IDataReader myReader = CaseDataAccess.GetSnsNumberByIDKLExecutiveTitle(idKLExecutiveTitle))
            {
                while (myReader.Read())
                {
                    myHash.Add("SNS", GetDRString(myReader, "SNS"));
                    myHash.Add("BI", GetDRString(myReader, "BI"));
                }
            }
            return myHash;
        }

        public static string GetKLLawAreaByID(int idKLLawArea)
        {
            return CaseDataAccess.GetKLLawAreaByID(idKLLawArea);
        }

        /// <summary>
        /// Case history with StatusType translated through DSTranslateFK; GetCaseHistoryByID below
        /// returns its set untranslated.
        /// </summary>
        public static DataSet GetCasehistory(int idKLCase)
        {
            DataSet ds = CaseDataAccess.GetCasehistory(idKLCase);
            DBUtils.DSTranslateFK(ref ds, "WObjectStatusType", "StatusType", "StatusType", "StatusType");
            return ds;
        }

        public static DataSet GetCaseHistoryByID(int idKLCase)
        {
            return CaseDataAccess.GetCaseHistoryByID(idKLCase);
        }

        public static DataSet GetAllVersus()
        {
            return CaseDataAccess.GetAllVersus();
        }

        /// <summary>
        /// Each reader row gives one Suggestion string, in reader order.
        /// </summary>
        public static List<string> LoadCaseIntRefSuggestions()
        {
            List<string> myList = new List<string>();
            using (IDataReader myReader = CaseDataAccess.LoadCaseIntRefSuggestions())
            {
                while (myReader.Read())
                {
                    myList.Add(GetDRString(myReader, "Suggestion"));
                }
            }
            return myList;
        }

        /// <summary>
        /// Pairs each of the folder's case ids with its internal reference, in reader order.
        /// </summary>
        public static List<KeyValuePair<int, string>> GetAllCaseListByFolder(int iKLFolderID)
        {
            List<KeyValuePair<int, string>> myList = new List<KeyValuePair<int, string>>();
            using (IDataReader myReader = GetAllCasesByFolder(iKLFolderID))
            {
                while (myReader.Read())
                {
                    var item = new KeyValuePair<int, string>(GetDRInt32(myReader, "IDKLCase"), GetDRString(myReader, "InternalReference"));
                    myList.Add(item);
                }
            }
            return myList;
        }

        /// <summary>
        /// True when the case id matches the one the data layer returns for the folder.
        /// IDKLFolder.Value throws InvalidOperationException when the case has no folder.
        /// </summary>
        public static bool isLastCaseInFolder(objCase klCase)
        {
            int caseToClose = CaseDataAccess.getLastCaseinFolder(klCase.IDKLFolder.Value);
            if (caseToClose == klCase.IDKLCase)
                return true;
            return false;
        }

        /// <summary>
        /// Requires a status: IDWCaseStatus.Value throws InvalidOperationException when it is null.
        /// </summary>
        public static bool isFolderToClose(objCase myCase)
        {
            return CaseDataAccess.isFinalCase(myCase.IDKLCase, myCase.IDWCaseStatus.Value);
        }

        public static DataSet GetCaseCustomers(int? IDKLFolder, int IDKLCase, int IDUser, bool justDefault)
        {
            return CaseDataAccess.GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers.Customer, IDKLFolder, IDKLCase, IDUser, justDefault);
        }

        public static int SequentialNumberGet()
        {
            return CaseDataAccess.SequentialNumberGet();
        }

        public static DataSet KLCategoryIncidentGet()
        {
            return CaseDataAccess.KLCategoryIncidentGet();
        }

        /// <summary>
        /// Returns the date computed by the data layer from the folder and the open date.
        /// </summary>
        public static DateTime KLComplexityTimeToReplyGet(int idKLFolder, DateTime dateOpen)
        {
            return CaseDataAccess.KLComplexityTimeToReplyGet(idKLFolder, dateOpen);
        }

        /// <summary>
        /// Reads every outsourcing entry of the case and, for each one, makes a further query for
        /// its attached file under the KLCase_KLCaseOutsourcing class.
        /// </summary>
        public static List<objKLCaseOutsourcing> KLCaseOutsourcingGet(int idKLCase)
        {
            List<objKLCaseOutsourcing> listObj = new List<objKLCaseOutsourcing>();
            objKLCaseOutsourcing obj;
            using (IDataReader myReader = CaseDataAccess.KLCaseOutsourcingGet(idKLCase))
            {
                while (myReader.Read())
                {
                    obj = new objKLCaseOutsourcing();
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCaseOutsourcing")))
                        obj.IDKLCaseOutsourcing = myReader.GetInt32(myReader.GetOrdinal("IDKLCaseOutsourcing"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDKLCase")))
                        obj.IDKLCase = myReader.GetInt32(myReader.GetOrdinal("IDKLCase"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDOutsourcingStatus")))
                        obj.IDOutsourcingStatus = myReader.GetInt32(myReader.GetOrdinal("IDOutsourcingStatus"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDDocument")))
                        obj.IDDocument = myReader.GetInt32(myReader.GetOrdinal("IDDocument"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("Description")))
                        obj.Description = myReader.GetString(myReader.GetOrdinal("Description"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("Date")))
                        obj.Date = myReader.GetDateTime(myReader.GetOrdinal("Date"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("Total")))
                        obj.Total = myReader.GetDecimal(myReader.GetOrdinal("Total"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("TotalPaid")))
                        obj.TotalPaid = myReader.GetDecimal(myReader.GetOrdinal("TotalPaid"));
                    // IDKLCaseOutsourcing must already be read because it keys the file lookup; a
                    // missing file leaves File null.
                    obj.File = CaseBusinessRules.KLCaseOutsourcingFilesGet(obj.IDKLCaseOutsourcing, ((int)EnumWClass.KLCase_KLCaseOutsourcing));
                    // FileName is set only when a file exists and has a non-empty name, so
                    // otherwise it keeps its default.
                    if (obj.File != null && !string.IsNullOrEmpty(obj.File.Name))
                    {
                        obj.FileName = obj.File.Name;
                    }
                    listObj.Add(obj);
                }
            }
            return listObj;
        }

        /// <summary>
        /// Returns the first matching file row as an objFile, or null when there is none; further
        /// rows are ignored.
        /// </summary>
        public static objFile KLCaseOutsourcingFilesGet(int idKLCaseOutsourcing, int idWClass)
        {
            objFile obj = null;

            using (IDataReader myReader = CaseDataAccess.KLCaseOutsourcingFilesGet(idKLCaseOutsourcing, idWClass))
            {
                if (myReader.Read())
                {
                    obj = new objFile();
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDFile")))
                        obj.IDFile = myReader.GetInt32(myReader.GetOrdinal("IDFile"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("Name")))
                        obj.Name = myReader.GetString(myReader.GetOrdinal("Name"));
                    // The binary content is read through the indexer and cast to byte[], so the
                    // column must hold bytes.
                    if (!myReader.IsDBNull(myReader.GetOrdinal("File")))
                        obj.File = (byte[])myReader["File"];
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDFileExtension")))
                        obj.IDFileExtension = myReader.GetInt32(myReader.GetOrdinal("IDFileExtension"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("FileExtension")))
                        obj.Extension = myReader.GetString(myReader.GetOrdinal("FileExtension"));
                    if (!myReader.IsDBNull(myReader.GetOrdinal("IDFileEntry")))
                        obj.IDFileEntry = myReader.GetInt32(myReader.GetOrdinal("IDFileEntry"));
                }
            }

            return obj;
        }

        public static void KLCaseOutsourcingDocumentRemove(int idKLCase, int idDocument)
        {
            CaseDataAccess.KLCaseOutsourcingDocumentRemove(idKLCase, idDocument);
        }

        /// <summary>
        /// Stores a new outsourcing file with metadata linking it to the folder, the case and the
        /// outsourcing entry. A null file returns at once, and a file with a positive IDFile is
        /// treated as already stored and skipped. Failures are logged, not thrown, so the calling
        /// save goes on.
        /// </summary>
        public static void KLCaseOutsourcingFileInsert(int idKLCaseOutsourcing, int idKLFolder, string folderRef, int idKLCase, string internalReference, objFile obj)
        {
            if (obj == null)
                return;
            if (obj.IDFile <= 0)
            {
                // Any metadata already on the file is replaced by exactly three entries; the -1
                // ids stand for rows not yet created.
                obj.MetaData = new List<objFileMetaData>();
                var itemMetaData = new objFileMetaData();
                itemMetaData.IDFile = -1;
                itemMetaData.IDFileMetaData = -1;
                itemMetaData.IDRegister = idKLFolder;
                itemMetaData.IDWClass = ((int)EnumWClass.KLFolder);
                itemMetaData.RegisterDescription = folderRef;
                itemMetaData.RegisterType = EnumWClass.KLFolder.ToString();
                obj.MetaData.Add(itemMetaData);

                // The second entry ties the file to the case, with the internal reference as its
                // description.
                itemMetaData = new objFileMetaData();
                itemMetaData.IDFile = -1;
                itemMetaData.IDFileMetaData = -1;
                itemMetaData.IDRegister = idKLCase;
                itemMetaData.IDWClass = ((int)EnumWClass.KLCase);
                itemMetaData.RegisterDescription = internalReference;
                itemMetaData.RegisterType = EnumWClass.KLCase.ToString();
                obj.MetaData.Add(itemMetaData);

                // The third entry ties the file to the outsourcing entry, with an empty
                // description.
                itemMetaData = new objFileMetaData();
                itemMetaData.IDFile = -1;
                itemMetaData.IDFileMetaData = -1;
                itemMetaData.IDRegister = idKLCaseOutsourcing;
                itemMetaData.IDWClass = ((int)EnumWClass.KLCase_KLCaseOutsourcing);
                itemMetaData.RegisterDescription = string.Empty;
                itemMetaData.RegisterType = EnumWClass.KLCase_KLCaseOutsourcing.ToString();
                obj.MetaData.Add(itemMetaData);

                // The storage mode starts as DBKSI and switches to MOSS2007 only when a site URL
                // is found.
                FileUtil myfile = new FileUtil();
                Util.Enums.EnumFileManagerModo myModo = EnumFileManagerModo.DBKSI;
                // A non-empty FileManager.FolderURL takes precedence; otherwise the URL configured
                // for the folder is looked up.
                if (FileManager.FolderURL != string.Empty)
                {
                    myfile.SiteWeb = FileManager.FolderURL;
                }
                else
                {
                    myfile.SiteWeb = FolderBusinessRules.GetFolderURL(idKLFolder);
                }
                if (!string.IsNullOrEmpty(myfile.SiteWeb))
                {
                    myModo = EnumFileManagerModo.MOSS2007;
                }


                // INSERT fileDB ou file MOSS
                string fileName = string.Empty;
                // The upload result is a string: an empty result logs nothing, a result starting
                // with InvalidSite logs the invalid-site resource message, and any other text is
                // logged after the error resource prefix.
                try
                {
                    fileName = FileBusinessRules.InsertUpload(myModo, myfile, obj, false);
                    if (!string.IsNullOrEmpty(fileName) && !fileName.StartsWith("InvalidSite"))
                    {
                        Logger.append(DBUtils.GetResourceString("AddinModule_GravarKLError") + fileName, Logger.ALL);
                    }
                    else if (fileName.StartsWith("InvalidSite"))
                    {
                        // The second argument is the default text used when the resource string is
                        // not found.
                        Logger.append(DBUtils.GetResourceString("AddinModule_GravarKLInvalidSite", "O site configurado no Dossier não é válido.\nO ficheiro ficou gravado apenas na Base de Dados."), Logger.ALL);
                    }
                }
                catch (Exception exp)
                {
                    // The exception is logged with its message, stack trace and inner exception
                    // and then swallowed, so the caller gets no signal that the upload failed.
                    Logger.append(DBUtils.GetResourceString("AddinModule_SaveDocumentBDError") + "\n" + exp.Message + "\n" + exp.StackTrace + "\n" + exp.InnerException, Logger.ALL);
                }
            }
        }

        public static DataSet OutsourcingStatusGet()
        {
            return CaseDataAccess.OutsourcingStatusGet();
        }

        public static string KLCaseTypeKeyGet(int idKLCase)
        {
            return CaseDataAccess.KLCaseTypeKeyGet(idKLCase);
        }

        /// <summary>
        /// The stored-procedure name, case id and culture key are passed unchanged to the data
        /// layer.
        /// </summary>
        public static DataSet PrintMark(string cmdSP, int idKLCase, string cultureKey)
        {
            return CaseDataAccess.PrintMark(cmdSP, idKLCase, cultureKey);
        }
    }
}
#endregion
