/*
 * CheckBox that turns arrow keys into focus moves: Down and Right, and Return when EnterLikeTab is
 * set, send Tab, while Left and Up send Shift+Tab.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class CheckBoxKeys : CheckBoxBase
    {
        const int WM_KEYDOWN = 0x0100;
        const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// False by default, so Return keeps the checkbox's normal handling.
        /// </summary>
        private bool _EnterLikeTab = false;

        public CheckBoxKeys()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                if (keyData == Keys.Down || keyData == Keys.Right || ( keyData == Keys.Return && _EnterLikeTab ) )
                {
                    // Returning true after queuing the keystroke stops the checkbox from also
                    // acting on the key.
                    SendKeys.Send("{Tab}");

                    return true;
                }
                else if (keyData == Keys.Left || keyData == Keys.Up)
                {
                    SendKeys.Send("+{Tab}");

                    return true;
                }
            }


            return base.ProcessCmdKey(ref msg, keyData);

        }

        public bool EnterLikeTab
        {
            get { return _EnterLikeTab; }
            set { _EnterLikeTab = value; }
        }
    }
}
