/*
 * ComboBox that turns Right, and Return when EnterLikeTab is set, into Tab, and Left into
 * Shift+Tab.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class ComboBoxKeys : ComboBoxBase
    {
        const int WM_KEYDOWN = 0x0100;
        const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// Off by default, so Return reaches the ComboBox unchanged.
        /// </summary>
        private bool _EnterLikeTab = false;

        public ComboBoxKeys()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                // Up and Down are not intercepted here, so they reach the base ComboBox and keep
                // its default handling.
                if ( keyData == Keys.Right || ( keyData == Keys.Return && _EnterLikeTab ) )
                {
                    SendKeys.Send("{Tab}");

                    return true;
                }
                else if ( keyData == Keys.Left )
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
