/*
 * Text box with its own validation and decimal-key replacement. When focus leaves, Validating
 * checks the text. Non-empty text must match RegExToValidate if one is set, and empty text fails
 * only when RequiredField is true. A failure shows ErrorMessage on a private ErrorProvider and
 * cancels the focus change. Any text edit clears the error icon. The keypad decimal key and the
 * period key can be replaced with DecimalSeparator.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace OBROTRA.Windows.Components
{
    public class TextBoxBase : TextBox
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        private bool _RequiredField;
        private string _RegularExpression = "";
        private string _ErrorMessage = "";
        private string _DecimalSeparator = "";
        /// <summary>
        /// Each text box owns its own ErrorProvider, so its error icon is independent of other
        /// controls.
        /// </summary>
        private ErrorProvider ErrControl = new ErrorProvider();

        public TextBoxBase()
        {
            this.Validating += new CancelEventHandler(TextBoxBase_Validating);
            this.TextChanged += new EventHandler(TextBoxBase_TextChanged);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
            {
                if (keyData == Keys.Decimal || keyData == Keys.OemPeriod)
                {
                    // The period key is left alone when the separator is already "." so that it
                    // types normally. The keypad decimal key is always replaced when a separator
                    // is set; for example, with "," both keys type a comma.
                    if (_DecimalSeparator != "" && !(keyData == Keys.OemPeriod && _DecimalSeparator == "."))
                    {
                        SendKeys.Send(_DecimalSeparator);
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        public string RegExToValidate
        {
            get { return _RegularExpression; }
            set { _RegularExpression = value; }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        public bool RequiredField
        {
            get { return _RequiredField; }
            set { _RequiredField = value; }
        }

        private void TextBoxBase_Validating(object sender, CancelEventArgs e)
        {
            if (this.Text.ToString() != null && this.Text.ToString().Length > 0)
            {
                if (_RegularExpression.Length > 0)
                {
                    // IsMatch succeeds if the pattern matches anywhere in the text, so \d+ accepts
                    // "a1" unless the pattern is anchored. An invalid pattern throws
                    // ArgumentException here.
                    if (!(System.Text.RegularExpressions.Regex.IsMatch(this.Text, _RegularExpression)))
                    {
                        ErrControl.SetError(this, _ErrorMessage);
                        // Cancelling keeps focus in the box until the text passes.
                        e.Cancel = true;
                    }
                    else
                        ErrControl.SetError(this, null);
                }
            }
            else
            {
                // Empty text skips the pattern and is rejected only when the field is required.
                if (_RequiredField)
                {
                    ErrControl.SetError(this, _ErrorMessage);
                    e.Cancel = true;
                }
                else
                    ErrControl.SetError(this, null);
            }
        }

        private void TextBoxBase_TextChanged(object sender, EventArgs e)
        {
            // Clears the icon on every edit; the text is checked again at the next Validating.
            ErrControl.SetError(this, null);
        }

        public string DecimalSeparator
        {
            get { return _DecimalSeparator; }
            set { _DecimalSeparator = value; }
        }
    }
}
