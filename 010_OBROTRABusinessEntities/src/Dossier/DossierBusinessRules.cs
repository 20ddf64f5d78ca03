using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using OBROTRA.Util;
using OBROTRA.DataAccess.Dossier;
using OBROTRA.DataAccess.Folder;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.Dossier
{
    /// <summary>
    /// Business rules for dossiers. Each write runs in its own transaction on the shared
    /// ConnectionManager and rolls back fully on any exception.
    /// </summary>
    public class DossierBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Busca o valor da hora de um determinado dossier.
        /// </summary>
        /// <param name="dossierID">ID do dossier</param>
        /// <param name="clienteID">ID do cliente</param>
        /// <returns>Valor da hora salvo no KL para determinado dossier.</returns>
        public static decimal GetValorHora(int dossierID, int clienteID)
        {
            return DossierDataAccess.GetValorHora(ConnectionManager.GetInstance().DBConfigInstance(), dossierID, clienteID);
        }

        /// <summary>
        /// Insere e atualiza o valor da hora dos dossiers dos advogadas no KL.
        /// </summary>
        /// <param name="dtDossierAdvogado">Tabela com os valores da hora por cliente, dossier e advogado.</param>
        /// <param name="bOBROTRASincroniza">Indica se os valores também são gravados na segunda base de dados.</param>
        public static void UpdateInsertDossierAdvogado( OBROTRA.BusinessEntities.Tarefa.DataSetTarefa.DTDossierAdvogadoDataTable dtDossierAdvogado , bool bOBROTRASincroniza)
        {
            // Holds the ID of the mirrored row in the second database, or -1 when no mirror row is
            // written.
            int iIDKSIDossierAdvogado;
            // The manager is shared, so the connection, transaction and DB it holds are reset in
            // the finally block for the next caller.
            ConnectionManager manager = ConnectionManager.GetInstance();
            try
            {
                // The connection is opened on the configuration database and the transaction is
                // started on it, so every row in the table is saved or rolled back together.
                manager.Connection = manager.DBConfigInstance().CreateConnection();
                manager.Connection.Open();
                manager.BeginTransaction();
                // The second transaction is opened only when mirroring is requested. The rollback
                // and cleanup below depend on Transaction2 being null otherwise.
                if (bOBROTRASincroniza) manager.BeginTransaction2(manager.DBDefaultInstance());
                foreach (OBROTRA.BusinessEntities.Tarefa.DataSetTarefa.DTDossierAdvogadoRow dr in dtDossierAdvogado.Rows)
                {
                    // Rows that already exist are only ever updated in the main database. The
                    // second database is touched only for new rows.
                    if (dr.DossierAdvogadoExiste)
                    {  
                        // Only a row whose rate differs from the rate it was loaded with is
                        // written again, so unchanged rows cost no database call. The original
                        // version is parsed from its string form, so a null original value would
                        // make the parse throw and roll back the whole batch.
                        if (decimal.Parse(dr["ValorHora", DataRowVersion.Original].ToString()) != dr.ValorHora)
                        {
                            DossierDataAccess.UpdateDossierAdvogado(manager.DBConfigInstance(), manager.Transaction, dr.ClienteID, dr.DossierID, dr.AdvogadoID, dr.ValorHora);
                        }
                    }
                    else
                    {
                        // The second database is written first because the ID it returns is stored
                        // with the new row. When mirroring is off, -1 is stored in its place.
                        if (bOBROTRASincroniza)
                            iIDKSIDossierAdvogado = InsertUpdateDossierAdvogadoInKL(manager.DB2, manager.Transaction2, dr.ClienteID, dr.DossierID, dr.AdvogadoID, dr.ValorHora);
                        else
                            iIDKSIDossierAdvogado = -1;

                        DossierDataAccess.InsertDossierAdvogado(manager.DBConfigInstance(), manager.Transaction, dr.ClienteID, dr.DossierID, dr.AdvogadoID, dr.ValorHora, iIDKSIDossierAdvogado);
                    }
                }

                // Both commits run only after every row has succeeded.
                manager.CommitTransaction();
                manager.CommitTransaction2();
            }
            catch
            {
                // Either transaction may still be null if the failure happened before it was
                // begun, so each rollback is guarded separately.
                if (manager.Transaction != null)
                    manager.RollBackTransaction();
                     
                if(manager.Transaction2 != null)
                    manager.RollBackTransaction2();
                    
                // The original exception is rethrown unchanged after both rollbacks.
                throw;
            }
            finally
            {
                // The second connection is released first. The main connection is then closed and
                // cleared so the shared manager does not keep a stale connection or transaction.
                if (manager.Transaction2 != null) manager.EndConnection2();
                if (manager.Connection != null)
                {
                    if (manager.Transaction != null)
                        manager.Transaction = null;
                    if (manager.Connection.State != ConnectionState.Closed)
                        manager.Connection.Close();
                    manager.Connection = null;
                    manager.DB = null;
                }
            }
        }

        /// <summary>
        /// Insere e atualiza o valor da hora dos dossiers dos advogadas no KL.
        /// </summary>
        /// <param name="db">Banco de dados que a transação pertence.</param>
        /// <param name="trans">Transação para controle da alteração.</param>
        /// <param name="clienteID">ID do cliente.</param>
        /// <param name="dossierID">ID do dossier.</param>
        /// <param name="advogadoID">ID do advogado.</param>
        /// <param name="valorHora">Valor da hora trabalhada no dossier pelo advogado.</param>
        private static int InsertUpdateDossierAdvogadoInKL(Database db, DbTransaction trans, int clienteID, int dossierID, int advogadoID, decimal valorHora)
        {
            // Looks the row up by client, dossier and lawyer inside the same transaction, so a row
            // inserted earlier in this batch is found. An ID greater than zero means the row
            // already exists.
            int iIDKSIDossierAdvogado = DossierDataAccess.GetDossierAdvogadoIDInKL(db, trans, clienteID, dossierID, advogadoID);

            if (iIDKSIDossierAdvogado > 0)
            {
                DossierDataAccess.UpdateDossierAdvogadoInKL(db, trans, iIDKSIDossierAdvogado, valorHora);
            }
            else
            {
                // The ID of the row just inserted is returned so the caller can link it to the
                // main-database row.
                iIDKSIDossierAdvogado = DossierDataAccess.InsertDossierAdvogadoInKL(db, trans, clienteID, dossierID, advogadoID, valorHora);
            }
            
            return iIDKSIDossierAdvogado;
        }

        public static void UpdateDossierAdvogado()
        {

        }

        public static void InsertDossierAdvogado()
        { 

        }

        /// <summary>
        /// Insere um novo dossier 
        /// </summary>
        /// <param name="MyFolder">Folder</param>
        /// <returns>Return a INT</returns>
        public static int InsertFolder(Folder MyFolder, int IDUser, DateTime Date)
        {
            int result;

            ConnectionManager manager = ConnectionManager.GetInstance();
            try
            {
                // The dossier row and its managers are written in one transaction, so a failure
                // leaves no dossier without its managers.
                manager.BeginTransaction(manager.DBKSIInstance());

                result = DossierDataAccess.InsertFolder(manager.DBKSIInstance(), manager.Transaction,
                                                        IDUser, Date,
                                                        MyFolder.InternalReference,
                                                        MyFolder.OpenDate,
                                                        MyFolder.Description,
                                                        MyFolder.Active,
                                                        MyFolder.Status);

                // -1 means "no manager chosen", and those slots are skipped. Manager 1 and manager
                // 2 are stored with order values 1 and 2, and LoadFolder later reads them back in
                // that order.
                if (MyFolder.IDEntidadeGestor1 != -1)
                    DossierDataAccess.InsertManagerEntity(manager.DBKSIInstance(), manager.Transaction, IDUser, Date, 1, result, MyFolder.IDEntidadeGestor1, 18, 1);
                if (MyFolder.IDEntidadeGestor2 != -1)
                    DossierDataAccess.InsertManagerEntity(manager.DBKSIInstance(), manager.Transaction, IDUser, Date, 1, result, MyFolder.IDEntidadeGestor2, 18, 2);

                manager.CommitTransaction();
            }
            catch (Exception)
            {
                manager.RollBackTransaction();
                throw;
            }
            finally
            {
                // Runs on both success and failure to release the shared transaction state.
                manager.EndTransaction();
            }

            return result;
        }

        /// <summary>
        /// Carrega o dossier
        /// </summary>
        /// <param name="IDKLFolder">ID do Dossier</param>
        /// <returns>Retorna um formulario</returns>
        public static IDataReader GetFolderById(int IDKLFolder)
        {
            // Passing 0 as the user loads the dossier without a user context.
            return FolderDataAccess.GetFolderById(IDKLFolder, 0);
        }

        public static IDataReader GetFolderById(int IDKLFolder, int iIDUser)
        {
            return FolderDataAccess.GetFolderById(IDKLFolder, iIDUser);
        }

        /// <summary>
        /// Busca os processos associados ao dossier
        /// </summary>
        /// <param name="IDKLFolder">ID do dossier</param>
        /// <returns>Retorna os processos associados ao dossier</returns>
        public static IDataReader GetCasesByIdFolder(int IDKLFolder)
        {
            return DossierDataAccess.GetCasesByIdFolder(IDKLFolder);
        }
        public static DataSet GetCasesByIdFolderDS(int IDKLFolder)
        {
            return DossierDataAccess.GetCasesByIdFolderDS(IDKLFolder);
        }

        /// <summary>
        /// Busca todos os dossier
        /// </summary>
        /// <returns>Retorna um DataSet com os dossiers</returns>
        public static DataSet GetAllFolders()
        {
            // The empty DataSet created here is replaced by the one returned from the data layer.
            DataSet allFolders = new DataSet();

            allFolders = DossierDataAccess.GetAllFolders();

            // Manager names are added as two extra columns so a grid can show them without a
            // second query per row.
            allFolders.Tables[0].Columns.Add("Gestor1");
            allFolders.Tables[0].Columns.Add("Gestor2");

            foreach (DataRow dr in allFolders.Tables[0].Rows)
            { 
                // The query runs once per dossier, so the number of queries grows with the number
                // of dossiers.
                using (IDataReader mgEntities = DossierDataAccess.GetManagerEntitiesByFolder((int)dr["IDKLFolder"]))
                {
                    // Names fill Gestor1 and then Gestor2 in reader order. Rows with a null name
                    // are skipped without using up a slot. A third named manager would address a
                    // column "Gestor3", which does not exist.
                    int iCurrent = 1;
                    while (mgEntities.Read())
                    {
                        if (!mgEntities.IsDBNull(mgEntities.GetOrdinal("Name")))
                        {
                            dr["Gestor" + iCurrent++] = mgEntities.GetString(mgEntities.GetOrdinal("Name"));
                        }
                    }
                }
            }
                

            return allFolders;
        }

        /// <summary>
        /// Busca os nomes das entidades paciente de um dossier
        /// </summary>
        /// <returns>Retorna os nomes das entidades paciente</returns>
        public static string[] GetPatientEntitiesByFolder(int IDKLFolder)
        {
            List<string> patients = new List<string>();

            using (IDataReader dr = DossierDataAccess.GetPatientEntitiesByFolder(IDKLFolder))
            {
                while (dr.Read())
                {
                    // A null name would throw here, because this loop does not check for DBNull.
                    patients.Add(dr.GetString(dr.GetOrdinal("Name")));
                }
            }

            return patients.ToArray();
        }

        public static DataSet GetAllStatusByIDWClass(int IDWClass)
        {
            return DossierDataAccess.GetAllStatusByIDWClass(IDWClass);
        }


        /// <summary>
        /// Busca as entidades que tem papel de gestor no dossier
        /// </summary>
        public static IDataReader GetManagerEntitiesByFolder(int IDKLFolder)
        {
            return DossierDataAccess.GetManagerEntitiesByFolder(IDKLFolder); 
        }

        public static DataSet GetAllManagerEntities()
        {
            return DossierDataAccess.GetAllManagerEntities();
        }

        /// <summary>
        /// Carrega um dossier
        /// </summary>
        /// <param name="dossierID">ID do dossier a ser carregado</param>
        /// <returns>Um objeto Folder com os dados do dossier e dos gestores carregados</returns>
        public static Folder LoadFolder(int dossierID)
        {
            Folder myFolder = new Folder();

            myFolder.IDKLFolder = dossierID;

            // If several rows come back, later rows overwrite earlier values. A null column leaves
            // the Folder default in place.
            using (IDataReader dr = GetFolderById(dossierID))
            {
                while (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("InternalReference")))
                        myFolder.InternalReference = dr.GetString(dr.GetOrdinal("InternalReference"));
                    if (!dr.IsDBNull(dr.GetOrdinal("OpenDate")))
                        myFolder.OpenDate = dr.GetDateTime(dr.GetOrdinal("OpenDate"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Description")))
                        myFolder.Description = dr.GetString(dr.GetOrdinal("Description"));
                    if (!dr.IsDBNull(dr.GetOrdinal("Active")))
                        myFolder.Active = dr.GetBoolean(dr.GetOrdinal("Active"));
                    if (!dr.IsDBNull(dr.GetOrdinal("IDWObjectStatus")))
                        myFolder.IDWFolderQuality = dr.GetInt32(dr.GetOrdinal("IDWObjectStatus"));
                }
            }

            using (IDataReader dr = GetManagerEntitiesByFolder(myFolder.IDKLFolder))
            {
                // The first manager read fills slot 1 and the second fills slot 2, in the order
                // the reader returns them. A null name leaves that slot at its default.
                if (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("Name")))
                    {
                        myFolder.IDEntidadeGestor1 = dr.GetInt32(dr.GetOrdinal("IDEntityRoleEntity"));
                        myFolder.Gestor1 = dr.GetString(dr.GetOrdinal("Name"));
                    }
                }
                if (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("Name")))
                    {
                        myFolder.IDEntidadeGestor2 = dr.GetInt32(dr.GetOrdinal("IDEntityRoleEntity"));
                        myFolder.Gestor2 = dr.GetString(dr.GetOrdinal("Name"));
                    }
                }
            }
            return myFolder;
        }

        /// <summary>
        /// Resgata o status selecionado para o dossier requerido
        /// </summary>
        /// <param name="IDClass">Classe do objeto</param>
        /// <param name="IDKLFolder">Dossier do qual o status será resgatado</param>
        /// <returns>Retorna o ID do status desejado</returns>
        public static int GetSelectedStatus(int IDClass, int IDKLFolder)
        {
            return DossierDataAccess.GetSelectedStatus(IDClass, IDKLFolder);
        }

        /// <summary>
        /// Busca todas as empresas responsaveis por um determinado dossier
        /// </summary>
        /// <param name="IDKLFolder">Dossier selecionado</param>
        /// <returns>Retorna um DataSet das empresas</returns>
        public static DataSet GetAllResponsibleByIDFolder(int IDKLFolder)
        {
            return DossierDataAccess.GetAllResponsibleByIDFolder(IDKLFolder);
        }

        /// <summary>
        /// Atualiza os responsaveis de acordo com o ID do dossier
        /// </summary>
        /// <param name="IDUser">ID do usuario</param>
        /// <param name="Date">Data atual</param>
        /// <param name="dossierID">ID do dossier selecionado</param>
        /// <param name="ds">DataSet selecionado</param>
        public static void UpdateResponsiblesByIDKLFolder(int IDUser, DateTime Date, int dossierID, DataSet ds)
        {
            ConnectionManager manager = ConnectionManager.GetInstance();
            try
            {
                manager.BeginTransaction(manager.DBKSIInstance());

                DossierDataAccess.UpdateResponsiblesByIDKLFolder(manager.DBKSIInstance(), manager.Transaction, IDUser, Date, dossierID, ds);

                manager.CommitTransaction();
            }
            catch (Exception)
            {
                manager.RollBackTransaction();
                throw;
            }
            finally
            {
                manager.EndTransaction();
            }
        }

        /// <summary>
        /// Atualiza o dossier e os seus gestores
        /// </summary>
        /// <param name="IDUser">ID do usuario</param>
        /// <param name="date">Data atual</param>
        /// <param name="Folder">Dossier a ser atualizado no momento</param>
        public static void UpdateFolderByIDKLFolder(int IDUser, DateTime date, Folder Folder)
        {
            ConnectionManager manager = ConnectionManager.GetInstance();
            try
            {
                manager.BeginTransaction(manager.DBKSIInstance());

                DossierDataAccess.UpdateFolderByIDKLFolder(manager.DBKSIInstance(), manager.Transaction, IDUser, date, Folder.IDKLFolder, Folder.InternalReference,
                   Folder.OpenDate, Folder.Description, Folder.Active, Folder.Status);

                // The managers are updated in the same transaction as the dossier fields, so the
                // two are never saved half-way.
                DossierDataAccess.UpdateFolderManagers(manager.DBKSIInstance(), manager.Transaction, IDUser, date, Folder.IDKLFolder, Folder.IDEntidadeGestor1, Folder.IDEntidadeGestor2);
                
                manager.CommitTransaction();
            }
            catch (Exception)
            {
                manager.RollBackTransaction();
                throw;
            }
            finally
            {
                manager.EndTransaction();
            }
        }

        /// <summary>
        /// Deleta um dossier e suas dependencias
        /// </summary>
        /// <param name="MyFolder">Dossier selecionado</param>
        public static void DeleteKLFolder(Folder MyFolder)
        {
            ConnectionManager manager = ConnectionManager.GetInstance();
            try
            {
                manager.BeginTransaction(manager.DBKSIInstance());

                // The object ID is read before its status is deleted, because the status is what
                // it is looked up by. This read runs outside the transaction.
                int idWObject = DossierDataAccess.GetIDWObjectByIDWObjectStatus(MyFolder.IDWFolderQuality);

                // Deletes run from dependent rows up to the dossier itself, so no reference is
                // left pointing at a removed row.
                DossierDataAccess.DeleteWObjectStatus(manager.DBKSIInstance(), manager.Transaction, MyFolder.IDWFolderQuality);

                DossierDataAccess.DeleteWObject(manager.DBKSIInstance(), manager.Transaction, idWObject);

                DossierDataAccess.DeleteKLResponsibleHospitalByIDKLFolder(manager.DBKSIInstance(), manager.Transaction, MyFolder.IDKLFolder);

                DossierDataAccess.DeleteKLFolder(manager.DBKSIInstance(), manager.Transaction, MyFolder.IDKLFolder);

                manager.CommitTransaction();
            }
            catch (Exception)
            {
                manager.RollBackTransaction();
                throw;
            }
            finally
            {
                manager.EndTransaction();
            }
        }

        /// <summary>
        /// Resgata informações de Pasta,Formulario,Folder,EntityClass para montar uma TreeView na tela de gestão de Pastas e Formularios
        /// </summary>
        /// <returns>Retorna um leitor com todas as informações</returns>
        public static IDataReader LoadFolderTree()
        {
            return DossierDataAccess.LoadFolderTree();
        }

        /// <summary>
        /// Resgata o ClienteID de um dossier
        /// </summary>
        /// <param name="iIDKLFolder">ID do Dossier</param>
        /// <returns>ClienteID</returns>
        public static int GetClienteID(int iIDKLFolder)
        {
             return DossierDataAccess.GetClienteID(iIDKLFolder);
        }
    }
}
