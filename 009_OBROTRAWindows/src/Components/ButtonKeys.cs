/*
 * Button that raises MyKeyPress for arrow-key presses before normal key processing; a handler that
 * sets Handled consumes the key, otherwise it goes on to the base Button.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class ButtonKeys : ButtonBase
    {

        public ButtonKeys() : base() {}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            if (msg.Msg == 0x100 || msg.Msg == 0x104)//WM_KEYDOWN || WM_SYSKEYDOWN
            {

                //more info: http://msdn2.microsoft.com/en-us/library/system.windows.forms.keys.aspx 

                if (keyData == Keys.Down || keyData == Keys.Up || keyData == Keys.Right || keyData == Keys.Left)
                {

                    KeyEventArgs ke = new KeyEventArgs(keyData);
                    // A fresh KeyEventArgs is passed, so only the handlers' Handled flag decides
                    // whether the key is swallowed.
                    OnMyKeyPress(ke);
                    // If the key was handled, dont pass it to the base class.

                    if (ke.Handled)
                        return true;
                }
            }

            // Call the base class
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public event KeyEventHandler MyKeyPress;
        protected virtual void OnMyKeyPress(KeyEventArgs e)
        {
            // The button is repainted on every arrow press, even when no handler is attached.
            this.Invalidate();

            if (MyKeyPress != null)
                MyKeyPress(this, e);
        }
    }
}
