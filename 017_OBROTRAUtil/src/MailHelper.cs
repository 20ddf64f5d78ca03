/*
 * Builds and sends email through System.Net.Mail, either blocking or asynchronously, using SMTP
 * settings held in static fields. Settings are read from application configuration the first time
 * SMTPSender or SMTPServer is read while empty, or when a send finds no server. That load
 * overwrites every setting, including any set in code beforehand. Each send builds a MailMessage
 * from semicolon- or comma-separated address lists, makes a new SmtpClient, applies the settings
 * and sends. Async completions pass through one private handler that forwards to at most one
 * SendCompleted subscriber, optionally only on errors.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace OBROTRA.Util
{
    public class MailHelper
    {
        /// <summary>
        /// Server and sender start null, so the first read of SMTPServer or SMTPSender triggers
        /// LoadSMTPConfig.
        /// </summary>
        private static String smtpServer = null;
        private static String smtpSender = null;
        private static string sSMTPUser;
        private static string sSMTPPass;
        private static int iSMTPPort;
        private static bool bSMTPSSL;
        /// <summary>
        /// When true, completed async sends are forwarded to SendCompleted only if they failed.
        /// </summary>
        private static bool bCallBackOnlyError;
        /// <summary>
        /// Backing delegate for SendCompleted; the add accessor keeps it to at most one handler.
        /// </summary>
        static EventHandler onSendCompleted = null;
        /// <summary>
        /// Built once when the class is first used and shared by every EmailIsValid call.
        /// </summary>
        private static Regex ValidEmailRegex = CreateValidEmailRegex();
        public static String SMTPSender
        {
            get
            {
                // Reading this while it is empty reloads all settings from configuration, not only
                // the sender.
                if (String.IsNullOrEmpty(smtpSender))
                    LoadSMTPConfig();

                return smtpSender;
            }
            set { smtpSender = value; }
        }
        public static String SMTPServer
        {
            get
            {
                if (String.IsNullOrEmpty(smtpServer))
                    LoadSMTPConfig();
                
                return smtpServer;
            }
            set { smtpServer = value; }
        }
        public static String SMTPUser
        {
            get { return sSMTPUser; }
            set { sSMTPUser = value; }
        }

        public static String SMTPPass
        {
            get { return sSMTPPass; }
            set { sSMTPPass = value; }
        }

        /// <summary>
        /// Zero, the default, leaves SmtpClient's own port in place; only positive values are
        /// applied.
        /// </summary>
        public static int SMTPPort
        {
            get { return iSMTPPort; }
            set { iSMTPPort = value; }
        }

        public static bool SMTPSSL
        {
            get { return bSMTPSSL; }
            set { bSMTPSSL = value; }
        }

        public static bool CallBackOnlyError
        {
            get { return bCallBackOnlyError; }
            set { bCallBackOnlyError = value; }
        }

        /// <summary>
        /// Returns true only when a handler is attached to SendCompleted, and false when none was
        /// ever added or all were removed.
        /// </summary>
        public static bool HasEventHandlerSigned()
        {
            return onSendCompleted != null && onSendCompleted.GetInvocationList().Length > 0;
        }
        
        /// <summary>
        /// Subscription is first-come: a handler added while another is attached is silently
        /// ignored. To replace a handler, remove the old one first.
        /// </summary>
        public static event EventHandler SendCompleted
        {
            add
			    {
				    if (onSendCompleted == null || onSendCompleted.GetInvocationList().Length == 0)
				    {
					    onSendCompleted += value;
				    }
			    }
            remove { onSendCompleted -= value; }
        } 

        public static MailAddressCollection GetEMailAddress(string sEmails)
        {
            MailAddressCollection macResultado = new MailAddressCollection();

            if (!string.IsNullOrEmpty(sEmails))
            {
                sEmails = sEmails.Replace(" ", string.Empty);

                sEmails = sEmails.Replace(',', ';');

                string[] aEmails = sEmails.Split(';');

                foreach (string sEmail in aEmails)
                {
                    if (OBROTRAValidator.isValidEmail(sEmail))
                    {
                        macResultado.Add(new System.Net.Mail.MailAddress(sEmail));
                    }
                }
            }
            return macResultado;
        }

        /// <summary>
        /// An empty or malformed fromEmail makes the MailAddress constructor throw, while
        /// recipients are filtered through GetEMailAddress instead of throwing.
        /// </summary>
        private static MailMessage FillMailMessage(string fromEmail, string toEmails, string bccEmails, string ccEmails, string subject, string body, bool hasHTML)
        {
            System.Net.Mail.MailMessage mail = new MailMessage();
            mail.From = new MailAddress(fromEmail);
            foreach (MailAddress mailAddr in GetEMailAddress(toEmails))
            {
                mail.To.Add(mailAddr);
            }

            foreach (MailAddress mailAddr in GetEMailAddress(bccEmails))
            {
                mail.Bcc.Add(mailAddr);
            }

            foreach (MailAddress mailAddr in GetEMailAddress(ccEmails))
            {
                mail.CC.Add(mailAddr);
            }

            mail.Subject = subject;
            mail.Body = body;
            mail.IsBodyHtml = hasHTML;      
            
            return mail;
        }

        /// <summary>
        /// Send mail asynchronously from the configured sender
        /// BODY.......: Mail in HTML format
        /// Token......: Date: {Date} - To: {To} - Mail: {Subject}
        /// </summary>
        /// <param name="toEmails"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        public static void SendAsync(string toEmails, string subject, string body)
        {
            // Sends HTML from the configured sender with no CC or BCC. The token is a readable
            // string of date, recipients and subject, and it comes back as UserState in the
            // completion event args.
            SendAsync(SMTPSender, toEmails, string.Empty, string.Empty, subject, body, true, "Date: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " - To: " + toEmails + " - Mail: " + subject);
        }

        public static void SendAsync(string toEmails, string subject, string body, object oReturnToken )
        {
            SendAsync(SMTPSender, toEmails, string.Empty, string.Empty, subject, body, true, oReturnToken);
        }

        public static void SendAsync(string fromEmail, string toEmails, string bccEmails, string ccEmails, string subject, string body, bool hasHTML, object oReturnToken)
        {
            MailMessage mail = FillMailMessage(fromEmail, toEmails, bccEmails, ccEmails, subject, body, hasHTML);
            SendAsyncMail(mail, oReturnToken);
        }

        /// <summary>
        /// Returns as soon as the send is started; the outcome arrives later through
        /// smtpClient_SendCompleted. A fresh SmtpClient is made per call, so the handler attached
        /// here serves only this message.
        /// </summary>
        public static void SendAsyncMail(MailMessage mail, object oReturnToken)
        {
            try
            {
                SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                // Definir configurações de SMTP
                SetSMTPConfig(ref smtpClient);
                //Se Deve respoder enventos de email enviado, então adiciona o evento 
                smtpClient.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);

                smtpClient.SendAsync(mail, oReturnToken);
            }
            catch (System.Exception ex)
            {
                // Failures while configuring or starting the send are rethrown wrapped, with the
                // original as InnerException. Failures during delivery reach only SendCompleted.
                throw new System.Exception("Fail send email Async.", ex);
            }
        }

        /// <summary>
        /// Cancelled sends are never forwarded. With CallBackOnlyError false every other completion
        /// is passed on; with it true, only those where e.Error is set. The subscriber gets a new
        /// object as sender, so it must use e.UserState and e.Error to tell sends apart.
        /// </summary>
        private static void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // Se deve repassar a respost de Sucesso do Envio do email, independente do resultado 
                if (!CallBackOnlyError || (CallBackOnlyError && e.Error != null))
                {
                    if (onSendCompleted!=null)
                       onSendCompleted(new object(), e);
                }
            }
        }

        /// <summary>
        /// Blocking HTML send from the configured sender to toEmails only.
        /// </summary>
        public static bool Send(string toEmails, string subject, string body)
        {
            return Send(SMTPSender, toEmails, string.Empty, string.Empty, subject, body, true);
        }

        public static bool Send(string fromEmail, string toEmails, string bccEmails, string ccEmails, string subject, string body, bool hasHTML)
        {
            MailMessage mail = FillMailMessage(fromEmail, toEmails, bccEmails, ccEmails, subject, body, hasHTML);
            return SendMail(mail);
        }

        /// <summary>
        /// Callers get either true or an exception, because any failure is thrown wrapped with the
        /// original as InnerException.
        /// </summary>
        public static bool SendMail(MailMessage mail)
        {
            bool oReturn = false;
            try
            {
                SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                // Definir configurações de SMTP
                SetSMTPConfig(ref smtpClient);
                smtpClient.Send(mail);
                oReturn = true;
            }
            catch (System.Exception ex)
            {                
                throw new System.Exception("Fail send email Async.", ex);
            }
            return oReturn;
        }

        #region MailSvr Configurations
        /// <summary>
        /// Ler Configurações de SMTP do email no App.config da aplicação
        /// Qualquer mudança, tem que reiniciar a aplicação
        /// </summary>
        private static void LoadSMTPConfig()
        {
            SMTPSender = AppConfigManager.GetConfigIfExists("SMTPSender");
            SMTPServer = AppConfigManager.GetConfigIfExists("SMTPServer");
            SMTPUser = AppConfigManager.GetConfigIfExists("SMTPUser");
            SMTPPass = AppConfigManager.GetConfigIfExists("SMTPPass");
            int iParse = 0;
            // A missing or non-numeric SMTPPort leaves the current port, 0 by default, which
            // SetSMTPConfig then skips.
            if (int.TryParse(AppConfigManager.GetConfigIfExists("SMTPPort"), out iParse))
            {
                SMTPPort = iParse;
            }
            bool bPraser = false;
            // A value that does not parse as a boolean leaves bPraser false, so SSL is off.
            Boolean.TryParse(AppConfigManager.GetConfigIfExists("false", "SMTPSSL"), out bPraser);
            SMTPSSL = bPraser;

        }

        /// <summary>
        /// Reset configurantion of email
        /// </summary>
        private static void ResetSMTPConfig()
        {
            // Clears every setting; with sender and server empty, the next read of either reloads
            // from configuration.
            SMTPSender = string.Empty;
            SMTPServer = string.Empty;
            SMTPUser = string.Empty;
            SMTPPass = string.Empty;
            SMTPPort = 0;
            SMTPSSL = false;
        }

        /// <summary>
        /// Set email configuration
        /// </summary>
        /// <param name="smtpClient"></param>
        private static void SetSMTPConfig(ref SmtpClient smtpClient)
        {
            // Loads configuration if no server is known; reading SMTPServer here can itself
            // trigger the load.
            if (string.IsNullOrEmpty(SMTPServer))
            {
                LoadSMTPConfig();
            }
            smtpClient.Host = SMTPServer;
            // With no user name, the client authenticates with the current user's default
            // credentials; otherwise the configured user and password are sent.
            if (string.IsNullOrEmpty(SMTPUser))
            {
                smtpClient.UseDefaultCredentials = true;
            }
            else
            {
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new System.Net.NetworkCredential(SMTPUser, SMTPPass);
            }

            if (SMTPPort > 0)
            {
                smtpClient.Port = SMTPPort;
            }
            smtpClient.EnableSsl = SMTPSSL;
        }
        #endregion 
        #region Email Validations
        private static Regex CreateValidEmailRegex()
        {
            string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|"
                + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)"
                + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
            return new Regex(validEmailPattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// A null address makes Regex.IsMatch throw ArgumentNullException rather than return false.
        /// </summary>
        public static bool EmailIsValid(string emailAddress)
        {
            return ValidEmailRegex.IsMatch(emailAddress);
        }
        #endregion
    }
}
