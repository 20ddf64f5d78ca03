/*
 * Saves the edited participants of a case folder through stored procedures, with one public static
 * method per participant list: customers, Versus entries, their representatives, court houses,
 * witnesses, experts, judges and others. Each method walks its list in the objCasePlayers
 * container. Items flagged Modified go to an update procedure when their ID is positive and to an
 * insert procedure otherwise, and then a delete procedure runs for each entry in the matching
 * DeletedPlayers list. Every command joins the optional DbTransaction when one is given, and most
 * procedures receive the acting user ID. The Versus and VersusRepresentation methods replace
 * temporary negative IDs in the in-memory lists with the IDs returned by the insert procedures.
 * For that reason UpdateCasePlayersVersus has to run before UpdateCasePlayersVersusRepresentation
 * if a new Versus is to reach its representatives with a real ID.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Case;

namespace OBROTRA.DataAccess.Case
{
	public partial class CaseDataAccess : BaseDataAccess
	{
        #region Update

        /// <summary>
        /// Procedimiento para actualizar los datos de jugadores clientes
        /// </summary>
        public static void UpdateCasePlayersCustomers(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {
            // Holds the folder of the last customer processed. It stays -1 when the customer list
            // is empty, and that skips the rectify step at the end even if customer deletions were
            // sent.
            int iIDFolder = -1;

            // A fresh command is fetched from db for every procedure call in this method, so
            // parameters never carry over from one call to the next.
            DbCommand cmdCommand;

            foreach (objCaseCustomers objCaseCustomers in CasePlayers.CaseCustomers)
            {
             
                // An unmodified customer sends nothing for its own row, but it still goes through
                // the per-case loop below.
                if (objCaseCustomers.Modified)
                {
                    // An ID of 0 or below takes the insert path, so 0 counts as new as well. The
                    // ID is sent as @ID on both paths, and the insert's result is not read back,
                    // so the in-memory ID stays as it was.
                    if (objCaseCustomers.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersCustomerUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersCustomerInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseCustomers.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseCustomers.IDKLFolder);
                    // The folder-level customer row is always written with a null case, whatever
                    // this customer's IDKLCase list holds.
                    db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseCustomers.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseCustomers.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);
                    // Only this folder-level write sends @DefaultCustomer; the per-case calls
                    // below do not send it.
                    db.AddInParameter(cmdCommand, "@DefaultCustomer", DbType.Boolean, objCaseCustomers.DefaultCustomer); 
                    // With a transaction the command joins it, so the caller's writes commit or
                    // roll back together. Without one, each call runs on its own, and a failure
                    // partway leaves the earlier writes in the database.
                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }                  
                }

                //Los clientes de los procesos menores, no se guardan como, distintos registros, sino, como campo de texto dentro de un mismo registro (cuadro kunden).
                //Hay que hacer una actualización por cada proceso menor relacionado al Folder
                foreach (int IDKLCase in objCaseCustomers.IDKLCase)
                {
                   
                    // This runs once per entry in the customer's IDKLCase list, for every customer
                    // whether Modified or not. For example, a customer with cases 4 and 9 produces
                    // two calls carrying the same folder, entity and notes, and an empty list
                    // produces none.
                    cmdCommand = db.GetStoredProcCommand("spCasePlayersCustomerInsertUpdate");

                    // @ID is fixed at -1 on every call, so no row ID from the customer reaches
                    // this procedure.
                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, -1);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseCustomers.IDKLFolder);
                    db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, IDKLCase);
                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseCustomers.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseCustomers.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }
 
                }

                // This is overwritten on each pass, so after the loop it holds only the last
                // customer's folder. If the customers came from different folders, only that last
                // folder is rectified.
                iIDFolder = objCaseCustomers.IDKLFolder;
            }

           
            //Procesar los borrados de jugadores clientes
            foreach (objDeletdCaseCustomers objDeletdCaseCustomers in CasePlayers.DeletedPlayers.DeletedCaseCustomers)
            {
                // Customer deletions are identified by folder, case and entity rather than by a
                // row ID, and unlike the other delete loops in this class they send no @IDUser.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersCustomerDelete");

                db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objDeletdCaseCustomers.iIDFolder);

                // The case is added through the shared BaseDataAccess helper instead of
                // AddInParameter with DbType.Int32.
                BaseDataAccess.SPAddInParameter(db, cmdCommand, "@IDKLCase", objDeletdCaseCustomers.iIDCase);

                db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objDeletdCaseCustomers.iIDEntity);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }            
            }

            //Se rectifican las prestaciones y Gastos del cliente por defecto del Folder
            if (iIDFolder > 0)
            {
                // This runs once, after all customer writes and deletions, and only when iIDFolder
                // is positive. For example, a last customer with IDKLFolder 15 triggers it for
                // folder 15, while 0 or the initial -1 skips it.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersRectifyTaskExpenseCustomer");

                db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, iIDFolder);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    // Returning here stops the non-transactional call below from running the
                    // procedure a second time.
                    return;
                }

                db.ExecuteNonQuery(cmdCommand);
            }
        }


        /// <summary>
        /// Procedimiento para actualizar los datos de Versus y sus representantes
        /// </summary>
        public static void UpdateCasePlayersVersusRepresentation(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {

            DbCommand cmdCommand;
            // Receives the value from ExecuteScalar for both the update and the insert procedure,
            // but it is used only to remap new representatives.
            int iResult;
            //Se actualiza la lista de Representantes y Versus
            foreach (objCaseVersusRepresentation objCaseVersusRepresentation in CasePlayers.CaseVersusRepresentation)
            {
                // Unmodified representatives are skipped entirely, so their IDKLCaseVersus is not
                // sent again even if UpdateCasePlayersVersus changed it in memory.
                if (objCaseVersusRepresentation.Modified)
                {
                    if (objCaseVersusRepresentation.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseVersusRepresentation.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseVersusRepresentation.IDKLFolder);

                    // A case ID of 0 or below is sent as null instead of the raw value. For
                    // example, IDKLCase 12 goes out as 12, while 0 or -1 goes out as null.
                    if (objCaseVersusRepresentation.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, objCaseVersusRepresentation.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }


                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseVersusRepresentation.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseVersusRepresentation.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);
                    // For a representative of a new Versus, this holds a real ID only if
                    // UpdateCasePlayersVersus has already run and replaced the temporary negative
                    // value in this list.
                    db.AddInParameter(cmdCommand, "@IDKLCaseVersus", DbType.Int32, objCaseVersusRepresentation.IDKLCaseVersus);


                    if (dbTransaction != null)
                    {
                        // The scalar is converted to text and parsed. A null result throws
                        // NullReferenceException and non-numeric text throws FormatException, and
                        // in either case the earlier writes of this loop have already been sent.
                        iResult = int.Parse(db.ExecuteScalar(cmdCommand, dbTransaction).ToString());
                    }
                    else
                    {
                        iResult = int.Parse(db.ExecuteScalar(cmdCommand).ToString());
                    }

                    // Only negative IDs are remapped. An item with ID exactly 0 is inserted above,
                    // but no link entry is rewritten for it.
                    if (objCaseVersusRepresentation.ID < 0)
                    {
                        //Actualizar IDKLCaseVersusRepresentation en la lista, si el representante es un nuevo registro 
                        //para simular la relación a representar. 
                        foreach (objCaseVersusRepresentationVersus objCaseVersusRepresentationVersus in CasePlayers.CaseVersusRepresentationVersus)
                        {
                            // For example, a new representative with ID -2 whose insert returns 41
                            // turns every link entry holding -2 into 41. Temporary IDs must be
                            // distinct; otherwise the first item saved takes all entries holding
                            // that ID.
                            if (objCaseVersusRepresentationVersus.IDKLCaseVersusRepresentation == objCaseVersusRepresentation.ID)
                            {
                                objCaseVersusRepresentationVersus.IDKLCaseVersusRepresentation = iResult;
                            }
                        }
                    }
                }
            }

            //borrados de versus y representantes
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseVersusRepresentation)
            {
                // Deletions run after all inserts and updates and are keyed by row ID alone, with
                // the acting user passed along.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersVersusRepresentationDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }
        }

        /// <summary>
        /// Procedimiento para actualizar los datos de Versus
        /// </summary>
        public static void UpdateCasePlayersVersus(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {

            DbCommand cmdCommand;
            // Holds the procedure's scalar result, parsed to int; it is used only to replace
            // temporary negative Versus IDs in the two lists below.
            int iResult;

            //Se actualiza la lista de Versus
            foreach (objCaseVersus objCaseVersus in CasePlayers.CaseVersus)
            {
                // Items not flagged Modified are skipped, so neither a procedure call nor any
                // remapping happens for them.
                if (objCaseVersus.Modified)
                {
                    if (objCaseVersus.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersVersusUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersVersusInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseVersus.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseVersus.IDKLFolder);

                    // A case ID of 0 or below is sent as null, as in the other participant lists.
                    if (objCaseVersus.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, objCaseVersus.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }

                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseVersus.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseVersus.Notes);
                    // Reference is sent only by the Versus procedures; the other lists have no
                    // such field.
                    db.AddInParameter(cmdCommand, "@Reference", DbType.String, objCaseVersus.Reference);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        // A null or non-numeric scalar throws here, before any remapping for this
                        // Versus takes place.
                        iResult = int.Parse(db.ExecuteScalar(cmdCommand, dbTransaction).ToString());
                    }
                    else
                    {
                        iResult = int.Parse(db.ExecuteScalar(cmdCommand).ToString());
                    }

                    // Remapping happens only for negative IDs; an ID of 0 is inserted without any
                    // list being rewritten.
                    if (objCaseVersus.ID < 0)
                    {
                        //Actualizar IDKLCaseVersus en la lista, si el Versus es un nuevo registro 
                        //para simular la relación entre los representados y el Versus
                        foreach (objCaseVersusRepresentationVersus objCaseVersusRepresentationVersus in CasePlayers.CaseVersusRepresentationVersus)
                        {
                            // For example, a new Versus with ID -5 whose insert returns 88 turns
                            // every link entry pointing at -5 into 88.
                            if (objCaseVersusRepresentationVersus.IDKLCaseVersus == objCaseVersus.ID)
                            {
                                objCaseVersusRepresentationVersus.IDKLCaseVersus = iResult;
                            }
                        }
                        // Patching the representatives too lets
                        // UpdateCasePlayersVersusRepresentation send the real Versus ID in
                        // @IDKLCaseVersus when it runs afterwards. If it runs first, it sends -5
                        // instead of 88.
                        foreach (objCaseVersusRepresentation objCaseVersusRepresentation in CasePlayers.CaseVersusRepresentation)
                        {
                            if (objCaseVersusRepresentation.IDKLCaseVersus == objCaseVersus.ID)
                            {
                                objCaseVersusRepresentation.IDKLCaseVersus = iResult;
                            }
                        }
                    }
                }
            }

            //borrados de versus
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseVersus)
            {
                // Each deleted Versus is removed by row ID, together with the acting user, after
                // all saves of this method.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersVersusDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }

        }


        /// <summary>
        /// Procedimiento para actualizar los datos del tribunal
        /// </summary>
        public static void UpdateCasePlayersCourtHouse(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {
            DbCommand cmdCommand;

            // This uses the same insert-or-update choice as the other lists but reads no ID back,
            // so nothing in memory changes after an insert.
            foreach (objCaseCourtHouse objCaseCourtHouse in CasePlayers.CaseCourtHouse)
            {
                if (objCaseCourtHouse.Modified)
                {
                    if (objCaseCourtHouse.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersCourtHouseUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersCourtHouseInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseCourtHouse.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseCourtHouse.IDKLFolder);

                    // A case ID of 0 or below becomes null; a positive case ID is sent unchanged.
                    if (objCaseCourtHouse.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, objCaseCourtHouse.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }

                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseCourtHouse.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseCourtHouse.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);
                    // IDCourtHouseNode is the only field beyond the common set that court house
                    // rows send.
                    db.AddInParameter(cmdCommand, "@IDCourtHouseNode", DbType.Int32, objCaseCourtHouse.IDCourtHouseNode);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }
                }
            }

            //borrados de ubicación de tribunal
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseCourtHouse)
            {
                // Deleted court house entries are removed by row ID after all inserts and updates
                // have been sent.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersCourtHouseDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }
        }

        /// <summary>
        /// Procedimiento para actualizar los datos de Testigos
        /// </summary>
        public static void UpdateCasePlayersWitness(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {
            DbCommand cmdCommand;

            // Witnesses follow the common pattern and add quality, order and side fields on top of
            // the shared folder, case, entity, notes and user parameters.
            foreach (objCaseWitness objCaseWitness in CasePlayers.CaseWitness)
            {
                if (objCaseWitness.Modified)
                {
                    if (objCaseWitness.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersWitnessUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersWitnessInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseWitness.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseWitness.IDKLFolder);

                    // A case ID of 0 or below is sent as null; for example, 7 goes out as 7 and 0
                    // as null.
                    if (objCaseWitness.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, objCaseWitness.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }

                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseWitness.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseWitness.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                    // These three witness-only fields are sent on both the insert and the update
                    // path.
                    db.AddInParameter(cmdCommand, "@Quality", DbType.String, objCaseWitness.Quality);
                    db.AddInParameter(cmdCommand, "@OrderRol", DbType.Int32, objCaseWitness.OrderRoll);
                    db.AddInParameter(cmdCommand, "@WitnessSide", DbType.Int32, objCaseWitness.WitnessSide);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }
                }
            }

            // Deleted witnesses are removed by row ID, with the acting user, after every modified
            // witness has been saved.
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseWitness)
            {
                cmdCommand = db.GetStoredProcCommand("spCasePlayersWitnessDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }
        }

        /// <summary>
        /// Procedimiento para actualizar los datos de expertos
        /// </summary>
        public static void UpdateCasePlayersExperts(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {
            DbCommand cmdCommand;

            //se actualiza la lista de expertos
            foreach (objCaseExperts obs in CasePlayers.CaseExperts)
            {

                // Only experts flagged Modified reach the database; the rest are skipped without
                // any call.
                if (obs.Modified)
                {
                    if (obs.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersExpertsUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersExpertsInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, obs.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, obs.IDKLFolder);

                    // A case ID of 0 or below is sent as null instead of the raw number.
                    if (obs.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, obs.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }

                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, obs.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, obs.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                    // FunctionDescription and ExpertSide are the expert-only fields and go out on
                    // both procedure paths.
                    db.AddInParameter(cmdCommand, "@FunctionDescription", DbType.String, obs.FunctionDescription);
                    db.AddInParameter(cmdCommand, "@ExpertSide", DbType.Int32, obs.ExpertSide);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }
                }

            }

            //se actualiza la lista de expertos para eliminarlos
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseExperts)
            {
                // Each ID in the deleted experts list produces one delete call. An empty list
                // sends nothing, and a repeated ID is sent twice.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersExpertsDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);


                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }
        }

        /// <summary>
        /// Procedimiento para actualizar los datos de jueces y fiscales
        /// </summary>
        public static void UpdateCasePlayersJudges(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {
            DbCommand cmdCommand;

            //Se actualiza la lista de jueces y fiscales
            foreach (objCaseJudge objCaseJudge in CasePlayers.CaseJudge)
            {
                // Judges send only the common parameters; an ID of 0 or below selects the insert
                // procedure.
                if (objCaseJudge.Modified)
                {
                    if (objCaseJudge.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersJudgesUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersJudgesInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseJudge.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseJudge.IDKLFolder);

                    // A case ID of 0 or below is sent as null.
                    if (objCaseJudge.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, objCaseJudge.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }

                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseJudge.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseJudge.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }
                }
            }

            //borrados de jueces y fiscales
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseJudge)
            {
                // Deleted judges are removed by row ID after all judge inserts and updates.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersJudgeDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }
        }

        /// <summary>
        /// Procedimiento para actualizar los datos de los demás participantes del proceso
        /// </summary>
        public static void UpdateCasePlayersOthers(Database db, DbTransaction dbTransaction, OBROTRA.BusinessObjects.Case.objCasePlayers CasePlayers, int IDUser)
        {
            DbCommand cmdCommand;

            //Se actualiza la lista de los demás participantes
            foreach (objCaseOthers objCaseOthers in CasePlayers.CaseOthers)
            {
                // Other participants use exactly the common parameter set with no extra fields,
                // and no ID is read back after an insert.
                if (objCaseOthers.Modified)
                {
                    if (objCaseOthers.ID > 0)
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersOthersUpdate");
                    }
                    else
                    {
                        cmdCommand = db.GetStoredProcCommand("spCasePlayersOthersInsert");
                    }

                    db.AddInParameter(cmdCommand, "@ID", DbType.Int32, objCaseOthers.ID);
                    db.AddInParameter(cmdCommand, "@IDKLFolder", DbType.Int32, objCaseOthers.IDKLFolder);

                    // A case ID of 0 or below is sent as null; a positive one is sent as is.
                    if (objCaseOthers.IDKLCase > 0)
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, objCaseOthers.IDKLCase);
                    }
                    else
                    {
                        db.AddInParameter(cmdCommand, "@IDKLCase", DbType.Int32, null);
                    }

                    db.AddInParameter(cmdCommand, "@IDEntity", DbType.Int32, objCaseOthers.IDEntity);
                    db.AddInParameter(cmdCommand, "@Notes", DbType.String, objCaseOthers.Notes);
                    db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                    if (dbTransaction != null)
                    {
                        db.ExecuteNonQuery(cmdCommand, dbTransaction);
                    }
                    else
                    {
                        db.ExecuteNonQuery(cmdCommand);
                    }
                }
            }

            //borrados de los demás participantes
            foreach (int iID in CasePlayers.DeletedPlayers.DeletedCaseOthers)
            {
                // Each listed ID gets its own delete call, made after the saves above and sent
                // with the acting user.
                cmdCommand = db.GetStoredProcCommand("spCasePlayersOthersDelete");

                db.AddInParameter(cmdCommand, "@ID", DbType.Int32, iID);
                db.AddInParameter(cmdCommand, "@IDUser", DbType.Int32, IDUser);

                if (dbTransaction != null)
                {
                    db.ExecuteNonQuery(cmdCommand, dbTransaction);
                }
                else
                {
                    db.ExecuteNonQuery(cmdCommand);
                }
            }
        }

        #endregion


    }
}
