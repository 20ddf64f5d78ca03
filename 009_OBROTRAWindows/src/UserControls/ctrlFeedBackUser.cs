/*
 * Collects a user's feedback (name, email, question type and notes) and sends it as a plain-text
 * mail. Only after that mail is sent does it store the feedback through FeedBackBusinessRules.
 * FillObjects must run first: it saves the user, version, form and subject that btnSend_Click
 * later reads, and it pre-fills the name and email boxes. On Send, CheckInsertedValues gates the
 * flow, the body text is built into SendMessage, and the SMTP send decides whether the record is
 * inserted or a retry message is shown.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

using OBROTRA.BusinessEntities.FeedBack;
using OBROTRA.BusinessEntities.Utilizador;
using OBROTRA.BusinessObjects.FeedBack;
using OBROTRA.ExceptionHandling;

namespace OBROTRA.Windows.UserControls
{
	public partial class ctrlFeedBackUser : UserControl
	{
		/// <summary>
		/// The values match those given to the radio items in the designer (for example Sugestão
		/// carries 6), so QuestionType can turn an item's Value into a name here.
		/// </summary>
		private enum EnumQuestionType : int
		{
			SUPPORT = 1,
			ERROR = 2,
			QUESTION = 3,
			REVIEW = 4,
			OTHER = 5,
			SUGGESTION = 6,
		}

		private string sNameUser { get; set; }
		private string sSoftwareVersion { get; set; }
		private string sFormName { get; set; }
		private int iIDUser { get; set; }
		private string sEmailuser { get; set; }
		private string sSubject { get; set; }

		/// <summary>
		/// Holds the last mail body that was built; it is set on each Send that passes validation,
		/// before the mail is tried.
		/// </summary>
		public string SendMessage { get; set; }

        public string QuestionType
        {
            get
            {
                if (this.rgQuestionType.SelectedIndex >= 0)
                {
                    try
                    {
                        // Looks up the enum name for the selected item's Value, so the Erro item
                        // with value 2 gives "ERROR". If the lookup throws, the item's Description
                        // is returned instead, and with no selection the result is an empty
                        // string.
                        return Enum.GetName(typeof(EnumQuestionType), this.rgQuestionType.Properties.Items[this.rgQuestionType.SelectedIndex].Value);
                    }
                    catch
                    {
                        return this.rgQuestionType.Properties.Items[this.rgQuestionType.SelectedIndex].Description;
                    }
                   
                }
                else
                {
                    return string.Empty;
                }
            }
        }

		public ctrlFeedBackUser()
		{
            InitializeComponent();
        }

		/// <summary>
		/// Runs only after CheckInsertedValues passes. Any exception outside the mail send,
		/// including a From address that MailAddress cannot parse, is published through
		/// ExceptionManager rather than shown here.
		/// </summary>
		private void btnSend_Click(object sender, EventArgs e)
		{
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				bool result = false;
				if (this.CheckInsertedValues())
				{
					objFeedBack objFeedBack = new objFeedBack();

					objFeedBack.Date = DateTime.Now;
					objFeedBack.Hour = DateTime.Now.ToShortTimeString();
					objFeedBack.User = iIDUser;
					objFeedBack.SoftwareVersion = sSoftwareVersion;
					objFeedBack.Form = sFormName;
					objFeedBack.Email = this.utxtEmail.Text;
					objFeedBack.Notes = this.utxtNotes.Text;
                    objFeedBack.QuestionType = this.rgQuestionType.SelectedIndex + 1;

					StringBuilder oBodyMessage = new StringBuilder();
					oBodyMessage.Append("Data/Hora: " + objFeedBack.Date);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append("Utilizador: " + sNameUser);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append("Versão Software: " + objFeedBack.SoftwareVersion);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append("Formulário: " + objFeedBack.Form);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append("Tipo de Questão: " + this.rgQuestionType.Properties.Items[this.rgQuestionType.SelectedIndex]);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append("Notas: " + objFeedBack.Notes);
					oBodyMessage.Append(Environment.NewLine);
					oBodyMessage.Append(Environment.NewLine);

					SendMessage = oBodyMessage.ToString();

					MailMessage oEmailMessage = new MailMessage();
					oEmailMessage.To.Add("suporte@supportdesk.example");
					oEmailMessage.Subject = "FeedBack " + sSubject;
					oEmailMessage.From = new MailAddress(objFeedBack.Email);
					oEmailMessage.Body = SendMessage;

					SmtpClient oSmtpClient = new SmtpClient("smtp.mailhost.example");
					oSmtpClient.Credentials = new System.Net.NetworkCredential("<SMTP_USER>", "<SMTP_PASSWORD>");

					// A send failure is swallowed here and only sets result to false, so the
					// feedback is then neither stored nor thanked.
					try
					{
						oSmtpClient.Send(oEmailMessage);
						result = true;
					}
					catch
					{
						result = false;
					}

					if (result)
					{
						// The record is written only after the mail went out, so a failed send
						// leaves nothing stored.
						FeedBackBusinessRules.InsertFeedBack(objFeedBack);
						MessageBox.Show("Obrigado pela sua mensagem. O seu feedback é muito importante para nós!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show("Não foi possível enviar o seu Email! Por favor tente mais tarde.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.Publish("Ocorreu um erro ao enviar o seu feed-back!" + ex.Message, ex);
			}
		}

		/// <summary>
		/// Must be called before the user presses Send, because btnSend_Click reads the id,
		/// version, form name, user name and subject saved here.
		/// </summary>
		public void FillObjects(string inNameUser, string inSoftwareVersion, string inFormName, int inIDUser, string inSubject)
		{
			sNameUser = inNameUser;
			sSoftwareVersion = inSoftwareVersion;
			sFormName = inFormName;
			iIDUser = inIDUser;

            sSubject = inSubject;
			// Only the first row's Email column is read; with no row or an empty value, the email
			// box keeps its current text.
			using (IDataReader oResultData = UtilizadorBusinessRules.GetEmailUser(iIDUser))
			{
				if(oResultData.Read())
				{
					sEmailuser = oResultData["Email"].ToString();
				}
			

			}
			this.utxtNameUser.Text = sNameUser;

			if (!string.IsNullOrEmpty(sEmailuser))
			{
				this.utxtEmail.Text = sEmailuser;
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first failure, showing a message and focusing that
		/// field; the email test only requires an "@" somewhere in the text.
		/// </summary>
		private bool CheckInsertedValues()
		{
			bool result = true;

			if (string.IsNullOrEmpty(this.utxtNameUser.Text))
			{
				MessageBox.Show("O campo Utilizador é de preenchimento obrigatório", "Aviso", MessageBoxButtons.OK);
				this.utxtNameUser.Focus();
				return result = false;
			}

			if (string.IsNullOrEmpty(this.utxtEmail.Text))
			{
				MessageBox.Show("O campo Email é de preenchimento obrigatório", "Aviso", MessageBoxButtons.OK);
				this.utxtEmail.Focus();
				return result = false;
			}

			if (!this.utxtEmail.Text.Contains("@"))
			{
				MessageBox.Show("O Email inserido não é válido", "Aviso", MessageBoxButtons.OK);
				this.utxtEmail.Focus();
				return result = false;
			}

			if (this.rgQuestionType.SelectedIndex < 0)
			{
				MessageBox.Show("Tem de seleccionar um Tipo de Questão", "Aviso", MessageBoxButtons.OK);
				this.rgQuestionType.Focus();
				return result = false;
			}

			return result;
		}
	}
}
