/*
 * Adds keyboard shortcuts to the base grid: Enter can act as Tab, the keypad decimal key can type
 * a set separator, and Delete can ask for a Yes/No confirmation. Key-down messages are checked in
 * ProcessCmdKey first. Any key not consumed there goes to MyKeyPress subscribers, and it reaches
 * the base class only if none of them sets Handled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OBROTRA.Util;

namespace OBROTRA.Windows.Components
{
    public class DataGridKeys : DataGridBase
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        /// <summary>
        /// Backing delegate for the MyKeyPress event; it is null until a handler is added.
        /// </summary>
        private KeyEventHandler onMyKeyPress;
        private bool _EnterLikeTab;
        /// <summary>
        /// An empty string turns off keypad decimal replacement; any other text is typed through
        /// SendKeys, which reads characters such as + or braces as key codes.
        /// </summary>
        private string _DecimalSeparator = "";
        private bool _DeleteRowRequireConfirm = true;

        public DataGridKeys()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                if (keyData == Keys.Return && _EnterLikeTab)
                {
                    SendKeys.Send("{Tab}");
                    return true;
                }
                if (keyData == Keys.Decimal && _DecimalSeparator != "")
                {
                    SendKeys.Send(_DecimalSeparator);
                    return true;
                }
                // A DataView or DataTable source is asked whether deletes are allowed; any other
                // source skips the confirm check.
                if (keyData == Keys.Delete && _DeleteRowRequireConfirm && DeleteAllowed())
                {
                    // The current row is selected so the user sees which line the question is
                    // about. No is the default button, and answering No consumes the key; Yes
                    // falls through to MyKeyPress and the base grid.
                    Select(CurrentRowIndex);
                    if (MessageBox.Show(this, TranslateMessage.GetMessage("DocumentLineDeleteConfirm", "Pretende apagar a linha seleccionada?"), CaptionText, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return true;
                }
            }
            // Reached for every message, not only key-downs. Enter and decimal replacements have
            // already returned and never raise MyKeyPress.
            KeyEventArgs e = new KeyEventArgs(keyData);
            OnMyKeyPress(e);
            if (e.Handled)
                return true;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool DeleteAllowed()
        {
            // A DataTable is checked through its DefaultView, so that view's AllowDelete setting
            // decides whether the prompt appears.
            DataView view = this.DataSource as DataView;
            if (view == null && this.DataSource is DataTable)
                view = ((DataTable)this.DataSource).DefaultView;
            return view != null && view.AllowDelete;
        }

        public event KeyEventHandler MyKeyPress
        {
            add { onMyKeyPress += value; }
            remove { onMyKeyPress -= value; }
        }

        protected virtual void OnMyKeyPress(KeyEventArgs e)
        {
            // The grid is repainted before handlers run, even when none is attached.
            this.Invalidate();
            if (onMyKeyPress != null)
                onMyKeyPress(this, e);
        }

        public bool EnterLikeTab
        {
            get { return _EnterLikeTab; }
            set { _EnterLikeTab = value; }
        }

        public string DecimalSeparator
        {
            get { return _DecimalSeparator; }
            set { _DecimalSeparator = value; }
        }

        public bool DeleteRowRequireConfirm
        {
            get { return _DeleteRowRequireConfirm; }
            set { _DeleteRowRequireConfirm = value; }
        }
    }
}
