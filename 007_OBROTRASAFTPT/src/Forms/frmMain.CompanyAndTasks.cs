/*
 * Drives a wizard that connects to a company database and then generates a SAF-T XML export as a
 * sequence of configured tasks. A company is picked from a combo box, stored in WinAppContext and
 * registered with the ConnectionManager; this has to happen first, because every SQL task runs
 * against that connection. ProcessSAFT picks the schema and config files for the selected version,
 * builds dtTasks with a fixed first row, and hands control to ProcessTasks. ProcessTasks loads the
 * remaining rows from the config XML and runs each one by TaskType. The task methods share dsTmp,
 * hTMPFiles, WorkingFolder, TaskCounts and sTaskReportMessage, which carries each task's error
 * text back to its grid row.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using OBROTRA.BusinessEntities;
using OBROTRA.SAFTPT;
using OBROTRA.SAFTPT.Classes;
using OBROTRA.SAFTPT.Properties;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Forms;
using DataSetTasks = OBROTRA.SAFTPT.Classes.DataSetTasks;
using OBROTRA.BusinessComponents.License;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        #region Load Company

        /// <summary>
        /// Fills the company combo from the Empresa table and returns whether at least one company
        /// is available. Binding happens only while the combo is empty, so later calls keep the
        /// existing list and selection and return true without touching the database.
        /// </summary>
        private bool LoadCompany()
        {
            bool bResult = true;
            // bLoading is raised before the data source is bound and is lowered again on every
            // path, including when the combo was already filled.
            this.bLoading = true;

            if (this.cboEmpresas.Items.Count == 0)
            {
                try
                {
                    DataView dv = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.SelectAll().Tables[0].DefaultView;
                    // Only company databases whose names start with the FensatiaGest prefix are
                    // listed, and the 000 database is left out.
                    dv.RowFilter = "[NomeBaseDados] like 'FensatiaGest%' and [NomeBaseDados] <> 'FensatiaGest000'";
                    // DisplayMember and ValueMember are set before DataSource, so the combo shows
                    // company names and SelectedValue returns the EmpresaId that ConnectCompany()
                    // later parses as an int.
                    this.cboEmpresas.DisplayMember = "NomeEmpresa";
                    this.cboEmpresas.ValueMember = "EmpresaId";
                    this.cboEmpresas.DataSource = dv;
                    // An empty filtered view, for example when no database name matches the
                    // filter, returns false even though no exception occurred.
                    if (this.cboEmpresas.Items.Count > 0)
                    {
                        bResult = true;
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                catch (Exception oEx)
                {
                    // Failures are only logged, and the logger writes only when debug logging is
                    // on; the caller learns of the failure solely through the false result.
                    LogMessage("Erro na função LoadCompany() " + oEx.Message + Environment.NewLine + oEx.InnerException);
                    bResult = false;
                }
            }
            this.bLoading = false;
            return bResult;
        }

        /// <summary>
        /// Connects to the company selected in the combo. With no selection (SelectedIndex -1) it
        /// returns false without trying.
        /// </summary>
        private bool ConnectCompany()
        {
            bool bResult = false;
            if (this.cboEmpresas.SelectedIndex >= 0)
            {
                // SelectedValue is the EmpresaId bound by LoadCompany; it is turned into a string
                // and parsed, so a value that isn't an integer throws here.
                bResult = ConnectCompany(int.Parse(this.cboEmpresas.SelectedValue.ToString()));
            }
            return bResult;
        }

        /// <summary>
        /// Loads the company record into WinAppContext.Empresa, refreshes its NIF, and switches the
        /// data layer to that company's database. It returns true only when ConsegueLigarDB
        /// succeeds. Every task that later runs SQL through GestEmpresaHelper depends on the state
        /// set here.
        /// </summary>
        private bool ConnectCompany(int iEmpresaID)
        {
            bool bResult = false;
            // sTextoExcepcao is updated before each step, so the catch block can tell the user
            // which step was running when the exception occurred.
            string sTextoExcepcao = "";
            try
            {
                sTextoExcepcao = "Tenta obter os dados da Empresa seleccionada.";
                LogMessage(sTextoExcepcao);
                WinAppContext.Empresa = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.GetEmpresa(iEmpresaID);

                // When the stored NIF is empty, the NIFs of all companies are refreshed first, so
                // the GetEmpresaNC call below has a value to read.
                if (string.IsNullOrEmpty(WinAppContext.Empresa.NC))
                {
                    sTextoExcepcao = "Tenta actualizar os NIFs das Empresas.";
                    LogMessage(sTextoExcepcao);
                    LicenseRules.UpdateNIFs();
                }

                sTextoExcepcao = "Tenta obter o NIF da Empresa seleccionada.";
                LogMessage(sTextoExcepcao);
                // The NIF is read again even when it was already filled in. GetLicenseFromFiles
                // later uses this value as the client NIF and for the licence check.
                WinAppContext.Empresa.NC = OBROTRA.BusinessEntities.Empresa.EmpresaBusinessRules.GetEmpresaNC(WinAppContext.Empresa.IDEmpresa);

                sTextoExcepcao = "Tenta conectar à Base de Dados.";
                LogMessage(sTextoExcepcao);

                Util.AppConfigManager.GetDBNameConnection(WinAppContext.EmpresaBaseDados, WinAppContext.EmpresaBaseDados, true, EnumConnection.GestEmpresaConfig.ToString());

                // The connection is tested before anything is registered, so a failed test leaves
                // ConnectionManager pointing at its previous database.
                if (WinAppContext.ConsegueLigarDB(WinAppContext.EmpresaBaseDados))
                {
                    // CurrentDataBase and the GestEmpresaDAL entry are both set to the company
                    // database. Later SQL tasks in the wizard then run against the company that
                    // was just chosen.
                    Util.ConnectionManager.GetInstance().CurrentDataBase = WinAppContext.EmpresaBaseDados;

                    // Para que na DAL seja usado o mesmo Datasbase em todo o thread
                    Util.ConnectionManager.GetInstance().AddDatabase(EnumConnection.GestEmpresaDAL,
                        WinAppContext.EmpresaBaseDados);

                    bResult = true;
                }
                else
                {
                    // Messages are shown only while the form is visible. A call made before the
                    // form appears only logs, so it never blocks on a message box.
                    if ( this.Visible  )
                    {
                        this.ShowUserInputInformation("Não foi possível conectar à Empresa seleccionada: " + WinAppContext.EmpresaBaseDados + ".", "Conectar à Empresa");
                    }
                    LogMessage("Não foi possível conectar à Empresa seleccionada: " + WinAppContext.EmpresaBaseDados + ".");
                    bResult = false;
                }
            }
            catch (Exception oEx)
            {
                if (this.Visible)
                {
                    this.ShowUserInputInformation(sTextoExcepcao + Environment.NewLine + oEx.Message, "Conectar à Empresa");
                }
                LogMessage("ERRO: Conectar à Empresa: " + oEx.Message);
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Writes an INFO line prefixed with "&gt;&gt; ", but only when Logger.LogDebug is on;
        /// otherwise the message is dropped.
        /// </summary>
        private static void LogMessage(string sMessage)
        {
            if (OBROTRA.Util.Logger.LogDebug)
            {
                OBROTRA.Util.Logger.append(">> " + sMessage, OBROTRA.Util.Logger.INFO);
            }
        }


        #endregion


        private bool ValidLicense()
        {
            bool bResult = true;
            return bResult;
        }

        private void CheckUtilizadorAcesso(int empresaID, string sPosto, bool bResult)
        {
            LicenseRules.CheckUtilizadorAcesso(empresaID, sPosto, bResult);
        }

        /// <summary>
        /// Shows the file selection dialog for licence data, loads the result into the database,
        /// and checks the licence for sModule. It needs WinAppContext.Empresa to be set first,
        /// because it reads the company NIF and ID.
        /// </summary>
        private bool GetLicenseFromFiles(string sModule)
        {
            bool bResult = true;

            frmSelectFile frmSelectFile = new frmSelectFile();
            frmSelectFile.ClienteNIF = WinAppContext.Empresa.NC;
            frmSelectFile.ServerBaseURL = AppConfigManager.GetConfigIfExists("http://downloads.example/~downloads/saft2/", "ServerBaseURL");
            frmSelectFile.ShowDialog();

            // Three outcomes are possible. Not successful with no file chosen returns false and
            // loads nothing. Not successful with a file chosen loads that file. Successful loads
            // using sModule as the argument. In both loading cases the result then depends only on
            // LicenceValid.
            if (!frmSelectFile.bSucess && string.IsNullOrEmpty(frmSelectFile.FileLocation))
            {
                bResult = false;
            }
            else
            {

                if (!frmSelectFile.bSucess && !string.IsNullOrEmpty(frmSelectFile.FileLocation))
                {
                    OBROTRA.SAFTPT.Classes.License.LoadInformationFromFilesToBD(frmSelectFile.FileLocation);
                }
                else
                {
                    OBROTRA.SAFTPT.Classes.License.LoadInformationFromFilesToBD(sModule);
                }

                // The licence is checked against the module, the company ID and the NIF read
                // during ConnectCompany, so a stale or empty NIF affects this result.
                if (!OBROTRA.SAFTPT.Classes.License.LicenceValid(sModule, WinAppContext.Empresa.IDEmpresa, WinAppContext.Empresa.NC))
                {
                    bResult = false;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Liga à Base de Dados GEST e à Base de Dados da Empresa e valida se esta existe no servidor e se esta licenciada.
        /// </summary>
        public bool ValidaEmpresaLicensa(int iEmpresaID)
        {
            // Entry point used to open a company. It connects first and checks the licence only
            // when the connection succeeds, so a connection failure returns false without the
            // licence message.
            bool bResult = false;
            bResult = StartConnections(iEmpresaID);
            if (bResult)
            {
                LogMessage("Tentar validar licença ");
                bResult = ValidLicense();
                if (!bResult)
                {
                    this.ShowUserInputInformation("Esta versão da aplicação não esta licenciada para a Empresa que seleccionou." +
                        Environment.NewLine + "Se adquiriu uma licença e está com dificuldades em activá-la contacte o suporte da FENSATIA RT.", "Verificar licença");

                }
            }

            return bResult;
        }


        /// <summary>
        /// Reloads the application configuration, connects to the SQL server, and then connects to
        /// company iEmpresaID. This order matters because ConnectCompany relies on the server
        /// connection already being in place.
        /// </summary>
        public bool StartConnections(int iEmpresaID)
        {
            bool bResult = false;

            LogMessage("Obtem configuração ");
            WinAppContext.GetAppConfigSettings();

            LogMessage("Tenta ligar ao servidor SQL ");
            TryConnect();

            // The outcome of the server connection is read from bConnectBD after TryConnect. When
            // it is false, the company is not touched and false is returned.
            if (bConnectBD)
            {
                LogMessage("Tenta ligar à empresa indicada ");
                bResult = ConnectCompany(iEmpresaID);
            }
            return bResult;
        }

        #region Events

        /// <summary>
        /// Selects the input for the wizard. For MovementGoodsResult it is a single SAF-T transport
        /// file; for every other extract type it is a folder.
        /// </summary>
        private void btnFolder_Click(object sender, EventArgs e)
        {
            if (ExtractType == EnumExtractType.MovementGoodsResult)
            {
                oFileDialogResultado.Title = "Procurar ficheiro SAFT Doc Transporte";
                if (oFileDialogResultado.ShowDialog() == DialogResult.OK)
                {
                    // Choosing a file always clears dtTasks and the report list, so the next visit
                    // to the creation step processes again, even when the same file is picked.
                    this.txtFolder.Text = oFileDialogResultado.FileNames[0];
                    dtTasks = null;
                    lstReportMessage.Clear();
                }
            }
            else
            {
                if (this.myFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // A folder is accepted only if it differs from the current one and passes
                        // the FileManager permission check. Re-selecting the same folder keeps the
                        // previous results, and a folder that fails the check is ignored without a
                        // message.
                        if (this.txtFolder.Text != myFolderBrowserDialog.SelectedPath &&
                            FileManager.HaveFilePermissionsInFolder(myFolderBrowserDialog.SelectedPath))
                        {
                            this.txtFolder.Text = this.myFolderBrowserDialog.SelectedPath;
                            this.ResetWizard();
                        }
                        this.Cursor = Cursors.Default;
                    }
                    catch (Exception oEx)
                    {
                        // The cursor is reset in the catch as well, because an exception skips the
                        // reset inside the try.
                        this.Cursor = Cursors.Default;
                        this.ShowUserInputWarning("Ao testar a pasta indica foi obtido o seguinte erro: " + oEx.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Reset ao wizzard sempre que a pasta seja alterada.
        /// </summary>
        private void ResetWizard()
        {
            // Only acts when a run exists. Clearing dtTasks makes LoadStepCriarFicheiro process
            // again, and the Cancel button is shown again because SetResumeEnd hides it when a run
            // finishes.
            if (this.dtTasks != null)
            {
                dtTasks = null;
                this.WizardBase.CancelButtonVisible = true;
            }
        }

        /// <summary>
        /// Runs when the wizard reaches the file creation step. Inventory is always processed.
        /// Other types are processed only while dtTasks is null, so returning to the step after a
        /// completed run shows the old results instead of exporting again.
        /// </summary>
        private void LoadStepCriarFicheiro()
        {
            if (ExtractType == EnumExtractType.Inventory)
            {
                ProcessInventory();
            }
            else
            {
                if (this.dtTasks == null)
                {
                    if (ExtractType == EnumExtractType.MovementGoodsResult)
                    {
                        ProcessResult();
                    }
                    else
                    {
                        ProcessSAFT();
                    }
                }
            }
        }

        /// <summary>
        /// Gerar SAF-T
        /// </summary>
        private void ProcessSAFT()
        {
            // Each schema version maps to an XSD and a task config file under the application
            // folder. SAFT0103, for example, uses SAF-T-PT_1_03_2013.XSD together with
            // SAFT-PTConfig_1_03_2013.xml.
            if (eSAFTVersion == EnumSchemaVersion.SAFT0103)
            {
                SchemaFile = "Schema\\SAF-T-PT_1_03_2013.XSD";
                ConfigFile = "Config\\SAFT-PTConfig_1_03_2013.xml";
            }
            else if (eSAFTVersion == EnumSchemaVersion.SAFT0102)
            {
                SchemaFile = "Schema\\SAF-T-PT_1_02_2013.XSD";
                ConfigFile = "Config\\SAFT-PTConfig_1_02_2013.xml";
            }
            else if (eSAFTVersion == EnumSchemaVersion.SAFT0101)
            {
                SchemaFile = "Schema\\SAF-T-PT_1_01_2013.XSD";
                ConfigFile = "Config\\SAFT-PTConfig_2013.xml";
            }
            else
            {
                // Any other version falls back to the original schema and config and is forced to
                // SAFT0100. BuildXMLData and CreateFinalFile then take their default branches for
                // the rest of the run.
                SchemaFile = "Schema\\SAF-T-PT_1_01.XSD";
                ConfigFile = "Config\\SAFT-PTConfig.xml";
                eSAFTVersion = EnumSchemaVersion.SAFT0100;
            }

            // Counts are reset before the table is built and bound, so the labels start at 1 total
            // and 1 remaining, which is the first row alone.
            ResetTaskCounts();
            CreateTasksTable();

            pbxProgressCircle.Image = Resources.ProgressCircle;
            RefreshCountLabels();

            this.dgProgress.AutoGenerateColumns = false;
            // AutoGenerateColumns is off, so only the columns defined in the designer show the
            // task rows. ProcessTasks runs synchronously inside this call.
            dgProgress.DataSource = dtTasks;

            ProcessTasks();
        }

        /// <summary>
        /// Starts every run with a fresh table holding one pending row with TaskID 0: the row that
        /// stands for loading the task list. Its TaskType is None, and ProcessTasks only runs rows
        /// with TaskID above 0, so this row is never dispatched. ProcessFirstTask updates it
        /// directly.
        /// </summary>
        private void CreateTasksTable()
        {
            dtTasks = new DataSetTasks.DTTasksDataTable();
            DataSetTasks.DTTasksRow dr = dtTasks.NewDTTasksRow();
            dr.Action = localizeStrings["Wizard_FirstTask"].ToString();
            dr.StatusCode = (int)EnumStatusCode.Pending;
            dr.Status = "";
            dr.Message = "";
            dr.TaskID = 0;
            dr.Sql = "";
            dr.File = "";
            dr.TableName = "";
            dr.TaskType = (int)EnumWizardTaskType.None;
            dtTasks.AddDTTasksRow(dr);
        }

        private void ResetTaskCounts()
        {
            // TaskCounts holds boxed ints under five fixed keys. Remaining and Total start at 1 to
            // count the first row; LoadTasksTable adds 1 to both for each task it loads.
            if (TaskCounts == null)
            {
                TaskCounts = new Hashtable();
                TaskCounts.Add("Remaining", 1);
                TaskCounts.Add("Total", 1);
                TaskCounts.Add("Success", 0);
                TaskCounts.Add("Warning", 0);
                TaskCounts.Add("Error", 0);
            }
            else
            {
                TaskCounts["Remaining"] = 1;
                TaskCounts["Total"] = 1;
                TaskCounts["Success"] = 0;
                TaskCounts["Warning"] = 0;
                TaskCounts["Error"] = 0;
            }
        }

        private void RefreshCountLabels()
        {
            // Shows the remaining count followed by the localized word, for example "5 " plus the
            // text of Wizard_Remaining.
            lblResume.Text = string.Format("{0} " + localizeStrings["Wizard_Remaining"].ToString(), TaskCounts["Remaining"]);
            lblCountTotal.Text = TaskCounts["Total"].ToString();
            lblCountSuccess.Text = TaskCounts["Success"].ToString();
            lblCountWarning.Text = TaskCounts["Warning"].ToString();
            lblCountError.Text = TaskCounts["Error"].ToString();
        }

        /// <summary>
        /// Called once per finished task. Remaining always drops by 1, while only Success, Warning
        /// and Error have their own counter. For example, with Total 6 and Remaining 6, one Success
        /// followed by one Warning leaves Remaining 4, Success 1 and Warning 1. A Pending result
        /// only lowers Remaining.
        /// </summary>
        private void UpgradeCounts(EnumStatusCode enumStatus)
        {
            // Values are stored as object, so each update goes through ToString and int.Parse
            // before the new boxed int is written back.
            TaskCounts["Remaining"] = int.Parse(TaskCounts["Remaining"].ToString()) - 1;
            switch (enumStatus)
            {
                case EnumStatusCode.Success:
                    TaskCounts["Success"] = int.Parse(TaskCounts["Success"].ToString()) + 1;
                    break;
                case EnumStatusCode.Warning:
                    TaskCounts["Warning"] = int.Parse(TaskCounts["Warning"].ToString()) + 1;
                    break;
                case EnumStatusCode.Error:
                    TaskCounts["Error"] = int.Parse(TaskCounts["Error"].ToString()) + 1;
                    break;
            }
        }

        /// <summary>
        /// Chooses the final summary by severity: any error wins over any warning, and success is
        /// shown only when both counters are 0. The Cancel button is hidden afterwards; ResetWizard
        /// shows it again.
        /// </summary>
        private void SetResumeEnd()
        {
            if (int.Parse(TaskCounts["Error"].ToString()) > 0)
            {
                lblResume.Text = localizeStrings["Wizard_Error"].ToString();
                pbxProgressCircle.Image = Resources.Error;
                SetFinalStepMessage(EnumStatusCode.Error);
            }
            else if (int.Parse(TaskCounts["Warning"].ToString()) > 0)
            {
                lblResume.Text = localizeStrings["Wizard_Warning"].ToString();
                pbxProgressCircle.Image = Resources.Warning;
                SetFinalStepMessage(EnumStatusCode.Warning);
            }
            else
            {
                lblResume.Text = localizeStrings["Wizard_Success"].ToString();
                pbxProgressCircle.Image = Resources.Success;
                SetFinalStepMessage(EnumStatusCode.Success);
            }
            this.WizardBase.CancelButtonVisible = false;
        }

        /// <summary>
        /// Maps a status to its localized text through the key "Wizard_" plus the enum name, for
        /// example "Wizard_Running". Pending and any other status get an empty string.
        /// </summary>
        private string GetStatusMessage(EnumStatusCode enumStatus)
        {
            switch (enumStatus)
            {
                case EnumStatusCode.Success:
                case EnumStatusCode.Warning:
                case EnumStatusCode.Error:
                case EnumStatusCode.Running:
                    return localizeStrings["Wizard_" + enumStatus.ToString()].ToString();
                default:
                    return "";
            }
        }

        /// <summary>
        /// Runs after each rebinding of the grid and sets each row's image from its StatusCode. The
        /// code is used directly as an index into imgLstStatus, so the numeric enum values must
        /// match the order of the images in that list.
        /// </summary>
        private void dgProgress_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            #region Imagem do Estado
            DataGridViewCell cell = null;
            DataGridViewImageCell imgCell = null;
            DataGridViewImageCell ajudaCell = null;
            EnumStatusCode enumStatus;
            for (int i = 0; i < dgProgress.Rows.Count; i++)
            {
                cell = dgProgress[ColumnStatusCode.Name, i];
                if (cell != null && cell.Value != null)
                {
                    //Imagem do Estado
                    imgCell = (DataGridViewImageCell)dgProgress[ColumnImagem.Index, i];
                    int idx = int.Parse(cell.Value.ToString());
                    imgCell.Value = imgLstStatus.Images[idx];
                    //Ajuda
                    enumStatus = (EnumStatusCode)Enum.Parse(typeof(EnumStatusCode), cell.Value.ToString());
                    ajudaCell = (DataGridViewImageCell)dgProgress[ColumnAjuda.Index, i];
                    if (enumStatus == EnumStatusCode.Error || enumStatus == EnumStatusCode.Warning)
                    {
                        ajudaCell.Value = Resources.Ajuda;
                    }
                    else
                    {
                        ajudaCell.Value = Resources.None;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs the whole export synchronously on the UI thread. It first loads the task list into
        /// row 0, then runs each row with TaskID above 0 in table order, updating the row, the
        /// counters and the labels as it goes. The run stops at the first error, except for
        /// RemoveTmpFiles. It ends by showing the summary.
        /// </summary>
        void ProcessTasks()
        {

            // When loading the task list fails, the loop below still goes through whatever rows
            // were added before the failure.
            bool bFirstTask = ProcessFirstTask();            
            if (bFirstTask)
            {
                UpgradeCounts(EnumStatusCode.Success);
                RefreshCountLabels();
            }
            else
            {
                UpgradeCounts(EnumStatusCode.Error);
                RefreshCountLabels();
            }
            // DoEvents is called between steps so the grid and labels repaint while the long
            // synchronous run continues.
            Application.DoEvents();

            EnumStatusCode enumResult;
            int i = 0;
            foreach (DataSetTasks.DTTasksRow dr in dtTasks.Rows)
            {
                if (dr.TaskID > 0)
                {
                    dr.Status = GetStatusMessage(EnumStatusCode.Running);
                    dr.StatusCode = (int)EnumStatusCode.Running;
                    Application.DoEvents();

                    // sTaskReportMessage is cleared before each task. Task methods write their
                    // error text into it, and it is copied to the row's Message afterwards, so a
                    // message can never carry over from a previous task.
                    sTaskReportMessage = "";
                    enumResult = EnumStatusCode.Success;
                    // Dispatches on the numeric TaskType read from the config. A type not listed
                    // here keeps the Success preset above, so that row counts as a success without
                    // doing anything.
                    switch ((EnumWizardTaskType)dr.TaskType)
                    {
                        case EnumWizardTaskType.PrepareDBData:
                            enumResult = PrepareData(dr.Sql);
                            break;
                        case EnumWizardTaskType.GetDBData:
                            enumResult = LoadData(dr.Sql, dr.TableName);
                            break;
                        case EnumWizardTaskType.AppendDBData:
                            enumResult = AppendData(dr.Sql, dr.TableName);
                            break;
                        case EnumWizardTaskType.BuildXMLData:
                            enumResult = BuildXMLData(dr.File, dr.TableName);
                            break;
                        case EnumWizardTaskType.CreateTmpFile:
                            enumResult = CreateXMLFile(dr.File, dr.TableName);
                            break;
                        case EnumWizardTaskType.CreateFinalFile:
                            enumResult = CreateFinalFile();
                            break;
                        case EnumWizardTaskType.ValidateXML:
                            enumResult = ValidateXML(dr.File);
                            break;
                        case EnumWizardTaskType.CopiarFinalFile:
                            enumResult = CopiarFinalFile(dr.File);
                            break;
                        case EnumWizardTaskType.RemoveTmpFiles:
                            enumResult = RemoveTmpFiles();
                            break;
                        case EnumWizardTaskType.UpdateDBData:
                            enumResult = UpdateData(dr.Sql);
                            break;
                    }

                    dr.StatusCode = (int)enumResult;
                    dr.Status = GetStatusMessage(enumResult);
                    dr.Message = sTaskReportMessage;

                    UpgradeCounts(enumResult);
                    RefreshCountLabels();
                    
                    // Keeps the running row in view. Once 10 tasks have run, the grid scrolls so
                    // that its first visible row is five behind the counter; at i = 12, for
                    // example, it shows rows from index 7.
                    if (i >= 10)
                    {
                        if (dgProgress.RowCount > 0)
                            dgProgress.FirstDisplayedScrollingRowIndex = i - 5;
                    }
                    i += 1;
                   
                    Application.DoEvents();

                    // Warnings do not stop the run. They are collected with the task ID, message
                    // and action so they can be reported later.
                    if (enumResult == EnumStatusCode.Warning)
                    {
                        ReportMessage oRM = new ReportMessage();
                        oRM.Order = dr.TaskID;
                        oRM.Message = dr.Message;
                        oRM.Local = dr.Action;
                        lstReportMessage.Add(oRM);
                    }

                    // An error stops the loop and leaves the remaining rows pending. A failure in
                    // RemoveTmpFiles is counted but doesn't stop the loop.
                    if (enumResult == EnumStatusCode.Error && dr.TaskType != (int)EnumWizardTaskType.RemoveTmpFiles)
                    {
                        break;
                    }
                }
            }
            SetResumeEnd();
            Application.DoEvents();
        }

        /// <summary>
        /// Loads the configured tasks and records the outcome on row 0, which must already exist
        /// from CreateTasksTable. The Message is set only on failure, using the text left by
        /// LoadTasksTable.
        /// </summary>
        private bool ProcessFirstTask()
        {
            bool bResult = LoadTasksTable();
            if (bResult)
            {
                dtTasks.FindByTaskID(0).StatusCode = (int)EnumStatusCode.Success;
                dtTasks.FindByTaskID(0).Status = GetStatusMessage(EnumStatusCode.Success);
            }
            else
            {
                dtTasks.FindByTaskID(0).StatusCode = (int)EnumStatusCode.Error;
                dtTasks.FindByTaskID(0).Status = GetStatusMessage(EnumStatusCode.Error);
                dtTasks.FindByTaskID(0).Message = sTaskReportMessage;
            }
            return bResult;
        }

        /// <summary>
        /// Reads /Config/Tasks/Task from ConfigFile and appends one pending row for each task that
        /// matches the current ExtractType, incrementing Remaining and Total each time. Any
        /// exception becomes a generic message and a false result. Rows and counts added before the
        /// exception remain in place.
        /// </summary>
        private bool LoadTasksTable()
        {
            bool bResult = true;
            try
            {
                DataSetTasks.DTTasksRow dr;

                XPathDocument doc = new XPathDocument(ConfigFile);
                XPathNavigator nav = doc.CreateNavigator();

                XPathNodeIterator iter =
                    nav.Select("/Config/Tasks/Task");
                // A config file without any Task element is treated as an error and reported
                // through the catch.
                if (iter.Count == 0)
                {
                    throw new Exception("Não carregou correctamente o ficheiro de configuração.");
                }

                while (iter.MoveNext())
                {
                    if (iter.Current.NodeType == XPathNodeType.Element)
                    {
                        EnumExtractType eExtractType = EnumExtractType.None;
                        bool bMovementDocument = false;

                        // For MovementGoods, a task qualifies only when its MovementDocument child
                        // is "yes" in any letter case, and its ExtractType child is ignored. For
                        // every other type the ExtractType child is parsed; a value that is not a
                        // member name throws and aborts the load.
                        if (ExtractType == EnumExtractType.MovementGoods)
                        {
                            if (iter.Current.SelectSingleNode("MovementDocument") != null && iter.Current.SelectSingleNode("MovementDocument").Value.ToString().ToLower() == "yes")
                            {
                                bMovementDocument = true;
                            }
                        }
                        else
                        { 
                            if (iter.Current.SelectSingleNode("ExtractType") != null)
                            {
                                eExtractType = (EnumExtractType)Enum.Parse(typeof(EnumExtractType), iter.Current.SelectSingleNode("ExtractType").Value.ToString());
                            }
                        }

                        // A task matches when its ExtractType equals the current one, or when it
                        // is Any and the current type is not MovementGoods. A task with no
                        // ExtractType child stays None, so it matches only when the wizard's own
                        // type is None.
                        if (eExtractType == this.ExtractType || (eExtractType == EnumExtractType.Any && this.ExtractType != EnumExtractType.MovementGoods) || (bMovementDocument && this.ExtractType == EnumExtractType.MovementGoods)
                            )
                        {
                            dr = dtTasks.NewDTTasksRow();

                            // Each child element is optional; a missing one leaves that column
                            // unset. TaskId and TaskType must be integers, because int.Parse
                            // throws otherwise and ends the whole load.
                            if (iter.Current.SelectSingleNode("TaskId") != null)
                            {
                                dr.TaskID = int.Parse(iter.Current.SelectSingleNode("TaskId").Value.ToString());
                            }

                            if (iter.Current.SelectSingleNode("Action") != null)
                            {
                                dr.Action = iter.Current.SelectSingleNode("Action").Value.ToString();
                            }
                            
                            if (iter.Current.SelectSingleNode("Sql") != null)
                            {
                                dr.Sql = iter.Current.SelectSingleNode("Sql").Value.ToString();
                            }

                            if (iter.Current.SelectSingleNode("TaskType") != null)
                            {
                                dr.TaskType = int.Parse(iter.Current.SelectSingleNode("TaskType").Value.ToString());
                            }
                           
                            if (iter.Current.SelectSingleNode("File") != null)
                            {
                                dr.File = iter.Current.SelectSingleNode("File").Value.ToString();
                            }
                            
                            if (iter.Current.SelectSingleNode("TableName") != null)
                            {
                                dr.TableName = iter.Current.SelectSingleNode("TableName").Value.ToString();
                            }
                            
                            dr.StatusCode = (int)EnumStatusCode.Pending;
                            dr.Status = "";
                            dr.Message = "";
                            dtTasks.AddDTTasksRow(dr);
                            
                            TaskCounts["Remaining"] = int.Parse(TaskCounts["Remaining"].ToString()) + 1;
                            TaskCounts["Total"] = int.Parse(TaskCounts["Total"].ToString()) + 1;
                        }
                    }
                }
            }
            catch
            {
                sTaskReportMessage = "Erro ao processar ficheiro de configuração.";
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Creates an XML file containing only a declaration and an empty ROOT element in
        /// WorkingFolder, and records its path in hTMPFiles under the table name.
        /// </summary>
        private EnumStatusCode CreateXMLFile(string sFileName, string sTable)
        {
            EnumStatusCode enumResult;

            var xmldoc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = xmldoc.CreateXmlDeclaration("1.0", null, null);
            // The declaration is written with the Windows-1252 encoding name, so the file is saved
            // in that encoding.
            xmldecl.Encoding = "Windows-1252";

            xmldoc.AppendChild(xmldecl);

            var xmlRoot = xmldoc.CreateElement("", "ROOT", "");
            xmldoc.AppendChild(xmlRoot);

            // WorkingFolder is resolved on first use. If it still can't be determined, Error is
            // returned with an empty message, which stops ProcessTasks.
            if (WorkingFolder == null || WorkingFolder.Length == 0)
            {
                WorkingFolder = GetWorkingFolder();
                if (WorkingFolder == null || WorkingFolder.Length == 0)
                    return EnumStatusCode.Error;
            }
            try
            {
                // The file name is appended to WorkingFolder as plain text, so WorkingFolder must
                // end with a path separator.
                sFileName = WorkingFolder + sFileName;
                xmldoc.Save(sFileName);
                // Only the first file registered for a table is kept. A second task for the same
                // table writes its file but leaves the earlier path in hTMPFiles.
                if (!hTMPFiles.ContainsKey(sTable))
                {
                    hTMPFiles.Add(sTable, sFileName);
                }
                enumResult = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                sTaskReportMessage = "Erro ao criar o ficheiro " + sFileName + " (" + ex.Message + ")";
                enumResult = EnumStatusCode.Error;
            }
            return enumResult;
        }

        /// <summary>
        /// Runs a non-query statement after parameter substitution. A failure returns Warning
        /// rather than Error, so a failed preparation step doesn't stop the task loop.
        /// </summary>
        private EnumStatusCode PrepareData(string sSQL)
        {
            EnumStatusCode enumResult;
            try
            {
                sSQL = ReplaceSQLParameters(sSQL);

                BaseBusinessRules.SQLExecuteNonQuery(sSQL, EnumConnection.GestEmpresaHelper);
                enumResult = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                enumResult = EnumStatusCode.Warning;
                sTaskReportMessage = ex.Message;
            }
            return enumResult;
        }

        /// <summary>
        /// Carrega dados para o datasource
        /// </summary>
        private EnumStatusCode LoadData(string sSQL, string sTable)
        {
            EnumStatusCode enumResult;
            try
            {
                // Parameters are substituted before execution. The result replaces dsTmp entirely,
                // and its first table is renamed to sTable so that later AppendData and
                // BuildXMLData tasks can find it by that name.
                sSQL = ReplaceSQLParameters(sSQL);

                dsTmp = BaseBusinessRules.SQLExecuteDataSet(sSQL, EnumConnection.GestEmpresaHelper);
                dsTmp.Tables[0].TableName = sTable;
                
                enumResult = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = ex.Message;
            }
            return enumResult;
        }

        /// <summary>
        /// Carrega mais dados para o datasource
        /// </summary>
        private EnumStatusCode AppendData(string sSQL, string sTable)
        {
            EnumStatusCode enumResult;
            try
            {
                // Loads the query result into the existing dsTmp under sTable. This depends on
                // dsTmp having been created by an earlier GetDBData task in the same run.
                sSQL = ReplaceSQLParameters(sSQL);

                BaseBusinessRules.SQLLoadDataSet(sSQL, dsTmp, sTable, EnumConnection.GestEmpresaHelper);
                enumResult = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = ex.Message;
            }
            return enumResult;
        }

        private EnumStatusCode SaveXMLToFile(string sFileName, string sTable)
        {
            EnumStatusCode enumResult;
            try
            {
                sFileName = WorkingFolder + sFileName;
                dsTmp.Tables[sTable].WriteXml(sFileName, true);
                enumResult = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao gravar ficheiro com os dados. " + ex.Message;
            }
            return enumResult;
        }

        /// <summary>
        /// Builds the XML for one section by calling the builder for the current schema version and
        /// the upper-cased table name, so "Customers" and "CUSTOMERS" select the same builder.
        /// SAFT0103 has nine sections including PAYMENTS, SAFT0102 has eight, and any other version
        /// has six.
        /// </summary>
        private EnumStatusCode BuildXMLData(string sFileName, string sTable)
        {
            sFileName = WorkingFolder + sFileName;
            EnumStatusCode enumResult;
            try
            {
                if (eSAFTVersion== EnumSchemaVersion.SAFT0103)
                {
                    switch (sTable.ToUpper())
                    {
                        case "HEADER":
                            enumResult = BuildXMLHeader0103(sFileName, sTable);
                            break;
                        case "CUSTOMERS":
                            enumResult = BuildXMLCustomers0103(sFileName, sTable);
                            break;
                        case "SUPPLIERS":
                            enumResult = BuildXMLSuppliers0103(sFileName, sTable);
                            break;
                        case "TAX":
                            enumResult = BuildXMLTax0103(sFileName, sTable);
                            break;
                        case "PRODUCT":
                            enumResult = BuildXMLProduct0103(sFileName, sTable);
                            break;
                        case "SALESINVOICES":
                            enumResult = BuildXMLSalesInvoices0103(sFileName, sTable);
                            break;
                        case "MOVEMENTOFGOODS":
                            enumResult = BuildXMLMovementOfGoods0103(sFileName, sTable);
                            break;
                        case "WORKINGDOCUMENTS":
                            enumResult = BuildXMLWorkingDocuments0103(sFileName, sTable);
                            break;
                        case "PAYMENTS":
                            enumResult = BuildXMLPayments0103(sFileName, sTable);
                            break;
                        // A table name with no builder returns Pending. This lowers Remaining but
                        // raises no other counter, and it doesn't stop the run.
                        default:
                            enumResult = EnumStatusCode.Pending;
                            break;
                    }
                }
                else if (eSAFTVersion == EnumSchemaVersion.SAFT0102)
                {
                    switch (sTable.ToUpper())
                    {
                        case "HEADER":
                            enumResult = BuildXMLHeader0102(sFileName, sTable);
                            break;
                        case "CUSTOMERS":
                            enumResult = BuildXMLCustomers0102(sFileName, sTable);
                            break;
                        case "SUPPLIERS":
                            enumResult = BuildXMLSuppliers0102(sFileName, sTable);
                            break;
                        case "TAX":
                            enumResult = BuildXMLTax0102(sFileName, sTable);
                            break;
                        case "PRODUCT":
                            enumResult = BuildXMLProduct0102(sFileName, sTable);
                            break;
                        case "SALESINVOICES":
                            enumResult = BuildXMLSalesInvoices0102(sFileName, sTable);
                            break;
                        case "MOVEMENTOFGOODS":
                            enumResult = BuildXMLMovementOfGoods0102(sFileName, sTable);
                            break;
                        case "WORKINGDOCUMENTS":
                            enumResult = BuildXMLWorkingDocuments0102(sFileName, sTable);
                            break;
                        default:
                            enumResult = EnumStatusCode.Pending;
                            break;
                    }
                }
                else
                {
                    switch (sTable.ToUpper())
                    {
                        case "HEADER":
                            enumResult = BuildXMLHeader(sFileName, sTable);
                            break;
                        case "CUSTOMERS":
                            enumResult = BuildXMLCustomers(sFileName, sTable);
                            break;
                        case "SUPPLIERS":
                            enumResult = BuildXMLSuppliers(sFileName, sTable);
                            break;
                        case "TAX":
                            enumResult = BuildXMLTax(sFileName, sTable);
                            break;
                        case "PRODUCT":
                            enumResult = BuildXMLProduct(sFileName, sTable);
                            break;
                        case "SALESINVOICES":
                            enumResult = BuildXMLSalesInvoices(sFileName, sTable);
                            break;
                        default:
                            enumResult = EnumStatusCode.Pending;
                            break;
                    }
                }

                // The path is registered after any dispatch that doesn't throw, including a
                // builder that returned Error or a table name that has no builder.
                if (!hTMPFiles.ContainsKey(sTable))
                {
                    hTMPFiles.Add(sTable, sFileName);
                }
            }
            catch (Exception ex)
            {
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. " + ex.Message;
            }
            return enumResult;
        }

        /// <summary>
        /// Assembles the final file with the method for the current version. SAFT0100 and SAFT0101
        /// both use CreateFinalFile0101.
        /// </summary>
        private EnumStatusCode CreateFinalFile()
        {
            if (eSAFTVersion == EnumSchemaVersion.SAFT0103)
            {
                return CreateFinalFile0103();
            }
            else if (eSAFTVersion == EnumSchemaVersion.SAFT0102)
            {
                return CreateFinalFile0102();
            }
            return CreateFinalFile0101();
        }
        #endregion
    }
}
