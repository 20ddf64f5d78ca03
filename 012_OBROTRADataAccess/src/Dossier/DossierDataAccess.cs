/*
 * Builds T-SQL statements by string concatenation and runs them through the inherited
 * BaseDataAccess helpers against an Enterprise Library Database. The statements cover hourly rates
 * per dossier and client, rate rows in DossierValorHoraAdvogados, folders and their workflow
 * status, manager and responsible-hospital links, cases, and the active folder tree. A folder
 * spans three tables: a KLFolder row, a WObject row whose IDRegister points at it, and a
 * WObjectStatus row that points at that WObject. Readers and updaters find the folder again only
 * through those links. Most writers take a DbTransaction that may be null; when it is null, each
 * statement runs on its own. Each overload that takes no Database uses the shared static
 * _dbOBROTRA.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;

using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace OBROTRA.DataAccess.Dossier
{
    /// <summary>
    /// Static data access for dossier rates, folders, their status, managers, responsible hospitals
    /// and the folder tree. Each parameterless overload forwards to _dbOBROTRA, and most writes
    /// accept an optional transaction.
    /// </summary>
    public class DossierDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Set once, when the type is first used, from the ConnectionManager singleton's
        /// DBKSIInstance. It is shared by every overload without a Database argument and by the two
        /// entity readers that take no Database.
        /// </summary>
        static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Doubles each single quote so that the text can sit between the quote marks of a SQL
        /// string literal; O'Neil becomes O''Neil. A null input comes back as null, and C#
        /// concatenation turns "'" + null + "'" into '', so callers that wrap the result get an
        /// empty SQL string rather than NULL.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        public static decimal GetValorHora(int dossierID, int clienteID)
        {
            // This overload uses DBInstance, not the DBKSIInstance stored in _dbOBROTRA that the
            // other parameterless overloads use.
            return DossierDataAccess.GetValorHora( ConnectionManager.GetInstance().DBInstance(), dossierID, clienteID );
        }

        /// <summary>
        /// Returns the hourly price from PrecoDossierCliente for one dossier and client pair,
        /// limited to rows with moedaID 2.
        /// </summary>
        public static decimal GetValorHora(Database db, int dossierID, int clienteID)
        {
            String query;
            // Preco goes through replace before the cast, so a comma decimal separator becomes a
            // point: '12,5' turns into 12.5 and then 12.50 as decimal(8,2). A null Preco falls
            // through isnull and yields 0. Top 1 caps the result at one row.
            query = "Select top 1 cast(isnull(replace(Preco,',','.'),0) as decimal(8,2)) as ValorHora from PrecoDossierCliente ";
            query += "where moedaID = 2";
            // The ids are ints, so their ToString output has only digits and a minus sign, and
            // they can be placed straight into the SQL text.
            query += " and dossierID = " + dossierID.ToString();
            query += " and clienteID = " + clienteID.ToString();
            return BaseDataAccess.SQLExecuteDecimal(db, query);
        }

        #region DOSSIER_ADVOGADOS

        /// <summary>
        /// Inserts a rate row without an explicit IDDossierValorHoraAdvogados value. Unlike
        /// InsertDossierAdvogado, it lets the table supply the key.
        /// </summary>
        public static int InsertDossierAdvogadoInKL(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID, decimal valorHora)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Insert INTO DossierValorHoraAdvogados ");
            sb.Append(" ([ClienteID], [DossierID], [AdvogadoID], [ValorHora]) ");
            sb.Append(" Values (");
            sb.Append(clienteID.ToString());
            sb.Append(" , ");
            sb.Append(dossierID.ToString());
            sb.Append(" , ");
            sb.Append(advogadoID.ToString());
            sb.Append(" , ");
            // Formatting with "0.00" and the invariant culture always gives a point separator and
            // two decimals, whatever the thread culture is. For example 7.129m becomes 7.13 and
            // 40m becomes 40.00, which T-SQL reads as a numeric literal.
            sb.Append(valorHora.ToString("0.00", CultureInfo.InvariantCulture));
            sb.Append(" )");
            BaseDataAccess.SQLExecuteNonQuery(db,trans, sb.ToString());
            return BaseDataAccess.SQLExecuteScalar(db,trans, "Select Max(IDDossierValorHoraAdvogados)+1 from DossierValorHoraAdvogados");
        }

        /// <summary>
        /// Looks up the key of the rate row for one client, dossier and advogado, which
        /// UpdateDossierAdvogadoInKL then takes as its argument.
        /// </summary>
        public static int GetDossierAdvogadoIDInKL(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID)
        {
            int dossierVHAdvogadoID = -1;
            StringBuilder sb = new StringBuilder();
            sb.Append("select IDDossierValorHoraAdvogados from DossierValorHoraAdvogados where ClienteID = ");
            sb.Append(clienteID.ToString());
            sb.Append(" and DossierID = ");
            sb.Append(dossierID.ToString());
            sb.Append(" and  AdvogadoID = ");
            sb.Append(advogadoID.ToString());
            // Any exception thrown by the scalar lookup is caught here, so a caller sees -1
            // whenever the lookup does not return a value normally.
            try
            {
                dossierVHAdvogadoID = BaseDataAccess.SQLExecuteScalar(db,trans, sb.ToString());
            }
            catch
            {
                dossierVHAdvogadoID = -1;
            }
            return dossierVHAdvogadoID;

            
        }


        /// <summary>
        /// Changes only ValorHora, and finds the row by its single key rather than by the client,
        /// dossier and advogado triple that UpdateDossierAdvogado uses.
        /// </summary>
        public static void UpdateDossierAdvogadoInKL(Database db, DbTransaction trans, int dossierVHAdvogadoID, decimal valorHora)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Update DossierValorHoraAdvogados ");
            sb.Append(" Set ValorHora = ");
            sb.Append(valorHora.ToString("0.00", CultureInfo.InvariantCulture));
            sb.Append(" where IDDossierValorHoraAdvogados = ");
            sb.Append(dossierVHAdvogadoID.ToString());
            BaseDataAccess.SQLExecuteNonQuery(db, trans, sb.ToString());
        }


        

        /// <summary>
        /// Inserir os advogados parceiros do dossier em DossierValorHoraAdvogados
        /// 
        /// Como a chave primaria n é auto incremento, o ID é passado explicitamente
        ///     
        /// </summary>
        /// <param name="clienteID">Cliente ID</param>
        /// <param name="dossierID">Dossier ID</param>
        /// <param name="advogadoID">Advogado ID</param>
        /// <param name="valorHora">Valor hora</param>
        /// <param name="dossierValorHoraAdvogadosID">ID a inserir</param>
        public static void InsertDossierAdvogado(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID, decimal valorHora, int dossierValorHoraAdvogadosID)
        {
            // Omitting INTO is valid T-SQL. The column list puts the explicit key last, and the
            // values follow that same order.
            StringBuilder sb = new StringBuilder();
            sb.Append("Insert DossierValorHoraAdvogados ");
            sb.Append(" ([ClienteID], [DossierID], [AdvogadoID], [ValorHora],[IDDossierValorHoraAdvogados]) ");
            sb.Append(" Values (");
            sb.Append(clienteID.ToString());
            sb.Append(" , ");
            sb.Append(dossierID.ToString());
            sb.Append(" , ");
            sb.Append(advogadoID.ToString());
            sb.Append(" , ");
            // The invariant "0.00" format is the same as in the other rate writers, so a stored
            // value always carries two decimals.
            sb.Append(valorHora.ToString("0.00", CultureInfo.InvariantCulture));
            sb.Append(" , ");
            sb.Append(dossierValorHoraAdvogadosID.ToString());
            sb.Append(" )");
            BaseDataAccess.SQLExecuteNonQuery(db, trans, sb.ToString());
        }





        /// <summary>
        /// Updates every row that matches the client, dossier and advogado triple. When no row
        /// matches, nothing changes and no row is inserted, so a caller that needs a row must
        /// insert one itself.
        /// </summary>
        public static void UpdateDossierAdvogado(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID, decimal valorHora)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Update DossierValorHoraAdvogados ");
            sb.Append(" Set ValorHora = ");
            sb.Append(valorHora.ToString("0.00", CultureInfo.InvariantCulture));
            sb.Append(" where clienteID = ");
            sb.Append(clienteID.ToString());
            sb.Append(" and dossierID = ");
            sb.Append(dossierID.ToString());
            sb.Append(" and advogadoID = ");
            sb.Append(advogadoID.ToString());
            BaseDataAccess.SQLExecuteNonQuery(db, trans, sb.ToString());
        }
 
        #endregion
        #region FOLDER

        /// <summary>
        /// Gets a Folder
        /// </summary>
        /// <param name="IDKLFolder">Folder Id</param>
        public static void GetFolder(Int32 IDKLFolder)
        {
            GetFolder(_dbOBROTRA, IDKLFolder);
        }
        public static void GetFolder(Database db, Int32 IDKLFolder)
        {

        }

        /// <summary>
        /// Inserts a new folder
        /// </summary>
        /// <param name="IDUser">User Id</param>
        /// <param name="Date">Date</param>
        /// <returns>Folder Id</returns>
        public static Int32 InsertFolder(int IDUser, DateTime Date, 
                                        string InternalReference, DateTime OpenDate, 
                                        string Description, bool Active, int StatusType)
        {
            return InsertFolder(_dbOBROTRA, null, IDUser, Date, InternalReference,
                        OpenDate, Description, Active, StatusType);
        }
        /// <summary>
        /// Creates a folder in three steps, and each step uses the key returned by the one before:
        /// the KLFolder insert, then a WObject pointing at it, then a WObjectStatus pointing at
        /// that WObject. The returned value is the KLFolder key, not the WObject key.
        /// </summary>
        public static Int32 InsertFolder(Database db, DbTransaction trans, int IDUser, DateTime Date,
                                        string InternalReference, DateTime OpenDate,
                                        string Description, bool Active, int StatusType)
        {
            int IDKLFolder;
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("INSERT INTO KLFolder (CreatedByUser, CreateDate, Description, ");
            stbQuery.Append("OpenDate, InternalReference , Active) VALUES(");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            // An empty Description is stored as NULL. A null Description goes through
            // EscapeSqlString and is stored as an empty string instead, so "" and null give
            // different column values.
            if (Description == "")
            {
                stbQuery.Append(", NULL");
            }
            else
            {
                stbQuery.Append(", '" + EscapeSqlString(Description) + "'");
            }
            stbQuery.Append(", '" + DBUtils.FormatDate(OpenDate) + "'");
            // InternalReference follows the same rule as Description: "" becomes NULL, while null
            // becomes the empty literal ''.
            if (InternalReference == "")
            {
                stbQuery.Append(", NULL");
            }
            else
            {
                stbQuery.Append(", '" + EscapeSqlString(InternalReference) + "'");
            }
            // The flag is written as the string literal 'True' or 'False'. LoadFolderTree filters
            // isActive with the same 'True' text.
            if (Active)
            {
                stbQuery.Append(", 'True'");
            }
            else
            {
                stbQuery.Append(", 'False'");
            }

            stbQuery.Append(")");
            // The select is appended to the insert's batch, so the scalar call runs both and
            // returns the identity the insert just produced as an int.
            stbQuery.Append(" select cast(@@IDENTITY as int)");
            // With a transaction, all three inserts join the caller's transaction. Without one,
            // each insert stands alone, so if a later insert fails, the rows already written stay
            // in place.
            if (trans != null)
            {
                IDKLFolder = BaseDataAccess.SQLExecuteScalar(db, trans, stbQuery.ToString());
            }
            else
            {
                IDKLFolder = BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());
            }

            stbQuery = new StringBuilder();

            // The WObject row ties back to the folder through IDRegister = IDKLFolder, with
            // IDWObjectType and IDWClass both set to 1. GetFolderById filters on IDWObjectType 1,
            // and UpdateFolderByIDKLFolder and GetSelectedStatus match on IDWClass, so these
            // literals must stay in step with those readers.
            stbQuery.Append("INSERT INTO WObject (CreatedByUser, CreateDate, IDRegister,");
            stbQuery.Append("IDWObjectType, IDWClass) VALUES( ");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", " + IDKLFolder);
            stbQuery.Append(", " + 1);
            stbQuery.Append(", " + 1);
            stbQuery.Append(") ");
            stbQuery.Append(" select cast(@@IDENTITY as int)");
            int IDWObject;
            if (trans != null)
            {
                IDWObject = BaseDataAccess.SQLExecuteScalar(db, trans, stbQuery.ToString());
            }
            else
            {
                IDWObject = BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());
            }

            stbQuery = new StringBuilder();
            // Records the initial StatusType for the new WObject. UpdateFolderByIDKLFolder later
            // finds this row through the WObject and overwrites its IDWObjectStatusType.
            stbQuery.Append("INSERT INTO WObjectStatus (CreatedByUser, CreateDate, IDWobject,");
            stbQuery.Append("IDWObjectStatusType) VALUES(");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", " + IDWObject);
            stbQuery.Append(", " + StatusType);
            stbQuery.Append(")");
            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }

            return IDKLFolder;
        }

        /// <summary>
        /// Returns a Folder by Id
        /// </summary>
        /// <param name="IDKLFolder">ID Folder</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetFolderById(int IDKLFolder, int iIDUser)
        {
            return GetFolderById(_dbOBROTRA, IDKLFolder, iIDUser);
        }
        /// <summary>
        /// Returns the folder joined with its WObject and WObjectStatus rows. The WHERE clause
        /// tests o.IDWObjectType, so a folder with no WObject row of type 1 yields no rows at all.
        /// Several status rows for one WObject would each produce a result row.
        /// </summary>
        public static IDataReader GetFolderById(Database db, int IDKLFolder, int iIDUser)
        {
            StringBuilder stbQuery = new StringBuilder();
            stbQuery.Append("SELECT * FROM KLFolder f ");
            stbQuery.Append("LEFT JOIN WObject o ON f.IDKLFolder = o.IDRegister ");
            stbQuery.Append("LEFT JOIN WObjectStatus os ON o.IDWObject = os.IDWObject ");
            stbQuery.Append("WHERE IDKLFolder = " + IDKLFolder.ToString());
            // The literal 1 matches the IDWObjectType that InsertFolder writes.
            stbQuery.Append(" AND o.IDWObjectType = " + 1.ToString());

            return BaseDataAccess.SQLExecuteReader(db, stbQuery.ToString());
        }

        /// <summary>
        /// Returns a Case by Id
        /// </summary>
        /// <param name="IDKLCase">ID Case</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetCaseById(int IDKLCase)
        {
            return GetCaseById(_dbOBROTRA, IDKLCase);
        }
        /// <summary>
        /// Reads a single KLCase row by its key and returns it as a data reader.
        /// </summary>
        public static IDataReader GetCaseById(Database db, int IDKLCase)
        {
            String Query = "SELECT * FROM KLCase WHERE IDKLCase = " + IDKLCase.ToString();

            return BaseDataAccess.SQLExecuteReader(db, Query);
        }

        /// <summary>
        /// Returns all folders
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllFolders()
        {
            return GetAllFolders(_dbOBROTRA);
        }
        public static DataSet GetAllFolders(Database db)
        {
            // Reads only four KLFolder columns, with no filter on Active and no joins, so inactive
            // folders are included too.
            String Query = "SELECT IDKLFolder, InternalReference, OpenDate, Description FROM KLFolder";

            return BaseDataAccess.SQLExecuteDataSet(db, Query);            
        }

        /// <summary>
        /// Retrieves all Manager Entities by Folder
        /// </summary>
        /// <param name="IDKLFolder">Id Folder</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetManagerEntitiesByFolder(int IDKLFolder)
        {
            // Has no Database overload and always queries _dbOBROTRA. It returns the entity link
            // id and the entity's name for links whose role is the literal 18, the same role that
            // GetAllManagerEntities lists and that UpdateFolderManagers writes for position 2.
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT ere.IDEntityRoleEntity, e.Name ");
            stbQuery.Append("From ManagerTable mt ");
            stbQuery.Append("INNER JOIN ManagerEntity me ON mt.IDManagerTable = me.IDManagerTable ");
            stbQuery.Append("INNER JOIN EntityRoleEntity ere ON me.IDEntityRoleEntity = ere.IDEntityRoleEntity ");
            stbQuery.Append("INNER JOIN Entity e ON ere.[IDentity] = e.[IDEntity] ");
            stbQuery.Append("where mt.TableName = 'KLFolder' ");
            stbQuery.Append("AND me.IDRegister = " + IDKLFolder + " ");
            stbQuery.Append("AND me.IDManagerEntityRole = " + 18);
            // Ordering by EntityPosition puts the position 1 row first, then position 2. These are
            // the positions that UpdateFolderManagers maintains.
            stbQuery.Append(" ORDER BY me.EntityPosition ");

            return BaseDataAccess.SQLExecuteReader(_dbOBROTRA, stbQuery.ToString());
        }

        /// <summary>
        /// Retrieves the Patient by Folder
        /// </summary>
        /// <param name="IDKLFolder">Id Folder</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetPatientEntitiesByFolder(int IDKLFolder)
        {
            // Follows the same join path as GetManagerEntitiesByFolder but uses role 16 and has no
            // ORDER BY, so with several matches the row order is up to the server.
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT e.Name ");
            stbQuery.Append("From ManagerTable mt ");
            stbQuery.Append("INNER JOIN ManagerEntity me ON mt.IDManagerTable = me.IDManagerTable ");
            stbQuery.Append("INNER JOIN EntityRoleEntity ere ON me.IDEntityRoleEntity = ere.IDEntityRoleEntity ");
            stbQuery.Append("INNER JOIN Entity e ON ere.[IDentity] = e.[IDEntity] ");
            stbQuery.Append("where mt.TableName = 'KLFolder' ");
            stbQuery.Append("AND me.IDRegister = " + IDKLFolder + " ");
            stbQuery.Append("AND me.IDManagerEntityRole = " + 16);

            return BaseDataAccess.SQLExecuteReader(_dbOBROTRA, stbQuery.ToString());
        }

        /// <summary>
        /// Gets all Cases By Folder Id
        /// </summary>
        /// <param name="IDKLFolder">Folder Id</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetCasesByIdFolder(int IDKLFolder)
        {
            return GetCasesByIdFolder(_dbOBROTRA, IDKLFolder);    
        }
        /// <summary>
        /// Runs the same query as GetCasesByIdFolderDS, but returns a forward-only reader instead
        /// of a filled DataSet.
        /// </summary>
        public static IDataReader GetCasesByIdFolder(Database db, int IDKLFolder)
        {
            String Query = "SELECT * FROM KLCase WHERE IDKLFolder = " + IDKLFolder;

            return BaseDataAccess.SQLExecuteReader(db, Query);
        }

        /// <summary>
        /// Gets all Cases By Folder Id
        /// </summary>
        /// <param name="IDKLFolder">Folder Id</param>
        /// <returns>DataSet</returns>
        public static DataSet GetCasesByIdFolderDS(int IDKLFolder)
        {
            return GetCasesByIdFolderDS(_dbOBROTRA, IDKLFolder);
        }
        /// <summary>
        /// Returns every KLCase row of the folder as a DataSet. The query text is the same as in
        /// GetCasesByIdFolder.
        /// </summary>
        public static DataSet GetCasesByIdFolderDS(Database db, int IDKLFolder)
        {
            String Query = "SELECT * FROM KLCase WHERE IDKLFolder = " + IDKLFolder;

            return BaseDataAccess.SQLExecuteDataSet(db, Query);
        }

        /// <summary>
        /// Retrieves all Status by Class
        /// </summary>
        /// <param name="IDWClass">Id Class</param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllStatusByIDWClass(int IDWClass)
        {
            return GetAllStatusByIDWClass(_dbOBROTRA, IDWClass);
        }
        /// <summary>
        /// Lists the status types that belong to a class. It goes from WObjectStatusType to
        /// WObjectType by IDWObjectType, then to WClass. The WHERE on wc.IDWclass drops status
        /// types whose type has no class.
        /// </summary>
        public static DataSet GetAllStatusByIDWClass(Database db, int IDWClass)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT wost.IDWObjectStatusType, wost.StatusType ");
            stbQuery.Append("FROM WObjectStatusType wost  ");
            stbQuery.Append("LEFT JOIN WObjectType wot ON wost.IDWObjectType = wot.IDWObjectType ");
            stbQuery.Append("LEFT JOIN WClass wc ON wc.IDWClass = wot.IDWClass ");
            stbQuery.Append("WHERE wc.IDWclass = " + IDWClass);

            return BaseDataAccess.SQLExecuteDataSet(db, stbQuery.ToString());
        }

        /// <summary>
        /// Retrieves all the Managers
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAllManagerEntities()
        {
            return GetAllManagerEntities(_dbOBROTRA);
        }
        /// <summary>
        /// Lists every entity link whose EntityRole is 18, without any folder filter. The
        /// IDEntityRoleEntity values it returns are the ones that UpdateFolderManagers writes into
        /// ManagerEntity.
        /// </summary>
        public static DataSet GetAllManagerEntities(Database db)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT ere.IDEntityRoleEntity, e.Name ");
            stbQuery.Append("FROM Entity e ");
            stbQuery.Append("INNER JOIN EntityRoleEntity ere ON e.[IDEntity] = ere.[IDEntity] ");
            stbQuery.Append("INNER JOIN EntityRole er ON er.IDEntityRole = ere.IDEntityRole ");
            stbQuery.Append("WHERE er.IDEntityRole = " + 18);

            return BaseDataAccess.SQLExecuteDataSet(db, stbQuery.ToString());
        }

        /// <summary>
        /// Retrieves the selected status for a given class and folder
        /// </summary>
        /// <param name="IDClass">Id Class</param>
        /// <param name="IDKLFolder">Id Folder</param>
        /// <returns>ID</returns>
        public static int GetSelectedStatus(int IDClass, int IDKLFolder)
        {
            return GetSelectedStatus(_dbOBROTRA, IDClass, IDKLFolder);
        }
        /// <summary>
        /// Returns the first column of the first row. It matches the WObject by IDRegister and
        /// IDWClass only, so IDClass picks which object class the folder id is read against.
        /// </summary>
        public static int GetSelectedStatus(Database db, int IDClass, int IDKLFolder)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT IDWObjectStatusType ");
            stbQuery.Append("FROM WObjectStatus wos ");
            stbQuery.Append("LEFT JOIN WObject wo ON wo.IDWObject = wos.IDWObject ");
            stbQuery.Append("WHERE wo.IDRegister = " + IDKLFolder + " AND IDWClass = " + IDClass);

            return BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());
        }

        /// <summary>
        /// Insert Manager Entity
        /// </summary>
        /// <param name="db"></param>
        /// <param name="trans"></param>
        /// <param name="IDUser">User Id</param>
        /// <param name="Date">Date</param>
        /// <param name="IDManagerTable">Manager Table</param>
        /// <param name="IDKLFolder">User register</param>
        /// <param name="IDEntityRoleEntity">User manager</param>
        /// <param name="EntityRole">User entity role</param>
        /// <param name="Position">User manager position</param>
        public static void InsertManagerEntity(int IDUser, DateTime Date,
                                               int IDManagerTable, int IDKLFolder, 
                                               int IDEntityRoleEntity,
                                               int EntityRole, int Position)
        {
            InsertManagerEntity(_dbOBROTRA, null, IDUser, Date, IDManagerTable,
                                IDKLFolder, IDEntityRoleEntity, EntityRole, Position);
        }
        /// <summary>
        /// Writes a single ManagerEntity link. EntityRole fills IDManagerEntityRole and Position
        /// fills EntityPosition. For folder managers, these are the columns that
        /// GetManagerEntitiesByFolder filters on and sorts by.
        /// </summary>
        public static void InsertManagerEntity(Database db, DbTransaction trans, 
                                               int IDUser, DateTime Date,
                                               int IDManagerTable, int IDKLFolder,
                                               int IDEntityRoleEntity,
                                               int EntityRole, int Position)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("INSERT INTO ManagerEntity (CreatedByUser, CreateDate, IDManagerTable,");
            stbQuery.Append("IDRegister, IDEntityRoleEntity, IDManagerEntityRole, EntityPosition) VALUES(");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", " + IDManagerTable);
            stbQuery.Append(", " + IDKLFolder);
            stbQuery.Append(", " + IDEntityRoleEntity);
            stbQuery.Append(", " + EntityRole);
            stbQuery.Append(", " + Position);
            stbQuery.Append(")");

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Retrieves all the Hospitals By Folder Id
        /// </summary>
        /// <param name="IDKLFolder">Folder Id</param>
        /// <returns>DataSet</returns>
        public static DataSet GetAllResponsibleByIDFolder(int IDKLFolder)
        {
            return GetAllResponsibleByIDFolder(_dbOBROTRA, IDKLFolder);
        }
        /// <summary>
        /// Returns each responsible hospital of the folder with its IDWObjectStatusType. That is
        /// the column UpdateResponsiblesByIDKLFolder reads back as a delete marker. Only hospitals
        /// with a ManagerEntity link of role 15 are listed, the role that the private
        /// InsertKLResponsibleHospital writes.
        /// </summary>
        public static DataSet GetAllResponsibleByIDFolder(Database db, int IDKLFolder)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT rh.IDKLResponsibleHospital, rh.Name, rh.IDWObjectStatusType ");
            stbQuery.Append("FROM KLResponsibleHospital rh ");
            stbQuery.Append("LEFT JOIN ManagerEntity me ON rh.IDKLResponsibleHospital = me.IDRegister ");
            stbQuery.Append("LEFT JOIN ManagerEntityRole mer ON me.IDMAnagerEntityRole = mer.IDManagerEntityRole ");
            stbQuery.Append("WHERE mer.IDManagerEntityRole = " + 15 + " ");
            stbQuery.Append("AND rh.IDKLFolder = " + IDKLFolder);

            return BaseDataAccess.SQLExecuteDataSet(db, stbQuery.ToString());
        }

        /// <summary>
        /// Updates the Responsibles
        /// </summary>
        /// <param name="IDUser">User</param>
        /// <param name="Date">Date</param>
        /// <param name="dossierID">Folder</param>
        /// <param name="ds">Responsibles to update</param>
        public static void UpdateResponsiblesByIDKLFolder(int IDUser, DateTime Date, int dossierID, DataSet ds)
        {
            // The wrapper's dossierID argument is passed on as IDKLFolder.
            UpdateResponsiblesByIDKLFolder(_dbOBROTRA, null, IDUser, Date, dossierID, ds);
        }
        /// <summary>
        /// Goes through every row of the first table, and each row is checked twice, independently.
        /// For example, a row with id 7 and status -1 deletes hospital 7. A row with id -1 and
        /// status 3 inserts a new hospital with status 3. A row with id 7 and status 3 is left
        /// alone. A row with both set to -1 first runs the delete for id -1 and then inserts a
        /// hospital with status -1.
        /// </summary>
        public static void UpdateResponsiblesByIDKLFolder(Database db, DbTransaction trans,
                                                          int IDUser, DateTime Date,
                                                          int IDKLFolder, DataSet ds)
        {
            // An empty table changes nothing. A DBNull cell turns into "" through ToString, and
            // int.Parse then throws a FormatException.
            foreach (DataRow dtRow in ds.Tables[0].Rows)
            {
                //Responsible choosed. So delete it
                if (int.Parse(dtRow["IDWObjectStatusType"].ToString()) == -1)
                {
                    DeleteKLResponsibleHospital(db, trans, int.Parse(dtRow["IDKLResponsibleHospital"].ToString()));
                }
                
                //new responsible detected ... so inserting ...
                if (int.Parse(dtRow["IDKLResponsibleHospital"].ToString()) == -1)
                {
                    InsertKLResponsibleHospital(db, trans, IDUser, Date, IDKLFolder, dtRow["Name"].ToString(), int.Parse(dtRow["IDWObjectStatusType"].ToString()));
                }
            }
        }
        /// <summary>
        /// Inserts a new Responsible
        /// </summary>
        /// <param name="IDUser">User</param>
        /// <param name="Date">Date</param>
        /// <param name="IDKLFolder">Folder</param>
        /// <param name="Name">Name</param>
        /// <param name="IDWObjectStatusType">Status choosed</param>
        private static void InsertKLResponsibleHospital(Database db, DbTransaction trans, 
                                                        int IDUser, DateTime Date,
                                                        int IDKLFolder, string Name, int IDWObjectStatusType)
        {
            // Inserts the hospital, reads back its identity from the same batch, and then adds a
            // ManagerEntity link with table 4 and role 15 whose IDRegister is that new id.
            // GetAllResponsibleByIDFolder relies on the role, and DeleteKLResponsibleHospital
            // relies on the table number.
            StringBuilder stbQuery = new StringBuilder();
            int IDKLResponsibleHospital;

            stbQuery.Append("INSERT INTO KLResponsibleHospital (CreatedByUser, CreateDate, ");
            stbQuery.Append("IDKLFolder, Name, IDWObjectStatusType) VALUES(");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", " + IDKLFolder);
            // Name goes through EscapeSqlString, so a quote in the name does not end the literal.
            stbQuery.Append(", '" + EscapeSqlString(Name) + "'");
            stbQuery.Append(", " + IDWObjectStatusType);
            stbQuery.Append(") ");
            stbQuery.Append(" select cast(@@IDENTITY as int)");
            if (trans != null)
            {
                IDKLResponsibleHospital = BaseDataAccess.SQLExecuteScalar(db, trans, stbQuery.ToString());
            }
            else
            {
                IDKLResponsibleHospital = BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());
            }


            stbQuery = new StringBuilder();

            stbQuery.Append("INSERT INTO ManagerEntity (CreatedByUser, CreateDate, ");
            stbQuery.Append("IDManagerTable, IDRegister, IDManagerEntityRole) VALUES(");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", " + 4);
            stbQuery.Append(", " + IDKLResponsibleHospital);
            stbQuery.Append(", " + 15);
            stbQuery.Append(")");

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Deletes a Responsible
        /// </summary>
        /// <param name="IDKLResponsibleHospital">Responsible Id</param>
        private static void DeleteKLResponsibleHospital(Database db, DbTransaction trans, 
                                                        int IDKLResponsibleHospital)
        {
            // Deletes the hospital row first, then every ManagerEntity row with IDManagerTable 4
            // that points at the same id. Those are the links written by the private insert.
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("DELETE FROM KLResponsibleHospital ");
            stbQuery.Append("WHERE IDKLResponsibleHospital = " + IDKLResponsibleHospital);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }

            stbQuery = new StringBuilder();

            stbQuery.Append("DELETE FROM ManagerEntity ");
            stbQuery.Append("WHERE IDRegister = " + IDKLResponsibleHospital);
            stbQuery.Append(" AND IDManagerTable = " + 4 );

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Caso mais que um responsável - Insert Responsible - NOT USED FOR THE NOW
        /// </summary>
        /// <param name="IDUser">User</param>
        /// <param name="Date">Date</param>
        /// <param name="IDKLFolder">Folder</param>
        /// <param name="Name">Name</param>
        /// <returns>idKLresponsible</returns>
        public static int InsertKLResponsibleHospital(Database db, DbTransaction trans,
                                                      int IDUser, DateTime Date, 
                                                      int IDKLFolder, string Name)
        {
            // Unlike the private overload, it writes neither IDWObjectStatusType nor a
            // ManagerEntity link. A hospital added here is therefore not listed by
            // GetAllResponsibleByIDFolder, which needs a role 15 link.
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("INSERT INTO KLResponsibleHospital (CreatedByUser, CreateDate, ");
            stbQuery.Append("IDKLFolder, Name) VALUES(");
            stbQuery.Append(IDUser + ", ");
            stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", " + IDKLFolder);
            stbQuery.Append(", '" + EscapeSqlString(Name) + "'");
            stbQuery.Append(")");

            if (trans != null)
            {
                return BaseDataAccess.SQLExecuteScalar(db, trans, stbQuery.ToString());
            }
            else
            {
                return BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Updates the Folder
        /// </summary>
        /// <param name="IDUser">User</param>
        /// <param name="date">Date</param>
        /// <param name="IDKLFolder">Folder Id</param>
        public static void UpdateFolderByIDKLFolder(DateTime Date, int IDUser, DateTime date, 
                                                    int IDKLFolder, string InternalReference,
                                                    DateTime OpenDate, string Description,
                                                    bool Active, int StatusType)
        {
            UpdateFolderByIDKLFolder(_dbOBROTRA, null, IDUser, date, IDKLFolder, 
                                    InternalReference, OpenDate, Description, 
                                    Active, StatusType);
        }
        public static void UpdateFolderByIDKLFolder(Database db, DbTransaction trans,
                                                    int IDUser, DateTime Date, 
                                                    int IDKLFolder, string InternalReference, 
                                                    DateTime OpenDate, string Description, 
                                                    bool Active, int StatusType)
        {
            // Updates the folder columns, then finds its WObjectStatus row through the WObject
            // with IDWClass 1 and the same IDRegister, and finally sets that row's status to
            // StatusType.
            int IDWObjectStatus;
            StringBuilder stbQuery = new StringBuilder();
            stbQuery.Append("UPDATE KLFolder SET ");

            stbQuery.Append("ModifiedByUser = " + IDUser);
            stbQuery.Append(", ModifyDate = '" + DBUtils.FormatDate(Date) + "'");
            // An empty InternalReference leaves the column as it is, whereas InsertFolder stores
            // NULL for an empty value. A null value still passes the test and writes ''.
            if (InternalReference != "")
            {
                stbQuery.Append(", InternalReference = '" + EscapeSqlString(InternalReference) + "'");
            }
             
            // OpenDate and Active are always rewritten, so a caller must pass their current values
            // even when it only means to change something else.
            stbQuery.Append(", OpenDate = '" + DBUtils.FormatDate(OpenDate) + "'");

            // Description follows the same rule: "" keeps the stored text, and any other value,
            // null included, overwrites it.
            if (Description != "")
            {
                stbQuery.Append(", Description = '" + EscapeSqlString(Description) + "'");
            }
            if (Active)
            {
                stbQuery.Append(", Active = 'True'");
            }
            else
            {
                stbQuery.Append(", Active = 'False'");
            }

            stbQuery.Append(" WHERE IDKLFolder = " + IDKLFolder);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }

            stbQuery = new StringBuilder();

            // The literal 1 matches the IDWClass that InsertFolder gives the folder's WObject. The
            // scalar takes the first matching status row.
            stbQuery.Append("SELECT IDWObjectStatus FROM WObjectStatus wos ");
            stbQuery.Append("LEFT JOIN WObject wo ON wos.IDWObject = wo.IDWObject ");
            stbQuery.Append("WHERE wo.IDWClass = " + 1);
            stbQuery.Append(" AND wo.IDRegister = " + IDKLFolder);

            IDWObjectStatus = BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());

            stbQuery = new StringBuilder();

            // Sets only the status type and the audit columns of the row found above.
            stbQuery.Append("UPDATE WObjectStatus SET ");
            stbQuery.Append("ModifiedByUser = " + IDUser);
            stbQuery.Append(", ModifyDate = '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", IDWObjectStatusType = " + StatusType);
            stbQuery.Append(" WHERE IDWObjectStatus = " + IDWObjectStatus);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Updates the Folder Managers
        /// </summary>
        /// <param name="IDUser">User</param>
        /// <param name="Date">Date</param>
        /// <param name="IDKLFolder">Folder Id</param>
        /// <param name="IDManager1">First manager</param>
        /// <param name="IDManager2">Second manager, -1 if none</param>
        public static void UpdateFolderManagers(Database database, DbTransaction trans,
                                                int IDUser,
                                                DateTime Date,
                                                int IDKLFolder,
                                                int IDManager1,
                                                int IDManager2)
        {
            // Manager position 1 is always updated in place and is never inserted here. If the
            // folder has no position 1 row, that update changes nothing.
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("UPDATE ManagerEntity SET ");
            stbQuery.Append("ModifiedByUser = " + IDUser);
            stbQuery.Append(", ModifyDate = '" + DBUtils.FormatDate(Date) + "'");
            stbQuery.Append(", IDEntityRoleEntity = " + IDManager1);
            stbQuery.Append(" WHERE IDManagerTable = " + 1);
            stbQuery.Append(" AND IDRegister = " + IDKLFolder);
            stbQuery.Append(" AND EntityPosition = " + 1);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(database, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(database, stbQuery.ToString());
            }

            int IDManagerEntity;
            StringBuilder stbQuery2 = new StringBuilder();
            // IF EXISTS in the same batch means the scalar always gets a row back: the position 2
            // key when the row exists, or -1 when it does not. A missing row is therefore not left
            // to the scalar helper to handle.
            stbQuery2.Append("IF EXISTS (SELECT IDManagerEntity FROM ManagerEntity WHERE IDManagerTable = " + 1);
            stbQuery2.Append(" AND IDRegister = " + IDKLFolder);
            stbQuery2.Append(" AND EntityPosition = " + 2);
            stbQuery2.Append(") BEGIN");
                stbQuery2.Append(" SELECT IDManagerEntity FROM ManagerEntity WHERE IDManagerTable = " + 1);
                stbQuery2.Append(" AND IDRegister = " + IDKLFolder);
                stbQuery2.Append(" AND EntityPosition = " + 2);
            stbQuery2.Append(" END");
            stbQuery2.Append(" ELSE SELECT " + -1);

            if (trans != null)
            {
                IDManagerEntity = BaseDataAccess.SQLExecuteScalar(database, trans,
                                                                  stbQuery2.ToString());
            }
            else
            {
                IDManagerEntity = BaseDataAccess.SQLExecuteScalar(database,
                                                                  stbQuery2.ToString());
            }

            // There are four outcomes. An existing row with a second manager is updated. An
            // existing row with IDManager2 = -1 is deleted. A missing row with a second manager
            // gets an insert. A missing row with -1 needs no write.
            if (IDManagerEntity != -1)
            {
                if (IDManager2 != -1)
                {
                    stbQuery = new StringBuilder();

                    stbQuery.Append("UPDATE ManagerEntity SET ");
                    stbQuery.Append("ModifiedByUser = " + IDUser);
                    stbQuery.Append(", ModifyDate = '" + DBUtils.FormatDate(Date) + "'");
                    stbQuery.Append(", IDEntityRoleEntity = " + IDManager2);
                    stbQuery.Append(" WHERE IDManagerTable = " + 1);
                    stbQuery.Append(" AND IDRegister = " + IDKLFolder);
                    stbQuery.Append(" AND EntityPosition = " + 2);

                    if (trans != null)
                    {
                        BaseDataAccess.SQLExecuteNonQuery(database, trans, stbQuery.ToString());
                    }
                    else
                    {
                        BaseDataAccess.SQLExecuteNonQuery(database, stbQuery.ToString());
                    }
                }
                else
                {
                    stbQuery = new StringBuilder();

                    stbQuery.Append("DELETE ManagerEntity ");
                    stbQuery.Append(" WHERE IDManagerTable = " + 1);
                    stbQuery.Append(" AND IDRegister = " + IDKLFolder);
                    stbQuery.Append(" AND EntityPosition = " + 2);

                    if (trans != null)
                    {
                        BaseDataAccess.SQLExecuteNonQuery(database, trans, stbQuery.ToString());
                    }
                    else
                    {
                        BaseDataAccess.SQLExecuteNonQuery(database, stbQuery.ToString());
                    }
                }
            }
            else 
            {
                if (IDManager2 != -1)
                {
                    stbQuery = new StringBuilder();

                    // The new position 2 row uses IDManagerTable 1 and role 18. These values match
                    // the position 2 filters above and the role that GetManagerEntitiesByFolder
                    // reads.
                    stbQuery.Append("INSERT INTO ManagerEntity (CreatedByUser, CreateDate, IDManagerTable,");
                    stbQuery.Append("IDRegister, IDEntityRoleEntity, IDManagerEntityRole, EntityPosition) VALUES(");
                    stbQuery.Append(IDUser + ", ");
                    stbQuery.Append(" '" + DBUtils.FormatDate(Date) + "'");
                    stbQuery.Append(", " + 1);
                    stbQuery.Append(", " + IDKLFolder);
                    stbQuery.Append(", " + IDManager2);
                    stbQuery.Append(", " + 18);
                    stbQuery.Append(", 2");
                    stbQuery.Append(")");

                        if (trans != null)
                        {
                            BaseDataAccess.SQLExecuteNonQuery(database, trans, stbQuery.ToString());
                        }
                        else
                        {
                            BaseDataAccess.SQLExecuteNonQuery(database, stbQuery.ToString());
                        }
                }
            }
        }

        /// <summary>
        /// Deletes a Folder
        /// </summary>
        /// <param name="IDKLFolder">Folder Id</param>
        public static void DeleteKLFolder(Int32 IDKLFolder)
        {
            DeleteKLFolder(_dbOBROTRA, null, IDKLFolder);
        }
        /// <summary>
        /// Removes only the KLFolder row. The folder's WObject, WObjectStatus and responsible
        /// hospitals are removed by the separate methods below, and the caller decides whether to
        /// call them and in what order.
        /// </summary>
        public static void DeleteKLFolder(Database db, DbTransaction trans, 
                                          Int32 IDKLFolder)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("DELETE FROM KLFolder ");
            stbQuery.Append("WHERE IDKLFolder = " + IDKLFolder);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Deletes a Folder Status
        /// </summary>
        /// <param name="IDWObject">Folder object Id</param>
        public static void DeleteWObjectStatus(Int32 IDWObject)
        {
            DeleteWObjectStatus(_dbOBROTRA, null, IDWObject);
        }
        /// <summary>
        /// Deletes every status row of one WObject. The argument is the WObject key, not a
        /// WObjectStatus key.
        /// </summary>
        public static void DeleteWObjectStatus(Database db, DbTransaction trans, 
                                               Int32 IDWObject)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("DELETE FROM WObjectStatus ");
            stbQuery.Append("WHERE IDWObject = " + IDWObject);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        public static int GetIDWObjectByIDWObjectStatus(int IDWObjectStatus)
        {
            return GetIDWObjectByIDWObjectStatus(_dbOBROTRA, IDWObjectStatus);
        }
        /// <summary>
        /// Maps a status row to its owning WObject key, which DeleteWObject and DeleteWObjectStatus
        /// take as input.
        /// </summary>
        public static int GetIDWObjectByIDWObjectStatus(Database db, int IDWObjectStatus)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("SELECT IDWObject FROM WObjectStatus ");
            stbQuery.Append("WHERE IDWObjectStatus = " + IDWObjectStatus);

            return BaseDataAccess.SQLExecuteScalar(db, stbQuery.ToString());
        }

        /// <summary>
        /// Deletes the Responsibles of a Folder
        /// </summary>
        /// <param name="IDKLFolder">Folder Id</param>
        public static void DeleteKLResponsibleHospitalByIDKLFolder(int IDKLFolder)
        {
            DeleteKLResponsibleHospitalByIDKLFolder(_dbOBROTRA, null, IDKLFolder);
        }
        /// <summary>
        /// Deletes every hospital of the folder in one statement. Unlike
        /// DeleteKLResponsibleHospital, it leaves their ManagerEntity rows with table 4 in place.
        /// </summary>
        public static void DeleteKLResponsibleHospitalByIDKLFolder(Database db, DbTransaction trans,
                                                                   int IDKLFolder)
        {
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("DELETE FROM KLResponsibleHospital ");
            stbQuery.Append("WHERE IDKLFolder = " + IDKLFolder);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Deletes a Folder object
        /// </summary>
        /// <param name="IDWObject">Folder object Id</param>
        public static void DeleteWObject(Database db, DbTransaction trans,
                                               Int32 IDWObject)
        {
            // Has no overload without a Database. It deletes one WObject by key.
            StringBuilder stbQuery = new StringBuilder();

            stbQuery.Append("DELETE FROM WObject ");
            stbQuery.Append("WHERE IDWObject = " + IDWObject);

            if (trans != null)
            {
                BaseDataAccess.SQLExecuteNonQuery(db, trans, stbQuery.ToString());
            }
            else
            {
                BaseDataAccess.SQLExecuteNonQuery(db, stbQuery.ToString());
            }
        }

        /// <summary>
        /// Carrega a árvore de pastas activas
        /// </summary>
        /// <returns>DataReader</returns>
        public static IDataReader LoadFolderTree()
        {
            return LoadFolderTree(_dbOBROTRA);
        }
        /// <summary>
        /// Lists only rows whose isActive is 'True'. They are sorted by ObjectLevel and then by
        /// ObjectOrder, so all entries with a lower level come first, each level in its own order.
        /// </summary>
        public static IDataReader LoadFolderTree(Database db)
        {
            string query = "select * from OBROTRATreeLinks WHERE isActive = 'True' " + "ORDER BY ObjectLevel, ObjectOrder";
            return BaseDataAccess.SQLExecuteReader(db, query);
        }


        public static int GetClienteID(int iIDKLFolder)
        {
            return GetClienteID(_dbOBROTRA, iIDKLFolder);
        }
        public static int GetClienteID(Database db, int iIDKLFolder)
        {
            // IsNull maps a null ClienteID to -1. For example, a KL_Dossier row with ClienteID
            // NULL returns -1, and one with ClienteID 42 returns 42.
            return BaseDataAccess.SQLExecuteScalar(db, "Select IsNull(ClienteID,-1) from KL_Dossier where IDKLFolder = " + iIDKLFolder.ToString());
        }
        #endregion
    }
}
