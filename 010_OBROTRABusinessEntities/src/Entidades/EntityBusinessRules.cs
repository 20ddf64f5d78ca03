/*
 * Maps entity rows from EntityDataAccess onto Entity and its per-role attribute objects, and
 * writes those objects back through ConnectionManager transactions. On the read side,
 * GetEntityByID fills the shared entity fields and LoadEntityRoles returns the role list and the
 * hRoles table. LoadRoleAttributes then fills, for one role, the matching attribute object on the
 * Entity. On the write side, InsertEntity, UpdateEntity and UpdateEntityProprietary open a
 * transaction, write the base row and profile, then communications, addresses and role data, and
 * commit or roll back as one unit. The ...WithTrans methods do the same writes on a transaction
 * the caller owns and leave commit, rollback and end to that caller. Most other public methods
 * forward to EntityDataAccess, some through DBUtils translation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Entity;
using OBROTRA.DataAccess.Entidade;
using OBROTRA.DataAccess;

namespace OBROTRA.BusinessEntities.Entidades
{
    /// <summary>
    /// Entity class.
    /// </summary>  
    public class EntityBusinessRules : BaseBusinessRules
    {
        #region "private properties"

        /// <summary>
        /// Asks the ConnectionManager singleton for the database on every access and caches
        /// nothing, so it holds no state of its own. It is read only in SaveEntityRoles, for the
        /// roles that get a bare role link and no attribute table.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        #endregion
        
        #region "GetAll methods"

        /// <summary>
        /// Hands back the data-access reader unread and undisposed. The caller owns it and must
        /// read and close it; nothing here closes it on the caller's behalf.
        /// </summary>
        public static IDataReader GetAllEntityType()
        {
            return EntityDataAccess.GetAllEntityTypes();
        }

        /// <summary>
        /// Forwards the role name and the role id together, unchanged. No check is made here that
        /// the two describe the same role.
        /// </summary>
        public static DataSet GetAllEntityByRole(string EntityRole, int IDEntityRole)
        {
            return EntityDataAccess.GetAllEntityByRole(EntityRole, IDEntityRole);
        }

        /// <summary>
        /// DataSet counterpart of GetAllEntityRole. The DataSet comes back already filled, so
        /// unlike the reader variant nothing is left open for the caller to close.
        /// </summary>
        public static DataSet DSGetAllEntityRole()
        {
            return EntityDataAccess.DSGetAllEntityRole();
        }

        /// <summary>
        /// Reader variant of DSGetAllEntityRole, returned open. The caller must dispose it, or the
        /// underlying connection stays in use.
        /// </summary>
        public static IDataReader GetAllEntityRole()
        {
            return EntityDataAccess.GetAllEntityRole();
        }

        /// <summary>
        /// Builds one AddressType per reader row, in reader order. A null IDEntityAddressType
        /// leaves the id at its initial value. A null AddressType leaves the text unset and skips
        /// the translation lookup altogether.
        /// </summary>
        public static AddressTypeCollection GetAllAddressTypes()
        {
            AddressType oAux;
            AddressTypeCollection tempCollection = new AddressTypeCollection();
            // The using block disposes the reader when the loop ends or when a read throws. On a
            // throw the partly built collection is lost along with the exception.
            using (IDataReader oReader = EntityDataAccess.GetAllAddressTypes())
            {
                while (oReader.Read())
                {
                    oAux = new AddressType();

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityAddressType")))
                        oAux.idEntityAddressType = oReader.GetInt32(oReader.GetOrdinal("IDEntityAddressType"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("AddressType")))
                    {
                        // DBFieldTranslate is keyed by table name, column name and the row's id,
                        // and this call reads that id from IDEntityAddressType. A null result
                        // means no translation exists, so the raw column text is kept. Example:
                        // for id 3 with no translation the stored AddressType text is used; with a
                        // translation, that text replaces it.
                        string valueTranslateTag = DBUtils.DBFieldTranslate("EntityAddressType", "AddressType", oReader.GetInt32(oReader.GetOrdinal("IDEntityAddressType")));
                        if (valueTranslateTag == null)
                            oAux.addressType = oReader.GetString(oReader.GetOrdinal("AddressType"));
                        else
                            oAux.addressType = valueTranslateTag;
                    }
                    
                    // Every row is added, even one whose columns were all null, so the collection
                    // count always equals the number of rows the reader returned.
                    tempCollection.Add(oAux);
                }
            }
            
            return tempCollection;
        }

        /// <summary>
        /// Follows the GetAllAddressTypes pattern for the email communication subtypes. Each row
        /// becomes a CommunicationSubType with its id and its display text, translated where a
        /// translation exists.
        /// </summary>
        public static CommunicationSubTypeCollection GetAllEmailTypes()
        {
            CommunicationSubTypeCollection tempCollection = new CommunicationSubTypeCollection();
            CommunicationSubType oAux;
            using (IDataReader oReader = EntityDataAccess.GetAllEmailTypes())
            {
                while (oReader.Read())
                {
                    oAux = new CommunicationSubType();

                    if(!oReader.IsDBNull(oReader.GetOrdinal("IDEntityCommunicationSubType")))
                        oAux.iIDEntityCommunicationSubType = oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationSubType"));

                    // The raw subtype text is set here first, so it stays as the value whenever
                    // the translation block below is not entered.
                    if (!oReader.IsDBNull(oReader.GetOrdinal("CommunicationSubType")))
                        oAux.sCommunicationSubType = oReader.GetString(oReader.GetOrdinal("CommunicationSubType"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityCommunicationType")))
                    {
                        // Subtype translations live under table EntityCommunicationSubType and
                        // column CommunicationSubType, keyed by the subtype id. A null result
                        // falls back to the raw column text.
                        string valueTranslateTag = DBUtils.DBFieldTranslate("EntityCommunicationSubType", "CommunicationSubType", oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationSubType")));
                        if (valueTranslateTag == null)
                            oAux.sCommunicationSubType = oReader.GetString(oReader.GetOrdinal("CommunicationSubType"));
                        else
                            oAux.sCommunicationSubType = valueTranslateTag;
                    }

                    tempCollection.Add(oAux);
                }
            }

            return tempCollection;
        }

        /// <summary>
        /// Same row-to-object mapping as GetAllEmailTypes, over the phone subtypes. Here the
        /// translation block is entered whenever CommunicationSubType itself is non-null, so the
        /// raw text is assigned only inside that block.
        /// </summary>
        public static CommunicationSubTypeCollection GetAllPhoneTypes()
        {
            CommunicationSubTypeCollection tempCollection = new CommunicationSubTypeCollection();
            CommunicationSubType oAux;
            using (IDataReader oReader = EntityDataAccess.GetAllPhoneTypes())
            {
                while (oReader.Read())
                {
                    oAux = new CommunicationSubType();

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityCommunicationSubType")))
                        oAux.iIDEntityCommunicationSubType = oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationSubType"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("CommunicationSubType")))
                    {
                        // Phone and email subtypes share the same translation table and column,
                        // keyed by subtype id. A phone subtype and an email subtype with distinct
                        // ids therefore never collide.
                        string valueTranslateTag = DBUtils.DBFieldTranslate("EntityCommunicationSubType", "CommunicationSubType", oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationSubType")));
                        if (valueTranslateTag == null)
                            oAux.sCommunicationSubType = oReader.GetString(oReader.GetOrdinal("CommunicationSubType"));
                        else
                            oAux.sCommunicationSubType = valueTranslateTag;
                    }

                    tempCollection.Add(oAux);
                }
            }

            return tempCollection;
        }

        /// <summary>
        /// Fills the given Entity in place from the row for its iIDEntity, so
        /// memberEntity.iIDEntity must be set before the call. Each field is written only when its
        /// column is non-null, so a null column leaves whatever value the object already held. If
        /// the reader returns no row nothing changes at all. If it returns several, later rows
        /// overwrite earlier ones field by field.
        /// </summary>
        public static void GetEntityByID(Entity memberEntity)
        {
            using (IDataReader reader = EntityDataAccess.GetEntityByID(memberEntity.iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDCountry"))))
                        memberEntity.iIDCountry = reader.GetInt32(reader.GetOrdinal("IDcountry"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDLanguage"))))
                        memberEntity.iIDLanguage = reader.GetInt32(reader.GetOrdinal("IDLanguage"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDCurrency"))))
                        memberEntity.iIDCurrency = reader.GetInt32(reader.GetOrdinal("IDCurrency"));

                    // IDAccount is loaded here and passed back by the full UpdateEntity and the
                    // full InsertEntity overloads. The older hashtable-based insert and update do
                    // not carry it.
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAccount"))))
                        memberEntity.iIDAccount = reader.GetInt32(reader.GetOrdinal("IDAccount"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Name"))))
                        memberEntity.sName = reader.GetString(reader.GetOrdinal("Name"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("VATNumber"))))
                        memberEntity.sVATNumber = reader.GetString(reader.GetOrdinal("VATNumber"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("BranchOfficeFinance"))))
                        memberEntity.sBranchOfficeFinance = reader.GetString(reader.GetOrdinal("BranchOfficeFinance"));

                    // Dates are read with GetDateTime. A null RegisterDate leaves dtRegisterDate
                    // at the value it had before the call, not at a fresh default.
                    if (!(reader.IsDBNull(reader.GetOrdinal("RegisterDate"))))
                        memberEntity.dtRegisterDate = reader.GetDateTime(reader.GetOrdinal("RegisterDate"));

                    // The flag columns are read as booleans. The provider must return them as a
                    // bit or boolean type for GetBoolean to succeed.
                    if (!(reader.IsDBNull(reader.GetOrdinal("IsActive"))))
                        memberEntity.bIsActive = reader.GetBoolean(reader.GetOrdinal("IsActive"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IsPrivate"))))
                        memberEntity.bIsPrivate = reader.GetBoolean(reader.GetOrdinal("IsPrivate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDPreferredContact"))))
                        memberEntity.iIDPreferredContact = reader.GetInt32(reader.GetOrdinal("IDPreferredContact"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDPreferredAddress"))))
                        memberEntity.iIDPreferredAddress = reader.GetInt32(reader.GetOrdinal("IDPreferredAddress"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("NotesEntity"))))
                        memberEntity.sNotesEntity = reader.GetString(reader.GetOrdinal("NotesEntity"));

                    // SPSPortalAction is read as an int and written back unchanged by UpdateEntity
                    // and InsertEntity. Nothing in this class interprets its value.
                    if (!(reader.IsDBNull(reader.GetOrdinal("SPSPortalAction"))))
                        memberEntity.iSPSPortalAction = reader.GetInt32(reader.GetOrdinal("SPSPortalAction"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("UrlPortal"))))
                        memberEntity.sUrlPortal = reader.GetString(reader.GetOrdinal("UrlPortal"));
                    if (!(reader.IsDBNull(reader.GetOrdinal("UrlExternalPortal"))))
                        memberEntity.sUrlExternalPortal = reader.GetString(reader.GetOrdinal("UrlExternalPortal"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ShowAs"))))
                        memberEntity.sShowAs = reader.GetString(reader.GetOrdinal("ShowAs"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDOrganizationType"))))
                        memberEntity.iIDOrganizationType = reader.GetInt32(reader.GetOrdinal("IDOrganizationType"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDDistrict"))))
                        memberEntity.iIDDistrict = reader.GetInt32(reader.GetOrdinal("IDDistrict"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDTownHall"))))
                        memberEntity.iIDTownHall = reader.GetInt32(reader.GetOrdinal("IDTownHall"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDParish"))))
                        memberEntity.iIDParish = reader.GetInt32(reader.GetOrdinal("IDParish"));

                    // The profile columns from IDEntityProfile onwards come from the same row as
                    // the entity columns. GetEntityByID therefore returns the entity and its
                    // profile together in one result row. iIDEntityProfile is the key
                    // UpdateEntityProfile later uses to address the profile row.
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntityProfile"))))
                        memberEntity.iIDEntityProfile = reader.GetInt32(reader.GetOrdinal("IDEntityProfile"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDJob"))))
                        memberEntity.iIDJob = reader.GetInt32(reader.GetOrdinal("IDJob"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDDepartment"))))
                        memberEntity.iIDDepartment = reader.GetInt32(reader.GetOrdinal("IDDepartment"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntitySpouse"))))
                        memberEntity.iIDEntitySpouse = reader.GetInt32(reader.GetOrdinal("IDEntitySpouse"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("JobTitle"))))
                        memberEntity.sJobTitle = reader.GetString(reader.GetOrdinal("JobTitle"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("PassportNumber"))))
                        memberEntity.sPassportNumber = reader.GetString(reader.GetOrdinal("PassportNumber"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Nationality"))))
                        memberEntity.sNationality = reader.GetString(reader.GetOrdinal("Nationality"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CivilStatus"))))
                        memberEntity.sCivilStatus = reader.GetString(reader.GetOrdinal("CivilStatus"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("NotesEntityProfile"))))
                        memberEntity.sNotesEntityProfile = reader.GetString(reader.GetOrdinal("NotesEntityProfile"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IdentificationNumber"))))
                        memberEntity.sIdentificationNumber = reader.GetString(reader.GetOrdinal("IdentificationNumber"));

                    // The column ArchiveIdentification fills the field sIdentificationArchive. The
                    // word order is reversed between the column name and the field name.
                    if (!(reader.IsDBNull(reader.GetOrdinal("ArchiveIdentification"))))
                        memberEntity.sIdentificationArchive = reader.GetString(reader.GetOrdinal("ArchiveIdentification"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IdentificationEmissionDate"))))
                        memberEntity.dtIdentificationEmissionDate = reader.GetDateTime(reader.GetOrdinal("IdentificationEmissionDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IdentificationDueDate"))))
                        memberEntity.dtIdentificationDueDate = reader.GetDateTime(reader.GetOrdinal("IdentificationDueDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("FiscalNumber"))))
                        memberEntity.sFiscalNumber = reader.GetString(reader.GetOrdinal("FiscalNumber"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Birthplace"))))
                        memberEntity.sBirthplace = reader.GetString(reader.GetOrdinal("Birthplace"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Sex"))))
                        memberEntity.sSex = reader.GetString(reader.GetOrdinal("Sex"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("SystemOfProperty"))))
                        memberEntity.sSystemOfProperty = reader.GetString(reader.GetOrdinal("SystemOfProperty"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Birthdate"))))
                        memberEntity.dtBirthdate = reader.GetDateTime(reader.GetOrdinal("Birthdate"));

                    // Country, CountryISO, Acronym, Currency, Symbol and DecimalPlace are
                    // descriptive values carried in the same row next to the IDCountry and
                    // IDCurrency keys read above. None of them is passed back by the update
                    // methods in this class.
                    if (!(reader.IsDBNull(reader.GetOrdinal("Country"))))
                        memberEntity.sCountry = reader.GetString(reader.GetOrdinal("Country"));
                    if (!(reader.IsDBNull(reader.GetOrdinal("CountryISO"))))
                        memberEntity.CountryISO = reader.GetString(reader.GetOrdinal("CountryISO"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Acronym"))))
                        memberEntity.sAcronym = reader.GetString(reader.GetOrdinal("Acronym"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Currency"))))
                        memberEntity.sCurrency = reader.GetString(reader.GetOrdinal("Currency"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Symbol"))))
                        memberEntity.sSymbol = reader.GetString(reader.GetOrdinal("Symbol"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("DecimalPlace"))))
                        memberEntity.iDecimalPlace = reader.GetInt32(reader.GetOrdinal("DecimalPlace"));
                }
            }
        }

        /// <summary>
        /// Load attributes depending on the role
        /// </summary>
        /// <param name="myEntity">Entity</param>
        /// <param name="IDRole">idRole</param>
        public static void LoadRoleAttributes(Entity myEntity, int IDRole)
        {
            // The int is cast to the enum without validation. A value with no case here falls to
            // default and leaves myEntity unchanged. Each loader runs its own query keyed by
            // myEntity.iIDEntity, so that id must already be set. Only the attribute object for
            // this one role is replaced; the others are not touched.
            switch ((EnumEntidadeTipoContencioso)IDRole)
            {
                case EnumEntidadeTipoContencioso.Customer:
                    myEntity.attributeCustomer = LoadCustomerAttribute(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Employee:
                    myEntity.attributeEmployee = LoadEmployeeAttributes(myEntity.iIDEntity);
                    break;
                // All six jurist-type roles fill the one attributeJurist object. An entity holding
                // several of these roles gets the same data reloaded into it once per call.
                case EnumEntidadeTipoContencioso.InternalJurist:
                case EnumEntidadeTipoContencioso.Lawyer:
                case EnumEntidadeTipoContencioso.OutsourcingLawyer:
                case EnumEntidadeTipoContencioso.TaskForceAttorney:
                case EnumEntidadeTipoContencioso.InternalAttorney:
                case EnumEntidadeTipoContencioso.IProtectAttorney:
                    myEntity.attributeJurist = LoadJuristAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Judge:
                    myEntity.attributeJudge = LoadJudgeAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Expert:
                    myEntity.attributeExpert = LoadExpertAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Witness:
                    myEntity.attributeWitness = LoadWitnessAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Court:
                    myEntity.attributeCourt = LoadCourtAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.CustomerPotential:
                    myEntity.attributeCustomerPotencial = LoadCustomerPotencialAttributes(myEntity.iIDEntity);
                    break;
                // Cases that only break have no attribute object to load. For these roles the
                // entity keeps whatever its attribute fields already held.
                case EnumEntidadeTipoContencioso.Proprietary:
                    break;
                case EnumEntidadeTipoContencioso.Supplier:
                    myEntity.attributeSupplier = LoadSupplierAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Patient:
                    myEntity.attributePatient = LoadPatientAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.CustomerContact:
                    break;
                case EnumEntidadeTipoContencioso.EntityContact:
                    break;
                case EnumEntidadeTipoContencioso.OtherEntity:
                    break;
                case EnumEntidadeTipoContencioso.InternalEntity:
                    break;
                case EnumEntidadeTipoContencioso.Talent:
                    break;
                case EnumEntidadeTipoContencioso.Guild:
                    break;
                case EnumEntidadeTipoContencioso.Infrastructure:
                    break;
                case EnumEntidadeTipoContencioso.DIGICAEntity:
                    break;
                case EnumEntidadeTipoContencioso.StateFund:
                    break;
                case EnumEntidadeTipoContencioso.Firm:
                    break;
                case EnumEntidadeTipoContencioso.Lawsuit:
                    break;
                case EnumEntidadeTipoContencioso.infrCommonTermsRefusal:
                    break;
                case EnumEntidadeTipoContencioso.infrCommonTermsBailout:
                    break;
                case EnumEntidadeTipoContencioso.Hospital:
                    break;
                case EnumEntidadeTipoContencioso.Doctor:
                    break;
                case EnumEntidadeTipoContencioso.Consultant:
                    myEntity.attributeConsultant = LoadConsultantAttributes(myEntity.iIDEntity);
                    break;
                case EnumEntidadeTipoContencioso.Insurer:
                    myEntity.attributeInsurer = LoadInsurerAttributes(myEntity.iIDEntity);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Load the judge specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The judge attributes.</returns>
        private static EntityJudge LoadJudgeAttributes(int iIDEntity)
        {
            // A new EntityJudge is returned even when the reader has no rows, so callers always
            // get an object. In that case iIDAttributeJudge keeps its initial value, and saveJudge
            // inserts whenever that value is not above zero.
            EntityJudge judge = new EntityJudge();

            using (IDataReader reader = EntityDataAccess.GetJudgeAttributesByID(iIDEntity))
            {
                // With several rows, each non-null column of a later row overwrites the value
                // taken from an earlier row.
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeJudge"))))
                        judge.iIDAttributeJudge = reader.GetInt32(reader.GetOrdinal("IDAttributeJudge"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        judge.sNotes = reader.GetString(reader.GetOrdinal("Notes"));

                    // iIDCourt is the only link the judge row holds. saveJudge writes it back
                    // together with the notes.
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDCourt"))))
                        judge.iIDCourt = reader.GetInt32(reader.GetOrdinal("IDCourt"));
                }
            }
            return judge;
        }

        /// <summary>
        /// Load the expert specif attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The expert attributes.</returns>
        private static EntityExpert LoadExpertAttributes(int iIDEntity)
        {
            // Same one-object-per-call pattern as the judge loader. An empty reader returns an
            // EntityExpert whose attribute id is not above zero, which saveExpert takes as a new
            // row.
            EntityExpert expert = new EntityExpert();

            using (IDataReader reader = EntityDataAccess.GetExpertAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeExpert"))))
                        expert.iIDAttributeExpert = reader.GetInt32(reader.GetOrdinal("IDAttributeExpert"));

                    // The column FunctionDescription lands in sFunctiondescription, with a
                    // lower-case d in the field name.
                    if (!(reader.IsDBNull(reader.GetOrdinal("FunctionDescription"))))
                        expert.sFunctiondescription = reader.GetString(reader.GetOrdinal("FunctionDescription"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        expert.sNotes = reader.GetString(reader.GetOrdinal("Notes"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDOrganization"))))
                        expert.iIDOrganization = reader.GetInt32(reader.GetOrdinal("IDOrganization"));
                }
            }

            return expert;
        }

        /// <summary>
        /// Load the witness specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The witness attributes.</returns>
        private static EntityWitness LoadWitnessAttributes(int iIDEntity)
        {
            // The witness row holds only an id and notes. With no row found, saveWitness later
            // inserts instead of updating.
            EntityWitness witness = new EntityWitness();

            using (IDataReader reader = EntityDataAccess.GetWitnessAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeWitness"))))
                        witness.iIDAttributeWitness = reader.GetInt32(reader.GetOrdinal("IDAttributeWitness"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        witness.sNotes = reader.GetString(reader.GetOrdinal("Notes"));
                }
            }

            return witness;

        }

        /// <summary>
        /// Load the court specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The court attributes.</returns>
        private static EntityCourt LoadCourtAttributes(int iIDEntity)
        {
            // Loads the court row. The attribute id set here decides between update and insert in
            // saveCourt.
            EntityCourt court = new EntityCourt();

            using (IDataReader reader = EntityDataAccess.GetCourtAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeCourt"))))
                        court.iIDAttributeCourt = reader.GetInt32(reader.GetOrdinal("IDAttributeCourt"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Relation"))))
                        court.sRelation = reader.GetString(reader.GetOrdinal("Relation"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Circle"))))
                        court.sCircle = reader.GetString(reader.GetOrdinal("Circle"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("JudicialDistrict"))))
                        court.sJudicialDistrict = reader.GetString(reader.GetOrdinal("JudicialDistrict"));	
                    
                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        court.sNotes = reader.GetString(reader.GetOrdinal("Notes"));

                    // IDComarca is read last and passed as the final argument of both UpdateCourt
                    // and InsertCourt.
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDComarca"))))
                        court.IDComarca = reader.GetInt32(reader.GetOrdinal("IDComarca"));
                }
            }
            return court;
        }

        /// <summary>
        /// Load the employee specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The employee attributes.</returns>
        private static EntityEmployee LoadEmployeeAttributes(int iIDEntity)
        {
            // Employee attributes come from one row. Fields are set only for non-null columns, and
            // an empty reader returns an object that saveEmployee treats as new.
            EntityEmployee employee = new EntityEmployee();

            using (IDataReader reader = EntityDataAccess.GetEmployeeAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeEmployee"))))
                        employee.iIDAttributeEmployee = reader.GetInt32(reader.GetOrdinal("IDAttributeEmployee"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("InternalReference"))))
                        employee.sInternalReference = reader.GetString(reader.GetOrdinal("InternalReference"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("AccountableReference"))))
                        employee.sAccountableReference = reader.GetString(reader.GetOrdinal("AccountableReference"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("SocialSecurityNumber"))))
                        employee.sSocialSecurityNumber = reader.GetString(reader.GetOrdinal("SocialSecurityNumber"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Intern"))))
                        employee.bIntern = reader.GetBoolean(reader.GetOrdinal("Intern"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IsActive"))))
                        employee.bIsActive = reader.GetBoolean(reader.GetOrdinal("IsActive"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDContractType"))))
                        employee.iIDContractType = reader.GetInt32(reader.GetOrdinal("IDContractType"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ContractStartDate"))))
                        employee.dtContractStartDate = reader.GetDateTime(reader.GetOrdinal("ContractStartDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ContractFinishDate"))))
                        employee.dtContractFinishDate = reader.GetDateTime(reader.GetOrdinal("ContractFinishDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        employee.sNotes = reader.GetString(reader.GetOrdinal("Notes"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("NotesContract"))))
                        employee.sNotesContract = reader.GetString(reader.GetOrdinal("NotesContract"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("EmployeeFunction"))))
                        employee.sEmployeeFunction = reader.GetString(reader.GetOrdinal("EmployeeFunction"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Category"))))
                        employee.sCategory = reader.GetString(reader.GetOrdinal("Category"));

                    // NotesContract is read a second time here from the same column, so the field
                    // ends with the same value either way.
                    if (!(reader.IsDBNull(reader.GetOrdinal("NotesContract"))))
                        employee.sNotesContract = reader.GetString(reader.GetOrdinal("NotesContract"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDKLTeamRate"))))
                        employee.iIDKLTeamRate = reader.GetInt32(reader.GetOrdinal("IDKLTeamRate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ValueHour"))))
                        employee.dValueHour = reader.GetDecimal(reader.GetOrdinal("ValueHour"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CostHour"))))
                        employee.dCostHour = reader.GetDecimal(reader.GetOrdinal("CostHour"));

                    // From here on the fields go through the GetDR helpers of the base class
                    // instead of explicit IsDBNull checks. What a field receives for a null column
                    // is decided by those helpers, not by this method.
                    employee.WorkableHours = GetDRInt32(reader, "WorkableHours");
                    employee.WorkPercentage = GetDRInt32(reader, "WorkPercentage");
                    employee.dRemuneration = GetDRDecimal(reader, "Remuneration");
                    employee.iFrequency = GetDRInt32(reader, "Frequency");
                    employee.dPercRevenue = GetDRDecimal(reader, "PercRevenue");
                    employee.WorkableHoursIDScheduleFrequency = GetDRInt32(reader, "WorkableHoursIDScheduleFrequency");
                    employee.GlobalCostIDScheduleFrequency = GetDRInt32(reader, "GlobalCostIDScheduleFrequency");
                    employee.GlobalCost = GetDRDecimal(reader, "GlobalCost");
                }
            }
            return employee;
        }

        /// <summary>
        /// Load the customer specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The customer attributes.</returns>
        private static EntityCustomer LoadCustomerAttribute(int iIDEntity)
        {
            // Loads the customer attribute row. The attribute id read here is what saveCustomer
            // checks to choose between update and insert.
            EntityCustomer customer = new EntityCustomer();

            using (IDataReader reader = EntityDataAccess.GetCustomerAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeCustomer"))))
                        customer.iIDAttributeCustomer = reader.GetInt32(reader.GetOrdinal("IDAttributeCustomer"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDPaymentCondition"))))
                        customer.iIDPaymentCondition = reader.GetInt32(reader.GetOrdinal("IDPaymentCondition"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDPaymentMethod"))))
                        customer.iIDPaymentMethod = reader.GetInt32(reader.GetOrdinal("IDPaymentMethod"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDCustomerType"))))
                        customer.iIDCustomerType = reader.GetInt32(reader.GetOrdinal("IDCustomerType"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntityManager"))))
                        customer.iIDEntityManager = reader.GetInt32(reader.GetOrdinal("IDEntityManager"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntitySubstituteManager"))))
                        customer.iIDEntitySubstituteManager = reader.GetInt32(reader.GetOrdinal("IDEntitySubstituteManager"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDBusinessActivity"))))
                        customer.iIDBusinessActivity = reader.GetInt32(reader.GetOrdinal("IDBusinessActivity"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntityResponsible"))))
                        customer.iIDEntityResponsible = reader.GetInt32(reader.GetOrdinal("IDEntityResponsible"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("InternalReference"))))
                        customer.sInternalReference = reader.GetString(reader.GetOrdinal("InternalReference"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("AccountableReference"))))
                        customer.sAccountableReference = reader.GetString(reader.GetOrdinal("AccountableReference"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDWCustomerStatus"))))
                        customer.iIDWCustomerStatus = reader.GetInt32(reader.GetOrdinal("IDWCustomerStatus"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Schedule"))))
                        customer.sSchedule = reader.GetString(reader.GetOrdinal("Schedule"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialName"))))
                        customer.sComercialName = reader.GetString(reader.GetOrdinal("ComercialName"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Dimension"))))
                        customer.sDimension = reader.GetString(reader.GetOrdinal("Dimension"));

                    // Money and balance columns are read with GetDecimal. The database column must
                    // be a decimal-compatible type for these reads to succeed.
                    if (!(reader.IsDBNull(reader.GetOrdinal("SocialCapital"))))
                        customer.dSocialCapital = reader.GetDecimal(reader.GetOrdinal("SocialCapital"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialRegisterNumber"))))
                        customer.sComercialRegisterNumber = reader.GetString(reader.GetOrdinal("ComercialRegisterNumber"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialRegisterDate"))))
                        customer.dtComercialRegisterDate = reader.GetDateTime(reader.GetOrdinal("ComercialRegisterDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialRegisterLocal"))))
                        customer.sComercialRegisterLocal = reader.GetString(reader.GetOrdinal("ComercialRegisterLocal"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Situation"))))
                        customer.sSituation = reader.GetString(reader.GetOrdinal("Situation"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("PriceHour"))))
                        customer.dPriceHour = reader.GetDecimal(reader.GetOrdinal("PriceHour"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CreditValue"))))
                        customer.dCreditValue = reader.GetDecimal(reader.GetOrdinal("CreditValue"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("BilledCredit"))))
                        customer.dBilledCredit = reader.GetDecimal(reader.GetOrdinal("BilledCredit"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("NotBilledCredit"))))
                        customer.dNotBilledCredit = reader.GetDecimal(reader.GetOrdinal("NotBilledCredit"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("DefaultPriceType"))))
                        customer.iDefaultPriceType = reader.GetInt32(reader.GetOrdinal("DefaultPriceType"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CurrentAccountBalance"))))
                        customer.dCurrentAccountBalance = reader.GetDecimal(reader.GetOrdinal("CurrentAccountBalance"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("TotalBilled"))))
                        customer.dTotalBilled = reader.GetDecimal(reader.GetOrdinal("TotalBilled"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("TotalPayed"))))
                        customer.dTotalPayed = reader.GetDecimal(reader.GetOrdinal("TotalPayed"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("AdvancedBalance"))))
                        customer.dAdvancedBalance = reader.GetDecimal(reader.GetOrdinal("AdvancedBalance"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        customer.sNotes = reader.GetString(reader.GetOrdinal("Notes"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("SocialPurpose"))))
                        customer.sSocialPurpose = reader.GetString(reader.GetOrdinal("SocialPurpose"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IsActive"))))
                        customer.bIsActive = reader.GetBoolean(reader.GetOrdinal("IsActive"));


                    if (!(reader.IsDBNull(reader.GetOrdinal("HowHearAboutUs"))))
                        customer.sHowHearAboutUs = reader.GetString(reader.GetOrdinal("HowHearAboutUs"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Newsletter"))))
                        customer.bNewsletter = reader.GetBoolean(reader.GetOrdinal("Newsletter"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Publish"))))
                        customer.bPublish = reader.GetBoolean(reader.GetOrdinal("Publish"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ActiveAlerts"))))
                        customer.bActiveAlerts = reader.GetBoolean(reader.GetOrdinal("ActiveAlerts"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDSecondaryCurrency"))))
                        customer.iIDSecondaryCurrency = reader.GetInt32(reader.GetOrdinal("IDSecondaryCurrency"));

                    // From here the customer fields go through the GetDR helpers. The canvasser
                    // ids and percentages come as numbered pairs, read from 5 down to 2.
                    // iIDEntityCanvasser and CanvasserPercentage carry no number suffix.
                    customer.iIDEntityCanvasser = GetDRInt32(reader, "IDEntityCanvasser");
                    customer.Treatment = GetDRString(reader, "Treatment");
                    customer.PurchaseOrder = GetDRString(reader, "PurchaseOrder");
                    customer.IDTax = GetDRInt32(reader, "IDTax");
                    customer.CanvasserPercentage5 = GetDRDecimal(reader, "CanvasserPercentage5");
                    customer.IDEntityCanvasser5 = GetDRInt32(reader, "IDEntityCanvasser5");
                    customer.CanvasserPercentage4 = GetDRDecimal(reader, "CanvasserPercentage4");
                    customer.IDEntityCanvasser4 = GetDRInt32(reader, "IDEntityCanvasser4");
                    customer.CanvasserPercentage3 = GetDRDecimal(reader, "CanvasserPercentage3");
                    customer.IDEntityCanvasser3 = GetDRInt32(reader, "IDEntityCanvasser3");
                    customer.CanvasserPercentage2 = GetDRDecimal(reader, "CanvasserPercentage2");
                    customer.IDEntityCanvasser2 = GetDRInt32(reader, "IDEntityCanvasser2");
                    customer.CanvasserPercentage = GetDRDecimal(reader, "CanvasserPercentage");
                    customer.IDRetention = GetDRInt32(reader, "IDRetention");
                    customer.IDBankAccount = GetDRInt32(reader, "IDBankAccount");
                    customer.IDFiscalSource = GetDRInt32(reader, "IDFiscalSource");
                }
            }
            return customer;
        }

        /// <summary>
        /// Load the jurist specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The jurist attributes, with its objectives.</returns>
        private static EntityJurist LoadJuristAttributes(int iIDEntity)
        {
            // iIDEntity is set from the argument before any read. saveJurist's insert path and
            // InsertJuristObjectives can then use it even when no attribute row exists.
            EntityJurist jurist = new EntityJurist();
            jurist.iIDEntity = iIDEntity;
            using (IDataReader reader = EntityDataAccess.GetJuristAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeJurist"))))
                        jurist.iIDAttributeJurist = reader.GetInt32(reader.GetOrdinal("IDAttributeJurist"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ProfessionalName"))))
                        jurist.sProfessionalName = reader.GetString(reader.GetOrdinal("ProfessionalName"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Acronym"))))
                        jurist.sAcronym = reader.GetString(reader.GetOrdinal("Acronym"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("InscriptionNumber"))))
                        jurist.sInscriptionNumber = reader.GetString(reader.GetOrdinal("InscriptionNumber"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("BelongToOffice"))))
                        jurist.bBelongToOffice = reader.GetBoolean(reader.GetOrdinal("BelongToOffice"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IsActive"))))
                        jurist.bIsActive = reader.GetBoolean(reader.GetOrdinal("IsActive"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Type"))))
                        jurist.iType = reader.GetInt32(reader.GetOrdinal("Type"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDKLTeamRate"))))
                        jurist.iIDKLTeamRate = reader.GetInt32(reader.GetOrdinal("IDKLTeamRate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ValueHour"))))
                        jurist.dValueHour = reader.GetDecimal(reader.GetOrdinal("ValueHour"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CostHour"))))
                        jurist.dCostHour = reader.GetDecimal(reader.GetOrdinal("CostHour"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CustomersPercentage"))))
                        jurist.dCustomersPercentage = reader.GetDecimal(reader.GetOrdinal("CustomersPercentage"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("FoldersPercentage"))))
                        jurist.dFoldersPercentage = reader.GetDecimal(reader.GetOrdinal("FoldersPercentage"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Notes"))))
                        jurist.sNotes = reader.GetString(reader.GetOrdinal("Notes"));

                    // As in the employee loader, the work and cost fields go through the GetDR
                    // helpers. All eight of them are written back by saveJurist.
                    jurist.WorkableHours = GetDRInt32(reader, "WorkableHours");
                    jurist.WorkPercentage = GetDRInt32(reader, "WorkPercentage");
                    jurist.dRemuneration = GetDRDecimal(reader, "Remuneration");
                    jurist.iFrequency = GetDRInt32(reader, "Frequency");
                    jurist.dPercRevenue = GetDRDecimal(reader, "PercRevenue");
                    jurist.WorkableHoursIDScheduleFrequency = GetDRInt32(reader, "WorkableHoursIDScheduleFrequency");
                    jurist.GlobalCostIDScheduleFrequency = GetDRInt32(reader, "GlobalCostIDScheduleFrequency");
                    jurist.GlobalCost = GetDRDecimal(reader, "GlobalCost");
                }
            }

            // Objectives are read on a second reader, opened only after the first using block has
            // disposed the attribute reader. This keeps just one reader open at a time.
            using (IDataReader reader = EntityDataAccess.GetJuristObjectivesByID(iIDEntity))
            {

                // Each objective row becomes a new object appended to
                // jurist.EntityJuristObjectives. That list must already be non-null on a newly
                // constructed EntityJurist.
                EntityJuristObjectives juristObjectives;
                while (reader.Read())
                {
                    juristObjectives = new EntityJuristObjectives();

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeJuristObjectives"))))
                        juristObjectives.IDAttributeJuristObjectives = reader.GetInt32(reader.GetOrdinal("IDAttributeJuristObjectives"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntity"))))
                        juristObjectives.IDEntity = reader.GetInt32(reader.GetOrdinal("IDEntity"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDFrequency"))))
                        juristObjectives.IDFrequency = reader.GetInt32(reader.GetOrdinal("IDFrequency"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Year"))))
                        juristObjectives.Year = reader.GetInt32(reader.GetOrdinal("Year"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("HoursProduced"))))
                        juristObjectives.HoursProduced = reader.GetDecimal(reader.GetOrdinal("HoursProduced"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("HoursBilled"))))
                        juristObjectives.HoursBilled = reader.GetDecimal(reader.GetOrdinal("HoursBilled"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("BillingMin"))))
                        juristObjectives.BillingMin = reader.GetDecimal(reader.GetOrdinal("BillingMin"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CreatedByUser"))))
                        juristObjectives.CreatedByUser = reader.GetInt32(reader.GetOrdinal("CreatedByUser"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ModifiedByUser"))))
                        juristObjectives.ModifiedByUser = reader.GetInt32(reader.GetOrdinal("ModifiedByUser"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CreateDate"))))
                        juristObjectives.CreateDate = reader.GetDateTime(reader.GetOrdinal("CreateDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ModifyDate"))))
                        juristObjectives.ModifyDate = reader.GetDateTime(reader.GetOrdinal("ModifyDate"));

                    // OperationDB is loaded as stored. saveJurist uses this same field to pick
                    // insert, update or delete, so an objective written back unchanged is acted on
                    // according to its stored value.
                    if (!(reader.IsDBNull(reader.GetOrdinal("OperationDB"))))
                        juristObjectives.OperationDB = reader.GetInt32(reader.GetOrdinal("OperationDB"));

                    jurist.EntityJuristObjectives.Add(juristObjectives);             
                }
            }

            return jurist;
        }

        /// <summary>
        /// Load the jurist objectives
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The list of jurist objectives.</returns>
        public static List<EntityJuristObjectives> LoadJuristObjectives(int iIDEntity)
        {
            // Same column mapping as the objectives part of LoadJuristAttributes, returned as a
            // standalone list. An entity with no objectives yields an empty list, never null.
            List<EntityJuristObjectives> list = new List<EntityJuristObjectives>();

            EntityJuristObjectives juristObjectives;

            using (IDataReader reader = EntityDataAccess.GetJuristObjectivesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    juristObjectives = new EntityJuristObjectives();

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeJuristObjectives"))))
                        juristObjectives.IDAttributeJuristObjectives = reader.GetInt32(reader.GetOrdinal("IDAttributeJuristObjectives"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntity"))))
                        juristObjectives.IDEntity = reader.GetInt32(reader.GetOrdinal("IDEntity"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDFrequency"))))
                        juristObjectives.IDFrequency = reader.GetInt32(reader.GetOrdinal("IDFrequency"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("Year"))))
                        juristObjectives.Year = reader.GetInt32(reader.GetOrdinal("Year"));

                    // These hours are read as Decimal here, as in LoadJuristAttributes.
                    if (!(reader.IsDBNull(reader.GetOrdinal("HoursProduced"))))
                        juristObjectives.HoursProduced = reader.GetDecimal(reader.GetOrdinal("HoursProduced"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("HoursBilled"))))
                        juristObjectives.HoursBilled = reader.GetDecimal(reader.GetOrdinal("HoursBilled"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("BillingMin"))))
                        juristObjectives.BillingMin = reader.GetDecimal(reader.GetOrdinal("BillingMin"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CreatedByUser"))))
                        juristObjectives.CreatedByUser = reader.GetInt32(reader.GetOrdinal("CreatedByUser"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ModifiedByUser"))))
                        juristObjectives.ModifiedByUser = reader.GetInt32(reader.GetOrdinal("ModifiedByUser"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("CreateDate"))))
                        juristObjectives.CreateDate = reader.GetDateTime(reader.GetOrdinal("CreateDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("ModifyDate"))))
                        juristObjectives.ModifyDate = reader.GetDateTime(reader.GetOrdinal("ModifyDate"));

                    if (!(reader.IsDBNull(reader.GetOrdinal("OperationDB"))))
                        juristObjectives.OperationDB = reader.GetInt32(reader.GetOrdinal("OperationDB"));

                    list.Add(juristObjectives);
                }
            }

            return list;
        }

        /// <summary>
        /// Load the CustomerPotencial specific attributes
        /// </summary>
        /// <param name="IDEntity">IDEntity</param>
        /// <returns>The potential customer attributes.</returns>
        private static EntityCustomerPotencial LoadCustomerPotencialAttributes(int IDEntity)
        {
            EntityCustomerPotencial customerPotencial = new EntityCustomerPotencial();
            // IDEntity is set before the read, so an empty result still carries the entity id for
            // the insert path of saveCustomerPotential.
            customerPotencial.IDEntity = IDEntity;

            using (IDataReader reader = EntityDataAccess.GetCustomerPotencialAttributesByID(IDEntity))
            {
                while (reader.Read())
                {
                    // All four potential-customer fields go through the GetDR helpers, so null
                    // handling is left to them.
                    customerPotencial.IDAttributeCustomerPotential = GetDRInt32(reader, "IDAttributeCustomerPotential");
                    customerPotencial.Probability = GetDRInt32(reader, "Probability");
                    customerPotencial.Advertising = GetDRBoolean(reader, "Advertising");
                    customerPotencial.Notes = GetDRString(reader, "Notes");

                }
            }

            return customerPotencial;
        }

        /// <summary>
        /// Load the Supplier specific attributes
        /// </summary>
        /// <param name="IDEntity">IDEntity</param>
        /// <returns>The supplier attributes.</returns>
        public static EntitySupplier LoadSupplierAttributes(int IDEntity)
        {
            EntitySupplier oEntitySupplier = new EntitySupplier();
            // The entity id is set up front for the same reason as in the potential-customer
            // loader: saveSupplier inserts with it when no supplier row exists.
            oEntitySupplier.IDEntity = IDEntity;

            using (IDataReader reader = EntityDataAccess.GetSupplierAttributesByID(IDEntity))
            {
                while (reader.Read())
                {
                    oEntitySupplier.IDAttributeSupplier = GetDRInt32(reader, "IDAttributeSupplier");
                    oEntitySupplier.Credit = GetDRDecimal(reader, "Credit");
                    oEntitySupplier.IDPaymentCondition = GetDRInt32(reader, "IDPaymentCondition");
                    oEntitySupplier.IDPaymentMethod = GetDRInt32(reader, "IDPaymentMethod");
                    oEntitySupplier.IDBusinessActivity = GetDRInt32(reader, "IDBusinessActivity");
                    oEntitySupplier.IDEntitySupplierManager = GetDRInt32(reader, "IDEntitySupplierManager");
                    oEntitySupplier.Notes = GetDRString(reader, "Notes");
                }
            }

            return oEntitySupplier;
        }

        /// <summary>
        /// Getter IDAttributeSupplier of Supplier
        /// </summary>
        /// <param name="IDEntity">Relevant IDEntity</param>
        /// <returns>The IDAttributeSupplier of the relevant Supplier</returns>
        public static int GetIDAttributeSupplier(int IDEntity)
        {
            // Returns -1 when the reader yields no row. With several rows the last one wins.
            // Example: rows with ids 4 and 9 return 9.
            int value = -1;

            using (IDataReader reader = EntityDataAccess.GetSupplierAttributesByID(IDEntity))
            {
                while (reader.Read())
                {
                    value = GetDRInt32(reader, "IDAttributeSupplier");
                }
            }

            return value;
        }

        /// <summary>
        /// Getter IDAttributeCustomer of Customer
        /// </summary>
        /// <param name="IDEntity">Relevant IDEntity</param>
        /// <returns>The IDAttributeCustomer of the relevant Customer</returns>
        public static int GetIDCustomer(int IDEntity)
        {
            // Reads the IDAttributeCustomer column, not IDEntity. As in GetIDAttributeSupplier, no
            // row gives -1 and several rows give the last value.
            int value = -1;

            using (IDataReader reader = EntityDataAccess.GetCustomerAttributesByID(IDEntity))
            {
                while (reader.Read())
                {
                    value = GetDRInt32(reader, "IDAttributeCustomer");
                }
            }

            return value;
        }

        /// <summary>
        /// Load the Consultant specific attributes
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <returns>The consultant attributes.</returns>
        private static EntityConsultant LoadConsultantAttributes(int iIDEntity)
        {
            EntityConsultant consultant = new EntityConsultant();
            // The entity id is set before reading so an empty result can still be inserted by
            // saveConsultant. Unlike the jurist loader, iType and WorkPercentage are not read
            // here, so they keep their initial values, and saveConsultant passes those values on.
            consultant.iIDEntity = iIDEntity;

            using (IDataReader reader = EntityDataAccess.GetConsultantAttributesByID(iIDEntity))
            {
                while (reader.Read())
                {
                    consultant.iIDAttributeConsultant = GetDRInt32(reader, "IDAttributeConsultant");
                    consultant.sProfessionalName = GetDRString(reader, "ProfessionalName");
                    consultant.sAcronym = GetDRString(reader, "Acronym");
                    consultant.sInscriptionNumber = GetDRString(reader, "InscriptionNumber");
                    consultant.bBelongToOffice = GetDRBoolean(reader, "BelongToOffice");
                    consultant.bIsActive = GetDRBoolean(reader, "IsActive");
                    consultant.iIDKLTeamRate = GetDRInt32(reader, "IDKLTeamRate");
                    consultant.dValueHour = GetDRDecimal(reader, "ValueHour");
                    consultant.dCostHour = GetDRDecimal(reader, "CostHour");
                    consultant.dCustomersPercentage = GetDRDecimal(reader, "CustomersPercentage");
                    consultant.dFoldersPercentage = GetDRDecimal(reader, "FoldersPercentage");
                    consultant.sNotes = GetDRString(reader, "Notes");

                    consultant.WorkableHours = GetDRInt32(reader, "WorkableHours");
                    consultant.dRemuneration = GetDRDecimal(reader, "Remuneration");
                    consultant.iFrequency = GetDRInt32(reader, "Frequency");
                    consultant.dPercRevenue = GetDRDecimal(reader, "PercRevenue");
                    consultant.WorkableHoursIDScheduleFrequency = GetDRInt32(reader, "WorkableHoursIDScheduleFrequency");
                    consultant.GlobalCostIDScheduleFrequency = GetDRInt32(reader, "GlobalCostIDScheduleFrequency");
                    consultant.GlobalCost = GetDRDecimal(reader, "GlobalCost");
                }
            }

            return consultant;
        }

        /// <summary>
        /// Load the Insurer specific attributes
        /// </summary>
        /// <param name="idEntity">IDEntity</param>
        /// <returns>Insurer of atrributes.</returns>
        private static EntityInsurer LoadInsurerAttributes(int idEntity)
        {
            EntityInsurer Insurer = new EntityInsurer();
            // Sets the entity id up front, then reads the attribute row and its audit columns.
            // Only IDAttributeInsurer, IsActive and Notes are passed back by saveInsurer.
            Insurer.IDEntity = idEntity;

            using (IDataReader reader = EntityDataAccess.GetInsurerAttributesByID(idEntity))
            {
                while (reader.Read())
                {
                    Insurer.IDAttributeInsurer = GetDRInt32(reader, "IDAttributeInsurer");
                    Insurer.IsActive = GetDRBoolean(reader, "IsActive");
                    Insurer.Notes = GetDRString(reader, "Notes");

                    Insurer.CreatedByUser = GetDRInt32(reader, "CreatedByUser");
                    Insurer.ModifiedByUser = GetDRInt32(reader, "ModifiedByUser");
                    Insurer.CreateDate = GetDRDate(reader, "CreateDate");
                    Insurer.ModifyDate = GetDRDate(reader, "ModifyDate");
                }
            }

            return Insurer;
        }

        /// <summary>
        /// Loads the roles of an entity.
        /// </summary>
        /// <param name="iIDEntity">IDEntity</param>
        /// <param name="hRoles">The roles of the entity, with the respective entity type.</param>
        /// <returns>The list of roles of the entity.</returns>
        public static List<EnumEntidadeTipoContencioso> LoadEntityRoles(int iIDEntity, out Hashtable hRoles)
        {
            // Rows with a null IDEntityRole are skipped. Each role is appended to the list,
            // duplicates included, while hRoles keeps only the first IDEntityType seen per role
            // key. Example: rows (Customer, type 1) and (Customer, type 2) give a list with
            // Customer twice and one hRoles entry holding 1.
            int idRole = -1;
            List<EnumEntidadeTipoContencioso> roles = new List<EnumEntidadeTipoContencioso>();
            // hRoles is an out parameter, so it is replaced with a new table on every call, even
            // when the reader yields nothing.
            hRoles = new Hashtable();

            using (IDataReader reader = EntityDataAccess.GetRolesOfEntity(iIDEntity))
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntityRole"))))
                    {
                        idRole = reader.GetInt32(reader.GetOrdinal("IDEntityRole"));
                        roles.Add((EnumEntidadeTipoContencioso)idRole);

                        // The key is the role's string form from Converter.ToStr, and the value is
                        // a boxed int from GetDRInt32. SaveEntityRoles relies on both: it removes
                        // entries by this string, parses it back to the enum, and accepts only int
                        // values.
                        string roleKey = Converter.ToStr((EnumEntidadeTipoContencioso)idRole);
                        if (!hRoles.Contains(roleKey))
                            hRoles.Add(roleKey, GetDRInt32(reader, "IDEntityType"));
                    }
                }
            }

            return roles;
        }

        /// <summary>
        /// Builds the address list that SaveAddresses later works from. Every loaded address keeps
        /// its database id, which is what puts it in the keep list there.
        /// </summary>
        public static List<Address> GetAllAddressesByIDEntity(int iIDEntity)
        {
            List<Address> addresses = new List<Address>();
            Address oAux;
            using (IDataReader oReader = EntityDataAccess.GetAllAddressesByIDEntity(iIDEntity))
            {
                while (oReader.Read())
                {
                    oAux = new Address();

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityAddress")))
                        oAux.iIDEntityAddress = oReader.GetInt32(oReader.GetOrdinal("IDEntityAddress"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("Address")))
                        oAux.sAddress = oReader.GetString(oReader.GetOrdinal("Address"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("Local")))
                        oAux.sLocal = oReader.GetString(oReader.GetOrdinal("Local"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("PostalCode")))
                        oAux.sPostalCode = oReader.GetString(oReader.GetOrdinal("PostalCode"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("PostalCodeLocal")))
                        oAux.sPostalCodeLocal = oReader.GetString(oReader.GetOrdinal("PostalCodeLocal"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityAddressType")))
                        oAux.iIDEntityAddressType = oReader.GetInt32(oReader.GetOrdinal("IDEntityAddressType"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("AddressType")))
                    {
                        // Same translation fallback as GetAllAddressTypes, keyed by the
                        // address-type id. A null translation keeps the raw AddressType text.
                        string valueTranslateTag = DBUtils.DBFieldTranslate("EntityAddressType", "AddressType", oReader.GetInt32(oReader.GetOrdinal("IDEntityAddressType")));
                        if (valueTranslateTag == null)
                            oAux.sEntityAddressType = oReader.GetString(oReader.GetOrdinal("AddressType"));
                        else
                            oAux.sEntityAddressType = valueTranslateTag;
                    }

                    addresses.Add(oAux);
                }
            }
            return addresses;
        }

        /// <summary>
        /// Loads the entity's communications for editing. Each item later reaches
        /// SaveCommunications with its database id, so the id decides between update and insert
        /// there.
        /// </summary>
        public static List<Communication> GetAllCommunicationsByIDEntity(int iIDEntity)
        {
            List<Communication> communications = new List<Communication>();
            Communication oAux;
            using (IDataReader oReader = EntityDataAccess.GetAllCommunicationsByIDEntity(iIDEntity))
            {
                while (oReader.Read())
                {
                    oAux = new Communication();

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityCommunication")))
                        oAux.iIDEntityCommunication = oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunication"));

                    if(!oReader.IsDBNull(oReader.GetOrdinal("IDEntityCommunicationSubType")))
                        oAux.iIDEntityCommunicationSubType = oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationSubType"));
                    
                    if (!oReader.IsDBNull(oReader.GetOrdinal("Communication")))
                        oAux.sCommunication = oReader.GetString(oReader.GetOrdinal("Communication"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("ContactHour")))
                        oAux.sContactHour = oReader.GetString(oReader.GetOrdinal("ContactHour"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("CommunicationType")))
                        oAux.sCommunicationType = oReader.GetString(oReader.GetOrdinal("CommunicationType"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("CommunicationSubType")))
                    {
                        // The display subtype is translated by subtype id, with the raw column
                        // text as the fallback.
                        string valueTranslateTag = DBUtils.DBFieldTranslate("EntityCommunicationSubType", "CommunicationSubType", oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationSubType")));
                        if (valueTranslateTag == null)
                            oAux.sCommunicationSubType = oReader.GetString(oReader.GetOrdinal("CommunicationSubType"));
                        else
                            oAux.sCommunicationSubType = valueTranslateTag;
                    }

                    // iIDEntity on each item is set from the argument rather than read from a
                    // column.
                    oAux.iIDEntity = iIDEntity;

                    communications.Add(oAux);
                }
            }

            return communications;
        }

        /// <summary>
        /// Unlike the subtype loaders, the communication type names here are taken raw, with no
        /// translation lookup.
        /// </summary>
        public static CommunicationTypeCollection GetAllCommunicationTypes()
        {
            CommunicationType oAux;
            CommunicationTypeCollection tempCollection = new CommunicationTypeCollection();
            using (IDataReader oReader = EntityDataAccess.GetAllCommunicationTypes())
            {
                while (oReader.Read())
                {
                    oAux = new CommunicationType();

                    if (!oReader.IsDBNull(oReader.GetOrdinal("IDEntityCommunicationType")))
                        oAux.idEntityCommunicationType = oReader.GetInt32(oReader.GetOrdinal("IDEntityCommunicationType"));

                    if (!oReader.IsDBNull(oReader.GetOrdinal("CommunicationType")))
                        oAux.communicationType = oReader.GetString(oReader.GetOrdinal("CommunicationType"));
                    
                    tempCollection.Add(oAux);
                }
            }
            
            return tempCollection;
        }

        /// <summary>
        /// Inserts through the role-aware EntityDataAccess.InsertEntity overload and then, for
        /// Lawyer or Patient only, one role row built from hSpecificAttributes. Only Roles[0] is
        /// used, so the list must hold at least one role. The new id is stored on MyEntity before
        /// the role insert, which reads it.
        /// </summary>
        public static void InsertEntity(Entity MyEntity, Hashtable hSpecificAttributes, int IDUser, DateTime Date)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                // Every write sits between BeginTransaction and CommitTransaction, so a failure in
                // the role insert also undoes the entity insert.
                cm.BeginTransaction(cm.DBKSIInstance());

                MyEntity.iIDEntity = EntityDataAccess.InsertEntity(cm.DBKSIInstance(), cm.Transaction,
                    (int)MyEntity.Roles[0], MyEntity.iIDCountry, MyEntity.iIDCurrency, MyEntity.sName, MyEntity.bAssociatedFile, MyEntity.sVATNumber, IDUser, Date, MyEntity.sAddress, MyEntity.sLocal, MyEntity.sCellPhoneNumber, MyEntity.sIdentificationNumber, MyEntity.sPassportNumber, MyEntity.dtBirthdate);

                switch (MyEntity.Roles[0])
                {
                    case EnumEntidadeTipoContencioso.Lawyer:
                        InsertLawywer(cm.DBKSIInstance(), cm.Transaction, MyEntity, hSpecificAttributes, IDUser, Date);
                        break;

                    case EnumEntidadeTipoContencioso.Patient:
                        InsertPatient(cm.DBKSIInstance(), cm.Transaction, MyEntity, hSpecificAttributes, IDUser, Date);
                        break;

                    default:
                        break;
                }

                cm.CommitTransaction();
            }
            catch (Exception)
            {
                // The rollback runs before the rethrow. EndTransaction in finally then runs on
                // success and on failure alike.
                cm.RollBackTransaction();
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }
        }

        /// <summary>
        /// hSpecificAttributes must contain ProfessionalName. A missing key yields null from the
        /// Hashtable, ToString then throws, and the caller's transaction is rolled back.
        /// </summary>
        private static void InsertLawywer(Database database, DbTransaction dbTransaction, Entity MyEntity, Hashtable hSpecificAttributes, int IDUser, DateTime Date)
        {
            EntityDataAccess.InsertLawyer(database, dbTransaction, MyEntity.iIDEntity,
                hSpecificAttributes["ProfessionalName"].ToString(), IDUser, Date);
        }

        /// <summary>
        /// Removes one role link and, if that was the entity's last role, the entity too, all in
        /// one transaction. Example: an entity with roles Customer and Judge that loses Judge keeps
        /// its entity row. Losing its only role brings the count to 0 and deletes it.
        /// </summary>
        public static void DeleteEntityRoleEntity(int IDEntity, int Role)
        {
            int iNumEntityRoles = 0;
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

                //apaga role
                EntityDataAccess.DeleteEntityRoleEntity(cm.DBKSIInstance(), cm.Transaction, IDEntity, Role);

                //confirma se entidade ainda tem ligação a alguma Role, se nao tiver apaga a entidade
                iNumEntityRoles = EntityDataAccess.GetNumberOfEntityRoles(cm.DBKSIInstance(), cm.Transaction, IDEntity);
                // The count runs on the same transaction, so it already sees the role link deleted
                // just above.
                if (iNumEntityRoles == 0)
                {
                    DeleteEntity(cm.DBKSIInstance(), cm.Transaction, IDEntity);
                }
                cm.CommitTransaction();
            }
            catch
            {
                cm.RollBackTransaction();
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }
        }

        /// <summary>
        /// Takes the caller's database and transaction and does not commit. Contacts are deleted
        /// before the entity row, both on that transaction.
        /// </summary>
        public static void DeleteEntity(Database database, DbTransaction dbTransaction, int IDEntity)
        {
            //apaga contactos da entidade
            EntityDataAccess.DeleteEntityContact(database, dbTransaction, IDEntity);
            EntityDataAccess.DeleteEntity(database, dbTransaction, IDEntity);
        }

        /// <summary>
        /// Updates an Entity.
        /// </summary>
        /// <param name="MyEntity">The Entity.</param>
        /// <param name="hSpecificAttributes">The Entity specific attributes.</param>
        /// <param name="IDUtilizador">The IDUser.</param>
        /// <param name="Date">The Date.</param>
        public static void UpdateEntity(Entity MyEntity, Hashtable hSpecificAttributes, int IDUtilizador, DateTime Date)
        {
            // Update counterpart of the hashtable-based InsertEntity. It rewrites the base row
            // with Roles[0] and, only for Patient, the patient row. Other roles get no
            // role-specific update here, and Roles must hold at least one element.
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

                EntityDataAccess.UpdateEntity(cm.DBKSIInstance(), cm.Transaction, MyEntity.iIDEntity, (int)MyEntity.Roles[0], MyEntity.iIDCountry, MyEntity.iIDCurrency, 
                    MyEntity.sName, MyEntity.bAssociatedFile, MyEntity.sVATNumber, IDUtilizador, Date, MyEntity.sAddress, MyEntity.sLocal, MyEntity.sCellPhoneNumber, MyEntity.sIdentificationNumber, 
                    MyEntity.sPassportNumber, MyEntity.dtBirthdate);

                switch (MyEntity.Roles[0])
                {
                    case EnumEntidadeTipoContencioso.Patient:
                        // UpdatePatient casts hSpecificAttributes["SnsNumber"] to string and
                        // ["RegistrationDate"] to DateTime. A missing RegistrationDate key unboxes
                        // null, throws, and the rollback then undoes the entity update as well.
                        UpdatePatient(cm.DBKSIInstance(), cm.Transaction, MyEntity, hSpecificAttributes, IDUtilizador, Date);
                        break;

                    default:
                        break;

                }                
                cm.CommitTransaction();
            }
            catch
            {
                cm.RollBackTransaction();
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }
        }

        /// <summary>
        /// Gets the data source with all the person contacts.
        /// </summary>
        /// <param name="iIDKLFolder">The IDKLFolder.</param>
        /// <returns>Data Source</returns>
        public static DataSet GetAllEntityByFolder(int iIDKLFolder)
        {
            // Returns the folder's entities straight from the data layer. No translation is
            // applied.
            DataSet ds = EntityDataAccess.GetAllEntitiesByFolder(iIDKLFolder);

            return ds;
        }

        /// <summary>
        /// Gets the data source with all the person contacts.
        /// </summary>
        /// <param name="iIDKLFolder">The IDKLFolder.</param>
        /// <returns>Data Source</returns>
        public static DataSet HKLGetAllEntityByFolder(int iIDKLFolder)
        {
            // HKL variant of GetAllEntityByFolder, served by a separate data-access query.
            DataSet ds = EntityDataAccess.HKLGetAllEntitiesByFolder(iIDKLFolder);

            return ds;
        }

        /// <summary>
        /// Gets the data source with all the person contacts for a specific
        /// folder using a specific EntityType.
        /// </summary>
        /// <param name="iIDKLFolder">The IDKLFolder.</param>
        /// <param name="EntityType">EnumEntityType.</param>
        /// <returns>Data Source</returns>
        public static DataSet GetAllEntityByFolderAndRole(int iIDKLFolder, EnumEntidadeTipoContencioso EntityType)
        {
            // Forwards to the HKL variant, so both names return the same result.
            return HKLGetAllEntityByFolderAndRole(iIDKLFolder, EntityType);
        }

        /// <summary>
        /// Gets the data source with all the person contacts for a specific
        /// folder using a specific EntityType.
        /// </summary>
        /// <param name="iIDKLFolder">The IDKLFolder.</param>
        /// <param name="EntityType">EnumEntityType.</param>
        /// <returns>Data Source</returns>
        public static DataSet HKLGetAllEntityByFolderAndRole(int iIDKLFolder, EnumEntidadeTipoContencioso EntityType)
        {
            // The DataSet starts empty. Roles without a query, including the listed ones that only
            // break, therefore return an empty DataSet rather than null.
            DataSet ds = new DataSet();
            switch (EntityType)
            {
                case EnumEntidadeTipoContencioso.Customer:
                    ds = EntityDataAccess.HKLGetAllCustomersByFolder(iIDKLFolder);
                    break;
                // DialPad, infrCommonTermsRefusal and Firm each map to a different
                // EntityDataAccess query. The role-to-query mapping is fixed by this switch.
                case EnumEntidadeTipoContencioso.DialPad:
                    ds = EntityDataAccess.HKLGetAllEntityBilingByFolder(iIDKLFolder);
                    break;
                case EnumEntidadeTipoContencioso.infrCommonTermsRefusal:
                    ds = EntityDataAccess.HKLGetAllEntityBilingByFolderAll(iIDKLFolder);
                    break;
                case EnumEntidadeTipoContencioso.Firm:
                    ds = EntityDataAccess.HKLGetAllEntityVersusByFolderAll(iIDKLFolder);
                    break;
                case EnumEntidadeTipoContencioso.MainParty:
                case EnumEntidadeTipoContencioso.OtherParty:
                case EnumEntidadeTipoContencioso.Lawyer:
                case EnumEntidadeTipoContencioso.Employee:
                case EnumEntidadeTipoContencioso.Proprietary:
                case EnumEntidadeTipoContencioso.Supplier:
                    break;
                default:
                    break;
            }

            return ds;
        }

        /// <summary>
        /// Gets entity billing info by id.
        /// </summary>
        /// <param name="iEntidadeID">Entity ID.</param>
        /// <returns>Entity billing info.</returns>
        public static Entity HKLGetEntityBiling(int iEntidadeID)
        {
            // Builds a fresh Entity carrying only the id and fills it through the ref overload.
            // Fields whose columns come back null stay at their defaults.
            Entity registo = new Entity();
            registo.iIDEntity = iEntidadeID;
            HKLGetEntityBiling(ref registo);

            return registo;
        }

        /// <summary>
        /// Counts the billing entities of a folder.
        /// </summary>
        /// <param name="iIDKLFolder">The IDKLFolder.</param>
        /// <returns>The number of billing entities.</returns>
        public static int HKLCountEntityBilingByFolder(int iIDKLFolder)
        {
            // Returns the data layer's count for the folder unchanged.
            return EntityDataAccess.HKLCountEntityBilingByFolder(iIDKLFolder);
        }

        /// <summary>
        /// Gets a HKLGetEntityBilingByFolder data row and fills the respective registo with the obtained values.
        /// </summary>
        /// <param name="registo">The entity to fill.</param>
        public static void HKLGetEntityBiling(ref Entity registo)
        {
            // The id passed is the entity id, although the data-access method name mentions a
            // folder. The Portuguese column names map onto the shared Entity fields, for example
            // Nome to sName, Morada to sAddress and Contribuinte to sVATNumber.
            using (IDataReader dr = EntityDataAccess.HKLGetEntityBilingByFolder(registo.iIDEntity))
            {
                while (dr.Read())
                {
                    if (!(dr.IsDBNull(dr.GetOrdinal("ClienteID"))))
                        registo.ClienteID = dr.GetInt32(dr.GetOrdinal("ClienteID"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Nome"))))
                        registo.sName = dr.GetString(dr.GetOrdinal("Nome"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Morada"))))
                        registo.sAddress = dr.GetString(dr.GetOrdinal("Morada"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Localidade"))))
                        registo.sLocal = dr.GetString(dr.GetOrdinal("Localidade"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("CodPostal"))))
                        registo.CodPostal = dr.GetString(dr.GetOrdinal("CodPostal"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Telefone"))))
                        registo.Telefone = dr.GetString(dr.GetOrdinal("Telefone"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Email"))))
                        registo.Email = dr.GetString(dr.GetOrdinal("Email"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Fax"))))
                        registo.Fax = dr.GetString(dr.GetOrdinal("Fax"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("NomePessoaContacto"))))
                        registo.NomePessoaContacto = dr.GetString(dr.GetOrdinal("NomePessoaContacto"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Contribuinte"))))
                        registo.sVATNumber = dr.GetString(dr.GetOrdinal("Contribuinte"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("DossierID"))))
                        registo.DossierID = dr.GetInt32(dr.GetOrdinal("DossierID"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Cliente"))))
                        registo.Cliente = dr.GetBoolean(dr.GetOrdinal("Cliente"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Default"))))
                        registo.Default = dr.GetBoolean(dr.GetOrdinal("Default"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("LocalidadeCPText"))))
                        registo.LocalidadeCPText = dr.GetString(dr.GetOrdinal("LocalidadeCPText"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("Pais"))))
                        registo.Pais = dr.GetString(dr.GetOrdinal("Pais"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("EntClienteID"))))
                        registo.EntClienteID = dr.GetInt32(dr.GetOrdinal("EntClienteID"));

                    if (!(dr.IsDBNull(dr.GetOrdinal("IDKLFolder"))))
                        registo.IDKLFolder = dr.GetInt32(dr.GetOrdinal("IDKLFolder"));

                }
            }
        }

        /// <summary>
        /// Gets the idType (lookup id in the form) of an entity's search by role.
        /// </summary>
        /// <param name="EntityRole"></param>
        /// <returns>The type</returns>
        public static int GetIDTypeByRole(EnumEntidadeTipoContencioso EntityRole)
        {
            // GetHashCode on the enum supplies the numeric role id here, as it does elsewhere in
            // this class.
            return EntityDataAccess.GetIDTypeByRole(EntityRole.GetHashCode());
        }

        /// <summary>
        /// Gets the data source with all the team members by specifed folder.
        /// </summary>
        /// <param name="iIDKLFolder">The IDKLFolder.</param>
        /// <returns>Data Source</returns>
        public static object HKLGetAllTeamByFolder(int iIDKLFolder)
        {
            // The cast to DataSet throws InvalidCastException if the data layer returns another
            // type. The value is still returned typed as object.
            DataSet ds = (DataSet)EntityDataAccess.HKLGetAllTeamByFolder(iIDKLFolder);

            return ds;
        }

        #endregion

        #region Lawyer
        /// <summary>
        /// Gets all lawyer of HKL.
        /// </summary>
        public static DataSet GetAllLawyerHKL()
        {
            // Forwards to the data layer and returns the DataSet unchanged.
            return EntityDataAccess.GetAllLawyerHKL();
        }
        #endregion

        #region Customer

        public static DataSet GetAllCustomerHKL()
        {
            // Same pattern as GetAllLawyerHKL, for customers.
            return EntityDataAccess.GetAllCustomerHKL();
        }
        #endregion

        #region Entidade Billing
        /// <summary>
        /// Gets all folders for entities and insert on billing table if it does not exist .
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="sEntityInclause"></param>
        public static void InserEntityBillFromEntityHKL(int iIDKLFolder, string sEntityInclause)
        {
            // sEntityInclause is forwarded as given. Its format must match what the data layer
            // puts inside its IN clause.
            EntityDataAccess.InserEntityBillFromEntityHKL(iIDKLFolder, sEntityInclause);
        }

        /// <summary>
        /// Deles an entity billing.
        /// </summary>
        /// <param name="iEntidadeID"></param>
        public static int DeleteEntityBillHKL(int iEntidadeID)
        {
            // Returns -1 and deletes nothing while the billing entity has documents, and 0 after
            // deleting. The document count and the delete are two separate data-layer calls.
            int ret;
            if (GetEntityBillHKLDocumentsCount(iEntidadeID) > 0)
                ret = -1;
            else
            {
                EntityDataAccess.DeleteEntityBillHKL(iEntidadeID);
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// Gets the documents count of EntityBillHKL.
        /// </summary>
        public static int GetEntityBillHKLDocumentsCount(int iEntidadeID)
        {
            // Returns the document count from the data layer. DeleteEntityBillHKL refuses to
            // delete while this count is above 0.
            return EntityDataAccess.GetEntityBillHKLDocumentsCount(iEntidadeID);
        }
        #endregion
        /// <summary>
        /// Gets all Customer types associated to the active organization.
        /// </summary>
        public static DataSet GetAllCustomerType()
        {
            // DSTranslate takes the DataSet plus three strings naming what to translate. Here all
            // three are CustomerType.
            return DBUtils.DSTranslate(EntityDataAccess.GetAllCustomerType(), "CustomerType", "CustomerType", "CustomerType");
        }


        /// <summary>
        /// Get all emails from all enmtities.
        /// </summary>
        public static DataSet GetAllEmails()
        {
            // Translates the role column of the email list, passing table EntityRole, key
            // IDEntityRole and text column Role.
            return DBUtils.DSTranslate(EntityDataAccess.GetAllEmails(), "EntityRole", "IDEntityRole",  "Role");
        }

        /// <summary>
        /// Gets all employee.
        /// </summary>
        public static DataSet GetAllEmployee()
        {
            // Calls the data layer by its full name. The DataSet is returned without translation.
            return OBROTRA.DataAccess.Entidade.EntityDataAccess.GetAllEmployee();
        }

        public static DataSet GetAllEntity()
        {
            // Passes the fixed organization type 2 to exclude. Call the nullable overload directly
            // to pass another value or null.
            return GetAllEntity(2);
        }

        /// <summary>
        /// Gets all entities.
        /// </summary>
        /// <param name="idOrganizationTypeToExclude">The IDOrganizationType to exclude.</param>
        public static DataSet GetAllEntity(int? idOrganizationTypeToExclude)
        {
            // The nullable id is forwarded as given, null included.
            return EntityDataAccess.GetAllEntity(idOrganizationTypeToExclude);
        }

        #region "GetAll methods"

        /// <summary>
        /// Full save of an existing entity in one transaction: base row, profile, communications,
        /// addresses, every role through SaveEntityRoles, then the default department. Unlike
        /// InsertEntity it calls SaveEntityRoles even when Roles is empty. In that case only roles
        /// left in hLoadedRoles are unloaded and the hRoles entries are saved again.
        /// </summary>
        public static void UpdateEntity(Entity myEntity, int iIDUser)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

                EntityDataAccess.UpdateEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, myEntity.iIDCountry, myEntity.iIDCurrency,
                    myEntity.iIDAccount, myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive,
                    myEntity.iIDPreferredContact, myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction,
                    myEntity.sUrlPortal, myEntity.sUrlExternalPortal, myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser,
                    myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                // The profile row is addressed by iIDEntityProfile, which GetEntityByID loads.
                // iIDEntity is passed as the last argument as well.
                EntityDataAccess.UpdateEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntityProfile,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty, myEntity.iIDEntity);

                // Communications, addresses and roles all share cm's transaction. A failure in any
                // of them rolls back the base row and profile updates too.
                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

                // Save Role Attributes
                SaveEntityRoles(myEntity, iIDUser, cm);

                // Save Default Department
                EntityDataAccess.SetDepartmentByIDEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);

                cm.CommitTransaction();
            }
            catch (Exception)
            {
                cm.RollBackTransaction();
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }
        }

        /// <summary>
        /// Updates the entity.
        /// </summary>
        /// <param name="myEntity">My entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        public static void UpdateEntityWithTrans(Entity myEntity, int iIDUser, ref ConnectionManager cm)
        {
            // Writes the base row, profile, communications and addresses on a transaction the
            // caller owns. It neither commits nor rolls back. Unlike UpdateEntity it saves no
            // roles and no default department. cm is passed by ref but never reassigned.
            try
            {
                EntityDataAccess.UpdateEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, myEntity.iIDCountry, myEntity.iIDCurrency,
                    myEntity.iIDAccount, myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive,
                    myEntity.iIDPreferredContact, myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction,
                    myEntity.sUrlPortal, myEntity.sUrlExternalPortal, myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser,
                    myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                EntityDataAccess.UpdateEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntityProfile,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty, myEntity.iIDEntity);

                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

            }
            catch (Exception ex)
            {
                throw ex;// Rethrow the exception outside
            }
        }


        /// <summary>
        /// Updates the entity proprietario with trans.
        /// </summary>
        /// <param name="myEntity">My entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        public static void UpdateEntityProprietarioWithTrans(Entity myEntity, int iIDUser, ref ConnectionManager cm)
        {
            // Same four writes as UpdateEntityWithTrans, also on the caller's transaction. It
            // saves no proprietary attribute row and no roles.
            try
            {
                EntityDataAccess.UpdateEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, myEntity.iIDCountry, myEntity.iIDCurrency,
                    myEntity.iIDAccount, myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive,
                    myEntity.iIDPreferredContact, myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction,
                    myEntity.sUrlPortal, myEntity.sUrlExternalPortal, myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser,
                    myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                EntityDataAccess.UpdateEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntityProfile,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty, myEntity.iIDEntity);

                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

            }
            catch (Exception ex)
            {
                throw ex; // Rethrow the exception outside
            }
        }

        /// <summary>
        /// Saves the addresses.
        /// </summary>
        /// <param name="myEntity">My entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        private static void SaveAddresses(Entity myEntity, int iIDUser, ConnectionManager cm)
        {
            // The keys are address ids as strings and the values are unused. This hashtable is
            // only a set of the ids to delete at the end. As in SaveCommunications, an id that
            // appears twice in the list is added only once.
            Hashtable hIDsDeletar = new Hashtable();
            
            // Isolate addresses to keep
            string includeClause = "()";
            // The keep list is built from every address with a positive id, flagged deletions
            // included. Those are removed afterwards through hIDsDeletar. Example: ids 5, -1 and 7
            // turn "()" into "(5,)" and then "(5,7,)".
            foreach (Address address in myEntity.addresses)
            { 
                if (address.iIDEntityAddress > 0)
                    includeClause = includeClause.Insert(includeClause.Length - 1, address.iIDEntityAddress.ToString() + ",");
            }
            
            // Drops the trailing comma, so "(5,7,)" becomes "(5,7)". With no positive id the
            // string stays "()"; its second-to-last character is "(", nothing is removed, and "()"
            // is passed on to the delete.
            if(includeClause[includeClause.Length - 2].Equals(','))
                includeClause = includeClause.Remove(includeClause.Length-2, 1);
            
            // Delete Addresses (the ones not in clause)
            EntityDataAccess.DeleteAddressNotInClause(cm.DBKSIInstance(), cm.Transaction, includeClause, myEntity.iIDEntity);

            // Inserir, update, delete
            foreach (Address address in myEntity.addresses)
            {
                // An address that is neither deleted nor updated is left untouched. The NOT IN
                // delete above already spared it, because its id is in the keep list.
                if (address.bDeleted) // O mesmo objecto pode ter sido eliminado e modificado. Dando precedencia ao delete.
                {
                    if (!hIDsDeletar.ContainsKey(address.iIDEntityAddress.ToString()))
                        hIDsDeletar.Add(address.iIDEntityAddress.ToString(), null);
                }
                else if (address.bUpdated)
                {
                    // An id of -1 marks a new address, which is inserted under myEntity.iIDEntity;
                    // that id must therefore already be set. The NOT IN delete ran before this
                    // loop, so rows inserted here cannot be caught by it. Any other id is updated
                    // in place, and the address type is passed only on insert.
                    if (address.iIDEntityAddress == -1)
                        EntityDataAccess.InsertAddress(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, address.iIDEntityAddressType, address.sAddress, address.sLocal, address.sPostalCode, address.sPostalCodeLocal, iIDUser);
                    else
                        EntityDataAccess.UpdateAddress(cm.DBKSIInstance(), cm.Transaction, address.iIDEntityAddress, address.sAddress, address.sLocal, address.sPostalCode, address.sPostalCodeLocal, iIDUser);
                }
            }

            // Obter os ids das addresses a apagar at uma string dentro da clusula in.
            if (hIDsDeletar.Count > 0)
            {
                // Flagged addresses are deleted only after all inserts and updates, and only when
                // at least one id was collected.
                string stringClauseIn = DBUtils.BuildInclauseRange(hIDsDeletar, true);
                EntityDataAccess.DeleteAddressInClause(cm.DBKSIInstance(), cm.Transaction, stringClauseIn);
            }

        }

        /// <summary>
        /// Saves the communications.
        /// </summary>
        /// <param name="myEntity">My entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        private static void SaveCommunications(Entity myEntity, int iIDUser, ConnectionManager cm)
        {
            // Unlike SaveAddresses there is no keep-list delete here. Only communications flagged
            // bDeleted are removed, so rows missing from the list stay in the database.
            Hashtable hIDsDeletar = new Hashtable();

            // Inserir, update, delete
            foreach (Communication communication in myEntity.communications)
            {
                if (communication.bDeleted) // O mesmo objecto pode ter sido eliminado e modificado. Dando precedencia ao delete.
                {
                    if (!hIDsDeletar.ContainsKey(communication.iIDEntityCommunication.ToString()))
                        hIDsDeletar.Add(communication.iIDEntityCommunication.ToString(), null);
                }
                else if (communication.bUpdated)
                {
                    // -1 marks a new communication. Inserts pass the subtype and updates do not,
                    // so a subtype change on an existing row is not written by this method.
                    if (communication.iIDEntityCommunication == -1)
                        EntityDataAccess.InsertCommunication(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, communication.iIDEntityCommunicationSubType, communication.sCommunication, communication.sContactHour, iIDUser);
                    else
                        EntityDataAccess.UpdateCommunication(cm.DBKSIInstance(), cm.Transaction, communication.iIDEntityCommunication, communication.sCommunication, communication.sContactHour, iIDUser);
                }
            }

            // Obter os ids das communications a apagar at uma string dentro da clusula in.
            if (hIDsDeletar.Count > 0)
            {
                // Same set-to-IN-clause step as in SaveAddresses, run after all inserts and
                // updates.
                string stringClauseIn = DBUtils.BuildInclauseRange(hIDsDeletar, true);
                EntityDataAccess.DeleteCommunicationsInClause(cm.DBKSIInstance(), cm.Transaction, stringClauseIn);
            }

        }

        /// <summary>
        /// Save the jurist ROLE specific attributes.
        /// </summary>
        /// <param name="attributeJurist">The EntityJurist.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveJurist(EntityJurist attributeJurist, int iIDUser, ConnectionManager cm)
        {
            // An iIDAttributeJurist above zero means a stored row to update; otherwise a new
            // jurist row is inserted under iIDEntity. No id from the insert is stored back on the
            // object.
            if (attributeJurist.iIDAttributeJurist > 0)
                EntityDataAccess.UpdateJurist(cm.DBKSIInstance(), cm.Transaction, attributeJurist.iIDAttributeJurist, attributeJurist.sProfessionalName, attributeJurist.sInscriptionNumber, attributeJurist.bBelongToOffice, attributeJurist.bIsActive, attributeJurist.iType, 
                    attributeJurist.sAcronym, attributeJurist.iIDKLTeamRate, attributeJurist.dValueHour, attributeJurist.dCostHour, attributeJurist.dCustomersPercentage, attributeJurist.dFoldersPercentage, attributeJurist.sNotes, iIDUser,
                    attributeJurist.WorkableHours, attributeJurist.WorkPercentage, attributeJurist.dRemuneration, attributeJurist.iFrequency, attributeJurist.dPercRevenue,
                    attributeJurist.GlobalCostIDScheduleFrequency, attributeJurist.GlobalCost, attributeJurist.WorkableHoursIDScheduleFrequency);
            else
                EntityDataAccess.InsertJurist(cm.DBKSIInstance(), cm.Transaction, attributeJurist.iIDEntity, attributeJurist.sProfessionalName, attributeJurist.sInscriptionNumber, attributeJurist.bBelongToOffice, attributeJurist.bIsActive, attributeJurist.iType,
                    attributeJurist.sAcronym, attributeJurist.iIDKLTeamRate, attributeJurist.dValueHour, attributeJurist.dCostHour, attributeJurist.dCustomersPercentage, attributeJurist.dFoldersPercentage, attributeJurist.sNotes, iIDUser,
                    attributeJurist.WorkableHours, attributeJurist.WorkPercentage, attributeJurist.dRemuneration, attributeJurist.iFrequency, attributeJurist.dPercRevenue,
                    attributeJurist.GlobalCostIDScheduleFrequency, attributeJurist.GlobalCost, attributeJurist.WorkableHoursIDScheduleFrequency);

            // Each objective acts on its own OperationDB value. Insert with IDFrequency above 0
            // inserts; Insert with 0 or less is skipped. Update with IDFrequency above 0 updates,
            // and otherwise deletes. Delete always deletes, and any other value does nothing.
            // Example: an Update objective whose frequency was cleared to 0 is deleted.
            foreach (EntityJuristObjectives objectives in attributeJurist.EntityJuristObjectives)
            {
                if (objectives.OperationDB == (int)EnumOperationDB.Insert)
                {
                    if (objectives.IDFrequency > 0)
                    {
                        // The owner id comes from the jurist, so objectives added before the
                        // entity existed get the new entity id.
                        objectives.IDEntity = attributeJurist.iIDEntity;
                        EntityDataAccess.InsertJuristObjectives(cm.DBKSIInstance(), cm.Transaction, objectives.IDEntity, objectives.IDFrequency,
                            objectives.Year, objectives.HoursProduced, objectives.HoursBilled, objectives.BillingMin, iIDUser);
                    }
                }
                else if (objectives.OperationDB == (int)EnumOperationDB.Update)
                {
                    if (objectives.IDFrequency > 0)
                    {
                        EntityDataAccess.UpdateJuristObjectives(cm.DBKSIInstance(), cm.Transaction, objectives.IDAttributeJuristObjectives, objectives.IDEntity, objectives.IDFrequency,
                        objectives.Year, objectives.HoursProduced, objectives.HoursBilled, objectives.BillingMin, iIDUser);
                    }
                    else
                    {
                        EntityDataAccess.DeleteJuristObjectives(cm.DBKSIInstance(), cm.Transaction, objectives.IDAttributeJuristObjectives, objectives.IDEntity);
                    }
                }
                else if (objectives.OperationDB == (int)EnumOperationDB.Delete)
                {
                    EntityDataAccess.DeleteJuristObjectives(cm.DBKSIInstance(), cm.Transaction, objectives.IDAttributeJuristObjectives, objectives.IDEntity);
                }
            }
        }


        /// <summary>
        /// Save the jurist specific attributes
        /// </summary>
        /// <param name="attributeJurist">The EntityJurist.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        public static void saveAttributesJurist(EntityJurist attributeJurist, int iIDUser, ConnectionManager cm)
        {
            // Writes only the jurist attribute row, using the same update-or-insert rule as
            // saveJurist, and leaves objectives untouched.
            if (attributeJurist.iIDAttributeJurist > 0)
                EntityDataAccess.UpdateJurist(cm.DBKSIInstance(), cm.Transaction, attributeJurist.iIDAttributeJurist, attributeJurist.sProfessionalName, attributeJurist.sInscriptionNumber, attributeJurist.bBelongToOffice, attributeJurist.bIsActive, attributeJurist.iType, 
                    attributeJurist.sAcronym, attributeJurist.iIDKLTeamRate, attributeJurist.dValueHour, attributeJurist.dCostHour, attributeJurist.dCustomersPercentage, attributeJurist.dFoldersPercentage, attributeJurist.sNotes, iIDUser,
                    attributeJurist.WorkableHours, attributeJurist.WorkPercentage, attributeJurist.dRemuneration, attributeJurist.iFrequency, attributeJurist.dPercRevenue,
                    attributeJurist.GlobalCostIDScheduleFrequency, attributeJurist.GlobalCost, attributeJurist.WorkableHoursIDScheduleFrequency);
            else
                EntityDataAccess.InsertJurist(cm.DBKSIInstance(), cm.Transaction, attributeJurist.iIDEntity, attributeJurist.sProfessionalName, attributeJurist.sInscriptionNumber, attributeJurist.bBelongToOffice, attributeJurist.bIsActive, attributeJurist.iType,
                    attributeJurist.sAcronym, attributeJurist.iIDKLTeamRate, attributeJurist.dValueHour, attributeJurist.dCostHour, attributeJurist.dCustomersPercentage, attributeJurist.dFoldersPercentage, attributeJurist.sNotes, iIDUser,
                    attributeJurist.WorkableHours, attributeJurist.WorkPercentage, attributeJurist.dRemuneration, attributeJurist.iFrequency, attributeJurist.dPercRevenue,
                    attributeJurist.GlobalCostIDScheduleFrequency, attributeJurist.GlobalCost, attributeJurist.WorkableHoursIDScheduleFrequency);
                
        }


        /// <summary>
        /// Save the client ROLE specific attributes 
        /// </summary>
        /// <param name="attributeCustomer">The EntityCustomer.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveCustomer(EntityCustomer attributeCustomer, int iIDUser, ConnectionManager cm)
        {
            // Updates when iIDAttributeCustomer is above zero and inserts otherwise. The insert's
            // id is not stored back, so SaveAlerts, called right after for a new customer, still
            // sees the customer as new and inserts its alerts.
            if (attributeCustomer.iIDAttributeCustomer > 0)
                EntityDataAccess.UpdateCustomer(cm.DBKSIInstance(), cm.Transaction, attributeCustomer.iIDAttributeCustomer, attributeCustomer.iIDPaymentCondition, attributeCustomer.iIDPaymentMethod,
                    attributeCustomer.iIDCustomerType, attributeCustomer.iIDEntityManager, attributeCustomer.iIDEntitySubstituteManager, attributeCustomer.iIDBusinessActivity,
                    attributeCustomer.iIDEntityResponsible, attributeCustomer.sInternalReference, attributeCustomer.sAccountableReference, attributeCustomer.iIDWCustomerStatus,
                    attributeCustomer.sSchedule, attributeCustomer.sComercialName, attributeCustomer.sDimension, attributeCustomer.dSocialCapital, attributeCustomer.sComercialRegisterNumber,
                    attributeCustomer.dtComercialRegisterDate, attributeCustomer.sComercialRegisterLocal, attributeCustomer.sSituation, attributeCustomer.dPriceHour, attributeCustomer.dCreditValue,
                    attributeCustomer.dBilledCredit, attributeCustomer.dNotBilledCredit, attributeCustomer.iDefaultPriceType, attributeCustomer.dCurrentAccountBalance, attributeCustomer.dTotalBilled,
                    attributeCustomer.dTotalPayed, attributeCustomer.dAdvancedBalance, attributeCustomer.sNotes, attributeCustomer.sSocialPurpose, attributeCustomer.bIsActive,
                    attributeCustomer.sHowHearAboutUs, attributeCustomer.bNewsletter, attributeCustomer.bPublish, attributeCustomer.bActiveAlerts, 
                    iIDUser, attributeCustomer.iIDSecondaryCurrency,
                    attributeCustomer.iIDEntityCanvasser, attributeCustomer.Treatment, attributeCustomer.PurchaseOrder, attributeCustomer.IDTax,
                    attributeCustomer.CanvasserPercentage5, attributeCustomer.IDEntityCanvasser5, attributeCustomer.CanvasserPercentage4, attributeCustomer.IDEntityCanvasser4, attributeCustomer.CanvasserPercentage3, attributeCustomer.IDEntityCanvasser3,
                    attributeCustomer.CanvasserPercentage2, attributeCustomer.IDEntityCanvasser2, attributeCustomer.CanvasserPercentage, 
                    attributeCustomer.IDRetention, attributeCustomer.IDBankAccount, attributeCustomer.IDFiscalSource);
            else
                EntityDataAccess.InsertCustomer(cm.DBKSIInstance(), cm.Transaction, attributeCustomer.iIDEntity, attributeCustomer.iIDPaymentCondition, attributeCustomer.iIDPaymentMethod,
                    attributeCustomer.iIDCustomerType, attributeCustomer.iIDEntityManager, attributeCustomer.iIDEntitySubstituteManager, attributeCustomer.iIDBusinessActivity,
                    attributeCustomer.iIDEntityResponsible, attributeCustomer.sInternalReference, attributeCustomer.sAccountableReference, attributeCustomer.iIDWCustomerStatus,
                    attributeCustomer.sSchedule, attributeCustomer.sComercialName, attributeCustomer.sDimension, attributeCustomer.dSocialCapital, attributeCustomer.sComercialRegisterNumber,
                    attributeCustomer.dtComercialRegisterDate, attributeCustomer.sComercialRegisterLocal, attributeCustomer.sSituation, attributeCustomer.dPriceHour, attributeCustomer.dCreditValue,
                    attributeCustomer.dBilledCredit, attributeCustomer.dNotBilledCredit, attributeCustomer.iDefaultPriceType, attributeCustomer.dCurrentAccountBalance, attributeCustomer.dTotalBilled,
                    attributeCustomer.dTotalPayed, attributeCustomer.dAdvancedBalance, attributeCustomer.sNotes, attributeCustomer.sSocialPurpose, attributeCustomer.bIsActive,
                    attributeCustomer.sHowHearAboutUs, attributeCustomer.bNewsletter, attributeCustomer.bPublish, attributeCustomer.bActiveAlerts, 
                    iIDUser, attributeCustomer.iIDSecondaryCurrency,
                    attributeCustomer.iIDEntityCanvasser, attributeCustomer.Treatment, attributeCustomer.PurchaseOrder, attributeCustomer.IDTax,
                    attributeCustomer.CanvasserPercentage5, attributeCustomer.IDEntityCanvasser5, attributeCustomer.CanvasserPercentage4, attributeCustomer.IDEntityCanvasser4, attributeCustomer.CanvasserPercentage3, attributeCustomer.IDEntityCanvasser3,
                    attributeCustomer.CanvasserPercentage2, attributeCustomer.IDEntityCanvasser2, attributeCustomer.CanvasserPercentage,
                    attributeCustomer.IDRetention, attributeCustomer.IDBankAccount, attributeCustomer.IDFiscalSource);

        }
        /// <summary>
        /// Save the employee specific attributes
        /// </summary>
        /// <param name="attributeEmployee">The EntityEmployee.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveEmployee(EntityEmployee attributeEmployee, int iIDUser, ConnectionManager cm)
        {
            // Same rule for the employee row: update by iIDAttributeEmployee when it is above
            // zero, otherwise insert under iIDEntity.
            if (attributeEmployee.iIDAttributeEmployee > 0)
                EntityDataAccess.UpdateEmployee(cm.DBKSIInstance(), cm.Transaction, attributeEmployee.iIDAttributeEmployee, attributeEmployee.bIntern,
                attributeEmployee.bIsActive, attributeEmployee.dtContractFinishDate, attributeEmployee.dtContractStartDate,
                attributeEmployee.iIDContractType, attributeEmployee.sAccountableReference, attributeEmployee.sCategory, attributeEmployee.sEmployeeFunction,
                attributeEmployee.sInternalReference, attributeEmployee.sNotes, attributeEmployee.sNotesContract, attributeEmployee.sSocialSecurityNumber, 
                attributeEmployee.iIDKLTeamRate, attributeEmployee.dValueHour, attributeEmployee.dCostHour, iIDUser,
                attributeEmployee.WorkableHours, attributeEmployee.WorkPercentage, attributeEmployee.dRemuneration, attributeEmployee.iFrequency, attributeEmployee.dPercRevenue,
                    attributeEmployee.GlobalCostIDScheduleFrequency, attributeEmployee.GlobalCost, attributeEmployee.WorkableHoursIDScheduleFrequency);
            else
                EntityDataAccess.InsertEmployee(cm.DBKSIInstance(), cm.Transaction, attributeEmployee.iIDEntity, attributeEmployee.bIntern,
                attributeEmployee.bIsActive, attributeEmployee.dtContractFinishDate, attributeEmployee.dtContractStartDate,
                attributeEmployee.iIDContractType, attributeEmployee.sAccountableReference, attributeEmployee.sCategory, attributeEmployee.sEmployeeFunction,
                attributeEmployee.sInternalReference, attributeEmployee.sNotes, attributeEmployee.sNotesContract, attributeEmployee.sSocialSecurityNumber, 
                attributeEmployee.iIDKLTeamRate, attributeEmployee.dValueHour, attributeEmployee.dCostHour, iIDUser,
                attributeEmployee.WorkableHours, attributeEmployee.WorkPercentage, attributeEmployee.dRemuneration, attributeEmployee.iFrequency, attributeEmployee.dPercRevenue,
                    attributeEmployee.GlobalCostIDScheduleFrequency, attributeEmployee.GlobalCost, attributeEmployee.WorkableHoursIDScheduleFrequency);
        }

        /// <summary>
        /// Save the judge specific attributes
        /// </summary>
        /// <param name="attributeJudge">The EntityJudge.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveJudge(EntityJudge attributeJudge, int iIDUser, ConnectionManager cm)
        {
            // The judge row is updated by its attribute id or inserted under iIDEntity, with the
            // court link and notes.
            if (attributeJudge.iIDAttributeJudge > 0)
                EntityDataAccess.UpdateJudge(cm.DBKSIInstance(), cm.Transaction, attributeJudge.iIDAttributeJudge, attributeJudge.iIDCourt, attributeJudge.sNotes, iIDUser);
            else 
                EntityDataAccess.InsertJudge(cm.DBKSIInstance(), cm.Transaction, attributeJudge.iIDEntity, attributeJudge.iIDCourt, attributeJudge.sNotes, iIDUser);
        }

        /// <summary>
        /// Save the Expert specific attributes
        /// </summary>
        /// <param name="attributeExpert">The EntityExpert.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveExpert(EntityExpert attributeExpert, int iIDUser, ConnectionManager cm)
        {
            // Expert rows follow the same update-by-attribute-id, insert-by-entity-id rule.
            if (attributeExpert.iIDAttributeExpert > 0)
                EntityDataAccess.UpdateExpert(cm.DBKSIInstance(), cm.Transaction, attributeExpert.iIDAttributeExpert, attributeExpert.iIDOrganization, attributeExpert.sFunctiondescription, attributeExpert.sNotes, iIDUser);
            else
                EntityDataAccess.InsertExpert(cm.DBKSIInstance(), cm.Transaction, attributeExpert.iIDEntity, attributeExpert.iIDOrganization, attributeExpert.sFunctiondescription, attributeExpert.sNotes, iIDUser);
        }

        /// <summary>
        /// Save the Witness specific attributes
        /// </summary>
        /// <param name="attributeWitness">The EntityWitness.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveWitness(EntityWitness attributeWitness, int iIDUser, ConnectionManager cm)
        {
            // Witness rows hold only notes and follow the same update-or-insert rule.
            if (attributeWitness.iIDAttributeWitness > 0)
                EntityDataAccess.UpdateWitness(cm.DBKSIInstance(), cm.Transaction, attributeWitness.iIDAttributeWitness, attributeWitness.sNotes, iIDUser);
            else
                EntityDataAccess.InsertWitness(cm.DBKSIInstance(), cm.Transaction, attributeWitness.iIDEntity, attributeWitness.sNotes, iIDUser);
        }

        /// <summary>
        /// Save the court specific attributes
        /// </summary>
        /// <param name="attributeCourt">The EntityCourt.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveCourt(EntityCourt attributeCourt, int iIDUser, ConnectionManager cm)
        {
            // Court rows follow the same rule. IDComarca is passed last on both paths.
            if (attributeCourt.iIDAttributeCourt > 0)
                EntityDataAccess.UpdateCourt(cm.DBKSIInstance(), cm.Transaction, attributeCourt.iIDAttributeCourt, attributeCourt.sCircle, attributeCourt.sJudicialDistrict, attributeCourt.sRelation, attributeCourt.sNotes, iIDUser, attributeCourt.IDComarca);
            else
                EntityDataAccess.InsertCourt(cm.DBKSIInstance(), cm.Transaction, attributeCourt.iIDEntity, attributeCourt.sCircle, attributeCourt.sJudicialDistrict, attributeCourt.sRelation, attributeCourt.sNotes, iIDUser, attributeCourt.IDComarca);
                 
        }

        /// <summary>
        /// Save the CustomerPotential specific attributes
        /// </summary>
        /// <param name="attributeCustomerPotential">The CustomerPotential.</param>
        /// <param name="idUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveCustomerPotential(EntityCustomerPotencial attributeCustomerPotential, int idUser, ConnectionManager cm)
        {
            // Potential-customer rows follow the same rule. The probability is passed after the
            // notes on both paths.
            if (attributeCustomerPotential.IDAttributeCustomerPotential > 0)
                EntityDataAccess.UpdateCustomerPotential(cm.DBKSIInstance(), cm.Transaction, attributeCustomerPotential.IDAttributeCustomerPotential, attributeCustomerPotential.Advertising, attributeCustomerPotential.Notes, attributeCustomerPotential.Probability, idUser);
            else
                EntityDataAccess.InsertCustomerPotential(cm.DBKSIInstance(), cm.Transaction, attributeCustomerPotential.IDEntity, attributeCustomerPotential.Advertising, attributeCustomerPotential.Notes, attributeCustomerPotential.Probability, idUser);
        }

        /// <summary>
        /// Save the Supplier specific attributes
        /// </summary>
        /// <param name="attributeSupplier">The Supplier.</param>
        /// <param name="idUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveSupplier(EntitySupplier attributeSupplier, int idUser, ConnectionManager cm)
        {
            // Unlike most savers, the insert path stores the new IDAttributeSupplier back on the
            // object. A second save of the same object in this transaction therefore updates
            // instead of inserting again.
            if (attributeSupplier.IDAttributeSupplier > 0)
                EntityDataAccess.UpdateSupplier(cm.DBKSIInstance(), cm.Transaction, attributeSupplier.IDAttributeSupplier, 
                    attributeSupplier.Credit, attributeSupplier.IDBusinessActivity, 
                    attributeSupplier.IDEntitySupplierManager, attributeSupplier.IDPaymentCondition, attributeSupplier.IDPaymentMethod, attributeSupplier.Notes, idUser);
            else
                attributeSupplier.IDAttributeSupplier = EntityDataAccess.InsertSupplier(cm.DBKSIInstance(), cm.Transaction, attributeSupplier.IDEntity, 
                    attributeSupplier.Credit, attributeSupplier.IDBusinessActivity,
                    attributeSupplier.IDEntitySupplierManager, attributeSupplier.IDPaymentCondition, attributeSupplier.IDPaymentMethod, attributeSupplier.Notes, idUser);
        }

        /// <summary>
        /// Save the Consultant specific attributes
        /// </summary>
        /// <param name="attributeConsultant">The EntityConsultant.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveConsultant(EntityConsultant attributeConsultant, int iIDUser, ConnectionManager cm)
        {
            // Consultant rows use the jurist-style argument list, including iType and
            // WorkPercentage, and the same update-or-insert rule.
            if (attributeConsultant.iIDAttributeConsultant > 0)
                EntityDataAccess.UpdateConsultant(cm.DBKSIInstance(), cm.Transaction, attributeConsultant.iIDAttributeConsultant, attributeConsultant.sProfessionalName, attributeConsultant.sInscriptionNumber, attributeConsultant.bBelongToOffice, attributeConsultant.bIsActive, attributeConsultant.iType,
                attributeConsultant.sAcronym, attributeConsultant.iIDKLTeamRate, attributeConsultant.dValueHour, attributeConsultant.dCostHour, attributeConsultant.dCustomersPercentage, attributeConsultant.dFoldersPercentage, attributeConsultant.sNotes, iIDUser,
                attributeConsultant.WorkableHours, attributeConsultant.WorkPercentage, attributeConsultant.dRemuneration, attributeConsultant.iFrequency, attributeConsultant.dPercRevenue,
                attributeConsultant.GlobalCostIDScheduleFrequency, attributeConsultant.GlobalCost, attributeConsultant.WorkableHoursIDScheduleFrequency);
            else
                EntityDataAccess.InsertConsultant(cm.DBKSIInstance(), cm.Transaction, attributeConsultant.iIDEntity, attributeConsultant.sProfessionalName, attributeConsultant.sInscriptionNumber, attributeConsultant.bBelongToOffice, attributeConsultant.bIsActive, attributeConsultant.iType,
                attributeConsultant.sAcronym, attributeConsultant.iIDKLTeamRate, attributeConsultant.dValueHour, attributeConsultant.dCostHour, attributeConsultant.dCustomersPercentage, attributeConsultant.dFoldersPercentage, attributeConsultant.sNotes, iIDUser,
                attributeConsultant.WorkableHours, attributeConsultant.WorkPercentage, attributeConsultant.dRemuneration, attributeConsultant.iFrequency, attributeConsultant.dPercRevenue,
                attributeConsultant.GlobalCostIDScheduleFrequency, attributeConsultant.GlobalCost, attributeConsultant.WorkableHoursIDScheduleFrequency);
        }

        /// <summary>
        /// Save the Insurer specific attributes
        /// </summary>
        /// <param name="attributeInsurer">The EntityInsurer.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveInsurer(EntityInsurer attributeInsurer, int iIDUser, ConnectionManager cm)
        {
            // Insurer rows write only IsActive and Notes; the audit fields read by
            // LoadInsurerAttributes are not passed.
            if (attributeInsurer.IDAttributeInsurer > 0)
                EntityDataAccess.UpdateInsurer(cm.DBKSIInstance(), cm.Transaction, attributeInsurer.IDAttributeInsurer, attributeInsurer.IsActive, attributeInsurer.Notes, iIDUser);
            else
                EntityDataAccess.InsertInsurer(cm.DBKSIInstance(), cm.Transaction, attributeInsurer.IDEntity, attributeInsurer.IsActive, attributeInsurer.Notes, iIDUser);
        }

        /// <summary>
        /// Creates a full entity in one transaction and returns its new id. The id from
        /// InsertEntity is stored on myEntity before any dependent write, because the profile,
        /// communications, addresses and roles all key on it. With no roles, the entity gets a
        /// contact role link through saveContactRole instead.
        /// </summary>
        public static int InsertEntity(Entity myEntity, int iIDUser)
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

                myEntity.iIDEntity = EntityDataAccess.InsertEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDCountry, myEntity.iIDCurrency, myEntity.iIDAccount,
                    myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive, myEntity.iIDPreferredContact,
                    myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction, myEntity.sUrlPortal, myEntity.sUrlExternalPortal,
                    myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser, myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                EntityDataAccess.InsertEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty);

                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

                // Save Role Attributes

                if (myEntity.Roles.Count > 0)
                    SaveEntityRoles(myEntity, iIDUser, cm);
                else
                    saveContactRole(myEntity.iIDEntity, iIDUser, cm);
                
                // Save Default Department
                EntityDataAccess.SetDepartmentByIDEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                            
                cm.CommitTransaction();
            }
            catch (Exception)
            {
                // On failure the transaction is rolled back and the exception rethrown, so no id
                // is returned.
                cm.RollBackTransaction();
                myEntity = new Entity();
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }

            // Reached only after a commit, so the id returned belongs to the committed entity.
            return myEntity.iIDEntity;
        }

        /// <summary>
        /// Inserts the entity with trans.
        /// </summary>
        /// <param name="myEntity">My entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        /// <returns></returns>
        public static int InsertEntityWithTrans(Entity myEntity, int iIDUser, ref ConnectionManager cm)
        {
            // Same writes as InsertEntity on the caller's transaction, without the
            // default-department step. The caller commits or rolls back.
            try
            {
                myEntity.iIDEntity = EntityDataAccess.InsertEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDCountry, myEntity.iIDCurrency, myEntity.iIDAccount,
                    myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive, myEntity.iIDPreferredContact,
                    myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction, myEntity.sUrlPortal, myEntity.sUrlExternalPortal,
                    myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser, myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                EntityDataAccess.InsertEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty);

                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

                // Save Role Attributes

                if (myEntity.Roles.Count > 0)
                    SaveEntityRoles(myEntity, iIDUser, cm);
                else
                    saveContactRole(myEntity.iIDEntity, iIDUser, cm);

            }
            catch (Exception)
            {
                myEntity = new Entity();
                throw;
            }
            

            // Returns the id assigned by the data layer. The row becomes permanent only when the
            // caller commits.
            return myEntity.iIDEntity;
        }

        /// <summary>
        /// Inserts the entity propietario with trans.
        /// </summary>
        /// <param name="myEntity">My entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        /// <returns></returns>
        public static int InsertEntityProprietarioWithTrans(Entity myEntity, int iIDUser, ref ConnectionManager cm)
		{
			// Like InsertEntityWithTrans, but it also sets the default department, as InsertEntity
			// does.
			try
            {
                myEntity.iIDEntity = EntityDataAccess.InsertEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDCountry, myEntity.iIDCurrency, myEntity.iIDAccount,
                    myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive, myEntity.iIDPreferredContact,
                    myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction, myEntity.sUrlPortal, myEntity.sUrlExternalPortal,
                    myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser, myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                EntityDataAccess.InsertEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty);

                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

                // Save Role Attributes

                if (myEntity.Roles.Count > 0)
                    SaveEntityRoles(myEntity, iIDUser, cm);
                else
                    saveContactRole(myEntity.iIDEntity, iIDUser, cm);

                // Save Default Department
                EntityDataAccess.SetDepartmentByIDEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
            }
            catch (Exception)
            {
                myEntity = new Entity();
                throw;
            }

            return myEntity.iIDEntity;
		}

        /// <summary>
        /// Saves the contact role.
        /// </summary>
        /// <param name="iIDEntity">The i ID entity.</param>
        /// <param name="iIDUser">The i ID user.</param>
        /// <param name="cm">The cm.</param>
        private static void saveContactRole(int iIDEntity, int iIDUser, ConnectionManager cm)
        {
            // Writes the contact role link that InsertEntity and its variants use when the entity
            // has no roles.
            EntityDataAccess.saveContactRole(cm.DBKSIInstance(), cm.Transaction, iIDEntity, iIDUser);
        }

        /// <summary>
        /// Saves the role.
        /// </summary>
        /// <param name="idEntity">The id entity.</param>
        /// <param name="idEntityRole">The id entity role.</param>
        /// <param name="idEntityType">Type of the id entity.</param>
        /// <param name="idUser">The id user.</param>
        /// <param name="cm">The cm.</param>
        private static void saveRole(int idEntity, int idEntityRole, int idEntityType, int idUser, ConnectionManager cm)
        {
            // Writes one role link with its entity type on the caller's transaction.
            // SaveEntityRoles calls it once per hRoles entry.
            EntityDataAccess.saveRole(cm.DBKSIInstance(), cm.Transaction, idEntity, idEntityRole, idEntityType, idUser);
        }

        /// <summary>
        /// Save entity role attributes.
        /// </summary>
        /// <param name="myEntity">The entity.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void SaveEntityRoles(Entity myEntity, int iIDUser, ConnectionManager cm)
        {
            // Guardar Role Attributes
            foreach (EnumEntidadeTipoContencioso role in myEntity.Roles)
            {
                // Each role still present is removed from hLoadedRoles. After this loop
                // hLoadedRoles holds only roles that were loaded but are no longer on the entity.
                // Example: loaded {Customer, Judge} with Roles [Customer, Expert] leaves {Judge}
                // for the unload step.
                if (myEntity.hLoadedRoles.Contains((int)role))
                    myEntity.hLoadedRoles.Remove((int)role);

                // Before each save, the attribute object's entity id is overwritten with
                // myEntity.iIDEntity. This ties objects loaded without an id, or built before an
                // insert, to the right entity.
                switch (role)
                {
                    case EnumEntidadeTipoContencioso.Lawyer:
                    case EnumEntidadeTipoContencioso.InternalJurist:
                    case EnumEntidadeTipoContencioso.OutsourcingLawyer:
                    case EnumEntidadeTipoContencioso.TaskForceAttorney:
                    case EnumEntidadeTipoContencioso.InternalAttorney:
                    case EnumEntidadeTipoContencioso.IProtectAttorney:
                        // All jurist-type roles write the one shared attributeJurist, objectives
                        // included.
                        myEntity.attributeJurist.iIDEntity = myEntity.iIDEntity;
                        saveJurist(myEntity.attributeJurist, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Customer:
                        // Save attributes specified for the Customer ROLE
                        myEntity.attributeCustomer.iIDEntity = myEntity.iIDEntity;
                        // The customer row is written before its alerts and custom team. Both use
                        // the entity id copied onto attributeCustomer on the line above.
                        saveCustomer(myEntity.attributeCustomer, iIDUser, cm);

                        // Save alerts user to the Customer ROLE
                        SaveAlerts(myEntity.attributeCustomer, iIDUser, cm);

                        // Save personalized teams used on folders of the Customer ROLE
                        KLCustomerTeamSave(myEntity.attributeCustomer.iIDEntity, myEntity.attributeCustomer.KLCustomerTeam, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Employee:
                        myEntity.attributeEmployee.iIDEntity = myEntity.iIDEntity;
                        saveEmployee(myEntity.attributeEmployee, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Judge:
                        myEntity.attributeJudge.iIDEntity = myEntity.iIDEntity;
                        saveJudge(myEntity.attributeJudge, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Expert:
                        myEntity.attributeExpert.iIDEntity = myEntity.iIDEntity;
                        saveExpert(myEntity.attributeExpert, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Witness:
                        myEntity.attributeWitness.iIDEntity = myEntity.iIDEntity;
                        saveWitness(myEntity.attributeWitness, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Court:
                        myEntity.attributeCourt.iIDEntity = myEntity.iIDEntity;
                        saveCourt(myEntity.attributeCourt, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.CustomerPotential:
                        myEntity.attributeCustomerPotencial.IDEntity = myEntity.iIDEntity;
                        saveCustomerPotential(myEntity.attributeCustomerPotencial, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Supplier:
                        myEntity.attributeSupplier.IDEntity = myEntity.iIDEntity;
                        saveSupplier(myEntity.attributeSupplier, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Patient:
                        myEntity.attributePatient.iIDEntity = myEntity.iIDEntity;
                        savePatient(myEntity.attributePatient, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.OtherEntity:
                        // These roles have no attribute table and only get a role link row. This
                        // call uses _dbOBROTRA and cm.GetTransaction() instead of
                        // cm.DBKSIInstance() and cm.Transaction, so it relies on both pairs
                        // pointing at the same open transaction.
                        EntityDataAccess.InsertEntityRoleEntity(_dbOBROTRA, cm.GetTransaction(), iIDUser, DateTime.Now, EnumEntidadeTipoContencioso.OtherEntity.GetHashCode(), myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.InternalEntity:
                        EntityDataAccess.InsertEntityRoleEntity(_dbOBROTRA, cm.GetTransaction(), iIDUser, DateTime.Now, EnumEntidadeTipoContencioso.InternalEntity.GetHashCode(), myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.Talent:
                        EntityDataAccess.InsertEntityRoleEntity(_dbOBROTRA, cm.GetTransaction(), iIDUser, DateTime.Now, EnumEntidadeTipoContencioso.Talent.GetHashCode(), myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.Consultant:
                        // Save attributes specified for the Consultant ROLE
                        myEntity.attributeConsultant.iIDEntity = myEntity.iIDEntity;
                        saveConsultant(myEntity.attributeConsultant, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.Insurer:
                        // Save attributes specified for the Insurer ROLE
                        myEntity.attributeInsurer.IDEntity = myEntity.iIDEntity;
                        saveInsurer(myEntity.attributeInsurer, iIDUser, cm);
                        break;
                    case EnumEntidadeTipoContencioso.StateFund:
                        EntityDataAccess.InsertEntityRoleEntity(_dbOBROTRA, cm.GetTransaction(), iIDUser, DateTime.Now, EnumEntidadeTipoContencioso.StateFund.GetHashCode(), myEntity.iIDEntity);
                        break;
                    // Company is handled only on save: LoadRoleAttributes has no Company case and
                    // the unload switch has none either. saveCompany stores a new IDCompany back
                    // on the object.
                    case EnumEntidadeTipoContencioso.Company:
                        myEntity.attributeCompany.IDEntity = myEntity.iIDEntity;
                        saveCompany(myEntity.attributeCompany, iIDUser, cm);
                        break;
                    // Roles with no case here, such as Proprietary, save nothing role-specific.
                    // Any link row for them can come only from the hRoles loop below.
                    default:
                        break;
                }

            }

            #region Unload

            // Unload the roles that are no longer used
            foreach (int role in myEntity.hLoadedRoles.Keys)
            {
                // The keys are ints because hLoadedRoles was indexed with (int)role above. The
                // role is removed from hRoles before the switch, so the save loop below never
                // writes its link, even for a role whose attribute row is kept.
                EnumEntidadeTipoContencioso enumRole = (EnumEntidadeTipoContencioso)role;
                myEntity.hRoles.Remove(OBROTRA.Util.Converter.ToStr(enumRole));

                switch (enumRole)
                {
                    case EnumEntidadeTipoContencioso.Customer:
                        EntityDataAccess.DeleteEntityRoleCustomer(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.Employee:
                        EntityDataAccess.DeleteEntityRoleEmployee(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.Judge:
                        EntityDataAccess.DeleteEntityRoleJudge(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.InternalJurist:
                    case EnumEntidadeTipoContencioso.Lawyer:
                    case EnumEntidadeTipoContencioso.OutsourcingLawyer:
                    case EnumEntidadeTipoContencioso.TaskForceAttorney:
                    case EnumEntidadeTipoContencioso.InternalAttorney:
                    case EnumEntidadeTipoContencioso.IProtectAttorney:
                        // Jurist roles pass the role id as well; the other deletes key on the
                        // entity alone.
                        EntityDataAccess.DeleteEntityRoleJurist(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, enumRole.GetHashCode());
                        break;
                    case EnumEntidadeTipoContencioso.Expert:
                        EntityDataAccess.DeleteEntityRoleExpert(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.Witness:
                        EntityDataAccess.DeleteEntityRoleWitness(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.Court:
                        EntityDataAccess.DeleteEntityRoleCourt(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity);
                        break;
                    case EnumEntidadeTipoContencioso.CustomerPotential:
                        // Remove the Potential Customer only when the Entity became a Customer
                        if (myEntity.Roles.Contains(EnumEntidadeTipoContencioso.Customer))
                            EntityDataAccess.DeleteEntityRoleCustomerPotencial(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, iIDUser);
                        break;
                    case EnumEntidadeTipoContencioso.Supplier:
                        // The supplier, consultant and potential-customer deletes also take
                        // iIDUser; the others do not.
                        EntityDataAccess.DeleteEntityRoleSupplier(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, iIDUser);
                        break;
                    case EnumEntidadeTipoContencioso.Consultant:
                        EntityDataAccess.DeleteEntityRoleConsultant(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, iIDUser);
                        break;
                    // Roles without a case, such as Patient, Insurer and Company, lose only their
                    // hRoles entry here. No attribute row is deleted for them.
                    default:
                        break;
                }

            }
            #endregion

            #region "save roles"
            // Save entity roles
            EnumEntidadeTipoContencioso entityRole;
            int entityEntityTypeRole;
            // Every remaining hRoles entry is passed to saveRole, existing and new roles alike.
            foreach (string key in myEntity.hRoles.Keys)
            {
                // A key that does not parse leaves entityRole at the enum's default value.
                System.Enum.TryParse(key, out entityRole);

                if (entityRole != EnumEntidadeTipoContencioso.Empty)
                {
                    // The entity type defaults to 0 and is replaced only when the stored value is
                    // a boxed int, which is what LoadEntityRoles puts there.
                    entityEntityTypeRole = 0;
                    if (myEntity.hRoles[key] is int)
                        entityEntityTypeRole = Converter.ToInt(myEntity.hRoles[key]);

                    
                        saveRole(myEntity.iIDEntity, entityRole.GetHashCode(), entityEntityTypeRole, iIDUser, cm);
                    
                }
            }
            #endregion
        }


        public static DataSet GetAllJuristTypes()
        {
            // Returns the jurist types from the data layer without translation.
            return EntityDataAccess.GetAllJuristTypes();
        }

        public static DataSet GetAllContactsByIDEntity(int iIDEntity)
        {
            // Forwards to the data layer by entity id; the DataSet is returned as filled.
            return EntityDataAccess.GetAllContactsByIDEntity(iIDEntity);
        }

        public static DataSet GetAllEntityByRoleID(int iIDEntityRole)
        {
            // Forwards the numeric role id unchanged.
            return EntityDataAccess.GetAllEntityByRoleID(iIDEntityRole);
        }

        public static DataSet GetAllEntityByRoleIDToTeam(int iIDEntityRole)
        {
            // Team variant of GetAllEntityByRoleID, served by its own query.
            return EntityDataAccess.GetAllEntityByRoleIDToTeam(iIDEntityRole);
        }



        /// <summary>
        /// Gets the data from OBROTRAEntityLinks table.
        /// </summary>
        /// <returns>DataReader with OBROTRAEntityLinks records</returns>
        public static IDataReader GetAllOBROTRAEntityLinks()
        {			
            // Returns the reader open. The caller must dispose it.
            return EntityDataAccess.GetAllOBROTRAEntityLinks();
        }

        /// <summary>
        /// Gets entity data source.
        /// </summary>
        public static DataSet GetAllEntityBySql(string sSql)
        {
            // sSql is handed to the data layer unchanged.
            return EntityDataAccess.GetAllEntityBySql(sSql);
        }

        /// <summary>
        /// Gets entity data source.
        /// </summary>
        public static DataSet GetAllEntityCollective()
        {
            // Forwards to the data layer without arguments.
            return EntityDataAccess.GetAllEntityCollective();
        }

        /// <summary>
        /// Gets all entites active to create sites.
        /// </summary>
        public static DataSet GetAllForCreateSite()
        {
            // Forwards to the data layer; the DataSet is returned as filled.
            return EntityDataAccess.GetAllForCreateSite();
        }
		
        /// <summary>
        /// Updates url
        /// </summary>
        /// <param name="IDKLFolder"></param>
        /// <param name="sURL"></param>
        public static void UpdateURL(int IDKLFolder, string sURL)
        {
            // Writes the URL for the folder through the data layer, outside any transaction.
            EntityDataAccess.UpdateURL(IDKLFolder, sURL);
        }

        /// <summary>
        /// Updates the entity billing.
        /// </summary>
        /// <param name="registo">The entity with the billing data.</param>
        public static void HKLUpdateEntityBilling(Entity registo)
        {
            // Unpacks the billing fields of an Entity, as filled by HKLGetEntityBiling, and
            // forwards them. ClienteID, Fax, NomePessoaContacto, DossierID and the flags are not
            // written.
            HKLUpdateEntityBilling(registo.iIDEntity, registo.sName, registo.sAddress, registo.sLocal, registo.CodPostal, registo.Telefone, registo.Email, registo.sVATNumber, registo.LocalidadeCPText, registo.Pais);
        }

        /// <summary>
        /// Updates the entity billing.
        /// </summary>
        /// <param name="iEntidadeID">The i entidade ID.</param>
        /// <param name="sName">Name of the s.</param>
        /// <param name="sAddress">The s address.</param>
        /// <param name="sLocal">The s local.</param>
        /// <param name="sCodPostal">The s cod postal.</param>
        /// <param name="sTelefone">The s telefone.</param>
        /// <param name="sEmail">The s email.</param>
        /// <param name="sVATNumber">The i VAT number.</param>
        /// <param name="sLocalidadeCPText">The s localidade CP text.</param>
        /// <param name="sPais">The s pais.</param>
        public static void HKLUpdateEntityBilling(int iEntidadeID, string sName, string sAddress, string  sLocal, string  sCodPostal, string  sTelefone, string  sEmail, string  sVATNumber, string  sLocalidadeCPText, string  sPais)
        {
            // Sends the ten values in the order the data layer expects, with no transaction.
            EntityDataAccess.HKLUpdateEntityBilling(iEntidadeID, sName, sAddress, sLocal, sCodPostal, sTelefone, sEmail, sVATNumber, sLocalidadeCPText, sPais);
        }

        /// <summary>
        /// Gets the datasource with all manager by user.
        /// dada uma entidade temos que gerar a lista de gestores que podem ser geridos pelo utilizador
        /// em alteração de uma entidade, que já está associada a um gestor activo, esse não está no dataset
        /// com os ActiveManagers, por isso temos que o adicionar. Para isso caso tivermos carregado
        /// uma entidade para alterar, verificamos se o ID correspondente está no dataset, se não está
        /// fazemos um select aos Managers do utilizador com estado inactive, e verificamos se esse 
        /// id está lá...e adicionamos ao dataset...
        /// </summary>
        /// <param name="BelongToOffice"></param>
        /// <param name="iIDUser"></param>
        /// <param name="idEntity"></param>
        /// <returns></returns>
        public static DataSet GetAllManagersByUser(bool? BelongToOffice, int iIDUser, int idEntity)
        {
            // The other two overloads call the same query, passing -1 for the user, the entity, or
            // both.
            return EntityDataAccess.GetAllManagersByUser(BelongToOffice, iIDUser, idEntity);
        }

        /// <summary>
        /// Gets the datasource with all manager by user.
        /// </summary>
        /// <param name="BelongToOffice"></param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <returns></returns>
        public static DataSet GetAllManagersByUser(bool? BelongToOffice, int iIDUser)
        {
            // Passes -1 as the entity id.
            return EntityDataAccess.GetAllManagersByUser(BelongToOffice, iIDUser, -1);
        }

        /// <summary>
        /// Gets the datasource with all manager.
        /// </summary>
        /// <param name="BelongToOffice"></param>
        /// <returns></returns>
        public static DataSet GetAllManagersByUser(bool? BelongToOffice)
        {
            // Passes -1 as both the user id and the entity id.
            return EntityDataAccess.GetAllManagersByUser(BelongToOffice, -1, -1);
        }

        /// <summary>
        /// Gets the datasource with all canvassers.
        /// </summary>
        public static DataSet CanvasserGet()
        {
            // Returns the canvasser list from the data layer unchanged.
            return EntityDataAccess.CanvasserGet();
        }

        /// <summary>
        /// Gets the datasource with all lawyers by user.
        /// </summary>
        /// <param name="iIDUser">The IDUser.</param>
        public static DataSet GetAllLawyerByIDUser(int iIDUser)
        {
            // Forwards the user id unchanged.
            return EntityDataAccess.GetAllLawyerByIDUser(iIDUser);
        }

        public static List<KeyValuePair<int, string>> GetAllManagerList(bool? BelongToOffice, int iIDUser)
        {
            // Reads the reader variant of the manager query, with -1 for the entity, into
            // (IDEntity, Name) pairs in reader order. The using block disposes the reader.
            List<KeyValuePair<int, string>> LList = new List<KeyValuePair<int, string>>();
            using (IDataReader dr = EntityDataAccess.GetAllManagersByUserDR(BelongToOffice, iIDUser, -1))
            {
                while (dr.Read())
                {
                    KeyValuePair<int, string> par = new KeyValuePair<int, string> (GetDRInt32(dr,"IDEntity"),GetDRString(dr,"Name"));
                    LList.Add(par);
                }
                
            }

            return LList;
        }

        public static IDataReader GetAllEntityGroupedByDepartmentByEntity(int iIDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.GetAllEntityGroupedByDepartmentByEntity(iIDEntity);
        }

        public static IDataReader GetAllEntityGroupedByRoleByEntity(int iIDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.GetAllEntityGroupedByRoleByEntity(iIDEntity);
        }

        public static IDataReader GetAllEntityContactsByEntity(int iIDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.GetAllEntityContactsByEntity(iIDEntity);
        }

        public static DataSet GetAllContactByEntity(int iIDEntity)
        {
            // DataSet counterpart of the contacts reader, returned filled.
            return EntityDataAccess.GetAllContactByEntity(iIDEntity);
        }

        public static int GetEntityProprietaryID()
        {
            // Returns the proprietary entity id as the data layer reports it.
            return EntityDataAccess.GetEntityProprietaryID();
        }

        public static DataSet GetAllEntityByRolesIDInClause(string sInClauseRoles)
        {
            // sInClauseRoles is forwarded as given.
            return EntityDataAccess.GetAllEntityByRolesIDInClause(sInClauseRoles);
        }

        public static DataSet GetAllEntityByRolesIDInClause(string sInClauseRoles,string filter)
        {
            // Adds a filter string, forwarded with the role list unchanged.
            return EntityDataAccess.GetAllEntityByRolesIDInClause(sInClauseRoles,filter);
        }

        /// <summary>
        /// Gets all entity by roles ID in clause and not in clause ID.
        /// </summary>
        /// <param name="NotInClauseID">The not in clause ID.</param>
        /// <returns></returns>
        public static DataSet GetAllEntityByRolesIDInClauseAndNotInClauseID(string sInClauseRoles, string NotInClauseID)
        {
            // The two-argument form passes null for belongToOffice, which by the overload's doc
            // returns both kinds of manager.
            return GetAllEntityByRolesIDInClauseAndNotInClauseID(sInClauseRoles, NotInClauseID, null);
        }

        /// <summary>
        /// Gets all entity by roles ID in clause and not in clause ID.
        /// </summary>
        /// <param name="NotInClauseID">The not in clause ID.</param>
        /// <param name="belongToOffice">
        /// If true returns only active managers.
        /// If false returns only inactive managers.
        /// If null returns both.
        /// </param>
        /// <returns></returns>
        public static DataSet GetAllEntityByRolesIDInClauseAndNotInClauseID(string sInClauseRoles, string NotInClauseID,bool? belongToOffice)
        {
            // Forwards both strings and the nullable flag unchanged.
            return EntityDataAccess.GetAllEntityByRolesIDInClauseAndNotInClauseID(sInClauseRoles, NotInClauseID, belongToOffice);
        }

        public static DataSet GetAllEntityCustomerToWizard()
        {
            // Forwards to the data layer; the DataSet is returned unchanged.
            return EntityDataAccess.GetAllEntityCustomerToWizard();
        }

        public static DataSet GetAllFolderToInvoicingWizard(int IDEntity)
        {
            // Forwards the entity id unchanged.
            return EntityDataAccess.GetAllFolderToInvoicingWizard(IDEntity);
        }

        /// <summary>
        /// Gets all customer know type.
        /// </summary>
        public static DataSet GetAllCustomerKnowType()
        {
            // Translates the CustomerKnowType column, using that name for all three strings.
            return DBUtils.DSTranslate(EntityDataAccess.GetAllCustomerKnowType(), "CustomerKnowType", "CustomerKnowType", "CustomerKnowType");
        }

        /// <summary>
        /// Gets all customer dimension type.
        /// </summary>
        public static DataSet GetAllCustomerDimensionType()
        {
            // Unlike GetAllCustomerKnowType, this DataSet is returned with no translation.
            return EntityDataAccess.GetAllCustomerDimensionType();
        }

        /// <summary>
        /// Gets the datasource with the singular entity required outside the inClause.
        /// This is used to the case when one needs to update the Entity by department and the
        /// Department ComboBox has more than one entity
        /// </summary>
        /// <param name="iIDEntityRole"></param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularWithoutEntityByRole(int iIDEntityRole)
        {
            // Passes -1 as IDEntityBase.
            return GetAllEntitySingularWithoutEntityByRole(iIDEntityRole, -1);
        }

        public static DataSet GetAllEntitySingularWithoutEntityByRole(int iIDEntityRole, int IDEntityBase)
        {
            // Forwards both ids unchanged.
            return EntityDataAccess.GetAllEntitySingularWithoutEntityByRole(iIDEntityRole, IDEntityBase);
        }
           
        /// <summary>
        /// Inner Join on IDEntityBase and IDEntityAssigned
        /// </summary>
        /// <param name="sInClauseEntityIds"></param>
        /// <returns></returns>
        public static DataSet GetEntityByInClauseRangeIDs(string sInClauseEntityIds)
        {
            // The id list is a preformatted string, forwarded as given.
            return EntityDataAccess.GetEntityByInClauseRangeIDs(sInClauseEntityIds);
        }

        /// <summary>
        /// Singular Entity by department
        /// </summary>
        /// <param name="excludeIDEntityClause">If not needed it should be Null</param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularByDepartment(int iIDEntityRole, string excludeIDEntityClause)
        {
            // excludeIDEntityClause may be null, as its parameter doc says.
            return EntityDataAccess.GetAllEntitySingularByDepartment(iIDEntityRole, excludeIDEntityClause);
        }

        /// <summary>
        /// Get all entity assigned
        /// </summary>
        /// <param name="idEntityBase"></param>
        /// <param name="withSelfEntity">With or without data from the base entity</param>
        /// <returns></returns>
        public static DataSet GetAllEntityAssignedToEntity(int idEntityBase, Boolean withSelfEntity)
        {
            // withSelfEntity is forwarded to the data layer unchanged.
            return EntityDataAccess.GetAllEntityAssignedToEntity(idEntityBase, withSelfEntity);
        }

        /// <summary>
        /// Bind this entity to entity
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="sInClauseEntityIds"></param>
        /// <param name="iIDRole"></param>
        public static void BindEntityToEntity(int iIDEntity, string sInClauseEntityIds, int iIDRole, int iIDDepartment, Boolean isContact)
        {
            // Binds through the data layer outside any transaction owned by this class.
            EntityDataAccess.BindEntityToEntity(iIDEntity, sInClauseEntityIds, iIDRole, iIDDepartment, isContact);

        }

        /// <summary>
        /// Unbind entity from entity
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDEntityToUnbind"></param>
        public static void UnbindEntityFromEntity(int iIDEntity, int iIDEntityToUnbind, int iIDEntityRole, Boolean fromContact, int idDepartment)
        {
            // Unbinds through the data layer outside any transaction owned by this class.
            EntityDataAccess.UnbindEntityFromEntity(iIDEntity, iIDEntityToUnbind, iIDEntityRole, fromContact, idDepartment);

        }

        /// <summary>
        /// Gets a datasource with all folder performers by folder.
        /// </summary>
        /// <param name="iIDKLFolder">Prent folder id.</param>
        /// <param name="iIDKLCase">The IDKLCase.</param>
        /// <returns>All performers of the folder and case.</returns>
        public static DataSet GetAllPerformerByIDFolderAndIDCase(int iIDKLFolder, int iIDKLCase)
        {
            // Passes -1 as the user id.
            return GetAllPerformerByIDFolderAndIDCase(iIDKLFolder, iIDKLCase, -1);
        }

        /// <summary>
        /// Gets a datasource with all folder and case performers by folde and case.
        /// </summary>
        /// <param name="iIDKLFolder">Prent folder id.</param>
        /// <param name="iIDKLCase">The IDKLCase.</param>
        /// <param name="IDUser">The IDUser.</param>
        /// <returns>All performers of the folder  and case.</returns>
        public static DataSet GetAllPerformerByIDFolderAndIDCase(int iIDKLFolder, int iIDKLCase, int IDUser)
        {
            // Forwards the folder, case and user ids unchanged.
            return EntityDataAccess.GetAllPerformerByIDFolderAndIDCase(iIDKLFolder, iIDKLCase, IDUser);
        }

        /// <summary>
        /// Add new performer to team folder and case team
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="IDUser"></param>
        /// <param name="idDepartment"></param>
        public static void AddNewPreformerToTeamFolder(int iIDEntity, int IDUser, int idDepartment)
        {
            // Runs outside any transaction owned by this class.
            EntityDataAccess.AddNewPreformerToTeamFolder(iIDEntity, IDUser, idDepartment);
        }

        /// <summary>
        /// Delete performer from folder team.
        /// </summary>
        /// <param name="iIDEntity"></param>
        public static void RemovePreformerFomTeamFolder(int iIDEntity)
        {
            // The public name and the data-access name differ in spelling, but both refer to the
            // same operation.
            EntityDataAccess.RemovePreformerFromTeamFolder(iIDEntity);
        }

        /// <summary>
        /// Return true or false if VAT number exists
        /// </summary>
        /// <param name="sVATNumber"></param>
        /// <param name="iIDEntity"></param>
        /// <returns>true or false</returns>
        public static bool IsVATNumberExists(string sVATNumber, int iIDEntity)
        {
            // The entity id is forwarded with the VAT number. How the data layer uses it decides
            // whether the entity's own record counts as a match.
            return EntityDataAccess.IsVATNumberExists(sVATNumber, iIDEntity);
        }

        /// <summary>
        /// Remove entity associated departments and offices
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDUser"></param>
        public static void RemoveDepartmentsAndAssociatedEntities(int iIDEntity, int iIDUser)
        {
            // Runs as one data-layer call with no transaction owned here.
            EntityDataAccess.RemoveDepartmentsAndAssociatedEntities(iIDEntity, iIDUser);
        }

        /// <summary>
        /// Get entity by department and not on in clause
        /// </summary>
        /// <param name="Department"></param>
        /// <param name="NotInClause"></param>
        /// <returns></returns>
        public static DataSet GetEntityByDepartmentAndNotInClause(int Department, string NotInClause)
        {
            // DSTranslate is called here with two strings, ENTITY and EntityRole, rather than
            // three.
            return DBUtils.DSTranslate(EntityDataAccess.GetEntityByDepartmentAndNotInClause(Department, NotInClause),
                                       "ENTITY", "EntityRole");
        }


        /// <summary>
        /// Datasource of team by entities
        /// </summary>
        /// <param name="sInClauseEntityIds"></param>
        /// <returns></returns>
        public static DataSet GetEntityTeamByInClauseRangeIDs(string sInClauseEntityIds)
        {
            // Forwards the preformatted id list unchanged.
            return EntityDataAccess.GetEntityTeamByInClauseRangeIDs(sInClauseEntityIds);
        }

        /// <summary>
        /// Get all entity that are associated Folder Team
        /// </summary>
        public static DataSet GetAllEntityFolderTeam()
        {
            // Forwards to the data layer without arguments.
            return EntityDataAccess.GetAllEntityFolderTeam();
        }

        /// <summary>
        /// Gets the entity folder teams and messages expenses.
        /// </summary>
        public static DataSet GetAllTeam()
        {
            // Forwards to the data layer without arguments.
            return EntityDataAccess.GetAllTeam();
        }

        /// <summary>
        /// Verify if the entity has some document associated.
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns>true or false</returns>
        public static bool HaveDocuments(int iIDEntity)
        {
            // Returns the data layer's answer unchanged.
            return EntityDataAccess.HaveDocuments(iIDEntity);
        }

        /// <summary>
        /// Verify if the entity has issued documents.
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static bool HasIssuedDocuments(int iIDEntity)
        {
            // Returns the data layer's answer unchanged.
            return EntityDataAccess.HasIssuedDocuments(iIDEntity);
        }
      
        /// <summary>
        /// Returns value hour calculated
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="iIDEntity"></param>
        public static decimal getValueHourByIDKLFolderIDEntity(int iIDKLFolder, int iIDEntity)
        {
            // The hour value is computed by the data layer, not by this method.
            return EntityDataAccess.getValueHourByIDKLFolderIDEntity(iIDKLFolder, iIDEntity);
        }


        /// <summary>
        /// Returns value hour calculated
        /// </summary>
        /// <param name="iIDEntity"></param>
        public static decimal getValueHourByIDEntity(int iIDEntity)
        {
            // Folder-independent counterpart of the previous method.
            return EntityDataAccess.getValueHourByIDEntity(iIDEntity);
        }
        #endregion

        #region "proprietario"
        /// <summary>
        /// Load the proprietary ROLE specific attributes
        /// </summary>
        /// <returns>The proprietary attributes.</returns>
        public static EntityProprietary LoadProprietaryAttributes()
        {
            byte[] oArrayBytesOfLogo;
            // Returns a new EntityProprietary even when no row comes back. With several rows,
            // later non-null columns overwrite earlier ones.
            EntityProprietary entityProp = new EntityProprietary();


            using (IDataReader reader = EntityDataAccess.LoadProprietaryAttributes())
            {
                while (reader.Read())
                {
                    if (!(reader.IsDBNull(reader.GetOrdinal("IDAttributeProprietary"))))
                    {
                        entityProp.IDAttributeProprietary = reader.GetInt32(reader.GetOrdinal("IDAttributeProprietary"));

                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("Logotipo"))))
                    {
                        long lngFileSize;
                        // GetBytes with a null buffer returns the length of the binary column.
                        // That length sizes the read done by DBUtils.getLayoutBytes.
                        lngFileSize = reader.GetBytes(reader.GetOrdinal("Logotipo"), 0, null, 0, 0);
                        oArrayBytesOfLogo = new byte[lngFileSize];
                        oArrayBytesOfLogo = DBUtils.getLayoutBytes(lngFileSize, reader, "Logotipo");
                        entityProp.Logo = oArrayBytesOfLogo;
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("LogoBilling"))))
                    {
                        long lngFileSize;
                        // Same length-then-read step for the billing logo.
                        lngFileSize = reader.GetBytes(reader.GetOrdinal("LogoBilling"), 0, null, 0, 0);
                        oArrayBytesOfLogo = new byte[lngFileSize];
                        oArrayBytesOfLogo = DBUtils.getLayoutBytes(lngFileSize, reader, "LogoBilling");
                        entityProp.LogoBilling = oArrayBytesOfLogo;
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("LogoPath"))))
                    {
                        entityProp.LogoPath = reader.GetString(reader.GetOrdinal("LogoPath"));
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("LogoBillingPath"))))
                    {
                        entityProp.LogoBillingPath = reader.GetString(reader.GetOrdinal("LogoBillingPath"));
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("SocialCapital"))))
                    {
                        entityProp.SocialCapital = reader.GetDecimal(reader.GetOrdinal("SocialCapital"));
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialName"))))
                    {
                        entityProp.ComercialName = reader.GetString(reader.GetOrdinal("ComercialName"));
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialRegisterNumber"))))
                    {
                        entityProp.ComercialRegisterNumber = reader.GetString(reader.GetOrdinal("ComercialRegisterNumber"));
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialRegisterDate"))))
                    {
                        entityProp.ComercialRegisterDate = reader.GetDateTime(reader.GetOrdinal("ComercialRegisterDate"));
                    }
                    if (!(reader.IsDBNull(reader.GetOrdinal("ComercialRegisterLocal"))))
                    {
                        entityProp.ComercialRegisterLocal = reader.GetString(reader.GetOrdinal("ComercialRegisterLocal"));
                    }

                    if (!(reader.IsDBNull(reader.GetOrdinal("Letterhead"))))
                    {
                        entityProp.LetterHead = reader.GetBoolean(reader.GetOrdinal("Letterhead"));
                    }

                    if (!(reader.IsDBNull(reader.GetOrdinal("IDEntityProprietary"))))
                    {
                        entityProp.IDEntityProprietary = reader.GetInt32(reader.GetOrdinal("IDEntityProprietary"));
                    }
                    // SaasURL goes through GetDRString rather than an IsDBNull check.
                    entityProp.SaasURL = GetDRString(reader, "SaasURL");

                }
            }

            return entityProp;
        }



        /// <summary>
        /// Atualiza entrada respectiva na tabela da Entity
        /// </summary>
        /// <param name="myEntity"></param>
        /// <param name="iIDUser"></param>
        public static void UpdateEntityProprietary(Entity myEntity, int iIDUser)
        {
            // Same transaction shape as UpdateEntity. After communications and addresses it writes
            // the proprietary attribute row instead of roles and the default department.
            ConnectionManager cm = ConnectionManager.GetInstance();
            try
            {
                cm.BeginTransaction(cm.DBKSIInstance());

                //atualiza entidade caso esteja tudo bem passa para a atualização do ROLE
                EntityDataAccess.UpdateEntity(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntity, myEntity.iIDCountry, myEntity.iIDCurrency,
                    myEntity.iIDAccount, myEntity.sName, myEntity.sVATNumber, myEntity.sBranchOfficeFinance, myEntity.dtRegisterDate, myEntity.bIsActive,
                    myEntity.iIDPreferredContact, myEntity.iIDPreferredAddress, myEntity.bIsPrivate, myEntity.sNotesEntity, myEntity.iSPSPortalAction,
                    myEntity.sUrlPortal, myEntity.sUrlExternalPortal, myEntity.sShowAs, myEntity.iIDOrganizationType, myEntity.iIDLanguage, iIDUser,
                    myEntity.iIDDistrict, myEntity.iIDTownHall, myEntity.iIDParish);

                EntityDataAccess.UpdateEntityProfile(cm.DBKSIInstance(), cm.Transaction, myEntity.iIDEntityProfile,
                    myEntity.iIDJob, myEntity.iIDDepartment, myEntity.iIDEntitySpouse, myEntity.sJobTitle, myEntity.sPassportNumber, myEntity.sNationality,
                    myEntity.sCivilStatus, myEntity.sNotesEntityProfile, myEntity.sIdentificationNumber, myEntity.sIdentificationArchive,
                    myEntity.dtIdentificationEmissionDate, myEntity.dtIdentificationDueDate, myEntity.sFiscalNumber, myEntity.sBirthplace,
                    myEntity.sSex, myEntity.dtBirthdate, myEntity.sSystemOfProperty, iIDUser, myEntity.IDSystemOfProperty, myEntity.iIDEntity);

                SaveCommunications(myEntity, iIDUser, cm);

                SaveAddresses(myEntity, iIDUser, cm);

                // The attribute row takes its entity id from myEntity before it is written.
                myEntity.attributeProprietary.IDEntity = myEntity.iIDEntity;
                saveAtributeProprietary(myEntity.attributeProprietary, iIDUser, cm);

                cm.CommitTransaction();
            }
            catch (Exception)
            {
                cm.RollBackTransaction();
                throw;
            }
            finally
            {
                cm.EndTransaction();
            }
        }

        /// <summary>
        /// Save the proprietary ROLE specific attributes
        /// </summary>
        /// <param name="attributeProprietary">The EntityProprietary.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        public static void saveAtributeProprietary(EntityProprietary attributeProprietary, int iIDUser, ConnectionManager cm)
        {
            // Always an update: there is no insert branch, so this method never creates the
            // proprietary attribute row.
            EntityDataAccess.UpdateProprietary(cm.DBKSIInstance(), cm.Transaction, attributeProprietary.IDAttributeProprietary, attributeProprietary.IDEntity,
                attributeProprietary.Logo,attributeProprietary.LogoPath,attributeProprietary.SocialCapital, attributeProprietary.ComercialName, attributeProprietary.ComercialRegisterNumber,
                attributeProprietary.ComercialRegisterDate, attributeProprietary.ComercialRegisterLocal, attributeProprietary.LetterHead, iIDUser,
                attributeProprietary.LogoBilling, attributeProprietary.LogoBillingPath, attributeProprietary.SaasURL);
        }


        #endregion

        /// <summary>
        /// Verifica os relacionamentos da entidade a ser apagada
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static IDataReader CanDeleteEntity(int iIDEntity)
        {
            // Returns the reader open. AllowDeleteEntity reads the same query and disposes it.
            return EntityDataAccess.CanDeleteEntity(iIDEntity);
        }
        /// <summary>
        /// Verifica os relacionamentos da entidade a ser apagada
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static bool AllowDeleteEntity(int iIDEntity)
        {
            // True when the check returns no row, or a row whose Total is non-null and 0. A null
            // Total or any other number gives false. Example: Total 3 gives false, and an empty
            // result gives true.
            bool result = false;
            using (IDataReader rt = EntityDataAccess.CanDeleteEntity(iIDEntity))
            {
                if (!rt.Read() || (!rt.IsDBNull(rt.GetOrdinal("Total")) && rt.GetInt32(rt.GetOrdinal("Total")) == 0))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Apaga a entidade caso seja possivel
        /// </summary>
        /// <param name="iIDEntity"></param>
        public static void DeleteEntityByID(int iIDEntity)
        {
            // Deletes through the data layer in a single call.
            EntityDataAccess.DeleteEntityByID(iIDEntity);
        }

        /// <summary>
        /// Gets the customer reference of the entity.
        /// </summary>
        /// <param name="iIDEntity">The id of the entity</param>
        /// <returns></returns>
        public static string GetCustomerReferenceByID(int iIDEntity)
        {
            // Returns the reference string as the data layer gives it.
            return EntityDataAccess.GetCustomerReferenceByID(iIDEntity);
        }

        public static int GetEntityIDCurrency(int iIDEntity)
        {
            // Returns the currency id as the data layer gives it.
            return EntityDataAccess.GetEntityIDCurrency(iIDEntity);
        }


        /// <summary>
        /// Verifica se pode remover o role da entidade
        /// </summary>
        /// <param name="IDEntity">IDEntity</param>
        /// <param name="enumRoleToRemove">enumRoleToRemove</param>
        /// <param name="entityRoles">Lista de roles da entidade</param>
        /// <param name="entityUsedOn">Resultado</param>
        /// <returns>0 ou 1 quando o role está em uso (ver entityUsedOn); -1 nos restantes casos.</returns>
        public static int CanRemoveRole(int IDEntity, EnumEntidadeTipoContencioso enumRoleToRemove, List<EnumEntidadeTipoContencioso> entityRoles, List<string> entityUsedOn)
        {
            // Returns -1 when the check returns no row or a zero Total, before any other column is
            // read.
            string translateForm = "frmEntity_delMsg";
            using (IDataReader rt = EntityDataAccess.CanRemoveEntityRole(IDEntity))
            {
                if (!rt.Read() || (!rt.IsDBNull(rt.GetOrdinal("Total")) && rt.GetInt32(rt.GetOrdinal("Total")) == 0))
                {
                    return -1;// Pode remover
                }

                // Collects the name of every usage column whose count is above zero; a null column
                // counts as unused. Only membership in this list is used later, not the counts.
                List<string> tables = new List<string>();

                if (!rt.IsDBNull(rt.GetOrdinal("proprietary")) && rt.GetInt32(rt.GetOrdinal("proprietary")) > 0)
                {
                    tables.Add("proprietary");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("expenseCustomer")) && rt.GetInt32(rt.GetOrdinal("expenseCustomer")) > 0)
                {
                    tables.Add("expenseCustomer");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("expensePaidBy")) && rt.GetInt32(rt.GetOrdinal("expensePaidBy")) > 0)
                {
                    tables.Add("expensePaidBy");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("expensePerformer")) && rt.GetInt32(rt.GetOrdinal("expensePerformer")) > 0)
                {
                    tables.Add("expensePerformer");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("taskCustomer")) && rt.GetInt32(rt.GetOrdinal("taskCustomer")) > 0)
                {
                    tables.Add("taskCustomer");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("taskPerformer")) && rt.GetInt32(rt.GetOrdinal("taskPerformer")) > 0)
                {
                    tables.Add("taskPerformer");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseManager")) && rt.GetInt32(rt.GetOrdinal("caseManager")) > 0)
                {
                    tables.Add("caseManager");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseOutsourcingEntity")) && rt.GetInt32(rt.GetOrdinal("caseOutsourcingEntity")) > 0)
                {
                    tables.Add("caseOutsourcingEntity");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("courtHouse")) && rt.GetInt32(rt.GetOrdinal("courtHouse")) > 0)
                {
                    tables.Add("courtHouse");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseCustomer")) && rt.GetInt32(rt.GetOrdinal("caseCustomer")) > 0)
                {
                    tables.Add("caseCustomer");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseCustomerDefault")) && rt.GetInt32(rt.GetOrdinal("caseCustomerDefault")) > 0)
                {
                    tables.Add("caseCustomerDefault");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseExpert")) && rt.GetInt32(rt.GetOrdinal("caseExpert")) > 0)
                {
                    tables.Add("caseExpert");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseJudge")) && rt.GetInt32(rt.GetOrdinal("caseJudge")) > 0)
                {
                    tables.Add("caseJudge");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseOther")) && rt.GetInt32(rt.GetOrdinal("caseOther")) > 0)
                {
                    tables.Add("caseOther");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseTeam")) && rt.GetInt32(rt.GetOrdinal("caseTeam")) > 0)
                {
                    tables.Add("caseTeam");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseVersus")) && rt.GetInt32(rt.GetOrdinal("caseVersus")) > 0)
                {
                    tables.Add("caseVersus");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseVersusRepresentation")) && rt.GetInt32(rt.GetOrdinal("caseVersusRepresentation")) > 0)
                {
                    tables.Add("caseVersusRepresentation");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("caseWitness")) && rt.GetInt32(rt.GetOrdinal("caseWitness")) > 0)
                {
                    tables.Add("caseWitness");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("folderManager")) && rt.GetInt32(rt.GetOrdinal("folderManager")) > 0)
                {
                    tables.Add("folderManager");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("folderSubtituteManager")) && rt.GetInt32(rt.GetOrdinal("folderSubtituteManager")) > 0)
                {
                    tables.Add("folderSubtituteManager");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("folderCanvasser")) && rt.GetInt32(rt.GetOrdinal("folderCanvasser")) > 0)
                {
                    tables.Add("folderCanvasser");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("folderEntity")) && rt.GetInt32(rt.GetOrdinal("folderEntity")) > 0)
                {
                    tables.Add("folderEntity");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("folderTeam")) && rt.GetInt32(rt.GetOrdinal("folderTeam")) > 0)
                {
                    tables.Add("folderTeam");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("folderTeamCost")) && rt.GetInt32(rt.GetOrdinal("folderTeamCost")) > 0)
                {
                    tables.Add("folderTeamCost");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("user")) && rt.GetInt32(rt.GetOrdinal("user")) > 0)
                {
                    tables.Add("user");
                }

                if (!rt.IsDBNull(rt.GetOrdinal("userEntity")) && rt.GetInt32(rt.GetOrdinal("userEntity")) > 0)
                {
                    tables.Add("userEntity");
                }

                // entityUsedOn gets the translated labels of a whole group whenever any member of
                // the group is in use, not only the members that are. Roles without a case,
                // InternalAttorney and IProtectAttorney among them, return -1 through default.
                switch (enumRoleToRemove)
                {                    
                    case EnumEntidadeTipoContencioso.Lawyer:
                    case EnumEntidadeTipoContencioso.InternalJurist:
                    case EnumEntidadeTipoContencioso.OutsourcingLawyer:
                    case EnumEntidadeTipoContencioso.TaskForceAttorney:    
                        {
                            // Manager and performer usage returns 1 only when the entity lacks the
                            // Employee role; with Employee, control falls through to the team
                            // check. Example: a Lawyer used as folder manager who is also an
                            // Employee, with no team usage, gets -1.
                            if (tables.Contains("folderManager") || tables.Contains("caseManager") || tables.Contains("expensePerformer") || tables.Contains("taskPerformer"))
                            {
                                if (!entityRoles.Contains(EnumEntidadeTipoContencioso.Employee))
                                {
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderManager"));
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseManager"));
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "expensePerformer"));
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "taskPerformer"));
                                    return 1;// Pode remover
                                }
                            }
                            // Team-type usage returns 0 and adds all seven team labels.
                            if (tables.Contains("caseTeam") || tables.Contains("folderTeam") || tables.Contains("folderTeamCost") || tables.Contains("folderSubtituteManager") || tables.Contains("folderCanvasser")
                                || tables.Contains("caseOutsourcingEntity") || tables.Contains("expensePaidBy"))
                            {
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseTeam"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderTeam"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderTeamCost"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderSubtituteManager"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderCanvasser"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseOutsourcingEntity"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "expensePaidBy"));
                                return 0;// Pode remover
                            }
                            return -1;
                        }
                    case EnumEntidadeTipoContencioso.Customer:
                        {
                            // Customer usage in expenses, tasks or as a case's default customer
                            // returns 1 and adds those three labels.
                            if (tables.Contains("expenseCustomer") || tables.Contains("taskCustomer") || tables.Contains("caseCustomerDefault"))
                            {
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "expenseCustomer"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "taskCustomer"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseCustomerDefault"));
                                return 1;// Pode remover
                            }
                            return -1;
                        }
                    case EnumEntidadeTipoContencioso.Employee:
                        {
                            // Mirror of the jurist rule. Manager or performer usage returns 1 only
                            // when the entity has none of the four jurist roles checked here.
                            if (tables.Contains("folderManager") || tables.Contains("caseManager") || tables.Contains("expensePerformer") || tables.Contains("taskPerformer"))
                            {
                                if (!entityRoles.Contains(EnumEntidadeTipoContencioso.TaskForceAttorney) && !entityRoles.Contains(EnumEntidadeTipoContencioso.Lawyer) && !entityRoles.Contains(EnumEntidadeTipoContencioso.InternalJurist) && !entityRoles.Contains(EnumEntidadeTipoContencioso.OutsourcingLawyer))
                                {
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderManager"));
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseManager"));
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "expensePerformer"));
                                    entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "taskPerformer"));
                                    return 1;// Pode remover
                                }
                            }
                            if (tables.Contains("caseTeam") || tables.Contains("folderTeam") || tables.Contains("folderTeamCost") || tables.Contains("folderSubtituteManager") 
                                || tables.Contains("folderCanvasser") || tables.Contains("caseOutsourcingEntity") || tables.Contains("expensePaidBy"))
                            {
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseTeam"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderTeam"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderTeamCost"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderSubtituteManager"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "folderCanvasser"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "caseOutsourcingEntity"));
                                entityUsedOn.Add(OBROTRA.Util.DBUtils.stringTranslateWithPrefix(translateForm, "expensePaidBy"));
                                return 0;// Pode remover
                            }
                            return -1;
                        }
                    default:
                        return -1;// Não pode remover
                }                                
            }
        }
        
        /// <summary>
        /// Verifica os relacionamentos da entidade a ser apagada
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader WhyCannotRemoveRole(int IDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.WhyCannotRemoveRole(IDEntity);
        }

        /// <summary>
        /// Returns the customer manager
        /// </summary>
        /// <param name="IDEntity">The entity's IDEntity with client role.</param>
        /// <returns>IDEntityManager</returns>
        public static int GetCustomerManagerByClientID(int IDEntity)
        {
            // Returns the manager id as the data layer gives it.
            return EntityDataAccess.GetCustomerManagerByClientID(IDEntity);
        }

        /// <summary>
        /// Returns the customer IDEntitySubstituteManager
        /// </summary>
        /// <param name="IDEntity">The entity's IDEntity with client role.</param>
        /// <returns>IDEntitySubstituteManager</returns>
        public static int GetCustomerSubstituteManagerByIDEntity(int IDEntity)
        {
            // Returns the substitute manager id as the data layer gives it.
            return EntityDataAccess.GetCustomerSubstituteManagerByIDEntity(IDEntity);
        }

        /// <summary>
        /// Gets all the entity data for comparison.
        /// </summary>
        /// <param name="IDEntity">The entity id.</param>
        /// <returns>Datareader with the attributes about the entity of role mostyl from the Entity table.</returns>
        public static IDataReader GetEntityAttributesById(int IDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.GetEntityAttributesByID(IDEntity);
        }

        /// <summary>
        /// Gets the name of the entity.
        /// </summary>
        /// <param name="IDEntity">The entity id.</param>
        /// <returns>Datareader with the entity name.</returns>
        public static IDataReader GetEntityNameByID(int IDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.GetEntityNameByID(IDEntity);
        }

        /// <summary>
        /// Verify if proprietary data exists
        /// </summary>
        /// <param name="oMessage">Message in case of error</param>
        /// <returns>true if all data exists, false if not</returns>
        public static bool CheckStartupProprietaryData(OBROTRAMessage oMessage)
        {
            // Each row overwrites the message fields, so the last row decides; with no rows,
            // oMessage keeps its incoming Code. MessageCode goes through int.Parse, so a value
            // that is not numeric throws. The result is true only when the final Code is 0.
            using (IDataReader idr = EntityDataAccess.CheckStartupProprietaryData(oMessage))
            {
                while (idr.Read())
                {
                    oMessage.Code = int.Parse(idr["MessageCode"].ToString());
                    oMessage.Key = idr["MessageKey"].ToString();
                    oMessage.Text = idr["MessageText"].ToString();
                }
            }
            return (oMessage.Code == 0);
        }

        /// <summary>
        /// Obtem o IDEntity dado o IDAttributeCustomer.
        /// </summary>
        /// <param name="IDCustomer">O IDAttributeCustomer da entidade.</param>
        /// <returns></returns>
        public static int GetIDEntityByIDCustomer(int IDCustomer)
        {
            // Returns the entity id for an attribute-customer id, the reverse of GetIDCustomer.
            return EntityDataAccess.GetIDEntityByIDCustomer(IDCustomer);
        }

        #region Customer Alerts

        /// <summary>
        /// Save the alerts associated with Customer.
        /// </summary>
        /// <param name="attributeCustomer">The EntityCustomer.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void SaveAlerts(EntityCustomer attributeCustomer, int iIDUser, ConnectionManager cm)
        {
            // An existing customer updates its alerts when rows already exist for this entity and
            // iIDUser, and inserts them otherwise. A customer not yet stored always inserts. The
            // user columns come from each alert item, CreatedByUser on insert and ModifiedByUser
            // on update, not from iIDUser.
            if (attributeCustomer.iIDAttributeCustomer > 0)
            {
                if (VerifyRegisterFromKLCustomersAlerts(attributeCustomer.iIDEntity, iIDUser))
                {
                    for (int i = 0; i < attributeCustomer.lstAlerts.Count; i++)
                    {
                        EntityDataAccess.UpdateAlerts(cm.DBKSIInstance(), cm.Transaction, attributeCustomer.iIDEntity, attributeCustomer.lstAlerts[i].iIDAlert,
                                                      attributeCustomer.lstAlerts[i].bActive, attributeCustomer.lstAlerts[i].bSentToCustomer,
                                                      attributeCustomer.lstAlerts[i].ModifiedByUser, attributeCustomer.lstAlerts[i].Email);
                    }
                }
                else
                {
                    for (int i = 0; i < attributeCustomer.lstAlerts.Count; i++)
                    {
                        EntityDataAccess.InsertAlerts(cm.DBKSIInstance(), cm.Transaction, attributeCustomer.iIDEntity, attributeCustomer.lstAlerts[i].iIDAlert,
                                                      attributeCustomer.lstAlerts[i].bActive, attributeCustomer.lstAlerts[i].bSentToCustomer,
                                                      attributeCustomer.lstAlerts[i].CreatedByUser, attributeCustomer.lstAlerts[i].Email);
                    }
                }
            }
            else
            {
                for (int i = 0; i < attributeCustomer.lstAlerts.Count; i++)
                {
                    EntityDataAccess.InsertAlerts(cm.DBKSIInstance(), cm.Transaction, attributeCustomer.iIDEntity, attributeCustomer.lstAlerts[i].iIDAlert,
                                                  attributeCustomer.lstAlerts[i].bActive, attributeCustomer.lstAlerts[i].bSentToCustomer,
                                                  attributeCustomer.lstAlerts[i].CreatedByUser, attributeCustomer.lstAlerts[i].Email);
                }
            }
        }

        ///<summary>
        /// Verifica se os alertas deste utilizador estão no KLCustomerAlerts.
        /// </summary>
        /// <param name="iIDEntity">O IDEntity.</param>
        /// <param name="iIDUser">O IDUser.</param>
        /// <returns></returns>
        public static bool VerifyRegisterFromKLCustomersAlerts(int iIDEntity, int iIDUser)
        {
            // Checks the existing alert rows outside cm's transaction. This is the check that
            // decides between update and insert in SaveAlerts.
            return EntityDataAccess.VerifyRegisterFromKLCustomersAlerts(iIDEntity, iIDUser);
        }

        /// <summary>
        /// Obtém todos os Customer Alerts.
        /// </summary>
        /// <returns>DataSet com Customer Alerts</returns>
        public static DataSet GetAllCustomersAlerts()
        {
            // Forwards to the data layer without arguments.
            return EntityDataAccess.GetAllCustomersAlerts();
        }

        /// <summary>
        /// Obtém todos os Alertas Activos de um utilizador, para um cliente.
        /// </summary>
        /// <returns>DataSet com Alertas.</returns>
        public static DataSet GetAllCustomersAlertsActive(int iIDEntity, int iIDUser)
        {
            // Forwards the entity and user ids unchanged.
            return EntityDataAccess.GetAllCustomersAlertsActive(iIDEntity, iIDUser);
        }

        #endregion

        #region "Address"
        /// <summary>
        /// Obtém todos os Address District.
        /// </summary>
        /// <returns>DataSet com Address District</returns>
        public static DataSet GetAllDistrict()
        {
            // Returns the districts from the data layer unchanged.
            return EntityDataAccess.GetAllDistrict();
        }

        /// <summary>
        /// Obtém todos os Address TownHall.
        /// </summary>
        /// <returns>DataSet com Address TownHall</returns>
        public static DataSet GetAllTownHall()
        {
            // Returns the town halls from the data layer unchanged.
            return EntityDataAccess.GetAllTownHall();
        }

        /// <summary>
        /// Obtém todos os Address Parish.
        /// </summary>
        /// <returns>DataSet com Address Parish</returns>
        public static DataSet GetAllParish()
        {
            // Returns the parishes from the data layer unchanged.
            return EntityDataAccess.GetAllParish();
        }
        #endregion

        /// <summary>
        /// Count number of entities with given IDEntityRole
        /// </summary>
        /// <param name="IDEntityRole"></param>
        /// <returns></returns>
        public static int CountEntityByRole(int IDEntityRole)
        {
            // Forwards the numeric role id unchanged.
            return EntityDataAccess.CountEntityByRole(IDEntityRole);
        }
        public static int CountCustomer()
        {
            // GetHashCode on the enum is used as the numeric role id, as elsewhere in this class.
            return EntityDataAccess.CountEntityByRole(EnumEntidadeTipoContencioso.Customer.GetHashCode());
        }
        public static bool ClientFreeLimitExceeded()
        {
            // True once the customer count reaches 50: 49 gives false, and 50 or more gives true.
            return EntityBusinessRules.CountCustomer() >= 50;
        }

        public static int VerifyIftheEntityHaveEmail(int IDEntity)
        {
            // Returns the data layer's int unchanged.
            return EntityDataAccess.VerifyIftheEntityHaveEmail(IDEntity);
        }

        /// <summary>
        /// Get URLPortal
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static string GetURLPortal(int IDEntity)
        {   
            // Returns the portal URL as the data layer gives it.
            return EntityDataAccess.GetURLPortal(IDEntity);            
        }
        public static IDataReader GetAllEntityByRoleDR(int iEntityRole)
        {
            // Returns the reader open; GetAllCustomerList reads it and disposes it.
            return EntityDataAccess.GetAllEntityByRoleDR(iEntityRole);
        }

        public static List<KeyValuePair<int, string>> GetAllCustomerList()
        {
            // Builds (IDEntity, Name) pairs in reader order. The reader comes from this class's
            // GetAllEntityByRoleDR and is disposed here.
            List<KeyValuePair<int, string>> LList = new List<KeyValuePair<int, string>>();
            using (IDataReader dr = GetAllEntityByRoleDR(EnumEntidadeTipoContencioso.Customer.GetHashCode()))
            {
                while (dr.Read())
                {
                    KeyValuePair<int, string> par = new KeyValuePair<int, string>(GetDRInt32(dr, "IDEntity"), GetDRString(dr, "Name"));
                    LList.Add(par);
                }
            }
            return LList;
        }

        /// <summary>
        /// Obtém a lista das entidades associadas a um assunto.
        /// </summary>
        /// <param name="idKLCase">O id do assunto.</param>
        /// <returns>Lista com entidades.</returns>
        public static List<OBROTRA.BusinessObjects.Entity.objEntity> getAllEntitiesByKLCase(int idKLCase)
        {
            // Resolves the case to its folder first. A folder id of 0 or less then yields an empty
            // list through GetAllEntityInClauseRolesByIDKLFolder.
            return getAllEntitiesByKLFolder(OBROTRA.BusinessEntities.Case.CaseBusinessRules.GetIDKLFolderByIDKLCase(idKLCase));
        }

        /// <summary>
        /// Obtém lista de entidades associada a uma projeto.
        /// </summary>
        /// <param name="idKFolder">O id do projeto.</param>
        /// <returns>Lista com entidades.</returns>
        public static List<OBROTRA.BusinessObjects.Entity.objEntity> getAllEntitiesByKLFolder(int idKFolder)
        {
            List<OBROTRA.BusinessObjects.Entity.objEntity> list = new List<OBROTRA.BusinessObjects.Entity.objEntity>();

            OBROTRA.BusinessObjects.Entity.objEntity objEntity;

            // The role ids are a fixed, comma-wrapped list passed to the data layer as is. Change
            // it here to widen or narrow which roles count.
            DataSet ds = GetAllEntityInClauseRolesByIDKLFolder(",1,2,3,4,5,6,8,14,20,25,27,30,", idKFolder);
            // A null DataSet gives an empty list. Otherwise only the first table is read. IDEntity
            // goes through ToString and int.Parse, so a null id in a row would throw.
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    objEntity = new OBROTRA.BusinessObjects.Entity.objEntity();
                    objEntity.IDEntity = int.Parse(row["IDEntity"].ToString());
                    objEntity.Entity = row["Name"].ToString();

                    list.Add(objEntity);

                }
            }
            return list;
        }

        /// <summary>
        /// Obtém dataset com listas das entidades associadas a um projeto.
        /// </summary>
        /// <param name="inClauseRoles">Os roles a incluir.</param>
        /// <param name="idKLFolder">Id da pasta.</param>
        /// <returns>Dataset com entidades.</returns>
        private static DataSet GetAllEntityInClauseRolesByIDKLFolder(string inClauseRoles, int idKLFolder)
        {
            // No query runs for a non-positive folder id; callers must handle the null returned.
            if (idKLFolder <= 0)
            {
                return null;
            }

            return OBROTRA.DataAccess.Entidade.EntityDataAccess.GetAllEntityInClauseRolesByIDKLFolder(inClauseRoles, idKLFolder);
        }

        #region HCC Specific
        /// <summary>
        /// Gets all patients.
        /// </summary>
        public static DataSet GetAllPatients()
        {
            // Forwards to the data layer by its full name.
            return OBROTRA.DataAccess.Entidade.EntityDataAccess.GetAllPatients();
        }
        /// <summary>
        /// Gets all roles for HCC.
        /// </summary>
        public static DataSet GetAllEntityRoleHCC()
        {
            // Forwards to the data layer by its full name.
            return OBROTRA.DataAccess.Entidade.EntityDataAccess.GetAllEntityRoleHCC();
        }

        /// <summary>
        /// Load the Patient specific attributes
        /// </summary>
        /// <param name="IDEntity">IDEntity</param>
        /// <returns>The patient attributes.</returns>
        private static EntityPatient LoadPatientAttributes(int IDEntity)
        {
            // iIDEntityAux is set to the entity id before reading. A patient loaded here therefore
            // always takes savePatient's update path when that id is positive, even if no patient
            // row was found.
            EntityPatient patient = new EntityPatient();

            patient.iIDEntity = IDEntity;
            patient.iIDEntityAux = IDEntity;
            using (IDataReader reader = EntityDataAccess.GetPatientAttributesByID(IDEntity))
                {
                    while (reader.Read())
                    {
                        patient.sSNSNumber = GetDRString(reader, "SnsNumber");
                        patient.dtmRegistrationDate = GetDRDate(reader, "RegistrationDate");
                    }
                }
            return patient;
        }

        private static void InsertPatient(Database database, DbTransaction dbTransaction, Entity MyEntity, Hashtable hSpecificAttributes, int IDUser, DateTime Date)
        {
            // SnsNumber and RegistrationDate come from the hashtable through direct casts. A
            // missing RegistrationDate unboxes null and throws inside the caller's transaction.
            EntityDataAccess.InsertPatient(database, dbTransaction, MyEntity.iIDEntity,
                (string)hSpecificAttributes["SnsNumber"], (DateTime)hSpecificAttributes["RegistrationDate"], IDUser, Date);
        }
        private static void UpdatePatient(Database database, DbTransaction dbTransaction, Entity MyEntity, Hashtable hSpecificAttributes, int IDUser, DateTime Date)
        {
            // Same casts and transaction as InsertPatient, for the update path.
            EntityDataAccess.UpdatePatient(database, dbTransaction, MyEntity.iIDEntity, (string)hSpecificAttributes["SnsNumber"], 
                (DateTime)hSpecificAttributes["RegistrationDate"], IDUser, Date);
        }


        /// <summary>
        /// Save the Patient specific attributes
        /// </summary>
        /// <param name="attributePatient">The EntityPatient.</param>
        /// <param name="idUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void savePatient(EntityPatient attributePatient, int idUser, ConnectionManager cm)
        {
            // Update or insert is chosen by iIDEntityAux, not by a separate attribute id.
            if (attributePatient.iIDEntityAux > 0)
                EntityDataAccess.UpdatePatient(cm.DBKSIInstance(), cm.Transaction, attributePatient.iIDEntity, attributePatient.sSNSNumber, attributePatient.dtmRegistrationDate, idUser);
            else
               EntityDataAccess.InsertPatient(cm.DBKSIInstance(), cm.Transaction, attributePatient.iIDEntity, attributePatient.sSNSNumber, attributePatient.dtmRegistrationDate, idUser);
        }
        #endregion

        /// <summary>
        /// Verifica os relacionamentos da entidade a ser apagada
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static IDataReader CanDeleteHCCEntity(int iIDEntity)
        {
            // Returns the reader open; the caller must dispose it.
            return EntityDataAccess.CanDeleteEntityHCC(iIDEntity);
        }

        /// <summary>
        /// Gets entity data source.
        /// </summary>
        public static DataSet GetAllEntityToCaseAgreement(int idKLfolder, int iIDKLCase)
        {
            // Forwards the folder and case ids unchanged.
            return OBROTRA.DataAccess.Entidade.EntityDataAccess.GetAllEntityToCaseAgreement(idKLfolder, iIDKLCase);
        }

        /// <summary>
        /// Obtém a lista das entidades associadas a um assunto que podem ser lembradas no calendário.
        /// </summary>
        /// <param name="idKLfolder">Id do projeto.</param>
        /// <param name="iIDKLCase">IdKLCase.</param>
        /// <returns>Lista com entidades.</returns>
        public static List<OBROTRA.BusinessObjects.Entity.objEntity> GetAllEntityToCaseAgreementList(int idKLfolder, int iIDKLCase)
        {
            // Same row-to-objEntity conversion as getAllEntitiesByKLFolder, applied to the
            // case-agreement query.
            List<OBROTRA.BusinessObjects.Entity.objEntity> LList = new List<OBROTRA.BusinessObjects.Entity.objEntity>();

            OBROTRA.BusinessObjects.Entity.objEntity KLEntity;

            DataSet ds = GetAllEntityToCaseAgreement(idKLfolder, iIDKLCase);
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    KLEntity = new OBROTRA.BusinessObjects.Entity.objEntity();
                    // IDEntity goes through ToString and int.Parse, so a null id would throw.
                    KLEntity.IDEntity = int.Parse(row["IDEntity"].ToString());
                    KLEntity.Entity = row["Name"].ToString();
                    LList.Add(KLEntity);
                }
            }

            return LList;
        }

        /// <summary>
        /// Gets proprietary Data
        /// </summary>
        /// <returns>Recordset with proprietary data</returns>
        public static DataSet GetProprietaryData()
        {
            // Returns the proprietary DataSet unchanged.
            return EntityDataAccess.GetProprietaryData();
        }
        public static DataSet GetCustomerData(int iIDEntity)
        {
            // Forwards the entity id unchanged.
            return EntityDataAccess.GetCustomerData(iIDEntity);
        }

        /// <summary>
        /// Gets all emails from entities that have permission to edit mail template
        /// </summary>
        public static List<string> GetMailOfEntityWithPermissionToApproveMailTemplate()
        {
            // Both mail lists go through createStringListFromIDataReader, which disposes the
            // reader.
            return createStringListFromIDataReader(EntityDataAccess.GetMailOfEntityWithPermissionToApproveMailTemplate(), "Email");
        }

        /// <summary>
        /// Gets all emails from entities that have permission to create word templates
        /// </summary>
        public static List<string> GetMailOfEntityWithPermissionToApproveWordTemplate()
        {
            return createStringListFromIDataReader(EntityDataAccess.GetMailOfEntityWithPermissionToApproveWordTemplate(), "Email");
        }

        public static List<string> GetMailOfEntityTeam()
        {
            // Same helper, applied to the team emails.
            return createStringListFromIDataReader(EntityDataAccess.GetMailOfEntityTeam(), "Email");
        }

        /// <summary>
        /// Takes ownership of the reader and disposes it through the using block, so callers must
        /// not reuse it. It yields one string per row, in reader order.
        /// </summary>
        private static List<string> createStringListFromIDataReader(IDataReader reader, string columnName)
        {
            List<string> lMail = new List<string>();
            using (IDataReader dr = reader)
            {
                while (dr.Read())
                {
                    lMail.Add(GetDRString(dr, columnName));
                }
            }
            return lMail;

        }

        /// <summary>
        /// Get the IDEntity of the user on the flag SETUP in entityKL table
        /// </summary>
        /// <returns>IDEntity</returns>
        public static int getDefaultSetupUser()
        {
            // Returns the data layer's setup user id unchanged.
            return EntityDataAccess.getFirtsSetupUser();
        }

        /// <summary>
        /// When the id is missing from the view's table, adds the entity's manager row from the
        /// query with BelongToOffice false. Only the first returned row is copied, column by column
        /// by position. The two tables must therefore list their columns in the same order, and the
        /// view's table must have at least as many.
        /// </summary>
        public static void GetInactiveEntityIfExists(int idEntity, int idUser, DataView dv)
        {
            // The filter is built by concatenating the int id, for example "IDEntity = 12".
            DataRow[] dr = dv.Table.Select("IDEntity = " + idEntity);
            if (dr.Length == 0)
            {
                DataSet ds = GetAllManagersByUser(false, idUser, idEntity);
                // Nothing is added when the manager query returns no table or no rows.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr_new = dv.Table.NewRow();
                    DataRow dr_com = ds.Tables[0].Rows[0];
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        dr_new[i] = dr_com[i];
                    }
                    dv.Table.Rows.Add(dr_new);
                }
            }
        }

        public static DataSet GetEntityCustomerInterestConflict(string search)
        {
            // Translates the role column of the conflict search, passing ENTITY and Role.
            return DBUtils.DSTranslate(EntityDataAccess.GetEntityCustomerInterestConflict(search), "ENTITY", "Role");           
        }

        /// <summary>
        /// Gets the client plafond.
        /// </summary>
        /// <param name="idEntity">The id entity.</param>
        /// <returns></returns>
        public static decimal GetClientPlafond(int idEntity)
        {
            // Returns the plafond as the data layer computes it.
            return EntityDataAccess.GetClientPlafond(idEntity);
        }

        public static DataSet GetAllCompanyDS()
        {
            // DataSet form of the company list; GetAllCompany reads the reader form.
            return EntityDataAccess.GetAllCompanyDS();
        }

        /// <summary>
        /// With bOnlyWithInvoice false, every row is kept; with true, only rows whose Billing is
        /// true. Example: one row with Billing true and one with false give two companies or one.
        /// </summary>
        public static List<EntityCompany> GetAllCompany(bool bOnlyWithInvoice, int idUser)
        {
            List<EntityCompany> list = new List<EntityCompany>();
            using(IDataReader dr = EntityDataAccess.GetAllCompanyDR(idUser))
            {
                while (dr.Read())
                {
                    if (!bOnlyWithInvoice ||GetDRBoolean(dr,"Billing"))
                    {
                        EntityCompany company = new EntityCompany();
                        company.IDEntity = GetDRInt32(dr, "IDEntity");
                        company.IDCompany = GetDRInt32(dr, "IDCompany");
                        company.Name = GetDRString(dr, "Name");
                        company.AcronymBilling = GetDRString(dr, "AcronymBilling");
                        company.HasPermission = GetDRBoolean(dr, "HasPermission");
                        list.Add(company);
                    }
                        
                }
            }

            return list;
        }

        /// <summary>
        /// Adds the rule that IDCompanyParent must be 0 or less, so only top-level companies'
        /// IDCompany values are returned.
        /// </summary>
        public static List<int> GetAllCompanyIDs(bool bOnlyWithInvoice, int idUser)
        {
            List<int> companies = new List<int>();
            using (IDataReader dr = EntityDataAccess.GetAllCompanyDR(idUser))
            {
                while (dr.Read())
                {
                    if (!bOnlyWithInvoice || GetDRBoolean(dr, "Billing"))
                        if (GetDRInt32(dr, "IDCompanyParent") <= 0)
                            companies.Add(GetDRInt32(dr, "IDCompany"));
                }
            }

            return companies;
        }

        /// <summary>
        /// Save the Company ROLE specific attributes.
        /// </summary>
        /// <param name="entityCompany">EntityCompany.</param>
        /// <param name="iIDUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        private static void saveCompany(EntityCompany entityCompany, int iIDUser, ConnectionManager cm)
        {
            // Sets the audit user on the object, then passes it whole. On insert the new IDCompany
            // is stored back, so a second save updates.
            if (entityCompany.IDCompany > 0)
            {
                entityCompany.ModifiedByUser = iIDUser;
                EntityDataAccess.UpdateCompany(cm.DBKSIInstance(), cm.Transaction, entityCompany);
            }
            else
            {
                entityCompany.CreatedByUser = iIDUser;
                entityCompany.IDCompany = EntityDataAccess.InsertCompany(cm.DBKSIInstance(), cm.Transaction, entityCompany);
            }
        }

        /// <summary>
        /// Verify if the company has some document associated.
        /// </summary>
        /// <param name="iIDCompany"></param>
        /// <returns></returns>
        public static bool CompanyHaveDocuments(int iIDCompany)
        {
            // Returns the data layer's answer unchanged.
            return EntityDataAccess.CompanyHaveDocuments(iIDCompany);
        }

        /// <summary>
        /// Gets the entity language of top parent company.
        /// </summary>
        /// <param name="idEntity"></param>
        /// <returns></returns>
        public static int GetEntityLanguage(int idEntity)
        {
            // Returns the language id as the data layer gives it.
            return EntityDataAccess.GetEntityLanguage(idEntity);
        }

        /// <summary>
        /// Updates the entity language and companys.
        /// </summary>
        /// <param name="idEntity"></param>
        /// <param name="idLanguage"></param>
        /// <param name="idUser"></param>
        public static void UpdateEntityLanguage(int idEntity, int idLanguage, int idUser)
        {
             // Updates through the data layer outside any transaction owned here.
             EntityDataAccess.UpdateEntityLanguage(idEntity, idLanguage, idUser);
        }

        public static void EntityDeactivate(int idEntity, int idUser)
        {
            // Deactivates through the data layer in a single call.
            EntityDataAccess.EntityDeactivate(idEntity, idUser);
        }

        #region "Supplier"
        /// <summary>
        /// Obtém todos os KLFolderExpense de mutuamente exclusivos
        /// </summary>
        /// <returns>DataSet com todas as despesas de mutuamente exclusivos</returns>
        public static DataSet SupplierGetAllKG()
        {

            // Forwards to the data layer without arguments.
            return EntityDataAccess.SupplierGetAllKG();
        }
        #endregion

        public static string GetEmail(int idEntity)
        {
            // Returns the email string as the data layer gives it.
            return EntityDataAccess.GetEmail(idEntity);
        }

        /// <summary>
        /// Gets the fiscal source.
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet FiscalSourceGet()
        {
            // Returns the fiscal source list unchanged.
            return EntityDataAccess.FiscalSourceGet();
        }

        /// <summary>
        /// Obtém o banco associado a um cliente.
        /// </summary>
        /// <param name="idEntity">IDEntity.</param>
        /// <returns>Inteiro.</returns>
        public static int ClientBankAccountGet(int idEntity)
        {
            // Returns the bank account id as the data layer gives it.
            return EntityDataAccess.ClientBankAccountGet(idEntity);
        }

        public static DataSet EntityRoleTeamGet()
        {
            // Forwards to the data layer without arguments.
            return EntityDataAccess.EntityRoleTeamGet();
        }

        public static List<KLCustomerTeam> KLCustomerTeamGet(int idEntityCustomer)
        {
            // Returns the list the data layer builds.
            return EntityDataAccess.KLCustomerTeamGet(idEntityCustomer);
        }

        /// <summary>
        /// Save KLFolderTeam associated with Customer.
        /// </summary>
        /// <param name="idEntityCustomer">The customer IDEntity.</param>
        /// <param name="lstCustomerTeam">The customer team.</param>
        /// <param name="idUser">The IDUser.</param>
        /// <param name="cm">The transaction.</param>
        public static void KLCustomerTeamSave(int idEntityCustomer, List<KLCustomerTeam> lstCustomerTeam, int idUser, ConnectionManager cm)
        {
            // Writes the customer team on the caller's transaction. SaveEntityRoles calls it after
            // the customer row and its alerts.
            EntityDataAccess.KLCustomerTeamSave(cm.DBKSIInstance(), cm.Transaction, idEntityCustomer, lstCustomerTeam, idUser);
        }

    }
}
