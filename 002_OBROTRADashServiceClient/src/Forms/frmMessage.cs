using System.Windows.Forms;

namespace OBROTRA.DashService.Client.Forms
{
    /// <summary>
    /// Shows a message sent by the dashboard service to the user (KDashServiceUtil, getMessage).
    /// </summary>
    public class frmMessage : Form
    {
        private readonly TextBox txtMessage = new TextBox();
        private readonly Button btnOK = new Button();

        public frmMessage()
        {
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.Dock = DockStyle.Fill;
            btnOK.Text = "OK";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.DialogResult = DialogResult.OK;
            Controls.Add(txtMessage);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(400, 220);
        }

        public string Message
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }
    }
}
