/*
 * Text box where the arrow keys can leave the field: Right at the end of the text moves focus
 * forward, Left at the start moves it back, and Enter moves forward when EnterLikeTab is set. Keys
 * not handled here go to TextBoxBase, which keeps its decimal separator handling.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class TextBoxKeys : TextBoxBase
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private bool _EnterLikeTab;

        public TextBoxKeys()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                // Only the caret position is tested, not the selection length. In an empty box
                // both positions are 0, and Right is checked first, so it moves forward.
                if (keyData == Keys.Right && this.SelectionStart == this.TextLength)
                {
                    SendKeys.Send("{Tab}");
                    return true;
                }
                else if (keyData == Keys.Left && this.SelectionStart == 0)
                {
                    // In SendKeys notation "+" adds Shift, so this moves focus to the previous
                    // control.
                    SendKeys.Send("+{Tab}");
                    return true;
                }
                else if (keyData == Keys.Return && _EnterLikeTab)
                {
                    // Enter is checked after the arrow keys. When the flag is off, Enter goes to
                    // TextBoxBase.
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
