/*
 * Saves the player lists of a case (insurers, parties, insolvency administrators, execution
 * agents, team members and versus-representation links) through stored procedures, and offers a
 * set of case lookups, checks and deletes. Each Update method walks one collection of an
 * objCasePlayers. It sends rows flagged as modified to an Update or Insert procedure, chosen by
 * the sign of their ID, and then sends each ID queued in the matching DeletedPlayers list to a
 * Delete procedure. Every Update method takes an optional DbTransaction, so a caller can run
 * several of them as one unit. Most public members come in pairs: one overload uses the shared
 * _dbOBROTRA database and passes it to a twin that takes an explicit Database and does the work.
 * Methods that return an IDataReader hand an open reader to the caller, who must dispose it.
 */
using System;

using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.DataAccess.Case;
using OBROTRA.BusinessObjects.Case;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Case
{
    public partial class CaseDataAccess : BaseDataAccess
    {
        #region " Data Update Methods "
        /// <summary>
        /// Writes the insurer rows of CasePlayers.CaseInsurer and then removes those listed in
        /// DeletedPlayers.DeletedCaseInsurer. An item with ID 15 goes to
        /// spCasePlayersInsurerUpdate. An item with ID 0 or -2 counts as new and goes to
        /// spCasePlayersInsurerInsert. Nothing is returned, and IDs generated by the Insert
        /// procedure are not read back into the objects.
        /// </summary>
        public static void UpdateCasePlayersInsurer(
            Database db,
            DbTransaction dbTransaction,
            objCasePlayers CasePlayers,
            Int32 IDUser)
        {
            DbCommand dbCommand;

            foreach (objCaseInsurer succasegroup in CasePlayers.CaseInsurer)
            {
                // Only rows flagged Modified reach the database, so an unchanged row costs no
                // round trip; a new row that is not flagged Modified is never inserted.
                if (succasegroup.Modified)
                {
                    if(succasegroup.ID > 0 )
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersInsurerUpdate");
                    }
                    else
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersInsurerInsert");    
                    }

                    // @ID is added on both branches, so the Insert procedure also receives the
                    // temporary non-positive ID, for example 0 or -2, and must accept that
                    // parameter.
                    db.AddInParameter(dbCommand, "@ID", DbType.Int32, succasegroup.ID);
                    db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, succasegroup.IDKLFolder);
                    // A case ID of zero or below is sent as null rather than as the number, for
                    // example IDKLCase = 0 gives @IDKLCase = null while 37 gives 37.
                    if(succasegroup.IDKLCase > 0)
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, succasegroup.IDKLCase);
                    else
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);
                    db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, succasegroup.IDEntity);
                    db.AddInParameter(dbCommand, "@Notes", DbType.String, succasegroup.Notes);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    // With a transaction the command joins it, and the caller decides whether to
                    // commit or roll back. Without one, Enterprise Library opens and closes a
                    // connection for each call, so each row commits on its own, and a failure
                    // midway leaves the earlier rows saved.
                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
            }

            // Deletes run after all saves, with one procedure call per queued ID; an ID that
            // appears twice in the list is sent twice.
            foreach (int iIDDeleted in CasePlayers.DeletedPlayers.DeletedCaseInsurer)
            {
                dbCommand = db.GetStoredProcCommand("spCasePlayersInsurerDelete");
                db.AddInParameter(dbCommand, "@ID", DbType.Int32, iIDDeleted);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Same save-then-delete pattern as the insurer method, applied to CasePlayers.CaseParties
        /// and DeletedPlayers.DeletedCaseParties with the spCasePlayersParties procedures.
        /// </summary>
        public static void UpdateCasePlayersParties(
            Database db,
            DbTransaction dbTransaction,
            objCasePlayers CasePlayers,
            Int32 IDUser)
        {
            DbCommand dbCommand;

            foreach (objCaseParties succasegroup in CasePlayers.CaseParties)
            {
                if (succasegroup.Modified)
                {
                    if (succasegroup.ID > 0)
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersPartiesUpdate");
                        // Unlike the other player methods, @ID is added only on the Update branch,
                        // so spCasePlayersPartiesInsert is called without an @ID parameter; any
                        // change to either procedure's signature must keep this difference in
                        // mind.
                        db.AddInParameter(dbCommand, "@ID", DbType.Int32, succasegroup.ID);
                    }
                    else
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersPartiesInsert");
                    }                    
                    // Parameters shared by both branches are added after the branch, so the Update
                    // command gets @ID first and the rest in the same order as the Insert command.
                    db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, succasegroup.IDKLFolder);

                    if (succasegroup.IDKLCase > 0)
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, succasegroup.IDKLCase);
                    else
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);

                    db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, succasegroup.IDEntity);
                    db.AddInParameter(dbCommand, "@Notes", DbType.String, succasegroup.Notes);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
            }

            foreach (int iIDDeleted in CasePlayers.DeletedPlayers.DeletedCaseParties)
            {
                dbCommand = db.GetStoredProcCommand("spCasePlayersPartiesDelete");
                db.AddInParameter(dbCommand, "@ID", DbType.Int32, iIDDeleted);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }
        }

        private static void UpdateCasePlayersInsolvencyAdmin(
            Database db,
            DbTransaction dbTransaction,
            objCasePlayers CasePlayers,
            Int32 IDUser)
        {
            DbCommand dbCommand;

            foreach (objCaseInsolvencyAdmin succasegroup in CasePlayers.CaseInsolvencyAdmin)
            {
                if (succasegroup.Modified)
                {
                    if(succasegroup.ID > 0 )
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersInsolvencyAdminUpdate");
                    }
                    else
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersInsolvencyAdminInsert");    
                    }

                    db.AddInParameter(dbCommand, "@ID", DbType.Int32, succasegroup.ID);
                    db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, succasegroup.IDKLFolder);
                    // Non-positive case IDs become null here as in the other player methods.
                    if(succasegroup.IDKLCase > 0)
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, succasegroup.IDKLCase);
                    else
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);
                    db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, succasegroup.IDEntity);
                    db.AddInParameter(dbCommand, "@Notes", DbType.String, succasegroup.Notes);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    // Runs inside the caller's transaction when one is given, otherwise as a
                    // stand-alone command.
                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
            }

            // Each queued ID is removed through spCasePlayersInsolvencyAdminDelete, the same
            // procedure UnbindEntityByID uses for this role.
            foreach (int iIDDeleted in CasePlayers.DeletedPlayers.DeletedCaseInsolvencyAdmin)
            {
                dbCommand = db.GetStoredProcCommand("spCasePlayersInsolvencyAdminDelete");
                db.AddInParameter(dbCommand, "@ID", DbType.Int32, iIDDeleted);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }
        }

        private static void UpdateCasePlayersExecutionAgent(
            Database db,
            DbTransaction dbTransaction,
            objCasePlayers CasePlayers,
            Int32 IDUser)
        {
            DbCommand dbCommand;

            foreach (objCaseExecutionAgent succasegroup in CasePlayers.CaseExecutionAgent)
            {
                if (succasegroup.Modified)
                {
                    if (succasegroup.ID > 0)
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersExecutionAgentUpdate");
                    }
                    else
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersExecutionAgentInsert");
                    }

                    db.AddInParameter(dbCommand, "@ID", DbType.Int32, succasegroup.ID);
                    db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, succasegroup.IDKLFolder);
                    // Non-positive case IDs are passed as null.
                    if (succasegroup.IDKLCase > 0)
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, succasegroup.IDKLCase);
                    else
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);
                    db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, succasegroup.IDEntity);
                    db.AddInParameter(dbCommand, "@Notes", DbType.String, succasegroup.Notes);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
            }

            // Deletes follow the saves and use spCasePlayersExecutionAgentDelete, which is also
            // reached from UnbindEntityByID.
            foreach (int iIDDeleted in CasePlayers.DeletedPlayers.DeletedCaseExecutionAgent)
            {
                dbCommand = db.GetStoredProcCommand("spCasePlayersExecutionAgentDelete");
                db.AddInParameter(dbCommand, "@ID", DbType.Int32, iIDDeleted);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static bool IsInternalReferenceUnique(int IDKLCase, string InternalReference)
        {
            return IsInternalReferenceUnique(_dbOBROTRA, IDKLCase, InternalReference);
        }

        /// <summary>
        /// Asks spCaseIsInternalReferenceUnique whether InternalReference is free for the given
        /// case. Here IDKLCase is sent as the plain number, even when it is zero or negative,
        /// unlike the player methods that turn such values into null.
        /// </summary>
        public static bool IsInternalReferenceUnique(Database db, int IDKLCase, string InternalReference)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseIsInternalReferenceUnique");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            db.AddInParameter(dbCommand, "@InternalReference", DbType.String, InternalReference);

            // The procedure must return a bit in the first column of the first row; a null result
            // or a DBNull value makes the unboxing cast throw instead of returning false.
            return (bool)db.ExecuteScalar(dbCommand);
        }

        /// <summary>
        /// Team members follow the same pattern: modified rows with ID &gt; 0 are updated, other
        /// modified rows are inserted with their non-positive ID, and then IDs queued in
        /// DeletedCaseTeam are deleted, all optionally inside dbTransaction.
        /// </summary>
        public static void UpdateCasePlayersTeam(
            Database db,
            DbTransaction dbTransaction,
            objCasePlayers CasePlayers,
            Int32 IDUser)
        {            
            DbCommand dbCommand;

            foreach (objCaseTeam succasegroup in CasePlayers.CaseTeam)
            {
                if (succasegroup.Modified)
                {
                    if(succasegroup.ID > 0 )
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersTeamUpdate");
                    }
                    else
                    {
                        dbCommand = db.GetStoredProcCommand("spCasePlayersTeamInsert");    
                    }

                    db.AddInParameter(dbCommand, "@ID", DbType.Int32, succasegroup.ID);
                    db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, succasegroup.IDKLFolder);
                    // A case ID of zero or below is sent as null.
                    if(succasegroup.IDKLCase > 0)
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, succasegroup.IDKLCase);
                    else
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);
                    db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, succasegroup.IDEntity);
                    db.AddInParameter(dbCommand, "@Notes", DbType.String, succasegroup.Notes);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
            }

            // One delete call is made per queued team ID, after all inserts and updates.
            foreach (int iIDDeleted in CasePlayers.DeletedPlayers.DeletedCaseTeam)
            {
                dbCommand = db.GetStoredProcCommand("spCasePlayersTeamDelete");
                db.AddInParameter(dbCommand, "@ID", DbType.Int32, iIDDeleted);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static DataSet CasePlayersVersusRepresentationVersusGet(
            int? IDKLFolder,
            int IDKLCase,
            int IDUser)
        {
            return CasePlayersVersusRepresentationVersusGet(_dbOBROTRA, IDKLFolder, IDKLCase, IDUser);
        }

        /// <summary>
        /// Loads the versus-representation links of a folder or case for the given user into a
        /// DataSet.
        /// </summary>
        public static DataSet CasePlayersVersusRepresentationVersusGet(
            Database db,
            int? IDKLFolder,
            int IDKLCase,
            int IDUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationVersusGet");
            // IDKLFolder is nullable, so a caller can omit the folder and send null.
            db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, IDKLFolder);
            // IDKLCase is treated as the player methods treat it: for example 0 becomes null and
            // 12 stays 12.
            if (IDKLCase > 0)
                db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, IDKLCase);
            else
                db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);
            
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

            // ExecuteDataSet fills a disconnected DataSet, so no reader or connection is left for
            // the caller to close.
            return db.ExecuteDataSet(dbCommand);            
        }

        /// <summary>
        /// Only adds new versus-representation links and removes queued ones; it has no update
        /// path.
        /// </summary>
        public static void UpdateCasePlayersVersusRepresentationVersus(
            Database db,
            DbTransaction dbTransaction,
            objCasePlayers CasePlayers,
            Int32 IDUser)
        {
            DbCommand dbCommand;

            foreach (objCaseVersusRepresentationVersus succasegroup in CasePlayers.CaseVersusRepresentationVersus)
            {
                // Only entries whose IDKLCaseVersusRepresentationVersus is negative are inserted.
                // Entries with 0 or a positive ID are skipped, and the Modified flag is not
                // consulted, so an existing link with ID 8 is never rewritten here.
                if (succasegroup.IDKLCaseVersusRepresentationVersus < 0)
                {
                    dbCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationVersusInsert");
                    
                    // The negative temporary ID itself is sent as the first parameter, together
                    // with the two IDs that the link joins.
                    db.AddInParameter(dbCommand, "@IDKLCaseVersusRepresentationVersus", DbType.Int32, succasegroup.IDKLCaseVersusRepresentationVersus);
                    db.AddInParameter(dbCommand, "@IDKLCaseVersus", DbType.Int32, succasegroup.IDKLCaseVersus);
                    db.AddInParameter(dbCommand, "@IDKLCaseVersusRepresentation", DbType.Int32, succasegroup.IDKLCaseVersusRepresentation);
                    db.AddInParameter(dbCommand, "@IDKLFolder", DbType.Int32, succasegroup.IDKLFolder);
                    if (succasegroup.IDKLCase > 0)
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, succasegroup.IDKLCase);
                    else
                        db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, null);
                    db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                        db.ExecuteNonQuery(dbCommand, dbTransaction);
                    else
                        db.ExecuteNonQuery(dbCommand);
                }
            }

            // Deletes use the parameter name @IDKLCaseVersusRepresentationVersus rather than @ID,
            // which matches the key used when inserting.
            foreach (int iIDDeleted in CasePlayers.DeletedPlayers.DeletedCaseVersusRepresentationVersus)
            {
                dbCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationVersusDelete");
                db.AddInParameter(dbCommand, "@IDKLCaseVersusRepresentationVersus", DbType.Int32, iIDDeleted);
                db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                    db.ExecuteNonQuery(dbCommand, dbTransaction);
                else
                    db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static DataSet GetAllCaseByEntityId(int iIDEntity)
        {
            return GetAllCaseByEntityId(_dbOBROTRA, iIDEntity);
        }

        /// <summary>
        /// Returns the DataSet from spCaseGetAllByIDEntityCustomer for one entity ID, with no check
        /// on the value passed.
        /// </summary>
        public static DataSet GetAllCaseByEntityId(Database db, int iIDEntity)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseGetAllByIDEntityCustomer");
            db.AddInParameter(dbCommand, "@IDEntity", DbType.Int32, iIDEntity);

            return db.ExecuteDataSet(dbCommand);
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static void DeleteCaseByID(int iIDKLCase, int idUser)
        {
            DeleteCaseByID(_dbOBROTRA, iIDKLCase, idUser);
        }

        /// <summary>
        /// Deletes a whole case and records the user. It takes no transaction, so it always commits
        /// on its own and cannot be grouped with the player updates above.
        /// </summary>
        public static void DeleteCaseByID(Database db, int iIDKLCase, int idUser)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseDeleteByID");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, iIDKLCase);
            db.AddInParameter(dbCommand, "@IDUser", DbType.Int32, idUser);

            db.ExecuteNonQuery(dbCommand);
        }

        public static string GetCaseReferenceByID(int iIDKLCase)
        {
            return GetCaseReferenceByID(_dbOBROTRA, iIDKLCase);
        }

        /// <summary>
        /// For an ID of zero or below this returns an empty string without querying. Otherwise it
        /// runs a text query instead of a stored procedure, with the ID appended as its decimal
        /// text, for example 42 gives "where IDKLCase = 42".
        /// </summary>
        public static string GetCaseReferenceByID(Database db, int iIDKLCase)
        {
            if (iIDKLCase <= 0)
                return string.Empty;
            return SQLExecuteString(db, @" Select InternalReference from KLCase where IDKLCase = " + iIDKLCase.ToString());
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static IDataReader CanDeleteCase(int iIDKLCase)
        {
            return CanDeleteCase(_dbOBROTRA, iIDKLCase);
        }

        /// <summary>
        /// Returns the open reader from spCaseCanDelete; the caller reads whatever rows it gives
        /// and must dispose the reader to release its connection.
        /// </summary>
        public static IDataReader CanDeleteCase(Database db, int iIDKLCase)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseCanDelete");
            db.AddInParameter(dbCommand, "@IDKLCase", DbType.Int32, iIDKLCase);

            return db.ExecuteReader(dbCommand);
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static DataSet GetAllCasesByFolderAndQuality(int IDKLFolder, int IDKLCaseQuality)
        {
            return GetAllCasesByFolderAndQuality(_dbOBROTRA, IDKLFolder, IDKLCaseQuality);
        }

        /// <summary>
        /// Calls spCaseGetAllByFolder with a folder and a quality ID. Parameters and execution go
        /// through the class helpers SPAddInParameter and SQLExecuteDataSet rather than the
        /// Database methods used elsewhere in this file.
        /// </summary>
        public static DataSet GetAllCasesByFolderAndQuality(Database db, int IDKLFolder, int IDKLCaseQuality)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spCaseGetAllByFolder");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, dbCommand, "@IDKLCaseQuality", IDKLCaseQuality);
            

            return SQLExecuteDataSet(db, dbCommand);
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static IDataReader GetCaseById1(int IDKLCase)
        {
            return GetCaseById1(_dbOBROTRA, IDKLCase);
        }

        /// <summary>
        /// Returns null for a case ID of zero or below, so callers must check for null before
        /// reading; otherwise it returns the reader from spAddinCaseGetByID.
        /// </summary>
        public static IDataReader GetCaseById1(Database db, int IDKLCase)
        {
            if (IDKLCase <= 0)
                return null;

            DbCommand dbCommand = db.GetStoredProcCommand("spAddinCaseGetByID");
            SPAddInParameter(db, dbCommand, @"@IDKLCase", IDKLCase);
            return SQLExecuteReader(db, dbCommand);
        }

        public static IDataReader GetCaseVersusById(int IDKLFolder, int IDKLCase)
        {
            return GetCaseVersusById(_dbOBROTRA, IDKLFolder, IDKLCase);
        }

        /// <summary>
        /// Also returns null when IDKLCase &lt;= 0. Only the case ID is checked, and IDKLFolder is
        /// passed on whatever its value.
        /// </summary>
        public static IDataReader GetCaseVersusById(Database db, int IDKLFolder, int IDKLCase)
        {
            if (IDKLCase <= 0)
                return null;

            DbCommand dbCommand = db.GetStoredProcCommand("spAddinCaseVersusGetByID");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, dbCommand, @"@IDKLCase", IDKLCase);
            return SQLExecuteReader(db, dbCommand);
        }

        public static IDataReader GetCaseVersusRepresentationById(int IDKLFolder, int IDKLCase)
        {
            return GetCaseVersusRepresentationById(_dbOBROTRA, IDKLFolder, IDKLCase);
        }

        /// <summary>
        /// Same guard and parameter pair as GetCaseVersusById, but reads representation rows from
        /// spAddinCaseVersusRepresentationGetByID.
        /// </summary>
        public static IDataReader GetCaseVersusRepresentationById(Database db, int IDKLFolder, int IDKLCase)
        {
            if (IDKLCase <= 0)
                return null;

            DbCommand dbCommand = db.GetStoredProcCommand("spAddinCaseVersusRepresentationGetByID");
            SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, dbCommand, @"@IDKLCase", IDKLCase);
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static void UnbindEntityByID(EnumCaseCourtPlayers PlayerRole, int IDEntity, int IDKLFolder, int ID, int IDUser)
        {
            UnbindEntityByID(_dbOBROTRA, PlayerRole, IDEntity, IDKLFolder, ID, IDUser);
        }

        /// <summary>
        /// Removes one player from a case by picking a delete procedure according to PlayerRole.
        /// This runs as a single stand-alone command with no transaction.
        /// </summary>
        public static void UnbindEntityByID(Database db, EnumCaseCourtPlayers PlayerRole, int IDEntity, int IDKLFolder, int ID, int IDUser)
        {
            DbCommand dbCommand = null;

            switch(PlayerRole)
            {
                // Customer rows are keyed by entity and folder rather than by row ID, and no
                // @IDUser is sent, so the ID and IDUser arguments are ignored for this role.
                case EnumCaseCourtPlayers.Customer:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersCustomerDelete");
                    SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
                    SPAddInParameter(db, dbCommand, "@IDKLFolder", IDKLFolder);
                    break;
                // Every other role deletes by row ID and records IDUser, so IDEntity and
                // IDKLFolder are ignored for these roles.
                case EnumCaseCourtPlayers.CourtHouse:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersCourtHouseDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.Experts:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersExpertsDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.Judges:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersJudgesDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.Others:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersOthersDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.CaseVersusSubTypeVersus:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersVersusDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.CaseVersusSubTypeRepresentation:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.Witnesses:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersWitnessDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                // Insurer, ExecutionAgent and InsolvencyAdmin reuse the same delete procedures
                // that the Update methods call for queued deletions, so both paths delete these
                // roles the same way.
                case EnumCaseCourtPlayers.Insurer:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersInsurerDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.ExecutionAgent:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersExecutionAgentDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
                case EnumCaseCourtPlayers.InsolvencyAdmin:
                    dbCommand = db.GetStoredProcCommand("spCasePlayersInsolvencyAdminDelete");
                    SPAddInParameter(db, dbCommand, "@ID", ID);
                    SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                    break;
            }

            // A PlayerRole value with no case above leaves dbCommand null, so the call does
            // nothing and raises no error.
            if(dbCommand != null)
                SQLExecuteNonQuery(db, dbCommand);
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static IDataReader LoadAdditionalFields()
        {
            return LoadAdditionalFields(_dbOBROTRA);
        }

        /// <summary>
        /// Returns an open reader over every row from spKLCaseAdditionalLabelGetAll; it takes no
        /// filter, and the caller must dispose the reader.
        /// </summary>
        public static IDataReader LoadAdditionalFields(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLCaseAdditionalLabelGetAll");
            return SQLExecuteReader(db, dbCommand);
        }

        /// <summary>
        /// Delegates to the Database overload using _dbOBROTRA.
        /// </summary>
        public static int CountCase()
        {
            return CountCase(_dbOBROTRA);
        }
        #endregion              

    }   
}
