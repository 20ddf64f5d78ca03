/*
 * Shows a borderless, centred notice that dismisses itself. Once the form becomes visible, a timer
 * starts. Its first tick, or a mouse press on the form or its panel, stops the timer, hides the
 * form and closes it.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using OBROTRA.Util;

namespace OBROTRA.Windows.Forms
{   
    public partial class OBROTRAXtraActionResult : OBROTRAXtraFormBase
    {
        public OBROTRAXtraActionResult()
        {
            InitializeComponent();
            lblActionResult.Text = DBUtils.GetResourceString("Msg_Info_ActionResultSuccess", "A operação foi concluída com sucesso!");
        }

        /// <summary>
        /// Runs the default constructor first, so the translated default text is set and then
        /// replaced by Message.
        /// </summary>
        public OBROTRAXtraActionResult(string Message) : this()
        {
            lblActionResult.Text = Message;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Replaces the designer's 2000 ms before the form first shows, so the notice stays up
            // about three seconds.
            trmActionResult.Interval = 3000;
            base.OnLoad(e);
        }

        private void trmActionResult_Tick(object sender, EventArgs e)
        {
            HideActionResult();
        }

        private void HideActionResult()
        {
            // The timer is stopped before closing so no further Tick runs this again on a closing
            // form.
            trmActionResult.Enabled = false;
            trmActionResult.Stop();
            Hide();
            Close();
        }

        private void frmActionResult_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                trmActionResult.Enabled = true;
                trmActionResult.Start();
            }
        }

        private void OBROTRAXtraActionResult_MouseDown(object sender, MouseEventArgs e)
        {
            HideActionResult();
        }

        private void pnlActionResult_MouseDown(object sender, MouseEventArgs e)
        {
            HideActionResult();
        }
    }
}
