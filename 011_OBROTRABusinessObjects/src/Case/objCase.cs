/*
 * Models a legal case as one aggregate: scalar case fields plus sub-objects for team, alerts,
 * custom fields, players, court, sentence, incident, expropriation, mark, TSA, outsourcing,
 * status, insurer data, repayments and expenses. The objCase constructor builds nearly every
 * sub-object, so nested members can be written at once. Clone copies the case but detaches only
 * Team and CasePlayers. The remaining classes just hold data; KLCaseExpense alone has logic,
 * deriving IDCategory from the Categoria text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.WorkFlow;

namespace OBROTRA.BusinessObjects.Case
{
    public class objCase
    {
        public int IDKLCase { get; set; }
        public int? IDKLFolder { get; set; }
        public int? IDWCaseStatus { get; set; }
        public int? IDKLCaseQuality { get; set; }
        public int? IDKLCaseParent { get; set; }
        public string InternalReference { get; set; }
        public string ClientReference { get; set; }
        public string Description { get; set; }
        public string ConclusionNotes { get; set; }
        public int? IDKLCaseType { get; set; }
        public int? IDKLDepartment { get; set; }
        public int? IDKLLawArea { get; set; }
        public int? IDKLClientPosition { get; set; }
        public int? IDKLClientPositionVersus { get; set; }
        public int? SuccessProbability { get; set; }
        public DateTime? OpenDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public int? IDKLLocalization { get; set; }
        /// <summary>
        /// These four are not nullable, so they read 0 until set, unlike the nullable ids above.
        /// </summary>
        public int CaseNumByFolder { get; set; }
        public int IDKLCaseReason { get; set; }
        public int IDKLCaseResponsability { get; set; }
        public int CaseSequentialNumber { get; set; }
        public string FolderRef { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }

        public Team Team { get; set; }
        public Alerts Alerts { get; set; }
        public AdditionalData AdditionalData { get; set; }

        public objCasePlayers CasePlayers { get; set; }

        public objSentence Sentence { get; set; }
        public objCaseCourt CaseCourt { get; set; }
        public objKLCaseIncident KLCaseIncident { get; set; }
        public objKLCaseExpropriation KLCaseExpropriation { get; set; }
        public KLCaseMark KLCaseMark { get; set; }

        /// <summary>
        /// These are untyped public fields rather than properties. The constructor sets each to an
        /// empty table, so they are non-null on a new case, but their keys and values carry no type
        /// checks.
        /// </summary>
        public Hashtable KLCaseResponsiblePreLitigation;
        public Hashtable KLCaseResponsibleLitigation;
        public Hashtable KLDocuments;
        public Hashtable KLArguido;

        public objWObjectStatus CaseStatus { get; set; }
        public objKLCaseTSA KLCaseTSA { get; set; }
        public List<objKLCaseOutsourcing> KLCaseOutsourcing { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it is null on a new case, unlike
        /// KLCaseOutsourcing.
        /// </summary>
        public List<objKLCaseOutsourcing> KLCaseOutsourcingMaster { get; set; }

        public string ParentCaseIntRef { get; set; }

        public InsurerFields InsurerData { get; set; }

        public List<objRepayment> Repayments { get; set; }
        public List<KLCaseExpense> Expenses { get; set; }

        public int IDKLCaseActionAnalisys { get; set; }
        public bool HasCaseAgreement { get; set; }
        public bool HasCaseAgreementPayment { get; set; }

        public string TextToReplaceCaseNrOnFolder { get; set; }
        public string OriginalCaseNrOnFolderKey { get; set; }
        public string StatusType { get; set; }
        public bool OpenDeadline { get; set; }

        /// <summary>
        /// Creates every sub-object and collection except KLCaseOutsourcingMaster. String members,
        /// including ParentCaseIntRef, InternalReference and ClientReference, stay null.
        /// </summary>
        public objCase()
        {
            Team = new Team();
            Alerts = new Alerts();

            AdditionalData = new AdditionalData();

            CasePlayers = new objCasePlayers();

            Sentence = new objSentence();
            CaseCourt = new objCaseCourt();
            KLCaseIncident = new objKLCaseIncident();
            KLCaseExpropriation = new objKLCaseExpropriation();
            KLCaseTSA = new objKLCaseTSA();
            KLCaseOutsourcing = new List<objKLCaseOutsourcing>();

            // OpenDate takes today's local date at midnight. IDWCaseStatus starts at -1 rather
            // than null, so HasValue is already true before any status is chosen.
            OpenDate = DateTime.Today;
            IDKLCaseQuality = 2;
            IDKLCaseType = 1;
            IDWCaseStatus = -1;

            Repayments = new List<objRepayment>();
            Expenses = new List<KLCaseExpense>();

            KLCaseResponsiblePreLitigation = new Hashtable();
            KLCaseResponsibleLitigation = new Hashtable();
            KLDocuments = new Hashtable();
            KLArguido = new Hashtable();
            CaseStatus = new objWObjectStatus();
            InsurerData = new InsurerFields();
            this.KLCaseMark = new KLCaseMark();

        }

        /// <summary>
        /// MemberwiseClone copies each field shallowly, then Team and CasePlayers are replaced with
        /// copies from their own Clone methods, so edits to those two on the clone stay off the
        /// original. Every other reference, such as Alerts, AdditionalData, the lists, the
        /// hashtables and CaseStatus, is still shared by both cases.
        /// </summary>
        public objCase Clone()
        {
            objCase clone = (objCase)MemberwiseClone();
            clone.Team = Team.Clone();
            clone.CasePlayers = CasePlayers.Clone();

            return clone;
        }
    }

    /// <summary>
    /// IDManager, Outsourcing and OutsourcingEntity are public fields and SendDate is a property;
    /// all of them are value types.
    /// </summary>
    public class Team
    {
        public int? IDManager;
        public bool Outsourcing;
        public int? OutsourcingEntity;
        public DateTime SendDate { get; set; }

        public Team()
        {
        }

        /// <summary>
        /// SendDate is not set here, so it stays DateTime.MinValue. The field assignments need
        /// this. because the last two parameters share the fields' names; without it, each
        /// assignment would only set the parameter to itself.
        /// </summary>
        public Team(int? idManager, bool Outsourcing, int? OutsourcingEntity)
        {
            this.IDManager = idManager;
            this.Outsourcing = Outsourcing;
            this.OutsourcingEntity = OutsourcingEntity;
        }

        /// <summary>
        /// Team holds only value-type members, so this shallow copy is fully independent of the
        /// source.
        /// </summary>
        public Team Clone()
        {
            return (Team)this.MemberwiseClone();
        }
    }
    public class Alerts
    {
        public bool PrescriptionAlert { get; set; }
        public int? PrescriptionAlertValue { get; set; }
        public DateTime? PrescriptionDate { get; set; }

        public bool AlertStatusChange { get; set; }
        public int AlertStatusChangeType { get; set; }

        public bool AlertChangeRiskValue { get; set; }
        public int AlertChangeRiskValueType { get; set; }

        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }


        /// <summary>
        /// Every member is a value type, so the copy shares no state with the source.
        /// </summary>
        public Alerts Clone()
        {
            return (Alerts)this.MemberwiseClone();
        }
    }
    /// <summary>
    /// Holds eleven free-text values, each FieldN paired by number with a NameFieldN label, plus
    /// audit users and times.
    /// </summary>
    public class AdditionalData
    {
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
        public string Field11 { get; set; }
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
        public string NameField11 { get; set; }

        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }


        /// <summary>
        /// Strings are immutable, so this shallow copy behaves as an independent one.
        /// </summary>
        public AdditionalData Clone()
        {
            return (AdditionalData)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Court data for a case; its decimal amounts default to 0 and, unlike the dates, cannot be
    /// null.
    /// </summary>
    public class objCaseCourt
    {
        public int IDKLCase { get; set; }
        public string CaseNumber { get; set; }
        public DateTime? DateEntranceCourt { get; set; }
        public DateTime? DistributionDate { get; set; }
        public DateTime? CitationDate { get; set; }
        public decimal CaseValue { get; set; }
        public decimal RequestedValue { get; set; }
        public string Currency { get; set; }
        public int IDCurrency { get; set; }
        public string Notes { get; set; }
        public string CourtUnit { get; set; }
        public string Judgment { get; set; }
        public string Section { get; set; }
        public string Tipstaff { get; set; }
        public decimal InterestValue { get; set; }
    }
    /// <summary>
    /// Sentence data for a case; Total is stored as given, and nothing here computes it from
    /// DoomValue and InterestValue.
    /// </summary>
    public class objSentence
    {
        public int IDKLCase { get; set; }
        public int? IDKLSentenceResult { get; set; }
        public string AssociatedFile { get; set; }
        public DateTime? Date { get; set; }
        public int? IDKLCaseQuality { get; set; }
        public string Notes { get; set; }
        public decimal DoomValue { get; set; }
        public string Currency { get; set; }
        public decimal InterestValue { get; set; }
        public decimal Total { get; set; }
        public decimal CauseValueGains { get; set; }
    }

    /// <summary>
    /// One repayment of a case; Date is not nullable and reads DateTime.MinValue when unset.
    /// </summary>
    public class objRepayment
    {
        public int IDKLCase { get; set; }
        public int IDKLRepayment { get; set; }
        public string Name { get; set; }
        public decimal Value { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// An expense line of a case. Categoria holds the category as text and updates IDCategory
    /// whenever that text parses as an integer.
    /// </summary>
    public class KLCaseExpense
    {
        private string categoria;
        public int IDKLCase { get; set; }
        public int DespesaID { get; set; }
        public decimal valor { get; set; }
        public DateTime data { get; set; }
        public string obs { get; set; }
        public bool documentada { get; set; }
        public int Executante { get; set; }
        public string ExecutanteNome { get; set; }
        public string Categoria
        {
            get
            {
                return this.categoria;
            }
            // Example: "12" or " 12 " sets IDCategory to 12. "abc", "12.5", "" or null still store
            // the text but leave IDCategory at its previous value, because the assignment runs
            // only when TryParse succeeds.
            set
            {
                this.categoria = value;
                int num = -1;
                if (int.TryParse(value, out num))
                {
                    this.IDCategory = num;
                }
            }
        }

        /// <summary>
        /// Setting IDCategory directly does not update Categoria, so the two can disagree.
        /// </summary>
        public int IDCategory { get; set; }
    }

    /// <summary>
    /// Insurance details of a case. HaveInsuranceData is a separate flag, and nothing here ties it
    /// to whether the other fields are filled.
    /// </summary>
    public class InsurerFields
    {
        public bool HaveInsuranceData { get; set; }
        public string Sinister { get; set; }
        public string SinisterSubNumber { get; set; }
        public DateTime? SinisterDate { get; set; }
        public int IDEntityInsured { get; set; }
        public int IDEntityInsurer { get; set; }
    }
}
