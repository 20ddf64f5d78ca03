/*
 * Grid column whose editing TextBox accepts only digits, control keys and commas, and which always
 * paints its cells right-aligned. A period is rejected, but if DecimalSeparator is non-empty a
 * comma is sent in its place. Only whether DecimalSeparator is empty matters here; its text is not
 * used.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class DataGridNumericTextBoxColumn : DataGridTextBoxColumn
    {
        private string _DecimalSeparator = "";

        public DataGridNumericTextBoxColumn()
        {
            TextBox.KeyPress += new KeyPressEventHandler(HandleKeyPress);
        }
        
        private void HandleKeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace stay allowed so the user can still edit. Every
            // other non-digit except a comma is swallowed, including '.'.
            if ((!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) && e.KeyChar != ',')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '.' && _DecimalSeparator != "")
            {
                // Sends a comma whatever DecimalSeparator holds; the comma then passes the filter
                // above as a new keystroke.
                SendKeys.Send(",");
                e.Handled = true;
            }
        }

        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, System.Drawing.Brush backBrush, System.Drawing.Brush foreBrush, bool alignToRight)
        {
            // The caller's alignment is overridden, so every cell is drawn right-aligned.
            alignToRight = true;
            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                TextBox.KeyPress -= new KeyPressEventHandler(HandleKeyPress);

            base.Dispose(disposing);
        }

        public string DecimalSeparator
        {
            get { return _DecimalSeparator; }
            set { _DecimalSeparator = value; }
        }
    }
}
