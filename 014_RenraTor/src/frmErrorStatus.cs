/*
 * A Windows Forms dialog that shows an e-Fatura error as a problem text and a suggested solution,
 * and offers two follow-up actions. ShowFormError displays the dialog and sets the public open
 * flag, and the FormClosing handler clears it again. Enviar Email builds a plain-text report from
 * the shown texts, the application and company details and the machine name, then sends it over
 * SMTP. A credentials panel and its Guardar button start hidden. When shown and clicked, Guardar
 * normalises the user as NIF/posto, stores the credentials through DocumentoDataAccess and closes
 * the dialog.
 */
using System;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using OBROTRA.Windows.Facade;
using OBROTRA.Util;
using Infragistics.Win;
using Infragistics.Win.Misc;
using OBROTRA.Windows.Forms;
using System.Net.Mail;
using OBROTRA.DataAccess.Documento;




namespace RenraTor
{
    public class frmErrorStatus : FormBase
    {
        private IContainer components;
        public Button btnSaveLogin;
        private Label label1;
        private Label label3;
        public Label lblUser;
        public TextBox txtUser;
        public Label lblPass;
        public TextBox txtPass;
        private UltraLabel lblProblema;
        private Panel panel1;
        public Button btnFechar;
        public Panel pnlCredenciais;
        public Button btnEmail;
        internal PictureBox PictureBox1;
        private TextBox lblSolution;
        /// <summary>
        /// True from ShowFormError until any close of the form, so other code can read it to tell
        /// whether the dialog is currently up.
        /// </summary>
        public bool open { get; set; }

        public frmErrorStatus()
        {
            try
            {
                // Setup failures are logged rather than thrown, so the caller still receives an
                // instance even if InitializeComponent fails.
                open = false;
                InitializeComponent();
                FormClosing += frmErrorStatus_FormClosing;
            }
            catch (System.Exception ex)
            {
                MessageToLog(">> Falhou a tentar iniciar formulário de erros: " + ex.Message);
            }
        }
        /// <summary>
        /// Prefixes the current time to the message and swallows any exception from Logger, so a
        /// logging failure never escapes the handlers that call this.
        /// </summary>
        private static void MessageToLog(string sMessage)
        {
            try
            {
                Logger.append(">> " + System.DateTime.Now.ToString() + sMessage, Logger.INFO);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs on every close path, including Fechar and a successful credential save.
        /// </summary>
        void frmErrorStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            open = false;
        }


        /// <summary>
        /// Shows the form before filling the two texts, then restores a minimized window to normal
        /// and forces it visible, enabled and in the taskbar; any exception is only logged.
        /// </summary>
        public void ShowFormError(string solucao, string ErrorCode, string problema)
        {
            try
            {
                open = true;
                Show();
                lblSolution.Text = solucao;
                lblProblema.Text = problema;
                ShowInTaskbar = true;
                WindowState = FormWindowState.Normal;
                Visible = true;
                Enabled = true;
            }
            catch (System.Exception ex)
            {
                MessageToLog(">> Falhou a reproduzir um erro: " + ex.Message);
            }
        }

        private void frmErrorStatus_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to btnSaveLogin. If UpdateAutenticacao throws, Close is skipped, so the dialog
        /// stays open and the error is only logged.
        /// </summary>
        private void txtSaveLogin_Click(object sender, EventArgs e)
        {
            try
            {
                string user = formatNIF(txtUser.Text);
                string pass = txtPass.Text;
                DocumentoDataAccess.UpdateAutenticacao(user, pass);
                Close();
            }
            catch (System.Exception ex)
            {
                MessageToLog(">> Falhou a guardar credenciais: " + ex.Message);
            }
        }

        /// <summary>
        /// Splits on the first '/' and passes both halves through the converter helper. It then
        /// left-pads the posto with zeros to four digits, so a cleaned posto of 7 becomes 0007 and
        /// one of 12345 stays as is.
        /// </summary>
        public string formatNIF(string user)
        {
            try
            {
                // With no '/', pos is -1 and the Substring below throws. The catch then leaves
                // user unchanged.
                Int32 pos = user.IndexOf('/');
                string nif = user.Substring(0, pos);
                nif = OBROTRA.Util.Converter.removeNonNumericCharacter(nif);

                string posto = user.Substring(pos + 1, user.Length - (pos + 1));
                posto = OBROTRA.Util.Converter.removeNonNumericCharacter(posto);
                while (posto.Length < 4)
                {
                    posto = posto.Insert(0, "0");
                }
                user = nif + "/" + posto;
            }
            catch (System.Exception ex)
            {
                MessageToLog(">> Falhou a tentar formatar o NIF correctamente: " + ex.Message);
            }
            // On any failure this is the caller's original text, not a formatted one.
            return user;
        }

        private void btnFechar_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// The body holds a timestamp followed by the hour again, the product, version and build
        /// date, a fixed form name, the company code and name, machine@appdomain in lower case, and
        /// the problem and solution texts. Each item is separated by a blank line.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            string mensagem = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                bool emailSent = false;
                var stringBuilder = new StringBuilder();
                stringBuilder.Append("Data/Hora: " + DateTime.Now + " - " + DateTime.Now.Hour);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("Versão Software: ");
                stringBuilder.Append(WinApplicationContext.GetInstance().AppProduct + " ");
                stringBuilder.Append(WinApplicationContext.GetInstance().AppFileVersion + " ");
                stringBuilder.Append(WinApplicationContext.GetInstance().AppBuildDate);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("Formulário: Serviço de submissão de EFatura");
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("Empresa: " + WinApplicationContext.GetInstance().Opcoes.NC + " ");
                stringBuilder.Append(WinApplicationContext.GetInstance().Opcoes.NomeEmp);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("Posto: " + Environment.MachineName.ToLower() + "@" + AppDomain.CurrentDomain.FriendlyName.ToLower());
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("O que aconteceu: " + lblProblema.Text);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append("Solução: " + lblSolution.Text);
                stringBuilder.Append(Environment.NewLine);
                stringBuilder.Append(Environment.NewLine);
                mensagem = stringBuilder.ToString();
                var mailMessage = new MailMessage();
                mailMessage.To.Add("suporte@fornecedor.example");
                mailMessage.Subject = "Erro e-factura";
                mailMessage.From = new MailAddress("e-factura@fornecedor.example");
                mailMessage.Body = mensagem;
                var smtp = new SmtpClient("mail.fornecedor.example");
                smtp.Credentials = new NetworkCredential("SMTP_USER", "SMTP_PASSWORD");
                // Send failures are absorbed here, so the user sees the try-later message. The
                // outer catch only handles errors raised while building the message or the client.
                try
                {
                    smtp.Send(mailMessage);
                    emailSent = true;
                }
                catch
                {
                    emailSent = false;
                }
                if (emailSent)
                {
                    MessageBox.Show("Email enviado com sucesso!", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Não foi possível enviar o seu Email! Por favor tente mais tarde.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocorreu um erro ao enviar o Email!" + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// Disposes the designer component container, when one was created, before the base form
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: btnSaveLogin and the credentials panel with its fields are created
        /// hidden. lblSolution is a read-only multiline TextBox with a vertical scrollbar, so long
        /// solutions can be scrolled.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmErrorStatus));
            btnSaveLogin = new Button();
            label1 = new Label();
            label3 = new Label();
            lblUser = new Label();
            txtUser = new TextBox();
            lblPass = new Label();
            txtPass = new TextBox();
            lblProblema = new UltraLabel();
            panel1 = new Panel();
            btnEmail = new Button();
            btnFechar = new Button();
            pnlCredenciais = new Panel();
            PictureBox1 = new PictureBox();
            lblSolution = new TextBox();
            panel1.SuspendLayout();
            pnlCredenciais.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            SuspendLayout();
            // 
            // btnSaveLogin
            // 
            btnSaveLogin.Location = new System.Drawing.Point(12, 3);
            btnSaveLogin.Name = "btnSaveLogin";
            btnSaveLogin.Size = new System.Drawing.Size(75, 28);
            btnSaveLogin.TabIndex = 9;
            btnSaveLogin.Text = "Guardar";
            btnSaveLogin.UseVisualStyleBackColor = true;
            btnSaveLogin.Visible = false;
            btnSaveLogin.Click += txtSaveLogin_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.Location = new System.Drawing.Point(12, 10);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(109, 13);
            label1.TabIndex = 0;
            label1.Text = "O que aconteceu:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label3.Location = new System.Drawing.Point(12, 74);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 13);
            label3.TabIndex = 2;
            label3.Text = "O que fazer:";
            // 
            // lblUser
            // 
            lblUser.AutoSize = true;
            lblUser.Location = new System.Drawing.Point(11, 23);
            lblUser.Name = "lblUser";
            lblUser.Size = new System.Drawing.Size(50, 13);
            lblUser.TabIndex = 5;
            lblUser.Text = "Utilizador";
            lblUser.Visible = false;
            // 
            // txtUser
            // 
            txtUser.Location = new System.Drawing.Point(90, 20);
            txtUser.Name = "txtUser";
            txtUser.Size = new System.Drawing.Size(100, 20);
            txtUser.TabIndex = 6;
            txtUser.Visible = false;
            // 
            // lblPass
            // 
            lblPass.AutoSize = true;
            lblPass.Location = new System.Drawing.Point(218, 23);
            lblPass.Name = "lblPass";
            lblPass.Size = new System.Drawing.Size(53, 13);
            lblPass.TabIndex = 7;
            lblPass.Text = "Password";
            lblPass.Visible = false;
            // 
            // txtPass
            // 
            txtPass.Location = new System.Drawing.Point(299, 20);
            txtPass.Name = "txtPass";
            txtPass.Size = new System.Drawing.Size(100, 20);
            txtPass.TabIndex = 8;
            txtPass.Visible = false;
            // 
            // lblProblema
            // 
            lblProblema.Location = new System.Drawing.Point(17, 36);
            lblProblema.Name = "lblProblema";
            lblProblema.Size = new System.Drawing.Size(451, 35);
            lblProblema.TabIndex = 11;
            // 
            // panel1
            // 
            panel1.Controls.Add(btnEmail);
            panel1.Controls.Add(btnFechar);
            panel1.Controls.Add(btnSaveLogin);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 233);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(508, 41);
            panel1.TabIndex = 12;
            // 
            // btnEmail
            // 
            btnEmail.Location = new System.Drawing.Point(333, 3);
            btnEmail.Name = "btnEmail";
            btnEmail.Size = new System.Drawing.Size(75, 28);
            btnEmail.TabIndex = 11;
            btnEmail.Text = "Enviar Email";
            btnEmail.UseVisualStyleBackColor = true;
            btnEmail.Click += btnEmail_Click;
            // 
            // btnFechar
            // 
            btnFechar.Location = new System.Drawing.Point(426, 3);
            btnFechar.Name = "btnFechar";
            btnFechar.Size = new System.Drawing.Size(75, 28);
            btnFechar.TabIndex = 10;
            btnFechar.Text = "Fechar";
            btnFechar.UseVisualStyleBackColor = true;
            btnFechar.Click += btnFechar_Click;
            // 
            // pnlCredenciais
            // 
            pnlCredenciais.Controls.Add(txtPass);
            pnlCredenciais.Controls.Add(lblPass);
            pnlCredenciais.Controls.Add(txtUser);
            pnlCredenciais.Controls.Add(lblUser);
            pnlCredenciais.Location = new System.Drawing.Point(3, 173);
            pnlCredenciais.Name = "pnlCredenciais";
            pnlCredenciais.Size = new System.Drawing.Size(504, 58);
            pnlCredenciais.TabIndex = 13;
            pnlCredenciais.Visible = false;
            // 
            // PictureBox1
            // 
            PictureBox1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            PictureBox1.Image = (System.Drawing.Image)resources.GetObject("PictureBox1.Image");
            PictureBox1.Location = new System.Drawing.Point(437, 10);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new System.Drawing.Size(59, 57);
            PictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            PictureBox1.TabIndex = 14;
            PictureBox1.TabStop = false;
            // 
            // lblSolution
            // 
            lblSolution.Location = new System.Drawing.Point(3, 93);
            lblSolution.Multiline = true;
            lblSolution.Name = "lblSolution";
            lblSolution.ReadOnly = true;
            lblSolution.ScrollBars = ScrollBars.Vertical;
            lblSolution.Size = new System.Drawing.Size(504, 74);
            lblSolution.TabIndex = 15;
            // 
            // frmErrorStatus
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(508, 274);
            Controls.Add(lblSolution);
            Controls.Add(PictureBox1);
            Controls.Add(pnlCredenciais);
            Controls.Add(panel1);
            Controls.Add(lblProblema);
            Controls.Add(label3);
            Controls.Add(label1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "frmErrorStatus";
            Text = "e-Fatura";
            Load += frmErrorStatus_Load;
            panel1.ResumeLayout(false);
            pnlCredenciais.ResumeLayout(false);
            pnlCredenciais.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
