using System;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Email
{
    /// <summary>
    /// Static gateway over two databases. Each operation has an overload that takes the Database,
    /// plus an optional transaction for writes, and a shortcut that picks the default database with
    /// no transaction.
    /// </summary>
    public class EmailDataAccess : BaseDataAccess
    {
        #region Database
        /// <summary>
        /// The Database is fetched again from ConnectionManager on every access rather than held in
        /// a field.
        /// </summary>
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbOBROTRA
        {
            get
            {
                return OBROTRA.Util.ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        /// <summary>
        /// Database for the KG server. Every KG method defaults to it.
        /// </summary>
        private static Microsoft.Practices.EnterpriseLibrary.Data.Database _dbKG
        {
            get
            {
                return OBROTRA.Util.ConnectionManager.GetInstance().GetDatabase(Enums.EnumConnection.KG_SVR);
            }
        }
        #endregion

        #region FileEmail
        /// <summary>
        /// Runs against the main database with no transaction.
        /// </summary>
        public static int InsertEmail(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            return InsertEmail(_dbOBROTRA, null, oEmail);
        }
        /// <summary>
        /// Inserts one FileEmail row and returns the IDEmail the procedure selects back. Body, For,
        /// CC and BCC go through the AllowNull helper; the other values go through the plain
        /// helper. Pass a null transaction to run the command on its own.
        /// </summary>
        public static int InsertEmail(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            // -1 is the "nothing returned" value that callers see when the procedure yields no
            // row.
            int iRetVal = -1;
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailInsert");

            SPAddInParameterIntFK(db, com, "@IDFile", oEmail.IDFile);
            SPAddInParameter(db, com, "@Priority", oEmail.IDPriority);
            SPAddInParameter(db, com, "@Subject", oEmail.Subject);
            SPAddInParameter(db, com, "@Date", DBUtils.FormatDate(oEmail.Date));
            SPAddInParameter(db, com, "@Hour", oEmail.Hour);
            SPAddInParameterStringAllowNull(db, com, "@Body", oEmail.Body);
            SPAddInParameter(db, com, "@From", oEmail.From);
            SPAddInParameterStringAllowNull(db, com, "@For", oEmail.For);
            SPAddInParameterStringAllowNull(db, com, "@CC", oEmail.CC);
            SPAddInParameterStringAllowNull(db, com, "@BCC", oEmail.BCC);
            SPAddInParameter(db, com, "@File", oEmail.File);
            SPAddInParameter(db, com, "@CreationDate", oEmail.CreationDate);
            SPAddInParameter(db, com, "@ReceveidDate", oEmail.ReceveidDate);
            SPAddInParameter(db, com, "@ConversationIndex", oEmail.ConversationIndex);
            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);
            SPAddInParameter(db, com, "@Response", oEmail.Response);
            SPAddInParameter(db, com, "@EmailResponse", oEmail.EmailResponse);
            SPAddInParameterIntFK(db, com, "@CreatedByUser", oEmail.CreatedByUser);
            SPAddInParameter(db, com, "@CreatedDate", oEmail.CreatedDate);

            if (trans != null)
            {
                // With a transaction the insert joins the caller's transaction, so it is committed
                // or rolled back together with the caller's other writes.
                using (IDataReader reader = db.ExecuteReader(com, trans))
                {
                    while (reader.Read())
                    {
                        // Each row read overwrites the result, so if the procedure returns several
                        // rows the last IDEmail wins. With no rows the method returns -1.
                        // int.Parse throws when the column is DBNull or not a whole number.
                        iRetVal = int.Parse(reader["IDEmail"].ToString());
                    }
                }
            }
            else
            {
                using (IDataReader reader = db.ExecuteReader(com))
                {
                    while (reader.Read())
                    {
                        iRetVal = int.Parse(reader["IDEmail"].ToString());
                    }
                }
            }
            return iRetVal;
        }
        /// <summary>
        /// Método para verificar a existência de um mail na BD
        /// </summary>
        /// <param name="sConversationIndex">Conversation index do mail a verificar a existencia</param>
        public static bool GetMail(string sConversationIndex)
        {
            return GetMail(_dbOBROTRA, sConversationIndex);
        }
        /// <summary>
        /// Método para verificar a existência de um mail na BD
        /// </summary>
        /// <param name="db">Referência para a Base de dados</param>
        /// <param name="sConversationIndex">Conversation index do mail a verificar a existencia</param>
        public static bool GetMail(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sConversationIndex)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinEmailGetByConversationIndex");
            SPAddInParameter(db, com, "@ConversationIndex", sConversationIndex);

            return SQLExecuteBoolean(db, com);
        }
        public static int GetMailID(string sConversationIndex, out int countEmail)
        {
            return GetMailID(_dbOBROTRA, sConversationIndex, out countEmail);
        }
        /// <summary>
        /// Returns the email id for a conversation index, or -1 when the scalar is null. countEmail
        /// carries the procedure's own count, so a caller can tell whether one match or several
        /// were found. For example, an id of 42 with a count of 3 means three emails share the
        /// index.
        /// </summary>
        public static int GetMailID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sConversationIndex, out int countEmail)
        {
            // Assigned up front so the out value is set on every path.
            countEmail = 0;

            DbCommand com = db.GetStoredProcCommand("spAddinEmailGetIDByConversationIndex");
            SPAddInParameter(db, com, "@ConversationIndex", sConversationIndex);

            // This builds a SqlParameter directly rather than going through the helper, so this
            // overload only works with a SQL Server Database.
            SqlParameter sqlParOut = new SqlParameter();
            sqlParOut.ParameterName = "@CountEmail";
            sqlParOut.SqlDbType = SqlDbType.Int;
            sqlParOut.Direction = ParameterDirection.Output;
            com.Parameters.Add(sqlParOut);

            // A null result means no row, or a null first column.
            int? id = SQLExecuteScalarOrNull(db, com);

            // The output parameter is read only after the command has run, because ADO.NET fills
            // output values once execution finishes. The procedure must declare @CountEmail as
            // OUTPUT.
            countEmail = OBROTRA.Util.Converter.ToInt(com.Parameters["@CountEmail"].Value);

            if (id.HasValue)
                return id.Value;

            return -1;
        }
        /// <summary>
        /// Método para procurar a ENTIDADE correspondente ao email passado como parâmetro
        /// </summary>
        /// <param name="sEmail">Email a procurar na BD</param>
        public static IDataReader GetEntityCommunication(string sEmail)
        {
            return GetEntityCommunication(_dbOBROTRA, sEmail);
        }
        /// <summary>
        /// Método para procurar a ENTIDADE correspondente ao email passado como parâmetro
        /// </summary>
        /// <param name="db">Referência da Base de dados</param>
        /// <param name="sEmail">Email a procurar na BD</param>
        public static IDataReader GetEntityCommunication(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinEntityGetByCommunication");
            SPAddInParameter(db, com, "@Communication", sEmail);

            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método para procurar o ID da ENTIDADE correspondente ao email passado como parâmetro
        /// </summary>
        /// <param name="sEmail">Email a procurar na BD</param>
        public static IDataReader GetIDEntityByCommunication(string sEmail)
        {
            return GetIDEntityByCommunication(_dbOBROTRA, sEmail);
        }
        /// <summary>
        /// Método para procurar o ID da ENTIDADE correspondente ao email passado como parâmetro
        /// </summary>
        /// <param name="db">Referência para a Base de dados</param>
        /// <param name="sEmail">Email a procurar na BD</param>
        public static IDataReader GetIDEntityByCommunication(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinGetIDEntityByCommunication");
            SPAddInParameter(db, com, "@Communication", sEmail);

            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método para procurar na BD o cliente que corresponde a uma ENTIDADE
        /// </summary>
        /// <param name="IDEntity">ID da entidade</param>
        public static IDataReader GetIDCustomerByIDEntity(int IDEntity)
        {
            return GetIDCustomerByIDEntity(_dbOBROTRA, IDEntity);
        }
        /// <summary>
        /// Método para procurar na BD o cliente que corresponde a uma ENTIDADE
        /// </summary>
        /// <param name="db">Referencia da base de dados</param>
        /// <param name="IDEntity">ID da entidade</param>
        public static IDataReader GetIDCustomerByIDEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDEntity)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinCustomerGetByIDEntity");
            SPAddInParameter(db, com, "@IDEntity", IDEntity);

            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método que retorna uma string com a comunicação da entidade
        /// </summary>
        /// <param name="IDCliente">Identificador do cliente</param>
        public static string GetCommunicationEntityCommunication(int IDCliente)
        {
            return GetCommunicationEntityCommunication(_dbOBROTRA, IDCliente);
        }
        /// <summary>
        /// Método que retorna uma string com a comunicação da entidade
        /// </summary>
        /// <param name="IDCliente">Identificador do cliente</param>
        /// <param name="db">Conexão da base dados</param>
        public static string GetCommunicationEntityCommunication(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDCliente)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT Communication ");
            strSQL.Append("FROM EntityCommunication ec ");
            strSQL.Append("LEFT JOIN AttributeCustomer at ON ec.[IDEntity] = at.[IDEntity]");
            strSQL.Append("where ec.[IDEntity] = ");
            strSQL.Append(IDCliente);
            strSQL.Append("");
            return SQLExecuteString(db, strSQL.ToString());
        }
        /// <summary>
        /// Método que retorna o IDEntity de um email da entunidadeCommunication
        /// </summary>
        /// <param name="enderecoEmail">Email do cliente</param>
        public static int? GetIDEntityEntityCommunication(string enderecoEmail)
        {
            return GetIDEntityEntityCommunication(_dbOBROTRA, enderecoEmail);
        }
        /// <summary>
        /// Método que retorna o IDEntity de um email da entunidadeCommunication
        /// </summary>
        /// <param name="endereçoEmail">Email do cliente</param>
        /// <param name="db">Conexão da base dados</param>
        public static int? GetIDEntityEntityCommunication(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string endereçoEmail)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append("SELECT ec.[IDEntity] ");
            strSQL.Append("FROM EntityCommunication ec ");
            strSQL.Append("LEFT JOIN AttributeCustomer at ON ec.[IDEntity] = at.[IDEntity]");
            strSQL.Append("where Communication = @Communication");
            DbCommand com = db.GetSqlStringCommand(strSQL.ToString());
            // A null address is sent as an empty string, so the parameter always carries a value.
            SPAddInParameter(db, com, "@Communication", endereçoEmail ?? string.Empty);
            return SQLExecuteScalarOrNull(db, com);
        }

        /// <summary>
        /// Método que verifica se um mail que se encontra no histórico de emails tem resposta
        /// </summary>
        /// <param name="mailID">Nr mail a pesquisar</param>
        public static bool GetMailRespondido(string mailID)
        {
            return GetMailRespondido(_dbOBROTRA, mailID);
        }
        /// <summary>
        /// Método que verifica se um mail que se encontra no histórico de emails tem resposta
        /// </summary>
        /// <param name="db">Conexão da base dados</param>
        /// <param name="mailID">Nr mail a pesquisar</param>
        public static bool GetMailRespondido(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string mailID)
        {
            StringBuilder strSQL = new StringBuilder();
            // The CASE makes the query always return exactly one row holding 1 or 0, even when no
            // email matches.
            strSQL.Append("SELECT case when count(*) > 0 then 1 else 0 end  ");
            strSQL.Append("FROM FileEmail ");
            strSQL.Append("where EmailResponse = @EmailResponse");
            DbCommand com = db.GetSqlStringCommand(strSQL.ToString());
            // A null id becomes an empty string, so it is compared against EmailResponse as text.
            SPAddInParameter(db, com, "@EmailResponse", mailID ?? string.Empty);
            return SQLExecuteBoolean(db, com);
        }
        /// <summary>
        /// Método que retorna o id da prioridade do email
        /// </summary>
        /// <param name="priority">Prioridade a pesquisar</param>
        public static int GetIDPriority(string priority)
        {
            return GetIDPriority(_dbOBROTRA, priority);
        }
        /// <summary>
        /// Método que retorna o id da prioridade do email
        /// </summary>
        /// <param name="db">Conexão da base dados</param>
        /// <param name="priority">Prioridade a pesquisar</param>
        public static int GetIDPriority(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string priority)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailPriorityGetID");
            SPAddInParameter(db, com, "@Priority", priority);

            // ExecuteScalar returns null when the procedure yields no rows, and that case maps to
            // -1. A DBNull value is not null, so it is passed on to Converter.ToInt.
            object retVal = db.ExecuteScalar(com);

            if (retVal != null)
                return OBROTRA.Util.Converter.ToInt(retVal);
            else
                return -1;

        }
        /// <summary>
        /// Método para retornar todos os tipos de prioridade da tabela FileEmailPriority
        /// </summary>
        public static DataSet GetAllFileEmailPriority()
        {
            return GetAllFileEmailPriority(_dbOBROTRA);
        }
        /// <summary>
        /// Método para retornar todos os tipos de prioridade da tabela FileEmailPriority
        /// </summary>
        public static DataSet GetAllFileEmailPriority(Microsoft.Practices.EnterpriseLibrary.Data.Database db)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailPriorityGetAll");
            return SQLExecuteDataSet(db, com);
        }
        #endregion
        #region FileEmailHist
        public static void InsertEmailHist(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            InsertEmailHist(_dbOBROTRA, null, oEmail);
        }
        /// <summary>
        /// Writes a history row for the email. ModifiedByUser and IDUser both take CreatedByUser,
        /// and ActionDate takes CreatedDate, so the row records the creator as the one who acted.
        /// </summary>
        public static void InsertEmailHist(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistInsert");

            // IDEmail links this history row to the FileEmail row, so callers pass the id returned
            // by InsertEmail.
            SPAddInParameterIntFK(db, com, "@IDEmail", oEmail.IDEmail);
            SPAddInParameterIntFK(db, com, "@IDFile", oEmail.IDFile);
            SPAddInParameter(db, com, "@Priority", oEmail.IDPriority);
            SPAddInParameter(db, com, "@Subject", oEmail.Subject);
            SPAddInParameter(db, com, "@Date", DBUtils.FormatDate(oEmail.Date));
            SPAddInParameter(db, com, "@Hour", oEmail.Hour);
            SPAddInParameterStringAllowNull(db, com, "@Body", oEmail.Body);
            SPAddInParameter(db, com, "@From", oEmail.From);
            // For, CC and BCC go through the plain helper here, while InsertEmail uses the
            // AllowNull variant for them. Keep this in mind when changing either method.
            SPAddInParameter(db, com, "@For", oEmail.For);
            SPAddInParameter(db, com, "@CC", oEmail.CC);
            SPAddInParameter(db, com, "@BCC", oEmail.BCC);
            SPAddInParameter(db, com, "@File", oEmail.File);
            SPAddInParameter(db, com, "@CreationDate", oEmail.CreationDate);
            SPAddInParameter(db, com, "@ReceveidDate", oEmail.ReceveidDate);
            SPAddInParameter(db, com, "@ConversationIndex", oEmail.ConversationIndex);
            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);
            SPAddInParameter(db, com, "@Response", oEmail.Response);
            SPAddInParameter(db, com, "@EmailResponse", oEmail.EmailResponse);
            SPAddInParameterIntFK(db, com, "@CreatedByUser", oEmail.CreatedByUser);
            SPAddInParameter(db, com, "@CreatedDate", oEmail.CreatedDate);
            SPAddInParameterIntFK(db, com, "@ModifiedByUser", oEmail.CreatedByUser);
            SPAddInParameter(db, com, "@ModifyDate", oEmail.ModifyDate);
            SPAddInParameter(db, com, "@IDUser", oEmail.CreatedByUser);
            // Action is always 1 from this method.
            SPAddInParameter(db, com, "@Action", 1);
            SPAddInParameter(db, com, "@ActionDate", oEmail.CreatedDate);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        public static DataSet GetAllFileEmailHist(string strEmailUser, string strNameUser)
        {
            return GetAllFileEmailHist(_dbOBROTRA, strEmailUser, strNameUser);
        }
        /// <summary>
        /// Returns the history as seen by the current user, identified by both the email address
        /// and the sender name.
        /// </summary>
        public static DataSet GetAllFileEmailHist(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string strEmailUser, string strNameUser)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistGetAll");
            SPAddInParameter(db, com, "@EmailCurrentUser", strEmailUser);
            SPAddInParameter(db, com, "@SenderNameCurrentUser", strNameUser);
            return SQLExecuteDataSet(db, com);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de uma entidade
        /// </summary>
        /// <param name="IDEntity">id da entidade</param>
        public static DataSet GetAllFileEmailHistByEntity(int IDEntity)
        {
            return GetAllFileEmailHistByEntity(_dbOBROTRA, IDEntity);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de uma entidade
        /// </summary>
        /// <param name="db">referençia para o acesso a bd</param>
        /// <param name="IDEntity">id da entidade</param>
        public static DataSet GetAllFileEmailHistByEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDEntity)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistByEntity");
            SPAddInParameter(db, com, "@IDEntity", IDEntity);
            return SQLExecuteDataSet(db, com);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de uma conversa
        /// </summary>
        /// <param name="conversationIndex">Conversation Index do email</param>
        public static DataSet GetAllFileEmailHistByConversationIndex(string conversationIndex)
        {
            return GetAllFileEmailHistByConversationIndex(_dbOBROTRA, conversationIndex);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de uma conversa
        /// </summary>
        /// <param name="db">referençia para o acesso a bd</param>
        /// <param name="conversationIndex">Conversation Index do email</param>
        public static DataSet GetAllFileEmailHistByConversationIndex(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string conversationIndex)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistGetAllByConversationIndex");
            SPAddInParameter(db, com, "@ConversationIndex", conversationIndex);
            return SQLExecuteDataSet(db, com);
        }
        public static IDataReader GetFileEmailHist(int IDEmail)
        {
            return GetFileEmailHist(_dbOBROTRA, IDEmail);
        }
        /// <summary>
        /// Returns an open reader. Enterprise Library keeps the connection open until the reader is
        /// closed, so the caller must dispose it.
        /// </summary>
        public static IDataReader GetFileEmailHist(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistGetBinaryByID");
            SPAddInParameter(db, com, "@IDEmail", IDEmail);
            return db.ExecuteReader(com);
        }
        public static IDataReader GetFileEmailById(int IDEmail)
        {
            return GetFileEmailById(_dbOBROTRA, IDEmail);
        }
        /// <summary>
        /// Returns an open reader that the caller must dispose to release its connection.
        /// </summary>
        public static IDataReader GetFileEmailById(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailGetByID");
            SPAddInParameter(db, com, "@IDEmail", IDEmail);
            return db.ExecuteReader(com);
        }
        public static IDataReader GetFileEmailCopiesByID(string EmailGUID)
        {
            return GetFileEmailCopiesByID(_dbOBROTRA, EmailGUID);
        }
        /// <summary>
        /// Looks up rows by EmailGUID even though the method name says ID. The caller owns and must
        /// dispose the reader.
        /// </summary>
        public static IDataReader GetFileEmailCopiesByID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string EmailGUID)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailGetCopiesByID");
            SPAddInParameter(db, com, "@EmailGUID", EmailGUID);

            return db.ExecuteReader(com);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de uma entidade num folder
        /// </summary>
        /// <param name="IDEntity">id da entidade</param> 
        /// <param name="IDKLFolder">id do folder</param>
        public static DataSet GetAllFileEmailHistByEntiyAndFolder(int IDEntity, int IDKLFolder)
        {
            return GetAllFileEmailHistByEntiyAndFolder(_dbOBROTRA, IDEntity, IDKLFolder);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de uma entidade num folder
        /// </summary>
        /// <param name="db">referençia para o acesso a bd</param>
        /// <param name="IDEntity">id da entidade</param>
        /// <param name="IDKLFolder">id do folder</param>
        public static DataSet GetAllFileEmailHistByEntiyAndFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDEntity, int IDKLFolder)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistByEntityAndFolder");
            SPAddInParameter(db, com, "@IDEntity", IDEntity);
            SPAddInParameter(db, com, "@IDKLFolder", IDKLFolder);
            return SQLExecuteDataSet(db, com);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de um folder
        /// </summary>
        /// <param name="IDKLFolder">id do folder</param>
        public static DataSet GetAllFileEmailHistByFolder(int IDKLFolder)
        {
            return GetAllFileEmailHistByFolder(_dbOBROTRA, IDKLFolder);
        }
        /// <summary>
        /// Metodo para obter o histórico dos emails de um folder
        /// </summary>
        /// <param name="db">referençia para o acesso a bd</param>
        /// <param name="IDKLFolder">id do folder</param>
        public static DataSet GetAllFileEmailHistByFolder(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDKLFolder)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistByFolder");
            SPAddInParameter(db, com, "@IDKLFolder", IDKLFolder);
            return SQLExecuteDataSet(db, com);
        }
        /// <summary>
        /// Método que verifica na tabela das comunicações se existe um email
        /// </summary>
        /// <param name="strEmail">email da entity</param>
        public static IDataReader GetIDEntityCommunication(string strEmail)
        {
            return GetIDEntityCommunication(_dbOBROTRA, strEmail);
        }
        /// <summary>
        /// Método que verifica na tabela das comunicações se existe um email
        /// </summary>
        /// <param name="db">referencia para a base de dados</param>
        /// <param name="strEmail">email da entity</param>
        public static IDataReader GetIDEntityCommunication(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string strEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinEntityGetIDByCommunication");
            SPAddInParameter(db, com, "@Communication", strEmail);
            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método que retorna o email de um email a partir do seu EmailGUID
        /// </summary>
        /// <param name="strEmailGUID">EmailGUID</param>
        public static IDataReader GetEmailFromHist(string strEmailGUID)
        {
            return GetEmailFromHist(_dbOBROTRA, strEmailGUID);
        }
        /// <summary>
        /// Método que retorna o email de um email a partir do seu EmailGUID
        /// </summary>
        /// <param name="strEmailGUID">EmailGUID</param>
        /// <param name="db">referência para a BD</param>
        public static IDataReader GetEmailFromHist(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string strEmailGUID)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistGetByEmailGUID");
            SPAddInParameter(db, com, "@EmailGUID", strEmailGUID);
            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método para efectuar o UPDATE do email na BD (FileEmailHist)
        /// </summary>
        /// <param name="oEmail">Referência do objecto Email</param>
        public static void UpdateFileEmailHist(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            UpdateFileEmailHist(_dbOBROTRA, null, oEmail);
        }
        /// <summary>
        /// Método para efectuar o UPDATE do email na BD (FileEmailHist)
        /// </summary>
        /// <param name="db">Referência da base de dados</param>
        /// <param name="trans">Referência da transaccão</param>
        /// <param name="oEmail">Referência do objecto Email</param>
        public static void UpdateFileEmailHist(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            // Only EmailGUID and ConversationIndex are sent, so nothing else in the row changes
            // through this call.
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistUpdate");

            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);
            SPAddInParameter(db, com, "@ConversationIndex", oEmail.ConversationIndex);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        #endregion

        #region FileEmail
        /// <summary>
        /// Método que retorna o email de um email a partir do seu EmailGUID
        /// </summary>
        /// <param name="strEmailGUID">EmailGUID</param>
        public static IDataReader GetEmailFromFileEmail(string strEmailGUID)
        {
            return GetEmailFromFileEmail(_dbOBROTRA, strEmailGUID);
        }
        /// <summary>
        /// Método que retorna o email de um email a partir do seu EmailGUID
        /// </summary>
        /// <param name="strEmailGUID">EmailGUID</param>
        /// <param name="db">referência para a BD</param>
        public static IDataReader GetEmailFromFileEmail(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string strEmailGUID)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailGetByEmailGUID");
            SPAddInParameter(db, com, "@EmailGUID", strEmailGUID);
            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método para efectuar o UPDATE do email na BD (FileEmail)
        /// </summary>
        /// <param name="oEmail">Referência do objecto Email</param>
        public static void UpdateFileEmail(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            UpdateFileEmail(_dbOBROTRA, null, oEmail);
        }
        /// <summary>
        /// Método para efectuar o UPDATE do email na BD (FileEmail)
        /// </summary>
        /// <param name="db">Referência da base de dados</param>
        /// <param name="trans">Referência da transaccão</param>
        /// <param name="oEmail">Referência do objecto Email</param>
        public static void UpdateFileEmail(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            // This mirrors UpdateFileEmailHist against FileEmail. Both tables are kept in step by
            // the caller calling both methods.
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailUpdate");

            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);
            SPAddInParameter(db, com, "@ConversationIndex", oEmail.ConversationIndex);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        #endregion

        #region AddToKGManager
        /// <summary>
        /// Writes to the KG database, not the main one.
        /// </summary>
        public static void SaveEmailAsCommunication(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            SaveEmailAsCommunication(_dbKG, null, oEmail);
        }
        /// <summary>
        /// Files the email as a communication in the KG database. EmailGUID is sent so the record
        /// can later be found by VerifyIfMailExistsInKG and GetPedidoFromEmail.
        /// </summary>
        public static void SaveEmailAsCommunication(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailInsertCommunication");

            SPAddInParameter(db, com, "@PedidoID", oEmail.PedidoID);
            SPAddInParameter(db, com, "@ClienteID", oEmail.ClienteID);
            SPAddInParameter(db, com, "@Data", oEmail.Date);
            SPAddInParameter(db, com, "@Titulo", oEmail.Subject);
            SPAddInParameter(db, com, "@Descricao", oEmail.Body);
            SPAddInParameter(db, com, "@MeioID", oEmail.Meio);
            SPAddInParameter(db, com, "@DireccaoID", oEmail.Direccao);
            SPAddInParameter(db, com, "@FuncionarioID", oEmail.FuncionarioID);
            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);
            // ECliente is 1 only for a positive ClienteID. Zero and negative ids both give 0.
            if (oEmail.ClienteID > 0)
                SPAddInParameter(db, com, "@ECliente", 1);
            else
                SPAddInParameter(db, com, "@ECliente", 0);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        public static void SaveEmailAsPedido(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            SaveEmailAsPedido(_dbKG, null, oEmail);
        }
        /// <summary>
        /// Unlike the communication and support paths, no PedidoID is sent here.
        /// </summary>
        public static void SaveEmailAsPedido(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            // Date is passed as it is here, while the FileEmail inserts format it with
            // DBUtils.FormatDate.
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailInsertPedido");

            SPAddInParameter(db, com, "@ClienteID", oEmail.ClienteID);            
            SPAddInParameter(db, com, "@Data", oEmail.Date);
            SPAddInParameter(db, com, "@Assunto", oEmail.Subject);
            SPAddInParameter(db, com, "@Descricao", oEmail.Body);
            SPAddInParameter(db, com, "@MeioID", oEmail.Meio);
            SPAddInParameter(db, com, "@Prioridade", oEmail.IDPriority);
            SPAddInParameter(db, com, "@FuncionarioID", oEmail.FuncionarioID);
            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        public static void SaveEmailAsAssistencia(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            SaveEmailAsAssistencia(_dbKG, null, oEmail);
        }
        /// <summary>
        /// Links the support case to an existing request through PedidoID and to the client through
        /// ClienteID.
        /// </summary>
        public static void SaveEmailAsAssistencia(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailInsertAssistencia");

            SPAddInParameter(db, com, "@PedidoID", oEmail.PedidoID);
            SPAddInParameter(db, com, "@ClienteID", oEmail.ClienteID);
            SPAddInParameter(db, com, "@Data", oEmail.Date);
            SPAddInParameter(db, com, "@MeioID", oEmail.Meio);
            SPAddInParameter(db, com, "@Body", oEmail.Body);
            SPAddInParameter(db, com, "@FuncionarioID", oEmail.FuncionarioID);
            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        #endregion

        #region GetFromKGManager
        public static DataSet GetAllPedidos(int IDCliente)
        {
            return GetAllPedidos(_dbKG, IDCliente);
        }
        public static DataSet GetAllPedidos(Microsoft.Practices.EnterpriseLibrary.Data.Database db, int IDCliente)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinGetAllPedidos");
            SPAddInParameter(db, com, "@ClienteID", IDCliente);
            return SQLExecuteDataSet(db, com);
        }
        /// <summary>
        /// Método para efectuar o UPDATE da data de recepção do email na BD (FileEmailHist)
        /// </summary>
        /// <param name="oEmail">Referência do objecto Email</param>
        public static void UpdateFileEmailHistReceveidDate(OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            UpdateFileEmailHistReceveidDate(_dbOBROTRA, null, oEmail);
        }
        /// <summary>
        /// Método para efectuar o UPDATE da data de recepção do email na BD (FileEmailHist)
        /// </summary>
        /// <param name="db">Referência da base de dados</param>
        /// <param name="trans">Referência da transaccão</param>
        /// <param name="oEmail">Referência do objecto Email</param>
        public static void UpdateFileEmailHistReceveidDate(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbTransaction trans, OBROTRA.BusinessObjects.Email.ObjEmail oEmail)
        {
            // Only the received date is changed, and the row is matched by EmailGUID.
            DbCommand com = db.GetStoredProcCommand("spAddinFileEmailHistUpdateReceveidDate");

            SPAddInParameter(db, com, "@EmailGUID", oEmail.EmailGUID);
            SPAddInParameter(db, com, "@ReceveidDate", oEmail.ReceveidDate);

            if (trans != null)
            {
                SQLExecuteNonQuery(db, com, trans);
            }
            else
            {
                SQLExecuteNonQuery(db, com);
            }
        }
        public static IDataReader GetFuncionarioID(string loginUser)
        {
            return GetFuncionarioID(_dbKG, loginUser);
        }
        /// <summary>
        /// Runs on the KG database and returns an open reader that the caller must dispose.
        /// </summary>
        public static IDataReader GetFuncionarioID(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string loginUser)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinGetFuncionarioID");
            SPAddInParameter(db, com, "@UserLogin", loginUser);
            return SQLExecuteReader(db, com);
        }
        #endregion

        #region WebServices and ActiveDirectory

        /// <summary>
        /// Método para verificar se um mail com determinado EmailGUID encontra se associado a um registo da BD
        /// </summary>
        /// <param name="sEmailGUID">EmailGUID do Mail</param>
        public static IDataReader VerifyIfMailExistsInKG(string sEmailGUID)
        {
            return VerifyIfMailExistsInKG(_dbKG, sEmailGUID);
        }
        /// <summary>
        /// Método para verificar se um mail com determinado EmailGUID encontra se associado a um registo da BD
        /// </summary>
        /// <param name="db">Referência para o acesso á BD</param>
        /// <param name="sEmailGUID">EmailGUID do Mail</param>
        public static IDataReader VerifyIfMailExistsInKG(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sEmailGUID)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinVerifyIfTheMailExists");

            SPAddInParameter(db, com, "@EmailGUID", sEmailGUID);

            return SQLExecuteReader(db, com);
        }
        /// <summary>
        /// Método para verificar se existe um pedido associado a um mail na BD
        /// </summary>
        /// <param name="sEmailGUID">EmailGUID do mail a verificar</param>
        public static bool GetPedidoFromEmail(string sEmailGUID)
        {
            return GetPedidoFromEmail(_dbKG, sEmailGUID);
        }
        /// <summary>
        /// Método para verificar se existe um pedido associado a um mail na BD
        /// </summary>
        /// <param name="db">Referência para a Base de dados</param>
        /// <param name="sEmailGUID">EmailGUID do mail a verificar</param>
        public static bool GetPedidoFromEmail(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string sEmailGUID)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinGetPedidoByEmailGUID");
            SPAddInParameter(db, com, "@EmailGUID", sEmailGUID);

            return SQLExecuteBoolean(db, com);
        }
        #endregion

        #region ThisAddIn
        public static int GetIDFileByMailConversationIndex(string conversationIndex)
        {
            return GetIDFileByMailConversationIndex(_dbOBROTRA, conversationIndex);
        }
        /// <summary>
        /// Returns -1 when no file matches the conversation index, the same way GetMailID does.
        /// </summary>
        public static int GetIDFileByMailConversationIndex(Microsoft.Practices.EnterpriseLibrary.Data.Database db, string conversationIndex)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinGetIDFileByMailConversationIndex");
            SPAddInParameter(db, com, "@ConversationIndex", conversationIndex);
            int? idfile = SQLExecuteScalarOrNull(db, com);
            if (idfile.HasValue)
                return idfile.Value;
            return -1;
        }
        /// <summary>
        /// There is no overload without a Database here, so callers must pass one. Returns -1 when
        /// the scalar is null.
        /// </summary>
        public static int GetIDEntityCustomerByEmail(Microsoft.Practices.EnterpriseLibrary.Data.Database db, String inClauseEmail)
        {
            DbCommand com = db.GetStoredProcCommand("spAddinGetIDEntityCustomerByEmail");
            SPAddInParameter(db, com, "@inClauseEmail", inClauseEmail);
            int? IDEntity = SQLExecuteScalarOrNull(db, com);

            if (IDEntity.HasValue)
                return IDEntity.Value;

            return -1;
        }
        #endregion

    }
}
