using System;
using System.Windows.Forms;
using OBROTRA.Util;
using OBROTRA.Windows.Facade;

namespace OBROTRA.Windows.Forms
{
    /// <summary>
    /// Base of the plain Windows Forms screens: the application context and the user message
    /// helpers of OBROTRAXtraFormBase, shown with the standard message box.
    /// </summary>
    public class FormBase : Form
    {
        protected WinApplicationContext WinAppContext;

        public FormBase()
        {
            WinAppContext = WinApplicationContext.GetInstance();
        }

        public void ShowUserInputInformation(String sMessage)
        {
            ShowUserInputInformation(sMessage, Text);
        }

        public void ShowUserInputInformation(String sMessage, String formCaption)
        {
            MessageBox.Show(this, sMessage, formCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowUserInputWarning(String sMessage)
        {
            MessageBox.Show(this, sMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Yes/No question, No being the default; the message goes through GetResourceString.
        /// </summary>
        public DialogResult ShowUserQuestion(String sMessage)
        {
            return MessageBox.Show(this, DBUtils.GetResourceString(sMessage), Text,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }
    }
}
