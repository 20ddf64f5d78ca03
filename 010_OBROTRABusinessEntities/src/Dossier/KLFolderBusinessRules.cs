using System;
using System.Collections.Generic;
using OBROTRA.DataAccess.Dossier;
using OBROTRA.Util;
using OBROTRA.DataAccess.Folder;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace OBROTRA.BusinessEntities.Dossier
{
    /// <summary>
    /// Dossier rules that read and write through the OBROTRA database.
    /// </summary>
    public class KLFolderBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Carrega o dossier
        /// </summary>
        /// <param name="dossierID">ID do Dossier</param>
        /// <returns>Retorna o dossier</returns>
        public static Folder LoadFolder(int dossierID)
        {
            Folder myFolder = new Folder();
            
            myFolder.IDKLFolder = dossierID;

            // This repeats DossierBusinessRules.LoadFolder, but without loading the managers.
            using (IDataReader dr = DossierBusinessRules.GetFolderById(dossierID))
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
            return myFolder;
        }


        /// <summary>
        /// Resgata a referencia interna do dossier
        /// </summary>
        /// <param name="iIDKLFolder">ID do dossier</param>
        /// <returns>Referencia interna</returns>
        public static string GetFolderIntRefByID(int iIDKLFolder)
        {
            return FolderDataAccess.GetFolderReferenceByID(iIDKLFolder);
        }

        public Folder LoadKLFolder(int dossierID)
        {

            return null;
        }

        #region KLForm

        /// <summary>
        /// Busca todos os Folders
        /// </summary>
        /// <returns>Retorna um DataSet com os folders</returns>
        public static DataSet GetAllFolders(int iIDUser)
        {
            return KLDossierDataAccess.GetAllFolders(iIDUser);
        }

        /// <summary>
        /// Busca o valor da hora de um determinado dossier.
        /// </summary>
        /// <param name="dossierID">ID do dossier</param>
        /// <param name="clienteID">ID do cliente</param>
        /// <returns>Valor da hora salvo no KL para determinado dossier.</returns>
        public static decimal GetTimeValue(int dossierID, int clienteID)
        {
            return KLDossierDataAccess.GetTimeValue(dossierID, clienteID);
        }

        /// <summary>
        /// Resgata o IDCliente de um dossier
        /// </summary>
        /// <param name="dossierID">ID do dossier</param>
        /// <returns>IDCliente</returns>
        public static int GetCustomerID(int dossierID)
        {
            // 0 is returned when the dossier has no customer row or when the IDEntity value is
            // null.
            int customerID = 0;

            using (IDataReader dr = KLDossierDataAccess.GetDefCustomerByIDKLFolder(dossierID))
            {
                // Only the first row is read. Any further customer rows are ignored.
                if (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("IDEntity")))
                        customerID = dr.GetInt32(dr.GetOrdinal("IDEntity"));
                }
            }

            return customerID;
        }

        /// <summary>
        /// Resgata o ID do atributo cliente de um dossier
        /// </summary>
        /// <param name="dossierID">ID do dossier</param>
        /// <returns>ID do atributo cliente</returns>
        public static int GetAttributeCustomerID(int dossierID)
        {
            // 0 is returned when there is no row or when the attribute value is null.
            int customerID = 0;

            using (IDataReader dr = KLDossierDataAccess.GetDefCustomerByIDKLFolder(dossierID))
            {
                if (dr.Read())
                {
                    if (!dr.IsDBNull(dr.GetOrdinal("IDAttributeCustomer")))
                        customerID = dr.GetInt32(dr.GetOrdinal("IDAttributeCustomer"));
                }
            }

            return customerID;
        }

        /// <summary>
        /// Insere e atualiza o valor da hora dos dossiers dos advogadas no KL.
        /// </summary>
        /// <param name="dtDossierAdvogado">Tabela com os valores da hora por cliente, dossier e advogado.</param>
        public static void UpdateInsertFolderLawyer(OBROTRA.BusinessEntities.Tarefa.DataSetTarefa.DTDossierAdvogadoDataTable dtDossierAdvogado)
        {
        
           

            ConnectionManager manager = ConnectionManager.GetInstance();
            try
            {
                // The connection and transaction are set up by hand on the shared manager, so the
                // finally block must clear them again.
                manager.Connection = manager.DBKSIInstance().CreateConnection();
                manager.Connection.Open();
                manager.BeginTransaction();

                foreach (OBROTRA.BusinessEntities.Tarefa.DataSetTarefa.DTDossierAdvogadoRow dr in dtDossierAdvogado.Rows)
                {
                    
                    if (dr.DossierAdvogadoExiste)
                    {
                        // As in DossierBusinessRules, only rows whose rate changed from the loaded
                        // value are updated. There is no mirror to a second database here.
                        if (decimal.Parse(dr["ValorHora", DataRowVersion.Original].ToString()) != dr.ValorHora)
                        {
                            KLDossierDataAccess.UpdateFolderLawyer(manager.DBKSIInstance(), manager.Transaction, dr.ClienteID, dr.DossierID, dr.AdvogadoID, dr.ValorHora);
                        }
                    }
                    else
                    {
                        KLDossierDataAccess.InsertFolderLawyer(manager.DBKSIInstance(), manager.Transaction, dr.ClienteID, dr.DossierID, dr.AdvogadoID, dr.ValorHora);
                    }
                }

                manager.CommitTransaction();

                
            }
            catch
            {
                // The transaction can be null if opening the connection failed, which is why the
                // rollback is guarded.
                if (manager.Transaction != null)
                    manager.RollBackTransaction();

                throw;
            }
            finally
            {
                // Closes and detaches the connection so the shared manager holds no state after
                // this call.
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
            int iIDKSIDossierAdvogado = DossierDataAccess.GetDossierAdvogadoIDInKL(db, trans, clienteID, dossierID, advogadoID);

            // A value greater than zero means the lawyer's rate row already exists, so it is
            // updated rather than inserted.
            if (iIDKSIDossierAdvogado > 0)
            {
                DossierDataAccess.UpdateDossierAdvogadoInKL(db, trans, iIDKSIDossierAdvogado, valorHora);
            }
            else
            {
                iIDKSIDossierAdvogado = DossierDataAccess.InsertDossierAdvogadoInKL(db, trans, clienteID, dossierID, advogadoID, valorHora);
            }

            return iIDKSIDossierAdvogado;
        }

        /// <summary>
        /// Leaves in the list only the folders that are not agreement folders
        /// </summary>
        /// <param name="myFoldersIDs">Ids of the folders</param>
        public static void FolderLeaveJustNotAgreementFolders(List<string> myFoldersIDs)
        {
            // The IDs are joined into an IN-clause string and filtered in the database. The list
            // is then refilled in place with the comma-separated IDs that remain, so callers see
            // the change through the same list object.
            string folders = DBUtils.BuildInclauseRange(myFoldersIDs);
            string folders3 = FolderDataAccess.FolderLeaveJustNotAgreementFolders(folders);
            myFoldersIDs.Clear();
            myFoldersIDs.AddRange(folders3.Split(','));
        }

        #endregion
    }
}
