using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.DataAccess.Email;
using OBROTRA.BusinessObjects.Email;

namespace OBROTRA.BusinessEntities.Email
{
    /// <summary>
    /// Business rules for email templates. Only the insert is wrapped in the shared transaction;
    /// the update, status change and delete write directly.
    /// </summary>
    public class EmailModelBussinessRules : BaseBusinessRules
    {

        /// <summary>
        /// Resolved once, when the class is first used.
        /// </summary>
        private static readonly Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        /// <summary>
        /// Insere um modelo de mensagem no Aduin
        /// </summary>
        public static void InsertEmailModel(objEmailModel oEmailModel)
        {
            try
            {
                //Inicializa a connecção
                ConnectionManager.GetInstance().BeginTransaction();

                // The insert call is not given a transaction. It is covered only if the data layer
                // uses ConnectionManager's current transaction.
                EmailModelDataAccess.InsertEmailModel(oEmailModel);

                //Confima operação
                ConnectionManager.GetInstance().CommitTransaction();
            }
            catch
            {
                //Cancela operação
                ConnectionManager.GetInstance().RollBackTransaction();

                throw;
            }
        }

        /// <summary>
        /// Obtém os modelos de mensagens aprovados
        /// </summary>
        public static DataSet GetModelEmailsApproved(string subject, string body, int priority, string cc, string bcc, int category)
        {
            // The Status column of the result is translated through the FileEmailModelStatus table
            // before it is returned.
            return DBUtils.DSTranslate(EmailModelDataAccess.GetModelEmailsApproved(subject, body, priority, cc, bcc, category),
                "FileEmailModelStatus", "Status");
        }

        /// <summary>
        /// Obtém um modelo de mensagens através do seu ID
        /// </summary>
        public static IDataReader GetFileModelEmail(int IDModel)
        {
            return EmailModelDataAccess.GetFileModelEmail(IDModel);
        }

        /// <summary>
        /// Obtém todos os tipos de modelo de mensagens
        /// </summary>
        public static DataSet GetAllFileEmailModeType()
        {
            return EmailModelDataAccess.GetAllFileEmailModeType();
        }

        /// <summary>
        /// Obtém um id do estado do model
        /// </summary>
        public static int GetIDStatus(string status)
        {
            return EmailModelDataAccess.GetIDStatus(status);
        }

        /// <summary>
        /// Obtém um id da categoria do modelo de email
        /// </summary>
        public static int GetIDFileEmailModelType(string category)
        {
            return EmailModelDataAccess.GetIDFileEmailModelType(category);
        }

        /// <summary>
        /// Obtém o estado dos modelos de Email.
        /// </summary>
        public static DataSet GetFileEmailModelStatus()
        {
            return EmailModelDataAccess.GetFileEmailModelStatus();
        }

        /// <summary>
        /// Obtém todos os modelos de mensagens
        /// </summary>
        public static DataSet GetAllModelEmails()
        {
            // Same status translation as for the approved templates.
            return DBUtils.DSTranslate(EmailModelDataAccess.GetAllModelEmails(), "FileEmailModelStatus", "Status");
        }

        /// <summary>
        /// Actualiza as propriedades de um modelo e mensagem
        /// </summary>
        public static void UpdateEmailModel(objEmailModel oEmailModel)
        {
            EmailModelDataAccess.UpdateEmailModel(oEmailModel);
        }

        /// <summary>
        /// Elimina um modelo de mensagens
        /// </summary>
        public static void DeleteEmailModel(int IDModel)
        {
            EmailModelDataAccess.DeleteEmailModel(IDModel);
        }

        /// <summary>
        /// Obtém o estado do modelo de email por id
        /// </summary>
        public static string GetStatusEmailModelByID(int IDFileEmailModelStatus)
        {
            return EmailModelDataAccess.GetStatusEmailModelByID(IDFileEmailModelStatus);
        }

        /// <summary>
        /// Actualiza o estado do modelo de email.
        /// </summary>
        public static void UpdateFileEmailModelStatus(int iIDEmailModel, int iIDFileModelStatus, string sNotes, int iIDUser, int IDOwner)
        {
            EmailModelDataAccess.UpdateFileEmailModelStatus(iIDEmailModel, iIDFileModelStatus, sNotes, iIDUser, IDOwner);
        }
    }
}
