using System;
using System.Data;
using System.Collections;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Email;
using OBROTRA.BusinessObjects.Email;
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.DataAccess.File;
using OBROTRA.BusinessObjects.File;
using OBROTRA.BusinessEntities.File;
using OBROTRA.BusinessEntities.Folder;
using OBROTRA.BusinessEntities.Config;
using OBROTRA.SPSUtil;
using System.IO;

namespace OBROTRA.BusinessEntities.Email
{
    /// <summary>
    /// Business rules for emails: saving an email as a file plus metadata inside one transaction,
    /// then uploading it to the portal, plus lookups that pass straight through to EmailDataAccess.
    /// </summary>
    public class EmailBussinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Connection for the OBROTRA database. It is resolved once, when the class is first used,
        /// so later configuration changes are not picked up.
        /// </summary>
        private static readonly Database _dbOBROTRA = ConnectionManager.GetInstance().GetDatabase(EnumConnection.OBROTRA);

        /// <summary>
        /// Insere um email no Aduin
        /// </summary>
        public static int InsertEmail(objFile oFile, ObjEmail oEmail, bool bWithMetaData)
        {
            // Same as the four-argument overload, but with no metadata to delete beforehand.
            return EmailBussinessRules.InsertEmail(oFile, oEmail, bWithMetaData, null);
        }

        /// <summary>
        /// Insere um email no Aduin
        /// </summary>
        public static int InsertEmail(objFile oFile, ObjEmail oEmail, bool bWithMetaData, Hashtable metadataToDelete)
        {
            // Stays -1 when the file already had an IDFile, because the insert is skipped. Callers
            // should not take -1 to mean failure in that case.
            int iIDFile = -1;
            bool bResult;

            // Each step is appended as it runs, so the wrapping exception's message shows how far
            // the save got before it failed.
            string strStep = string.Empty;

            if (bWithMetaData)
            {
                strStep = strStep + "InsertEmail: bWithMetaData == true";

                //Guarda as metadados
                ConnectionManager connectionManager = ConnectionManager.GetInstance();

                DbTransaction transaction = null;
                DbConnection transactionConnection = null;

                try
                {
                    //Insere ficheiro
                    strStep = strStep + " .. GetValidSPSSiteName";

                    // The name is normalised for use on the portal before it is stored. If nothing
                    // valid is left, a fixed placeholder subject is used so the file never has an
                    // empty name.
                    oFile.Name = OBROTRAValidator.GetValidSPSSiteName(oFile.Name);
                    
                    if (oFile.Name == "")
                    {
                        oFile.Name = "Sem Assunto";
                    }

                    try
                    {
                        // The first attempt can return null or a closed connection, because
                        // StartNewFreshTransaction swallows its errors. One more attempt is made
                        // in that case, and again if the first attempt throws. The second result
                        // is not checked.
                        transaction = StartNewFreshTransaction(connectionManager.DBKSIInstance());
                        if(transaction == null || transaction.Connection == null || transaction.Connection.State != ConnectionState.Open)
                        {
                            transaction = StartNewFreshTransaction(connectionManager.DBKSIInstance());
                        }
                    } catch {
                        transaction = StartNewFreshTransaction(connectionManager.DBKSIInstance());
                    }

                    if (transaction != null)
                    {
                        transactionConnection = transaction.Connection;
                    }

                    //Garantir que ficheiro nao existe
                    if (oFile.IDFile <= 0)
                    {
                        strStep = strStep + " .. FileDataAccess.Insert";

                        // All inserts below pass the same transaction, so the file, metadata,
                        // email and history rows are committed or rolled back together.
                        iIDFile = FileDataAccess.Insert(connectionManager.DBKSIInstance(), oFile, transaction);
                        oFile.IDFile = iIDFile;

                    }
                    if (metadataToDelete != null)
                    {
                        strStep = strStep + " .. FileMetadataBusinessRules.DeleteInClause";

                        // Old metadata is deleted inside the same transaction before the new rows
                        // are inserted, so a failed insert also undoes the delete.
                        FileMetadataBusinessRules.DeleteInClause(connectionManager.DBKSIInstance(), DBUtils.BuildInclauseRange(metadataToDelete, true), transaction);
                    }

                    strStep = strStep + " .. FileMetadataBusinessRules.Insert";

                    // Only this result decides between commit and rollback. The email inserts
                    // report failure only by throwing.
                    bResult = FileMetadataBusinessRules.Insert(connectionManager.DBKSIInstance(), oFile, true, transaction);

                    //Adiciona o Email
                    if (oEmail.IDEmail <= 0)
                    {
                        // The email is linked to the file id, which was either just inserted or
                        // already existed. The File reference is cleared before the email is
                        // passed to the data layer.
                        oEmail.IDFile = oFile.IDFile;
                        oEmail.File = null;

                        strStep = strStep + " .. EmailDataAccess.InsertEmail";

                        oEmail.IDEmail = EmailDataAccess.InsertEmail(connectionManager.DBKSIInstance(), transaction, oEmail);

                        strStep = strStep + " .. EmailDataAccess.InsertEmailHist";

                        EmailDataAccess.InsertEmailHist(connectionManager.DBKSIInstance(), transaction, oEmail);                       
                    }

                    strStep = strStep + " .. bResul = " + bResult.ToString();

                    //Confirma operação
                    if (bResult)
                    {
                        //Confirma operação
                        if (transaction != null)
                        {
                            // The commit happens before the portal upload. An upload failure lands
                            // in the catch below after the data is already committed; Rollback
                            // then fails silently and the exception is rethrown anyway.
                            transaction.Commit();
                            transaction.Dispose();                            
                        }


                        FileUtil spsFiles = new FileUtil();

                        Hashtable hashtable = ConfigBusinessRules.GetAllConfigIfExists();

                      
                        // Values from the application config are the defaults. Values in the
                        // database config table override them when present. If no server URL is
                        // found from either source, the upload is skipped.
                        spsFiles.SiteServer = AppConfigManager.GetConfigIfExists("", "SPSServerURL");
                        spsFiles.DocumentLibrary = AppConfigManager.GetConfigIfExists("Documentos%20Partilhados", "SPSDocumentoLibrary");
                        spsFiles.SiteServer = DBUtils.GetParameterValue("SPSServerURL", hashtable, spsFiles.SiteServer);
                        spsFiles.DocumentLibrary = DBUtils.GetParameterValue("SPSDocumentoLibrary", hashtable, spsFiles.DocumentLibrary);

                        //Sincroniza o ficheiro no portal SharePoint
                        if (!String.IsNullOrEmpty(spsFiles.SiteServer))
                        {
                            strStep = strStep + " .. !String.IsNullOrEmpty(spsFiles.SiteServer";

                            // The Entity and Pasta metadata are looked up by their class ids.
                            // Either one may be missing.
                            objFileMetaData metaEntity = oFile.MetaData.Find(delegate(objFileMetaData fileMetada)
                            {
                                return fileMetada.IDWClass == EnumWClass.Entity.GetHashCode();
                            });

                            objFileMetaData metafolder = oFile.MetaData.Find(delegate(objFileMetaData fileMetada)
                            {
                                return fileMetada.IDWClass == EnumWClass.Pasta.GetHashCode();
                            });

                            // When both a folder and an entity are present, the file is uploaded
                            // twice: once to the folder URL and once to the client portal. SiteWeb
                            // is overwritten between the two uploads.
                            if (metafolder != null && metafolder.IDRegister > 0)
                            {
                                spsFiles.SiteWeb = FolderBusinessRules.GetFolderURL(metafolder.IDRegister);

                                if (!String.IsNullOrEmpty(spsFiles.SiteWeb))
                                {
                                    FileBusinessRules.InsertUploadShKOUT(spsFiles, oFile);
                                }
                            }

                            if (metaEntity != null && metaEntity.IDRegister > 0)
                            {
                                spsFiles.SiteWeb = EntityBusinessRules.GetURLPortal(metaEntity.IDRegister);

                                if (!String.IsNullOrEmpty(spsFiles.SiteWeb))
                                {
                                    FileBusinessRules.InsertUploadShKOUT(spsFiles, oFile);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (transaction != null)
                        {
                            transaction.Rollback();
                            transaction.Dispose();
                        }

                    }

                }
                catch (Exception e)
                {
                    // Rollback and Dispose each run in their own try so that a failure in one
                    // still lets the other run, and so the original exception is the one that gets
                    // rethrown.
                    try
                    {
                        //Cancela operação
                        if (transaction != null)
                        {
                            transaction.Rollback();
                        }
                    } catch { }

                    try
                    {
                        if (transaction != null)
                        {
                            transaction.Dispose();
                        }
                    }
                    catch { }

                    transaction = null;

                    // The original exception is kept as InnerException. The message is the step
                    // trail.
                    throw new Exception(strStep, e);
                }
                finally
                {
                    try
                    {
                        if (transactionConnection != null)
                        {
                            transactionConnection.Close();
                        }
                    }
                    catch { }
                }
            }
            else
            {
                // This path uses the shared ConnectionManager transaction and does not write
                // metadata. The file and email are always inserted, whatever IDFile or IDEmail
                // they already have.
                try
                {
                    strStep = strStep + "InsertEmail: bWithMetaData == false";

                    //Inicializa a connecção
                    ConnectionManager.GetInstance().BeginTransaction();

                    //Insere ficheiro
                    iIDFile = FileDataAccess.Insert(_dbOBROTRA, oFile, ConnectionManager.GetInstance().Transaction);
                    oFile.IDFile = iIDFile;

                    //Guarda o Email
                    oEmail.IDFile = oFile.IDFile;

                    strStep = strStep + " ..  EmailDataAccess.InsertEmail";

                    EmailDataAccess.InsertEmail(_dbOBROTRA, ConnectionManager.GetInstance().Transaction, oEmail);

                    strStep = strStep + " ..  EmailDataAccess.InsertEmailHist";

                    EmailDataAccess.InsertEmailHist(_dbOBROTRA, ConnectionManager.GetInstance().Transaction, oEmail);

                    //Confima operação
                    ConnectionManager.GetInstance().CommitTransaction();
                }
                catch (Exception e)
                {
                    //Cancela operação
                    ConnectionManager.GetInstance().RollBackTransaction();

                    throw new Exception(strStep, e);
                }
            }

            return iIDFile;
        }

        /// <summary>
        /// Returns null instead of throwing when the connection cannot be created or opened, or
        /// when no transaction can be started. Callers must check for null.
        /// </summary>
        private static DbTransaction StartNewFreshTransaction(Database db)
        {
            DbTransaction transaction = null;

            try
            {
                DbConnection connection = db.CreateConnection();

                if (connection != null)
                {
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }
                    try
                    {
                        // Tries RepeatableRead first, then falls back to the provider's default
                        // isolation level if that is refused.
                        transaction = connection.BeginTransaction(IsolationLevel.RepeatableRead);
                    } 
                    catch 
                    {
                        try
                        {
                            transaction = connection.BeginTransaction();
                        } catch { }
                    }

                    if (transaction == null)
                    {
                        connection.Close();
                    }
                }
            }
            catch { }

            return transaction;
        }

        /// <summary>
        /// Insere um email no Aduin
        /// </summary>
        public static int InsertEmailHist(objFile oFile, ObjEmail oEmail)
        {
            // Like the metadata-free path of InsertEmail, but writes only the history row and no
            // FileEmail row.
            int iIDFile = -1;

            try
            {
                //Inicializa a connecção
                ConnectionManager.GetInstance().BeginTransaction();

                //Insere ficheiro
                iIDFile = FileDataAccess.Insert(_dbOBROTRA, oFile, ConnectionManager.GetInstance().Transaction);
                oFile.IDFile = iIDFile;

                //Guarda o Email
                oEmail.IDFile = oFile.IDFile;
                EmailDataAccess.InsertEmailHist(_dbOBROTRA, ConnectionManager.GetInstance().Transaction, oEmail);

                //Confima operação
                ConnectionManager.GetInstance().CommitTransaction();
            }
            catch
            {
                //Cancela operação
                ConnectionManager.GetInstance().RollBackTransaction();

                // The exception is rethrown after rollback with its stack trace preserved.
                throw;
            }

            return iIDFile;
        }


        /// <summary>
        /// Verifica se existe alguma mensagem de email com um conversation index em especifico
        /// </summary>
        public static bool GetMail(string sConversationIndex)
        {
            return EmailDataAccess.GetMail(sConversationIndex);
        }

        /// <summary>
        /// Obtém um Email de acordo com o ConversationIndex
        /// </summary>
        public static int GetMailID(string sConversationIndex)
        {
            int iIDCount = 0;
            // The count returned by the data layer is discarded here.
            return EmailDataAccess.GetMailID(sConversationIndex, out iIDCount);
        }

        /// <summary>
        /// Obtém um Email de acordo com o ConversationIndex e com o respectivo numero de emails encontrados
        /// </summary>
        public static int GetMailID(string sConversationIndex, out int countEmail)
        {
            return EmailDataAccess.GetMailID(sConversationIndex, out countEmail);
        }

        /// <summary>
        /// Obtém um cliente através  de um email
        /// </summary>
        public static IDataReader GetEntityCommunication(string sEmail)
        {
            return EmailDataAccess.GetEntityCommunication(sEmail);
        }

        /// <summary>
        /// Obtém os clientes de determina entidade
        /// </summary>
        public static IDataReader GetIDCustomerByIDEntity(int IDEntity)
        {
            return EmailDataAccess.GetIDCustomerByIDEntity(IDEntity);
        }

        /// <summary>
        /// Obtém o email dos clientes de determina entidade
        /// </summary>
        public static string GetCommunicationEntityCommunication(int IDCliente)
        {
            return EmailDataAccess.GetCommunicationEntityCommunication(IDCliente);
        }

        /// <summary>
        /// Verifica a qual entidade determinado endereco de email pertence
        /// </summary>
        public static int? GetIDEntityEntityCommunication(string enderecoEmail)
        {
             return EmailDataAccess.GetIDEntityEntityCommunication(enderecoEmail);
        }

        public static bool GetMailRespondido(string mailID)
        {
            return EmailDataAccess.GetMailRespondido(mailID);
        }

        /// <summary>
        /// Obtém id do estado do Email de acordo com a prioridade do email
        /// </summary>
        public static int GetIDPriority(string priority)
        {
            return EmailDataAccess.GetIDPriority(priority);
        }

        public static DataSet GetAllFileEmailPriority()
        {
            return OBROTRA.Util.DBUtils.DSTranslate(EmailDataAccess.GetAllFileEmailPriority(), "FileEmailPriority", "Priority");
        }

        /// <summary>
        /// Obtém todas mensagens na caixa mail KG, com base no utilizador que esta a consultar a caixa mail KG
        /// </summary>
        public static DataSet GetAllFileEmailHist(string strEmailUser, string strNameUser)
        {
            return EmailDataAccess.GetAllFileEmailHist(strEmailUser, strNameUser);
        }

        /// <summary>
        /// Obtém as mensagens que partilham o mesmo conversation Index
        /// </summary>
        public static DataSet GetAllFileEmailHistByConversationIndex(string conversationIndex)
        {
            return EmailDataAccess.GetAllFileEmailHistByConversationIndex(conversationIndex);
        }

        /// <summary>
        /// Obtém um Email na caixa do email do KG
        /// </summary>
        public static IDataReader GetFileEmailHist(Int32 IDEmail)
        {
            return EmailDataAccess.GetFileEmailHist(IDEmail);
        }

        /// <summary>
        /// Obtém um Email na caixa do email do KG
        /// </summary>
        public static ObjEmail GetFileEmailByID(Int32 IDEmail)
        {
            // If no row is found, the new empty ObjEmail is returned rather than null, so callers
            // should check IDEmail.
            ObjEmail oEmailRFE = new ObjEmail();
            using (IDataReader dr3 = EmailDataAccess.GetFileEmailById(IDEmail))
            {
                if (dr3.Read())
                {
                    oEmailRFE.Subject = BaseBusinessRules.GetDRString(dr3, "Subject");
                    oEmailRFE.From = BaseBusinessRules.GetDRString(dr3, "From");
                    oEmailRFE.For = BaseBusinessRules.GetDRString(dr3, "For");
                    oEmailRFE.BCC = BaseBusinessRules.GetDRString(dr3, "BCC");
                    oEmailRFE.CC = BaseBusinessRules.GetDRString(dr3, "CC");
                    oEmailRFE.Body = BaseBusinessRules.GetDRString(dr3, "Body");
                    // Priority is not read from the row and is always set to -1.
                    oEmailRFE.IDPriority = -1;
                    oEmailRFE.CreationDate = BaseBusinessRules.GetDRDate(dr3, "CreationDate");
                    oEmailRFE.Hour = BaseBusinessRules.GetDRString(dr3, "HourCreation");
                    oEmailRFE.ReceveidDate = BaseBusinessRules.GetDRDate(dr3, "ReceveidDate");
                    oEmailRFE.ConversationIndex = BaseBusinessRules.GetDRString(dr3, "ConversationIndex");
                    oEmailRFE.IDEmail = BaseBusinessRules.GetDRInt32(dr3, "IDEmail");
                    oEmailRFE.IDFile = BaseBusinessRules.GetDRInt32(dr3, "IDFile");
                }
            }

            return oEmailRFE;
        }

        /// <summary>
        /// Obtém todas mensagens que dizem respeito a uma entidade
        /// </summary>
        public static DataSet GetAllFileEmailHistByEntity(Int32 IDEntity)
        {
            return EmailDataAccess.GetAllFileEmailHistByEntity(IDEntity);
        }

        /// <summary>
        /// Obtém as cópias de uma mensagem através do seu GUID
        /// </summary>
        public static IDataReader GetFileEmailCopiesByID(string EmailGUID)
        {
            return EmailDataAccess.GetFileEmailCopiesByID(EmailGUID);
        }

        /// <summary>
        /// Obtém todas mensagens que dizem respeito a uma entidade e a uma Pasta
        /// </summary>
        public static DataSet GetAllFileEmailHistByEntiyAndFolder(Int32 IDEntity, Int32 IDKLFolder)
        {
            return EmailDataAccess.GetAllFileEmailHistByEntiyAndFolder(IDEntity, IDKLFolder);
        }

        /// <summary>
        /// Obtém todas mensagens que dizem respeito a uma Pasta
        /// </summary>
        public static DataSet GetAllFileEmailHistByFolder(Int32 IDKLFolder)
        {
            return EmailDataAccess.GetAllFileEmailHistByFolder(IDKLFolder);
        }

        /// <summary>
        /// Obtém uma entidade de acordo com o Email
        /// </summary>
        public static IDataReader GetIDEntityCommunication(string strEmail)
        {
            return EmailDataAccess.GetIDEntityCommunication(strEmail);
        }

        /// <summary>
        /// Obtém uma entidade de acordo com o Email
        /// </summary>
        public static bool GetIDEntityCommunication(string strEmail, out int iIDEntity, out int iIDAttributeCustomer)
        {
            bool bResult = false;
            // Both ids stay -1 and the method returns false when no row matches. Only the first
            // row is read.
            iIDEntity = iIDAttributeCustomer = -1;
            IDataReader dr = EmailDataAccess.GetIDEntityCommunication(strEmail);
            try
            {
                if (dr.Read())
                {
                    iIDEntity = BaseBusinessRules.GetDRInt32(dr, "IDEntity");
                    iIDAttributeCustomer = BaseBusinessRules.GetDRInt32(dr, "IDAttributeCustomer");
                    bResult = true;
                }

            }
            finally
            {
                if (dr != null)
                {
                    dr.Dispose();
                }
            }

            return bResult;
        }

        public static IDataReader GetIDEntityByCommunication(string sEmail)
        {
            return EmailDataAccess.GetIDEntityByCommunication(_dbOBROTRA, sEmail);
        }

        /// <summary>
        /// Obtém a mensagem de email a partir do FileEmailHist
        /// </summary>
        public static IDataReader GetEmailFromHist(string strEmailGUID)
        {
            return EmailDataAccess.GetEmailFromHist(strEmailGUID);
        }

        /// <summary>
        /// Obtém o conversationIndex a partir do EmailHist
        /// </summary>
        public static string GetConversationIndexFromEmailHist(string strEmailGUID)
        {
            // Returns an empty string when the GUID is not in the history table.
            string conversationIndex = string.Empty;

            using (IDataReader mailReader = EmailDataAccess.GetEmailFromHist(strEmailGUID))
            {
                if (mailReader.Read())
                {
                    conversationIndex = BaseBusinessRules.GetDRString(mailReader, "ConversationIndex");
                }
            }

            return conversationIndex;
        }

        /// <summary>
        /// Actualiza a mensagem na tabela FileEmailHist
        /// </summary>
        public static void UpdateFileEmailHist(ObjEmail oEmail)
        {
            EmailDataAccess.UpdateFileEmailHist(oEmail);
        }

        /// <summary>
        /// Obtém a mensagem de email a partir do fileEmail
        /// </summary>
        public static IDataReader GetEmailFromFileEmail(string strEmailGUID)
        {
            return EmailDataAccess.GetEmailFromFileEmail(strEmailGUID);
        }

        /// <summary>
        /// Obtém o conversationIndex a partir do Email
        /// </summary>
        public static string GetConversationIndexFromEmail(string strEmailGUID)
        {
            // Returns an empty string when the GUID is not in FileEmail.
            string conversationIndex = string.Empty;

            using (IDataReader mailReader = EmailDataAccess.GetEmailFromFileEmail(strEmailGUID))
            {
                if (mailReader.Read())
                {
                    conversationIndex = BaseBusinessRules.GetDRString(mailReader, "ConversationIndex");
                }
            }

            return conversationIndex;
        }

        /// <summary>
        /// Verifica a existência de uma mensagem
        /// </summary>
        public static bool ExistsEmailByGUID(string strEmailGUID)
        {
            bool bExists = false;

            // Checks only the FileEmail table, not the history table.
            using (IDataReader mailReader = EmailDataAccess.GetEmailFromFileEmail(strEmailGUID))
            {
                if (mailReader.Read())
                {
                    bExists = true;
                }
            }

            return bExists;
        }

        /// <summary>
        /// Actualiza as propriedades de uma mensagem de email
        /// </summary>
        public static void UpdateFileEmail(ObjEmail oEmail)
        {
            EmailDataAccess.UpdateFileEmail(oEmail);
        }

        /// <summary>
        /// Actualiza as propriedades de uma mensagem de email para o Tipo de mensagem Comunicação
        /// </summary>
        public static void SaveEmailAsCommunication(ObjEmail oEmail)
        {
            EmailDataAccess.SaveEmailAsCommunication(oEmail);
        }

        /// <summary>
        /// Actualiza as propriedades de uma mensagem de email para o Tipo de mensagem Pedido
        /// </summary>
        public static void SaveEmailAsPedido(ObjEmail oEmail)
        {
            EmailDataAccess.SaveEmailAsPedido(oEmail);
        }

        /// <summary>
        /// Actualiza as propriedades de uma mensagem de email para o Tipo de mensagem Assistência
        /// </summary>
        public static void SaveEmailAsAssistencia(ObjEmail oEmail)
        {
            EmailDataAccess.SaveEmailAsAssistencia(oEmail);
        }

        /// <summary>
        /// Obtém todos os pedidos que o cliente já fez
        /// </summary>
        public static DataSet GetAllPedidos(int IDCliente)
        {
            return EmailDataAccess.GetAllPedidos(IDCliente);
        }

        /// <summary>
        /// Actualiza a data de recepção do email na tabela FileEmailHist
        /// </summary>
        public static void UpdateFileEmailHistReceveidDate(ObjEmail oEmail)
        {
            EmailDataAccess.UpdateFileEmailHistReceveidDate(oEmail);
        }

        /// <summary>
        /// Obtem o IDUser através do login da tabela User
        /// </summary>
        public static IDataReader GetFuncionarioID(string loginUser)
        {
            return EmailDataAccess.GetFuncionarioID(loginUser);
        }

        /// <summary>
        /// Esta função serve para verificar se um determinado email já está no KG
        /// </summary>
        public static IDataReader VerifyIfMailExistsInKG(string sEmailGUID)
        {
            return EmailDataAccess.VerifyIfMailExistsInKG(sEmailGUID);
        }

        /// <summary>
        /// Verifica se um email tem pedidos associados
        /// </summary>
        public static bool GetPedidoFromEmail(string EmailGUID)
        {
            return EmailDataAccess.GetPedidoFromEmail(EmailGUID);
        }

        /// <summary>
        /// Obtém o IDFile através do ConversationIndex da mensagem
        /// </summary>
        public static int GetIDFileByMailConversationIndex(string conversationIndex)
        {
            int iIDFile = -1;

            iIDFile = EmailDataAccess.GetIDFileByMailConversationIndex(conversationIndex);

            return iIDFile;
        }

        /// <summary>
        /// Obtém o IDEntity do cliente através do email
        /// </summary>
        public static int GetIDEntityCustomerByEmail(string inClauseEmail)
        {
            int iIDEntity = -1;

            iIDEntity = EmailDataAccess.GetIDEntityCustomerByEmail(_dbOBROTRA, inClauseEmail);

            return iIDEntity;            
        }
    }
}
