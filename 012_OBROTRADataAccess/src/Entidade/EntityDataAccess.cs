using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Entidade
{
    /// <summary>
    /// A camada de Acesso a Dados.
    /// </summary>
    public partial class EntityDataAccess : BaseDataAccess
    {
        #region Atributos
        /// <summary>
        /// Objeto do Acesso a Dados da BD de Configuração do OBROTRA
        /// </summary>
        private static Database _dbOBROTRA
        {
            // This resolves the connection on every access through ConnectionManager. The
            // overloads without a Database argument use it and run without a transaction.
            get { return Util.ConnectionManager.GetInstance().DBKSIInstance(); }
        }
        #endregion

        #region Métodos Estáticos (Métodos que não necessitam ser instânciados para serem auteráveis)

        /// <summary>
        /// Retorna os Tipos das Entidades
        /// </summary>
        /// <returns></returns>
        public static IDataReader GetAllEntityTypes()
        {
            return GetAllEntityTypes(_dbOBROTRA);
        }

        /// <summary>
        /// Retorna os Tipos das Entidades
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static IDataReader GetAllEntityTypes(Database db)
        {
            string SQL = "SELECT Type FROM EntityType";

            return SQLExecuteReader(db, SQL);
        }
        
        /// <summary>
        /// Retorna todas as Entidades de um determinado tipo
        /// </summary>
        /// <param name="EntityType">Tipo de Entidade</param>
        /// <returns>Retorna um IDreader com a informação correspondente</returns>
        public static IDataReader GetAllEntityByType(string EntityType)
        {
            return GetAllEntityByType(_dbOBROTRA, EntityType);
        }

        /// <summary>
        /// Retorna todas as Entidades de um determinado tipo
        /// </summary>
        /// <param name="EntityType">Tipo de Entidade</param>
        /// <returns>Retorna um IDreader com a informação correspondente</returns>
        public static IDataReader GetAllEntityByType(Database db, string EntityType)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("SELECT * FROM Entity ");
            sbSQL.Append("WHERE [IDEntity] IN ");
            sbSQL.Append("(SELECT [IDEntity] FROM EntityRoleEntity ");
            sbSQL.Append("WHERE IDEntityRole IN ");
            sbSQL.Append("(SELECT IDEntityRole FROM EntityRole ");
            sbSQL.Append("WHERE IDEntityType = (SELECT IDEntityType ");
            // The type name is matched as a quoted literal after its quotes are doubled. If more
            // than one EntityType row had this Type, the scalar subquery would raise an error.
            sbSQL.Append("FROM EntityType WHERE Type = '" + EscapeSqlLiteral(EntityType) + "')))");

            return SQLExecuteReader(db, sbSQL.ToString());
        }
        
        /// <summary>
        /// Selecciona na BD todos os roles definidos na tabela de Roles EntityRole
        /// </summary>
        /// <returns>Um DataSet com os roles existentes na BD</returns>
        public static DataSet DSGetAllEntityRole()
        {
            return DSGetAllEntityRole(_dbOBROTRA);
        }
        
        /// <summary>
        /// Selecciona na BD todos os roles definidos na tabela de Roles EntityRole
        /// </summary>
        /// <param name="db">Base de dados</param>
        /// <returns>Um DataSet com os roles existentes na BD</returns>
        public static DataSet DSGetAllEntityRole(Database db)
        {
            // Only roles flagged active are returned here. spEntityRoleGetAll in GetAllEntityRole
            // may apply a different filter.
            string SQL = "SELECT Role, IDEntityRole FROM EntityRole WHERE IsActive='True'";

            return SQLExecuteDataSet(db, SQL);
        }

        /// <summary>
        /// Retorna na BD todos os roles definidos na tabela de Roles EntityRole
        /// </summary>
        /// <returns>Um IDataReader com os roles existentes na BD</returns>
        public static IDataReader GetAllEntityRole()
        {
            return GetAllEntityRole(_dbOBROTRA);
        }
        
        /// <summary>
        /// Retorna na BD todos os roles definidos na tabela de Roles EntityRole
        /// </summary>
        /// <param name="db">Base de dados</param>
        /// <returns>Um IDataReader com os roles existentes na BD</returns>
        public static IDataReader GetAllEntityRole(Database db)
        {
            string SQL = "EXECUTE spEntityRoleGetAll";

            return SQLExecuteReader(db, SQL);
        }

        /// <summary>
        /// Retorna todas as Entidades de um Papel(Role) e id's especificos
        /// </summary>
        /// <param name="EntityRole"> Role </param>
        /// <param name="IDEntityRole"> TipoRole </param>
        /// <returns> Retorna um DataSet com toda a informação encontrada</returns>
        public static DataSet GetAllEntityByRole(string EntityRole, int IDEntityRole)
        {
            return GetAllEntityByRole(_dbOBROTRA, EntityRole, IDEntityRole);
        }
        
        /// <summary>
        /// Retorna todas as Entidades de um Papel(Role) e id's especificos
        /// </summary>
        /// <param name="EntityRole"> Role </param>
        /// <param name="IDEntityType"> TipoRole </param>
        /// <returns> Retorna um DataSet com toda a informação encontrada</returns>
        public static DataSet GetAllEntityByRole(Database db, string EntityRole, int IDEntityType)
        {
            string sGeneralInformation = "";
            string sEntityType = "";
            string sWHERE = "";

            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("select e.[IDEntity], ");
            sbSQL.Append("e.name, ");
            sbSQL.Append("c.Country, ");
            sbSQL.Append("ect.telephone, ");
            sbSQL.Append("ect.CellPhoneNumber, ");
            sbSQL.Append("ect.email, ");
            sbSQL.Append("p.profession, ");
            sbSQL.Append("ea.Address ");

            // Each known role type adds one type-specific column from its Attribute table, aliased
            // x, and RIGHT JOINs that table. Only entities with a row there are returned, together
            // with attribute rows that have no matching entity.
            switch (IDEntityType)
            {
                case (int)Enumerados.RoleType.AttributeCustomer:
                    sGeneralInformation = " , x.IDClientType ";
                    sEntityType = " AttributeCustomer ";
                    break;
                case (int)Enumerados.RoleType.AttributeSupplier:
                    sGeneralInformation = " , x.IDActivity ";
                    sEntityType = " AttributeSupplier ";
                    break;
                case (int)Enumerados.RoleType.AttributeJurist:
                    sGeneralInformation = " , x.ProfessionalName ";
                    sEntityType =  " AttributeJurist ";
                    break;
                case (int)Enumerados.RoleType.AttributeCourt:
                    sGeneralInformation = " , x.Relation ";
                    sEntityType = " AttributeCourt ";
                    break;
                case (int)Enumerados.RoleType.AttributeWarehouse:
                    sGeneralInformation = " , x.Observaton ";
                    sEntityType = " AttributeWarehouse ";
                    break;
                case (int)Enumerados.RoleType.AttributeVersus:
                    sGeneralInformation = " , x.CivilStatus ";
                    sEntityType = " AttributeVersus ";
                    break;                                  
                case (int)Enumerados.RoleType.AttributeWitness:
                    sGeneralInformation = " , x.Quality ";
                    sEntityType = " AttributeWitness ";
                    break;
                case (int)Enumerados.RoleType.AttributeEmployee:
                    sGeneralInformation = " , x.InternalReference ";
                    sEntityType = " AttributeEmployee ";
                    break;
                case (int)Enumerados.RoleType.AttributeBank:
                    sGeneralInformation = " , x.Description ";
                    sEntityType = " AttributeBank ";
                    break;
                case (int)Enumerados.RoleType.AttributeEntityBiling:
                    // Default is a reserved word in SQL Server, so the column must stay bracketed.
                    sGeneralInformation = " , x.[Default] ";
                    sEntityType = " AttributeEntityBiling ";
                    break;
                case (int)Enumerados.RoleType.AttributePatient:
                    // Patients are the only case that adds two columns.
                    sGeneralInformation = " , x.SnsNumber, x.RegistrationDate ";
                    sEntityType = " AttributePatient ";
                    break;
                // An unrecognised id gets no attribute join. Entities are then filtered by
                // IDEntityType through EntityRoleEntity and EntityRole. The right join inside the
                // subquery only adds rows whose IDEntity is NULL, which the IN test never matches.
                default:
                    // IDEntityType is an int, so concatenating it cannot break the quoting of the
                    // statement.
                    sWHERE = "where e.[IDEntity] IN ( select e2.[IDEntity] From Entity e2 left join EntityRoleEntity ere2 ON e2.[identity] = ere2.[identity] right join EntityRole er2 ON er2.IDEntityRole = ere2.IDEntityRole where er2.IDEntityType = " + IDEntityType + ")";
                    break;
            }
             
            sbSQL.Append(sGeneralInformation);
            sbSQL.Append(" FROM Entity e ");
            // sEntityType and sWHERE are mutually exclusive. The switch sets exactly one of them,
            // and the FROM clause takes either the attribute join or the WHERE filter.
            if (sEntityType != "")
            {
                sbSQL.Append("RIGHT JOIN ");
                sbSQL.Append(sEntityType);
                sbSQL.Append("  as x on e.[IDEntity] = x.[IDEntity] ");
            }

            // Left joins keep entities that have no country, contact, profession or address. An
            // entity with several EntityContact rows appears once per contact.
            sbSQL.Append("left join Country c ON e.IDCountry = c.idcountry ");
            sbSQL.Append("left join EntityContact ect ON ect.[IDEntity] = e.[IDEntity] ");
            sbSQL.Append("left join Profession p ON p.IDProfession = ect.IDProfession ");
            sbSQL.Append("left join EntityAddress ea ON ea.IDEntityAddress = ect.IDEntityAddress ");

            if (sWHERE != "")
            {
                sbSQL.Append(sWHERE);
            }
            return SQLExecuteDataSet(db, sbSQL.ToString());
        }

        /// <summary>
        /// Retorna de uma Entidade específica
        /// </summary>
        /// <param name="IDEntity"> id da Entidade </param>
        /// <returns> Retorna um IDataReader com toda a informação encontrada</returns>
        public static IDataReader GetEntityByID(int IDEntity)
        {
            return GetEntityByID(_dbOBROTRA, IDEntity);
        }

        /// <summary>
        /// Retorna de uma Entidade específica
        /// </summary>
        /// <param name="IDEntity"> id da Entidade </param>
        /// <returns> Retorna um IDataReader com toda a informação encontrada</returns>
        public static IDataReader GetEntityByID(Database db, int IDEntity)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("EXECUTE spEntityGetByID ");
            sbSQL.Append(IDEntity);

            return SQLExecuteReader(db, sbSQL.ToString());
        }
        
        /// <summary>
        /// Retorna o tipo consoante um determinado Role
        /// </summary>
        /// <param name="Role">Role a ser consultado</param>
        /// <returns>Retorna o tipo do Role</returns>
        public static string GetTypeByRole(int Role)
        {
            // GetTypeByRole always reads from the default database connection, not the one passed
            // to the calling method. It assumes exactly one row, because GetString(0) fails if the
            // role has no type.
            string sSQL = "select Type from EntityType WHERE IDEntityType = (select IDEntityType FROM EntityRole WHERE IDEntityRole = " + Role + ")";

            IDataReader oReader = SQLExecuteReader(_dbOBROTRA, sSQL);
            // The return value of Read() is not checked, so an unknown role surfaces as an
            // exception from GetString rather than as an empty result.
            oReader.Read();
            string sType = oReader.GetString(0);
            oReader.Close();
            return sType;
        }

        /// <summary>
        /// Retorna o Tipo de Entidade consoante um determinado Role
        /// </summary>
        /// <param name="Role">Role a ser consultado</param>
        /// <returns>Retorna o tipo do Role</returns>
        public static int GetIDTypeByRole(int Role)
        {
            return GetIDTypeByRole(_dbOBROTRA, Role);
        }
        
        /// <summary>
        /// Retorna o Tipo de Entidade consoante um determinado Role
        /// </summary>
        /// <param name="Role">Role a ser consultado</param>
        /// <returns>Retorna o tipo do Role</returns>
        public static int GetIDTypeByRole(Database db, int Role)
        {
            // This returns the IDEntityType of the role's type, or the value SQLExecuteScalar
            // yields when no row matches.
            string sSQL = "select IDEntityType from EntityType WHERE IDEntityType = " +
                          "(select IDEntityType FROM EntityRole WHERE IDEntityRole = " +
                          Role + ")";

            return SQLExecuteScalar(db, sSQL);
        }

        /// <summary>
        /// Inserir uma Entidade
        /// </summary>
        /// <param name="database">Base de dados</param>
        /// <param name="dbTransaction">Transação</param>
        /// <param name="IDRole"></param>
        /// <param name="IDCountry"></param>
        /// <param name="IDCurrency"></param>
        /// <param name="Name"></param>
        /// <param name="AssociatedFile"></param>
        /// <param name="VATNumber"></param>
        /// <param name="IDUser"></param>
        /// <param name="Date"></param>
        /// <param name="Address"></param>
        /// <param name="Local"></param>
        /// <param name="CellPhoneNumber"></param>
        /// <param name="IdentificationNumber"></param>
        /// <param name="PassportNumber"></param>
        /// <param name="DateOfBirth"></param>
        /// <returns> Retorna o id da entidade inserida, caso o processo seja realizado com sucesso.</returns>
        public static Int32 InsertEntity(Database database, DbTransaction dbTransaction, Int32 IDRole, Int32 IDCountry, Int32 IDCurrency,
        String Name, Boolean AssociatedFile, String VATNumber, Int32 IDUser, DateTime Date,
        String Address, String Local, String CellPhoneNumber, String IdentificationNumber, String PassportNumber, DateTime DateOfBirth)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("INSERT INTO [Entity] ( ");
            sbSQL.Append("[IDCountry], ");
            sbSQL.Append("[IDCurrency], ");
            sbSQL.Append("[Name],");
            sbSQL.Append("[VATNumber],");
            sbSQL.Append(" [CreatedByUser],[CreateDate])VALUES ( ");
            // Zero for IDCountry or IDCurrency, and an empty Name or VATNumber, are stored as SQL
            // NULL. A null Name or VATNumber fails the comparison with "" and goes to
            // EscapeSqlLiteral, which returns null, so an empty quoted literal is written.
            if (IDCountry == 0)
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append(IDCountry + ", ");
            }
            if (IDCurrency == 0)
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append(IDCurrency + ", ");
            }
            if (Name == "")
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append("'" + EscapeSqlLiteral(Name) + "', ");
            }
            if (VATNumber == "")
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append("'" + EscapeSqlLiteral(VATNumber) + "', ");
            }
            sbSQL.Append(IDUser + ", ");
            sbSQL.Append(" '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "') ");
            // @@IDENTITY returns the last identity generated in the session, including one from a
            // trigger fired by this INSERT. Appending the SELECT to the same batch makes the
            // scalar result the new IDEntity that the dependent rows below are keyed on.
            sbSQL.Append(" select cast(@@IDENTITY as int)");

            Int32 IDInsertedEntity;

            if(dbTransaction != null)
                IDInsertedEntity = SQLExecuteScalar(database, dbTransaction, sbSQL.ToString());
            else
                IDInsertedEntity = SQLExecuteScalar(database, sbSQL.ToString());

            // The role link, the address and the contact are written in this order because
            // EntityContact needs both the entity id and the address id. Each step uses the same
            // transaction, or none if dbTransaction is null, so without a transaction a failure
            // part way through leaves the earlier rows committed.
            InsertEntityRoleEntity(database, dbTransaction, IDUser, Date, IDRole, IDInsertedEntity);
            // sbSQL is passed by ref and replaced inside each helper, so after these calls it no
            // longer holds the Entity INSERT.
            Int32 IDInsertedAddress = InsertEntityAddress(database, dbTransaction, IDUser, Date, Address, Local, ref sbSQL);
            InsertEntityContact(database, dbTransaction, IDUser, Date, CellPhoneNumber, IdentificationNumber, PassportNumber, ref DateOfBirth, ref sbSQL, IDInsertedEntity, IDInsertedAddress);
            return IDInsertedEntity;
        }
        
        /// <summary>
        /// Inserir informação de contacto de uma Entidade
        /// </summary>
        /// <param name="IDUser"> id do Utilizador que irá ser criado</param>
        /// <param name="Date"> Data de criação</param>
        /// <param name="CellPhoneNumber"> Número de Telemovel </param>
        /// <param name="IdentificationNumber"> Bilhete de Identidade </param>
        /// <param name="PassportNumber"> Passaporte </param>
        /// <param name="DateOfBirth"> Data de Nascimento</param>        
        /// <param name="sbSQL"> Query </param>
        private static void InsertEntityContact(Database database, DbTransaction dbTransaction, Int32 IDUser, DateTime Date, String CellPhoneNumber, String IdentificationNumber, String PassportNumber, ref DateTime DateOfBirth, ref System.Text.StringBuilder sbSQL, int IDInsertedEntity, Int32 IDInsertedAddress)
        {
            sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("INSERT INTO EntityContact ([IDEntity], IDEntityAddress, cellPhoneNumber, ");
            sbSQL.Append("IdentificationNumber, PassportNumber, DateOfBirth, ");
            sbSQL.Append("[CreatedByUser], [CreateDate]) VALUES( ");
            sbSQL.Append(IDInsertedEntity + ", ");
            // IDInsertedAddress must come from InsertEntityAddress in the same unit of work so the
            // contact points at the new address.
            sbSQL.Append(IDInsertedAddress + ", ");
            sbSQL.Append("'" + EscapeSqlLiteral(CellPhoneNumber) + "', ");

            // Null or empty identification and passport numbers become NULL, and DateTime.MinValue
            // marks a missing date of birth. CellPhoneNumber is always quoted, so a null becomes
            // an empty literal.
            if (IdentificationNumber == null || IdentificationNumber == "")
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append("'" + EscapeSqlLiteral(IdentificationNumber) + "', ");
            }

            if (PassportNumber == null || PassportNumber == "")
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append("'" + EscapeSqlLiteral(PassportNumber) + "', ");
            }

            if (DateOfBirth == DateTime.MinValue)
            {
                sbSQL.Append("NULL, ");
            }
            else
            {
                sbSQL.Append(" '" + OBROTRA.Util.DBUtils.FormatDate(DateOfBirth) + "', ");
            }
            sbSQL.Append(IDUser + ", ");
            sbSQL.Append("'" + OBROTRA.Util.DBUtils.FormatDate(Date) + "')");

            if (dbTransaction != null)
                SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
            else
                SQLExecuteNonQuery(database, sbSQL.ToString());
        }
                
        /// <summary>
        /// Inserir informação da morada de uma Entidade
        /// </summary>
        /// <param name="IDUser"> id do Utilizador que irá ser criado</param>
        /// <param name="Date"> Data de criação</param>
        /// <param name="Address"> Endereço da Morada</param>
        /// <param name="Local"> Local da Morada</param>
        /// <param name="sbSQL">Query </param>
        private static Int32 InsertEntityAddress(Database database, DbTransaction dbTransaction, Int32 IDUser, DateTime Date, String Address, String Local, ref System.Text.StringBuilder sbSQL)
        {
            sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("INSERT INTO EntityAddress (Address, [Local], ");
            sbSQL.Append("[CreatedByUser], [CreateDate]) VALUES( ");
            sbSQL.Append("'" + EscapeSqlLiteral(Address) + "', ");
            sbSQL.Append("'" + EscapeSqlLiteral(Local) + "', ");
            sbSQL.Append(IDUser + ", ");
            sbSQL.Append(" '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "') ");
            // The new address id is returned so the contact row can reference it.
            sbSQL.Append(" select cast(@@IDENTITY as int)");

            Int32 IDInsertedAddress;

            if (dbTransaction != null )
                IDInsertedAddress = SQLExecuteScalar(database, dbTransaction, sbSQL.ToString());
            else
                IDInsertedAddress = SQLExecuteScalar(database, sbSQL.ToString());

            return IDInsertedAddress;
        }
        
        /// <summary>
        /// Inserir na ligação entre Entidade e Role
        /// </summary>
        /// <param name="database">Base de dados</param>
        /// <param name="dbTransaction">Transação</param>
        /// <param name="IDUser">Utilizador</param>
        /// <param name="Date">Data de criação</param>
        /// <param name="IDRole">ID do Role</param>
        /// <param name="IDInsertedEntity">ID da entidade a associar ao Role</param>
        public static void InsertEntityRoleEntity(Database database, DbTransaction dbTransaction, Int32 IDUser, DateTime Date, Int32 IDRole, Int32 IDInsertedEntity)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            // The IF NOT EXISTS guard makes this insert idempotent. Calling it twice with the same
            // entity and role leaves a single EntityRoleEntity row instead of a duplicate or a key
            // violation.
            sbSQL.Append("IF (NOT EXISTS(SELECT * FROM [dbo].[EntityRoleEntity] WHERE [IDEntity] = " + IDInsertedEntity + " AND [IDEntityRole] = " + IDRole + "))");
            sbSQL.Append(Environment.NewLine);
            sbSQL.Append("BEGIN");
            sbSQL.Append(Environment.NewLine);
            sbSQL.Append("INSERT INTO EntityRoleEntity ([IDEntity], IDEntityRole, ");
            sbSQL.Append("[CreatedByUser],[CreateDate]) VALUES( ");
            sbSQL.Append(IDInsertedEntity + ", ");
            sbSQL.Append(IDRole + ", ");
            sbSQL.Append(IDUser + ", ");
            sbSQL.Append(" '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "')");
            sbSQL.Append(Environment.NewLine);
            sbSQL.Append(" END");

            if (dbTransaction != null)
                SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
            else
                SQLExecuteNonQuery(database, sbSQL.ToString());
        }
        
        /// <summary>
        /// Inserir informação de um Advogado
        /// </summary>
        /// <param name="database"></param>
        /// <param name="IDEntity"> id da Entidade que irá receber estra informação</param>
        /// <param name="ProfessionalName"> Nome Profissional </param>
        /// <param name="IDUser"> id do Utilizador que irá ser criado</param>
        /// <param name="Date"> Data de criação</param>
        public static void InsertLawyer(Database database, DbTransaction dbTransaction, Int32 IDEntity, String ProfessionalName,
                                        Int32 IDUser, DateTime Date)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("INSERT INTO AttributeJurist ([IDEntity], ProfessionalName, ");
            sbSQL.Append("[CreatedByUser],[CreateDate]) VALUES( ");
            // The opening quote for ProfessionalName is appended here and closed on the next line,
            // so both lines must change together.
            sbSQL.Append(IDEntity + ", '");
            sbSQL.Append(EscapeSqlLiteral(ProfessionalName) + "', ");
            sbSQL.Append(IDUser + ", ");
            sbSQL.Append(" '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "')");

            if (dbTransaction != null)
                SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
            else
                SQLExecuteNonQuery(database, sbSQL.ToString());
        }
        
        /// <summary>
        /// Remove as informações existentes acerca de uma entidade na base de dados
        /// </summary>
        /// <param name="IDEntity">id da Entidade a se remover</param>
        public static void DeleteEntity(Database database, DbTransaction dbTransaction, Int32 IDEntity)
        {

            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("DELETE FROM Entity ");
            // Rows in tables that reference this entity are not removed here. Whether the delete
            // succeeds depends on the database's foreign keys. It runs inside dbTransaction when one is given.
            sbSQL.Append("WHERE [IDEntity]  = " + IDEntity);

            if (dbTransaction != null)
                SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
            else
                SQLExecuteNonQuery(database, sbSQL.ToString());
        }

        /// <summary>
        /// Remove as informações existentes acerca de uma ligação entre uma entidade e um role
        /// </summary>
        /// <param name="IDEntity">id da Entidade a se remover</param>
        /// <param name="Role"></param>
        public static void DeleteEntityRoleEntity(Database database, DbTransaction dbTransaction, Int32 IDEntity, Int32 Role)
        {
            string sType;
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();

            sbSQL.Append("DELETE FROM EntityRoleEntity ");
            sbSQL.Append("WHERE [IDEntity] = " + IDEntity + " AND IDEntityRole = " + Role);

            // The link row is removed first, inside the caller's transaction. The attribute delete
            // below runs in the same transaction when one is given.
            SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());

            sbSQL = new System.Text.StringBuilder();

            // The role's type name picks the attribute table, so a type "Customer" deletes from
            // AttributeCustomer. The types "Responsible" and "Office" are excluded, so no
            // Attribute table is touched for them.
            sType = GetTypeByRole(Role);
            if (sType != "Responsible" && sType != "Office")
            {
                sbSQL.Append("DELETE FROM Attribute" + sType);
                sbSQL.Append(" WHERE [IDEntity] = " + IDEntity);

                if (dbTransaction != null)
                    SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
                else
                    SQLExecuteNonQuery(database, sbSQL.ToString());
            }
        }

        /// <summary>
        /// Remove as informações existentes acerca de uma morada e informações de contacto de uma entidade na base de dados
        /// Vai ser removido caso a entidade não seja transformada em ClientType
        /// </summary>
        /// <param name="IDEntity">id da Entidade a se remover</param>
        public static void DeleteEntityContact(Database database, DbTransaction dbTransaction, Int32 IDEntity)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("DELETE FROM EntityContact ");
            sbSQL.Append("WHERE [IDEntity]  = " + IDEntity);

            if (dbTransaction != null)
                SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
            else
                SQLExecuteNonQuery(database, sbSQL.ToString());
        }

        /// <summary>
        /// Retorna o número de Roles a que uma determinada Entidade está associada
        /// </summary>
        /// <param name="database">Base de dados</param>
        /// <param name="dbTransaction">Transação</param>
        /// <param name="IDEntity">Entidade</param>
        /// <returns>Retorna o número de Roles</returns>
        public static int GetNumberOfEntityRoles(Database database, DbTransaction dbTransaction, Int32 IDEntity)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
            sbSQL.Append("SELECT COUNT (*) FROM EntityRoleEntity ");
            sbSQL.Append("WHERE [IDEntity] = " + IDEntity);

            // COUNT(*) is zero for an entity with no roles. This runs in the caller's transaction,
            // so it sees uncommitted deletes made there.
            return SQLExecuteScalar(database, dbTransaction, sbSQL.ToString());
        }

        /// <summary>
        /// Alterar informações da Entidade
        /// </summary>
        /// <param name="database"></param>
        /// <param name="dbTransaction"></param>
        /// <param name="IDEntity"></param>
        /// <param name="IDRole"></param>
        /// <param name="IDCountry"></param>
        /// <param name="IDCurrency"></param>
        /// <param name="Name"></param>
        /// <param name="AssociatedFile"></param>
        /// <param name="VATNumber"></param>
        /// <param name="IDUser">id do Utilizador que irá ser criado</param>
        /// <param name="Date">Data de criação</param>
        /// <param name="Address"> Endereço da Morada</param>
        /// <param name="Local"> Local da Morada</param>
        /// <param name="CellPhoneNumber"> Número de Telemovel </param>
        /// <param name="IdentificationNumber"> Bilhete de Identidade </param>
        /// <param name="PassportNumber"> Passaporte </param>
        /// <param name="DateOfBirth"> Data de Nascimento</param> 
        public static void UpdateEntity(Database database, DbTransaction dbTransaction, Int32 IDEntity, Int32 IDRole, Int32 IDCountry, Int32 IDCurrency, String Name,
                                        Boolean AssociatedFile, String VATNumber, Int32 IDUser, DateTime Date, String Address, String Local,
                                        String CellPhoneNumber, String IdentificationNumber, String PassportNumber, DateTime DateOfBirth)
        {
            System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();

            sbSQL.Append("UPDATE Entity SET ");
            sbSQL.Append(" ModifiedByUser = " + IDUser);
            sbSQL.Append(", ModifyDate = '" + OBROTRA.Util.DBUtils.FormatDate(Date) + "'");
            // Zero for IDCountry or IDCurrency is stored as NULL, as InsertEntity does.
            sbSQL.Append(", IDCountry = " + (IDCountry == 0 ? "NULL" : IDCountry.ToString()));
            sbSQL.Append(", IDCurrency = " + (IDCurrency == 0 ? "NULL" : IDCurrency.ToString()));
            // A null Name or VATNumber leaves the column unchanged, while an empty string
            // overwrites it with ''.
            if (Name != null)
            {
                sbSQL.Append(", Name = '" + EscapeSqlLiteral(Name) + "' ");
            }
            // bool.ToString() yields 'True' or 'False', which SQL Server converts to a bit column.
            sbSQL.Append(", AssociatedFile = '" + AssociatedFile.ToString() + "' ");
            if (VATNumber != null)
            {
                sbSQL.Append(", VATNumber = '" + EscapeSqlLiteral(VATNumber) + "' ");
            }
            sbSQL.Append("WHERE [IDEntity] = " + IDEntity);

            if(dbTransaction != null)
                SQLExecuteNonQuery(database, dbTransaction, sbSQL.ToString());
            else
                SQLExecuteNonQuery(database, sbSQL.ToString());

            // The contact is updated before the address. The address id is then looked up from the
            // entity, so the address row updated is the one linked to the entity.
            UpdateEntityContact(database, dbTransaction, IDUser, IDEntity, ref Date, CellPhoneNumber, IdentificationNumber, PassportNumber, ref DateOfBirth, ref sbSQL);

            // This assumes the entity already has an address. What happens when none exists
            // depends on GetIDEntityAddressByIDEntity.
            int IDEntityAddress = GetIDEntityAddressByIDEntity(database, dbTransaction, IDEntity);
            UpdateEntityAddress(database, dbTransaction, IDUser, ref Date, Address, Local, ref sbSQL, IDEntityAddress);
        }
        
        /// <summary>
        /// Inserir ou alterar informações da Entidade na BD
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDCountry"></param>
        /// <param name="iIDCurrency"></param>
        /// <param name="iIDAccount"></param>
        /// <param name="sName"></param>
        /// <param name="sVATNumber"></param>
        /// <param name="sBranchOfficeFinance"></param>
        /// <param name="dtRegisterDate"></param>
        /// <param name="bIsActive"></param>
        /// <param name="iIDPreferredContact"></param>
        /// <param name="iIDPreferredAddress"></param>
        /// <param name="bIsPrivate"></param>
        /// <param name="sNotesEntity"></param>
        /// <param name="iSPSPortalAction"></param>
        /// <param name="sUrlPortal"></param>
        /// <param name="sUrlExternalPortal"></param>
        /// <param name="sShowAs"></param>
        /// <param name="iIDOrganizationType"></param>
        /// <param name="iIDLanguage"></param>
        /// <param name="iIDUser">id do Utilizador que irá ser criado</param>
        /// <param name="IDDistrict"></param>
        /// <param name="IDTownHall"></param>
        /// <param name="IDParish"></param>
        public static void UpdateEntity(Int32 iIDEntity, Int32 iIDCountry, Int32 iIDCurrency, Int32 iIDAccount,
            String sName, String sVATNumber, String sBranchOfficeFinance, DateTime dtRegisterDate,
            Boolean bIsActive, Int32 iIDPreferredContact, Int32 iIDPreferredAddress, Boolean bIsPrivate,
            String sNotesEntity, Int32 iSPSPortalAction, String sUrlPortal, String sUrlExternalPortal,
            String sShowAs, Int32 iIDOrganizationType, Int32 iIDLanguage, Int32 iIDUser,
            Int32 IDDistrict, Int32 IDTownHall, Int32 IDParish)
        {
            UpdateEntity(_dbOBROTRA, null, iIDEntity, iIDCountry, iIDCurrency, iIDAccount,
                        sName, sVATNumber, sBranchOfficeFinance, dtRegisterDate,
                            bIsActive, iIDPreferredContact, iIDPreferredAddress, bIsPrivate,
                            sNotesEntity, iSPSPortalAction, sUrlPortal, sUrlExternalPortal,
                            sShowAs, iIDOrganizationType, iIDLanguage, iIDUser,
                        IDDistrict, IDTownHall, IDParish);
        }
        
        /// <summary>
        /// Inserir ou alterar informações da Entidade na BD
        /// </summary>
        /// <param name="db"></param>
        /// <param name="dbTransaction"></param>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDCountry"></param>
        /// <param name="iIDCurrency"></param>
        /// <param name="iIDAccount"></param>
        /// <param name="sName"></param>
        /// <param name="sVATNumber"></param>
        /// <param name="sBranchOfficeFinance"></param>
        /// <param name="dtRegisterDate"></param>
        /// <param name="bIsActive"></param>
        /// <param name="iIDPreferredContact"></param>
        /// <param name="iIDPreferredAddress"></param>
        /// <param name="bIsPrivate"></param>
        /// <param name="sNotesEntity"></param>
        /// <param name="iSPSPortalAction"></param>
        /// <param name="sUrlPortal"></param>
        /// <param name="sUrlExternalPortal"></param>
        /// <param name="sShowAs"></param>
        /// <param name="iIDOrganizationType"></param>
        /// <param name="iIDLanguage"></param>
        /// <param name="iIDUser">id do Utilizador que irá ser criado</param>
        /// <param name="IDDistrict"></param>
        /// <param name="IDTownHall"></param>
        /// <param name="IDParish"></param>
        public static void UpdateEntity(Database db, DbTransaction dbTransaction, Int32 iIDEntity, Int32 iIDCountry, Int32 iIDCurrency, Int32 iIDAccount,
            String sName, String sVATNumber, String sBranchOfficeFinance, DateTime dtRegisterDate,
            Boolean bIsActive, Int32 iIDPreferredContact, Int32 iIDPreferredAddress, Boolean bIsPrivate,
            String sNotesEntity, Int32 iSPSPortalAction, String sUrlPortal, String sUrlExternalPortal,
            String sShowAs, Int32 iIDOrganizationType, Int32 iIDLanguage, Int32 iIDUser,
            Int32 IDDistrict, Int32 IDTownHall, Int32 IDParish)
        {

            DbCommand dbCommand = db.GetStoredProcCommand("spEntityUpdate");
            // Parameters that are added unconditionally always reach spEntityUpdate. They are sent
            // even when zero or empty, unlike the guarded ones, which fall back to the procedure's
            // defaults.
            SPAddInParameter(db, dbCommand, "@IDEntity", iIDEntity);

            if (iIDCountry > 0)
            {
                db.AddInParameter(dbCommand, "@IDCountry", DbType.Int32, iIDCountry);
            }
            if (iIDCurrency > 0)
            {
                db.AddInParameter(dbCommand, "@IDCurrency", DbType.Int32, iIDCurrency);
            }
            if (iIDAccount > 0)
            {
                db.AddInParameter(dbCommand, "@IDAccount", DbType.Int32, iIDAccount);
            }
            SPAddInParameter(db, dbCommand, "@Name", sName);
            if (sVATNumber != null && sVATNumber.Length > 0)
            {
                db.AddInParameter(dbCommand, "@VATNumber", DbType.String, sVATNumber);
            }
            SPAddInParameter(db, dbCommand, "@BranchOfficeFinance", sBranchOfficeFinance);
            // RegisterDate is always passed here, including DateTime.MinValue. InsertEntity skips
            // it in that case, and MinValue lies outside the SQL Server datetime range.
            SPAddInParameter(db, dbCommand, "@RegisterDate", dtRegisterDate);
            db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, bIsActive);
            if (iIDPreferredContact > 0)
            {
                db.AddInParameter(dbCommand, "@IDPreferredContact", DbType.Int32, iIDPreferredContact);
            }
            if (iIDPreferredAddress > 0)
            {
                db.AddInParameter(dbCommand, "@IDPreferredAddress", DbType.Int32, iIDPreferredAddress);
            }
            db.AddInParameter(dbCommand, "@IsPrivate", DbType.Boolean, bIsPrivate);
            if (sNotesEntity != null && sNotesEntity.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Notes", DbType.String, sNotesEntity);
            }
            SPAddInParameter(db, dbCommand, "@SPSPortalAction", iSPSPortalAction);
            if (sUrlPortal != null && sUrlPortal.Length > 0)
            {
                db.AddInParameter(dbCommand, "@UrlPortal", DbType.String, sUrlPortal);
            }
            if (sUrlExternalPortal != null && sUrlExternalPortal.Length > 0)
            {
                db.AddInParameter(dbCommand, "@UrlExternalPortal", DbType.String, sUrlExternalPortal);
            }
            SPAddInParameter(db, dbCommand, "@IDOrganizationType", iIDOrganizationType);
            if (sShowAs != null && sShowAs.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ShowAs", DbType.String, sShowAs);
            }
            if (iIDLanguage > 0)
            {
                db.AddInParameter(dbCommand, "@IDLanguage", DbType.Int32, iIDLanguage);
            }
            // ModifiedByUser is omitted when the id is zero or negative.
            if (iIDUser > 0)
            {
                db.AddInParameter(dbCommand, "@ModifiedByUser", DbType.Int32, iIDUser);
            }
            
            SPAddInParameter(db, dbCommand, "@IDDistrict", IDDistrict);
            SPAddInParameter(db, dbCommand, "@IDTownHall", IDTownHall);
            SPAddInParameter(db, dbCommand, "@IDParish", IDParish);

            if(dbTransaction != null)
                db.ExecuteNonQuery(dbCommand, dbTransaction);
            else
                db.ExecuteNonQuery(dbCommand);
            
        }
        
        /// <summary>
        /// Inserir informações da Entidade na BD
        /// </summary>
        /// <param name="iIDCountry"></param>
        /// <param name="iIDCurrency"></param>
        /// <param name="iIDAccount"></param>
        /// <param name="sName"></param>
        /// <param name="sVATNumber"></param>
        /// <param name="sBranchOfficeFinance"></param>
        /// <param name="dtRegisterDate"></param>
        /// <param name="bIsActive"></param>
        /// <param name="iIDPreferredContact"></param>
        /// <param name="bIsPrivate"></param>
        /// <param name="iIDPreferredAddress"></param>
        /// <param name="sNotesEntity"></param>
        /// <param name="iSPSPortalAction"></param>
        /// <param name="sUrlPortal"></param>
        /// <param name="sUrlExternalPortal"></param>
        /// <param name="sShowAs"></param>
        /// <param name="iIDOrganizationType"></param>
        /// <param name="iIDLanguage"></param>
        /// <param name="iIDUser">id do Utilizador que irá ser criado</param>
        /// <param name="IDDistrict"></param>
        /// <param name="IDTownHall"></param>
        /// <param name="IDParish"></param>
        /// <returns></returns>
        public static Int32 InsertEntity(Int32 iIDCountry, Int32 iIDCurrency, Int32 iIDAccount,
            String sName, String sVATNumber, String sBranchOfficeFinance, DateTime dtRegisterDate,
            Boolean bIsActive, Int32 iIDPreferredContact, Boolean bIsPrivate, Int32 iIDPreferredAddress,
            String sNotesEntity, Int32 iSPSPortalAction, String sUrlPortal, String sUrlExternalPortal,
            String sShowAs, Int32 iIDOrganizationType, Int32 iIDLanguage, Int32 iIDUser,
            Int32 IDDistrict, Int32 IDTownHall, Int32 IDParish)
        {
            // This overload passes its arguments in the order of the transactional overload, which
            // takes iIDPreferredAddress before bIsPrivate. Its own signature lists them the other
            // way round, so callers must match this overload's declared order.
            return InsertEntity(_dbOBROTRA, null, iIDCountry, iIDCurrency, iIDAccount,
                        sName, sVATNumber, sBranchOfficeFinance, dtRegisterDate,
                        bIsActive, iIDPreferredContact, iIDPreferredAddress, bIsPrivate,
                        sNotesEntity, iSPSPortalAction, sUrlPortal, sUrlExternalPortal,
                        sShowAs, iIDOrganizationType, iIDLanguage, iIDUser, IDDistrict, IDTownHall, IDParish);
        }
        
        /// <summary>
        /// Inserir informações da Entidade na BD
        /// </summary>
        /// <param name="db"></param>
        /// <param name="dbTransaction"></param>
        /// <param name="iIDCountry"></param>
        /// <param name="iIDCurrency"></param>
        /// <param name="iIDAccount"></param>
        /// <param name="sName"></param>
        /// <param name="sVATNumber"></param>
        /// <param name="sBranchOfficeFinance"></param>
        /// <param name="dtRegisterDate"></param>
        /// <param name="bIsActive"></param>
        /// <param name="iIDPreferredContact"></param>
        /// <param name="bIsPrivate"></param>
        /// <param name="iIDPreferredAddress"></param>
        /// <param name="sNotesEntity"></param>
        /// <param name="iSPSPortalAction"></param>
        /// <param name="sUrlPortal"></param>
        /// <param name="sUrlExternalPortal"></param>
        /// <param name="sShowAs"></param>
        /// <param name="iIDOrganizationType"></param>
        /// <param name="iIDLanguage"></param>
        /// <param name="iIDUser">id do Utilizador que irá ser criado</param>
        /// <param name="IDDistrict"></param>
        /// <param name="IDTownHall"></param>
        /// <param name="IDParish"></param>
        /// <returns></returns>
        public static Int32 InsertEntity(Database db, DbTransaction dbTransaction, Int32 iIDCountry, Int32 iIDCurrency, Int32 iIDAccount,
            String sName, String sVATNumber, String sBranchOfficeFinance, DateTime dtRegisterDate,
            Boolean bIsActive, Int32 iIDPreferredContact, Int32 iIDPreferredAddress, Boolean bIsPrivate,
            String sNotesEntity, Int32 iSPSPortalAction, String sUrlPortal, String sUrlExternalPortal,
            String sShowAs, Int32 iIDOrganizationType, Int32 iIDLanguage, Int32 iIDUser,
            Int32 IDDistrict, Int32 IDTownHall, Int32 IDParish)
        {
            Int32 iIDEntity = -1;
            DbCommand dbCommand = db.GetStoredProcCommand("spEntityInsert");

            if (iIDCountry > 0)
            {
                db.AddInParameter(dbCommand, "@IDCountry", DbType.Int32, iIDCountry);
            }
            if (iIDCurrency > 0)
            {
                db.AddInParameter(dbCommand, "@IDCurrency", DbType.Int32, iIDCurrency);
            }

            if (iIDAccount > 0)
            {
                db.AddInParameter(dbCommand, "@IDAccount", DbType.Int32, iIDAccount);
            }

            if (sName != null && sName.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Name", DbType.String, sName);
            }

            if (sVATNumber != null && sVATNumber.Length > 0)
            {
                db.AddInParameter(dbCommand, "@VATNumber", DbType.String, sVATNumber);
            }

            SPAddInParameter(db, dbCommand, "@BranchOfficeFinance", sBranchOfficeFinance);

            if (dtRegisterDate != DateTime.MinValue)
            {
                db.AddInParameter(dbCommand, "@RegisterDate", DbType.DateTime, dtRegisterDate);
            }

            db.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, bIsActive);

            if (iIDPreferredContact > 0)
            {
                db.AddInParameter(dbCommand, "@IDPreferredContact", DbType.Int32, iIDPreferredContact);
            }

            if (iIDPreferredAddress > 0)
            {
                db.AddInParameter(dbCommand, "@IDPreferredAddress", DbType.Int32, iIDPreferredAddress);
            }

            db.AddInParameter(dbCommand, "@IsPrivate", DbType.Boolean, bIsPrivate);

            if (sNotesEntity != null && sNotesEntity.Length > 0)
            {
                db.AddInParameter(dbCommand, "@Notes", DbType.String, sNotesEntity);
            }

            SPAddInParameter(db, dbCommand, "@SPSPortalAction", iSPSPortalAction);

            if (sUrlPortal != null && sUrlPortal.Length > 0)
            {
                db.AddInParameter(dbCommand, "@UrlPortal", DbType.String, sUrlPortal);
            }

            if (sUrlExternalPortal != null && sUrlExternalPortal.Length > 0)
            {
                db.AddInParameter(dbCommand, "@UrlExternalPortal", DbType.String, sUrlExternalPortal);
            }

            if (sShowAs != null && sShowAs.Length > 0)
            {
                db.AddInParameter(dbCommand, "@ShowAs", DbType.String, sShowAs);
            }
            SPAddInParameter(db, dbCommand, "@IDOrganizationType", iIDOrganizationType);

            if (iIDLanguage > 0)
            {
                db.AddInParameter(dbCommand, "@IDLanguage", DbType.Int32, iIDLanguage);
            }
            if (iIDUser > 0)
            {
                db.AddInParameter(dbCommand, "@CreatedByUser", DbType.Int32, iIDUser);
            }

            SPAddInParameter(db, dbCommand, "@IDDistrict", IDDistrict);
            SPAddInParameter(db, dbCommand, "@IDTownHall", IDTownHall);
            SPAddInParameter(db, dbCommand, "@IDParish", IDParish);

            // The procedure's first result column is read as the new entity id. If the call
            // produces no value, the result is whatever Util.Converter.ToInt returns for that
            // case, so the initial -1 is overwritten either way.
            if (dbTransaction != null)
                iIDEntity = Util.Converter.ToInt(db.ExecuteScalar(dbCommand, dbTransaction));
            else
                iIDEntity = Util.Converter.ToInt(db.ExecuteScalar(dbCommand));

            return iIDEntity;

        }

        /// <summary>
        /// Inserir uma nova comunicação
        /// </summary>
        /// <param name="iIDEntity"></param>
        /// <param name="iIDEntityCommunicationSubType"></param>
        /// <param name="sCommunication"></param>
        /// <param name="sContactHour"></param>
        /// <param name="iIDUser">id do Utilizador que irá ser criado</param>
        public static void InsertCommunication(Int32 iIDEntity, Int32 iIDEntityCommunicationSubType, String sCommunication,
            String sContactHour, Int32 iIDUser)
        {
            // This uses the default database with no transaction.
            InsertCommunication(_dbOBROTRA, null, iIDEntity, iIDEntityCommunicationSubType, sCommunication, sContactHour, iIDUser);
        }

        /// <summary>
        /// Duplica as plicas de um texto para ser usado dentro de um literal SQL
        /// </summary>
        /// <param name="value">Texto a tratar</param>
        /// <returns>Texto com as plicas duplicadas</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubling single quotes keeps a value such as O'Neil inside its literal, giving
            // 'O''Neil'. A null input passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion
    }
}
