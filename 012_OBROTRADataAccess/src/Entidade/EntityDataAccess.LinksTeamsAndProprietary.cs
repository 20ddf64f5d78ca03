using System;
using System.Linq;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using System.Data.Common;

namespace OBROTRA.DataAccess.Entidade
{
    /// <summary>
    /// Class that contains the main methods to access the data-base to manage all type of entities settled on the system.
    /// </summary>
    public partial class EntityDataAccess : BaseDataAccess
    {
        #region Customer Invoicing

        /// <summary>
        /// Get all folders of a customer to show on the invoicing wizard
        /// </summary>
        /// <param name="db">database instance</param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static DataSet GetAllFolderToInvoicingWizard(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityCustomerGetAllFolderToInvoicingWizard");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region Customer
        /// <summary>
        /// Executes a sql statement to get a base table with the customer know type attributes
        /// </summary>        
        /// <returns>a base DataTable with the customer know type atributtes</returns>/
        public static DataSet GetAllCustomerKnowType()
        {
            // Uses the application's default database.
            return GetAllCustomerKnowType(_dbOBROTRA);
        }

        /// <summary>
        /// Executes a sql statement to get a base table with the customer know type attributes
        /// </summary>
        /// <param name="db">database instance</param>
        /// <returns>a base DataTable with the customer know type atributtes</returns>/
        public static DataSet GetAllCustomerKnowType(Database db)
        {
            string sSql = " EXECUTE [spEntityCustomerKnowTypeGetAll] ";

            return SQLExecuteDataSet(db, sSql);
        }
        #endregion

        #region Customer Dimension Type

        /// <summary>
        /// Executes a sql statement to get a base table with the customer dimension type attributes
        /// </summary>        
        /// <returns>a base DataTable with the customer dimension type atributtes</returns>/
        public static DataSet GetAllCustomerDimensionType()
        {
            return GetAllCustomerDimensionType(_dbOBROTRA);
        }

        /// <summary>
        /// Executes a sql statement to get a base table with the customer dimension type attributes
        /// </summary>
        /// <param name="db">database instance</param>
        /// <returns>a base DataTable with the customer dimension type atributtes</returns>/
        public static DataSet GetAllCustomerDimensionType(Database db)
        {
            string sSql = " EXECUTE [spEntityCustomerDimensionTypeGetAll] ";

            return SQLExecuteDataSet(db, sSql);
        }
        #endregion

        #region Entity Person

        /// <summary>
        /// Get all person entity by IDEntityRole and not by IDEntityBase
        /// </summary>
        /// <param name="iIDEntityRole"></param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularWithoutEntityByRole(int iIDEntityRole)
        {
            // -1 is passed as the base entity to exclude.
            return GetAllEntitySingularWithoutEntityByRole(iIDEntityRole, -1);
        }

        /// <summary>
        /// Get all person entity by IDEntityRole and without the IDEntityBase
        /// </summary>
        /// <param name="iIDEntityRole"></param>
        /// <param name="IDEntityBase"></param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularWithoutEntityByRole(int iIDEntityRole, int IDEntityBase)
        {
            return GetAllEntitySingularWithoutEntityByRole(_dbOBROTRA, iIDEntityRole, IDEntityBase);
        }
        /// <summary>
        /// Get all person entity by IDEntityRole and without the IDEntityBase
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntityRole"></param>
        /// <param name="IDEntityBase"></param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularWithoutEntityByRole(Database db, int iIDEntityRole, int IDEntityBase)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllSingularWithoutEntityByRole");
            SPAddInParameter(db, dbCommand, "@IDEntityRole", iIDEntityRole);
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntityBase);
            return db.ExecuteDataSet(dbCommand);
        }


        /// <summary>
        /// Get all entity person (jurists, employees or customers) that belongs to the same department by IDEntityRole and without the excluded entities
        /// </summary>
        /// <param name="iIDEntityRole"></param>
        /// <param name="excludeIDEntityClause"></param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularByDepartment(int iIDEntityRole, string excludeIDEntityClause)
        {
            return GetAllEntitySingularByDepartment(_dbOBROTRA, iIDEntityRole, excludeIDEntityClause); 
        }

        /// <summary>
        /// Get all entity person (jurists, employees or customers) that belongs to the same department by IDEntityRole and without the excluded entities
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntityRole"></param>
        /// <param name="excludeIDEntityClause"></param>
        /// <returns></returns>
        public static DataSet GetAllEntitySingularByDepartment(Database db, int iIDEntityRole, string excludeIDEntityClause)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllSingularByDepartment");
            SPAddInParameter(db, dbCommand, "@IDEntityRole", iIDEntityRole);
            // The exclusion clause goes to the procedure as a parameter; this method does no
            // checking of its own.
            SPAddInParameter(db, dbCommand, "@ExcludeIDEntityClause", excludeIDEntityClause);

            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region Entity

        public static DataSet GetEntityByInClauseRangeIDs(string sInClauseEntityIds)
        {
            return GetEntityByInClauseRangeIDs(_dbOBROTRA, sInClauseEntityIds);
        }
        public static DataSet GetEntityByInClauseRangeIDs(Database db, string sInClauseEntityIds)
        {
            StringBuilder sbSQL = new StringBuilder();
            // An empty list becomes "(0)" so that the IN clause is still valid SQL and matches no
            // real entity instead of failing to parse; null is not replaced here and passes the
            // check below.
            if (sInClauseEntityIds == "")
            {
                sInClauseEntityIds = "(0)";
            }
            // The list is appended straight into the SQL text, so only digits, commas, minus
            // signs, parentheses and white space are let through; anything else throws before a
            // query is built.
            if (!IsIDListClause(sInClauseEntityIds))
            {
                throw new ArgumentException("Invalid entity id list", "sInClauseEntityIds");
            }
            sbSQL.Append("SELECT e.[IDEntity], e.Name ");
            // An entity can hold several roles through EntityRoleEntity, so rows are grouped per
            // entity and the lowest role id is kept. An entity with no role row still appears
            // because of the LEFT JOIN and gets 20 as its role. For example, roles 3 and 7 give 3,
            // and no roles gives 20.
            sbSQL.Append(", MIN(CASE WHEN ere.IDEntityRole IS NOT NULL THEN ere.IDEntityRole ELSE 20 END) AS IDEntityRole ");
            sbSQL.Append("FROM Entity e ");
            sbSQL.Append("LEFT JOIN EntityRoleEntity ere ON ere.[IDEntity] = e.[IDEntity] ");
            sbSQL.Append("WHERE e.[IDEntity] IN ");
            sbSQL.Append(sInClauseEntityIds);
            sbSQL.Append("GROUP BY e.[IDEntity], e.Name ");

            return SQLExecuteDataSet(db, sbSQL.ToString());
        }

        /// <summary>
        /// Checks that an in clause holds only a list of numeric ids
        /// </summary>
        /// <param name="sInClause"></param>
        /// <returns>True, if the clause holds only ids, separators and parentheses</returns>
        private static bool IsIDListClause(string sInClause)
        {
            // Null or empty counts as a valid list here. GetEntityByInClauseRangeIDs replaces the
            // empty string before calling this, but GetEntityTeamByInClauseRangeIDs does not.
            if (string.IsNullOrEmpty(sInClause))
                return true;

            foreach (char ch in sInClause)
            {
                // Digits, commas, minus signs, parentheses and white space are the only characters
                // allowed, so "(1, 2,-3)" passes and "(1;2)" fails. The check looks at characters
                // only, not at the order they come in.
                if (!(ch >= '0' && ch <= '9') && ch != ',' && ch != '(' && ch != ')' && ch != '-' && !char.IsWhiteSpace(ch))
                    return false;
            }
            return true;
        }
        #endregion

        #region Entity Link

        /// <summary>
        /// Get all entity assigned to an entity by the given entity type
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static DataSet GetAllEntityAssignedToEntity(int idEntityBase, bool withSelfEntity)
        {
            return GetAllEntityAssignedToEntity(_dbOBROTRA, idEntityBase, withSelfEntity);
        }

        /// <summary>
        /// Get all entity assigned to an entity by the given entity type
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static DataSet GetAllEntityAssignedToEntity(Database db, int idEntityBase, bool withSameEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllAssignedToEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntityBase);
            // Passes whether the base entity itself is to be part of the result.
            SPAddInParameter(db, dbCommand, "@WithSelfEntity", withSameEntity);
            return db.ExecuteDataSet(dbCommand);
        }


        /// <summary>
        /// Bind an enitty (jurist or customer) to an entity (jurist or customer)
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDEntityToBind"></param>
        /// <param name="iIDEntityRole"></param>
        /// <param name="fromContact"></param>
        public static void BindEntityToEntity(int iIDEntity, string sInClauseEntityIds, int iIDRole, int iIDDepartment, bool isContact)
        {
            BindEntityToEntity(_dbOBROTRA, iIDEntity, sInClauseEntityIds, iIDRole, iIDDepartment, isContact);
        }

        /// <summary>
        /// Bind an enitty (jurist or customer) to an entity (jurist or customer)
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDEntityToBind"></param>
        /// <param name="iIDEntityRole"></param>
        /// <param name="fromContact"></param>
        public static void BindEntityToEntity(Database db, int iIDEntity, string sInClauseEntityIds, int iIDRole, int iIDDepartment, bool isContact)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityBindEntityToEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            // The id list is passed to the procedure as one string parameter, not appended into
            // SQL text here.
            SPAddInParameter(db, dbCommand, "@InClauseRange", sInClauseEntityIds);
            SPAddInParameter(db, dbCommand, "@IDRole", iIDRole);
            SPAddInParameter(db, dbCommand, "@IDDepartment", iIDDepartment);
            SPAddInParameter(db, dbCommand, "@ISContact", isContact);
            
            db.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Uubind the entity from entity by it's entityRole and idDepartment
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDEntityToUnbind"></param>
        /// <param name="iIDEntityRole"></param>
        /// <param name="fromContact"></param>
        /// <param name="idDepartment"></param>
        public static void UnbindEntityFromEntity(int iIDEntity, int iIDEntityToUnbind, int iIDEntityRole, bool fromContact, int idDepartment)
        {
            UnbindEntityFromEntity(_dbOBROTRA, iIDEntity, iIDEntityToUnbind, iIDEntityRole, fromContact, idDepartment);
        }


        /// <summary>
        /// Uubind the entity from entity by it's entityRole and idDepartment
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDEntityToUnbind"></param>
        /// <param name="iIDEntityRole"></param>
        /// <param name="fromContact"></param>
        /// <param name="idDepartment"></param>
        public static void UnbindEntityFromEntity(Database db, int iIDEntity, int iIDEntityToUnbind, int iIDEntityRole, bool fromContact, int idDepartment)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityUnbindEntityFromEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@IDEntityToUnbind", iIDEntityToUnbind);
            SPAddInParameter(db, dbCommand, "@IDEntityRole", iIDEntityRole);
            SPAddInParameter(db, dbCommand, "@FromContact", fromContact);            
            SPAddInParameter(db, dbCommand, "@IDDepartment", idDepartment);

            db.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region Preformer Linked To Folder
        /// <summary>
        /// Gets all preformers(Jurists, clients) and performer (jurists, labor) linked to it
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <param name="iIDKLCase"></param>
        /// <returns></returns>
        public static DataSet GetAllPerformerByIDFolderAndIDCase(int iIDKLFolder, int iIDKLCase, int idUser)
        {
            return GetAllPerformerByIDFolderAndIDCase(_dbOBROTRA, iIDKLFolder, iIDKLCase, idUser);
        }

        /// <summary>
        /// Gets all preformers(Jurists, clients) and performer (jurists, labor) linked to it
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDKLFolder"></param>
        /// <param name="iIDKLCase"></param>
        /// <returns></returns>
        public static DataSet GetAllPerformerByIDFolderAndIDCase(Database db, int iIDKLFolder, int iIDKLCase, int idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllPerformerByIDFolderAndIDCase");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDKLCase", iIDKLCase);
            SPAddInParameter(db, dbCommand, "@IDUser", idUser);
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Inser the new prefromer to team folder
        /// </summary>
        /// <param name="idEntity"></param>
        /// <param name="iDUser"></param>
        /// <param name="idDepartment"></param>
        public static void AddNewPreformerToTeamFolder(int idEntity, int iDUser, int idDepartment)
        {
            AddNewPreformerToTeamFolder(_dbOBROTRA, idEntity, iDUser, idDepartment);
        }

        /// <summary>
        /// Insert the new prefromer to team folder
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idEntity"></param>
        /// <param name="iDUser"></param>
        /// <param name="idDepartment"></param>
        public static void AddNewPreformerToTeamFolder(Database db, int idEntity, int iDUser, int idDepartment)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityInsertPreformerToTeamFolder");
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbCommand, "@IDUser", iDUser);
            SPAddInParameter(db, dbCommand, "@IDDepartment", idDepartment);            
            // Runs through SQLExecuteNonQuery rather than directly on the database, unlike the
            // bind and unbind calls.
            SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Remove Preformer From Team Folder
        /// </summary>
        /// <param name="idEntity"></param>
        public static void RemovePreformerFromTeamFolder(int idEntity)
        {
            RemovePreformerFromTeamFolder(_dbOBROTRA, idEntity);
        }

        /// <summary>
        /// Remove Preformer From Team Folder
        /// </summary>
        /// <param name="db"></param>
        /// <param name="idEntity"></param>
        public static void RemovePreformerFromTeamFolder(Database db, int idEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityDeletePreformerFromTeamFolder");
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            SQLExecuteNonQuery(db, dbCommand);
        }
        #endregion
        #region Duplicate Entity

        /// <summary>
        /// Checks if the vat number already exists
        /// </summary>
        /// <param name="sVATNumber"></param>
        /// <returns>True, if exists and false otherwise</returns>
        public static bool IsVATNumberExists(string sVATNumber, int iIDEntity)
        {
            return IsVATNumberExists(_dbOBROTRA, sVATNumber, iIDEntity);
        }

        /// <summary>
        /// Checks if the vat number already exists
        /// </summary>
        /// <param name="db">database</param>
        /// <param name="sVATNumber"></param>
        /// <returns>True, if exists and false otherwise</returns>
        public static bool IsVATNumberExists(Database db, string sVATNumber, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityVATCheckExists");
            SPAddInParameter(db, dbCommand, "@VAT", sVATNumber);
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            // The procedure must return a non-null bit as its first value. A null or a different
            // type makes this cast throw. The entity id is passed so that the procedure can tell
            // this entity's own VAT number apart from a duplicate.
            return (bool)db.ExecuteScalar(dbCommand);
        }

        #endregion

        #region Entity
        /// <summary>
        /// Execute the remove department
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDUser"></param>
        public static void RemoveDepartmentsAndAssociatedEntities(int iIDEntity, int iIDUser)
        {
            RemoveDepartmentsAndAssociatedEntities(_dbOBROTRA, iIDEntity, iIDUser);
        }


        /// <summary>
        /// Execute the remove department
        /// </summary>
        /// <param name="db">Database instance</param>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDUser"></param>
        public static void RemoveDepartmentsAndAssociatedEntities(Database db, int iIDEntity, int iIDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityRemoveDepartmentsAndAssociatedEntities");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            SPAddInParameter(db, dbCommand, "@IDUser", iIDUser);

            // Runs without a transaction; whatever the procedure removes is committed by the
            // procedure itself.
            db.ExecuteNonQuery(dbCommand);

        }


        #endregion

        #region Cloned Entity
        public static DataSet GetEntityByDepartmentAndNotInClause(int Department, string NotInClause)
        {
            return GetEntityByDepartmentAndNotInClause(_dbOBROTRA, Department, NotInClause);
        }
        public static DataSet GetEntityByDepartmentAndNotInClause(Database db, int Department, string NotInClause)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllByDepartmentIDAndNotInClause");
            SPAddInParameter(db, dbCommand, "@Department", Department);
            // The exclusion list goes to the procedure as a parameter without the character check
            // used for in-line lists.
            SPAddInParameter(db, dbCommand, "@NotInClause", NotInClause);

            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region Team
        /// <summary>
        /// Get all Entity Team (Jurists, clients, provider)
        /// </summary>
        /// <param name="sInClauseEntityIds"></param>
        /// <returns></returns>
        public static DataSet GetEntityTeamByInClauseRangeIDs(string sInClauseEntityIds)
        {
            return GetEntityTeamByInClauseRangeIDs(_dbOBROTRA, sInClauseEntityIds);
        }

        /// <summary>
        /// Get all Entity Team (Jurists, clients, provider)
        /// </summary>
        /// <param name="db"></param>
        /// <param name="sInClauseEntityIds"></param>
        /// <returns></returns>
        public static DataSet GetEntityTeamByInClauseRangeIDs(Database db, string sInClauseEntityIds)
        {
            StringBuilder SbSQL = new StringBuilder();

            // Same character check as GetEntityByInClauseRangeIDs, because the list is appended
            // into the SQL text. Here an empty string is not turned into "(0)", so the caller must
            // pass a list that is already wrapped in parentheses and not empty.
            if (!IsIDListClause(sInClauseEntityIds))
            {
                throw new ArgumentException("Invalid entity id list", "sInClauseEntityIds");
            }

            #region CustomQuery
            SbSQL.Append(" SELECT Entity.[IDEntity]	,CASE  ");
            // The jurist's professional name is shown when one is set. Entities with no
            // AttributeJurist row, or with a null professional name, fall back to Entity.Name.
            SbSQL.Append(" WHEN aj.ProfessionalName IS NULL THEN Entity.Name ");
            SbSQL.Append(" ELSE aj.ProfessionalName ");
            // The team role is computed once for the id column and again inside the subquery, so
            // both columns always come from the same function.
            SbSQL.Append(" END AS Name, dbo.fxGetEntityTeamRole(Entity.[IDEntity]) IDEntityRole, ");
            SbSQL.Append(" (select EntityRole.Role ");
            SbSQL.Append(" From dbo.EntityRole EntityRole ");
            SbSQL.Append(" Where EntityRole.IDEntityRole = dbo.fxGetEntityTeamRole(Entity.[IDEntity])) Role ");
            SbSQL.Append(" FROM dbo.[Entity] Entity ");
            SbSQL.Append(" LEFT JOIN AttributeJurist aj ON Entity.[IDEntity] = aj.[IDEntity] ");
            SbSQL.Append(" WHERE Entity.[IDEntity] IN ");
            SbSQL.Append(sInClauseEntityIds);
            #endregion

            return SQLExecuteDataSet(db, SbSQL.ToString());
        }

        /// <summary>
        /// Get all folder team entity information
        /// </summary>
        /// <returns>a DataSet object with all folder team entities</returns>
        public static DataSet GetAllEntityFolderTeam()
        {
            return GetAllEntityFolderTeam(_dbOBROTRA);
        }
        /// <summary>
        /// Get all folder team entity information
        /// </summary>
        /// <param name="db">a database instance</param>
        /// <returns>a DataSet object with all folder team entities</returns>
        public static DataSet GetAllEntityFolderTeam(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityFolderTeamGetAll");
            // The first table must carry IDEntityRole and Role columns, because every row is read
            // and rewritten below.
            DataSet ds = db.ExecuteDataSet(dbCommand);
            string sRes = "EntityRole";
            string sState = "Role";
            string sStateDescription;
            string sKey;
            // Role names from the stored procedure are replaced by localized text found under the
            // key "EntityRole_Role_<IDEntityRole>", for example "EntityRole_Role_5". When no
            // resource is found the database text is kept.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                sKey = sRes + "_" + sState + "_" + dr["IDEntityRole"].ToString();
                sStateDescription = ResourcesManager.Instance.GetString(sKey);
                if (sStateDescription != null)
                {
                    // The DataSet is changed in place; the rows are never accepted, so they keep a
                    // modified state.
                    dr["Role"] = sStateDescription;
                }
            }

            return ds;
        }

        /// <summary>
        /// Get all team (jurists, employees, contacts with is Team parameter to true) information
        /// </summary>
        /// <returns>a DataSet object with all team entities</returns>
        public static DataSet GetAllTeam()
        {
            return GetAllTeam(_dbOBROTRA);
        }
        
        /// <summary>
        /// Get all team (jurists, employees, contacts with is Team parameter to true) information
        /// </summary>
        /// <param name="db">a database instance</param>
        /// <returns>a DataSet object with all folder team entities</returns>
        public static DataSet GetAllTeam(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityListTeamAll");
            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region Entity Document Association

        /// <summary>
        /// Check an entity is associated as recipient to any document or has any issued documents
        /// </summary>
        /// <param name="iIDEntity">entity to check</param>
        /// <returns>Boolean value</returns>
        public static bool HaveDocuments(int iIDEntity)
        {
            return HaveDocuments(_dbOBROTRA, iIDEntity);
        }
        
        
        /// <summary>
        /// Check an entity is associated as recipient to any document or has any issued documents
        /// </summary>
        /// <param name="db">database instance</param>
        /// <param name="iIDEntity">entity to check</param>
        /// <returns>Boolean value</returns>
        public static bool HaveDocuments(Database db, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityHaveDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            // The cast needs a non-null bit from the procedure; any other result throws.
            return (bool)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Check an entity has any issued document
        /// </summary>
        /// <param name="iIDEntity">entity to check</param>
        /// <returns>Boolean value</returns>
        public static bool HasIssuedDocuments(int iIDEntity)
        {
            return HasIssuedDocuments(_dbOBROTRA, iIDEntity);
        }
        
        
        /// <summary>
        /// Check an entity has any issued document
        /// </summary>
        /// <param name="db">database instance</param>
        /// <param name="iIDEntity">entity to check</param>
        /// <returns>Boolean value</returns>
        public static bool HasIssuedDocuments(Database db, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityHasIssuedDocuments");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            // Same rule: the procedure's first value must be a non-null bit.
            return (bool)db.ExecuteScalar(dbCommand);
        }
        #endregion

        #region Hour
        /// <summary>
        /// get  Value Hour By IDKLFolder
        /// </summary>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static Decimal getValueHourByIDKLFolderIDEntity(int iIDKLFolder, int iIDEntity)
        {
            return getValueHourByIDKLFolderIDEntity(_dbOBROTRA, iIDKLFolder, iIDEntity);
        }
        /// <summary>
        /// get  Value Hour By IDKLFolder
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDKLFolder"></param>
        /// <returns></returns>
        public static Decimal getValueHourByIDKLFolderIDEntity(Database db, int iIDKLFolder, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetValueHourByIDKLFolderIDEntity");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", iIDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDEntityJurist", iIDEntity);
            // Currency output parameter with size 0, which keeps the fractional part of the rate.
            // After the call the value is read back from the command's parameter collection.
            db.AddOutParameter(dbCommand, "@HourValue", DbType.Currency, 0);
            db.ExecuteNonQuery(dbCommand);
            // A DBNull or non-decimal output value gives 0, so callers cannot tell a missing rate
            // from a rate of zero.
            if (dbCommand.Parameters["@HourValue"].Value != null && dbCommand.Parameters["@HourValue"].Value is decimal)
                return (Decimal)dbCommand.Parameters["@HourValue"].Value;
            else
                return 0;
        }
        /// <summary>
        /// get  Value Hour By IDEntity
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static Decimal getValueHourByIDEntity(int iIDEntity)
        {
            return getValueHourByIDEntity(_dbOBROTRA, iIDEntity);
        }
        /// <summary>
        /// get  Value Hour By IDEntity
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static Decimal getValueHourByIDEntity(Database db, int iIDEntity)
        {

            #region SQLCommand
            StringBuilder SbSQL = new StringBuilder();
           
            // The jurist rate is used when present, otherwise the employee rate. If neither row
            // exists the query yields NULL, and the result depends on how SQLExecuteDecimal
            // handles that. The id is an int, so building the text from it only ever adds digits
            // and an optional minus sign.
            SbSQL.Append("select isnull( ");
            SbSQL.Append("(select ValueHour ");
            SbSQL.Append("from AttributeJurist ");
            // The integer id is appended as text; the same id is used for both lookups.
            SbSQL.Append("where [IDEntity] = " + iIDEntity + ") ");
            SbSQL.Append(", ");
            SbSQL.Append("(select ValueHour ");
            SbSQL.Append("from AttributeEmployee ");
            SbSQL.Append("where [IDEntity] = " + iIDEntity + ") "); 
            SbSQL.Append(") as ValueHour");

            #endregion
            return SQLExecuteDecimal(db, SbSQL.ToString());
        }
        #endregion

        #region Proprietary

        /// <summary>
        /// Get first attribute proprietary
        /// </summary>
        /// <returns></returns>
        public static IDataReader LoadProprietaryAttributes()
        {
            return LoadProprietaryAttributes(_dbOBROTRA);
        }

        /// <summary>
        /// Get first attribute proprietary
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static IDataReader LoadProprietaryAttributes(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAttributeProprietary");
            // The reader keeps its connection open until the caller disposes of it, so the caller
            // must close it.
            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Update proprietary
        /// </summary>
        /// <param name="db">Database instance</param>
        /// <param name="dbTransaction">Current transaction instance</param>
        /// <param name="IDAttributeProprietary"></param>
        /// <param name="IDEntity"></param>
        /// <param name="Logo"></param>
        /// <param name="LogoPath"></param>
        /// <param name="SocialCapital"></param>
        /// <param name="ComercialName"></param>
        /// <param name="ComercialRegisterNumber"></param>
        /// <param name="ComercialRegisterDate"></param>
        /// <param name="ComercialRegisterLocal"></param>
        /// <param name="LetterHead"></param>
        /// <param name="iIDUser"></param>
        public static void UpdateProprietary(
            Database db,
            DbTransaction dbTransaction,
            int IDAttributeProprietary,
            int IDEntity,
            byte[] Logo,
            string LogoPath,
            decimal SocialCapital,
            string ComercialName,
            string ComercialRegisterNumber,
            DateTime ComercialRegisterDate,
            string ComercialRegisterLocal,
            bool LetterHead,
            int iIDUser,
            byte[] LogoBilling,
            string LogoBillingPath,
            string SaasURL)
            
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeProprietaryUpdate");
            // These parameter names have no "@" prefix, unlike the logo parameters just below, and
            // are left to SPAddInParameter as written.
            SPAddInParameter(db, dbCommand, "IDAttributeProprietary", IDAttributeProprietary);
            SPAddInParameter(db, dbCommand, "IDEntity", IDEntity);
            // The logo parameters are only added when bytes are given. When they are null the
            // procedure receives no @Logotipo or @LogoBilling value at all, not an explicit null,
            // so its own default decides what is stored.
            if (Logo != null)
            {
                db.AddInParameter(dbCommand, "@Logotipo", DbType.Binary, Logo);
            }
            if (LogoBilling != null)
            {
                db.AddInParameter(dbCommand, "@LogoBilling", DbType.Binary, LogoBilling);
            }
            SPAddInParameter(db, dbCommand, "LogoPath", LogoPath);
            SPAddInParameter(db, dbCommand, "LogoBillingPath", LogoBillingPath);
            SPAddInParameter(db, dbCommand, "SocialCapital", SocialCapital);
            SPAddInParameter(db, dbCommand, "ComercialName", ComercialName);
            SPAddInParameter(db, dbCommand, "ComercialRegisterNumber", ComercialRegisterNumber);
            SPAddInParameter(db, dbCommand, "ComercialRegisterDate", ComercialRegisterDate);
            SPAddInParameter(db, dbCommand, "ComercialRegisterLocal", ComercialRegisterLocal);
            SPAddInParameter(db, dbCommand, "LetterHead", LetterHead);
            SPAddInParameter(db, dbCommand, "SaasURL", SaasURL);

            // Runs inside the caller's transaction. The caller owns the commit or rollback and the
            // connection that goes with it.
            db.ExecuteNonQuery(dbCommand, dbTransaction);
        }

        /// <summary>
        /// Insert a new proprietary
        /// </summary>
        /// <param name="db">Database instance</param>
        /// <param name="dbTransaction">Current transaction instance</param>
        /// <param name="IDEntity"></param>
        /// <param name="Logo"></param>
        /// <param name="LogoPath"></param>
        /// <param name="SocialCapital"></param>
        /// <param name="ComercialName"></param>
        /// <param name="ComercialRegisterNumber"></param>
        /// <param name="ComercialRegisterDate"></param>
        /// <param name="ComercialRegisterLocal"></param>
        /// <param name="LetterHead"></param>
        /// <param name="iIDUser"></param>
        public static void InsertProprietary(
            Database db,
            DbTransaction dbTransaction,
            int IDEntity,
            System.IO.MemoryStream Logo,
            string LogoPath,
            decimal SocialCapital,
            string ComercialName,
            string ComercialRegisterNumber,
            DateTime ComercialRegisterDate,
            string ComercialRegisterLocal,
            Boolean LetterHead,
            int iIDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityAttributeProprietaryInsert");

            // Only the procedure is run; none of the method's arguments are added to the command.
            db.ExecuteNonQuery(dbCommand);
        }
        #endregion

        #region Core

        /// <summary>
        /// Check if entity can be deleted by removing its role
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static IDataReader CanDeleteEntity(int iIDEntity)
        {
            return CanDeleteEntity(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Check if entity can be deleted by removing its role
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static IDataReader CanDeleteEntity(Database db, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityCanDelete");
            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);

            // The caller owns the returned reader and must dispose of it to release the
            // connection.
            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Delete entity by its id
        /// </summary>
        /// <param name="iIDEntity"></param>
        public static void DeleteEntityByID(int iIDEntity)
        {
            DeleteEntityByID(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Delete entity by its id
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntity"></param>
        public static void DeleteEntityByID(Database db, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityDeleteByID");
            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);

            // Runs without a transaction. Checking first with CanDeleteEntity is left to the
            // caller.
            db.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region EntityAttributeCustomer

        /// <summary>
        /// Get the customer reference by id
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static string GetCustomerReferenceByID(int iIDEntity)
        {
            return GetCustomerReferenceByID(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Get the customer reference by id
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static string GetCustomerReferenceByID(Database db, int iIDEntity)
        {
            // The integer id is appended into the SQL text; only the first column of the first row
            // is returned.
            DbCommand dbCommand = db.GetSqlStringCommand("select InternalReference from AttributeCustomer where [IDEntity] = " + iIDEntity);
            return SQLExecuteString(db, dbCommand);
        }

        #endregion

        #region EntityAttributeCustomer

        /// <summary>
        /// Get the entity idcurrency
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static int GetEntityIDCurrency(int iIDEntity)
        {
            return GetEntityIDCurrency(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Get the entity idcurrency
        /// </summary>
        /// <param name="db"></param>
        /// <param name="iIDEntity"></param>
        /// <returns></returns>
        public static int GetEntityIDCurrency(Database db, int iIDEntity)
        {
            DbCommand dbCommand = db.GetSqlStringCommand(
                "select " +
                "   isnull(IDCurrency, " +
                "         (select IDCurrency from Entity where [IDEntity] = (select min([IDEntity]) from AttributeProprietary))) " +
                "   from Entity where [IDEntity] = " + OBROTRA.Util.Converter.ToStr(iIDEntity));

            // ExecuteScalar returns null when no row exists and DBNull when both currencies are
            // null; both are handed to Converter.ToInt.
            object o = db.ExecuteScalar(dbCommand);
            return OBROTRA.Util.Converter.ToInt(o);
        }


        #endregion

        #region Check entity role

        /// <summary>
        /// Check if entity can remove its role
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader CanRemoveEntityRole(int IDEntity)
        {
            return CanRemoveEntityRole(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Check if entity can remove its role
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader CanRemoveEntityRole(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityCanRemoveRole");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);

            // The reader belongs to the caller, who must dispose of it.
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Check if entity cannot remove its role
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader WhyCannotRemoveRole(int IDEntity)
        {
            return WhyCannotRemoveRole(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Check if entity cannot remove its role
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader WhyCannotRemoveRole(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityCanRemoveRoleWhyNot");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);

            // The reader belongs to the caller, who must dispose of it.
            return SQLExecuteReader(db, dbCommand);
        }

        #endregion        

        #region KLlaborCustumer

        /// <summary>
        /// Return Customer Manager where client is a labor contract
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static int GetCustomerManagerByClientID(int IDEntity)
        {
            return GetCustomerManagerByClientID(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Return Customer Manager where client is a labor contract
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static int GetCustomerManagerByClientID(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spGetCustomerManagerByClientID");
            SPAddInParameter(db, dbCommand, "@ClientID", IDEntity);

            // The first value of the result is returned through SQLExecuteScalar as an int.
            return SQLExecuteScalar(db, dbCommand);
        }
        #endregion

        #region  SubstituteCustomerManager

        /// <summary>
        /// Get Substitute Customer Manager By IDEntity
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static int GetCustomerSubstituteManagerByIDEntity(int IDEntity)
        {
            return GetCustomerSubstituteManagerByIDEntity(_dbOBROTRA, IDEntity);
        }
        /// <summary>
        /// Get Substitute Customer Manager By IDEntity
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static int GetCustomerSubstituteManagerByIDEntity(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spGetCustomerSubstituteManagerByIDEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);

            // Returns the first value of the procedure's result as an int.
            return SQLExecuteScalar(db, dbCommand);
        }

        #endregion

        #region AddinGetInformation

        /// <summary>
        /// Get Entity Attributes By ID
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader GetEntityAttributesByID(int IDEntity)
        {
            return GetEntityAttributesByID(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Get Entity Attributes By ID
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader GetEntityAttributesByID(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spAddinEntityGetAttributesById");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);            

            // The reader belongs to the caller, who must dispose of it.
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// get the entity name by id
        /// </summary>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader GetEntityNameByID(int IDEntity)
        {
            return GetEntityNameByID(_dbOBROTRA, IDEntity);
        }
        /// <summary>
        /// get the entity name by id
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDEntity"></param>
        /// <returns></returns>
        public static IDataReader GetEntityNameByID(Database db, int IDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spAddinEntityGetNameByID");
            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);

            // The reader belongs to the caller, who must dispose of it.
            return SQLExecuteReader(db, dbCommand);
        }

        #endregion

        #region CheckStartup
        /// <summary>
        /// Check the startup proprietary data
        /// </summary>
        /// <returns></returns>
        public static IDataReader CheckStartupProprietaryData(OBROTRAMessage oMessage)
        {
            return CheckStartupProprietaryData(_dbOBROTRA, oMessage);
        }

        /// <summary>
        /// Check the startup proprietary data
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns> 
        public static IDataReader CheckStartupProprietaryData(Database db, OBROTRAMessage oMessage)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityProprietaryCheckStartupData");
            // Only the database and no parameters reach the procedure.
            return SQLExecuteReader(db, dbCommand);
        }
        #endregion

        #region EntityAttribute

        /// <summary>
        /// Gets the ID entity by ID Customer
        /// </summary>
        /// <param name="IDCustomer"></param>
        /// <returns></returns>
        public static int GetIDEntityByIDCustomer(int IDCustomer)
        {
            return GetIDEntityByIDCustomer(_dbOBROTRA, IDCustomer);
        }

        /// <summary>
        /// Gets the ID entity by ID Customer
        /// </summary>
        /// <param name="db"></param>
        /// <param name="IDCustomer"></param>
        /// <returns></returns>
        public static int GetIDEntityByIDCustomer(Database db, int IDCustomer)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetIDEntityByIDCustomer");
            SPAddInParameter(db, dbCommand, "@IDEntityCustomer", IDCustomer);

            // Returns the first value of the procedure's result as an int.
            return SQLExecuteScalar(db, dbCommand);
        }

        #endregion

        #region KLCustomerAlert

        /// <summary>
        /// Update Alerts
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDAlert"></param>
        /// <param name="bActive"></param>
        /// <param name="bSendToCustomer"></param>
        /// <param name="iIDUser"></param>
        /// <param name="email"></param>
        public static void UpdateAlerts(int iIDEntity, int iIDAlert, bool bActive, bool bSendToCustomer, int iIDUser, string email)
        {
            // Runs outside any transaction.
            UpdateAlerts(_dbOBROTRA, null, iIDEntity, iIDAlert, bActive, bSendToCustomer, iIDUser, email);
        }
        /// <summary>
        /// Update Alerts
        /// </summary>
        /// <param name="db"></param>
        /// <param name="dbTransaction"></param>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDAlert"></param>
        /// <param name="bActive"></param>
        /// <param name="bSendToCustomer"></param>
        /// <param name="iIDUser"></param>
        /// <param name="email"></param>
        public static void UpdateAlerts(Database db, DbTransaction dbTransaction, int iIDEntity, int iIDAlert, bool bActive, bool bSendToCustomer, int iIDUser, string email)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCustomerAlertsUpdate");

            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);
            db.AddInParameter(dbCommand, "@IDAlert", DbType.Int32, iIDAlert);
            db.AddInParameter(dbCommand, "@Active", DbType.Boolean, bActive);
            db.AddInParameter(dbCommand, "@SendToCustomer", DbType.Boolean, bSendToCustomer);
            db.AddInParameter(dbCommand, "@ModifiedByUser", DbType.Int32, iIDUser);
            db.AddInParameter(dbCommand, "@Email", DbType.String, email);


            // A null transaction runs the update on its own connection. Otherwise the update joins
            // the caller's transaction, which decides the commit.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Insert Alerts
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDAlert"></param>
        /// <param name="bActive"></param>
        /// <param name="bSendToCustomer"></param>
        /// <param name="iIDUser"></param>
        /// <param name="email"></param>
        public static void InsertAlerts(int iIDEntity, int iIDAlert, bool bActive, bool bSendToCustomer, int iIDUser, string email)
        {
            // Runs outside any transaction; the overload that takes a Database and a transaction
            // lives in another part of this class.
            InsertAlerts(_dbOBROTRA, null, iIDEntity, iIDAlert, bActive, bSendToCustomer, iIDUser, email);
        }
        #endregion
    }
}
