/*
 * Provides a common base for the application's skinned forms: it translates the caption and
 * controls on load, wraps message boxes with shared defaults, starts external processes, and
 * tracks unsaved edits. A subclass calls SetFormStateChangeHandlers on a container once its
 * controls exist. From then on, any hooked text, check or value change sets FormHasChanged to
 * true, and only the public setter can clear it. ActionResult builds a new notice form on every
 * read, using MsgActionResult when that is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinExplorerBar;
using DevExpress.XtraTab;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Classes;
using OBROTRA.Windows.UserControls;
using Infragistics.Win.Misc;
using OBROTRA.Windows.Facade;

namespace OBROTRA.Windows.Forms
{
    public partial class OBROTRAXtraFormBase : DevExpress.XtraEditors.XtraForm
    {
        public EnumFormModo FormModo { get; set; }
        private Boolean formHasChanged;
        public Boolean FormHasChanged
        {
            set { formHasChanged = value; }
            get { return formHasChanged; }
        }

        public string MsgActionResult { get; set; }
        /// <summary>
        /// Each read creates a new form, so the caller owns that instance and must show it. A null
        /// or empty MsgActionResult falls back to the translated default message.
        /// </summary>
        public OBROTRAXtraActionResult ActionResult
        {
            get
            {
                return String.IsNullOrEmpty(MsgActionResult)
                    ? new OBROTRAXtraActionResult()
                    : new OBROTRAXtraActionResult(MsgActionResult);
            }
        }

        protected WinApplicationContext WinAppContext;

        public BaseContext CurrentContext = new BaseContext();

        /// <summary>
        /// Names of controls that SetFormStateChangeHandlers must not hook; null means no
        /// exceptions. Matching is by Name only, and children of an excluded control are still
        /// visited.
        /// </summary>
        protected List<String> ControlEventHandlerExceptions { get; set; }



        public OBROTRAXtraFormBase()
        {
            // Turns on DevExpress form skinning before this form's components are created.
            DevExpress.Skins.SkinManager.EnableFormSkins();
            InitializeComponent();
            WinAppContext = WinApplicationContext.GetInstance();
        }

        private void OBROTRAXtraFormBase_Load(object sender, EventArgs e)
        {
            // Load runs after a derived constructor has set Name and Text, so the keys use the
            // derived form's name. For example, a form named frmX gets the caption key frmX_Text,
            // with the current text and Tag passed along.
            this.Text = DBUtils.TranslateControlText(Name + "_Text", Text, Tag);
            DBUtils.TranslateControls(Controls, Name);
        }

        public void ShowUserInputInformation(String sMessage)
        {
            ShowUserInputInformation(this, sMessage);
        }

        public void ShowUserInputInformation(IWin32Window parent, String sMessage)
        {
            // These information and warning boxes show the message as given, with no resource
            // lookup, and use the form caption as the title.
            ShowUserInputInformation(parent, sMessage, Text);
        }

        public void ShowUserInputInformation(String sMessage, String formCaption)
        {
            ShowUserInputInformation(this, sMessage, formCaption);
        }

        public void ShowUserInputInformation(IWin32Window parent, String sMessage, String formCaption)
        {
            XtraMessageBox.Show(parent,
                                sMessage, formCaption,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowUserInputWarning(String sMessage)
        {
            XtraMessageBox.Show(this,
                                sMessage, Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public DialogResult ShowUserQuestion(String sMessage)
        {
            // Button2 of a Yes/No box is No, so pressing Enter answers No by default.
            return ShowUserQuestion(Text, sMessage, MessageBoxDefaultButton.Button2);
        }

        public DialogResult ShowUserQuestion(String sTitle, String sMessage)
        {
            return ShowUserQuestion(sTitle, sMessage, MessageBoxDefaultButton.Button2);
        }

        public DialogResult ShowUserQuestion(String sMessage, MessageBoxDefaultButton defaultButton)
        {
            return ShowUserQuestion(Text, sMessage, defaultButton);
        }

        public DialogResult ShowUserQuestion(String sTitle, String sMessage, MessageBoxDefaultButton defaultButton)
        {
            // Unlike the information and warning boxes, the message goes through
            // GetResourceString, so a caller can pass a resource key. An empty or null title falls
            // back to the form caption.
            sMessage = DBUtils.GetResourceString(sMessage);

            if (String.IsNullOrEmpty(sTitle))
            {
                sTitle = Text;
            }
            
            return XtraMessageBox.Show(this,
                                       sMessage, sTitle,
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }

        /// <summary>
        /// Here the caller picks the buttons; no default button is passed, and the title is always
        /// the form caption.
        /// </summary>
        public DialogResult ShowUserQuestion(String sMessage, MessageBoxButtons buttons)
        {
            sMessage = DBUtils.GetResourceString(sMessage);
            return XtraMessageBox.Show(this,
                                       sMessage, Text,
                                       buttons, MessageBoxIcon.Question);
        }

        public void ShowInImplementationMessage()
        {
            ShowUserInputInformation("Em implementação!");
        }

        public int RunNewProcess(string sFile)
        {
            // Runs sFile from the current directory, hidden, without arguments and without
            // waiting.
            return RunNewProcess(Environment.CurrentDirectory, sFile, false, String.Empty, false);
        }

        public int RunNewProcess(string sFile, bool bCreateWindows, string sArguments, bool bWait)
        {
            return RunNewProcess(Environment.CurrentDirectory, sFile, bCreateWindows, sArguments, bWait);
        }

        /// <summary>
        /// Returns the id of the started process. sArguments and sWorkingDirectory must not be
        /// null, since their Length is read. UseShellExecute is only set when arguments are given;
        /// otherwise it keeps its default. Example: ("", "tool.exe", false, "", false) starts
        /// tool.exe hidden, in the application base directory. When bWait is true, the finally
        /// block blocks until the process exits, so the id is returned only after that.
        /// </summary>
        public int RunNewProcess(string sWorkingDirectory, string sFile, bool bCreateWindows, string sArguments, bool bWait)
        {
            Process process = new Process();

            if (!bCreateWindows)
            {
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            }

            if (sArguments.Length > 0)
            {
                process.StartInfo.Arguments = sArguments;
                process.StartInfo.UseShellExecute = bCreateWindows;
            }

            if (sWorkingDirectory.Length > 0)
            {
                process.StartInfo.WorkingDirectory = sWorkingDirectory;
            }
            else
            {
                process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            }

            process.StartInfo.FileName = sFile;

            try
            {
                process.Start();
                return process.Id;
            }
            finally
            {
                if (bWait)
                {
                    process.WaitForExit();
                }
            }
        }

        /// <summary>
        /// Uses the form's Name as the key prefix.
        /// </summary>
        protected void controlsNameGlobalization(Control parent)
        {
            controlsNameGlobalization(parent, Name);
        }

        /// <summary>
        /// Walks the control tree recursively and translates captions with keys built as prefix +
        /// "_" + name. For example, prefix frmX and button btnOk give frmX_btnOk. Tabs and explorer
        /// bar groups use their Key as the name, and the current text and Tag are passed with each
        /// key. Children of a ctrlGenericSearch are not visited.
        /// </summary>
        protected void controlsNameGlobalization(Control parent, String prefix)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ctrl is UltraLabel ||
                    ctrl is UltraCheckEditor
                    || ctrl is UltraGroupBox
                    || ctrl is UltraButton
                    || ctrl is Label
                    || ctrl is LabelControl
                    || ctrl is System.Windows.Forms.Button
                    || ctrl is RadioButton
                    || ctrl is GroupBox
                    || ctrl is CheckBox
                    || ctrl is UltraCheckEditor
                    || ctrl is CheckEdit
                    || ctrl is GroupControl
                    || ctrl is SimpleButton
                    || (ctrl is XtraTabPage && !(ctrl is GridLookUpEdit)))
                {

                    ctrl.Text = DBUtils.TranslateControlText(prefix + "_" + ctrl.Name, ctrl.Text, ctrl.Tag);
                }

                if (ctrl is UltraTabControl)
                {
                    foreach (UltraTab tab in ((UltraTabControl)ctrl).Tabs)
                    {
                        tab.Text = DBUtils.TranslateControlText(prefix + "_" + tab.Key, tab.Text, tab.Tag);
                    }
                }

                if (ctrl is UltraExplorerBar)
                {
                    foreach (UltraExplorerBarGroup group in ((UltraExplorerBar)ctrl).Groups)
                    {
                        group.Text = DBUtils.TranslateControlText(prefix + "_" + group.Key, group.Text, group.Tag);
                    }
                }

                if (ctrl is UltraOptionSet)
                {
                    foreach (Infragistics.Win.ValueListItem item in ((UltraOptionSet)ctrl).Items)
                    {
                        // The key suffix is the item's current display text, so the key depends on
                        // what the item shows when this runs.
                        item.DisplayText = DBUtils.TranslateControlText(prefix + "_" + item.DisplayText, item.DisplayText, item.Tag);
                    }
                }

                if (ctrl.Controls.Count > 0 && !(ctrl is ctrlGenericSearch))
                {
                    controlsNameGlobalization(ctrl, prefix);
                }
            }
        }

        protected void SetFormStateChangeHandlers(Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                if (ControlEventHandlerExceptions == null || !ControlEventHandlerExceptions.Contains(ctrl.Name))
                {
                    if (ctrl is TextBox ||
                        ctrl is ComboBox ||
                        ctrl is RichTextBox ||
                        ctrl is UltraCalendarCombo ||
                        ctrl is UltraTextEditor ||
                        ctrl is UltraComboEditor ||
                        ctrl is UltraDateTimeEditor)
                    {
                        // A TextBox still showing the search prompt is left unhooked. The continue
                        // also skips the checks below and the recursion for that control.
                        if (ctrl is TextBox && ((TextBox)ctrl).Text == "Enter text to search...") continue;
                        // Handlers are added with +=, so a second call on the same controls
                        // subscribes again; each extra subscription only sets the same flag once
                        // more.
                        ctrl.TextChanged += controlStateChanged;
                    }

                    if (ctrl is CheckBox)
                    {
                        ((CheckBox)ctrl).CheckedChanged += controlStateChanged;
                    }

                    if (ctrl is UltraCheckEditor)
                    {
                        ((UltraCheckEditor)ctrl).CheckedChanged += controlStateChanged;
                    }

                    if (ctrl is UltraCurrencyEditor)
                    {
                        ((UltraCurrencyEditor)ctrl).ValueChanged += controlStateChanged;
                    }

                    if (ctrl is UltraNumericEditor)
                    {
                        ((UltraNumericEditor)ctrl).ValueChanged += controlStateChanged;
                    }

                    // The inner combos of the search control are hooked directly, because the
                    // recursion below does not enter it.
                    if (ctrl is ctrlGenericSearch)
                    {
                        ((ctrlGenericSearch)ctrl).cboResults.TextChanged += controlStateChanged;
                        ((ctrlGenericSearch)ctrl).cboDescription.TextChanged += controlStateChanged;
                    }
                }

                // Recursion runs even for excluded controls, so their children can still be
                // hooked.
                if (ctrl.Controls.Count > 0 && !(ctrl is ctrlGenericSearch))
                {
                    SetFormStateChangeHandlers(ctrl);
                }
            }
        }

        /// <summary>
        /// Shared handler for every hooked event. It only raises the flag and never clears it.
        /// </summary>
        private void controlStateChanged(object sender, EventArgs e)
        {
            FormHasChanged = true;
        }
    }
}
