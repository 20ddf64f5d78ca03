/*
 * Runs the main SAF-T export wizard: it connects to the database, picks a company, collects a
 * period or reference date and a destination, then builds the file or imports a submission result.
 * WizardBase_NextButtonClick switches on the current step's name to validate input and jump
 * between steps, cancelling the move or sending the user to the last (error) step when something
 * fails. ExtractType drives most of the branching, and the start date sets the schema file, config
 * file and SAF-T version together. The bLoading flag lets code set dates and combos without the
 * change handlers calling ResetWizard, and TaskCounts and dsTmp carry results from file creation
 * to the finish and final steps.
 */
using OBROTRA.Windows.Forms;
using OBROTRA.Util;
using OBROTRA.SAFTPT.Classes;
using static OBROTRA.SAFTPT.Classes.DataSetTasks;
using OBROTRA.SAFTPT.Classes.SAFT_1_02;
using AuditFile = OBROTRA.SAFTPT.Classes.SAFT_1_02.AuditFile;

using System;
using System.Data;
using System.Drawing;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;


namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {

        #region Constructor and properties

        /// <summary>
        /// Starts at -1, so the "no data" message in the final step, which needs exactly 0, does
        /// not appear unless this has been set to 0.
        /// </summary>
        private int invoicesCountDocs = -1;
        /// <summary>
        /// Task tallies read by the finish handler under the keys "Success" and "Total", which are
        /// compared through ToString.
        /// </summary>
        private Hashtable TaskCounts;
        private string sTaskReportMessage;
        private DTTasksDataTable dtTasks;
        private bool bHaveConfig;
        private bool bConnectBD;
        private string WorkingFolder;
        /// <summary>
        /// Set while code fills dates, combos and text boxes, so the ValueChanged and
        /// SelectedIndexChanged handlers return early instead of recomputing and resetting the
        /// wizard.
        /// </summary>
        private bool bLoading;
        /// <summary>
        /// The final step builds the inventory XML only when this set's first table has at least
        /// one row.
        /// </summary>
        private DataSet dsTmp;
        /// <summary>
        /// Relative paths; the constructor and SetOptionsSaftVersions always assign this path and
        /// SchemaFile as a pair, and GetSchemaFile can override SchemaFile from the config.
        /// </summary>
        private string ConfigFile;
        private string SchemaFile;
        private Bitmap waitImage;
        private string sFinalFile;
        /// <summary>
        /// When true, pressing Back on stepPeriod moves one step further back.
        /// </summary>
        public bool bStartedFromKL3;
        /// <summary>
        /// A value above 0 preselects the company, and the Shown handler then advances the wizard
        /// by itself.
        /// </summary>
        public int EmpresaID;
        public EnumExtractType ExtractType;
        private List<KeyValuePair<int, string>> lstCategory;
        private DataView dvFornecedores;
        /// <summary>
        /// Tri-state: null means not yet decided, and the Shown handler resets it to null.
        /// </summary>
        private bool? bAllowUpdateProductCategory;
        private AuditFile fileMovementGoods;
        private FileProcResult fileResponse;
        /// <summary>
        /// Keys are compared with (int)eSAFTVersion in SetOptionsSaftVersions, so they must match
        /// the enum's integer values.
        /// </summary>
        private List<KeyValuePair<int, string>> lstSaftVersions;
        private string ColumnStartAction;
        private List<ReportMessage> lstReportMessage;
        private EnumSchemaVersion eSAFTVersion;
        /// <summary>
        /// Holds localized texts by key; the cancel handler reads "Wizard_CancelQuestion" from it
        /// and fails if that key is missing.
        /// </summary>
        private Hashtable localizeStrings = new Hashtable();
        private Hashtable hTMPFiles = new Hashtable();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlResumo;
        private System.Windows.Forms.PictureBox pbxProgressCircle;
        public WizardBase.IntermediateStep stepCriarFicheiro;
        private System.Windows.Forms.Label lblResume;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Label lblSuccess;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblCountWarning;
        private System.Windows.Forms.Label lblCountError;
        private System.Windows.Forms.Label lblCountSuccess;
        private System.Windows.Forms.Label lblCountTotal;
        private System.Windows.Forms.DataGridView dgProgress;
        private System.Windows.Forms.ImageList imgLstStatus;
        private System.Windows.Forms.Label lblDetails;
        private System.Windows.Forms.ComboBox cboEmpresas;
        private System.Windows.Forms.Label lblEmpresa;
        private WizardBase.FinishStep stepFinal;
        private System.Windows.Forms.Label lblFinalMensagem;
        private System.Windows.Forms.Label lblFinalHeader;
        private System.Windows.Forms.FolderBrowserDialog myFolderBrowserDialog;
        private WizardBase.IntermediateStep stepPeriod;
        private WizardBase.IntermediateStep stepDestinationFolder;
        private System.Windows.Forms.MaskedTextBox txtFiscalYear;
        private System.Windows.Forms.Label lblDataFim;
        private System.Windows.Forms.Label lblFiscalYear;
        private System.Windows.Forms.Label lblDataInicio;
        private System.Windows.Forms.DateTimePicker dtpDataFim;
        private System.Windows.Forms.DateTimePicker dtpDataInicio;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Label lblFolder;
        private System.Windows.Forms.Label lblConnecting;
        private System.Windows.Forms.DataGridViewImageColumn ColumnImagem;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatusCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTaskID;
        private System.Windows.Forms.DataGridViewImageColumn ColumnAjuda;
        private System.Windows.Forms.RichTextBox rTxtFinalDicas;
        private System.Windows.Forms.RadioButton rdbPeriodico;
        private System.Windows.Forms.RadioButton rdbIntegral;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblPeriodo;
        private System.Windows.Forms.Label lblUltimoPeriodo;
        private System.Windows.Forms.RadioButton rbMesAnterior;
        private System.Windows.Forms.RadioButton rdbAnoAnterior;
        private System.Windows.Forms.RadioButton rbPeriodo;
        private System.Windows.Forms.ComboBox cboPeriodo;
        private System.Windows.Forms.RichTextBox rtbPeriodoRegras;
        private System.Windows.Forms.Button btnRelatorio;
        private System.Windows.Forms.RadioButton rdbDocTransporte;
        private System.Windows.Forms.RadioButton rdbImportarDocTransporte;
        private System.Windows.Forms.OpenFileDialog oFileDialogResultado;
        private System.Windows.Forms.Panel pnlFicheiroResultado;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnFileResult;
        private System.Windows.Forms.TextBox txtFileResult;
        private System.Windows.Forms.Panel pnlDocTransporteResultado;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnProcessaResultado;
        private System.Windows.Forms.Button btnFicheiroResultado;
        private System.Windows.Forms.TextBox txtFicheiroResultado;
        private System.Windows.Forms.ComboBox cboFormato;
        private System.Windows.Forms.Label lblFormato;
        private System.Windows.Forms.RadioButton rdbInventario;
        private System.Windows.Forms.RadioButton rdbPermanentInventory;
        private System.Windows.Forms.DateTimePicker dtpInventario;
        private System.Windows.Forms.RadioButton rdbNaData;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdInventory;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.SplitContainer pnlInventory;
        private System.Windows.Forms.Button btnAplicar;
        private System.Windows.Forms.Button btnColapsar;
        private System.Windows.Forms.Button btnProcessResult;
        private System.Windows.Forms.Button btnCorrigirCategoria;
        private System.Windows.Forms.Button btnCorrigirStock;
        private System.Windows.Forms.ComboBox cboCategoria;
        private System.Windows.Forms.Label lblCorrigir;
        private System.Windows.Forms.Button btnUnSelect;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Panel pnlExtractInventory;
        private System.Windows.Forms.Panel pnlInventoryProgess;
        private System.Windows.Forms.Label lblInventoryProcessed;
        private System.Windows.Forms.Label lblInventoryTotal;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblInventoryRemain;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblInventoryProcess;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblInventoryValidateFile;
        private System.Windows.Forms.Label lblDataEmissao;
        private System.Windows.Forms.DateTimePicker dtDataEmissao;

        /// <summary>
        /// Sets defaults to the 1.03 schema and config pair, integral extraction and no preset
        /// company; the Shown handler or SetOptionsSaftVersions can change these later.
        /// </summary>
        public frmMain()
        {
            StartStrings();
            InitializeComponent();
            LoadProgressCircle();
            LocalizeControls("");
            WorkingFolder = "";
            SchemaFile = "Schema\\SAF-T-PT_1_03_2013.XSD";
            ConfigFile = "Config\\SAFT-PTConfig_1_03_2013.xml";
            eSAFTVersion = EnumSchemaVersion.SAFT0103;
            bHaveConfig = false;
            bConnectBD = false;
            bStartedFromKL3 = false;
            EmpresaID = -1;
            ExtractType = EnumExtractType.Integral;

            // Placeholder text until a last period is known.
            lblUltimoPeriodo.Text = "(não definido)";
        }
        #endregion 

        #region Form events

        /// <summary>
        /// Moves the two correction buttons onto the wizard's parent so they sit outside the step
        /// pages; later steps turn their visibility on or off.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            WizardBase.HelpButtonVisible = false;
            WizardBase.Parent.Controls.Add(btnCorrigirCategoria);
            WizardBase.Parent.Controls.Add(btnCorrigirStock);
        }
        private void frmMain_Shown(object sender, EventArgs e)
        {
            // Runs once: under Mono the Show() after the permanent inventory opened from here
            // raises Shown again, which would reopen it.
            Shown -= frmMain_Shown;
            // Clears the cached category, permission and supplier data, so each showing starts
            // from an empty state.
            lstCategory = null;
            bAllowUpdateProductCategory = null;
            dvFornecedores = null;
            lstReportMessage = new System.Collections.Generic.List<ReportMessage>();
            lstSaftVersions = new List<KeyValuePair<int, string>>();
            // Listed newest first; keys 3 down to 0 are what SetOptionsSaftVersions filters by
            // (for example, version key 2 keeps entries 2 and 3 for non-transport extracts).
            lstSaftVersions.Add(new KeyValuePair<int, string>(3, "Portaria n.º 274/2013 (versão 1.03_01)"));
            lstSaftVersions.Add(new KeyValuePair<int, string>(2, "Portaria n.º 160/2013 (versão 1.02_01)"));
            lstSaftVersions.Add(new KeyValuePair<int, string>(1, "Portaria n.º 1192/2009 (versão 1.01_01)"));
            lstSaftVersions.Add(new KeyValuePair<int, string>(0, "Portaria n.º 321-A/2007 (versão 1.01)"));

            WinAppContext.GetAppConfigSettings();
            // Reads SchemaFile from the constructor's default ConfigFile path.
            GetSchemaFile();
            UltraWinControlsTranslate();
            ResumeLayout();
            // A preset company skips the start page by running the Next handler directly; the null
            // args is why that handler tests args for null in its start-step branch.
            if (EmpresaID > 0)
            {
                WizardBase_NextButtonClick(null, null);
            }
        }

        /// <summary>
        /// Builds a folder under CommonApplicationData with a trailing backslash. On any exception
        /// it stores the message in sTaskReportMessage and returns an empty string.
        /// </summary>
        private string GetWorkingFolder()
        {
            String Tmp;
            try
            {
                Tmp = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\" + "MELDELOR\\";
                FileManager.PastaExiste(Tmp, true);
            }
            catch (Exception ex)
            {
                sTaskReportMessage = "Erro ao aceder ao directorio de trabalho (" + ex.Message + ")";
                Tmp = "";
            }
            return Tmp;
        }
        /// <summary>
        /// Replaces SchemaFile only when the config has a non-empty /Config/Parameters/SchemaFile
        /// node; a missing file or bad XML is swallowed, and the current value stays.
        /// </summary>
        private void GetSchemaFile()
        {
            try
            {
                XPathDocument xd = new XPathDocument(ConfigFile);
                XPathNavigator xn = xd.CreateNavigator();
                XPathNavigator xnFind;
                xnFind = xn.SelectSingleNode("/Config/Parameters/SchemaFile");
                if ((xnFind != null) && (xnFind.Value.ToString() != null) && (xnFind.Value.ToString().Length > 0))
                    SchemaFile = xnFind.Value.ToString();
            }
            catch { }
        }

        // Get base Connection string
        private bool GetConnetionFromOBROTRA()
        {
            // Writes a connection string into this executable's .config file from the named config
            // file and key; the result says whether that worked.
            return WinAppContext.WiteConnectionString("OBROTRA.exe.config", Application.ExecutablePath + ".config", "FensatiaGest");
        }
        /// <summary>
        /// Returns true only when an ini file is present in the current directory after the copy
        /// attempt; it does not test that the connection works.
        /// </summary>
        private bool GetConnetionFromKG()
        {
            bool bResult = false;
            string FilePath = Environment.CurrentDirectory;
            // Cuts at the last backslash and keeps it, giving the parent folder; for example
            // "C:\App\Bin" becomes "C:\App\".
            FilePath = FilePath.Substring(0, FilePath.LastIndexOf("\\") + 1);
            try
            {
                // Copies the ini from the parent folder when only that one exists; copy errors are
                // ignored, and the check below decides the result.
                if (!FileManager.FicheiroExiste(Environment.CurrentDirectory + "\\kamaegest.ini") && FileManager.FicheiroExiste(FilePath + "Kamaegest.ini"))
                    FileManager.CopyFile(FilePath + "kamaegest.ini", Environment.CurrentDirectory + "\\Kamaegest.ini");
            }
            catch { }
            if (FileManager.FicheiroExiste(Environment.CurrentDirectory + "\\kamaegest.ini"))
            {
                // Reads the ini, writes its connection strings into the exe config, then reloads
                // the config; DoEvents between steps keeps the window responsive.
                WinAppContext.ReadFileIni("kamaegest.ini");
                Application.DoEvents();
                WinAppContext.WriteKGConnStrings(Application.ExecutablePath + ".config");
                Application.DoEvents();
                AppConfigManager.RefreshConfig();
                Application.DoEvents();
                bResult = true;
            }
            return bResult;
        }
        /// <summary>
        /// Sets bConnectBD when the default connection works, or else bHaveConfig when a connection
        /// string could be written from one of the two sources; the finally block always restores
        /// the label and cursor.
        /// </summary>
        private void TryConnect()
        {
            try
            {
                lblConnecting.Visible = true;
                lblConnecting.Text = "O assistente esta a verificar a ligação à Base de Dados. Aguarde um momento por favor.";
                Application.DoEvents();
                Cursor = Cursors.WaitCursor;
                // A working default connection is enough. Otherwise the connection is looked for
                // in the KG ini first, then in the OBROTRA config.
                bConnectBD = WinAppContext.ConsegueLigarDBDefault();
                if (!bConnectBD)
                {
                    bHaveConfig = GetConnetionFromKG();
                    if (!bHaveConfig)
                        bHaveConfig = GetConnetionFromOBROTRA();

                    if (!bHaveConfig)
                        ShowUserInputWarning("Não foi possível obter a ligação á Base Dados do ficheiro.");
                }
                else
                {
                    // Takes the command timeout from the app config only on the path where the
                    // default connection succeeded.
                    ConnectionManager.GetInstance().CommandTimeOut = WinAppContext.AppConfig.CommandTimeOut;
                    bHaveConfig = true;
                }
            }
            finally
            {
                lblConnecting.Visible = false;
                lblConnecting.Text = "";
                Cursor = Cursors.Default;
            }

        }
        #endregion

        #region Wizard Events
        /// <summary>
        /// Runs before the wizard leaves the current step. Setting args.Cancel keeps it on the
        /// step, and errors jump to the last step, which SetFinalStepError fills with the failure.
        /// </summary>
        private void WizardBase_NextButtonClick(WizardBase.WizardControl sender, WizardBase.WizardNextButtonClickEventArgs args)
        {
            switch (WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name)
            {
                case "defaultStartStep":
                    TryConnect();
                    // Stops only when neither a working connection nor a written config was
                    // obtained.
                    if (!bConnectBD && !bHaveConfig)
                    {
                        if (args != null)
                            args.Cancel = true;
                        SetFinalStepError(EnumWizardErro.ConnectBD);
                        WizardBase.CurrentStepIndex = WizardBase.WizardSteps.Count - 1;
                        return;
                    }
                    // With a preset company, the period defaults are loaded and the wizard jumps
                    // straight to a fixed step index chosen by ExtractType. Each branch except
                    // permanent inventory and integral returns, so the break is not reached.
                    if (EmpresaID > 0)
                    {
                        if (!ConnectCompany(EmpresaID))
                        {
                            if (args != null)
                                args.Cancel = true;
                            SetFinalStepError(EnumWizardErro.ConnectCompany);
                            WizardBase.CurrentStepIndex = WizardBase.WizardSteps.Count - 1;
                            return;
                        }
                        LoadDefaultIntermediateStep();
                        if (ExtractType == EnumExtractType.Periodic)
                        {
                            rdbPeriodico.Checked = true;
                            WizardBase.CurrentStepIndex = 3;
                            return;
                        }
                        else if (ExtractType == EnumExtractType.MovementGoods)
                        {
                            rdbDocTransporte.Checked = true;
                            WizardBase.CurrentStepIndex = 2;
                            return;
                        }
                        else if (ExtractType == EnumExtractType.MovementGoodsResult)
                        {
                            rdbImportarDocTransporte.Checked = true;
                            WizardBase.CurrentStepIndex = 3;

                            // The destination step doubles as the file picker for the result
                            // import, so its texts change here.
                            stepDestinationFolder.Title = "Ficheiros";
                            stepDestinationFolder.Subtitle = "Deverá indicar o ficheiro de documentos e o ficheiros de resposta.";
                            return;
                        }
                        else if (ExtractType == EnumExtractType.Inventory)
                        {
                            // Records the chosen extract type in the app config before the
                            // inventory steps run.
                            WinAppContext.AppConfig.SelectedExtractType = EnumSAFTExtractType.Inventory;

                            defaultStartStep.Title = "Extrair Inventário";
                            defaultStartStep.Subtitle = "Deverá indicar a data de referência do Inventário.";
                            rdbInventario.Checked = true;
                            WizardBase.CurrentStepIndex = 2;
                            return;
                        }
                        else if (ExtractType == EnumExtractType.PermanentInventory)
                        {
                            WinAppContext.AppConfig.SelectedExtractType = EnumSAFTExtractType.PermanentInventory;

                            rdbPermanentInventory.Checked = true;

                            // arrancar o inventário permanente
                            WizardBase.CurrentStepIndex = 1;
                            // Sets index 1 and then opens the permanent inventory list directly,
                            // outside the step flow.
                            ShowPermanentInventory("List");
                        }
                        else
                        {
                            rdbIntegral.Checked = true;
                            WizardBase.CurrentStepIndex = 2;
                        }                        
                    }
                    else
                    {
                        // Without a preset company the company list must load, or the wizard ends
                        // on the error step.
                        if (!LoadCompany())
                        {
                            if (args != null)
                                args.Cancel = true;
                            SetFinalStepError(EnumWizardErro.LoadCompany);
                            WizardBase.CurrentStepIndex = WizardBase.WizardSteps.Count - 1;
                            return;
                        }
                    }
                    break;
                case "defaultIntermediateStep":
                    // Runs on every Next from this step, so changing company here takes effect; a
                    // failed connection ends on the error step.
                    if (!ConnectCompany())
                    {
                        args.Cancel = true;
                        SetFinalStepError(EnumWizardErro.ConnectCompany);
                        WizardBase.CurrentStepIndex = WizardBase.WizardSteps.Count - 1;
                        break;
                    }

                    // The result import moves the index one step further here, and the Back
                    // handler mirrors this from stepDestinationFolder.
                    if (ExtractType == EnumExtractType.MovementGoodsResult)
                    {
                        WizardBase.CurrentStepIndex = WizardBase.CurrentStepIndex + 1;
                        stepDestinationFolder.Title = "Ficheiros";
                        stepDestinationFolder.Subtitle = "Deverá indicar o ficheiro de documentos e o ficheiros de resposta.";
                    }
                    else if (ExtractType == EnumExtractType.PermanentInventory)
                    {
                        // Opens the permanent inventory and cancels the move, so the wizard stays
                        // on this step.
                        ShowPermanentInventory(string.Empty);
                        if (args != null)
                            args.Cancel = true;
                    }
                    else
                    {
                        stepDestinationFolder.Title = "Destino da Exportação";
                        stepDestinationFolder.Subtitle = "Deverá indicar a pasta para onde devem ser exportados os dados.";
                        LoadDefaultIntermediateStep();
                    }

                    // The licence is checked after the branch above for every extract type, so a
                    // failure still overrides the index set there.
                    if (!ValidLicense())
                    {
                        args.Cancel = true;
                        SetFinalStepError(EnumWizardErro.ValidLicence);
                        WizardBase.CurrentStepIndex = WizardBase.WizardSteps.Count - 1;
                    }
                    break;
                case "stepDestinationFolder":

                    if (ExtractType == EnumExtractType.MovementGoodsResult)
                    {
                        pnlInventory.Visible = false;
                        // The result import needs both the response file and the submitted file
                        // before it can continue.
                        if (string.IsNullOrEmpty(txtFileResult.Text) || string.IsNullOrEmpty(txtFolder.Text))
                        {
                            args.Cancel = true;
                            return;
                        }
                        stepCriarFicheiro.Title = "Progresso de importação de ficheiro de resposta";
                        stepCriarFicheiro.Subtitle = "O assistente está a processar os dados do ficheiro de resposta. Aguarde por favor.";
                    }
                    else if (ExtractType == EnumExtractType.Inventory)
                    {
                        stepCriarFicheiro.Title = "Progresso de Extração de Inventário";
                        stepCriarFicheiro.Subtitle = "O assistente está a recolher os dados de inventário. Aguarde por favor.";

                        // mostrar o panel do inventário com o grid
                        ResumeLayout();
                        Application.DoEvents();

                        pnlInventory.Visible = true;
                        SetGridSize();

                        ResumeLayout();
                        Application.DoEvents();
                    }
                    else
                    {
                        pnlInventory.Visible = false;
                        stepCriarFicheiro.Title = "Progresso de criação de ficheiro";
                        stepCriarFicheiro.Subtitle = "O assistente está a recolher os dados e a criar o ficheiro SAFT-PT. Aguarde por favor.";
                    }

                    break;
                case "stepCriarFicheiro":
                    // Inventory moves on only if the product category check and then the
                    // unit-quantity check pass; either failure cancels the move and leaves the
                    // correction buttons in place.
                    if (ExtractType == EnumExtractType.Inventory)
                    {
                        if (!CheckProductCategory())
                        {
                            args.Cancel = true;
                            break;
                        }

                        if (!CheckProductUnitQuantity())
                        {
                            args.Cancel = true;
                            break;
                        }

                        btnCorrigirCategoria.Visible = btnCorrigirStock.Visible = false;

                        // por algum motivo quando vamos fazer o inventário permanente e aparecer essa janela, o botão Cancel está visível...
                        this.WizardBase.CancelButtonVisible = false;
                    }
                    else
                    {
                        this.WizardBase.CancelButtonVisible = false;
                    }
                    break;
            }
        }
        /// <summary>
        /// Without a config there is nothing to lose, so the form closes at once; otherwise the
        /// user is asked first.
        /// </summary>
        private void WizardBase_CancelButtonClick(object sender, EventArgs e)
        {
            if (!bHaveConfig)
                Close();
            else if (ShowUserQuestion(localizeStrings["Wizard_CancelQuestion"].ToString()) == DialogResult.Yes)
                Close();
        }
        /// <summary>
        /// Saves the export folder only when it changed, and remembers the last result file for the
        /// next import.
        /// </summary>
        private void WizardBase_FinishButtonClick(object sender, EventArgs e)
        {
            // In the result import txtFolder holds the submitted file, not a folder.
            if (ExtractType != EnumExtractType.MovementGoodsResult && WinAppContext.AppConfig.PastaExportacao != txtFolder.Text)
            {
                WinAppContext.AppConfig.PastaExportacao = txtFolder.Text;
                WinAppContext.SetConfigFile();
            }

            if (ExtractType == EnumExtractType.MovementGoodsResult && !string.IsNullOrEmpty(sFinalFile))
                AppConfigManager.AddAppConfigSettings("LastMovementGoodsFile", sFinalFile, true);

            // After a fully successful transport-document file, closing needs confirmation because
            // the result import has not been done; answering No keeps the wizard open.
            if ((ExtractType == EnumExtractType.MovementGoods) && TaskCounts["Success"].ToString() == TaskCounts["Total"].ToString())
            {
                string sMsg = "Ainda não importou o resultado da submissão do ficheiro que acabou de gerar." + Environment.NewLine + Environment.NewLine;
                sMsg += "Tem a certeza que pretende terminar o assistente sem efectuar essa operação?";
                sMsg += Environment.NewLine + Environment.NewLine;
                sMsg += "(Para efectuar essa operação mais tarde deverá escolher a opção 'Importar resultado da submissão...')";
                if (ShowUserQuestion(sMsg) == DialogResult.Yes)
                    Close();
            }
            else
                Close();
        }
        /// <summary>
        /// Runs after the step changes, so the work here happens once the new page is current.
        /// </summary>
        private void WizardBase_CurrentStepIndexChanged(object sender, EventArgs e)
        {
            if (stepCriarFicheiro.Visible && (WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name == "stepCriarFicheiro"))
            {
                // Next and Back stay disabled while LoadStepCriarFicheiro runs, so the user cannot
                // leave mid-run; they are enabled again afterwards.
                WizardBase.NextButtonEnabled = false;
                WizardBase.BackButtonEnabled = false;
                LoadStepCriarFicheiro();
                Application.DoEvents();
                ResumeLayout();
                WizardBase.NextButtonEnabled = true;
                WizardBase.BackButtonEnabled = true;
            }
            else if (WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name == "defaultIntermediateStep")
            {
                // The company list is filled only the first time, and the preset company is
                // selected if the list has items.
                if (cboEmpresas.Items.Count == 0)
                {
                    LoadCompany();
                    if ((EmpresaID > 0) && (cboEmpresas.Items.Count > 0))
                        cboEmpresas.SelectedValue = EmpresaID;
                }
            }
            else if (WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name == "stepFinal")
            {
                if (ExtractType == EnumExtractType.Inventory)
                {
                    SetBaseSize();
                    // With inventory rows, Back and Next are hidden while BuildXMLInventory runs,
                    // and Next is shown again when it returns.
                    if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0)
                    {
                        WizardBase.BackButtonVisible = false;
                        WizardBase.CancelButtonVisible = true;
                        WizardBase.NextButtonVisible = false;

                        pnlExtractInventory.Visible = true;
                        PerformLayout();

                        Application.DoEvents();
                        BuildXMLInventory();
                        WizardBase.NextButtonVisible = true;
                    }
                    else
                        pnlExtractInventory.Visible = false;
                }
                else
                {
                    pnlExtractInventory.Visible = false;
                    // The no-data message is shown only for periodic extracts.
                    if (invoicesCountDocs == 0 && (ExtractType == EnumExtractType.Periodic))
                    {
                        ShowUserInputInformation("Não existem dados para o periodo de Facturação indicado." + Environment.NewLine + Environment.NewLine + "Não foi gerado o ficheiro de exportação de dados.");
                    }
                }
            }
            else if (WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name == "stepDestinationFolder")
            {
                // The correction buttons belong to the file step, so arriving back here hides
                // them.
                btnCorrigirCategoria.Visible = false;
                btnCorrigirStock.Visible = false;
            }
        }
        /// <summary>
        /// Back moves one index on its own; these two cases take away one more, matching the steps
        /// that are skipped on the way forward.
        /// </summary>
        private void WizardBase_BackButtonClick(WizardBase.WizardControl sender, WizardBase.WizardClickEventArgs args)
        {
            if ((WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name == "stepPeriod" && bStartedFromKL3)
                || (WizardBase.WizardSteps[WizardBase.CurrentStepIndex].Name == "stepDestinationFolder" && ExtractType == EnumExtractType.MovementGoodsResult))
            {
                WizardBase.CurrentStepIndex = WizardBase.CurrentStepIndex - 1;
            }
        }


        #endregion

        #region Period Intervals events


        /// <summary>
        /// Defaults to January 1 of the current year through today. bLoading stops the date
        /// handlers from recomputing the end date and resetting the wizard while these are set.
        /// </summary>
        private void LoadDefaultIntermediateStep()
        {
            bLoading = true;
            dtpDataInicio.Value = new DateTime(DateTime.Now.Year, 1, 1);
            dtpDataFim.Value = DateTime.Now;
            txtFiscalYear.Text = DateTime.Now.Year.ToString();
            txtFolder.Text = WinAppContext.AppConfig.PastaExportacao;
            SetPeriodicLables();
            bLoading = false;
        }
        /// <summary>
        /// Derives the end date and fiscal year from the start date for the current ExtractType,
        /// then picks the SAF-T version and resets the wizard.
        /// </summary>
        private void dtpDataInicio_ValueChanged(object sender, EventArgs e)
        {
            if (bLoading)
                return;
            // Blocks re-entry, since setting dtpDataFim below would otherwise call its own handler
            // and reset the wizard a second time.
            bLoading = true;
            // A future start is pulled back to now, except for transport documents, which may be
            // dated ahead.
            if ((dtpDataInicio.Value > DateTime.Now) && (ExtractType != EnumExtractType.MovementGoods))
                dtpDataInicio.Value = DateTime.Now;

            // For types with no branch below, such as inventory, the end date equals the start
            // date.
            DateTime dtTmp = dtpDataInicio.Value;
            if (ExtractType == EnumExtractType.MovementGoods)
                dtTmp = dtTmp.AddDays(7);
            else if (ExtractType == EnumExtractType.Periodic)
                dtTmp = dtTmp.AddDays((double)(1 - dtTmp.Day)).AddMonths(+1).AddDays(-1);
            else if (ExtractType == EnumExtractType.Integral)
            {
                // Integral runs to December 31 of the start year, capped at today when that is
                // still ahead.
                dtTmp = new DateTime(dtTmp.Year, 12, 31);
                if (dtTmp > DateTime.Now)
                    dtTmp = DateTime.Now;
            }

            dtpDataFim.Value = dtTmp;
            txtFiscalYear.Text = dtTmp.Year.ToString();
            SetOptionsSaftVersions();
            bLoading = false;

            ResetWizard();
        }
        /// <summary>
        /// Picks schema, config and version from the start date: the newest pair from the latest
        /// threshold on, the 1.02 pair from the mid-year threshold, 1.01 for earlier starts in that
        /// year, and the oldest pair before it. Transport documents always get the 1.02 pair.
        /// </summary>
        private void SetOptionsSaftVersions()
        {
            if ((ExtractType != EnumExtractType.MovementGoods) && (dtpDataInicio.Value >= new DateTime(2013, 10, 1)))
            {
                SchemaFile = "Schema\\SAF-T-PT_1_03_2013.XSD";
                ConfigFile = "Config\\SAFT-PTConfig_1_03_2013.xml";
                eSAFTVersion = EnumSchemaVersion.SAFT0103;
            }
            else if (((dtpDataInicio.Value >= new DateTime(2013, 7, 1)) && (ExtractType != EnumExtractType.MovementGoods)) || (ExtractType == EnumExtractType.MovementGoods))
            {
                SchemaFile = "Schema\\SAF-T-PT_1_02_2013.XSD";
                ConfigFile = "Config\\SAFT-PTConfig_1_02_2013.xml";
                eSAFTVersion = EnumSchemaVersion.SAFT0102;
            }
            else if (dtpDataInicio.Value.Year >= 2013 && ExtractType != EnumExtractType.MovementGoods)
            {
                SchemaFile = "Schema\\SAF-T-PT_1_01_2013.XSD";
                ConfigFile = "Config\\SAFT-PTConfig_2013.xml";
                eSAFTVersion = EnumSchemaVersion.SAFT0101;
            }
            else
            {
                SchemaFile = "Schema\\SAF-T-PT_1_01.XSD";
                ConfigFile = "Config\\SAFT-PTConfig.xml";
                eSAFTVersion = EnumSchemaVersion.SAFT0100;
            }

            cboFormato.DisplayMember = "Value";
            cboFormato.ValueMember = "Key";

            // Transport documents list only their own version; other extracts list the chosen
            // version and every newer one (for example, 1.01 gives keys 1, 2 and 3).
            if (ExtractType == EnumExtractType.MovementGoods)
                cboFormato.DataSource = lstSaftVersions.FindAll(s => s.Key == (int)eSAFTVersion);
            else
                cboFormato.DataSource = lstSaftVersions.FindAll(s => s.Key >= (int)eSAFTVersion);

            // Shows the label of the chosen version as the combo's current text.
            cboFormato.Text = lstSaftVersions.Find(s => s.Key == (int)eSAFTVersion).Value;
        }
        /// <summary>
        /// A manual end-date change only updates the fiscal year; it does not re-run the version
        /// choice, which follows the start date.
        /// </summary>
        private void dtpDataFim_ValueChanged(object sender, EventArgs e)
        {
            if (bLoading)
                return;
            txtFiscalYear.Text = dtpDataFim.Value.Year.ToString();

            ResetWizard();
        }

        /// <summary>
        /// Changing company resets the wizard, except while the combo is being filled under
        /// bLoading.
        /// </summary>
        private void cboEmpresas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoading)
                return;

            ResetWizard();
        }

        #endregion
    }
}
