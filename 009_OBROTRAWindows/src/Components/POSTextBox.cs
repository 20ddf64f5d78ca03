/*
 * Text box for keyboard-driven forms: Enter and Down Arrow both move focus to the next control
 * instead of going to the text box.
 */
using System.Windows.Forms;
using OBROTRA.Util;

namespace OBROTRA.Windows.Components
{
    public class POSTextBox : System.Windows.Forms.TextBox  
    {
        public POSTextBox()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // These are the same two message values that the other classes name WM_KEYDOWN and
            // WM_SYSKEYDOWN.
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                switch (keyData)
                {
                    case Keys.Return:
                        // Processing Tab as a dialog key moves focus as if Tab were pressed, without
                        // sending a keystroke.
                        return this.ProcessDialogKey(Keys.Tab);
                    case Keys.Down:
                        // Down Arrow is handled the same way as Return.
                        return this.ProcessDialogKey(Keys.Tab);
                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }

            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
