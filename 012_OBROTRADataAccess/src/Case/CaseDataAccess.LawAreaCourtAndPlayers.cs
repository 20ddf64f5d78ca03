/*
 * Reads and writes case-related records through stored procedures, using the Enterprise Library
 * Database object. Most public methods come in pairs: a short overload passes the class's default
 * database _dbOBROTRA to an overload that takes a Database, builds a stored-procedure command,
 * binds its parameters and returns either an open data reader or a filled DataSet. UpdateLawArea
 * saves a whole law-area list in one pass. IDs that the database creates for new rows are carried
 * forward to later rows whose parent is also new, and deletions run only after every insert and
 * update. The case-player reads switch on EnumCaseCourtPlayers to pick a stored procedure, and the
 * update method switches on it to pick a per-role update routine; reads for the two versus roles
 * also link their two result tables with a DataRelation.
 */
#region

using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Case;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

#endregion

namespace OBROTRA.DataAccess.Case
{
    /// <summary>
    /// Description : The following class contains all the the functions related to the data entry and retrieval 
    /// and all update operations that are related to the data base.
    /// </summary>
    public partial class CaseDataAccess : BaseDataAccess
    {

        #region Insert, Update And Delete function

        #region Law Area

        /// <summary>
        /// UpdateLawArea
        /// The function updates the KLLawArea.
        /// </summary>
        /// <param name="db">Database Object</param>
        /// <param name="dbTransaction">Transaction Object</param>
        /// <param name="LawAreaList">LawArea List</param>
        /// <param name="IDUser">User Identfier</param>
        /// <returns>Status</returns>
        public static bool UpdateLawArea(Database db, DbTransaction dbTransaction, LawAreaList LawAreaList, int IDUser)
        {
            // One command and one reader variable are reused for every row; each reader is closed
            // before the next command is built, so when a transaction is given, its connection
            // never has two open readers at once.
            DbCommand dbCommand;
            IDataReader dataReader;
            // Maps the temporary negative ID of each law area inserted in this call to the real ID
            // the database returned, so that children pointing at a new parent can be saved with
            // the real key.
            List<ObjParents> objParents = new List<ObjParents>();

            // Rows are handled in list order, and that order matters: a child whose parent is also
            // new finds the parent's real ID only if the parent was inserted earlier in this loop.
            foreach (objLawArea law in LawAreaList.LawArea)
            {
                // Rows that are not flagged as changed send no command at all, so an unchanged
                // list costs no database calls apart from the deletions.
                if (law.Changed)
                {

                    // A negative IDKLLawArea marks a row that exists only on the client, so it is
                    // inserted; zero or a positive ID is treated as an existing row and updated.
                    if (law.IDKLLawArea < 0)
                        dbCommand = db.GetStoredProcCommand("spLawAreaInsert");
                    else
                        dbCommand = db.GetStoredProcCommand("spLawAreaUpdate");

                    int? IDKLLawAreaParent;
                    // Example: a new parent with temporary ID -1 is inserted and gets ID 57, which
                    // records the pair (-1, 57); a child saved later with IDKLLawAreaParent -1 is
                    // then sent with 57. A null parent, or a parent that is zero or positive, is
                    // passed through unchanged.
                    if (law.IDKLLawAreaParent < 0 && law.IDKLLawAreaParent != null)
                        IDKLLawAreaParent = objParents.Find(
                            FindParent => FindParent.OldParent == law.IDKLLawAreaParent).NewParent;
                    else
                        IDKLLawAreaParent = law.IDKLLawAreaParent;

                    // For an insert, the negative temporary ID is still sent as @IDKLLawArea; the
                    // resolved parent ID is sent rather than the value stored on the row.
                    db.AddInParameter(dbCommand, "@IDKLLawArea", DbType.Int32, law.IDKLLawArea);
                    db.AddInParameter(dbCommand, "@IDKLLawAreaParent", DbType.Int32, IDKLLawAreaParent);
                    db.AddInParameter(dbCommand, "@Description", DbType.String, law.Description);
                    db.AddInParameter(dbCommand, "@IDKLCaseQuality", DbType.Int32, law.IDKLCaseQuality);
                    db.AddInParameter(dbCommand, "@IDWObjectType", DbType.Int32, law.IDWObjectType);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    // With a transaction, every insert, update and delete in this method runs
                    // inside it, so the caller can commit or roll back the whole save; without
                    // one, each command runs on its own.
                    if (dbTransaction != null)
                        dataReader = db.ExecuteReader(dbCommand, dbTransaction);
                    else
                        dataReader = db.ExecuteReader(dbCommand);

                    // Only inserts read the result: the first row's IDKLLawArea column holds the
                    // new key, which is recorded against the temporary ID for the children that
                    // follow.
                    if (law.IDKLLawArea < 0)
                    {
                        dataReader.Read();
                        ObjParents objParent = new ObjParents();
                        objParent.OldParent = law.IDKLLawArea;
                        objParent.NewParent = dataReader.GetInt32(dataReader.GetOrdinal("IDKLLawArea"));
                        objParents.Add(objParent);
                    }
                    // The reader is closed for updates as well as inserts, which frees the
                    // connection for the next command.
                    dataReader.Close();

                }
            }

            // Deletions run after all inserts and updates, each by ID alone; the list holds plain
            // IDs, not objects.
            foreach (int Item in LawAreaList.DeletedLawArea)
            {
                dbCommand = db.GetStoredProcCommand("spLawAreaDelete");
                db.AddInParameter(dbCommand, "@IDKLLawArea", DbType.Int32, Item);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }

            // The shown code returns true on every path; a database error surfaces as an exception
            // thrown by the command calls rather than as false.
            return true;
        }
        #endregion

        #region Case Court

        /// <summary>
        /// GetCaseCourtById
        /// </summary>
        /// <param name="IDKLCase">CaseId</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetCaseCourtById(int IDKLCase, int iIDUser)
        {
            // Uses the class's default database; the caller owns the returned reader and must
            // close it.
            return GetCaseCourtById(_dbOBROTRA, IDKLCase, iIDUser);
        }

        /// <summary>
        /// GetCaseCourtById
        /// </summary>
        /// <param name="IDKLCase">CaseId</param>
        /// <returns>DataReader</returns>
        public static IDataReader GetCaseCourtById(Database db, int IDKLCase, int IDUser)
        {
            // Reads the court data of one case; @IDUser is sent along with the case ID on each
            // read.
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseCourtGetByID");

            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            // The reader is returned open, so the caller must close it.
            return db.ExecuteReader(dbCommand);
        }

        #endregion

        #region CasePlayersLIst

        #region TreeList

        /// <summary>
        /// CasePlayersTreeListGetAll
        /// </summary>
        public static IDataReader CasePlayersTreeListGetAll()
        {
            // Uses the default database; the returned reader must be closed by the caller.
            return CasePlayersTreeListGetAll(_dbOBROTRA);
        }

        /// <summary>
        /// CasePlayersTreeListGetAll
        /// </summary>
        public static IDataReader CasePlayersTreeListGetAll(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCasePlayersGetTreeList");
            // The tree is requested from the Service player type down, passed as that enum
            // member's integer value.
            db.AddInParameter(dbCommand, "@StartNode", DbType.Int32, (int)EnumCaseCourtPlayers.Service);

            return db.ExecuteReader(dbCommand);
        }

        #endregion

        #region Grid

        /// <summary>
        /// CasePlayersGetAll
        /// </summary>
        public static DataSet CasePlayersGetAll(int? IDKLFolder, int IDKLCase, int IDUser)
        {
            // Default-database overload of the player grid read; the folder may be null.
            return CasePlayersGetAll(_dbOBROTRA, IDKLFolder, IDKLCase, IDUser);
        }

        /// <summary>
        /// CasePlayersGetAll
        /// </summary>
        public static DataSet CasePlayersGetAll(Database db, int? IDKLFolder, int IDKLCase, int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCasePlayersGetAll");
            // A null IDKLFolder is bound as a null parameter value rather than being left out.
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            // Returns every result set of the procedure as tables of one DataSet, so no reader
            // stays open.
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// CasePlayersGetAllEntitysByRole
        /// </summary>
        public static IDataReader CasePlayersGetAllEntitysByRole(int IDEntityRole)
        {
            // Default-database overload; the reader must be closed by the caller.
            return CasePlayersGetAllEntitysByRole(_dbOBROTRA, IDEntityRole);
        }

        /// <summary>
        /// CasePlayersGetAllEntitysByRole
        /// </summary>
        public static IDataReader CasePlayersGetAllEntitysByRole(Database db, int IDEntityRole)
        {
            // Lists the entities that hold the given role; the role ID is the only filter.
            DbCommand dbCommand = db.GetStoredProcCommand("spCasePlayersGetAllEntitysByRole");
            db.AddInParameter(dbCommand, "@IDEntityRole", DbType.Int32, IDEntityRole);

            return db.ExecuteReader(dbCommand);
        }


        #endregion

        #endregion

        #region Misc

        #region Sentence Result

        /// <summary>
        /// SentenceResultGetAll
        /// Get All Sentence Results
        /// </summary>
        public static DataSet SentenceResultGetAll()
        {
            // Default-database overload of the sentence result lookup.
            return SentenceResultGetAll(_dbOBROTRA);
        }

        /// <summary>
        /// SentenceResultGetAll
        /// Get All Sentence Results
        /// </summary>
        public static DataSet SentenceResultGetAll(Database db)
        {
            // The procedure takes no parameters, so all sentence results come back in one DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spSentenceResultGetAll");

            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region Client Position

        /// <summary>
        /// ClientPositionGetAll
        /// Get All Client Positions
        /// </summary>
        public static DataSet ClientPositionGetAll(int? IDKLCaseQuality)
        {
            // Default-database overload; a null quality is passed on unchanged.
            return ClientPositionGetAll(_dbOBROTRA, IDKLCaseQuality);
        }

        /// <summary>
        /// ClientPositionGetAll
        /// Get All Client Positions
        /// </summary>
        public static DataSet ClientPositionGetAll(Database db, int? IDKLCaseQuality)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spClientePositionGetAll");

            // A null IDKLCaseQuality is bound as a null parameter value, so how it filters is left
            // to the procedure.
            db.AddInParameter(dbCommand, "@IDKLCaseQuality", DbType.Int32, IDKLCaseQuality);

            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region CaseSentence

        /// <summary>
        /// CaseSentenceGetByCaseID
        /// </summary>
        public static IDataReader CaseSentenceGetByCaseID(int IDKLCase, int IDUser)
        {
            // Default-database overload; the caller must close the returned reader.
            return CaseSentenceGetByCaseID(_dbOBROTRA, IDKLCase, IDUser);
        }

        /// <summary>
        /// CaseSentenceGetByCaseID
        /// </summary>
        public static IDataReader CaseSentenceGetByCaseID(Database db, int IDKLCase, int IDUser)
        {
            // Reads the sentence data of one case, sending the user ID with the case ID.
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseSentenceGetByCaseID");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            return db.ExecuteReader(dbCommand);
        }

        #endregion

        #region Case Child

        /// <summary>
        /// Method returns the cases of a folder
        /// </summary>
        /// <param name="IDKLFolder">Folder ID</param>
        /// <returns>returns the cases of a folder</returns>
        public static IDataReader GetAllCasesByFolder(int IDKLFolder)
        {
            // Default-database overload of the folder case read, returning an open reader.
            return GetAllCasesByFolder(_dbOBROTRA, IDKLFolder);
        }

        /// <summary>
        /// Method returns the cases of a folder
        /// </summary>
        /// <param name="IDKLFolder">Folder ID</param>
        /// <returns>returns the cases of a folder</returns>
        public static IDataReader GetAllCasesByFolder(Database db, int IDKLFolder)
        {

            // Binds the folder ID through the class's SPAddInParameter helper and runs the command
            // through SQLExecuteReader, unlike the neighbouring methods that call the Database
            // directly; unlike the DataSet variant below, it sends no @IDUser.
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllCasesByFolder");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Method returns the cases of a folder
        /// </summary>
        /// <param name="IDKLFolder">Folder ID</param>
        /// <returns>returns the cases of a folder</returns>
        public static DataSet GetAllCasesByFolderDS(int IDKLFolder, int iIDUser)
        {
            // The name differs from the method it calls: GetAllCasesByFolderDS forwards to
            // CaseGetAllByFolderDS with the default database.
            return CaseGetAllByFolderDS(_dbOBROTRA, IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Method returns the cases of a folder
        /// </summary>
        /// <param name="IDKLFolder">Folder ID</param>
        /// <returns>returns the cases of a folder</returns>
        public static DataSet CaseGetAllByFolderDS(Database db, int IDKLFolder, int iIDUser)
        {

            // Uses the same stored procedure as GetAllCasesByFolder but also sends @IDUser and
            // returns a DataSet instead of an open reader.
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllCasesByFolder");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDUser", iIDUser);
            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Default-database overload of the folder read that takes an extra clause string.
        /// </summary>
        public static DataSet GetAllCasesByFolderNotInClause(int IDKLFolder, string NotInClause)
        {
            return GetAllCasesByFolderNotInClause(_dbOBROTRA, IDKLFolder, NotInClause);
        }

        public static DataSet GetAllCasesByFolderNotInClause(Database db, int IDKLFolder, string NotInClause)
        {

            // NotInClause is bound as an ordinary string parameter, so its text reaches the
            // procedure as a value, and how it is used depends on that procedure.
            DbCommand dbCommand = db.GetStoredProcCommand("spGetAllCasesByFolderNotInClause");
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            db.AddInParameter(dbCommand, "@NotInClause", DbType.String, NotInClause);
            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// GetAllCaseChildrenByIDKLCase
        /// </summary>
        public static DataSet GetAllCaseChildrenByIDKLCase(int IDKLCase)
        {
            // Default-database overload of the case children read.
            return GetAllCaseChildrenByIDKLCase(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// GetAllCaseChildrenByIDKLCase
        /// </summary>
        public static DataSet GetAllCaseChildrenByIDKLCase(Database db, int IDKLCase)
        {

            // Fetches the child cases of one case into a DataSet.
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseGetAllChildrenByIDKLCase");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);

            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region Case Relation

        /// <summary>
        /// GetAllCaseRelationsByIDKLCase
        /// </summary>
        public static DataSet GetAllCaseRelationsByIDKLCase(int IDKLCase)
        {
            // Default-database overload of the case relation read.
            return GetAllCaseRelationsByIDKLCase(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// GetAllCaseRelationsByIDKLCase
        /// </summary>
        public static DataSet GetAllCaseRelationsByIDKLCase(Database db, int IDKLCase)
        {

            // Fetches the relations of one case into a DataSet; only the case ID is sent.
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseRelationsGetAll");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);

            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region Case Players

        #region Get

        #region Grid

        /// <summary>
        /// GetAllCasePlayersByFolderAndByRole
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers CasePlayerType,
                                                                 int? IDKLFolder, int IDKLCase, int IDUser)
        {
            // The shortest overload: default database, with justDefault set to false.
            return GetAllCasePlayersByFolderAndByRole(CasePlayerType, IDKLFolder, IDKLCase, IDUser, false);
        }

        /// <summary>
        /// GetAllCasePlayersByFolderAndByRole
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRole(EnumCaseCourtPlayers CasePlayerType,
                                                                 int? IDKLFolder, int IDKLCase, int IDUser,
                                                                 bool justDeafault)
        {
            // Forwards to the full overload with the default database, passing the flag as given.
            return GetAllCasePlayersByFolderAndByRole(_dbOBROTRA, CasePlayerType, IDKLFolder, IDKLCase, IDUser, justDeafault);
        }

        /// <summary>
        /// GetAllCasePlayersByFolderAndByRole
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRole(Database db, EnumCaseCourtPlayers CasePlayerType,
                                                                 int? IDKLFolder, int IDKLCase, int IDUser)
        {
            // Overload for a caller-supplied database; justDefault is set to false.
            return GetAllCasePlayersByFolderAndByRole(db, CasePlayerType, IDKLFolder, IDKLCase, IDUser, false);
        }

        /// <summary>
        /// GetAllCasePlayersByFolderAndByRole
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRole(Database db, EnumCaseCourtPlayers CasePlayerType,
                                                                 int? IDKLFolder, int IDKLCase, int IDUser,
                                                                 bool justDefault)
        {
            // Stays empty when the player type has no case below; for example, Service has no grid
            // procedure here, so asking for it returns null.
            string strSP = "";

            switch (CasePlayerType)
            {
                case EnumCaseCourtPlayers.LawSuitParties:
                    strSP = "spCasePlayersCustomersGet";
                    break;
                case EnumCaseCourtPlayers.Versus:
                    strSP = "spCasePlayersVersusGet";
                    break;
                case EnumCaseCourtPlayers.VersusRepresentation:
                    strSP = "spCasePlayersVersusRepresentationGet";
                    break;
                case EnumCaseCourtPlayers.Responsible:
                    strSP = "spCasePlayersResponsibleGet";
                    break;
                case EnumCaseCourtPlayers.Others:
                    strSP = "spCasePlayersOthersGet";
                    break;
                case EnumCaseCourtPlayers.Manager:
                    strSP = "spCasePlayersManagerGet";
                    break;
                case EnumCaseCourtPlayers.Judicial:
                    strSP = "spCasePlayersJudicialGet";
                    break;
                case EnumCaseCourtPlayers.CourtHouse:
                    strSP = "spCasePlayersCourtHouseGet";
                    break;
                case EnumCaseCourtPlayers.Insurer:
                    strSP = "spCasePlayersInsurerGet";
                    break;
                case EnumCaseCourtPlayers.Parties:
                    strSP = "spCasePlayersPartiesGet";                 
                    break;                   
                case EnumCaseCourtPlayers.Witness:
                    strSP = "spCasePlayersWitnessGet";
                    break;
                case EnumCaseCourtPlayers.Experts:
                    strSP = "spCasePlayersExpertsGet";
                    break;
                case EnumCaseCourtPlayers.Judges:
                    strSP = "spCasePlayersJudgesGet";
                    break;
                case EnumCaseCourtPlayers.Team:
                    strSP = "spCasePlayersTeamGet";
                    break;
                case EnumCaseCourtPlayers.ExecutionAgent:
                    strSP = "spCasePlayersExecutionAgentGet";
                    break;
                case EnumCaseCourtPlayers.InsolvencyAdmin:
                    strSP = "spCasePlayersInsolvencyAdminGet";
                    break;
            }

            // An unmapped player type returns null without touching the database, so callers must
            // check for null before using the DataSet.
            if (strSP == "")
                return null;

            DbCommand dbCommand = db.GetStoredProcCommand(strSP);
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            // A case ID of zero or less is sent as a null parameter, so the read covers the folder
            // without a specific case; a positive ID is sent as is.
            if (IDKLCase > 0)
                db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            else
                db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);

            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);
            // Only the customers procedure takes @JustDefault, so the flag is ignored for every
            // other player type.
            if (strSP.Equals("spCasePlayersCustomersGet"))
            {
                SPAddInParameter(db, dbCommand, "@JustDefault", justDefault);
            }
            // Runs through the class's SQLExecuteDataSet helper; the ToList variant below calls
            // db.ExecuteDataSet directly.
            DataSet ds = SQLExecuteDataSet(db, dbCommand);
            // The two versus roles return a parent table and a child table; a named relation on
            // their ID column lets bound grids show the child rows nested under each parent.
            switch (CasePlayerType)
            {
                case EnumCaseCourtPlayers.Versus:
                    // This constructor also creates constraints, so the IDKLCaseVersus values in
                    // table 0 must be unique and each value in table 1 must match a row in table
                    // 0, or an ArgumentException is thrown; both tables must exist and have that
                    // column.
                    DataRelation dataRelation = new DataRelation("Versus", ds.Tables[0].Columns["IDKLCaseVersus"], ds.Tables[1].Columns["IDKLCaseVersus"]);
                    ds.Relations.Add(dataRelation);
                    break;

                case EnumCaseCourtPlayers.VersusRepresentation:
                    dataRelation = new DataRelation("VersusRepresentation", ds.Tables[0].Columns["IDKLCaseVersusRepresentation"], ds.Tables[1].Columns["IDKLCaseVersusRepresentation"]);
                    ds.Relations.Add(dataRelation);
                    break;
            } 

                // Every player type except the two versus roles returns the DataSet exactly as the
                // procedure produced it.
                return ds;
            
        }

        #endregion

        #region To List

        /// <summary>
        /// GetAllCasePlayersByFolderAndByRoleToList
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRoleToList(EnumCaseCourtPlayers CasePlayerType,
                                                                       int? IDKLFolder, int IDKLCase, int IDUser)
        {
            // Default-database overload of the list read.
            return GetAllCasePlayersByFolderAndByRoleToList(_dbOBROTRA, CasePlayerType, IDKLFolder, IDKLCase, IDUser);
        }

        /// <summary>
        /// GetAllCasePlayersByFolderAndByRoleToList
        /// </summary>
        public static DataSet GetAllCasePlayersByFolderAndByRoleToList(Database db, EnumCaseCourtPlayers CasePlayerType,
                                                                       int? IDKLFolder, int IDKLCase, int IDUser)
        {
            // Set only for LawSuitParties, the one procedure that is told to return its list form
            // through @ToList.
            bool blnAddToListParameter = false;
            string strSP = "";

            // The mapping matches the grid switch above and also covers Service, which here maps
            // to the general spCasePlayersGet procedure.
            switch (CasePlayerType)
            {
                case EnumCaseCourtPlayers.LawSuitParties:
                    strSP = "spCasePlayersCustomersGet";
                    blnAddToListParameter = true;
                    break;
                case EnumCaseCourtPlayers.Responsible:
                    strSP = "spCasePlayersResponsibleGet";
                    break;
                case EnumCaseCourtPlayers.Others:
                    strSP = "spCasePlayersOthersGet";
                    break;
                case EnumCaseCourtPlayers.Manager:
                    strSP = "spCasePlayersManagerGet";
                    break;
                case EnumCaseCourtPlayers.Judicial:
                    strSP = "spCasePlayersJudicialGet";
                    break;
                case EnumCaseCourtPlayers.CourtHouse:
                    strSP = "spCasePlayersCourtHouseGet";
                    break;
                case EnumCaseCourtPlayers.Service:
                    strSP = "spCasePlayersGet";
                    break;
                case EnumCaseCourtPlayers.Insurer:
                    strSP = "spCasePlayersInsurerGet";
                    break;
                case EnumCaseCourtPlayers.Parties:
                    strSP = "spCasePlayersPartiesGet";
                    break;
                case EnumCaseCourtPlayers.Witness:
                    strSP = "spCasePlayersWitnessGet";
                    break;
                case EnumCaseCourtPlayers.Versus:
                    strSP = "spCasePlayersVersusGet";
                    break;
                case EnumCaseCourtPlayers.VersusRepresentation:
                    strSP = "spCasePlayersVersusRepresentationGet";
                    break;
                case EnumCaseCourtPlayers.Experts:
                    strSP = "spCasePlayersExpertsGet";
                    break;
                case EnumCaseCourtPlayers.Judges:
                    strSP = "spCasePlayersJudgesGet";
                    break;
                case EnumCaseCourtPlayers.Team:
                    strSP = "spCasePlayersTeamGet";
                    break;
                case EnumCaseCourtPlayers.ExecutionAgent:
                    strSP = "spCasePlayersExecutionAgentGet";
                    break;
                case EnumCaseCourtPlayers.InsolvencyAdmin:
                    strSP = "spCasePlayersInsolvencyAdminGet";
                    break;
            }

            // As in the grid read, an unmapped player type returns null without running anything.
            if (strSP == "")
                return null;

            DbCommand dbCommand = db.GetStoredProcCommand(strSP);
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            // Unlike the grid read, the case ID is bound as given here, so zero or a negative
            // value reaches the procedure unchanged instead of becoming null.
            SPAddInParameter(db, dbCommand, "@IDKLCase", IDKLCase);
            SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
            // @ToList is sent only to the customers procedure and always as true; no @JustDefault
            // is sent on this path.
            if (blnAddToListParameter)
            {
                db.AddInParameter(dbCommand, "@ToList", DbType.Boolean, true);
            }
            // Runs directly through db.ExecuteDataSet, so all result tables land in one DataSet.
            DataSet ds= db.ExecuteDataSet(dbCommand);
            // Same parent-child linking as the grid read, with the same needs: two tables, unique
            // parent keys and no orphan child keys, or adding the relation throws.
            switch (CasePlayerType)
            {
                case EnumCaseCourtPlayers.Versus:
                    DataRelation dataRelation = new DataRelation("Versus", ds.Tables[0].Columns["IDKLCaseVersus"], ds.Tables[1].Columns["IDKLCaseVersus"]);
                    ds.Relations.Add(dataRelation);
                    break;

                case EnumCaseCourtPlayers.VersusRepresentation:
                    dataRelation = new DataRelation("VersusRepresentation", ds.Tables[0].Columns["IDKLCaseVersusRepresentation"], ds.Tables[1].Columns["IDKLCaseVersusRepresentation"]);
                    ds.Relations.Add(dataRelation);
                    break;
            } 

            return ds;
           
        }

        #endregion

        #endregion

        #region Update

        /// <summary>
        /// UpdateCasePlayers
        /// </summary>
        public static void UpdateCasePlayers(objCasePlayers CasePlayers, EnumCaseCourtPlayers? CasePlayerType, int IDUser)
        {
            // Runs without a transaction on the default database, so each command inside the
            // chosen update commits on its own.
            UpdateCasePlayers(_dbOBROTRA, null, CasePlayers, CasePlayerType, IDUser);
        }

        /// <summary>
        /// UpdateCasePlayers
        /// </summary>
        public static void UpdateCasePlayers(Database db, DbTransaction dbTransaction, objCasePlayers CasePlayers,
                                             EnumCaseCourtPlayers? CasePlayerType, int IDUser)
        {
            // A null player type, or one with no case here (Responsible, Manager, Judicial,
            // Service), makes the call do nothing at all.
            switch (CasePlayerType)
            {
                case EnumCaseCourtPlayers.LawSuitParties:
                    UpdateCasePlayersCustomers(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Others:
                    UpdateCasePlayersOthers(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.CourtHouse:
                    UpdateCasePlayersCourtHouse(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Insurer:
                    UpdateCasePlayersInsurer(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Parties:
                    UpdateCasePlayersParties(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Witness:
                    UpdateCasePlayersWitness(db, dbTransaction, CasePlayers, IDUser);
                    break;
                // Both versus roles run their own update first and then the shared
                // versus-representation link update, in that order, within the same database and
                // transaction.
                case EnumCaseCourtPlayers.Versus:
                    UpdateCasePlayersVersus(db, dbTransaction, CasePlayers, IDUser);
                    UpdateCasePlayersVersusRepresentationVersus(db, dbTransaction, CasePlayers, IDUser);
                    break;
                // Mirrors the Versus case: the role's own rows are saved before the shared link
                // update runs.
                case EnumCaseCourtPlayers.VersusRepresentation:
                    UpdateCasePlayersVersusRepresentation(db, dbTransaction, CasePlayers, IDUser);
                    UpdateCasePlayersVersusRepresentationVersus(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Experts:
                    UpdateCasePlayersExperts(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Judges:
                    UpdateCasePlayersJudges(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.Team:
                    UpdateCasePlayersTeam(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.ExecutionAgent:
                    UpdateCasePlayersExecutionAgent(db, dbTransaction, CasePlayers, IDUser);
                    break;
                case EnumCaseCourtPlayers.InsolvencyAdmin:
                    UpdateCasePlayersInsolvencyAdmin(db, dbTransaction, CasePlayers, IDUser);
                    break;
            }
        }

        #endregion

        #endregion

        #endregion

      
    }
    #endregion
}
