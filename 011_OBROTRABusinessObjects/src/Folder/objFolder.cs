/*
 * Models a folder as one mutable object made of scalar fields, seven child lists and four
 * sub-objects (Finance, Alerts, AdditionalData, InsurerData) that are created along with it. The
 * constructor sets defaults and creates empty lists so callers can add to them at once, and
 * KLCaseCustomers is the one list left null. Finance, KLFolderFinanceInvoice and
 * KLFolderBillingTime carry LINQ to SQL Table and Column attributes, so each marked property maps
 * to a column of the same name. objFolder itself and the other types here carry no mapping and are
 * filled by hand. Team holds its own cost list, which gives a folder, team, cost nesting.
 */
using System;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Case;
using System.Data.Linq.Mapping;
using System.Data.Linq;

/// <summary>
/// Description of Folder.
/// </summary>
namespace OBROTRA.BusinessObjects.Folder
{
	/// <summary>
	/// Description of Folder.
	/// </summary>
    public class objFolder
	{
        /// <summary>
        /// This is nullable, so a folder with no ID yet reads null rather than 0, and the other
        /// int? IDs below behave the same way. Plain int members such as IDLanguage and
        /// IDEntityContact read 0 when unset.
        /// </summary>
        public int? IDKLFolder { get; set; }
        public int? IDFolderStatus { get; set; }
        public int? IDKLFolderParent { get; set; }
        public string Description { get; set; }
        public DateTime? OpenDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public string InternalReference { get; set; }
        public int? IDKLCategory { get; set; }
        public int? IDKLCategorySetup { get; set; }
        public int? IDManager { get; set; }
        public int? IDDepartment { get; set; }
        public int? IDKLLocalization { get; set; }
        public int? IDEntityCustomer { get; set; }
        public int IDLanguage { get; set; }
        public bool Private { get; set; }
        public string FolderURL { get; set; }
        public string FolderURLOriginal { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
        public string ArchivedNotes { get; set; }
        public int IDEntityContact { get; set; }
        public string ContactName { get; set; }
        public string ContactTelephone { get; set; }
        public string ContactEmail { get; set; }
        public string ContactFax { get; set; }
        public string ContactAddress { get; set; }
        public int NrByYearAndCategory { get; set; }
        public string GlobalNotes { get; set; }
        public bool AllowOnlyAnActiveCase { get; set; }
        public bool AllowOnlyCaseFromAnother { get; set; }
        public bool SetAgreeInactive { get; set; }
        public bool SetFolderNotAgreement { get; set; }
        public bool SetFolderNotAgreementDate { get; set; }
        public bool SetFolderAgreement { get; set; }
        public bool SetFolderAgreementDate { get; set; }
        /// <summary>
        /// Unlike OpenDate, Date is not set by the constructor and is a non-nullable DateTime, so
        /// it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime Date { get; set; }
        public string IDEntityTeamInClause { get; set; }
        public int? IDCanvasser { get; set; }
        public int? IDSubstituteManager { get; set; }
        /// <summary>
        /// This is the only list the constructor leaves null, so calling Add on it before a list is
        /// assigned throws NullReferenceException.
        /// </summary>
        public List<objCaseCustomers> KLCaseCustomers { get; set; }
        public List<Team> Team { get; set; }
        public List<int> DeletedTeam { get; set; }
        public List<Patient> Patient { get; set; }
        public List<objCase> Cases { get; set; }
        /// <summary>
        /// The constructor sets this to false, the same as the bool default. The TextToReplace
        /// strings that follow start null.
        /// </summary>
        public bool ReplaceIdOnIntRef { get; set; }
        public string TextToReplaceIDKLFolder { get; set; }
        public string TextToReplaceIDKLFolderOnClient { get; set; }
        public string TextToReplaceGlobalIntRefNr { get; set; }
        public string TextToReplaceAnnualNumber { get; set; }
        public string OriginalFolderReferenceKey { get; set; }
        public int IDEntityClient { get; set; }
        /// <summary>
        /// These decimal totals start at 0, and nothing in this class computes them; they hold
        /// whatever a caller assigns.
        /// </summary>
        public decimal TotalHoursTasks { get; set; }
        public decimal HoursNotBilled { get; set; }
        public decimal AvgValueHour { get; set; }
        public decimal TotalExpenses { get; set; }
        public decimal TotalExpensesNotBilled { get; set; }
        public decimal Profitability { get; set; }
        public decimal HourValueCost { get; set; }
        public int IDKLComplexity { get; set; }
        public int IDKLFolderRisk { get; set; }
        /// <summary>
        /// objFolder has no mapping attributes, so rows reach these two lists only when code adds
        /// them, even though their element types are mapped tables.
        /// </summary>
        public List<KLFolderFinanceInvoice> FolderFinanceInvoice { get; set; }
        public List<KLFolderBillingTime> FolderBillingTime { get; set; }

        #region Constructors
        /// <summary>
        /// The constructor body runs after the field initializers under Parts, so the four
        /// sub-objects already exist. It then sets status 1, sets OpenDate to today's local date at
        /// 00:00, and sets complexity and risk to -1 instead of 0. It also creates empty lists for
        /// every list except KLCaseCustomers. Example: new objFolder() gives IDFolderStatus 1,
        /// IDKLComplexity -1 and Team.Count 0.
        /// </summary>
        public objFolder()
        {
            this.Team = new List<Team>();
            DeletedTeam = new List<int>();
            IDFolderStatus = 1;
            OpenDate = DateTime.Today;
            IDKLComplexity = -1;
            IDKLFolderRisk = -1;
            this.Patient = new List<Patient>();
            Cases = new List<objCase>();
            ReplaceIdOnIntRef = false;
            FolderFinanceInvoice = new List<KLFolderFinanceInvoice>();
            FolderBillingTime = new List<KLFolderBillingTime>();
        }
        #endregion

        #region Parts
        /// <summary>
        /// These are public fields rather than properties, created inline for every instance.
        /// Assigning one replaces the whole part, and two folders share a part only if a caller
        /// assigns the same instance to both.
        /// </summary>
        public Finance Finance = new Finance();
        public Alerts Alerts = new Alerts();
        public AdditionalData AdditionalData = new AdditionalData();
        public InsurerFields InsurerData = new InsurerFields();
        #endregion
    }

    /// <summary>
    /// Description of Finance.
    /// </summary>
    [Table(Name="KLFolderFinance")]
    public class Finance
    {
        /// <summary>
        /// This is a plain field with no Column attribute, so LINQ to SQL ignores it. It starts
        /// false, and nothing in this class changes it.
        /// </summary>
        public bool HourValueCurrencyHasChanged = false;

        /// <summary>
        /// Finance maps to the KLFolderFinance table. Only the four properties marked [Column] take
        /// part in the mapping: IDKLFolder, PlafondFee, IDInvoiceType and HourValueCurrency. The
        /// rest are ordinary properties that LINQ to SQL neither reads nor writes.
        /// </summary>
        [Column]
        public int? IDKLFolder { get; set; }
        public decimal BudgetPredicted { get; set; }
        [Column]
        public decimal? PlafondFee { get; set; }
        public decimal PlafondExpense { get; set; }
        [Column]
        public int? IDInvoiceType { get; set; }
        public int? IDKLAgreement { get; set; }
        public decimal HoursPredicted { get; set; }
        public decimal HoursValue { get; set; }
        public decimal DiscountHoursValue { get; set; }
        public decimal FolderBalance { get; set; }
        public string CostCenter { get; set; }
        public decimal CanvasserValue { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
        public decimal FolderValue { get; set; }
        public string KLAgreementCustomerName { get; set; }
        public string Notes { get; set; }
        public int SuccessFeeType { get; set; }
        public decimal SuccessFee { get; set; }
        public string SuccessFeeNotes { get; set; }
        public bool SuccessFeeInvoiced { get; set; }
        public int SuccessFeeIDDocument { get; set; }
        public int BillingTimeFrequency { get; set; }
        public int BillingTimeDay { get; set; }
        public DateTime BillingTimeDateStart { get; set; }
        public int BillingTimeInstallments { get; set; }
        public bool BillingTimePlan { get; set; }
        [Column]
        public int? HourValueCurrency { get; set; }
        public string ReferenceOnClient { get; set; }
        public int IDTax { get; set; }
        public decimal CanvasserPercentage { get; set; }
        /// <summary>
        /// Canvasser slots 2 to 5 are flat pairs of entity ID and percentage, and
        /// CanvasserPercentage has no numbered ID beside it in this class. Nothing here checks the
        /// percentages against any total.
        /// </summary>
        public int IDEntityCanvasser2 { get; set; }
        public decimal CanvasserPercentage2 { get; set; }
        public int IDEntityCanvasser3 { get; set; }
        public decimal CanvasserPercentage3 { get; set; }
        public int IDEntityCanvasser4 { get; set; }
        public decimal CanvasserPercentage4 { get; set; }
        public int IDEntityCanvasser5 { get; set; }
        public decimal CanvasserPercentage5 { get; set; }
        public String RefPrint { get; set; }
        /// <summary>
        /// Only IDInvoiceType gets a default, 1. Every other member keeps its type default; for
        /// example, BillingTimeDateStart is DateTime.MinValue and the decimal amounts are 0.
        /// </summary>
        public Finance()
        {
            IDInvoiceType = 1;
        }
    }

    /// <summary>
    /// Description of Alerts.
    /// </summary>
    public class Alerts
    {
        /// <summary>
        /// Each alert group shares a prefix and has a bool switch, an int? Value, an int? Type and
        /// an Operador string. The int? parts read null until set.
        /// </summary>
        public bool AlertFolderInactive { get; set; }
        public int? AlertFolderInactiveValue { get; set; }
        public int? AlertFolderInactiveType { get; set; }
        public string AlertFolderInactiveOperador { get; set; }


        public bool AlertProfit { get; set; }
        public int? AlertProfitValue { get; set; }
        public int? AlertProfitType { get; set; }
        public string AlertProfitOperador { get; set; }


        public bool AlertHoursCharged { get; set; }
        public int? AlertHoursChargedValue { get; set; }
        public int? AlertHoursChargedType { get; set; }
        public string AlertHoursChargedOperador { get; set; }

        public bool AlertExpensesCharged { get; set; }
        public int? AlertExpensesChargedValue { get; set; }
        public int? AlertExpensesChargedType { get; set; }
        public string AlertExpensesChargedOperador { get; set; }

        public bool AlertTeam { get; set; }
        public int? AlertTeamValue { get; set; }
        public int? AlertTeamType { get; set; }
        public string AlertTeamOperador { get; set; }

        /// <summary>
        /// This group and the ones for ExpensesPlafond, LowValueHour and NumberHoursExpected have
        /// only a switch and a Type, with no Value or Operador.
        /// </summary>
        public bool AlertFeePlafond { get; set; }
        public int? AlertFeePlafondType { get; set; }

        public bool AlertExpensesPlafond { get; set; }
        public int? AlertExpensesPlafondType { get; set; }

        public bool AlertLowValueHour { get; set; }
        public int? AlertLowValueHourType { get; set; }

        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }

        public bool AlertNumberHoursExpected { get; set; }
        public int? AlertNumberHoursExpectedType { get; set; }

        public Alerts()
        {
        }
    }

    /// <summary>
    /// Description of AdditionalData.
    /// </summary>
    public class AdditionalData
    {
        /// <summary>
        /// There are ten string values and ten NameField strings, paired only by their number. None
        /// has a default, so each one is null on a new folder.
        /// </summary>
        public string Field1 { get; set; }
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
        public string Field6 { get; set; }
        public string Field7 { get; set; }
        public string Field8 { get; set; }
        public string Field9 { get; set; }
        public string Field10 { get; set; }
        public string NameField1 { get; set; }
        public string NameField2 { get; set; }
        public string NameField3 { get; set; }
        public string NameField4 { get; set; }
        public string NameField5 { get; set; }
        public string NameField6 { get; set; }
        public string NameField7 { get; set; }
        public string NameField8 { get; set; }
        public string NameField9 { get; set; }
        public string NameField10 { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }


        public AdditionalData()
        {
        }
    }

    /// <summary>
    /// Description of InsurerFields.
    /// </summary>
    public class InsurerFields
    {
        /// <summary>
        /// SinisterDate is the only nullable member. The int IDs read 0 and this flag reads false
        /// until set, and nothing here ties the other fields to the flag.
        /// </summary>
        public bool IsInsurancetype { get; set; }
        public string Policy { get; set; }
        public string Sinister { get; set; }
        public int IDInsuranceBranchPolicy { get; set; }
        public int IDInsuranceProduct { get; set; }
        public DateTime? SinisterDate { get; set; }
        public int IDEntityInsured { get; set; }
        public int IDEntityInsurer { get; set; }
        public string InsuredName { get; set; }
        public string InsurerName { get; set; }
        
        public InsurerFields()
        {
        }
    }

    /// <summary>
    /// Description of Team.
    /// </summary>
    public class Team
    {
        public int IDEntity { get; set; }
        public string EntityName { get; set; }
        public int IDEntityRole { get; set; }
        public string EntityRoleName { get; set; }
        public List<TeamCost> TeamCost { get; set; }
        public List<int> DeletedTeamCost { get; set; }
        /// <summary>
        /// Creates both lists so a new member can take costs straight away. DeletedTeamCost holds
        /// plain ints, and nothing here links them to TeamCost entries.
        /// </summary>
        public Team()
        {
            this.TeamCost = new List<TeamCost>();
            DeletedTeamCost = new List<int>();
        }
    }

    /// <summary>
    /// Description of TeamCost.
    /// </summary>
    public class TeamCost
    {
        /// <summary>
        /// StartDate and EndDate are independent non-nullable dates, and nothing here checks their
        /// order. IDKLFolderTeamCost reads 0 on a new cost.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public decimal Cost { get; set; }
        public int IDKLFolderTeamCost { get; set; }
    }

    /// <summary>
    /// Description of Patient.
    /// </summary>
    public class Patient
    {
		public int IDEntity { get; set; }
		public string EntityName { get; set; }
    }

    /// <summary>
    /// invoice
    /// </summary>
    [Table(Name="KLFolderFinanceInvoice")]
    public class KLFolderFinanceInvoice
    {
        /// <summary>
        /// The database generates this key on insert. A new row goes in with 0 here, and LINQ to
        /// SQL writes the generated value back after SubmitChanges.
        /// </summary>
        [Column(IsPrimaryKey=true, IsDbGenerated=true)]
        public int IDKLFolderFinanceInvoice { get; set; }
        /// <summary>
        /// Unlike the other columns this is non-nullable, so every row names a folder by value. No
        /// Association attribute links it to Finance or objFolder.
        /// </summary>
        [Column]
        public int IDKLFolder { get; set; }
        [Column]
        public int? IDKLInvoiceType { get; set; }
        [Column]
        public int? IDDocument { get; set; }
        [Column]
        public int? FixPriceType { get; set; }
        [Column]
        public decimal? FixPrice { get; set; }
        [Column]
        public DateTime? Date { get; set; }
        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }
        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }
    }

    [Table(Name = "KLFolderBillingTime")]
    public class KLFolderBillingTime
    {
        /// <summary>
        /// Uses the same key scheme as KLFolderFinanceInvoice: the database generates the key on
        /// insert and it is read back into this property.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDKLFolderBillingTime { get; set; }
        [Column]
        public int IDKLFolder { get; set; }
        [Column]
        public int? IDDocument { get; set; }
        /// <summary>
        /// BillingDateNext and BillingDate are separate nullable columns, and nothing here derives
        /// one from the other.
        /// </summary>
        [Column]
        public DateTime? BillingDateNext { get; set; }
        [Column]
        public DateTime? BillingDate { get; set; }
        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }
        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }
    }

}
