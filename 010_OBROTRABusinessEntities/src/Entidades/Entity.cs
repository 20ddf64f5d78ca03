using System.Collections;
using System.Collections.Generic;
using System;
using System.Data;
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.Entity;
using OBROTRA.BusinessObjects.File;
using OBROTRA.BusinessEntities.Opcoes;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class Entity
    {
        #region Attributes

        /// <summary>
        /// Id of the entity
        /// </summary>
        public int iIDEntity { set; get; }
        /// <summary>
        /// Id of the country
        /// </summary>
        public int iIDCountry { set; get; }
        /// <summary>
        /// Id of the language
        /// </summary>
        public int iIDLanguage { set; get; }
        /// <summary>
        /// Id of the currency
        /// </summary>
        public int iIDCurrency { set; get; }
        /// <summary>
        /// Id of the preferred contact
        /// </summary>
        public int iIDPreferredContact { set; get; }
        /// <summary>
        /// Id of the preferred address
        /// </summary>
        public int iIDPreferredAddress { set; get; }
        /// <summary>
        /// Id of the account
        /// </summary>
        public int iIDAccount { set; get; }
        /// <summary>
        /// Id of the organization type
        /// </summary>
        public int iIDOrganizationType { set; get; }

        /// <summary>
        /// Entity is active
        /// </summary>
        public bool bIsActive { set; get; }
        /// <summary>
        /// Entity is private
        /// </summary>
        public bool bIsPrivate { set; get; }
        /// <summary>
        /// Entity Name
        /// </summary>
        public string sName { set; get; }
        /// <summary>
        /// Entity VAT Number
        /// </summary>
        public string sVATNumber { set; get; }
        /// <summary>
        /// Entity Branch Office
        /// </summary>
        public string sBranchOfficeFinance { set; get; }
        /// <summary>
        /// Entity Address
        /// </summary>
        public string sAddress { set; get; }
        /// <summary>
        /// Entity Local
        /// </summary>
        public string sLocal { set; get; }
        /// <summary>
        /// Entity Cell Phone
        /// </summary>
        public string sCellPhoneNumber { set; get; }
        /// <summary>
        /// Entity Notes
        /// </summary>
        public string sNotesEntity { set; get; }
        /// <summary>
        /// Options when new entity is created in the portal
        /// </summary>
        public int iSPSPortalAction { set; get; }
        /// <summary>
        /// The URL of portal where the new entity is created
        /// </summary>
        public string sUrlPortal { set; get; }
        /// <summary>
        /// The external URL of portal 
        /// </summary>
        public string sUrlExternalPortal { set; get; }
        /// <summary>
        /// The name of entity that will be displayed in lists
        /// </summary>
        public string sShowAs { set; get; }
        /// <summary>
        /// Unique ID of the entity in the other system that you want to integrate with this one.
        /// </summary>
        public int MyProperty { set; get; }
        /// <summary>
        /// Date that the entity was registered
        /// </summary>
        public DateTime dtRegisterDate { set; get; }
        /// <summary>
        /// Id of the district
        /// </summary>
        public int iIDDistrict { set; get; }
        /// <summary>
        /// Id of the town hall
        /// </summary>
        public int iIDTownHall { set; get; }
        /// <summary>
        /// Id of the parish
        /// </summary>
        public int iIDParish { set; get; }
        /// <summary>
        /// Id of the entityProfile
        /// </summary>
        public int iIDEntityProfile { set; get; }
        /// <summary>
        /// Id of the job
        /// </summary>
        public int iIDJob { set; get; }
        /// <summary>
        /// Id of the department
        /// </summary>
        public int iIDDepartment { set; get; }
        /// <summary>
        /// Id of the EntitySpouse
        /// </summary>
        public int iIDEntitySpouse { set; get; }
        /// <summary>
        /// Name of the jobTitle
        /// </summary>
        public string sJobTitle { set; get; }
        /// <summary>
        /// Name of the PassportNumber
        /// </summary>
        public string sPassportNumber { set; get; }
        /// <summary>
        /// Name of the nationality
        /// </summary>
        public string sNationality { set; get; }
        /// <summary>
        /// The Civil Status
        /// </summary>
        public string sCivilStatus { set; get; }
        /// <summary>
        /// Name of the SystemOfProperty
        /// </summary>
        public string sSystemOfProperty { set; get; }
        /// <summary>
        /// Notes of the EntityProfile
        /// </summary>
        public string sNotesEntityProfile { set; get; }
        /// <summary>
        /// Identification Number
        /// </summary>
        public string sIdentificationNumber { set; get; }
        /// <summary>
        /// Identification Archice
        /// </summary>
        public string sIdentificationArchive { set; get; }
        /// <summary>
        /// Fiscal Number
        /// </summary>
        public string sFiscalNumber { set; get; }
        /// <summary>
        ///Birthplace
        /// </summary>
        public string sBirthplace { set; get; }
        /// <summary>
        /// The sex of Entity Profiel
        /// </summary>
        public string sSex { set; get; }
        /// <summary>
        /// Identification Emission Date
        /// </summary>
        public DateTime dtIdentificationEmissionDate { set; get; }
        /// <summary>
        /// Identification Due Date
        /// </summary>
        public DateTime dtIdentificationDueDate { set; get; }
        /// <summary>
        /// Bithdate
        /// </summary>
        public DateTime dtBirthdate { set; get; }
        /// <summary>
        /// Associated File
        /// </summary>
        public bool bAssociatedFile { set; get; }
        /// <summary>
        /// Id of the System Of Property
        /// </summary>
        public int IDSystemOfProperty { set; get; }
        /// <summary>
        /// CurrencyHasChanged
        /// </summary>
        public bool CurrencyHasChanged { set; get; }
        /// <summary>
        /// CountryName
        /// </summary>
        public string sCountry { set; get; }
        /// <summary>
        /// CountryISO
        /// </summary>
        public string CountryISO { set; get; }
        /// <summary>
        /// Language Acronym
        /// </summary>
        public string sAcronym { set; get; }
        /// <summary>
        /// Currency Name
        /// </summary>
        public string sCurrency { set; get; }
        /// <summary>
        /// Currency Symbol
        /// </summary>
        public string sSymbol { set; get; }
        /// <summary>
        /// Currency DecimalPlace
        /// </summary>
        public int iDecimalPlace { set; get; }

        /// <summary>
        /// Lista de Communications
        /// </summary>
        public List<Communication> communications { set; get; }
        /// <summary>
        /// Lista de todos os telefones de uma entidade
        /// </summary>
        public List<Communication> phones { set; get; }
        /// <summary>
        /// Lista de todos os emails de uma entidade
        /// </summary>
        public List<Communication> emails { set; get; }
        /// <summary>
        /// Lista de todos os fax de uma entidade
        /// </summary>
        public List<Communication> fax { set; get; }
        /// <summary>
        /// Lista de todos os other
        /// </summary>
        public List<Communication> other { set; get; }
        /// <summary>
        /// Lista de todos os addresses de uma entidade
        /// </summary>
        public List<Address> addresses { set; get; }
        /// <summary>
        /// Lista de todos os entidades de uma entidade
        /// </summary>
        public List<Entity> entities { set; get; }

        /// <summary>
        /// Id of the Cliente
        /// </summary>
        public int ClienteID { set; get; }
        /// <summary>
        /// Postal code
        /// </summary>
        public string CodPostal { set; get; }
        /// <summary>
        /// Local Text
        /// </summary>
        public string LocalidadeCPText { set; get; }
        /// <summary>
        /// Email
        /// </summary>
        public string Email { set; get; }
        /// <summary>
        /// Fax Number
        /// </summary>
        public string Fax { set; get; }
        /// <summary>
        /// NomePessoaContacto
        /// </summary>
        public string NomePessoaContacto { set; get; }
        /// <summary>
        /// Country
        /// </summary>
        public string Pais { set; get; }
        /// <summary>
        /// Id of the Dossier
        /// </summary>
        public int DossierID { set; get; }
        /// <summary>
        /// Is Customer
        /// </summary>
        public bool Cliente { set; get; }
        /// <summary>
        /// Is the Default Customer
        /// </summary>
        public bool Default { set; get; }
        /// <summary>
        /// Id of the Customer
        /// </summary>
        public int EntClienteID { set; get; }
        /// <summary>
        /// Id of the KLFolder
        /// </summary>
        public int IDKLFolder { set; get; }
        /// <summary>
        /// Number of the Phone
        /// </summary>
        public string Telefone { set; get; }

        /// <summary>
        /// EnumEntidadeTipoContencioso List
        /// </summary>
        public List<EnumEntidadeTipoContencioso> Roles { set; get; }
        /// <summary>
        /// EntityCustomer Class
        /// </summary>
        public EntityCustomer attributeCustomer { set; get; }
        /// <summary>
        /// EntityEmployee Class
        /// </summary>
        public EntityEmployee attributeEmployee { set; get; }
        /// <summary>
        /// EntityJurist Class
        /// </summary>
        public EntityJurist attributeJurist { set; get; }
        /// <summary>
        /// EntityJudge Class
        /// </summary>
        public EntityJudge attributeJudge { set; get; }
        /// <summary>
        /// EntityExpert Class
        /// </summary>
        public EntityExpert attributeExpert { set; get; }
        /// <summary>
        /// EntityWitness Class
        /// </summary>
        public EntityWitness attributeWitness { set; get; }
        /// <summary>
        /// EntityCourt Class
        /// </summary>
        public EntityCourt attributeCourt { set; get; }
        /// <summary>
        /// EntityCustomerPotencial Class
        /// </summary>
        public EntityCustomerPotencial attributeCustomerPotencial { set; get; }
        /// <summary>
        /// EntitySupplier Class
        /// </summary>
        public EntitySupplier attributeSupplier { set; get; }
        /// <summary>
        /// EntityPatient Class
        /// </summary>
        public EntityPatient attributePatient { set; get; }
        /// <summary>
        /// EntityConsultant Class
        /// </summary>
        public EntityConsultant attributeConsultant { set; get; }
        /// <summary>
        /// EntityInsurer Class
        /// </summary>
        public EntityInsurer attributeInsurer { set; get; }
        /// <summary>
        /// EntityCompany Class
        /// </summary>
        public BusinessObjects.Entity.EntityCompany attributeCompany { set; get; }
        /// <summary>
        /// HashTable loaded roles
        /// </summary>
        public Hashtable hLoadedRoles { set; get; }
        /// <summary>
        /// RoleList with the names
        /// </summary>
        public Hashtable hRoles { set; get; }
        /// <summary>
        /// EntityProprietary Class
        /// </summary>
        public EntityProprietary attributeProprietary { set; get; }
        /// <summary>
        /// Entity have documents
        /// </summary>
        public bool haveDocuments { set; get; }
        /// <summary>
        /// Entity have Issued Documents
        /// </summary>
        public bool hasIssuedDocuments { set; get; }
        /// <summary>
        /// Entity Files List
        /// </summary>
        public List<objFile> Files { set; get; }
        /// <summary>
        /// Staef of the Entity
        /// </summary>
        public DataRowState State { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Entity()
        {
            // Every list and table starts empty rather than null, so the Add and Exists calls in
            // the contact helpers and the role code work on a brand-new entity.
            communications = new List<Communication>();
            phones = new List<Communication>();
            emails = new List<Communication>();
            fax = new List<Communication>();
            other = new List<Communication>();
            addresses = new List<Address>();

            Roles = new List<EnumEntidadeTipoContencioso>();

            hLoadedRoles = new Hashtable();
            hRoles = new Hashtable();

            // Default values for a new record: department -1, organization type 1, active, not
            // private, and an empty identification number.
            iIDDepartment = -1;
            iIDOrganizationType = 1;
            bIsActive = true;
            bIsPrivate = false;
            sIdentificationNumber = string.Empty;

            CurrencyHasChanged = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iIDEntity"></param>
        public Entity(int iIDEntity) : this()
        {
            // Only sets the id. Call Load to read the rest of the record.
            this.iIDEntity = iIDEntity;
        }

        /// <summary>
        /// Separates the Communications in different lists bu type
        /// </summary>
        private void CommunicationsSeparation()
        {
            // Sorts each communication into a typed list by its type string, compared exactly and
            // case-sensitively. Any type other than "Email", "Phone" or "Fax" is put in phones.
            // Nothing goes into other, and the typed lists are added to, not cleared, here.
            foreach (Communication comm in this.communications)
            {
                switch (comm.sCommunicationType)
                {
                    case "Email":
                        emails.Add(comm);
                        break;
                    case "Phone":
                        phones.Add(comm);
                        break;
                    case "Fax":
                        fax.Add(comm);
                        break;
                    default:
                        phones.Add(comm);
                        break;
                }
            }
        }

        /// <summary>
        /// Load of the Entity by Id
        /// </summary>
        public void Load()
        {
            // Fills the scalar fields first. Everything after this step reads iIDEntity to fetch
            // the related data.
            EntityBusinessRules.GetEntityByID(this);

            Hashtable entityRoles = new Hashtable();
            // Returns the role list and, through the out parameter, a table that is kept as
            // hRoles.
            this.Roles = EntityBusinessRules.LoadEntityRoles(this.iIDEntity, out entityRoles);
            hRoles = entityRoles;

            this.communications = EntityBusinessRules.GetAllCommunicationsByIDEntity(this.iIDEntity);
            // Must run after communications is replaced, because it splits that new list into
            // phones, emails and fax.
            CommunicationsSeparation();
            this.addresses = EntityBusinessRules.GetAllAddressesByIDEntity(this.iIDEntity);

            // Every role except irs is recorded in hLoadedRoles and has its role attributes
            // loaded. irs stays in Roles but gets neither. Hashtable.Add throws if the same role
            // id is already a key.
            foreach (EnumEntidadeTipoContencioso role in this.Roles)
            {
                int tempInt = (int)role;
                if (tempInt != (int)EnumEntidadeTipoContencioso.irs)
                {
                    this.hLoadedRoles.Add(tempInt, tempInt);
                    EntityBusinessRules.LoadRoleAttributes(this, tempInt);
                }
            }

            // Only clients are checked for documents. Issued documents are queried only when some
            // documents exist. Every other path leaves both flags false.
            if (this.Roles.Contains(EnumEntidadeTipoContencioso.Cliente))
            {
                this.haveDocuments = EntityBusinessRules.HaveDocuments(this.iIDEntity);
                if (this.haveDocuments)
                    this.hasIssuedDocuments = EntityBusinessRules.HasIssuedDocuments(this.iIDEntity);
                else
                    this.hasIssuedDocuments = false;
            }
            else
            {
                this.haveDocuments = false;
                this.hasIssuedDocuments = false;
            }
        }

        /// <summary>
        /// Save an Entity
        /// </summary>
        /// <param name="iIDUser">The User id</param>
        /// <returns></returns>
        public int Save(int iIDUser)
        {
            int id = 0;
            // A positive id means the record already exists and is updated, and its own id is
            // returned. Zero or a negative id inserts, and the id comes from the insert.
            if (this.iIDEntity > 0)
            {
                EntityBusinessRules.UpdateEntity(this, iIDUser);
                id = this.iIDEntity;
            }
            else
            {
                id = EntityBusinessRules.InsertEntity(this, iIDUser);
            }

            return id;
        }

        /// <summary>
        /// Save an Entity With Transactions
        /// </summary>
        /// <param name="iIDUser">The User id</param>
        /// <param name="cm">The Connection Manager</param>
        /// <returns></returns>
        public int SaveWithTrans(int iIDUser, ref ConnectionManager cm)
        {
            int id = 0;
            // Same insert-or-update choice as Save, run on the caller's connection manager so it
            // can share a transaction. An update returns the entity's own id.
            if (this.iIDEntity > 0)
            {
                EntityBusinessRules.UpdateEntityWithTrans(this, iIDUser, ref cm);
                id = this.iIDEntity;
            }
            else
            {
                id = EntityBusinessRules.InsertEntityWithTrans(this, iIDUser, ref cm);
            }

            return id;
        }

        /// <summary>
        /// Save an Entity Proprietary
        /// </summary>
        /// <param name="iIDUser">The User id</param>
        public void SaveProprietary(int iIDUser)
        {
            // Does nothing for an entity that has no positive id yet. attributeProprietary must be
            // set, because its LogoBillingPath is passed straight on.
            if (this.iIDEntity > 0)
            {
                EntityBusinessRules.UpdateEntityProprietary(this, iIDUser);
                OpcoesBusinessRules.Update(this.attributeProprietary.LogoBillingPath);
            }
        }

        /// <summary>
        /// Add a Role to the Entity
        /// </summary>
        /// <param name="myRole">Role to add</param>
        public void AddRole(EnumEntidadeTipoContencioso myRole)
        {
            // The role is appended even if it is already in the list. Each known role then gets a
            // fresh, empty attribute object, which replaces any existing one.
            this.Roles.Add(myRole);
            switch (myRole)
            {
                case EnumEntidadeTipoContencioso.Tribunal:
                    this.attributeCourt = new EntityCourt();
                    break;
                case EnumEntidadeTipoContencioso.Cliente:
                    this.attributeCustomer = new EntityCustomer();
                    break;
                case EnumEntidadeTipoContencioso.Funcionario:
                    this.attributeEmployee = new EntityEmployee();
                    break;
                case EnumEntidadeTipoContencioso.Perito:
                    this.attributeExpert = new EntityExpert();
                    break;
                // All six of these roles share one attributeJurist object.
                case EnumEntidadeTipoContencioso.Advogado:
                case EnumEntidadeTipoContencioso.Jurista:
                case EnumEntidadeTipoContencioso.Sócio:
                case EnumEntidadeTipoContencioso.Prestador:
                case EnumEntidadeTipoContencioso.BusinessProvider:
                case EnumEntidadeTipoContencioso.Employee:
                    this.attributeJurist = new EntityJurist();
                    break;
                case EnumEntidadeTipoContencioso.Fornecedor:
                    this.attributeSupplier = new EntitySupplier();
                    break;
                case EnumEntidadeTipoContencioso.Paciente:
                    this.attributePatient = new EntityPatient();
                    break;
                case EnumEntidadeTipoContencioso.Testemunha:
                    this.attributeWitness = new EntityWitness();
                    break;
                case EnumEntidadeTipoContencioso.Juíz:
                    this.attributeJudge = new EntityJudge();
                    break;
                case EnumEntidadeTipoContencioso.ClientePotencial:
                    this.attributeCustomerPotencial = new EntityCustomerPotencial();
                    break;
                case EnumEntidadeTipoContencioso.Consultor_Parceiro:
                    this.attributeConsultant = new EntityConsultant();
                    break;
                case EnumEntidadeTipoContencioso.Seguradora:
                    this.attributeInsurer = new EntityInsurer();
                    break;
                case EnumEntidadeTipoContencioso.Empresa:
                    this.attributeCompany = new BusinessObjects.Entity.EntityCompany();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Remove a Role to the Entity
        /// </summary>
        /// <param name="myRole">Role to remove</param>
        public void RemoveRole(EnumEntidadeTipoContencioso myRole)
        {
            // List.Remove drops only the first occurrence of the role. It also clears the matching
            // attribute object.
            this.Roles.Remove(myRole);
            switch (myRole)
            {
                case EnumEntidadeTipoContencioso.Tribunal:
                    this.attributeCourt = null;
                    break;
                case EnumEntidadeTipoContencioso.Cliente:
                    this.attributeCustomer = null;
                    break;
                case EnumEntidadeTipoContencioso.Funcionario:
                    this.attributeEmployee = null;
                    break;
                case EnumEntidadeTipoContencioso.Fornecedor:
                    this.attributeSupplier = null;
                    break;
                case EnumEntidadeTipoContencioso.Testemunha:
                    this.attributeWitness = null;
                    break;
                case EnumEntidadeTipoContencioso.Juíz:
                    this.attributeJudge = null;
                    break;
                case EnumEntidadeTipoContencioso.Perito:
                    this.attributeExpert = null;
                    break;
                case EnumEntidadeTipoContencioso.ClientePotencial:
                    this.attributeCustomerPotencial = null;
                    break;
                case EnumEntidadeTipoContencioso.Consultor_Parceiro:
                    this.attributeConsultant = null;
                    break;
                case EnumEntidadeTipoContencioso.Seguradora:
                    this.attributeInsurer = null;
                    break;
                case EnumEntidadeTipoContencioso.Empresa:
                    this.attributeCompany = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only used in two situations
        /// 1.When the user change from a Lawyer to a Solicitador or vice-versa
        /// 2.When the user change from a Customer to a Potential Customer or vice-versa
        /// </summary>
        /// <param name="oldRole">old role</param>
        /// <param name="newRole">new role</param>
        public void switchRole(EnumEntidadeTipoContencioso oldRole, EnumEntidadeTipoContencioso newRole)
        {
            // Changes only the Roles list. Role attribute objects are left as they are, and
            // newRole is never added twice.
            if (this.Roles.Contains(oldRole))
                this.Roles.Remove(oldRole);

            if (!this.Roles.Contains(newRole))
                this.Roles.Add(newRole);
        }

        /// <summary>
        /// Only used in two situations
        /// 1.When the user change from a Lawyer to a Solicitador or vice-versa
        /// 2.When the user change from a Customer to a Potential Customer or vice-versa
        /// </summary>
        /// <param name="oldRole">old role</param>
        /// <param name="newRole">new role</param>
        public void switchLoadedRole(int oldRole, int newRole)
        {
            // Keeps hLoadedRoles in step with a role switch. Keys are the int role values, and
            // newRole is added once at most.
            if (this.hLoadedRoles.Contains(oldRole))
                this.hLoadedRoles.Remove(oldRole);

            if (!this.hLoadedRoles.Contains(newRole))
                this.hLoadedRoles.Add(newRole, newRole);
        }

        /// <summary>
        /// Adds a contact Phone when creating an Entity.
        /// This method creates the communications from a simple phone input
        /// only used in the screen Advanced New Customer
        /// </summary>
        /// <param name="phone">the Phone Number</param>
        /// <returns>true if it was able to create the phone</returns>
        public bool AddContactPhone(string phone)
        {
            // Null, empty and whitespace-only input is rejected before any Communication is built.
            // The stored number itself is not trimmed.
            if (phone == null || phone.Trim().Equals(string.Empty))
                return false;

            List<string> phoneTypes = new List<string>() { "Telefone 1", "Telefone 2", "Telefone 3" };

            Communication comm = new Communication();
            comm.sCommunication = phone;
            comm.sCommunicationType = "Phone";

            // Picks the first of the three phone slots that no existing phone uses, matching on
            // sCommunicationSubType. With "Telefone 1" and "Telefone 3" already present, this
            // yields "Telefone 2". When all three are taken, Find returns null and the switch
            // below falls to its default.
            string subType = phoneTypes.Find(delegate(string tmpPhone)
                {
                    if (this.phones.Exists(delegate(Communication tmpEntPhone)
                    {
                        return tmpEntPhone.sCommunicationSubType == tmpPhone;
                    }))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });

            // Maps the chosen slot name to its sub-type id: slots 1 to 3 become ids 4 to 6. Email
            // slots use ids 1 to 3 and fax uses 7. A null subType (no free slot) hits the default,
            // returns false and adds nothing.
            switch (subType)
            {
                case "Telefone 1":
                    comm.iIDEntityCommunicationSubType = 4;
                    break;
                case "Telefone 2":
                    comm.iIDEntityCommunicationSubType = 5;
                    break;
                case "Telefone 3":
                    comm.iIDEntityCommunicationSubType = 6;
                    break;
                default:
                    return false;
            }

            comm.sCommunicationSubType = subType;
            comm.iIDEntity = this.iIDEntity;
            // Marks the new entry as changed, so saving the entity picks it up.
            comm.bUpdated = true;

            // The entry goes into both the combined communications list and the typed phones list,
            // so that later calls see the slot as taken.
            this.communications.Add(comm);
            this.phones.Add(comm);

            return true;
        }

        /// <summary>
        /// Adds a contact Email
        /// This method creates the communications from a simple email input
        /// only used in the screen Advanced New Customer
        /// </summary>
        /// <param name="eMail">the Email</param>
        /// <returns>true if it was able to create the email</returns>
        public bool AddContactEmail(string eMail)
        {
            // Blank or null input returns false and leaves the lists untouched. The e-mail text is
            // stored as given, without trimming.
            if (eMail == null || eMail.Trim().Equals(string.Empty))
                return false;

            List<string> phoneTypes = new List<string>() { "Email 1", "Email 2", "Email 3" };

            Communication comm = new Communication();
            comm.sCommunication = eMail;
            comm.sCommunicationType = "Email";

            // Same slot search as for phones, checked against the emails list. It returns the
            // first free "Email n", or null when all three are used.
            string subType = phoneTypes.Find(delegate(string tmpEmail)
                {
                    if (this.emails.Exists(delegate(Communication tmpEntEmail)
                    {
                        return tmpEntEmail.sCommunicationSubType == tmpEmail;
                    }))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });

            // Email slots map to sub-type ids 1 to 3. No free slot means false and no entry.
            switch (subType)
            {
                case "Email 1":
                    comm.iIDEntityCommunicationSubType = 1;
                    break;
                case "Email 2":
                    comm.iIDEntityCommunicationSubType = 2;
                    break;
                case "Email 3":
                    comm.iIDEntityCommunicationSubType = 3;
                    break;
                default:
                    return false;
            }

            comm.sCommunicationSubType = subType;
            comm.iIDEntity = this.iIDEntity;
            comm.bUpdated = true;

            // The entry is added to both communications and emails, so the next call picks the
            // following slot.
            this.communications.Add(comm);
            this.emails.Add(comm);

            return true;
        }

        /// <summary>
        /// Adds a contact Fax
        /// This method creates the communications from a simple fax input
        /// only used in the screen Advanced New Customer
        /// </summary>
        /// <param name="sFax">the Fax Number</param>
        /// <returns>true if it was able to create the fax</returns>
        public bool AddContactFax(string sFax)
        {
            // Fax has no slot limit. Every non-blank call adds another entry with sub-type id 7
            // and the fixed sub-type name "Fax".
            if (sFax == null || sFax.Trim().Equals(string.Empty))
                return false;

            Communication comm = new Communication();
            comm.sCommunication = sFax;
            comm.sCommunicationType = "Fax";
            comm.iIDEntityCommunicationSubType = 7;
            comm.sCommunicationSubType = "Fax";
            comm.iIDEntity = this.iIDEntity;
            comm.bUpdated = true;

            // The entry is kept in both the combined list and the fax list.
            this.communications.Add(comm);
            this.fax.Add(comm);

            return true;
        }

        /// <summary>
        /// Adds a contact Address
        /// This method creates the Address from a simple Address input
        /// only used in the screen Advanced New Customer
        /// </summary>
        /// <param name="sAddress">the Address</param>
        /// <returns>true if it was able to create the address</returns>
        public bool AddContactAddress(string sAddress)
        {
            // Shorthand that leaves locality and both postal-code fields empty.
            return AddContactAddress(sAddress, string.Empty, string.Empty, string.Empty);
        }
        /// <summary>
        /// Adds a new address in the first free "Endereço" slot, of three at most. It returns false
        /// for a blank address or when all three slots are taken.
        /// </summary>
        public bool AddContactAddress(string sAddress, string sLocal, string sPostalCode, string sPostalCodeLocal) 
        {
            // A blank or null street line returns false. The other three fields are stored as
            // given, and null is allowed for them.
            if (sAddress == null || sAddress.Trim().Equals(string.Empty))
                return false;

            List<string> addressTypes = new List<string>() { "Endereço 1", "Endereço 2", "Endereço 3" };

            Address comm = new Address();
            comm.sAddress = sAddress;
            comm.sLocal = sLocal;
            comm.sPostalCode = sPostalCode; 
            comm.sPostalCodeLocal = sPostalCodeLocal;

            // Slots are matched on sEntityAddressType of the existing addresses. The first unused
            // name wins, and null means all three are taken.
            string subType = addressTypes.Find(delegate(string tmpAddress)
            {
                if (this.addresses.Exists(delegate(Address tmpEntAddress)
                {
                    return tmpEntAddress.sEntityAddressType == tmpAddress;
                }))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            });

            // The slot name maps to address type ids 1 to 3. A null slot returns false before
            // anything is added.
            switch (subType)
            {
                case "Endereço 1":
                    comm.iIDEntityAddressType = 1;
                    break;
                case "Endereço 2":
                    comm.iIDEntityAddressType = 2;
                    break;
                case "Endereço 3":
                    comm.iIDEntityAddressType = 3;
                    break;
                default:
                    return false;
            }

            comm.sEntityAddressType = subType;
            comm.iIDEntity = this.iIDEntity;
            comm.bUpdated = true;

            // Addresses have a single list, so only that list is updated.
            this.addresses.Add(comm);

            return true;
        }
    }
}
