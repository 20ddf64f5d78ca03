/*
 * Radio button that, when EnterLikeTab is set, turns an Enter key-down into a Tab so focus moves
 * to the next control.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class RadioButtonKeys : RadioButtonBase
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private bool _EnterLikeTab;

        public RadioButtonKeys()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                if (keyData == Keys.Return && _EnterLikeTab)
                {
                    // The Tab is sent through SendKeys and returning true consumes the Enter.
                    // Other keys, and Enter when the flag is off, go to the base radio button.
                    SendKeys.Send("{Tab}");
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
