/*
 * Plain data holders for a case: detail records by case kind (incident, expropriation, TSA,
 * outsourcing), case types, a law-area tree and the people and bodies taking part in a case.
 * objCasePlayers keeps one list per role, most of whose element types inherit folder, case and
 * entity ids from objCaseEntity. It pairs those lists with an objDeletedPlayers that collects the
 * ids of removed entries, so one object carries both current players and removals. LawAreaList
 * pairs law areas with deleted ids in the same way. Apart from constructors and
 * objCasePlayers.Clone, the types hold no logic, and the constructors create every list so a new
 * instance holds empty lists rather than nulls.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using OBROTRA.BusinessObjects.Folder;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.Case
{
    /// <summary>
    /// Amounts are decimal and both dates are non-nullable DateTime, so an unset DateDamage or
    /// ExaminationDate reads as DateTime.MinValue and an unset amount as 0. There is no null to
    /// tell "not entered" from a real zero amount.
    /// </summary>
    public class objKLCaseIncident
    {
        //Columns in database
        //Primary key: IDKLCase
        public int IDKLCase { get; set; }
        //Sinister type
        public int IDKLCategoryIncident { get; set; }
        //Container layout
        public string ContainerInternalRef { get; set; }
        //Date of the damage
        public DateTime DateDamage { get; set; }
        //Amount claimed
        public decimal AmountClaimed { get; set; }
        //Amount billed
        public decimal AmountBilled { get; set; }
        //Amount paid
        public decimal AmountPaid { get; set; }
        //Participation Insurance
        public bool ParticipationInsurance { get; set; }
        //Policy type
        public int PolicyType { get; set; }
        //Policy number
        public int PolicyNumber { get; set; }
        //Insurance case number
        public string CaseNumberInsurance { get; set; }
        //Franchise
        public decimal Franchise { get; set; }
        //Refunds / indemnity
        public decimal Refund { get; set; }
        //Total amount of Expenses
        public decimal TotalExpenses { get; set; }
        //Total amount of Expenses paid
        public decimal TotalExpensesPaid { get; set; }
        //date of examination
        public DateTime ExaminationDate { get; set; }
        //Expert examination
        public bool Examination { get; set; }
        //Created by user
        public int CreatedByUser { get; set; }
        //Modified by user
        public int ModifiedByUser { get; set; }
        //Internal references
        public string Notes { get; set; }
    }

    //Expropriation class
    public class objKLCaseExpropriation
    {
        /// <summary>
        /// The six value fields are independent decimals that each default to 0; nothing here
        /// derives TransactionValue or any other value from the rest.
        /// </summary>
        public int IDKLCase { get; set; }
        //Enterprise
        public string Enterprise { get; set; }
        //Parcel
        public string Parcel { get; set; }
        //Arbitration price value
        public decimal ArbitrationValue { get; set; }
        //Price offered expropriated value
        public decimal ExpropriatedValue { get; set; }
        //Price proposed by company value
        public decimal ExpropriatingValue { get; set; }
        //Expert value
        public decimal ExpertValue { get; set; }
        //Project value
        public decimal ProjectValue { get; set; }
        //Transaction price
        public decimal TransactionValue { get; set; }
        //Created by user
        public int CreatedByUser { get; set; }
        //Modified by user
        public int ModifiedByUser { get; set; }
    }

    //TSA class
    public class objKLCaseTSA
    {
        /// <summary>
        /// IDKLCase ties the record to its case, while IDTSA is a separate id stored next to the
        /// TSA text.
        /// </summary>
        public int IDKLCase { get; set; }

        /// <summary>
        /// TSATotal is a stored value; no property here computes it from Amount or from the
        /// per-claim minimum and yearly maximum.
        /// </summary>
        public int IDTSA { get; set; }
        //TSA
        public string TSA { get; set; }
        //Amount
        public decimal Amount { get; set; }
        //Minimum amount per claim
        public decimal AmountMinClaim { get; set; }
        //Maximum amount per year
        public decimal AmountMaxAnnual { get; set; }
        
        //Tasa Total
        public decimal TSATotal { get; set; }
        //Created by user
        public int CreatedByUser { get; set; }
        //Modified by user
        public int ModifiedByUser { get; set; }

    }

    //Outsourcing class
    public class objKLCaseOutsourcing
    {
        //Identifier of the external offer
        public int IDKLCaseOutsourcing { get; set; }
        /// <summary>
        /// The offer has its own key IDKLCaseOutsourcing, so IDKLCase alone does not pick out one
        /// offer.
        /// </summary>
        public int IDKLCase { get; set; }
        //Date of the external offer
        public DateTime Date { get; set; }
        //Description of the external offer
        public string Description { get; set; }
        //Total value of the offer
        public decimal Total { get; set; }
        //Total paid from this offer
        public decimal TotalPaid { get; set; }
        //State of the outsourcing
        public int IDOutsourcingStatus { get; set; }
        //IdDocument whithin Files 
        public int IDDocument { get; set; }
        //file Name (the name given to the file when added to Document table)
        public OBROTRA.BusinessObjects.File.objFile File { get; set; }
        /// <summary>
        /// FileName is a plain string kept beside the File object; nothing here keeps the two in
        /// step, so setting one does not change the other.
        /// </summary>
        public string FileName { get; set; }
        //Created by user
        public int CreatedByUser { get; set; }
        //Modified by user
        public int ModifiedByUser { get; set; }
    }

    /// <summary>
    /// PropNames lists the six property names in declaration order, with values 0 to 5, so
    /// ToString() on a member yields the matching property name, for example
    /// PropNames.AttributeTable gives "AttributeTable".
    /// </summary>
    public class objCaseType
    {
        public int IDKLCaseType { get; set; }

        public string Type { get; set; }
        public string AttributeTable { get; set; }
        public string Description { get; set; }
        public int IDKLCaseQuality { get; set; }
        public int IDWObjectType { get; set; }

        public enum PropNames
        {
            IDKLCaseType,
            Type,
            AttributeTable,
            Description,
            IDKLCaseQuality,
            IDWObjectType
        }
    }

    /// <summary>
    /// IDKLLawAreaParent is nullable, so a node can carry no parent id. IDKLCaseQuality and
    /// IDWObjectType are nullable too, unlike the matching int fields of objCaseType.
    /// </summary>
    public class objLawArea
    {
        public int IDKLLawArea { get; set; }
        public int? IDKLLawAreaParent { get; set; }
        public string Description { get; set; }
        public int? IDKLCaseQuality { get; set; }       
        public int? IDWObjectType { get; set; }

        /// <summary>
        /// Both flags start false; the constructor sets Changed explicitly, which matches the bool
        /// default, and leaves IsUsed at its default.
        /// </summary>
        public bool Changed { get; set; }
        public bool IsUsed { get; set; }
        public objLawArea()
        {
            Changed = false;
        }
    }

    /// <summary>
    /// Holds the current law areas together with the int ids in DeletedLawArea, so one object
    /// reports what remains and what was removed. The constructor creates both lists, so a new
    /// instance has empty lists, not nulls.
    /// </summary>
    public class LawAreaList
    {
        public List<objLawArea> LawArea
        {
            get;
            set;
        }
        public List<int> DeletedLawArea
        {
            get;
            set;
        }
        public LawAreaList()
        {
            LawArea = new List<objLawArea>();
            DeletedLawArea = new List<int>();
        }
    }

    public class ObjParents
    {
        public int NewParent { get; set; }
        public int OldParent { get; set; }
    }

    /// <summary>
    /// Groups the players of a case by role, one typed list per role, plus DeletedPlayers for
    /// removed entries.
    /// </summary>
    public class objCasePlayers
    {
        public List<objCaseExperts> CaseExperts { get; set; }
        public List<objCaseWitness> CaseWitness { get; set; }
        public List<objCaseCourtHouse> CaseCourtHouse { get; set; }
        public List<objCaseVersusRepresentation> CaseVersusRepresentation { get; set; }
        public List<objCaseVersus> CaseVersus { get; set; }
        public List<objCaseJudge> CaseJudge { get; set; }
        public List<objCaseOthers> CaseOthers { get; set; }
        public List<objCaseCustomers> CaseCustomers { get; set; }
        public objDeletedPlayers DeletedPlayers { get; set; }
        public List<objCaseParties> CaseParties { get; set; }
        public List<objCaseManagers> CaseManagers { get; set; }
        public List<objCaseTeam> CaseTeam { get; set; }
        public List<objCaseGeneral> CaseGeneral { get; set; }
        public List<objCaseInsurer> CaseInsurer { get; set; }
        public List<objCaseExecutionAgent> CaseExecutionAgent { get; set; }
        public List<objCaseInsolvencyAdmin> CaseInsolvencyAdmin { get; set; }
        public List<objCaseVersusRepresentationVersus> CaseVersusRepresentationVersus { get; set; }
        #region Contructors
        /// <summary>
        /// Creates all sixteen lists and the deletion tracker, so code can call Add on any role of
        /// a new instance without a null check.
        /// </summary>
        public objCasePlayers()
        {
            this.CaseExperts = new List<objCaseExperts>();
            this.CaseWitness = new List<objCaseWitness>();
            this.CaseCourtHouse = new List<objCaseCourtHouse>();
            this.CaseVersusRepresentation = new List<objCaseVersusRepresentation>();
            this.CaseVersus = new List<objCaseVersus>();
            this.CaseJudge = new List<objCaseJudge>();
            this.CaseOthers = new List<objCaseOthers>();
            this.CaseCustomers = new List<objCaseCustomers>();
            this.CaseParties = new List<objCaseParties>();
            this.CaseManagers = new List<objCaseManagers>();
            this.CaseTeam = new List<objCaseTeam>();
            this.CaseInsurer = new List<objCaseInsurer>();
            this.CaseExecutionAgent = new List<objCaseExecutionAgent>();
            this.CaseInsolvencyAdmin = new List<objCaseInsolvencyAdmin>();
            this.DeletedPlayers = new objDeletedPlayers();
            this.CaseGeneral = new List<objCaseGeneral>();
            this.CaseVersusRepresentationVersus = new List<objCaseVersusRepresentationVersus>();
        }
        #endregion Contructors
        #region Methods

        /// <summary>
        /// Makes a shallow copy: each list is rebuilt with the List&lt;T&gt; copy constructor, so
        /// adding or removing entries in the clone leaves these lists unchanged. The element
        /// objects are shared, so setting Modified on an expert in the clone also changes that
        /// expert here. A list set to null on this instance makes its copy constructor throw
        /// ArgumentNullException.
        /// </summary>
        public objCasePlayers Clone()
        {
            objCasePlayers oRes;
            // DeletedPlayers is not copied here, so the clone keeps the fresh deletion tracker
            // from the constructor.
            oRes = new objCasePlayers()
            {
                CaseExperts = new List<objCaseExperts>(CaseExperts),
                CaseWitness = new List<objCaseWitness>(CaseWitness),
                CaseCourtHouse = new List<objCaseCourtHouse>(CaseCourtHouse),
                CaseVersusRepresentation = new List<objCaseVersusRepresentation>(CaseVersusRepresentation),
                CaseVersus = new List<objCaseVersus>(CaseVersus),
                CaseJudge = new List<objCaseJudge>(CaseJudge),
                CaseOthers = new List<objCaseOthers>(CaseOthers),
                CaseCustomers = new List<objCaseCustomers>(CaseCustomers),
                CaseParties = new List<objCaseParties>(CaseParties),
                CaseManagers = new List<objCaseManagers>(CaseManagers),
                CaseTeam = new List<objCaseTeam>(CaseTeam),
                CaseGeneral = new List<objCaseGeneral>(CaseGeneral),
                CaseInsurer = new List<objCaseInsurer>(CaseInsurer),
                CaseExecutionAgent = new List<objCaseExecutionAgent>(CaseExecutionAgent),
                CaseInsolvencyAdmin = new List<objCaseInsolvencyAdmin>(CaseInsolvencyAdmin),
                CaseVersusRepresentationVersus = new List<objCaseVersusRepresentationVersus>(CaseVersusRepresentationVersus)
            };
            return oRes;
        }
        #endregion Methods

    }

    /// <summary>
    /// Shared fields for the role classes that derive from it: folder, case and entity ids, the
    /// entity's display name, notes and a Modified flag that nothing in these classes sets.
    /// </summary>
    public class objCaseEntity
    {
        public int ID{ get; set; }
        public int IDKLFolder { get; set; }
        public int IDKLCase { get; set; }
        public int IDEntity { get; set; }
        public string EntityName { get; set; }
        public string Notes { get; set; }
        public bool Modified { get; set; }
    }

    public class objCaseExperts : objCaseEntity
    {
        public string FunctionDescription { get; set; }
        public int ExpertSide { get; set; }
    }

    public class objCaseWitness : objCaseEntity
    {
        public string Quality { get; set; }
        public int OrderRoll { get; set; }
        public int WitnessSide { get; set; }
    }

    public class objCaseCourtHouse : objCaseEntity
    {
        public int IDCourtHouseNode { get; set; }
    }

    public class objCaseVersusRepresentation : objCaseEntity
    {
        public int IDKLCaseVersus { get; set; }
    }

    public class objCaseVersus : objCaseEntity
    {
        public string Reference { get; set; }
    }

    public class objCaseJudge : objCaseEntity
    {
    }

    public class objCaseOthers : objCaseEntity
    {
    }

    public class objCaseCustomers : objCaseEntity
    {
        /// <summary>
        /// The new keyword hides the inherited int IDKLCase with a list of case ids. Code that
        /// reads a customer through an objCaseEntity reference gets the base int, not this list, so
        /// the two values can differ.
        /// </summary>
        public new List<int> IDKLCase { get; set; }
        public int IDEntityCustomer { get; set; }
        public bool DefaultCustomer { get; set; }
        public bool HasRecords { get; set; }
        public int FolderNumByClient { get; set; }
        public string InternalReference {get; set;}

        /// <summary>
        /// Creates the list so IDKLCase is empty, not null, on a new customer.
        /// </summary>
        public objCaseCustomers()
        {
            this.IDKLCase = new List<int>();
        }
    }
    public class objCaseParties : objCaseEntity
    {
    }

    public class objCaseManagers : objCaseEntity
    {
    }

    public class objCaseTeam : objCaseEntity
    {
    }

    /// <summary>
    /// Holds, per role, the int ids of entries removed from an objCasePlayers. Customers are the
    /// exception and are recorded as objDeletdCaseCustomers with folder, case and entity ids. The
    /// constructor creates all fifteen lists empty.
    /// </summary>
    public class objDeletedPlayers
    {
        public List<int> DeletedCaseExperts { get; set; }
        public List<int> DeletedCaseWitness { get; set; }
        public List<int> DeletedCaseCourtHouse { get; set; }
        public List<int> DeletedCaseVersusRepresentation { get; set; }
        public List<int> DeletedCaseVersus { get; set; }
        public List<int> DeletedCaseJudge { get; set; }
        public List<int> DeletedCaseOthers { get; set; }
        public List<objDeletdCaseCustomers> DeletedCaseCustomers { get; set; }
        public List<int> DeletedCaseManagers { get; set; }
        public List<int> DeletedCaseTeam { get; set; }
        public List<int> DeletedCaseVersusRepresentationVersus { get; set; }
        public List<int> DeletedCaseExecutionAgent { get; set; }
        public List<int> DeletedCaseInsolvencyAdmin { get; set; }
        public List<int> DeletedCaseInsurer { get; set; }
        public List<int> DeletedCaseParties { get; set; }
        public objDeletedPlayers()
        {
            this.DeletedCaseExperts = new List<int>();
            this.DeletedCaseWitness = new List<int>();
            this.DeletedCaseCourtHouse = new List<int>();
            this.DeletedCaseVersusRepresentation = new List<int>();
            this.DeletedCaseVersus = new List<int>();
            this.DeletedCaseJudge = new List<int>();
            this.DeletedCaseOthers = new List<int>();
            this.DeletedCaseCustomers = new List<objDeletdCaseCustomers>();
            this.DeletedCaseManagers = new List<int>();
            this.DeletedCaseTeam = new List<int>();
            this.DeletedCaseVersusRepresentationVersus = new List<int>();
            this.DeletedCaseExecutionAgent = new List<int>();
            this.DeletedCaseInsolvencyAdmin = new List<int>();
            this.DeletedCaseInsurer = new List<int>();
            this.DeletedCaseParties = new List<int>();

        }
    }

    /// <summary>
    /// Identifies a removed customer link by three ids. With a constructor declared and no
    /// parameterless one, an instance can only be built by passing folder, case and entity in that
    /// order.
    /// </summary>
    public class objDeletdCaseCustomers
    {
        public int iIDFolder { get; set; }
        public int iIDCase { get; set; }
        public int iIDEntity { get; set; }
        public objDeletdCaseCustomers(int IDFolder, int IDCase, int IDEntity)
        {
            this.iIDCase = IDCase;
            this.iIDEntity = IDEntity;
            this.iIDFolder = IDFolder;
        }
    }

    /// <summary>
    /// Pairs an entity id with its name and carries no folder or case id.
    /// </summary>
    public class objEntityPlayer
    {
        public int IDEntity { get; set; }
        public string Entityname { get; set; }
        
    }

    /// <summary>
    /// Pairs an id and a case id with a case name, without any entity fields.
    /// </summary>
    public class objCaseEntityPlayer
    {
        public int ID { get; set; }
        public int IDKLCase { get; set; }
        public string CaseName { get; set; }
        
    }

    /// <summary>
    /// Carries only an entity id and name and does not derive from objCaseEntity, so a CaseGeneral
    /// entry has no folder, case, notes or Modified fields.
    /// </summary>
    public class objCaseGeneral
    {
        public int IDEntity { get; set; }
        public string EntityName { get; set; }
    }
    /// <summary>
    /// Case Versus Representation Versus
    /// </summary>
    public class objCaseVersusRepresentationVersus
    {
        /// <summary>
        /// Stands alone rather than deriving from objCaseEntity, so it repeats folder and case ids
        /// itself and holds entity id and name for both the representation side and the versus
        /// side, next to three link ids.
        /// </summary>
        public int IDKLCaseVersusRepresentationVersus { get; set; }
        public int IDKLCaseVersusRepresentation { get; set; }
        public int IDKLCaseVersus { get; set; }

        public int IDKLFolder { get; set; }
        public int IDKLCase { get; set; }
        public int IDEntityVersusRepresentation { get; set; }
        public string NameVersusRepresentation { get; set; }

        public string NameVersus { get; set; }
        public int IDEntityVersus { get; set; }
    }

    /// <summary>
    /// Like judges, others, parties, managers and team, these entries add nothing to objCaseEntity;
    /// only their type and the objCasePlayers list that holds them tell them apart.
    /// </summary>
    public class objCaseInsurer : objCaseEntity
    {
    }

    public class objCaseExecutionAgent : objCaseEntity
    {
    }

    public class objCaseInsolvencyAdmin : objCaseEntity
    {
    }

}
