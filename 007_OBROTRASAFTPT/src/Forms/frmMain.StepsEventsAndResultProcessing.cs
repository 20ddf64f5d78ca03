/*
 * Drives the wizard's closing error panel, its progress-circle animation, its label texts, the
 * extract-type options and date ranges, and the import of a transport-document response file. The
 * radio-button handlers set ExtractType, which SetPeriodicLables, the final error panel and the
 * report button all read to choose their behaviour. Importing a response runs ProcessResult: it
 * rebuilds dtTasks with four checking tasks, binds the table to the progress grid and runs the
 * tasks in order, stopping at the first error. Task 4 yields counts of accepted and rejected
 * responses, and these decide whether tasks 5 and 6 are added; task 6 matches each rejection to a
 * StockMovement of the submitted SAF-T file by XML line number. Errors from the checking tasks and
 * each rejected response are added to lstReportMessage, which btnRelatorio_Click turns into an
 * HTML report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Forms;
using OBROTRA.BusinessEntities;
using OBROTRA.BusinessComponents;
using OBROTRA.ExceptionHandling;
using OBROTRA.SAFTPT.Classes;

using System.Security.Cryptography;
using System.Drawing;

using System.Diagnostics;
using OBROTRA.SAFTPT.Classes.SAFT_1_02;
using ItemChoiceType = OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType5;
using System.IO;
using System.Collections;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : OBROTRA.Windows.Forms.FormWizardBase
    {
        #region Wizard Pages

        // ******************************** Validar Licença *****************************


        private void SetFinalStepError(EnumWizardErro enumWErro)
        {
            // Builds the final error panel. The switch picks a header and the first tips for each
            // failure kind, then common support contact lines are appended and everything goes to
            // SetFinalPainel. Any value not listed in the switch leaves the header empty but still
            // shows the contact lines.
            StringBuilder oSB = new StringBuilder();
            string header;

            switch (enumWErro)
            {
                case EnumWizardErro.ConnectBD:
                    header = "O assistente não conseguiu efectuar ligação à Base de Dados.";
                    oSB.Append("Verifique se o serviço de Base de Dados está a funcionar correctamente e se a ligação ao servidor está bem configurada.");
                    break;
                case EnumWizardErro.LoadCompany:
                    header = "O assistente não conseguiu carregar os dados das empresas disponíveis.";
                    oSB.Append("Verifique se o FensatiaGest está a funcionar e se a ligação ao servidor de Base de Dados é a mesma no FensatiaGest e no Assistente.");
                    break;
                case EnumWizardErro.ConnectCompany:
                    header = "O assistente não consegue ligar à empresa seleccionada.";
                    oSB.Append("Verifique se a empresa surge no FensatiaGest e se a ligação ao servidor de Base de Dados é a mesma no FensatiaGest e no Assistente.");
                    break;
                case EnumWizardErro.CreateFile:
                    // A response import has no export file, so the note that the file may still
                    // have been created is added only for the other extract types.
                    if (ExtractType == EnumExtractType.MovementGoodsResult)
                        header = "Ocorre um erro ao processar o ficheiro de resposta.";
                    else
                    {
                        header = "Ocorre um erro ao criar o ficheiro de exportação de dados.";
                        oSB.Append("O ficheiro pode ter sido criado na mesma.");
                    }
                    oSB.Append(Environment.NewLine);
                    oSB.Append("Verifique as mensagens de erro:");
                    oSB.Append(Environment.NewLine);

                    // Lists every task row whose StatusCode equals the Error value. GetHashCode on
                    // an enum yields its underlying integer, which is the same form AddDTTasksRow
                    // uses to store codes, so the filter text matches the stored values.
                    DataView view = new DataView(dtTasks,
                               "StatusCode=" + EnumStatusCode.Error.GetHashCode().ToString(),
                               "",
                               DataViewRowState.CurrentRows);
                    foreach (DataRowView DR in view)
                    {
                        oSB.Append(" - Acção:" + DR["Action"].ToString() + "; ERRO: " + DR["Message"].ToString());
                        oSB.Append(Environment.NewLine);
                    }

                    // Only this failure kind reveals the report button, which builds its report
                    // from lstReportMessage.
                    btnRelatorio.Visible = true;

                    break;
                case EnumWizardErro.ValidLicence:
                    header = "Não foi encontrada nenhuma licença! ";
                    oSB.Append("Deve adquirir uma licença para poder utilizar a nova versão do SAFT.");
                    oSB.Append(Environment.NewLine);
                    oSB.Append("Se já adquiriu a nova licença e está com dificuldades em activá-la contacte o suporte da FENSATIA RT.");
                    break;
                default:
                    header = "";
                    break;
            }
            // The contact lines below are appended for every failure kind, after the case-specific
            // text.
            oSB.Append(Environment.NewLine);
            oSB.Append(Environment.NewLine);
            oSB.Append("Se tiver dificuldades nessas verificações contacte o suporte da Fensatia RT:");
            oSB.Append(Environment.NewLine);
            oSB.Append(" - " + AppConfigManager.GetConfigIfExists("SuportPhone"));
            oSB.Append(Environment.NewLine);
            oSB.Append(" - " + AppConfigManager.GetConfigIfExists("SuportFax"));
            oSB.Append(Environment.NewLine);
            oSB.Append(" - Email: " + AppConfigManager.GetConfigIfExists("SuportEmail"));

            // The panel title always states that the wizard ended with errors; the header and tips
            // come from the switch above.
            SetFinalPainel("Assistente terminou com Erros", header, oSB.ToString());
        }

        private void SetFinalPainel(string sHeader, string sMensagem, string sDicas)
        {
            // Fills the last wizard page and hides the back, cancel and help buttons, so the user
            // cannot step back into the wizard from the result.
            this.lblFinalHeader.Text = sHeader;
            this.lblFinalMensagem.Text = sMensagem;
            this.rTxtFinalDicas.Text = sDicas;

            this.WizardBase.BackButtonVisible = false;
            this.WizardBase.CancelButtonVisible = false;
            this.WizardBase.HelpButtonVisible = false;
        }

        private void LoadProgressCircle()
        {
            // Shows the animated picture box. ImageAnimator then calls Animate on each frame
            // change, and Animate invalidates the box so that it repaints the current frame.
            pbxProgressCircle.Visible = true;

            this.waitImage = Properties.Resources.ProgressCircle;

            // Begin the animation event.
            ImageAnimator.Animate(this.waitImage, new EventHandler(this.Animate));
        }

        private void Animate(object sender, EventArgs args)
        {
            // Invalidate only queues a repaint; the picture box draws the image's current frame on
            // its next paint.
            this.pbxProgressCircle.Invalidate();
        }

        private void OnWaitImagePaint(object sender, PaintEventArgs e)
        {
        }

        #endregion

        #region Interface

        /// <summary>
        /// Inicializar valores para traduzição de textos
        /// </summary>
        private void StartStrings()
        {
            // Seeds the default label texts. Localize later replaces only keys that are already
            // seeded here.
            localizeStrings.Add("Wizard_Success", "Sucesso");
            localizeStrings.Add("Wizard_Error", "Erro");
            localizeStrings.Add("Wizard_Total", "Total");
            localizeStrings.Add("Wizard_Warning", "Aviso");

            localizeStrings.Add("Wizard_Running", "A correr...");
            localizeStrings.Add("Wizard_Remaining", "Remanescente");
            localizeStrings.Add("Wizard_CancelQuestion", "Pretende terminar o assistente?");
            localizeStrings.Add("Wizard_FirstTask", "Determinar tarefas a executar");

        }

        /// <summary>
        /// Inicializa os valores dos textos para tradução.
        /// </summary>
        public void ResetLocalize()
        {
            // Clear runs first so that StartStrings re-adds each key with its default text instead
            // of meeting keys that already exist.
            localizeStrings.Clear();
            StartStrings();
        }

        /// <summary>
        /// Traduz conteúdo de uma área de texto
        /// </summary>
        public void Localize(string Key, string NewString)
        {
            // Unknown keys are ignored, so callers can only override texts that StartStrings
            // defined.
            if (localizeStrings.ContainsKey(Key))
            {
                localizeStrings[Key] = NewString;
                LocalizeControls(Key);
            }
        }

        /// <summary>
        /// Traduz conteúdo de um controlo do ecrã do assistente
        /// </summary>
        private void LocalizeControls(string Key)
        {
            // Each of the four label keys refreshes just its own label. Any other key, such as
            // Wizard_Running, falls to the default branch, which refreshes all four labels.
            switch (Key)
            {
                case "Wizard_Error":
                    lblError.Text = localizeStrings["Wizard_Error"].ToString();
                    break;
                case "Wizard_Success":
                    lblSuccess.Text = localizeStrings["Wizard_Success"].ToString();
                    break;
                case "Wizard_Warning":
                    lblWarning.Text = localizeStrings["Wizard_Warning"].ToString();
                    break;
                case "Wizard_Total":
                    lblTotal.Text = localizeStrings["Wizard_Total"].ToString();
                    break;
                default:
                    lblError.Text = localizeStrings["Wizard_Error"].ToString();
                    lblSuccess.Text = localizeStrings["Wizard_Success"].ToString();
                    lblWarning.Text = localizeStrings["Wizard_Warning"].ToString();
                    lblTotal.Text = localizeStrings["Wizard_Total"].ToString();
                    break;
            }

        }

        #endregion

        #region 6º PASSO - Finalizar Wizard

        #endregion

        #region Processar

        private void dgProgress_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //--Se botão de ajuda (semáforos de erro)
            if (e != null && e.ColumnIndex == ColumnAjuda.Index)
            {
                // Reached only for clicks in the help column. The status cell is looked up by
                // column name in the clicked row.
                DataGridViewCell cellValue = dgProgress[ColumnStatusCode.Name, e.RowIndex];
                if (cellValue != null && cellValue.Value != null)
                {
                    // Enum.Parse accepts the cell text as either a member name or its numeric
                    // value, so both stored forms parse.
                    EnumStatusCode enumStatus = (EnumStatusCode)Enum.Parse(typeof(EnumStatusCode), cellValue.Value.ToString());

                    // Rows in any other status, such as Pending or Success, show no help message.
                    if (enumStatus == EnumStatusCode.Error || enumStatus == EnumStatusCode.Warning)
                    {
                        ShowUserInputInformation("Mostrar form de ajuda");
                    }
                }
            }

        }

        #endregion

        #region Event handlers

        #region Selecção de Pasta e Ficheiro a criar

        /// <summary>
        /// Evento de alterção de opção de exportação periodica
        /// </summary>
        private void rdbNormal_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only while rdbIntegral is checked. CheckedChanged also fires when a button
            // loses its check, and that event is ignored here.
            if (rdbIntegral.Checked)
            {
                ExtractType = EnumExtractType.Integral;
                SetPeriodicLables();
            }
        }

        /// <summary>
        /// Evento de alterção de opção de exportação periodica
        /// </summary>
        private void rdbPeriodico_CheckedChanged(object sender, EventArgs e)
        {
            // For periodic extraction, SetPeriodicLables shows the month options and presets the
            // previous month.
            if (rdbPeriodico.Checked)
            {
                ExtractType = EnumExtractType.Periodic;
                SetPeriodicLables();
            }
        }

        /// <summary>
        /// Evento de alterção de opção de exportação de documentos de transporte
        /// </summary>
        private void rdbDocTransporte_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbDocTransporte.Checked)
            {
                // For transport documents, SetPeriodicLables presets a range that runs from today
                // to a week ahead.
                ExtractType = EnumExtractType.MovementGoods;
                SetPeriodicLables();
            }
        }

        /// <summary>
        /// Evento de alterção de opção de exportação de documentos de transporte
        /// </summary>
        private void rdbImportarDocTransporte_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbImportarDocTransporte.Checked)
            {
                // This mode does not go through SetPeriodicLables. Instead it repurposes the
                // folder box to hold the path of the submitted SAF-T file.
                ExtractType = EnumExtractType.MovementGoodsResult;

                lblFolder.Text = "Ficheiro SAFT submetido:";
                // A file created earlier in this session takes precedence over the path remembered
                // in the LastMovementGoodsFile setting.
                if (!string.IsNullOrEmpty(sFinalFile))
                    txtFolder.Text = sFinalFile;
                else
                    txtFolder.Text = AppConfigManager.GetConfigIfExists("LastMovementGoodsFile");


                pnlFicheiroResultado.Visible = true;

            }
            else
            {
                // Runs whenever this button loses its check. It restores the export-folder label
                // and the configured folder, and hides the response panel.
                lblFolder.Text = "Pasta destino do ficheiro:";
                txtFolder.Text = WinAppContext.AppConfig.PastaExportacao;
                pnlFicheiroResultado.Visible = false;

            }
        }

        /// <summary>
        /// Evento de alterção de opção de exportação de Inventário
        /// </summary>
        private void rdbInventario_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbInventario.Checked)
            {
                ExtractType = EnumExtractType.Inventory;
                SetPeriodicLables();

            }
            // The inventory panel follows this button in both directions, so it hides again when
            // another type is chosen.
            pnlInventory.Visible = rdbInventario.Checked;
        }

        /// <summary>
        /// Evento de alterção de opção de exportação de Inventário
        /// </summary>
        private void rdbPermanentInventory_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbPermanentInventory.Checked)
            {
                // Only ExtractType changes here; the visible options stay as the last
                // SetPeriodicLables call left them.
                ExtractType = EnumExtractType.PermanentInventory;

            }
        }

        /// <summary>
        /// Alterar caixas de texto de acordo com o tipo de exportação
        /// </summary>
        private void SetPeriodicLables()
        {

            // Each branch sets the visibility of the same set of inventory, period, fiscal-year,
            // date and format controls for one extract type. Switching types therefore never
            // leaves controls from the previous type showing.
            if (ExtractType == EnumExtractType.Periodic)
            {
                rdbAnoAnterior.Visible = false;
                rdbNaData.Visible = false;
                dtpInventario.Visible = false;

                rbMesAnterior.Visible = true;

                lblFiscalYear.Visible = false;
                txtFiscalYear.Visible = false;
                lblDataInicio.Visible = dtpDataInicio.Visible = true;
                lblDataFim.Visible = dtpDataFim.Visible = true;
                lblFormato.Visible = cboFormato.Visible = true;
                rbPeriodo.Visible = true;

                SetPeriodo();

                // Makes the previous month the preselected period for periodic exports.
                rbMesAnterior.Checked = true;

            }
            else if (ExtractType == EnumExtractType.MovementGoods)
            {
                rdbAnoAnterior.Visible = false;
                rdbNaData.Visible = false;
                dtpInventario.Visible = false;

                rbMesAnterior.Visible = false;
                lblFiscalYear.Visible = false;
                txtFiscalYear.Visible = false;
                lblDataInicio.Visible = dtpDataInicio.Visible = true;
                lblDataFim.Visible = dtpDataFim.Visible = true;

                lblFormato.Visible = cboFormato.Visible = true;
                rbPeriodo.Visible = false;

                rbMesAnterior.Checked = false;

                // The start is today's date at midnight, while the end keeps the current time of
                // day, seven days ahead. For example, if the options are opened on the 10th, the
                // range runs from the 10th to the 17th.
                dtpDataInicio.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                dtpDataFim.Value = DateTime.Now.AddDays(7);

            }
            else if (ExtractType == EnumExtractType.Inventory)
            {
                rdbAnoAnterior.Visible = true;
                rdbNaData.Visible = true;
                dtpInventario.Visible = true;

                rbMesAnterior.Visible = false;
                lblFiscalYear.Visible = false;
                txtFiscalYear.Visible = false;
                rbPeriodo.Visible = false;

                rbMesAnterior.Checked = false;
                // Inventory defaults to the end-of-previous-year option, which matches the date
                // set below.
                rdbAnoAnterior.Checked = true;


                // Inventory uses its own single date, so the period range and the format selector
                // are hidden.
                lblDataInicio.Visible = dtpDataInicio.Visible = false;
                lblDataFim.Visible = dtpDataFim.Visible = false;
                lblFormato.Visible = cboFormato.Visible = false;

                // This is the year end of the previous year. If the options are opened in any
                // month of year Y, the date becomes 31 December of Y-1.
                dtpInventario.Value = new DateTime(DateTime.Now.Year - 1, 12, 31);
            }
            else
            {
                rdbAnoAnterior.Visible = false;
                rdbNaData.Visible = false;
                dtpInventario.Visible = false;

                rbMesAnterior.Visible = false;

                lblFiscalYear.Visible = true;
                txtFiscalYear.Visible = true;
                lblDataInicio.Visible = dtpDataInicio.Visible = true;
                lblDataFim.Visible = dtpDataFim.Visible = true;
                lblFormato.Visible = cboFormato.Visible = true;

                rbPeriodo.Visible = false;


                // Integral and every other type that calls this method land here.
                // SetOptionsSaftVersions refreshes the format choices, and the date pickers are
                // re-enabled because the previous-month option may have disabled them.
                SetOptionsSaftVersions();

                dtpDataInicio.Enabled = true;
                dtpDataFim.Enabled = true;
                cboFormato.Enabled = true;

            }


        }


        /// <summary>
        /// Evento de alterção de opção de periodo
        /// </summary>
        private void rbPeriodoSeguinte_CheckedChanged(object sender, EventArgs e)
        {

            // Both period radio handlers only recompute the range from the new option state.
            SetPeriodo();

        }

        /// <summary>
        /// Evento de alterção de opção de periodo
        /// </summary>
        private void rbPeriodoAnterior_CheckedChanged(object sender, EventArgs e)
        {
            SetPeriodo();
        }

        /// <summary>
        /// Alterar caixas de texto de acordo com o periodo
        /// </summary>
        private void SetPeriodo()
        {

            // dtDataInicioMesActual is the first day of the current month, and both branches
            // derive their range from it.
            DateTime dtPesquisa = DateTime.Now;
            DateTime dtDataInicioMesActual = new DateTime(dtPesquisa.Year, DateTime.Now.Month, 1);

            // The previous-month range is fixed, so the pickers and the format list are locked.
            if (rbMesAnterior.Checked)
            {
                dtpDataInicio.Enabled = false;
                dtpDataFim.Enabled = false;
                cboFormato.Enabled = false;

                // Before the cutoff month, the range is pinned to a fixed January period.
                // Otherwise it is the calendar month before the current one.
                if (dtDataInicioMesActual < new DateTime(2013, 2, 1))
                {
                    dtpDataInicio.Value = new DateTime(2013, 1, 1);
                    dtpDataFim.Value = new DateTime(2013, 1, 31);
                }
                else
                {
                    // For example, if the current month starts on 1 March, the range runs from 1
                    // February to the last day of February. The end date is found as the day
                    // before 1 March, so leap years need no special case.
                    dtpDataInicio.Value = dtDataInicioMesActual.AddMonths(-1);
                    dtpDataFim.Value = dtDataInicioMesActual.AddDays(-1);

                    // The fiscal year follows the end date, so a run in January selects December
                    // and the previous year.
                    txtFiscalYear.Text = dtpDataFim.Value.Year.ToString();
                }

            }
            else
            {
                dtpDataInicio.Enabled = true;
                dtpDataFim.Enabled = true;
                cboFormato.Enabled = true;
                // For a free period, the range defaults to the whole current month: the end is one
                // month after the month's first day, minus one day. The user may then edit both
                // dates.
                dtpDataInicio.Value = dtDataInicioMesActual;
                dtpDataFim.Value = dtDataInicioMesActual.AddMonths(1).AddDays(-1);
            }
        }

        /// <summary>
        /// Evento de formação de path de gravação do ficheiro de exportação
        /// </summary>
        private void cboPeriodo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnRelatorio_Click(object sender, EventArgs e)
        {
            // A report needs a SAF-T file name: the created file for exports, or the submitted
            // file typed into txtFolder for response imports.
            if ((ExtractType != EnumExtractType.MovementGoodsResult
                    && string.IsNullOrEmpty(sFinalFile))
                || (ExtractType == EnumExtractType.MovementGoodsResult
                    && string.IsNullOrEmpty(txtFolder.Text)))
            {
                ShowUserInputInformation("Não é possivel gerar relatório.");
                return;
            }

            // sFinalFile takes precedence, and txtFolder is only the fallback.
            string ficheiroSaft = sFinalFile;

            if (string.IsNullOrEmpty(ficheiroSaft))
                ficheiroSaft = txtFolder.Text;

            if (string.IsNullOrEmpty(ficheiroSaft))
            {
                ShowUserInputInformation("Não é possivel gerar relatório.");
                return;
            }

            // Only the file name goes into the report, taken as the text after the last backslash;
            // for example, folder\saft.xml gives saft.xml. With no backslash, LastIndexOf returns
            // -1 and the whole text is kept.
            ficheiroSaft = ficheiroSaft.Substring(ficheiroSaft.LastIndexOf(@"\") + 1);

            ReportBuilder oReportBuilder = new ReportBuilder();
            oReportBuilder.AddFileInfo(ficheiroSaft);

            // Response imports also name the response file in the report, trimmed in the same way.
            if (ExtractType == EnumExtractType.MovementGoodsResult)
            {
                ficheiroSaft = txtFileResult.Text;
                ficheiroSaft = ficheiroSaft.Substring(ficheiroSaft.LastIndexOf(@"\") + 1);
                oReportBuilder.AddFileResponse(ficheiroSaft);
            }
            oReportBuilder.AddReportMessage(lstReportMessage);

            string sReportFile = oReportBuilder.GetHtmlReportFile();

            if (!String.IsNullOrEmpty(sReportFile))
            {
                try
                {
                    sReportFile = "file:///" + sReportFile;

                    System.Diagnostics.Process.Start(sReportFile);
                }
                catch (Exception ex)
                {
                }
            }

        }

        /// <summary>
        /// Processar ficheiro de resposta
        /// </summary>
        private void btnProcessaResultado_Click(object sender, EventArgs e)
        {
            // All three paths are required: the response file, its copy in txtFileResult and the
            // submitted SAF-T file. If any of them is empty, the click does nothing.
            if (string.IsNullOrEmpty(txtFicheiroResultado.Text)
                  || string.IsNullOrEmpty(txtFileResult.Text)
                  || string.IsNullOrEmpty(txtFolder.Text))
                return;

            // Forces the import mode, so that later steps and the final panel treat this run as a
            // response import.
            rdbImportarDocTransporte.Checked = true;
            ExtractType = EnumExtractType.MovementGoodsResult;

            stepCriarFicheiro.Title = "Progresso de importação de ficheiro de resposta";
            stepCriarFicheiro.Subtitle = "O assistente está a processar os dados do ficheiro de resposta. Aguarde por favor.";

            // Jumps the wizard straight to step index 4. The progress step's title and subtitle
            // are set beforehand, so it opens with import wording.
            this.WizardBase.CurrentStepIndex = 4;

        }

        /// <summary>
        /// Carregar ficheiro de resposta
        /// </summary>
        private void btnFicheiroResultado_Click(object sender, EventArgs e)
        {
            SeleccionaFicheiroResultado();
        }

        /// <summary>
        /// Seleciona ficheiro de resposta com os códigos de atribuição
        /// </summary>
        private void SeleccionaFicheiroResultado()
        {
            // Both response text boxes receive the first chosen file. dtTasks and lstReportMessage
            // are reset so that a previous run's tasks and messages do not carry into the next
            // import or report.
            oFileDialogResultado.Title = "Procurar ficheiro de resultado:";
            if (oFileDialogResultado.ShowDialog() == DialogResult.OK)
            {
                txtFicheiroResultado.Text = oFileDialogResultado.FileNames[0];

                txtFileResult.Text = oFileDialogResultado.FileNames[0];
                dtTasks = null;
                lstReportMessage.Clear();

            }
        }

        private void btnFileResult_Click(object sender, EventArgs e)
        {
            SeleccionaFicheiroResultado();
        }

        /// <summary>
        /// Evento de alterção de opção de meses
        /// </summary>
        private void cboFormato_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboFormato.SelectedIndex >= 0
                && cboFormato.SelectedValue != null)
            {
                // The guard skips the cleared state, where the index is -1 or the value is null.
                // The value's text must match an EnumSchemaVersion name or number, otherwise
                // Enum.Parse throws.
                eSAFTVersion = (EnumSchemaVersion)Enum.Parse(typeof(EnumSchemaVersion), cboFormato.SelectedValue.ToString());
            }
        }


        #endregion

        #region Processar Ficheiro de Resposta

        /// <summary>
        /// Processar ficheiro resultado e atribuir códigos dos documentos da AT
        /// </summary>
        private void ProcessResult()
        {
            // Order matters here. The counters are reset and dtTasks is rebuilt before the grid is
            // bound, because ProcessResultCreateInitialTasks replaces the table object, and
            // binding first would leave the grid on the old table.
            ResetTaskCounts();
            ProcessResultCreateInitialTasks();

            pbxProgressCircle.Image = Properties.Resources.ProgressCircle;

            RefreshCountLabels();
            // AutoGenerateColumns is off, so the grid shows only its designed columns rather than
            // every column of the task table.
            dgProgress.AutoGenerateColumns = false;

            dgProgress.DataSource = dtTasks;
            // Tasks run after binding, so the grid reflects each status change as it happens.
            ProcessResultProcessTasks();
        }

        /// <summary>
        /// Criar as tarefas no processamento do ficheiro de resposta
        /// </summary>
        private void ProcessResultCreateInitialTasks()
        {
            // A new table replaces any previous run's tasks. Task IDs 1 to 4 are the cases that
            // ProcessResultProcessTasks dispatches on.
            dtTasks = new OBROTRA.SAFTPT.Classes.DataSetTasks.DTTasksDataTable();
            dtTasks.AddDTTasksRow(AddDTTasksRow("Carregar ficheiro de documentos de transporte", 1));
            dtTasks.AddDTTasksRow(AddDTTasksRow("Verifica NIF da Empresa e do ficheiro", 2));
            dtTasks.AddDTTasksRow(AddDTTasksRow("Carregar ficheiro resultado da submissão", 3));
            dtTasks.AddDTTasksRow(AddDTTasksRow("Verifica se nº respostas corresponde ao nº de documentos", 4));

            // Both counters start at the four rows just added. Tasks 5 and 6, when needed, each
            // add one to both counters later.
            TaskCounts["Remaining"] = 4;

            TaskCounts["Total"] = 4;
        }

        /// <summary>
        /// Builds a detached row from the table's schema. The row is not in dtTasks until the
        /// caller passes it to the table's AddDTTasksRow, so dtTasks must already exist.
        /// </summary>
        private OBROTRA.SAFTPT.Classes.DataSetTasks.DTTasksRow AddDTTasksRow(string sAction, int idTask)
        {
            OBROTRA.SAFTPT.Classes.DataSetTasks.DTTasksRow oTask = dtTasks.NewDTTasksRow();
            oTask.Action = sAction;
            // New tasks start Pending with empty text fields, so the grid and the error filter never
            // read null values.
            oTask.StatusCode = EnumStatusCode.Pending.GetHashCode();
            oTask.Status = "";
            oTask.Message = "";
            oTask.TaskID = idTask;
            oTask.Sql = "";
            oTask.File = "";
            oTask.TableName = "";
            oTask.TaskType = (int)EnumWizardTaskType.None;

            return oTask;
        }

        /// <summary>
        /// Processar as tarefas no processamento do ficheiro de resposta
        /// </summary>
        private void ProcessResultProcessTasks()
        {
            // enumStatus carries the last task's result past the loop; an Error there skips the
            // follow-up tasks.
            EnumStatusCode enumStatus = EnumStatusCode.Pending;
            int iCompleted = 0;
            int iCountResponse = 0, iCountResponseError = 0;
            foreach (OBROTRA.SAFTPT.Classes.DataSetTasks.DTTasksRow oTask in dtTasks.Rows)
            {
                // A row with TaskID 0 or below is never run.
                if (oTask.TaskID > 0)
                {
                    // ProcessSetTaskStart marks the row as started. For IDs 1 to 4, its returned
                    // status is overwritten by the task's own result in the switch.
                    enumStatus = ProcessSetTaskStart(oTask);

                    switch (oTask.TaskID)
                    {
                        #region 1 - Carregar ficheiro de documentos de transporte

                        case 1:
                            enumStatus = ProcessResultLoadAuditFile();
                            break;

                        #endregion

                        #region 2 - Verifica NIF da Empresa e do ficheiro

                        case 2:
                            enumStatus = ProcessResultCheckNIF();
                            break;

                        #endregion

                        #region 3 - Carregar ficheiro resultado da submissão

                        case 3:
                            enumStatus = ProcessResultLoadSAFTResponse();
                            break;

                        #endregion

                        #region 4 - Verifica se nº respostas corresponde ao nº de documentos

                        case 4:
                            // The counts of accepted and rejected responses come out here, and
                            // they decide which of tasks 5 and 6 are added.
                            enumStatus = ProcessResultResponseMatchAuditFile(out iCountResponse, out iCountResponseError);
                            break;
                        #endregion

                    }

                    // Terminar tarefa
                    iCompleted = ProcessSetTaskFinish(enumStatus, iCompleted, oTask);

                    // The first failing task is logged to the report, with its ID as the order and
                    // its action as the location. The loop then stops, so later checks never run
                    // after a failure.
                    if (enumStatus == EnumStatusCode.Error)
                    {
                        ReportMessage oReportMessage = new ReportMessage();
                        oReportMessage.Order = oTask.TaskID;
                        oReportMessage.Message = oTask.Message;
                        oReportMessage.Local = oTask.Action;
                        lstReportMessage.Add(oReportMessage);
                        break;
                    }


                }
            }

            if (enumStatus != EnumStatusCode.Error)
            {
                // With no responses of either kind, no further tasks are added and the run goes
                // straight to the summary.
                if (iCountResponse > 0 || iCountResponseError > 0)
                {
                    if (iCountResponse > 0)
                    {
                        dtTasks.AddDTTasksRow(AddDTTasksRow("Importar códigos de " + iCountResponse + " respostas com sucesso", 5));
                        // Each count is parsed from its stored value and incremented. For example,
                        // the 4 initial tasks plus both follow-up tasks give a Total of 6.
                        TaskCounts["Remaining"] = int.Parse(TaskCounts["Remaining"].ToString()) + 1;
                        TaskCounts["Total"] = int.Parse(TaskCounts["Total"].ToString()) + 1;
                    }

                    if (iCountResponseError > 0)
                    {
                        dtTasks.AddDTTasksRow(AddDTTasksRow("Registar dados de " + iCountResponseError + " respostas com erro", 6));
                        TaskCounts["Remaining"] = int.Parse(TaskCounts["Remaining"].ToString()) + 1;
                        TaskCounts["Total"] = int.Parse(TaskCounts["Total"].ToString()) + 1;
                    }
                    // DoEvents lets the grid show the new rows before they run.
                    Application.DoEvents();

                    // This second pass covers the whole table but acts only on the rows just
                    // appended, those with IDs above 4. No rows are added inside this loop.
                    foreach (OBROTRA.SAFTPT.Classes.DataSetTasks.DTTasksRow oTask in dtTasks.Rows)
                    {
                        if (oTask.TaskID > 4)
                        {
                            enumStatus = ProcessSetTaskStart(oTask);

                            switch (oTask.TaskID)
                            {
                                #region 5 - Importar códigos do resultado

                                case 5:
                                    enumStatus = ProcessResultSucess(oTask);
                                    break;

                                #endregion

                                #region 6 - Registar dados dos documentos de saída

                                case 6:
                                    enumStatus = ProcessResultError(oTask);
                                    break;

                                #endregion

                            }

                            // Terminar tarefa
                            iCompleted = ProcessSetTaskFinish(enumStatus, iCompleted, oTask);
                            // A failing follow-up task stops the rest. Unlike the first pass, this
                            // loop adds nothing to lstReportMessage itself.
                            if (enumStatus == EnumStatusCode.Error)
                            {
                                break;
                            }
                        }
                    }

                }
            }

            // SetResumeEnd runs whether or not a task failed, so the summary always closes the
            // run.
            SetResumeEnd();
            Application.DoEvents();
        }

        /// <summary>
        /// Registar os dados dos documentos cuja resposta devolveu erro
        /// </summary>
        private EnumStatusCode ProcessResultError(OBROTRA.SAFTPT.Classes.DataSetTasks.DTTasksRow drTask)
        {
            // eSc starts as Pending, becomes Success on the first registered document and turns to
            // Error for good once any document fails. iCountOk and iCountNok feed the running task
            // message.
            EnumStatusCode eSc = EnumStatusCode.Pending;
            int iCountOk = 0,
                iCountNok = 0; 

            try
            {
                // Shows the total number of errors before processing starts; the message is
                // rewritten after each error.
                drTask.Message = string.Format("Erros: {0} - Registados: {1}", fileResponse.Error.Length.ToString(), iCountOk.ToString(), iCountNok.ToString());

                Application.DoEvents();

                // The submitted SAF-T file is reloaded with line information, so that XML nodes
                // can be matched to the line numbers the response reports.
                var xDocTest = System.Xml.Linq.XDocument.Load(txtFolder.Text, System.Xml.Linq.LoadOptions.SetLineInfo);
                
                foreach (ErrorType errorInfo in fileResponse.Error)
                {
                    string sDocumentNumber = string.Empty;
                    string type = string.Empty;
                    // Cleared for each error, so that any failure note appended below belongs to
                    // this document's update only.
                    sTaskReportMessage = string.Empty;
                    ReportMessage oReportMessage = new ReportMessage();
                    oReportMessage.Order = drTask.TaskID;
                    oReportMessage.Message = errorInfo.ErrorMessage;

                    // An error with line number 0 and a hyphen carries the document number before
                    // the hyphen, and is recorded with type -100. For example, "GT A/12 - Invalid"
                    // has its hyphen at index 8, so Substring(0, 7) yields "GT A/12" and drops the
                    // space before the hyphen.
                    if (errorInfo.LineNumber == 0 && errorInfo.ErrorMessage.Contains("-"))
                    {
                        sDocumentNumber = errorInfo.ErrorMessage.Substring(0, errorInfo.ErrorMessage.IndexOf('-') - 1);
                        type = "-100";
                    }
                    else
                    {
                        // Other errors are located by line and recorded with type -200. All nodes
                        // starting on the reported line are gathered, and the last one is used.
                        type = "-200";
                        var xC = xDocTest.DescendantNodes().Select((node) => new { node = node, lineInfo = (IXmlLineInfo)node }).Where((e) => e.lineInfo.LineNumber == errorInfo.LineNumber).Select((e) => e.node);

                        if (xC != null)
                        {
                            // LastOrDefault returns null when no node starts on that line, which
                            // sends the error to the fallback search below.
                            var last = xC.LastOrDefault();

                            #region Procura identificadores dos documentos na estrutura XML

                            if (last != null)
                            {
                                // Walks up from the node's parent to the enclosing StockMovement
                                // and takes the first DocumentNumber inside it. The outer loop
                                // stops once a number is found.
                                foreach (var x in last.Parent.Ancestors())
                                {
                                    var el = (System.Xml.Linq.XElement)x;

                                    if (el.Name.LocalName == "StockMovement")
                                    {
                                        foreach (var y in el.Descendants())
                                        {
                                            var el2 = (System.Xml.Linq.XElement)y;

                                            if (el2.Name.LocalName == "DocumentNumber")
                                            {
                                                sDocumentNumber = el2.Value;
                                                break;
                                            }
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(sDocumentNumber))
                                        break;
                                }
                            }

                            #endregion

                            #region Caso de não ter obtido o DocumentNumber pela propriedade Parent, percorre o ficheiro até ao Error.LineNumber

                            if ((last == null) || (string.IsNullOrEmpty(sDocumentNumber)))
                            {
                                var xDocumentNumbersElements = xDocTest
                                    .Descendants(System.Xml.Linq.XName.Get("DocumentNumber", "urn:OECD:StandardAuditFile-Tax:PT_1.02_01"))
                                    .Select((node) => node);

                                System.Xml.Linq.XElement xDocumentNumberElementFound = null;
                                foreach (var x in xDocumentNumbersElements)
                                {
                                    IXmlLineInfo xLineInfo = (IXmlLineInfo)x;

                                    if (xLineInfo.LineNumber <= errorInfo.LineNumber)
                                        xDocumentNumberElementFound = x;
                                    else if (xLineInfo.LineNumber > errorInfo.LineNumber)
                                        break;
                                }

                                // If every DocumentNumber lies after the error line, nothing is
                                // found and sDocumentNumber stays empty.
                                if (xDocumentNumberElementFound != null)
                                {
                                    sDocumentNumber = xDocumentNumberElementFound.Value;
                                }
                            }

                            #endregion

                        }
                    }

                    #region Actualiza tabelas das faturas

                    // The document number is matched against the StockMovement documents loaded
                    // from the SAF-T file, and only the first match is updated.
                    IEnumerable<SourceDocumentsMovementOfGoodsStockMovement> oStockMovementDocuments = fileMovementGoods.SourceDocuments.MovementOfGoods.StockMovement.Where(doc => doc.DocumentNumber == sDocumentNumber);

                    if (oStockMovementDocuments != null && oStockMovementDocuments.Count() > 0)
                    {
                        SourceDocumentsMovementOfGoodsStockMovement sourceDocMovimentRow1 = oStockMovementDocuments.First();

                        // The update receives an empty code, the error type and the response
                        // message, tagged as reported via SAF-T. Any result other than Success
                        // marks the document as failed and appends the update's note to the report
                        // message.
                        if (ProcessResultDocMovementUpdate(sourceDocMovimentRow1, "", type, errorInfo.ErrorMessage + " (Comunicado por SAFT)") != EnumStatusCode.Success)
                        {
                            oReportMessage.Message = oReportMessage.Message + " (" + sTaskReportMessage + ")";
                            eSc = EnumStatusCode.Error;
                            iCountNok++;
                        }
                        else
                        {
                            iCountOk++;
                            // The status becomes Success only when no earlier document failed;
                            // Error is never downgraded.
                            if (eSc != EnumStatusCode.Error)
                                eSc = EnumStatusCode.Success;
                        } 

                        // Local is written as HTML for the report: the document number, the system
                        // entry date, then a customer or supplier label, depending on which
                        // identifier the movement carries.
                        oReportMessage.Local = sourceDocMovimentRow1.DocumentNumber + "<br>";
                        oReportMessage.Local += sourceDocMovimentRow1.SystemEntryDate.ToString() + "<br>";
                        if (sourceDocMovimentRow1.ItemElementName == ItemChoiceType.CustomerID)
                        {
                            oReportMessage.Local += "Cliente: ";
                        }
                        else
                        {
                            oReportMessage.Local += "Fornecedor: ";
                        }
                        oReportMessage.Local += sourceDocMovimentRow1.Item;
                    }
                    else
                    {
                        // When no document matches, the report shows the response's line number
                        // instead, and the error counts as a failure.
                        oReportMessage.Message += " (Não foi encontrado o documento no ficheiro SAFT)";
                        oReportMessage.Local = "Linha:" + errorInfo.LineNumber;

                        eSc = EnumStatusCode.Error;
                        iCountNok++;
                    }

                    #endregion

                    // Every error yields exactly one report entry, whether or not its document was
                    // found.
                    lstReportMessage.Add(oReportMessage);

                    // This is a running summary. For example, 5 errors with 3 registered and 1
                    // failed so far reads "Erros: 5 - Registados: 3 - Falhas: 1".
                    sTaskReportMessage = string.Format("Erros: {0} - Registados: {1}", fileResponse.Error.Length.ToString(), iCountOk.ToString());
                    if (iCountNok > 0)
                        sTaskReportMessage += " - Falhas: " + iCountNok.ToString();
                    
                    // Updating the row message and calling DoEvents lets the grid show progress
                    // after each error.
                    drTask.Message = sTaskReportMessage;
                    Application.DoEvents();

                } // For Each erro no ficheiro

            }
            catch (Exception ex)
            {
                // Any exception, such as an unreadable SAF-T file, ends the task as Error with the
                // exception text.
                eSc = EnumStatusCode.Error;
                sTaskReportMessage = "Erro registar pedidos falhados: " + ex.Message;
            }

            // Even when every rejected document was registered, the task ends as Warning, because
            // those documents still have no AT code; the message points the user to the report.
            if (eSc != EnumStatusCode.Error)
            {
                eSc = EnumStatusCode.Warning;
                sTaskReportMessage = "Dados registados com sucesso. Deverá mandar gerar relatório para consultar informação dos documentos para os quais não foi obtido código da AT.";
            }


            return eSc;
        }
        #endregion

        #endregion

    }
}
