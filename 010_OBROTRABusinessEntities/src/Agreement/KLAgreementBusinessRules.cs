/*
 * Maps rows from KLAgreementDataAccess onto fee agreement objects and forwards queries and
 * commands for agreements, their folders, invoicing and indicator values. Readers are consumed
 * inside using blocks. Each column is read through the GetDR helpers of BaseBusinessRules, so a
 * missing or null column gives a default such as -1, 0, null or DateTime.MinValue instead of an
 * exception. KLAgreement instances call these static methods and get their Props filled in place.
 * The invoicing methods build or update objAgreementInvoice objects instead.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using OBROTRA.DataAccess.Agreement;

using OBROTRA.Util.Enums;
using OBROTRA.Util;

using OBROTRA.BusinessObjects.Agreement;
using OBROTRA.BusinessObjects.Invoice;

namespace OBROTRA.BusinessEntities.Agreement
{
    /// <summary>
    /// Summary description for KLAgreementBusinessRules.
    /// </summary>
    public class KLAgreementBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Copies the columns of each returned row onto the Props of the given agreement. If
        /// several rows come back, the last one wins; if none comes back, nothing changes. The
        /// status comes from the IDWObjectStatusType column and goes into IDStatus.
        /// </summary>
        public static void LoadByID(KLAgreement myKLAgreement)
        {
            using (IDataReader Reader = KLAgreementDataAccess.LoadKLAgreementByID(myKLAgreement.Props.IDKLAgreement))
            {
                while (Reader.Read())
                {
                    myKLAgreement.Props.ActionValue = GetDRDecimal(Reader, "ActionValue");
                    myKLAgreement.Props.AgreementObject = GetDRString(Reader, "AgreementObject");
                    myKLAgreement.Props.FixedValue = GetDRDecimal(Reader, "FixedValue");
                    myKLAgreement.Props.IDEntityCustomer = GetDRInt32(Reader, "IDEntityCustomer");
                    myKLAgreement.Props.IDKLAgreementType = GetDRInt32(Reader, "IDKLAgreementType");
                    myKLAgreement.Props.IDKLInvoiceType = GetDRInt32(Reader, "IDKLInvoiceType");
                    myKLAgreement.Props.IDKLLawArea = GetDRInt32(Reader, "IDKLLawArea");
                    myKLAgreement.Props.KLLawAreaText = GetDRString(Reader, "KLLawAreaText");
                    myKLAgreement.Props.IncludePeriodExpenses = GetDRBoolean(Reader, "IncludePeriodExpenses");
                    myKLAgreement.Props.InvoiceDay = GetDRInt32(Reader, "InvoiceDay");
                    myKLAgreement.Props.InvoiceDescription = GetDRString(Reader, "InvoiceDescription");
                    // The stored integer is cast straight to EnumScheduleFrequency. A null or
                    // absent column yields -1 from GetDRInt32, and that value is cast too.
                    myKLAgreement.Props.InvoiceFrequency = (EnumScheduleFrequency)GetDRInt32(Reader, "InvoiceFrequency");
                    myKLAgreement.Props.RecoveryValue = GetDRDecimal(Reader, "RecoveryValue");
                    myKLAgreement.Props.IDStatus = GetDRInt32(Reader, "IDWObjectStatusType");

                    //Dados PKI
                    myKLAgreement.Props.HourValueNow = GetDRDecimal(Reader, "AvgValueHour");
                    // HourValueNow above and Profitability here take the AvgValueHour and
                    // Profitability columns as they are stored in the row. GetPKI can reload them
                    // for a chosen date range.
                    myKLAgreement.Props.Profitability = GetDRDecimal(Reader, "Profitability");

                    //Dados de Limite
                    myKLAgreement.Props.LimitHours = GetDRInt32(Reader, "LimitHours");
                    // These limits, like LimitHours above, fall back to -1 from GetDRInt32 when
                    // the column is absent or null, not to 0.
                    myKLAgreement.Props.LimitMonthlyFolders = GetDRInt32(Reader, "LimitMonthlyFolders");
                    myKLAgreement.Props.LimitMonthlyCases = GetDRInt32(Reader, "LimitMonthlyCases");
                    myKLAgreement.Props.LimitActiveCases = GetDRInt32(Reader, "LimitActiveCases");
                    myKLAgreement.Props.LimitHoursValueNotCumulate = GetDRInt32(Reader, "LimitHoursValueNotCumulate");

                    //Campos novos para o controle de acordos com data inicio e fim
                    myKLAgreement.Props.StartDate = GetDRDate(Reader, "StartDate");
                    // StartDate above and EndDate fall back to DateTime.MinValue when null, so a
                    // missing date cannot be told apart from MinValue itself.
                    myKLAgreement.Props.EndDate = GetDRDate(Reader, "EndDate");

                    myKLAgreement.Props.HourValueCostNow = GetDRDecimal(Reader, "HourValueCost");
                    myKLAgreement.Props.AgreementDurationDays = GetDRInt32(Reader, "AgreementDurationDays");
                    myKLAgreement.Props.IDCurrency = GetDRInt32(Reader, "IDCurrency");
                }
            }
        }


        /// <summary>
        /// Reads the folder rows for the agreement and returns a Hashtable of folder ID to
        /// InternalReference. It also adds each folder to the agreement's own collections. Nothing
        /// is cleared first, so folders already present stay.
        /// </summary>
        public static Hashtable LoadKLAgreementFolders(KLAgreement objKLAgreement)
        {
            Hashtable htKLAgreement = new Hashtable();

            using (IDataReader Reader = KLAgreementDataAccess.LoadKLAgreementFoldersByID(objKLAgreement.Props.IDKLAgreement))
            {
                while (Reader.Read())
                {
                    // AddFolder ignores an ID already in AssociatedFolders, so duplicate rows or a
                    // repeated call do not grow the list.
                    objKLAgreement.AddFolder(GetDRInt32(Reader, "IDKLFolder"));
                    // The returned Hashtable is keyed by the folder ID as a string.
                    // FoldersInvoiceType and AllFolders below are keyed by the int ID and map it
                    // to IDInvoiceType. In all three, a folder seen again keeps its first value;
                    // for example, two rows for folder 7 leave one key "7".
                    if (!htKLAgreement.Contains(GetDRInt32(Reader, "IDKLFolder").ToString()))
                        htKLAgreement.Add(GetDRInt32(Reader, "IDKLFolder").ToString(), GetDRString(Reader, "InternalReference"));

                    //Carregar tambem os Tipos de heranca
                    if (!objKLAgreement.Props.FoldersInvoiceType.Contains(GetDRInt32(Reader, "IDKLFolder")))
                        objKLAgreement.Props.FoldersInvoiceType.Add(GetDRInt32(Reader, "IDKLFolder"), GetDRInt32(Reader, "IDInvoiceType"));

                    //Elemento que nao é inserida na aba de heranca e sim no button_selectfolder
                    if (!objKLAgreement.Props.AllFolders.Contains(GetDRInt32(Reader, "IDKLFolder")))
                        objKLAgreement.Props.AllFolders.Add(GetDRInt32(Reader, "IDKLFolder"), GetDRInt32(Reader, "IDInvoiceType"));
                }
            }

            return htKLAgreement;
        }

        /// <summary>
        /// Adds nothing to the data access check. The integer result is returned exactly as that
        /// call produces it.
        /// </summary>
        public static int CanCreateAgreement(int IDKLAgreement, int IDEntityCustomer,
                                          int IDWObjectStatusType, int InvoiceFrequency,
                                          int IDKLLawArea, int IDKLAgreementType)
        {
            return KLAgreementDataAccess.CanCreateAgreement(IDKLAgreement, IDEntityCustomer,
                                                            IDWObjectStatusType, InvoiceFrequency,
                                                            IDKLLawArea, IDKLAgreementType);
        }

        /// <summary>
        /// An ID of zero or below marks a new agreement and goes to Insert; any positive ID goes to
        /// Update. For example, ID 0 inserts, and ID 42 updates agreement 42.
        /// </summary>
        public static bool Save(KLAgreement KLAgreement, int IDUser)
        {
            if (KLAgreement.Props.IDKLAgreement <= 0)
                return KLAgreementDataAccess.Insert(KLAgreement.Props, IDUser);
            else
                return KLAgreementDataAccess.Update(KLAgreement.Props, IDUser);
        }


        /// <summary>
        /// The DataSet passes through DBUtils.DSTranslate with the KLInvoiceType table name and the
        /// Description column before it is returned.
        /// </summary>
        public static DataSet GetAllKLAgreement()
        {
            return DBUtils.DSTranslate(KLAgreementDataAccess.GetAllKLAgreement(), "KLInvoiceType", "Description");
        }

        /// <summary>
        /// Delete an instance of KLAgreement and all the associated KLFolderAgreement rows of database. If it has issues it can't be deleted and returns false.
        /// </summary>
        /// <returns></returns>
        public static bool Delete(int IDKLAgreement)
        {
            return KLAgreementDataAccess.Delete(IDKLAgreement);
        }

        public static DataSet GetAllKLAgreementByIDKLfolder(int idKLfolder)
        {
            return KLAgreementDataAccess.GetAllKLAgreementByIDKLfolder(idKLfolder);
        }

        /// <summary>
        /// The customer filter arrives as one string and is passed on unchanged. Building its
        /// contents is the caller's job.
        /// </summary>
        public static DataSet GetAllKLAgreementByIDEntityCustomer(string inClauseIDEntityCustomer)
        {
            return KLAgreementDataAccess.GetAllKLAgreementByIDEntityCustomer(inClauseIDEntityCustomer);
        }

        public static DataSet GetAgreeToInvoicingWizard(DateTime dateStart, DateTime dateEnd)
        {
            return KLAgreementDataAccess.GetAgreeToInvoicingWizard(dateStart, dateEnd);
        }

        /// <summary>
        /// Builds one objAgreementInvoice per row returned for the date range. Each starts with
        /// IsToInvoice set to false, and the list is empty when no rows come back.
        /// </summary>
        public static List<objAgreementInvoice> GetAgreementToInvoice(DateTime dateStart, DateTime dateEnd)
        {
            List<objAgreementInvoice> listAgreementToInvoice = new List<objAgreementInvoice>();
            using (IDataReader Reader = KLAgreementDataAccess.GetAgreementToInvoice(dateStart, dateEnd))
            {
                while (Reader.Read())
                {
                    objAgreementInvoice agreementToInvoice = new objAgreementInvoice();
                    agreementToInvoice.IsToInvoice = false;

                    // Column names come from the PropNames enum member names. Renaming a member
                    // changes the column read, and HasColumn then makes the field fall back to its
                    // default instead of raising an error.
                    agreementToInvoice.CustomerName = GetDRString(Reader, objAgreementInvoice.PropNames.CustomerName.ToString());
                    agreementToInvoice.IDAttributeCustomer = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDAttributeCustomer.ToString());
                    agreementToInvoice.IDKLAgreement = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDKLAgreement.ToString());

                    agreementToInvoice.InvoiceDescription = GetDRString(Reader, objAgreementInvoice.PropNames.InvoiceDescription.ToString());
                    agreementToInvoice.InvoiceValue = GetDRDecimal(Reader, objAgreementInvoice.PropNames.InvoiceValue.ToString());
                    agreementToInvoice.IncludePeriodExpenses = GetDRBoolean(Reader, objAgreementInvoice.PropNames.IncludePeriodExpenses.ToString());

                    agreementToInvoice.IDDocument = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDDocument.ToString());
                    agreementToInvoice.Document = GetDRString(Reader, objAgreementInvoice.PropNames.Document.ToString());
                    
                    agreementToInvoice.ExpensesFromDate = GetDRDate(Reader, objAgreementInvoice.PropNames.ExpensesFromDate.ToString());
                    agreementToInvoice.ExpensesToDate = GetDRDate(Reader, objAgreementInvoice.PropNames.ExpensesToDate.ToString());
                    agreementToInvoice.IDCurrency = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDCurrency.ToString());
                    agreementToInvoice.Currency = GetDRString(Reader, objAgreementInvoice.PropNames.Currency.ToString());
                    agreementToInvoice.IDSetup = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDSetup.ToString());

                    listAgreementToInvoice.Add(agreementToInvoice);
                }
            }

            return listAgreementToInvoice;
        }

        /// <summary>
        /// Sends the agreement to the invoicing call. If at least one row comes back, it copies
        /// IDDocument, IssueNumber and Document from the first row onto the same object it was
        /// given. That object is returned either way, unchanged when no row arrives.
        /// </summary>
        public static objAgreementInvoice InvoiceAgreement(objAgreementInvoice oAgreementToInvoice, int iIDUser, int applicationID)
        {
            using (IDataReader Reader = KLAgreementDataAccess.InvoiceAgreement(oAgreementToInvoice, iIDUser, applicationID))
            {
                if (Reader.Read())
                {
                    oAgreementToInvoice.IDDocument = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDDocument.ToString());
                    oAgreementToInvoice.IssueNumber = GetDRString(Reader, objAgreementInvoice.PropNames.IssueNumber.ToString());
                    oAgreementToInvoice.Document = GetDRString(Reader, objAgreementInvoice.PropNames.Document.ToString());
                }
            }

            return oAgreementToInvoice;
        }

        /// <summary>
        /// Mirrors GetAgreementToInvoice for agreements already invoiced in the range, with three
        /// differences. It sets IsToInvoice to true. It also reads document type, issue number and
        /// creation date. It reads neither InvoiceDescription nor the currency fields.
        /// </summary>
        public static List<objAgreementInvoice> GetAgreementInvoiced(DateTime dateStart, DateTime dateEnd)
        {
            List<objAgreementInvoice> listAgreementInvoiced = new List<objAgreementInvoice>();
            using (IDataReader Reader = KLAgreementDataAccess.GetAgreementInvoiced(dateStart, dateEnd))
            {
                while (Reader.Read())
                {
                    objAgreementInvoice agreementInvoiced = new objAgreementInvoice();
                    agreementInvoiced.IsToInvoice = true;

                    agreementInvoiced.CustomerName = GetDRString(Reader, objAgreementInvoice.PropNames.CustomerName.ToString());
                    agreementInvoiced.IDAttributeCustomer = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDAttributeCustomer.ToString());
                    agreementInvoiced.IDKLAgreement = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDKLAgreement.ToString());

                    agreementInvoiced.InvoiceValue = GetDRDecimal(Reader, objAgreementInvoice.PropNames.InvoiceValue.ToString());
                    agreementInvoiced.IncludePeriodExpenses = GetDRBoolean(Reader, objAgreementInvoice.PropNames.IncludePeriodExpenses.ToString());

                    agreementInvoiced.IDDocument = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDDocument.ToString());
                    agreementInvoiced.Document = GetDRString(Reader, objAgreementInvoice.PropNames.Document.ToString());

                    agreementInvoiced.IDDocumentType = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDDocumentType.ToString());

                    agreementInvoiced.IssueNumber = GetDRString(Reader, objAgreementInvoice.PropNames.IssueNumber.ToString());
                    agreementInvoiced.CreateDate = GetDRDate(Reader, objAgreementInvoice.PropNames.CreateDate.ToString());

                    agreementInvoiced.ExpensesToDate = GetDRDate(Reader, objAgreementInvoice.PropNames.ExpensesToDate.ToString());

                    agreementInvoiced.ExpensesFromDate = GetDRDate(Reader, objAgreementInvoice.PropNames.ExpensesFromDate.ToString());
                    agreementInvoiced.IDSetup = GetDRInt32(Reader, objAgreementInvoice.PropNames.IDSetup.ToString());

                    listAgreementInvoiced.Add(agreementInvoiced);
                }
            }

            return listAgreementInvoiced;
        }

        //buscar PKI
        public static void GetPKI(objKLAgreement myKLAgreement, string sPKIName, DateTime? startDate, DateTime endDate)
        {
            // sPKIName picks which fields are set. "AvgValueHour" sets HourValueNow;
            // "Profitability" sets Profitability and HourValueCostNow; null or empty sets all
            // three. Any other name reads the rows but sets nothing. With several rows, the values
            // of the last row stay.
            using (IDataReader Reader = KLAgreementDataAccess.GetKLAgreementPKIByID(myKLAgreement.IDKLAgreement, sPKIName, startDate, endDate))
            {
                while (Reader.Read())
                {
                    if (sPKIName == "AvgValueHour" || string.IsNullOrEmpty(sPKIName))
                    {
                        myKLAgreement.HourValueNow = GetDRDecimal(Reader, "AvgValueHour");
                    }
                    
                    if (sPKIName == "Profitability" || string.IsNullOrEmpty(sPKIName))
                    {
                        myKLAgreement.Profitability = GetDRDecimal(Reader, "Profitability");
                        myKLAgreement.HourValueCostNow = GetDRDecimal(Reader, "HourValueCost");
                    }
                }
            }
        }

        //buscar PKI de produzidas
        public static void GetPKIProducedHours(objKLAgreement myKLAgreement, DateTime? startDate, DateTime? endDate)
        {
            // Sets ProducedHours from the HorasProduzidas column. With several rows the last one
            // wins, with none the field keeps its value, and a null column gives 0.
            using (IDataReader Reader = KLAgreementDataAccess.GetPKIProducedHours(myKLAgreement.IDKLAgreement, startDate, endDate))
            {
                while (Reader.Read())
                {
                    myKLAgreement.ProducedHours = GetDRDecimal(Reader, "HorasProduzidas");
                }
            }
        }

        /// <summary>
        /// Verifica se o cliente possui acordo de honorarios cadastrado
        /// </summary>
        /// <param name="idEntity"></param>
        /// <returns></returns>
        public static int CheckAgreementForClient(int idEntity)
        {
            // Forwards the customer entity ID. The integer returned is defined entirely by the
            // data access call.
            return KLAgreementDataAccess.CheckAgreementForClient(idEntity);
        }

        /// <summary>
        /// Verifica se a pasta segue um acordo de honorarios cadastrado e que esta valido, tera que enviar data
        /// </summary>
        /// <param name="idKLFolder"></param>
        /// <param name="dateEndMax"></param>
        /// <returns></returns>
        public static int AgreementActiveGet(int idKLFolder, DateTime dateEndMax)
        {
            // The folder ID and dateEndMax go to the data access call, which decides which
            // agreement counts as active. Its integer is returned as is.
            return KLAgreementDataAccess.AgreementActiveGet(idKLFolder, dateEndMax);
        }

        /// <summary>
        /// Pega o acordo de honorarios cadastrado
        /// </summary>
        /// <param name="idAgreement"></param>
        /// <returns></returns>
        public static objKLAgreement GetKLAgreement(int idAgreement)
        {
            // Unlike LoadByID, the data access layer builds and returns the objKLAgreement itself,
            // so the GetDR defaults of this class play no part here.
            return KLAgreementDataAccess.GetKLAgreement(idAgreement);
        }
        public static DataSet GetKLAgreementByIDKLFolder(int idKLFolder)
        {
            return KLAgreementDataAccess.GetKLAgreementByIDKLFolder(idKLFolder);
        }
    }
}
