/*
 * Reads and writes entity-related records: customer alerts, customer-potential, supplier,
 * consultant, insurer and patient attributes, address lookup lists and role-based entity lists.
 * Most operations come in pairs. A short overload runs against the shared _dbOBROTRA database with
 * no transaction. A full overload takes a Database and an optional DbTransaction and does the
 * work. Each full overload builds a DbCommand, adds named input parameters, then runs it inside
 * the caller's transaction when one is given, or on its own otherwise. Reads return a DataSet, an
 * open IDataReader or a single value through the base-class SQLExecute helpers.
 */
using System;
using System.Data;
using System.Data.Common;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Text;
namespace OBROTRA.DataAccess.Entidade
{
    public partial class EntityDataAccess : BaseDataAccess
    {
        #region métodos públicos
        public static void InsertAlerts(Database db, DbTransaction dbTransaction, Int32 iIDEntity, Int32 iIDAlert, Boolean bActive, Boolean bSendToCustomer, Int32 iIDUser, string email)
        {
            // GetStoredProcCommand only builds the command object. Nothing reaches the database
            // until ExecuteNonQuery runs below, so the parameters can be added in any order before
            // that.
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCustomerAlertsInsert");

            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);
            db.AddInParameter(dbCommand, "@IDAlert", DbType.Int32, iIDAlert);
            db.AddInParameter(dbCommand, "@Active", DbType.Boolean, bActive);
            db.AddInParameter(dbCommand, "@SendToCustomer", DbType.Boolean, bSendToCustomer);
            db.AddInParameter(dbCommand, "@CreatedByUser", DbType.Int32, iIDUser);
            db.AddInParameter(dbCommand, "@Email", DbType.String, email);

            // With a transaction, the command runs on the transaction's connection and is
            // committed or rolled back with the rest of the caller's work. With null, Enterprise
            // Library opens a connection, runs the command alone and closes it, so the insert is
            // final when the call returns. Every writer in this class repeats this branch.
            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs the check against _dbOBROTRA.
        /// </summary>
        public static Boolean VerifyRegisterFromKLCustomersAlerts(Int32 iIDEntity, Int32 iIDUser)
        {
            return VerifyRegisterFromKLCustomersAlerts(_dbOBROTRA, iIDEntity, iIDUser);
        }

        /// <summary>
        /// Builds a text query that counts KLCustomerAlertsActive rows for the entity and collapses
        /// the count to 1 or 0. SQLExecuteBoolean turns that value into the result. Example:
        /// iIDEntity 42 gives "...where [IDEntity] = 42"; three matching rows give count 3 and then
        /// 1, while no rows give 0.
        /// </summary>
        public static Boolean VerifyRegisterFromKLCustomersAlerts(Database db, Int32 iIDEntity, Int32 iIDUser)
        {
            StringBuilder stb = new StringBuilder();

            stb.Append("SELECT case when count(*) > 0 then 1 else 0 end ");
            stb.Append("FROM KLCustomerAlertsActive ");
            stb.Append( "where [IDEntity] = ");
            // The Int32 is appended as its decimal text, so the id becomes part of the SQL string
            // instead of a bound parameter.
            stb.Append(iIDEntity);
            stb.Append("");
            
            return SQLExecuteBoolean(db, stb.ToString());
            }

        public static void UpdateCustomerPotential(Int32 identity, Boolean advertising, String notes, Int32 probability, Int32 idUser)
        {
            UpdateCustomerPotential(_dbOBROTRA, null, identity, advertising, notes, probability, idUser);
        }

        /// <summary>
        /// Updates an existing customer-potential row, addressed by its own attribute id. The
        /// insert below keys the row by entity id instead. Values go to SPAddInParameter as a name
        /// and a value only, with no DbType, so their .NET types decide what the helper receives.
        /// </summary>
        public static void UpdateCustomerPotential(Database db, DbTransaction dbTransaction, Int32 idAttributeCustomerPotential, Boolean advertising, String notes, Int32 probability, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeCustomerPotentialUpdate");

            SPAddInParameter(db, dbCommand, "@IDAttributeCustomerPotential", idAttributeCustomerPotential);
            SPAddInParameter(db, dbCommand, "@Advertising", advertising);
            SPAddInParameter(db, dbCommand, "@Notes", notes);
            SPAddInParameter(db, dbCommand, "@Probability", probability);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);

            // Same transaction branch as in InsertAlerts: the update joins the caller's
            // transaction when one is given, otherwise it is applied at once.
            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }
        
        /// <summary>
        /// Forwards to the full overload on _dbOBROTRA, outside any transaction.
        /// </summary>
        public static void InsertCustomerPotential(Int32 idEntity, Boolean advertising, String notes, Int32 probability, Int32 idUser)
        {
            InsertCustomerPotential(_dbOBROTRA, null, idEntity, advertising, notes, probability, idUser);
        }

        /// <summary>
        /// Creates the customer-potential attribute for an entity through
        /// spEntityAttributeCustomerPotentialInsert. It returns nothing, unlike InsertSupplier,
        /// which hands back a scalar.
        /// </summary>
        public static void InsertCustomerPotential(Database db, DbTransaction dbTransaction, Int32 idEntity, Boolean advertising, String notes, Int32 probability, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeCustomerPotentialInsert");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@Advertising", advertising);
            SPAddInParameter(db, dbCommand, "@Notes", notes);
            SPAddInParameter(db, dbCommand, "@Probability", probability);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Forwards its arguments by position. A new field must go in the same position in both
        /// overloads, or values shift silently between the adjacent Int32 parameters and still
        /// compile.
        /// </summary>
        public static void UpdateSupplier(Int32 idAttributeSupplier, Decimal credit, Int32 idBusinessActivity, Int32 idEntitySupplierManager,
            Int32 idPaymentCondition, Int32 idPaymentMethod, String notes, Int32 idUser)
        {
            UpdateSupplier(_dbOBROTRA, null, idAttributeSupplier, credit, idBusinessActivity, idEntitySupplierManager,
            idPaymentCondition, idPaymentMethod, notes, idUser);
        }

        /// <summary>
        /// Updates the supplier attribute row identified by idAttributeSupplier. Credit travels as
        /// Decimal, and the business activity, supplier manager entity, payment condition and
        /// payment method ids travel as Int32. Swapping two of those ids compiles but stores the
        /// wrong links.
        /// </summary>
        public static void UpdateSupplier(Database db, DbTransaction dbTransaction, Int32 idAttributeSupplier, Decimal credit, Int32 idBusinessActivity, Int32 idEntitySupplierManager,
            Int32 idPaymentCondition, Int32 idPaymentMethod, String notes, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeSupplierUpdate");

            SPAddInParameter(db, dbCommand, "@IDAttributeSupplier", idAttributeSupplier);
            SPAddInParameter(db, dbCommand, "@Credit", credit);
            SPAddInParameter(db, dbCommand, "@IDBusinessActivity", idBusinessActivity);
            SPAddInParameter(db, dbCommand, "@IDEntitySupplierManager", idEntitySupplierManager);
            SPAddInParameter(db, dbCommand, "@IDPaymentCondition", idPaymentCondition);
            SPAddInParameter(db, dbCommand, "@IDPaymentMethod", idPaymentMethod);
            SPAddInParameter(db, dbCommand, "@Notes", notes);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs on _dbOBROTRA without a transaction and passes back the Int32 produced by the full
        /// overload.
        /// </summary>
        public static Int32 InsertSupplier(Int32 idEntity, Decimal credit, Int32 idBusinessActivity, Int32 idEntitySupplierManager,
            Int32 idPaymentCondition, Int32 idPaymentMethod, String notes, Int32 idUser)
        {
            return InsertSupplier(_dbOBROTRA, null, idEntity, credit, idBusinessActivity, idEntitySupplierManager,
            idPaymentCondition, idPaymentMethod, notes, idUser);
        }

        /// <summary>
        /// The only insert in this class that returns a value. SQLExecuteScalar reads the single
        /// value the procedure produces and returns it as Int32, on both the transactional and the
        /// standalone path.
        /// </summary>
        public static Int32 InsertSupplier(Database db, DbTransaction dbTransaction, Int32 idEntity, Decimal credit, Int32 idBusinessActivity, Int32 idEntitySupplierManager,
            Int32 idPaymentCondition, Int32 idPaymentMethod, String notes, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeSupplierInsert");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@Credit", credit);
            SPAddInParameter(db, dbCommand, "@IDBusinessActivity", idBusinessActivity);
            SPAddInParameter(db, dbCommand, "@IdEntitySupplierManager", idEntitySupplierManager);
            SPAddInParameter(db, dbCommand, "@IdPaymentCondition", idPaymentCondition);
            SPAddInParameter(db, dbCommand, "@IdPaymentMethod", idPaymentMethod);
            SPAddInParameter(db, dbCommand, "@Notes", notes);
            SPAddInParameter(db, dbCommand, "@IdUser", idUser);

            // With a transaction, the scalar helper overload that takes the DbTransaction is used,
            // so the insert and the value it returns belong to the caller's unit of work.
            if (dbTransaction != null)
                return SQLExecuteScalar(db, dbTransaction, dbCommand);
            else
                return SQLExecuteScalar(db, dbCommand);
        }

        /// <summary>
        /// Wraps the long consultant update and forwards every argument positionally to the full
        /// overload on _dbOBROTRA with no transaction. Any change to the parameter list has to be
        /// mirrored in both signatures and in the call.
        /// </summary>
        public static void UpdateConsultant(Int32 iIDAttributeConsultant, String sProfessionalName, String sInscriptionNumber, Boolean bBelongToOffice, Boolean bIsActive,
            Int32 iType, String sAcronym, Int32 iIDKLTeamRate, Decimal dValueHour, Decimal dCostHour, Decimal dCustomersPercentage,
            Decimal dFoldersPercentage, String sNotes, Int32 iIDUser, Int32 workableHours, Int32 workPercentage, Decimal dRemuneration,
            Int32 iFrequency, Decimal dPercRevenue, Int32 globalCostIDScheduleFrequency, Decimal globalCost, Int32 workableHoursIDScheduleFrequency)
        {
            UpdateConsultant(_dbOBROTRA, null, iIDAttributeConsultant, sProfessionalName, sInscriptionNumber, bBelongToOffice, bIsActive,
            iType, sAcronym, iIDKLTeamRate, dValueHour, dCostHour, dCustomersPercentage, dFoldersPercentage, sNotes, iIDUser, workableHours, 
            workPercentage, dRemuneration, iFrequency, dPercRevenue, globalCostIDScheduleFrequency, globalCost, workableHoursIDScheduleFrequency);
        }

        public static void UpdateConsultant(Database db, DbTransaction dbTransaction, Int32 iIDAttributeConsultant, String sProfessionalName, String sInscriptionNumber, Boolean bBelongToOffice, Boolean bIsActive,
            Int32 iType, String sAcronym, Int32 iIDKLTeamRate, Decimal dValueHour, Decimal dCostHour, Decimal dCustomersPercentage,
            Decimal dFoldersPercentage, String sNotes, Int32 iIDUser, Int32 workableHours, Int32 workPercentage, Decimal dRemuneration,
            Int32 iFrequency, Decimal dPercRevenue, Int32 globalCostIDScheduleFrequency, Decimal globalCost, Int32 workableHoursIDScheduleFrequency)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeConsultantUpdate");

            SPAddInParameter(db, dbCommand, "@IDAttributeConsultant", iIDAttributeConsultant);
            SPAddInParameter(db, dbCommand, "@ProfessionalName", sProfessionalName);
            SPAddInParameter(db, dbCommand, "@InscriptionNumber", sInscriptionNumber);
            SPAddInParameter(db, dbCommand, "@BelongToOffice", bBelongToOffice);
            SPAddInParameter(db, dbCommand, "@IsActive", bIsActive);      
            SPAddInParameter(db, dbCommand, "@Acronym", sAcronym);
            SPAddInParameter(db, dbCommand, "@IDKLTeamRate", iIDKLTeamRate);
            SPAddInParameter(db, dbCommand, "@ValueHour", dValueHour);
            SPAddInParameter(db, dbCommand, "@CostHour", dCostHour);
            SPAddInParameter(db, dbCommand, "@CustomersPercentage", dCustomersPercentage);
            SPAddInParameter(db, dbCommand, "@FoldersPercentage", dFoldersPercentage);
            SPAddInParameter(db, dbCommand, "@Notes", sNotes);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", iIDUser);
            SPAddInParameter(db, dbCommand, "@WorkableHours", workableHours);
            SPAddInParameter(db, dbCommand, "@WorkPercentage", workPercentage);
            SPAddInParameter(db, dbCommand, "@Remuneration", dRemuneration);
            SPAddInParameter(db, dbCommand, "@Frequency", iFrequency);
            SPAddInParameter(db, dbCommand, "@PercRevenue", dPercRevenue);
            // The global-cost and workable-hours frequencies travel as separate ids, each beside
            // the value it qualifies, so each amount keeps its own schedule.
            SPAddInParameter(db, dbCommand, "@GlobalCostIDScheduleFrequency", globalCostIDScheduleFrequency);
            SPAddInParameter(db, dbCommand, "@GlobalCost", globalCost);
            SPAddInParameter(db, dbCommand, "@WorkableHoursIDScheduleFrequency", workableHoursIDScheduleFrequency);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Forwards positionally to the full insert on _dbOBROTRA without a transaction, under the
        /// same ordering rule as the update wrapper.
        /// </summary>
        public static void InsertConsultant(Int32 iIDEntity, String sProfessionalName, String sInscriptionNumber, Boolean bBelongToOffice, Boolean bIsActive,
            Int32 iType, String sAcronym, Int32 iIDKLTeamRate, Decimal dValueHour, Decimal dCostHour, Decimal dCustomersPercentage,
            Decimal dFoldersPercentage, String sNotes, Int32 iIDUser, Int32 workableHours, Int32 workPercentage, Decimal dRemuneration, 
            Int32 iFrequency, Decimal dPercRevenue, Int32 globalCostIDScheduleFrequency, Decimal globalCost, Int32 workableHoursIDScheduleFrequency)
        {
            InsertConsultant(_dbOBROTRA, null, iIDEntity, sProfessionalName, sInscriptionNumber, bBelongToOffice, bIsActive,
            iType, sAcronym, iIDKLTeamRate, dValueHour, dCostHour, dCustomersPercentage, dFoldersPercentage, sNotes, iIDUser, 
            workableHours, workPercentage, dRemuneration, iFrequency, dPercRevenue, globalCostIDScheduleFrequency, globalCost, 
            workableHoursIDScheduleFrequency);
        }

        public static void InsertConsultant(Database db, DbTransaction dbTransaction, Int32 iIDEntity, String sProfessionalName, String sInscriptionNumber, Boolean bBelongToOffice, Boolean bIsActive,
            Int32 iType, String sAcronym, Int32 iIDKLTeamRate, Decimal dValueHour, Decimal dCostHour, Decimal dCustomersPercentage,
            Decimal dFoldersPercentage, String sNotes, Int32 iIDUser, Int32 workableHours, Int32 workPercentage, Decimal dRemuneration,
            Int32 iFrequency, Decimal dPercRevenue, Int32 globalCostIDScheduleFrequency, Decimal globalCost, Int32 workableHoursIDScheduleFrequency)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeConsultantInsert");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@ProfessionalName", sProfessionalName);
            SPAddInParameter(db, dbCommand, "@InscriptionNumber", sInscriptionNumber);
            SPAddInParameter(db, dbCommand, "@BelongToOffice", bBelongToOffice);          
            SPAddInParameter(db, dbCommand, "@IsActive", bIsActive);
            SPAddInParameter(db, dbCommand, "@Acronym", sAcronym);
            SPAddInParameter(db, dbCommand, "@IDKLTeamRate", iIDKLTeamRate);
            SPAddInParameter(db, dbCommand, "@ValueHour", dValueHour);
            SPAddInParameter(db, dbCommand, "@CostHour", dCostHour);
            SPAddInParameter(db, dbCommand, "@CustomersPercentage", dCustomersPercentage);
            SPAddInParameter(db, dbCommand, "@FoldersPercentage", dFoldersPercentage);
            SPAddInParameter(db, dbCommand, "@Notes", sNotes);
            SPAddInParameter(db, dbCommand, "@CreatedByUser", iIDUser);
            SPAddInParameter(db, dbCommand, "@WorkableHours", workableHours);
            SPAddInParameter(db, dbCommand, "@WorkPercentage", workPercentage);
            SPAddInParameter(db, dbCommand, "@Remuneration", dRemuneration);
            SPAddInParameter(db, dbCommand, "@Frequency", iFrequency);
            SPAddInParameter(db, dbCommand, "@PercRevenue", dPercRevenue);
            SPAddInParameter(db, dbCommand, "@GlobalCostIDScheduleFrequency", globalCostIDScheduleFrequency);
            SPAddInParameter(db, dbCommand, "@GlobalCost", globalCost);
            SPAddInParameter(db, dbCommand, "@WorkableHoursIDScheduleFrequency", workableHoursIDScheduleFrequency);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs the insurer update on _dbOBROTRA with no transaction.
        /// </summary>
        public static void UpdateInsurer(Int32 idAttributeInsurer, Boolean isActive, String notes, Int32 idUser)
        {
            UpdateInsurer(_dbOBROTRA, null, idAttributeInsurer, isActive, notes, idUser);
        }

        /// <summary>
        /// Updates the insurer attribute row identified by idAttributeInsurer, sending only the
        /// active flag, the notes and the modifying user.
        /// </summary>
        public static void UpdateInsurer(Database db, DbTransaction dbTransaction, Int32 idAttributeInsurer, Boolean isActive, String notes, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeInsurerUpdate");

            SPAddInParameter(db, dbCommand, "@IDAttributeInsurer", idAttributeInsurer);
            SPAddInParameter(db, dbCommand, "@IsActive", isActive);
            SPAddInParameter(db, dbCommand, "@Notes", notes);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", idUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Runs the insurer insert on _dbOBROTRA with no transaction.
        /// </summary>
        public static void InsertInsurer(Int32 idEntity, Boolean isActive, String notes, Int32 idUser)
        {
            InsertInsurer(_dbOBROTRA, null, idEntity, isActive, notes, idUser);
        }

        public static void InsertInsurer(Database db, DbTransaction dbTransaction, Int32 idEntity, Boolean isActive, String notes, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeInsurerInsert");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@IsActive", isActive);
            SPAddInParameter(db, dbCommand, "@Notes", notes);
            SPAddInParameter(db, dbCommand, "@CreatedByUser", idUser);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        public static DataSet GetAllCustomersAlerts()
        {
            return GetAllCustomersAlerts(_dbOBROTRA);
        }

        /// <summary>
        /// Runs spCustomersAlertsGetAll with no parameters. It calls db.ExecuteDataSet directly
        /// instead of the SQLExecuteDataSet helper that the address lookups use.
        /// </summary>
        public static DataSet GetAllCustomersAlerts(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCustomersAlertsGetAll");

            return db.ExecuteDataSet(dbCommand);
        }

        public static DataSet GetAllCustomersAlertsActive(Int32 iIDEntity, Int32 iIDUser)
        {
            return GetAllCustomersAlertsActive(_dbOBROTRA, iIDEntity, iIDUser);
        }

        /// <summary>
        /// Sends the entity and user ids to spCustomerAlertsActive and loads the whole result into
        /// a DataSet, so the connection is released before the method returns.
        /// </summary>
        public static DataSet GetAllCustomersAlertsActive(Database db, Int32 iIDEntity, Int32 iIDUser) 
        {
             DbCommand dbCommand = db.GetStoredProcCommand("spCustomerAlertsActive");
             
             SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
             SPAddInParameter(db, dbCommand, "@IDUser", iIDUser);

             return db.ExecuteDataSet(dbCommand);
        }

        public static DataSet GetAllDistrict()
        {
            return GetAllDistrict(_dbOBROTRA);
        }

        /// <summary>
        /// The district, town hall and parish lookups share one shape: a parameterless procedure
        /// whose full result is loaded through SQLExecuteDataSet.
        /// </summary>
        public static DataSet GetAllDistrict(Database db)
        {

            DbCommand dbCommand = db.GetStoredProcCommand("spAddressDistrictGetAll");

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetAllTownHall()
        {
            return GetAllTownHall(_dbOBROTRA);
        }

        /// <summary>
        /// Lists town halls through spAddressTownHallGetAll.
        /// </summary>
        public static DataSet GetAllTownHall(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spAddressTownHallGetAll");

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetAllParish()
        {
            return GetAllParish(_dbOBROTRA);
        }

        /// <summary>
        /// Lists parishes through spAddressParishGetAll.
        /// </summary>
        public static DataSet GetAllParish(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spAddressParishGetAll");

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static Int32 CountEntityByRole(Int32 IDEntityRole)
        {
            return CountEntityByRole(_dbOBROTRA, IDEntityRole);
        }

        /// <summary>
        /// Counts entities linked to one role. Example: 3 gives "... where ere2.IDEntityRole = 3".
        /// Filtering in WHERE on the joined table keeps only entities that have a matching link
        /// row. An entity with two link rows for the same role is counted twice, because count runs
        /// over joined rows.
        /// </summary>
        public static Int32 CountEntityByRole(Database db, Int32 IDEntityType)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append("select count(e2.[IDEntity]) From Entity e2 ");
            strBuilder.Append("left join EntityRoleEntity ere2 ON e2.[identity] = ere2.[identity] ");
            strBuilder.Append("where ere2.IDEntityRole = ");
            strBuilder.Append(IDEntityType.ToString());

            // This SQLExecuteScalar overload takes SQL text rather than a DbCommand, and returns
            // the count as Int32.
            return SQLExecuteScalar(db, strBuilder.ToString());
        }

        public static Int32 VerifyIftheEntityHaveEmail(Int32 IDEntity)
        {
            return VerifyIftheEntityHaveEmail(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Returns the Int32 that spGetNumberEmailCustomer selects for the entity, not a Boolean,
        /// so callers decide themselves what counts as having an email.
        /// </summary>
        public static Int32 VerifyIftheEntityHaveEmail(Database db, Int32 IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spGetNumberEmailCustomer");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);

            return SQLExecuteScalar(db, dbCommand);
        }

        public static String GetURLPortal(Int32 IDEntity)
        {
            return GetURLPortal(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Reads URLPortal for one entity. isnull turns a NULL column into an empty string, so an
        /// entity without a URL yields "" from the database. Example: IDEntity 7 gives "... where
        /// [IDEntity] = 7".
        /// </summary>
        public static String GetURLPortal(Database db, Int32 IDEntity)
        {

            StringBuilder StrBuilder = new StringBuilder();

            StrBuilder.Append(" select isnull([URLPortal],'') as [URLPortal] from [dbo].[Entity] where [IDEntity] = ");
            StrBuilder.Append(IDEntity.ToString());

            return SQLExecuteString(db, StrBuilder.ToString());
        }

        public static void SetDepartmentByIDEntity(Int32 idEntity)
        {
            SetDepartmentByIDEntity(_dbOBROTRA, null, idEntity);
        }

        /// <summary>
        /// Sends only the entity id; which department is set is decided entirely inside
        /// spDepartmentSetByIDEntity. The call can join the caller's transaction.
        /// </summary>
        public static void SetDepartmentByIDEntity(Database db, DbTransaction dbTransaction, Int32 idEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spDepartmentSetByIDEntity");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        public static IDataReader GetAllEntityByRoleDR(Int32 iIDEntityRole) 
        {
            return GetAllEntityByRoleDR(_dbOBROTRA, iIDEntityRole);
        }

        /// <summary>
        /// Returns an open IDataReader instead of a DataSet. The caller reads it forward-only and
        /// should close or dispose it, because an ADO.NET reader keeps its connection busy until
        /// then.
        /// </summary>
        public static IDataReader GetAllEntityByRoleDR(Database db, Int32 iIDEntityRole)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllByRole");


            SPAddInParameter(db, dbCommand, "@IDEntityRole", iIDEntityRole);

            return SQLExecuteReader(db, dbCommand);
        }


        public static DataSet GetAllEntityInClauseRolesByIDKLFolder(String inClauseRoles, Int32 idKLFolder)
        {
            return GetAllEntityInClauseRolesByIDKLFolder(_dbOBROTRA, inClauseRoles, idKLFolder);
        }

        public static DataSet GetAllEntityInClauseRolesByIDKLFolder(Database db , String inClauseRoles, Int32 idKLFolder)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllInClauseRolesByIDKLFolder");

            SPAddInParameter(db, dbCommand, "@InClauseRoles", inClauseRoles);
            SPAddInParameter(db, dbCommand, "@IDKLFolder", idKLFolder);

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetAllPatients()
        {
            return GetAllPatients(_dbOBROTRA);
        }

        /// <summary>
        /// Lists every patient attribute row through spAtributePatientGetAll, with no filter.
        /// </summary>
        public static DataSet GetAllPatients(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spAtributePatientGetAll");

            return SQLExecuteDataSet(db, dbCommand);
        }

        public static DataSet GetAllEntityRoleHCC()
        {
            return GetAllEntityRoleHCC(_dbOBROTRA);
        }

        /// <summary>
        /// Fixed text query over the four role ids 15, 16, 17 and 18, returning the Role and
        /// IDEntityRole columns. Adding a role to this group means editing the literal list.
        /// </summary>
        public static DataSet GetAllEntityRoleHCC(Database db)
        {
            string sql = "SELECT Role, IDEntityRole FROM EntityRole WHERE IDEntityRole in(15,16,17,18)";
            return SQLExecuteDataSet(db, sql);
        }

        /// <summary>
        /// Passes six arguments, so overload resolution picks the stored-procedure overload
        /// (Database, DbTransaction, Int32, String, DateTime, Int32). It does not pick the text-SQL
        /// overload, which needs a trailing DateTime.
        /// </summary>
        public static void InsertPatient(Int32 idEntity, String sSNSNumber, DateTime dtmRegistrationDate, Int32 idUser)
        {
            InsertPatient(_dbOBROTRA, null, idEntity, sSNSNumber, dtmRegistrationDate, idUser);
        }

        public static void InsertPatient(Database database, DbTransaction dbTransaction, Int32 IDEntity, string SnsNumber, DateTime RegistrationDate, Int32 IDUser, DateTime Date)
        {
            StringBuilder StrBuilder = new StringBuilder();
            StrBuilder.Append("INSERT INTO AttributePatient ([IDEntity], SnsNumber, RegistrationDate, ");
            StrBuilder.Append("CreatedByUser, CreateDate ) VALUES( ");
            StrBuilder.Append(IDEntity + ", ");
            StrBuilder.Append("@SnsNumber, ");
            StrBuilder.Append(" '" +DBUtils.FormatDate(RegistrationDate)+ "', ");
            StrBuilder.Append(IDUser + ", ");
            StrBuilder.Append(" '" + DBUtils.FormatDate(Date) + "') ");

            DbCommand dbCommand = database.GetSqlStringCommand(StrBuilder.ToString());
            // The ?? operator stores a null SNS number as an empty string instead of NULL, so this
            // path never writes NULL to SnsNumber.
            database.AddInParameter(dbCommand, "@SnsNumber", DbType.String, SnsNumber ?? String.Empty);

            if (dbTransaction != null)
                database.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                database.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Stored-procedure version of the patient insert. sSNSNumber is passed as given, so a null
        /// reaches SPAddInParameter unchanged instead of being replaced as in the text overload.
        /// </summary>
        public static void InsertPatient(Database db, DbTransaction dbTransaction, Int32 idEntity, String sSNSNumber, DateTime dtmRegistrationDate, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributePatientInsert");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@SnsNumber", sSNSNumber);
            SPAddInParameter(db, dbCommand, "@RegistrationDate", dtmRegistrationDate);
            SPAddInParameter(db, dbCommand, "@CreatedByUser", idUser);


            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        public static void UpdatePatient(Int32 idEntity, String sSNSNumber, DateTime dtmRegistrationDate, Int32 idUser)
        {
            UpdatePatient(_dbOBROTRA, null, idEntity, sSNSNumber, dtmRegistrationDate, idUser);
        }

        public static void UpdatePatient(Database db, DbTransaction dbTransaction, Int32 idEntity, String sSNSNumber, DateTime dtmRegistrationDate, Int32 idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributePatientUpdate");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@SnsNumber", sSNSNumber);
            SPAddInParameter(db, dbCommand, "@RegistrationDate", dtmRegistrationDate);
            SPAddInParameter(db, dbCommand, "@ModifiedByUser", idUser);


            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }

        public static IDataReader GetPatientAttributesByID(Int32 IDEntity)
        {
            return GetPatientAttributesByID(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Builds an EXECUTE statement as text with the id appended, for example " EXECUTE
        /// [spEntityGetAttributePatientByIDEntity] 12". It returns an open reader that the caller
        /// must close.
        /// </summary>
        public static IDataReader GetPatientAttributesByID(Database db, Int32 IDEntity)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append(" EXECUTE [spEntityGetAttributePatientByIDEntity] ");
            // AppendLine adds Environment.NewLine after the id, which SQL Server treats as
            // whitespace at the end of the batch.
            strBuilder.AppendLine(IDEntity.ToString());

            return SQLExecuteReader(db, strBuilder.ToString());
        }

        /// <summary>
        /// Forwards to the overload that takes a Database, using _dbOBROTRA. It returns an
        /// IDataReader that the caller should close once read.
        /// </summary>
        public static IDataReader CanDeleteEntityHCC(int iIDEntity) {
            return CanDeleteEntityHCC(_dbOBROTRA, iIDEntity);
        }
        #endregion
    }
}
