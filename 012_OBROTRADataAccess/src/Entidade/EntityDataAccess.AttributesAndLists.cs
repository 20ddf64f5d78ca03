/*
 * Reads and deletes per-role data of entities, and lists the lookup tables around them (address,
 * phone, mail, communication, customer and jurist types), mostly through SQL Server stored
 * procedures. Most operations come as a pair of static methods. The short overload binds the
 * class-level _dbOBROTRA and forwards. The other overload takes an explicit Database, and for
 * deletes an optional DbTransaction, so a caller can target another database or enlist the call in
 * its own transaction. Commands are built either as EXECUTE text with the id appended and passed
 * to the base-class helpers, or as stored-procedure DbCommands whose named parameters are added
 * through SPAddInParameter. Most reads return either an open IDataReader, which the caller must
 * close, or a filled DataSet.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace OBROTRA.DataAccess.Entidade
{
    /// <summary>
    ///  ENTIDADE e seus tipos (ATRIBUTOS) --- EntityDataAccess.cs
    /// </summary>
    public partial class EntityDataAccess : BaseDataAccess
    {
        //- Address --------------------------------------------------------------
        #region
        public static IDataReader GetAllAddressesByIDEntity( Database db, int iIDEntity )
        {
            // The call is built as text, with the procedure name followed by the id. For iIDEntity
            // 42 the string is " EXECUTE spEntityAddressGetAllByIDEntity 42" plus a line break.
            // The trailing space kept by Append separates the procedure name from the number.
            StringBuilder sSql = new StringBuilder();
            sSql.Append(" EXECUTE spEntityAddressGetAllByIDEntity ");
            sSql.AppendLine(iIDEntity.ToString());
            // The caller owns the returned IDataReader and must close or dispose it after reading.
            // Until then the reader keeps its result open.
            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion

        //- CommunicationType --------------------------------------------------------------
        #region Comunicação


        public static IDataReader GetAllCommunicationTypes()
        {
            // Every overload without a Database argument in this class forwards to its sibling
            // with the class-level _dbOBROTRA. Code that must read from another database calls the
            // Database overload directly.
            return GetAllCommunicationTypes(_dbOBROTRA);
        }

        public static IDataReader GetAllCommunicationTypes(Database db)
        {
            StringBuilder sSql = new StringBuilder();
            // Unlike most lookups here, this is an inline SELECT rather than a stored procedure.
            // The result columns are exactly IDEntityCommunicationType and CommunicationType, in
            // that order. There is no ORDER BY, so row order is whatever the server returns.
            sSql.AppendLine(" SELECT IDEntityCommunicationType, CommunicationType ");
            sSql.AppendLine(" FROM EntityCommunicationType ");

            // No parameters are involved, so the text is executed exactly as built above.
            return SQLExecuteReader(db, sSql.ToString());
        }

        #endregion comunicação

        //- Entity -------------------------------------------------------------
        /// <summary>
        /// Lista todas os tipos de papeis de todos as entidades que estão associadas a 
        /// uma entidade. Essa consulta pega todos os tipos de entidades e verifca se as
        /// mesmas estão associadas a entidade passada como parametro. Se foreto encontrado
        /// IDEntity na tabela entity esse id aparecerá no resultados
        /// </summary>
        #region

        public static IDataReader GetRolesOfEntity(Int32 iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetRolesOfEntity(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetRolesOfEntity(Database db, Int32 iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The square brackets quote the procedure name as an identifier. The entity id is
            // appended as the procedure's only positional argument.
            sSql.Append(" EXECUTE [spEntityGetRolesOfEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());

        }
        #endregion

        #region CRUD por tipo de entidade

        #region [ Jurist ]

        #region

        public static IDataReader GetJuristAttributesByID( int iIDEntity)
        {
            // Each role region below (jurist, customer, judge, expert, witness, court, employee,
            // potential customer, supplier, consultant) has the same shape: a default-database
            // overload, plus an overload that appends the id to an EXECUTE of that role's own
            // attribute procedure.
            return GetJuristAttributesByID(_dbOBROTRA,iIDEntity );
        }

        public static IDataReader GetJuristAttributesByID( Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The jurist attribute procedure is called with the entity id as a literal argument,
            // not as a named parameter.
            sSql.Append(" EXECUTE [spEntityGetAttributeJuristByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }

        /// <summary>
        /// Jurist objectives come from their own procedure rather than from
        /// GetJuristAttributesByID, though both take the same entity id.
        /// </summary>
        public static IDataReader GetJuristObjectivesByID(int iIDEntity)
        {
            return GetJuristObjectivesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetJuristObjectivesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // Same text-building pattern as the attribute lookup. Only the procedure name differs.
            sSql.Append(" EXECUTE [spEntityGetJuristObjectivesByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());

        }
        #endregion

        #endregion
        #region [ Customer ]

        #region

        public static IDataReader GetCustomerAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetCustomerAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetCustomerAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            sSql.Append(" EXECUTE [spEntityGetAttributeCustomerByIDEntity] ");
            // AppendLine adds Environment.NewLine after the number. SQL Server treats it as
            // whitespace, so the command still ends with the id.
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }

        #endregion

        #endregion
        #region [ Judge ]

        #region

        public static IDataReader GetJudgeAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetJudgeAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetJudgeAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            sSql.Append(" EXECUTE [spEntityGetAttributeJudgeByIDEntity] ");
            // For an Int32, ToString gives only digits with an optional leading minus sign. For
            // example, an id of -7 becomes "-7" in the text and reaches the procedure as a
            // negative literal.
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        #endregion
        #region [ Expert ]

        #region

        public static IDataReader GetExpertAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetExpertAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetExpertAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // Only the procedure name changes from the other role lookups; the id is still
            // appended positionally.
            sSql.Append(" EXECUTE [spEntityGetAttributeExpertByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        #endregion
        #region [ Witness ]

        #region

        public static IDataReader GetWitnessAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetWitnessAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetWitnessAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The witness attribute procedure receives the id as its first positional argument.
            sSql.Append(" EXECUTE [spEntityGetAttributeWitnessByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        #endregion
        #region [ Court ]

        #region

        public static IDataReader GetCourtAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetCourtAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetCourtAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The court attribute procedure is reached through the same EXECUTE text form.
            sSql.Append(" EXECUTE [spEntityGetAttributeCourtByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        #endregion
        #region [ Employee ]

        #region

        public static IDataReader GetEmployeeAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetEmployeeAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetEmployeeAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The employee attribute procedure is reached through the same EXECUTE text form.
            sSql.Append(" EXECUTE [spEntityGetAttributeEmployeeByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }

        #endregion

        #endregion
        #region [ CustomerPotential ]

        #region

        public static IDataReader GetCustomerPotencialAttributesByID(int IDEntity)
        {
            // The parameter is named IDEntity here rather than iIDEntity; it carries the same
            // entity id.
            return GetCustomerPotencialAttributesByID(_dbOBROTRA, IDEntity);
        }

        public static IDataReader GetCustomerPotencialAttributesByID(Database db, int IDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The potential-customer attributes come from
            // spEntityGetAttributeCustomerPotentialByIDEntity, with the id appended positionally.
            sSql.Append(" EXECUTE [spEntityGetAttributeCustomerPotentialByIDEntity] ");
            sSql.AppendLine(IDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }

        #endregion

        #endregion
        #region [ Supplier ]
        #region

        public static IDataReader GetSupplierAttributesByID(Int32 IDEntity)
        {
            // Takes Int32, which is the same type as the int used by the other role lookups.
            return GetSupplierAttributesByID(_dbOBROTRA, IDEntity);
        }

        public static IDataReader GetSupplierAttributesByID(Database db, Int32 IDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The supplier attribute procedure is reached through the same EXECUTE text form.
            sSql.Append(" EXECUTE [spEntityGetAttributeSupplierByIDEntity] ");
            sSql.AppendLine(IDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        #endregion
        #region [ Consultant ]
        #region

        public static IDataReader GetConsultantAttributesByID(int iIDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetConsultantAttributesByID(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetConsultantAttributesByID(Database db, int iIDEntity)
        {
            StringBuilder sSql = new StringBuilder();

            // The consultant attribute procedure is reached through the same EXECUTE text form.
            sSql.Append(" EXECUTE [spEntityGetAttributeConsultantByIDEntity] ");
            sSql.AppendLine(iIDEntity.ToString());

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        #endregion

        #endregion

        //- AddressType --------------------------------------------------------------------
        #region
        public static IDataReader GetAllAddressTypes()
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetAllAddressTypes(_dbOBROTRA);
        }

        public static IDataReader GetAllAddressTypes(Database db)
        {
            // The procedure takes no argument, so a constant string replaces the StringBuilder
            // used elsewhere.
            string sSql = "EXECUTE [spEntityAddressTypesGetAll]";
            return SQLExecuteReader(db, sSql);
        }
        #endregion
        //- EmailType --------------------------------------------------------------------
        #region

        public static IDataReader GetAllEmailTypes()
        {
            return GetAllEmailTypes(_dbOBROTRA);
        }

        public static IDataReader GetAllEmailTypes(Database db)
        {
            StringBuilder sSql = new StringBuilder();

            // Called without arguments, so the result is not narrowed to any entity from this
            // side.
            sSql.Append(" EXECUTE [spEntityMailTypesGetAll] ");

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion
        //- PhoneType --------------------------------------------------------------------
        #region
        public static IDataReader GetAllPhoneTypes()
        {
            return GetAllPhoneTypes(_dbOBROTRA);
        }

        public static IDataReader GetAllPhoneTypes(Database db)
        {
            StringBuilder sSql = new StringBuilder();

            // Called without arguments, like the other type lookups.
            sSql.Append(" EXECUTE [spEntityPhoneTypesGetAll] ");

            return SQLExecuteReader(db, sSql.ToString());
        }
        #endregion

        #region [ Customer Type] - metodos de clientes
        public static DataSet GetAllCustomerType()
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetAllCustomerType(_dbOBROTRA);

        }
        public static DataSet GetAllCustomerType(Database db)
        {
            string sSql = " EXECUTE [spEntityCustomerTypeGetAll] ";

            // Returns a DataSet rather than a reader, so the caller receives an in-memory result
            // and has nothing left to close.
            return SQLExecuteDataSet(db, sSql);

        }
        #endregion
        #region [ metodos de funcionário
        //- Employee --------------------------------------------------------------
        #region
        public static DataSet GetAllEmployee()
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetAllEmployee(_dbOBROTRA);
        }
        public static DataSet GetAllEmployee(Database db)
        {
            string sSQL = " EXECUTE [spEntityListEmployeeAll] ";
            
            // The employee list is loaded into a DataSet through the same base helper as the
            // customer types.
            return SQLExecuteDataSet(db, sSQL);
        }
        #endregion
        #endregion
        #region [ Entity ] metodos de Entidade
        //- Entity --------------------------------------------------------------
        #region
        /// <summary>
        /// Retorna um dataSet com todas as entidades ativa no sistema
        /// </summary>
        public static DataSet GetAllEntity(int? idOrganizationTypeToExclude)
        {
            // Forwards to the Database overload with _dbOBROTRA; the nullable filter passes
            // through unchanged.
            return GetAllEntity(_dbOBROTRA,idOrganizationTypeToExclude);
        }
       
        /// <summary>
        /// Retorna um dataSet com todas as entidades ativa no sistema
        /// </summary>
        public static DataSet GetAllEntity(Database db, int? idOrganizationTypeToExclude)
        {
            // A stored-procedure command is used here so the nullable filter travels as a named
            // parameter. A null idOrganizationTypeToExclude is handed to SPAddInParameter as-is,
            // and that method decides how it is written to the command.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAll");
            SPAddInParameter(db, dbCommand, "@IDOrganizationTypeToExclude", idOrganizationTypeToExclude);

            // This overload uses the command-taking SQLExecuteDataSet, while the contact and role
            // lookups below call db.ExecuteDataSet directly.
            return SQLExecuteDataSet(db, dbCommand);
        }
        #endregion
        #endregion
        #region [ JuristType ] metodos para juristas
        //- JuristType ------------------------------------------------------------------
        #region
        public static DataSet GetAllJuristTypes()
        {
            return GetAllJuristTypes(_dbOBROTRA);
        }

        public static DataSet GetAllJuristTypes(Database db)
        {
            string sSql = " EXECUTE [spEntityJuristTypesGetAll] ";

            // Jurist types are loaded as a DataSet from EXECUTE text with no arguments.
            return SQLExecuteDataSet(db, sSql);
        }
        #endregion
        #endregion

        #region [ Contacts] metodos para contatos de uma entidade

        /// <summary>
        /// Retorna todos os contatos de uma entidade especifico.
        /// </summary>
        /// <param name="iIDEntity">Identificador na tabela entity.</param>
        /// <returns>Dataset com as informacoes da dos contatos da Entidade.</returns>
        public static DataSet GetAllContactsByIDEntity( int iIDEntity )
        {
            return GetAllContactsByIDEntity( _dbOBROTRA, iIDEntity );
        }

        /// <summary>
        /// Retorna todos os contatos de uma entidade especifico.
        /// </summary>
        /// <param name="iIDEntity">Identificador na tabela entity.</param>
        /// <returns>Dataset com as informacoes da dos contatos da Entidade.</returns>
        public static DataSet GetAllContactsByIDEntity(Database db, int iIDEntity)
        {
            // The contacts procedure receives the entity through the named parameter @IDEntity.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityContactsGetAllByIDEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            // The Enterprise Library ExecuteDataSet opens a connection, fills a DataSet from the
            // procedure's result and closes the connection before returning.
            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        //- Entity_Type_Role ------------------------------------------------------------
        #region
        public static DataSet GetAllEntityByRoleID(int iIDEntityRole)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetAllEntityByRoleID(_dbOBROTRA,iIDEntityRole);
        }
        public static DataSet GetAllEntityByRoleID(Database db,int iIDEntityRole)
        {
            // Selects by a single role id. GetAllEntityByRoleIDToTeam takes the same id but runs a
            // different procedure, spEntityGetAllByRoleToTeam, so the two are not interchangeable.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllByRole");
            SPAddInParameter(db,dbCommand, "@IDEntityRole", iIDEntityRole);

            return db.ExecuteDataSet(dbCommand);

           
        }
        public static DataSet GetAllEntityByRoleIDToTeam(int iIDEntityRole)
        {
            return GetAllEntityByRoleIDToTeam(_dbOBROTRA, iIDEntityRole);
        }
        public static DataSet GetAllEntityByRoleIDToTeam(Database db, int iIDEntityRole)
        {
            // Same parameter as GetAllEntityByRoleID, but a separate procedure.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllByRoleToTeam");
            SPAddInParameter(db,dbCommand, "@IDEntityRole", iIDEntityRole);

            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        //- Mail ------------------------------------------------------------------------
        #region
        public static DataSet GetAllEmails()
        {
            return GetAllEmails(_dbOBROTRA);
        }
        public static DataSet GetAllEmails(Database db)
        {
            // The command carries no parameters, so no entity or filter is passed from here.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllEmails");
            
            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region [ Entity OBROTRA links] receta os links da entidades OBROTRA

        /// <summary>
        /// Retorna os links de acessos a um OBROTRA do servidor ObroTra especifico
        /// </summary>
        public static IDataReader GetAllOBROTRAEntityLinks()
        {
            return GetAllOBROTRAEntityLinks(_dbOBROTRA);
        }

        public static IDataReader GetAllOBROTRAEntityLinks(Database db)
        {
            // No parameters are added; all link rows come from the procedure alone.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllOBROTRALinks");

            // The Enterprise Library ExecuteReader without a transaction ties the connection's
            // lifetime to the reader, so the caller must close the reader to release the
            // connection.
            return db.ExecuteReader(dbCommand);
        }
        #endregion

        #region [Hierarchy] Hierarquia de Entidades

        ///<summary>
        /// Retorna uma dataset contendo as entidades.
        /// </summary>
        public static DataSet GetAllEntityBySql(string sSql)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetAllEntityBySql(_dbOBROTRA, sSql);
        }
        /// <summary>
        /// Retorna uma dataset contendo as entidades.
        /// </summary>
        public static DataSet GetAllEntityBySql(Database db, string sSql)
        {
            // The text in sSql is executed exactly as given. Nothing here adds parameters, quoting
            // or a transaction.
            return SQLExecuteDataSet(db, sSql);
        }

        public static IDataReader GetAllEntityGroupedByDepartmentByEntity(int iIDEntity)
        {
            return GetAllEntityGroupedByDepartmentByEntity(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetAllEntityGroupedByDepartmentByEntity(Database db, int iIDEntity)
        {
            // Returns a reader grouped by department for the given entity. The caller must close
            // it, as with the other readers.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllEntityGroupedByDepartmentByEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            return db.ExecuteReader(dbCommand);
        }

        public static IDataReader GetAllEntityGroupedByRoleByEntity(int iIDEntity)
        {
            return GetAllEntityGroupedByRoleByEntity(_dbOBROTRA, iIDEntity);
        }

        public static IDataReader GetAllEntityGroupedByRoleByEntity(Database db, int iIDEntity)
        {
            // Same shape as the department grouping, but the rows come from the role-grouping
            // procedure.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllEntityGroupedByRoleByEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            return db.ExecuteReader(dbCommand);
        }
        #endregion


        public static IDataReader GetAllEntityContactsByEntity(int idEntity)
        {
            return GetAllEntityContactsByEntity(_dbOBROTRA, idEntity);
        }

        public static IDataReader GetAllEntityContactsByEntity(Database db, int idEntity)
        {
            // This reader comes from spEntityGetAllEntityContactByEntity. GetAllContactByEntity
            // and GetAllContactsByIDEntity call other procedures, so switching between them
            // changes the data returned.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllEntityContactByEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            return db.ExecuteReader(dbCommand);
        }
        /// <summary>
        /// Retorna dataset contendo as informações dos contatos da entidade passado como parametro
        /// </summary>
        public static DataSet GetAllContactByEntity(int iIDEntity)
        {
            return GetAllContactByEntity(_dbOBROTRA, iIDEntity);
        }
        public static DataSet GetAllContactByEntity( Database db, int iIDEntity )
        {
            // Same @IDEntity parameter as the reader version, but a different procedure and a
            // DataSet result.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllContactByEntity");
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            return db.ExecuteDataSet(dbCommand);
        }





        #region [ Atributos]

        #region [ apaga a entidade da tabela attributecustomer ]



        public static void DeleteEntityRoleCustomer(int iIDEntity)
        {
            // Passing null as the transaction makes the delete run on its own, outside any caller
            // transaction.
            DeleteEntityRoleCustomer(_dbOBROTRA, null, iIDEntity);
        }

        public static void DeleteEntityRoleCustomer(Database db, DbTransaction dbTransaction, int iIDEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeCustomerDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            

            // With a transaction, the command runs on that transaction's connection, so the delete
            // commits or rolls back together with the caller's other work. The transaction must
            // come from the same database as db.
            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributeemployee ]



        public static void DeleteEntityRoleEmployee(int iIDEntity)
        {
            // Runs without a transaction, like the other single-argument deletes.
            DeleteEntityRoleEmployee(_dbOBROTRA, null, iIDEntity);
        }

        public static void DeleteEntityRoleEmployee(Database db, DbTransaction dbTransaction, int iIDEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeEmployeeDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            

            // Same transaction choice as the customer delete.
            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributejudge ]



        public static void DeleteEntityRoleJudge(int iIDEntity)
        {
            // Runs without a transaction.
            DeleteEntityRoleJudge(_dbOBROTRA, null, iIDEntity);
        }

        public static void DeleteEntityRoleJudge(Database db, DbTransaction dbTransaction, int iIDEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeJudgeDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributeexpert ]



        public static void DeleteEntityRoleExpert(int iIDEntity)
        {
            // Runs without a transaction.
            DeleteEntityRoleExpert(_dbOBROTRA, null, iIDEntity);
        }

        public static void DeleteEntityRoleExpert(Database db, DbTransaction dbTransaction, int iIDEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeExpertDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

          

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributejurist ]



        public static void DeleteEntityRoleJurist(int iIDEntity, int idEntityRole)
        {
            // The jurist delete needs the role id too. Both ids are forwarded with no transaction.
            DeleteEntityRoleJurist(_dbOBROTRA, null, iIDEntity, idEntityRole);
        }

        public static void DeleteEntityRoleJurist(Database db, DbTransaction dbTransaction, int iIDEntity, int idEntityRole)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeJuristDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);
            // Unlike the other role deletes, the jurist procedure also receives @IDEntityRole, so
            // callers must supply both the entity and the role.
            SPAddInParameter(db, dbCommand, "@IDEntityRole", idEntityRole);

          

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributewitness ]



        public static void DeleteEntityRoleWitness(int iIDEntity)
        {
            // Runs without a transaction.
            DeleteEntityRoleWitness(_dbOBROTRA, null, iIDEntity);
        }

        public static void DeleteEntityRoleWitness(Database db, DbTransaction dbTransaction, int iIDEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeWitnessDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributecourt ]



        public static void DeleteEntityRoleCourt(int iIDEntity)
        {
            // Runs without a transaction.
            DeleteEntityRoleCourt(_dbOBROTRA, null, iIDEntity);
        }

        public static void DeleteEntityRoleCourt(Database db, DbTransaction dbTransaction, int iIDEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeCourtDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

           

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributecustomerpotential ]



        public static void DeleteEntityRoleCustomerPotencial(int IDEntity, int IDUser)
        {
            // Runs without a transaction; both the entity and the user id are forwarded.
            DeleteEntityRoleCustomerPotencial(_dbOBROTRA, null, IDEntity, IDUser);
        }

        public static void DeleteEntityRoleCustomerPotencial(Database db, DbTransaction dbTransaction, int IDEntity, int IDUser)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeCustomerPotentialDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
            // The potential-customer delete sends @IDUser alongside @IDEntity.
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributesupplier ]



        public static void DeleteEntityRoleSupplier(int idEntity, int idUser)
        {
            // Runs without a transaction.
            DeleteEntityRoleSupplier(_dbOBROTRA, null, idEntity,idUser);
        }

        public static void DeleteEntityRoleSupplier(Database db, DbTransaction dbTransaction, int IDEntity, int idUser )
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeSupplierDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
           

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }


        #endregion

        #region [ apaga a entidade da tabela attributeconsultant ]


        public static void DeleteEntityRoleConsultant(int idEntity, int idUser)
        {
            // Runs without a transaction.
            DeleteEntityRoleConsultant(_dbOBROTRA, null, idEntity,idUser);
        }

        public static void DeleteEntityRoleConsultant(Database db, DbTransaction dbTransaction, int idEntity, int idUser)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityAttributeConsultantDelete");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            if (dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
        }
        #endregion

        public static IDataReader GetInsurerAttributesByID(int idEntity)
        {
            return GetInsurerAttributesByID(_dbOBROTRA, idEntity);
        }

        public static IDataReader GetInsurerAttributesByID(Database db, int idEntity)
        {
            System.Data.Common.DbCommand dbCommand =
                db.GetStoredProcCommand("spEntityGetAttributeInsurerByIDEntity");

            SPAddInParameter(db, dbCommand, "@IDEntity", idEntity);

            // Unlike the other attribute getters, which append the id to EXECUTE text, the insurer
            // lookup builds a stored-procedure command with a named @IDEntity parameter and hands
            // that command to SQLExecuteReader.
            return SQLExecuteReader(db, dbCommand);
        }
        #endregion

        #region [ Trabalha com a tabela entitycollective ]

        public static DataSet GetAllEntityCollective()
        {
            return GetAllEntityCollective(_dbOBROTRA);
        }
        public static DataSet GetAllEntityCollective(Database db)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllCollective");

            // The collective list takes no parameters and is returned as a DataSet.
            return db.ExecuteDataSet(dbCommand);
        }
        #endregion

        #region [ Trabalha com a tabela AttributeProprietary ]

        public static Int32 GetEntityProprietaryID()
        {
            return GetEntityProprietaryID(_dbOBROTRA);
        }
        public static Int32 GetEntityProprietaryID(Database db)
        {
            StringBuilder sSql = new StringBuilder();
            // isnull maps an empty AttributeProprietary to -1. With no rows the subquery yields
            // NULL and the result is -1; with one row holding IDEntity 15 the result is 15. The
            // scalar subquery must find at most one row, because SQL Server raises an error when
            // it returns several.
            sSql.Append(" select isnull((SELECT [IDEntity] FROM AttributeProprietary),-1) AS [IDEntity] ");

            // The single IDEntity column is read back through SQLExecuteScalar.
            return SQLExecuteScalar(db, sSql.ToString());
        }
        #endregion

        #region [ CreateWebsite ] metodos para web site


        public static DataSet GetAllForCreateSite()
        {
            return GetAllForCreateSite(_dbOBROTRA);
        }

        public static DataSet GetAllForCreateSite(Database db)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityCustomerGetAllForCreateSite");

            // Loads the customers for site creation from a procedure without parameters.
            return db.ExecuteDataSet(dbCommand);
        }

        public static void UpdateURL( int iIDEntity, string sURL )
        {
            // Forwards to the Database overload with _dbOBROTRA. There is no transaction overload,
            // so the update always runs on its own.
            UpdateURL( _dbOBROTRA, iIDEntity, sURL );
        }

        public static void UpdateURL(Database db, int iIDEntity, string sURL)
        {
            // A parameterized text command updates only URLPortal, and only on the row whose
            // IDEntity matches. An id with no matching row changes nothing and raises no error.
            System.Data.Common.DbCommand dbCommand =
                db.GetSqlStringCommand(" Update [dbo].[Entity] set URLPortal = @URLPortal where [IDEntity] = @IDEntity");
            // A null URL is stored as an empty string rather than SQL NULL. After clearing,
            // readers of URLPortal see "" instead of DBNull.
            db.AddInParameter(dbCommand, "@URLPortal", DbType.String, sURL ?? string.Empty);
            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);

            db.ExecuteNonQuery(dbCommand);
        }

        #endregion

        #region [Methods for FolderDetails] Metodos para detalhe de processos jurídicos



        public static DataSet GetAllEntityByRolesIDInClause(string sInClauseRoles)
        {
           // The overload chain fills in what is missing: no filter becomes string.Empty and no
           // database becomes _dbOBROTRA. All four overloads end in the four-argument version.
           return GetAllEntityByRolesIDInClause(sInClauseRoles, string.Empty);
        }

        public static DataSet GetAllEntityByRolesIDInClause(string sInClauseRoles, string filter)
        {
            return GetAllEntityByRolesIDInClause(_dbOBROTRA, sInClauseRoles, filter);
        }
        public static DataSet GetAllEntityByRolesIDInClause(Database db, string sInClauseRoles)
        {
            return GetAllEntityByRolesIDInClause(db, sInClauseRoles, string.Empty);
        }
        public static DataSet GetAllEntityByRolesIDInClause(Database db, string sInClauseRoles,string filter)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllByInClauseRoles");
            // Turns IN-clause text into a comma-wrapped list. "(1, 2, 3)" becomes ",1, 2, 3)"
            // after the first Replace, ",1, 2, 3," after the second, and ",1,2,3," once spaces are
            // removed, so every id sits between commas. A null sInClauseRoles throws
            // NullReferenceException here.
            sInClauseRoles = sInClauseRoles.Replace('(', ',');
            sInClauseRoles = sInClauseRoles.Replace(')', ',');
            sInClauseRoles = sInClauseRoles.Replace(" ", string.Empty);
            SPAddInParameter(db, dbCommand, "@InClauseRoles", sInClauseRoles);
            // The filter is passed unchanged. The shorter overloads supply string.Empty.
            SPAddInParameter(db, dbCommand, "@Filter", filter);

            return db.ExecuteDataSet(dbCommand);


        }

        public static DataSet GetAllEntityByRolesIDInClauseAndNotInClauseID(string InClauseRoles, string NotInClauseID, bool? belongToOffice)
        {
            return GetAllEntityByRolesIDInClauseAndNotInClauseID(_dbOBROTRA,InClauseRoles, NotInClauseID, belongToOffice);
        }
        public static DataSet GetAllEntityByRolesIDInClauseAndNotInClauseID(Database db, string InClauseRoles, string NotInClauseID, bool? belongToOffice)
        {
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllByInClauseRolesAndNotInClauseID");
            // Unlike GetAllEntityByRolesIDInClause, no reshaping happens here: InClauseRoles and
            // NotInClauseID reach the procedure exactly as given, so callers must already supply
            // them in the form the procedure expects.
            SPAddInParameter(db, dbCommand, "@InClauseRoles", InClauseRoles);
            SPAddInParameter(db, dbCommand, "@NotInClauseID", NotInClauseID);
            // belongToOffice is nullable, and a null value is handed to SPAddInParameter as-is.
            SPAddInParameter(db, dbCommand, "@BelongToOffice", belongToOffice);

            return db.ExecuteDataSet(dbCommand);
        }



        public static DataSet GetAllEntityCustomerToWizard()
        {
            return GetAllEntityCustomerToWizard(_dbOBROTRA);
        }
        public static DataSet GetAllEntityCustomerToWizard(Database db)
        {
            // Loads the customers for the folder wizard with no parameters.
            System.Data.Common.DbCommand dbCommand = db.GetStoredProcCommand("spEntityGetAllCustomerToFolderWizard");

            return db.ExecuteDataSet(dbCommand);
        }



        public static DataSet GetAllFolderToInvoicingWizard(int IDEntity)
        {
            // Forwards to the Database overload with _dbOBROTRA.
            return GetAllFolderToInvoicingWizard(_dbOBROTRA, IDEntity);
        }

        #endregion
    }
}
