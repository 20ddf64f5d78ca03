using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using OBROTRA.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using OBROTRA.SAFTPT.Properties;
using System.Xml.Serialization;
using System.Data;

namespace OBROTRA.SAFTPT.Forms {
	public partial class frmMain : FormWizardBase {
		/// <summary>
		/// Designer-generated layout: steps are added in wizard order (period, destination, file
		/// creation, final), so step indexes follow that sequence.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.stepCriarFicheiro = new WizardBase.IntermediateStep();
            this.pnlInventory = new System.Windows.Forms.SplitContainer();
            this.lblWait = new System.Windows.Forms.Label();
            this.grdInventory = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblDataEmissao = new System.Windows.Forms.Label();
            this.dtDataEmissao = new System.Windows.Forms.DateTimePicker();
            this.btnAplicar = new System.Windows.Forms.Button();
            this.btnColapsar = new System.Windows.Forms.Button();
            this.cboCategoria = new System.Windows.Forms.ComboBox();
            this.lblCorrigir = new System.Windows.Forms.Label();
            this.btnUnSelect = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.lblDetails = new System.Windows.Forms.Label();
            this.dgProgress = new System.Windows.Forms.DataGridView();
            this.ColumnImagem = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColumnStatusCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTaskID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAjuda = new System.Windows.Forms.DataGridViewImageColumn();
            this.pnlResumo = new System.Windows.Forms.Panel();
            this.lblCountWarning = new System.Windows.Forms.Label();
            this.lblCountError = new System.Windows.Forms.Label();
            this.lblCountSuccess = new System.Windows.Forms.Label();
            this.lblCountTotal = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblSuccess = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblResume = new System.Windows.Forms.Label();
            this.pbxProgressCircle = new System.Windows.Forms.PictureBox();
            this.imgLstStatus = new System.Windows.Forms.ImageList(this.components);
            this.cboEmpresas = new System.Windows.Forms.ComboBox();
            this.lblEmpresa = new System.Windows.Forms.Label();
            this.stepFinal = new WizardBase.FinishStep();
            this.pnlExtractInventory = new System.Windows.Forms.Panel();
            this.pnlInventoryProgess = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.lblInventoryProcessed = new System.Windows.Forms.Label();
            this.lblInventoryTotal = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.lblInventoryRemain = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblInventoryValidateFile = new System.Windows.Forms.Label();
            this.lblInventoryProcess = new System.Windows.Forms.Label();
            this.pnlDocTransporteResultado = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.btnProcessaResultado = new System.Windows.Forms.Button();
            this.btnFicheiroResultado = new System.Windows.Forms.Button();
            this.txtFicheiroResultado = new System.Windows.Forms.TextBox();
            this.btnRelatorio = new System.Windows.Forms.Button();
            this.lblFinalHeader = new System.Windows.Forms.Label();
            this.lblFinalMensagem = new System.Windows.Forms.Label();
            this.rTxtFinalDicas = new System.Windows.Forms.RichTextBox();
            this.myFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.stepPeriod = new WizardBase.IntermediateStep();
            this.dtpInventario = new System.Windows.Forms.DateTimePicker();
            this.cboFormato = new System.Windows.Forms.ComboBox();
            this.cboPeriodo = new System.Windows.Forms.ComboBox();
            this.rdbAnoAnterior = new System.Windows.Forms.RadioButton();
            this.rbMesAnterior = new System.Windows.Forms.RadioButton();
            this.rdbNaData = new System.Windows.Forms.RadioButton();
            this.rbPeriodo = new System.Windows.Forms.RadioButton();
            this.txtFiscalYear = new System.Windows.Forms.MaskedTextBox();
            this.lblDataFim = new System.Windows.Forms.Label();
            this.lblUltimoPeriodo = new System.Windows.Forms.Label();
            this.lblPeriodo = new System.Windows.Forms.Label();
            this.lblFormato = new System.Windows.Forms.Label();
            this.lblFiscalYear = new System.Windows.Forms.Label();
            this.lblDataInicio = new System.Windows.Forms.Label();
            this.dtpDataFim = new System.Windows.Forms.DateTimePicker();
            this.dtpDataInicio = new System.Windows.Forms.DateTimePicker();
            this.rtbPeriodoRegras = new System.Windows.Forms.RichTextBox();
            this.stepDestinationFolder = new WizardBase.IntermediateStep();
            this.pnlFicheiroResultado = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFileResult = new System.Windows.Forms.Button();
            this.txtFileResult = new System.Windows.Forms.TextBox();
            this.btnFolder = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.lblFolder = new System.Windows.Forms.Label();
            this.lblConnecting = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rdbIntegral = new System.Windows.Forms.RadioButton();
            this.rdbPeriodico = new System.Windows.Forms.RadioButton();
            this.rdbDocTransporte = new System.Windows.Forms.RadioButton();
            this.rdbImportarDocTransporte = new System.Windows.Forms.RadioButton();
            this.oFileDialogResultado = new System.Windows.Forms.OpenFileDialog();
            this.rdbInventario = new System.Windows.Forms.RadioButton();
            this.rdbPermanentInventory = new System.Windows.Forms.RadioButton();
            this.btnProcessResult = new System.Windows.Forms.Button();
            this.btnCorrigirCategoria = new System.Windows.Forms.Button();
            this.btnCorrigirStock = new System.Windows.Forms.Button();
            this.defaultStartStep.SuspendLayout();
            this.defaultIntermediateStep.SuspendLayout();
            this.stepCriarFicheiro.SuspendLayout();
            this.pnlInventory.Panel1.SuspendLayout();
            this.pnlInventory.Panel2.SuspendLayout();
            this.pnlInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdInventory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgProgress)).BeginInit();
            this.pnlResumo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxProgressCircle)).BeginInit();
            this.stepFinal.SuspendLayout();
            this.pnlExtractInventory.SuspendLayout();
            this.pnlInventoryProgess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlDocTransporteResultado.SuspendLayout();
            this.stepPeriod.SuspendLayout();
            this.stepDestinationFolder.SuspendLayout();
            this.pnlFicheiroResultado.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardBase
            // 
            this.WizardBase.BackButtonEnabled = true;
            this.WizardBase.BackButtonVisible = true;
            this.WizardBase.CancelButtonVisible = true;
            this.WizardBase.FinishButtonText = "Concluir";
            this.WizardBase.HelpButtonVisible = true;
            this.WizardBase.NextButtonVisible = true;
            this.WizardBase.Size = new System.Drawing.Size(531, 439);
            this.WizardBase.WizardSteps.Add(this.stepPeriod);
            this.WizardBase.WizardSteps.Add(this.stepDestinationFolder);
            this.WizardBase.WizardSteps.Add(this.stepCriarFicheiro);
            this.WizardBase.WizardSteps.Add(this.stepFinal);
            this.WizardBase.CurrentStepIndexChanged += new System.EventHandler(this.WizardBase_CurrentStepIndexChanged);
            this.WizardBase.FinishButtonClick += new System.EventHandler(this.WizardBase_FinishButtonClick);
            this.WizardBase.NextButtonClick += new WizardBase.WizardNextButtonClickEventHandler(this.WizardBase_NextButtonClick);
            this.WizardBase.BackButtonClick += new WizardBase.WizardClickEventHandler(this.WizardBase_BackButtonClick);
            this.WizardBase.CancelButtonClick += new System.EventHandler(this.WizardBase_CancelButtonClick);
            // 
            // defaultStartStep
            // 
            this.defaultStartStep.Controls.Add(this.lblConnecting);
            this.defaultStartStep.Subtitle = "Este assistente vai ajudá-lo na criação do ficheiro de auditoria SAFT-PT.";
            this.defaultStartStep.Title = "Bem-vindo ao assistente SAFT-PT";
            // 
            // defaultIntermediateStep
            // 
            this.defaultIntermediateStep.Controls.Add(this.rdbPermanentInventory);
            this.defaultIntermediateStep.Controls.Add(this.rdbInventario);
            this.defaultIntermediateStep.Controls.Add(this.rdbImportarDocTransporte);
            this.defaultIntermediateStep.Controls.Add(this.rdbDocTransporte);
            this.defaultIntermediateStep.Controls.Add(this.rdbPeriodico);
            this.defaultIntermediateStep.Controls.Add(this.rdbIntegral);
            this.defaultIntermediateStep.Controls.Add(this.cboEmpresas);
            this.defaultIntermediateStep.Controls.Add(this.label1);
            this.defaultIntermediateStep.Controls.Add(this.lblEmpresa);
            this.defaultIntermediateStep.Subtitle = "Neste passo deverá indicar a empresa a ser exportada.";
            this.defaultIntermediateStep.Title = "Empresa a Exportar";
            // 
            // stepCriarFicheiro
            // 
            this.stepCriarFicheiro.BindingImage = global::OBROTRA.SAFTPT.Properties.Resources.Base02Header;
            this.stepCriarFicheiro.Controls.Add(this.pnlInventory);
            this.stepCriarFicheiro.Controls.Add(this.lblDetails);
            this.stepCriarFicheiro.Controls.Add(this.dgProgress);
            this.stepCriarFicheiro.Controls.Add(this.pnlResumo);
            this.stepCriarFicheiro.Name = "stepCriarFicheiro";
            this.stepCriarFicheiro.Subtitle = "O assistente está a recolher os dados e a criar o ficheiro SAFT-PT. Aguarde por " +
    "favor.";
            this.stepCriarFicheiro.SubtitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.stepCriarFicheiro.Title = "Progresso de criação de ficheiro";
            this.stepCriarFicheiro.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            // 
            // pnlInventory
            // 
            this.pnlInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlInventory.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.pnlInventory.IsSplitterFixed = true;
            this.pnlInventory.Location = new System.Drawing.Point(0, 58);
            this.pnlInventory.Name = "pnlInventory";
            this.pnlInventory.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // pnlInventory.Panel1
            // 
            this.pnlInventory.Panel1.Controls.Add(this.lblWait);
            this.pnlInventory.Panel1.Controls.Add(this.grdInventory);
            // 
            // pnlInventory.Panel2
            // 
            this.pnlInventory.Panel2.Controls.Add(this.lblDataEmissao);
            this.pnlInventory.Panel2.Controls.Add(this.dtDataEmissao);
            this.pnlInventory.Panel2.Controls.Add(this.btnAplicar);
            this.pnlInventory.Panel2.Controls.Add(this.btnColapsar);
            this.pnlInventory.Panel2.Controls.Add(this.cboCategoria);
            this.pnlInventory.Panel2.Controls.Add(this.lblCorrigir);
            this.pnlInventory.Panel2.Controls.Add(this.btnUnSelect);
            this.pnlInventory.Panel2.Controls.Add(this.btnSelectAll);
            this.pnlInventory.Panel2Collapsed = true;
            this.pnlInventory.Panel2MinSize = 50;
            this.pnlInventory.Size = new System.Drawing.Size(531, 341);
            this.pnlInventory.SplitterDistance = 281;
            this.pnlInventory.TabIndex = 6;
            this.pnlInventory.Visible = false;
            // 
            // lblWait
            // 
            this.lblWait.BackColor = System.Drawing.SystemColors.Info;
            this.lblWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblWait.Location = new System.Drawing.Point(150, 110);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(478, 46);
            this.lblWait.TabIndex = 66;
            this.lblWait.Text = "A carregar os dados... Aguarde um momento.";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWait.Visible = false;
            // 
            // grdInventory
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdInventory.DisplayLayout.Appearance = appearance1;
            this.grdInventory.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdInventory.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdInventory.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdInventory.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdInventory.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdInventory.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdInventory.DisplayLayout.MaxColScrollRegions = 1;
            this.grdInventory.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdInventory.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdInventory.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdInventory.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdInventory.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdInventory.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdInventory.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdInventory.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdInventory.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdInventory.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdInventory.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdInventory.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdInventory.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdInventory.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdInventory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdInventory.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdInventory.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdInventory.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdInventory.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdInventory.Location = new System.Drawing.Point(0, 0);
            this.grdInventory.Name = "grdInventory";
            this.grdInventory.Size = new System.Drawing.Size(531, 341);
            this.grdInventory.TabIndex = 4;
            this.grdInventory.Text = "grdInventory";
            this.grdInventory.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdInventory_AfterCellUpdate);
            this.grdInventory.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdInventory_KeyUp);
            this.grdInventory.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdInventory_BeforeCellUpdate);
            // 
            // lblDataEmissao
            // 
            this.lblDataEmissao.AutoSize = true;
            this.lblDataEmissao.Location = new System.Drawing.Point(295, 18);
            this.lblDataEmissao.Name = "lblDataEmissao";
            this.lblDataEmissao.Size = new System.Drawing.Size(33, 13);
            this.lblDataEmissao.TabIndex = 18;
            this.lblDataEmissao.Text = "Data:";
            this.lblDataEmissao.Visible = false;
            // 
            // dtDataEmissao
            // 
            this.dtDataEmissao.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDataEmissao.Location = new System.Drawing.Point(334, 16);
            this.dtDataEmissao.Name = "dtDataEmissao";
            this.dtDataEmissao.Size = new System.Drawing.Size(91, 20);
            this.dtDataEmissao.TabIndex = 17;
            this.dtDataEmissao.Value = new System.DateTime(2015, 1, 21, 0, 0, 0, 0);
            this.dtDataEmissao.Visible = false;
            // 
            // btnAplicar
            // 
            this.btnAplicar.Location = new System.Drawing.Point(441, 14);
            this.btnAplicar.Name = "btnAplicar";
            this.btnAplicar.Size = new System.Drawing.Size(78, 23);
            this.btnAplicar.TabIndex = 11;
            this.btnAplicar.Text = "Aplicar";
            this.btnAplicar.UseVisualStyleBackColor = true;
            this.btnAplicar.Click += new System.EventHandler(this.btnAplicar_Click);
            // 
            // btnColapsar
            // 
            this.btnColapsar.AutoSize = true;
            this.btnColapsar.Location = new System.Drawing.Point(715, 14);
            this.btnColapsar.Name = "btnColapsar";
            this.btnColapsar.Size = new System.Drawing.Size(67, 23);
            this.btnColapsar.TabIndex = 12;
            this.btnColapsar.Text = "Fechar";
            this.btnColapsar.UseVisualStyleBackColor = true;
            this.btnColapsar.Click += new System.EventHandler(this.btnColapsar_Click);
            // 
            // cboCategoria
            // 
            this.cboCategoria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategoria.FormattingEnabled = true;
            this.cboCategoria.Location = new System.Drawing.Point(274, 15);
            this.cboCategoria.Name = "cboCategoria";
            this.cboCategoria.Size = new System.Drawing.Size(151, 21);
            this.cboCategoria.TabIndex = 16;
            // 
            // lblCorrigir
            // 
            this.lblCorrigir.AutoSize = true;
            this.lblCorrigir.Location = new System.Drawing.Point(205, 19);
            this.lblCorrigir.Name = "lblCorrigir";
            this.lblCorrigir.Size = new System.Drawing.Size(55, 13);
            this.lblCorrigir.TabIndex = 12;
            this.lblCorrigir.Text = "Categoria:";
            // 
            // btnUnSelect
            // 
            this.btnUnSelect.Location = new System.Drawing.Point(101, 14);
            this.btnUnSelect.Name = "btnUnSelect";
            this.btnUnSelect.Size = new System.Drawing.Size(78, 23);
            this.btnUnSelect.TabIndex = 11;
            this.btnUnSelect.Text = "Desmarcar";
            this.btnUnSelect.UseVisualStyleBackColor = true;
            this.btnUnSelect.Click += new System.EventHandler(this.btnUnselectAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(17, 14);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(78, 23);
            this.btnSelectAll.TabIndex = 11;
            this.btnSelectAll.Text = "Selec. Todos";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblDetails
            // 
            this.lblDetails.AutoSize = true;
            this.lblDetails.Location = new System.Drawing.Point(12, 128);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(52, 13);
            this.lblDetails.TabIndex = 3;
            this.lblDetails.Text = "Detalhes:";
            // 
            // dgProgress
            // 
            this.dgProgress.AllowUserToAddRows = false;
            this.dgProgress.AllowUserToDeleteRows = false;
            this.dgProgress.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgProgress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgProgress.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgProgress.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnImagem,
            this.ColumnStatusCode,
            this.ColumnAction,
            this.ColumnStatus,
            this.ColumnMessage,
            this.ColumnTaskID,
            this.ColumnAjuda});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgProgress.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgProgress.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgProgress.Location = new System.Drawing.Point(12, 144);
            this.dgProgress.MultiSelect = false;
            this.dgProgress.Name = "dgProgress";
            this.dgProgress.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgProgress.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgProgress.RowHeadersVisible = false;
            this.dgProgress.ShowEditingIcon = false;
            this.dgProgress.Size = new System.Drawing.Size(507, 245);
            this.dgProgress.TabIndex = 2;
            this.dgProgress.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgProgress_DataBindingComplete);
            this.dgProgress.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProgress_CellContentClick);
            // 
            // ColumnImagem
            // 
            this.ColumnImagem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnImagem.Frozen = true;
            this.ColumnImagem.HeaderText = "";
            this.ColumnImagem.Name = "ColumnImagem";
            this.ColumnImagem.ReadOnly = true;
            this.ColumnImagem.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnImagem.Width = 30;
            // 
            // ColumnStatusCode
            // 
            this.ColumnStatusCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnStatusCode.DataPropertyName = "StatusCode";
            this.ColumnStatusCode.Frozen = true;
            this.ColumnStatusCode.HeaderText = "";
            this.ColumnStatusCode.Name = "ColumnStatusCode";
            this.ColumnStatusCode.ReadOnly = true;
            this.ColumnStatusCode.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnStatusCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnStatusCode.Visible = false;
            this.ColumnStatusCode.Width = 5;
            // 
            // ColumnAction
            // 
            this.ColumnAction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnAction.DataPropertyName = "Action";
            this.ColumnAction.HeaderText = "Acção";
            this.ColumnAction.Name = "ColumnAction";
            this.ColumnAction.ReadOnly = true;
            this.ColumnAction.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnAction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnAction.Width = 170;
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnStatus.DataPropertyName = "Status";
            this.ColumnStatus.HeaderText = "Estado";
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.ReadOnly = true;
            this.ColumnStatus.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnStatus.Width = 60;
            // 
            // ColumnMessage
            // 
            this.ColumnMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnMessage.DataPropertyName = "Message";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnMessage.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnMessage.HeaderText = "Mensagem";
            this.ColumnMessage.MinimumWidth = 240;
            this.ColumnMessage.Name = "ColumnMessage";
            this.ColumnMessage.ReadOnly = true;
            this.ColumnMessage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnMessage.Width = 240;
            // 
            // ColumnTaskID
            // 
            this.ColumnTaskID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnTaskID.DataPropertyName = "TaskID";
            this.ColumnTaskID.HeaderText = "TaskID";
            this.ColumnTaskID.Name = "ColumnTaskID";
            this.ColumnTaskID.ReadOnly = true;
            this.ColumnTaskID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnTaskID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnTaskID.Visible = false;
            // 
            // ColumnAjuda
            // 
            this.ColumnAjuda.FillWeight = 80F;
            this.ColumnAjuda.HeaderText = "Ajuda";
            this.ColumnAjuda.Name = "ColumnAjuda";
            this.ColumnAjuda.ReadOnly = true;
            this.ColumnAjuda.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnAjuda.Visible = false;
            this.ColumnAjuda.Width = 50;
            // 
            // pnlResumo
            // 
            this.pnlResumo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlResumo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlResumo.Controls.Add(this.lblCountWarning);
            this.pnlResumo.Controls.Add(this.lblCountError);
            this.pnlResumo.Controls.Add(this.lblCountSuccess);
            this.pnlResumo.Controls.Add(this.lblCountTotal);
            this.pnlResumo.Controls.Add(this.lblWarning);
            this.pnlResumo.Controls.Add(this.lblSuccess);
            this.pnlResumo.Controls.Add(this.lblError);
            this.pnlResumo.Controls.Add(this.lblTotal);
            this.pnlResumo.Controls.Add(this.lblResume);
            this.pnlResumo.Controls.Add(this.pbxProgressCircle);
            this.pnlResumo.Location = new System.Drawing.Point(14, 70);
            this.pnlResumo.Name = "pnlResumo";
            this.pnlResumo.Size = new System.Drawing.Size(505, 52);
            this.pnlResumo.TabIndex = 0;
            // 
            // lblCountWarning
            // 
            this.lblCountWarning.AutoSize = true;
            this.lblCountWarning.Location = new System.Drawing.Point(396, 33);
            this.lblCountWarning.Name = "lblCountWarning";
            this.lblCountWarning.Size = new System.Drawing.Size(13, 13);
            this.lblCountWarning.TabIndex = 9;
            this.lblCountWarning.Text = "0";
            this.lblCountWarning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCountError
            // 
            this.lblCountError.AutoSize = true;
            this.lblCountError.Location = new System.Drawing.Point(396, 9);
            this.lblCountError.Name = "lblCountError";
            this.lblCountError.Size = new System.Drawing.Size(13, 13);
            this.lblCountError.TabIndex = 8;
            this.lblCountError.Text = "0";
            this.lblCountError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCountSuccess
            // 
            this.lblCountSuccess.AutoSize = true;
            this.lblCountSuccess.Location = new System.Drawing.Point(265, 33);
            this.lblCountSuccess.Name = "lblCountSuccess";
            this.lblCountSuccess.Size = new System.Drawing.Size(13, 13);
            this.lblCountSuccess.TabIndex = 7;
            this.lblCountSuccess.Text = "0";
            this.lblCountSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCountTotal
            // 
            this.lblCountTotal.AutoSize = true;
            this.lblCountTotal.Location = new System.Drawing.Point(265, 9);
            this.lblCountTotal.Name = "lblCountTotal";
            this.lblCountTotal.Size = new System.Drawing.Size(13, 13);
            this.lblCountTotal.TabIndex = 6;
            this.lblCountTotal.Text = "0";
            this.lblCountTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Location = new System.Drawing.Point(422, 33);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(33, 13);
            this.lblWarning.TabIndex = 5;
            this.lblWarning.Text = "Aviso";
            // 
            // lblSuccess
            // 
            this.lblSuccess.AutoSize = true;
            this.lblSuccess.Location = new System.Drawing.Point(291, 33);
            this.lblSuccess.Name = "lblSuccess";
            this.lblSuccess.Size = new System.Drawing.Size(48, 13);
            this.lblSuccess.TabIndex = 4;
            this.lblSuccess.Text = "Sucesso";
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.Location = new System.Drawing.Point(422, 9);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(26, 13);
            this.lblError.TabIndex = 3;
            this.lblError.Text = "Erro";
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(291, 9);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(31, 13);
            this.lblTotal.TabIndex = 2;
            this.lblTotal.Text = "Total";
            // 
            // lblResume
            // 
            this.lblResume.AutoSize = true;
            this.lblResume.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResume.Location = new System.Drawing.Point(52, 25);
            this.lblResume.Name = "lblResume";
            this.lblResume.Size = new System.Drawing.Size(0, 13);
            this.lblResume.TabIndex = 1;
            // 
            // pbxProgressCircle
            // 
            this.pbxProgressCircle.Image = global::OBROTRA.SAFTPT.Properties.Resources.ProgressCircle;
            this.pbxProgressCircle.Location = new System.Drawing.Point(21, 12);
            this.pbxProgressCircle.Name = "pbxProgressCircle";
            this.pbxProgressCircle.Size = new System.Drawing.Size(34, 33);
            this.pbxProgressCircle.TabIndex = 0;
            this.pbxProgressCircle.TabStop = false;
            this.pbxProgressCircle.Visible = false;
            this.pbxProgressCircle.Paint += new System.Windows.Forms.PaintEventHandler(this.OnWaitImagePaint);
            // 
            // imgLstStatus
            // 
            this.imgLstStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstStatus.ImageStream")));
            this.imgLstStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLstStatus.Images.SetKeyName(0, "");
            this.imgLstStatus.Images.SetKeyName(1, "");
            this.imgLstStatus.Images.SetKeyName(2, "");
            this.imgLstStatus.Images.SetKeyName(3, "");
            this.imgLstStatus.Images.SetKeyName(4, "");
            // 
            // cboEmpresas
            // 
            this.cboEmpresas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEmpresas.FormattingEnabled = true;
            this.cboEmpresas.Location = new System.Drawing.Point(152, 91);
            this.cboEmpresas.Name = "cboEmpresas";
            this.cboEmpresas.Size = new System.Drawing.Size(276, 21);
            this.cboEmpresas.TabIndex = 3;
            this.cboEmpresas.SelectedIndexChanged += new System.EventHandler(this.cboEmpresas_SelectedIndexChanged);
            // 
            // lblEmpresa
            // 
            this.lblEmpresa.AutoSize = true;
            this.lblEmpresa.Location = new System.Drawing.Point(61, 95);
            this.lblEmpresa.Name = "lblEmpresa";
            this.lblEmpresa.Size = new System.Drawing.Size(51, 13);
            this.lblEmpresa.TabIndex = 2;
            this.lblEmpresa.Text = "Empresa:";
            // 
            // stepFinal
            // 
            this.stepFinal.BackgroundImage = global::OBROTRA.SAFTPT.Properties.Resources.Base03;
            this.stepFinal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.stepFinal.Controls.Add(this.pnlExtractInventory);
            this.stepFinal.Controls.Add(this.pnlDocTransporteResultado);
            this.stepFinal.Controls.Add(this.btnRelatorio);
            this.stepFinal.Controls.Add(this.lblFinalHeader);
            this.stepFinal.Controls.Add(this.lblFinalMensagem);
            this.stepFinal.Controls.Add(this.rTxtFinalDicas);
            this.stepFinal.Name = "stepFinal";
            // 
            // pnlExtractInventory
            // 
            this.pnlExtractInventory.Controls.Add(this.pnlInventoryProgess);
            this.pnlExtractInventory.Controls.Add(this.lblInventoryValidateFile);
            this.pnlExtractInventory.Controls.Add(this.lblInventoryProcess);
            this.pnlExtractInventory.Location = new System.Drawing.Point(0, 80);
            this.pnlExtractInventory.Name = "pnlExtractInventory";
            this.pnlExtractInventory.Size = new System.Drawing.Size(531, 150);
            this.pnlExtractInventory.TabIndex = 13;
            this.pnlExtractInventory.Visible = false;
            // 
            // pnlInventoryProgess
            // 
            this.pnlInventoryProgess.BackColor = System.Drawing.SystemColors.Window;
            this.pnlInventoryProgess.Controls.Add(this.label5);
            this.pnlInventoryProgess.Controls.Add(this.lblInventoryProcessed);
            this.pnlInventoryProgess.Controls.Add(this.lblInventoryTotal);
            this.pnlInventoryProgess.Controls.Add(this.label9);
            this.pnlInventoryProgess.Controls.Add(this.label10);
            this.pnlInventoryProgess.Controls.Add(this.label12);
            this.pnlInventoryProgess.Controls.Add(this.lblInventoryRemain);
            this.pnlInventoryProgess.Controls.Add(this.pictureBox1);
            this.pnlInventoryProgess.Location = new System.Drawing.Point(12, 32);
            this.pnlInventoryProgess.Name = "pnlInventoryProgess";
            this.pnlInventoryProgess.Size = new System.Drawing.Size(505, 52);
            this.pnlInventoryProgess.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(396, 33);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 13);
            this.label5.TabIndex = 9;
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblInventoryProcessed
            // 
            this.lblInventoryProcessed.AutoSize = true;
            this.lblInventoryProcessed.Location = new System.Drawing.Point(310, 21);
            this.lblInventoryProcessed.Name = "lblInventoryProcessed";
            this.lblInventoryProcessed.Size = new System.Drawing.Size(13, 13);
            this.lblInventoryProcessed.TabIndex = 7;
            this.lblInventoryProcessed.Text = "0";
            this.lblInventoryProcessed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblInventoryTotal
            // 
            this.lblInventoryTotal.AutoSize = true;
            this.lblInventoryTotal.Location = new System.Drawing.Point(441, 21);
            this.lblInventoryTotal.Name = "lblInventoryTotal";
            this.lblInventoryTotal.Size = new System.Drawing.Size(13, 13);
            this.lblInventoryTotal.TabIndex = 6;
            this.lblInventoryTotal.Text = "0";
            this.lblInventoryTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(219, 21);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "Processadas:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(57, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(75, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Por processar:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(389, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(34, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Total:";
            // 
            // lblInventoryRemain
            // 
            this.lblInventoryRemain.AutoSize = true;
            this.lblInventoryRemain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInventoryRemain.Location = new System.Drawing.Point(135, 21);
            this.lblInventoryRemain.Name = "lblInventoryRemain";
            this.lblInventoryRemain.Size = new System.Drawing.Size(13, 13);
            this.lblInventoryRemain.TabIndex = 1;
            this.lblInventoryRemain.Text = "0";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::OBROTRA.SAFTPT.Properties.Resources.ProgressCircle;
            this.pictureBox1.Location = new System.Drawing.Point(17, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 33);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblInventoryValidateFile
            // 
            this.lblInventoryValidateFile.AutoSize = true;
            this.lblInventoryValidateFile.Location = new System.Drawing.Point(26, 103);
            this.lblInventoryValidateFile.Name = "lblInventoryValidateFile";
            this.lblInventoryValidateFile.Size = new System.Drawing.Size(225, 13);
            this.lblInventoryValidateFile.TabIndex = 8;
            this.lblInventoryValidateFile.Text = "A validar o ficheiro que foi extraído, aguarde...";
            this.lblInventoryValidateFile.Visible = false;
            // 
            // lblInventoryProcess
            // 
            this.lblInventoryProcess.AutoSize = true;
            this.lblInventoryProcess.Location = new System.Drawing.Point(26, 10);
            this.lblInventoryProcess.Name = "lblInventoryProcess";
            this.lblInventoryProcess.Size = new System.Drawing.Size(225, 13);
            this.lblInventoryProcess.TabIndex = 8;
            this.lblInventoryProcess.Text = "A processar as linhas de inventário, aguarde...";
            // 
            // pnlDocTransporteResultado
            // 
            this.pnlDocTransporteResultado.Controls.Add(this.label3);
            this.pnlDocTransporteResultado.Controls.Add(this.btnProcessaResultado);
            this.pnlDocTransporteResultado.Controls.Add(this.btnFicheiroResultado);
            this.pnlDocTransporteResultado.Controls.Add(this.txtFicheiroResultado);
            this.pnlDocTransporteResultado.Location = new System.Drawing.Point(0, 280);
            this.pnlDocTransporteResultado.Name = "pnlDocTransporteResultado";
            this.pnlDocTransporteResultado.Size = new System.Drawing.Size(531, 116);
            this.pnlDocTransporteResultado.TabIndex = 12;
            this.pnlDocTransporteResultado.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(61, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(116, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Ficheiro com resultado:";
            // 
            // btnProcessaResultado
            // 
            this.btnProcessaResultado.Location = new System.Drawing.Point(217, 77);
            this.btnProcessaResultado.Name = "btnProcessaResultado";
            this.btnProcessaResultado.Size = new System.Drawing.Size(123, 23);
            this.btnProcessaResultado.TabIndex = 10;
            this.btnProcessaResultado.Text = "Processar resultado";
            this.btnProcessaResultado.UseVisualStyleBackColor = true;
            this.btnProcessaResultado.Click += new System.EventHandler(this.btnProcessaResultado_Click);
            // 
            // btnFicheiroResultado
            // 
            this.btnFicheiroResultado.Location = new System.Drawing.Point(366, 36);
            this.btnFicheiroResultado.Name = "btnFicheiroResultado";
            this.btnFicheiroResultado.Size = new System.Drawing.Size(75, 23);
            this.btnFicheiroResultado.TabIndex = 10;
            this.btnFicheiroResultado.Text = "Procurar...";
            this.btnFicheiroResultado.UseVisualStyleBackColor = true;
            this.btnFicheiroResultado.Click += new System.EventHandler(this.btnFicheiroResultado_Click);
            // 
            // txtFicheiroResultado
            // 
            this.txtFicheiroResultado.Location = new System.Drawing.Point(194, 37);
            this.txtFicheiroResultado.Name = "txtFicheiroResultado";
            this.txtFicheiroResultado.Size = new System.Drawing.Size(167, 20);
            this.txtFicheiroResultado.TabIndex = 9;
            // 
            // btnRelatorio
            // 
            this.btnRelatorio.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnRelatorio.Location = new System.Drawing.Point(227, 354);
            this.btnRelatorio.Name = "btnRelatorio";
            this.btnRelatorio.Size = new System.Drawing.Size(113, 28);
            this.btnRelatorio.TabIndex = 11;
            this.btnRelatorio.Text = "Gerar Relatório";
            this.btnRelatorio.UseVisualStyleBackColor = false;
            this.btnRelatorio.Visible = false;
            this.btnRelatorio.Click += new System.EventHandler(this.btnRelatorio_Click);
            // 
            // lblFinalHeader
            // 
            this.lblFinalHeader.AutoSize = true;
            this.lblFinalHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblFinalHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFinalHeader.Location = new System.Drawing.Point(12, 25);
            this.lblFinalHeader.Name = "lblFinalHeader";
            this.lblFinalHeader.Size = new System.Drawing.Size(0, 13);
            this.lblFinalHeader.TabIndex = 1;
            // 
            // lblFinalMensagem
            // 
            this.lblFinalMensagem.Location = new System.Drawing.Point(75, 80);
            this.lblFinalMensagem.Name = "lblFinalMensagem";
            this.lblFinalMensagem.Size = new System.Drawing.Size(444, 42);
            this.lblFinalMensagem.TabIndex = 0;
            // 
            // rTxtFinalDicas
            // 
            this.rTxtFinalDicas.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rTxtFinalDicas.Location = new System.Drawing.Point(78, 123);
            this.rTxtFinalDicas.Name = "rTxtFinalDicas";
            this.rTxtFinalDicas.Size = new System.Drawing.Size(420, 221);
            this.rTxtFinalDicas.TabIndex = 3;
            this.rTxtFinalDicas.Text = "";
            // 
            // stepPeriod
            // 
            this.stepPeriod.BindingImage = global::OBROTRA.SAFTPT.Properties.Resources.Base02Header;
            this.stepPeriod.Controls.Add(this.dtpInventario);
            this.stepPeriod.Controls.Add(this.cboFormato);
            this.stepPeriod.Controls.Add(this.cboPeriodo);
            this.stepPeriod.Controls.Add(this.rdbAnoAnterior);
            this.stepPeriod.Controls.Add(this.rbMesAnterior);
            this.stepPeriod.Controls.Add(this.rdbNaData);
            this.stepPeriod.Controls.Add(this.rbPeriodo);
            this.stepPeriod.Controls.Add(this.txtFiscalYear);
            this.stepPeriod.Controls.Add(this.lblDataFim);
            this.stepPeriod.Controls.Add(this.lblUltimoPeriodo);
            this.stepPeriod.Controls.Add(this.lblPeriodo);
            this.stepPeriod.Controls.Add(this.lblFormato);
            this.stepPeriod.Controls.Add(this.lblFiscalYear);
            this.stepPeriod.Controls.Add(this.lblDataInicio);
            this.stepPeriod.Controls.Add(this.dtpDataFim);
            this.stepPeriod.Controls.Add(this.dtpDataInicio);
            this.stepPeriod.Controls.Add(this.rtbPeriodoRegras);
            this.stepPeriod.Name = "stepPeriod";
            this.stepPeriod.Subtitle = "Neste passo deverá indicar o intervalo de tempo a ser exportado.";
            this.stepPeriod.SubtitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.stepPeriod.Title = "Exercício a Exportar";
            this.stepPeriod.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            // 
            // dtpInventario
            // 
            this.dtpInventario.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpInventario.Location = new System.Drawing.Point(232, 176);
            this.dtpInventario.Name = "dtpInventario";
            this.dtpInventario.Size = new System.Drawing.Size(91, 20);
            this.dtpInventario.TabIndex = 16;
            this.dtpInventario.Visible = false;
            // 
            // cboFormato
            // 
            this.cboFormato.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormato.FormattingEnabled = true;
            this.cboFormato.Location = new System.Drawing.Point(232, 208);
            this.cboFormato.Name = "cboFormato";
            this.cboFormato.Size = new System.Drawing.Size(244, 21);
            this.cboFormato.TabIndex = 15;
            this.cboFormato.SelectedIndexChanged += new System.EventHandler(this.cboFormato_SelectedIndexChanged);
            // 
            // cboPeriodo
            // 
            this.cboPeriodo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPeriodo.FormattingEnabled = true;
            this.cboPeriodo.Location = new System.Drawing.Point(243, 316);
            this.cboPeriodo.Name = "cboPeriodo";
            this.cboPeriodo.Size = new System.Drawing.Size(276, 21);
            this.cboPeriodo.TabIndex = 13;
            this.cboPeriodo.Visible = false;
            this.cboPeriodo.SelectedIndexChanged += new System.EventHandler(this.cboPeriodo_SelectedIndexChanged);
            // 
            // rdbAnoAnterior
            // 
            this.rdbAnoAnterior.Location = new System.Drawing.Point(106, 116);
            this.rdbAnoAnterior.Name = "rdbAnoAnterior";
            this.rdbAnoAnterior.Size = new System.Drawing.Size(138, 17);
            this.rdbAnoAnterior.TabIndex = 12;
            this.rdbAnoAnterior.TabStop = true;
            this.rdbAnoAnterior.Text = "Extrair do ano anterior.";
            this.rdbAnoAnterior.UseVisualStyleBackColor = true;
            this.rdbAnoAnterior.Visible = false;
            this.rdbAnoAnterior.CheckedChanged += new System.EventHandler(this.rdbAnoAnterior_CheckedChanged);
            // 
            // rbMesAnterior
            // 
            this.rbMesAnterior.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbMesAnterior.Checked = true;
            this.rbMesAnterior.Location = new System.Drawing.Point(106, 74);
            this.rbMesAnterior.Name = "rbMesAnterior";
            this.rbMesAnterior.Size = new System.Drawing.Size(138, 17);
            this.rbMesAnterior.TabIndex = 12;
            this.rbMesAnterior.TabStop = true;
            this.rbMesAnterior.Text = "Extrair  mês anterior";
            this.rbMesAnterior.UseVisualStyleBackColor = true;
            this.rbMesAnterior.CheckedChanged += new System.EventHandler(this.rbPeriodoSeguinte_CheckedChanged);
            // 
            // rdbNaData
            // 
            this.rdbNaData.Location = new System.Drawing.Point(106, 176);
            this.rdbNaData.Name = "rdbNaData";
            this.rdbNaData.Size = new System.Drawing.Size(138, 17);
            this.rdbNaData.TabIndex = 11;
            this.rdbNaData.Text = "Extrair à data de:";
            this.rdbNaData.UseVisualStyleBackColor = true;
            this.rdbNaData.Visible = false;
            this.rdbNaData.CheckedChanged += new System.EventHandler(this.rdbNaData_CheckedChanged);
            // 
            // rbPeriodo
            // 
            this.rbPeriodo.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbPeriodo.Location = new System.Drawing.Point(106, 117);
            this.rbPeriodo.Name = "rbPeriodo";
            this.rbPeriodo.Size = new System.Drawing.Size(138, 17);
            this.rbPeriodo.TabIndex = 11;
            this.rbPeriodo.Text = "Extrair um periodo:";
            this.rbPeriodo.UseVisualStyleBackColor = true;
            this.rbPeriodo.CheckedChanged += new System.EventHandler(this.rbPeriodoAnterior_CheckedChanged);
            // 
            // txtFiscalYear
            // 
            this.txtFiscalYear.Location = new System.Drawing.Point(232, 240);
            this.txtFiscalYear.Mask = "0000";
            this.txtFiscalYear.Name = "txtFiscalYear";
            this.txtFiscalYear.Size = new System.Drawing.Size(54, 20);
            this.txtFiscalYear.TabIndex = 10;
            this.txtFiscalYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDataFim
            // 
            this.lblDataFim.AutoSize = true;
            this.lblDataFim.Location = new System.Drawing.Point(132, 182);
            this.lblDataFim.Name = "lblDataFim";
            this.lblDataFim.Size = new System.Drawing.Size(64, 13);
            this.lblDataFim.TabIndex = 8;
            this.lblDataFim.Text = "Data de fim:";
            // 
            // lblUltimoPeriodo
            // 
            this.lblUltimoPeriodo.AutoSize = true;
            this.lblUltimoPeriodo.Location = new System.Drawing.Point(12, 371);
            this.lblUltimoPeriodo.Name = "lblUltimoPeriodo";
            this.lblUltimoPeriodo.Size = new System.Drawing.Size(142, 13);
            this.lblUltimoPeriodo.TabIndex = 9;
            this.lblUltimoPeriodo.Text = "de 2013-01-01 a 2013-01-30";
            this.lblUltimoPeriodo.Visible = false;
            // 
            // lblPeriodo
            // 
            this.lblPeriodo.AutoSize = true;
            this.lblPeriodo.Location = new System.Drawing.Point(10, 358);
            this.lblPeriodo.Name = "lblPeriodo";
            this.lblPeriodo.Size = new System.Drawing.Size(119, 13);
            this.lblPeriodo.TabIndex = 9;
            this.lblPeriodo.Text = "Último periodo extraído:";
            this.lblPeriodo.Visible = false;
            // 
            // lblFormato
            // 
            this.lblFormato.AutoSize = true;
            this.lblFormato.Location = new System.Drawing.Point(132, 212);
            this.lblFormato.Name = "lblFormato";
            this.lblFormato.Size = new System.Drawing.Size(48, 13);
            this.lblFormato.TabIndex = 9;
            this.lblFormato.Text = "Formato:";
            // 
            // lblFiscalYear
            // 
            this.lblFiscalYear.AutoSize = true;
            this.lblFiscalYear.Location = new System.Drawing.Point(132, 244);
            this.lblFiscalYear.Name = "lblFiscalYear";
            this.lblFiscalYear.Size = new System.Drawing.Size(59, 13);
            this.lblFiscalYear.TabIndex = 9;
            this.lblFiscalYear.Text = "Ano Fiscal:";
            // 
            // lblDataInicio
            // 
            this.lblDataInicio.AutoSize = true;
            this.lblDataInicio.Location = new System.Drawing.Point(132, 152);
            this.lblDataInicio.Name = "lblDataInicio";
            this.lblDataInicio.Size = new System.Drawing.Size(77, 13);
            this.lblDataInicio.TabIndex = 7;
            this.lblDataInicio.Text = "Data de início:";
            // 
            // dtpDataFim
            // 
            this.dtpDataFim.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataFim.Location = new System.Drawing.Point(232, 178);
            this.dtpDataFim.Name = "dtpDataFim";
            this.dtpDataFim.Size = new System.Drawing.Size(91, 20);
            this.dtpDataFim.TabIndex = 6;
            this.dtpDataFim.ValueChanged += new System.EventHandler(this.dtpDataFim_ValueChanged);
            // 
            // dtpDataInicio
            // 
            this.dtpDataInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataInicio.Location = new System.Drawing.Point(232, 148);
            this.dtpDataInicio.Name = "dtpDataInicio";
            this.dtpDataInicio.Size = new System.Drawing.Size(91, 20);
            this.dtpDataInicio.TabIndex = 5;
            this.dtpDataInicio.Value = new System.DateTime(2013, 1, 29, 0, 0, 0, 0);
            this.dtpDataInicio.ValueChanged += new System.EventHandler(this.dtpDataInicio_ValueChanged);
            // 
            // rtbPeriodoRegras
            // 
            this.rtbPeriodoRegras.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbPeriodoRegras.Location = new System.Drawing.Point(60, 307);
            this.rtbPeriodoRegras.Name = "rtbPeriodoRegras";
            this.rtbPeriodoRegras.Size = new System.Drawing.Size(416, 89);
            this.rtbPeriodoRegras.TabIndex = 14;
            this.rtbPeriodoRegras.Text = resources.GetString("rtbPeriodoRegras.Text");
            this.rtbPeriodoRegras.Visible = false;
            // 
            // stepDestinationFolder
            // 
            this.stepDestinationFolder.BindingImage = global::OBROTRA.SAFTPT.Properties.Resources.Base02Header;
            this.stepDestinationFolder.Controls.Add(this.pnlFicheiroResultado);
            this.stepDestinationFolder.Controls.Add(this.btnFolder);
            this.stepDestinationFolder.Controls.Add(this.txtFolder);
            this.stepDestinationFolder.Controls.Add(this.lblFolder);
            this.stepDestinationFolder.Name = "stepDestinationFolder";
            this.stepDestinationFolder.Subtitle = "Deverá indicar a pasta para onde devem ser exportados os dados.";
            this.stepDestinationFolder.SubtitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.stepDestinationFolder.Title = "Destino da Exportação";
            this.stepDestinationFolder.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            // 
            // pnlFicheiroResultado
            // 
            this.pnlFicheiroResultado.Controls.Add(this.label2);
            this.pnlFicheiroResultado.Controls.Add(this.btnFileResult);
            this.pnlFicheiroResultado.Controls.Add(this.txtFileResult);
            this.pnlFicheiroResultado.Location = new System.Drawing.Point(0, 182);
            this.pnlFicheiroResultado.Name = "pnlFicheiroResultado";
            this.pnlFicheiroResultado.Size = new System.Drawing.Size(531, 88);
            this.pnlFicheiroResultado.TabIndex = 11;
            this.pnlFicheiroResultado.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(61, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Ficheiro com resultado:";
            // 
            // btnFileResult
            // 
            this.btnFileResult.Location = new System.Drawing.Point(366, 36);
            this.btnFileResult.Name = "btnFileResult";
            this.btnFileResult.Size = new System.Drawing.Size(75, 23);
            this.btnFileResult.TabIndex = 10;
            this.btnFileResult.Text = "Procurar...";
            this.btnFileResult.UseVisualStyleBackColor = true;
            this.btnFileResult.Click += new System.EventHandler(this.btnFileResult_Click);
            // 
            // txtFileResult
            // 
            this.txtFileResult.Location = new System.Drawing.Point(194, 37);
            this.txtFileResult.Name = "txtFileResult";
            this.txtFileResult.Size = new System.Drawing.Size(167, 20);
            this.txtFileResult.TabIndex = 9;
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(366, 140);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(75, 23);
            this.btnFolder.TabIndex = 10;
            this.btnFolder.Text = "Procurar...";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.Location = new System.Drawing.Point(194, 141);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new System.Drawing.Size(167, 20);
            this.txtFolder.TabIndex = 9;
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.Location = new System.Drawing.Point(61, 144);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(126, 13);
            this.lblFolder.TabIndex = 8;
            this.lblFolder.Text = "Pasta destino do ficheiro:";
            // 
            // lblConnecting
            // 
            this.lblConnecting.Location = new System.Drawing.Point(212, 119);
            this.lblConnecting.Name = "lblConnecting";
            this.lblConnecting.Size = new System.Drawing.Size(295, 73);
            this.lblConnecting.TabIndex = 0;
            this.lblConnecting.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(61, 160);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Tipo de ação:";
            // 
            // rdbIntegral
            // 
            this.rdbIntegral.AutoSize = true;
            this.rdbIntegral.Checked = true;
            this.rdbIntegral.Location = new System.Drawing.Point(152, 172);
            this.rdbIntegral.Name = "rdbIntegral";
            this.rdbIntegral.Size = new System.Drawing.Size(161, 17);
            this.rdbIntegral.TabIndex = 4;
            this.rdbIntegral.TabStop = true;
            this.rdbIntegral.Text = "Extrair ficheiro SAFT integral.";
            this.rdbIntegral.UseVisualStyleBackColor = true;
            this.rdbIntegral.CheckedChanged += new System.EventHandler(this.rdbNormal_CheckedChanged);
            // 
            // rdbPeriodico
            // 
            this.rdbPeriodico.AutoSize = true;
            this.rdbPeriodico.Location = new System.Drawing.Point(152, 207);
            this.rdbPeriodico.Name = "rdbPeriodico";
            this.rdbPeriodico.Size = new System.Drawing.Size(190, 17);
            this.rdbPeriodico.TabIndex = 4;
            this.rdbPeriodico.Text = "Extrair ficheiro SAFT de Faturação.";
            this.rdbPeriodico.UseVisualStyleBackColor = true;
            this.rdbPeriodico.CheckedChanged += new System.EventHandler(this.rdbPeriodico_CheckedChanged);
            // 
            // rdbDocTransporte
            // 
            this.rdbDocTransporte.AutoSize = true;
            this.rdbDocTransporte.Location = new System.Drawing.Point(152, 242);
            this.rdbDocTransporte.Name = "rdbDocTransporte";
            this.rdbDocTransporte.Size = new System.Drawing.Size(271, 17);
            this.rdbDocTransporte.TabIndex = 5;
            this.rdbDocTransporte.Text = "Extrair ficheiro SAFT de Documentos de Transporte.";
            this.rdbDocTransporte.UseVisualStyleBackColor = true;
            this.rdbDocTransporte.CheckedChanged += new System.EventHandler(this.rdbDocTransporte_CheckedChanged);
            // 
            // rdbImportarDocTransporte
            // 
            this.rdbImportarDocTransporte.AutoSize = true;
            this.rdbImportarDocTransporte.Location = new System.Drawing.Point(152, 277);
            this.rdbImportarDocTransporte.Name = "rdbImportarDocTransporte";
            this.rdbImportarDocTransporte.Size = new System.Drawing.Size(334, 17);
            this.rdbImportarDocTransporte.TabIndex = 5;
            this.rdbImportarDocTransporte.Text = "Importar resultado da submissão dos  Documentos de Transporte.";
            this.rdbImportarDocTransporte.UseVisualStyleBackColor = true;
            this.rdbImportarDocTransporte.CheckedChanged += new System.EventHandler(this.rdbImportarDocTransporte_CheckedChanged);
            // 
            // oFileDialogResultado
            // 
            this.oFileDialogResultado.Filter = "Ficheiros XML|*.xml";
            // 
            // rdbInventario
            // 
            this.rdbInventario.AutoSize = true;
            this.rdbInventario.Location = new System.Drawing.Point(152, 312);
            this.rdbInventario.Name = "rdbInventario";
            this.rdbInventario.Size = new System.Drawing.Size(159, 17);
            this.rdbInventario.TabIndex = 6;
            this.rdbInventario.Text = "Extrair ficheiro de Inventário.";
            this.rdbInventario.UseVisualStyleBackColor = true;
            this.rdbInventario.CheckedChanged += new System.EventHandler(this.rdbInventario_CheckedChanged);
            // 
            // rdbPermanentInventory
            // 
            this.rdbPermanentInventory.AutoSize = true;
            this.rdbPermanentInventory.Location = new System.Drawing.Point(152, 347);
            this.rdbPermanentInventory.Name = "rdbPermanentInventory";
            this.rdbPermanentInventory.Size = new System.Drawing.Size(159, 17);
            this.rdbPermanentInventory.TabIndex = 7;
            this.rdbPermanentInventory.Text = "Consultar Inventário Permanente.";
            this.rdbPermanentInventory.UseVisualStyleBackColor = true;
            this.rdbPermanentInventory.CheckedChanged += new System.EventHandler(this.rdbPermanentInventory_CheckedChanged);
            // 
            // btnProcessResult
            // 
            this.btnProcessResult.Location = new System.Drawing.Point(204, 208);
            this.btnProcessResult.Name = "btnProcessResult";
            this.btnProcessResult.Size = new System.Drawing.Size(123, 23);
            this.btnProcessResult.TabIndex = 12;
            this.btnProcessResult.Text = "Processar resultado";
            this.btnProcessResult.UseVisualStyleBackColor = true;
            // 
            // btnCorrigirCategoria
            // 
            this.btnCorrigirCategoria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCorrigirCategoria.Location = new System.Drawing.Point(150, 408);
            this.btnCorrigirCategoria.Name = "btnCorrigirCategoria";
            this.btnCorrigirCategoria.Size = new System.Drawing.Size(130, 23);
            this.btnCorrigirCategoria.TabIndex = 2;
            this.btnCorrigirCategoria.Text = "Indicar Categoria";
            this.btnCorrigirCategoria.UseVisualStyleBackColor = true;
            this.btnCorrigirCategoria.Visible = false;
            this.btnCorrigirCategoria.Click += new System.EventHandler(this.btnCorrigirCategoria_Click);
            // 
            // btnCorrigirStock
            // 
            this.btnCorrigirStock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCorrigirStock.Location = new System.Drawing.Point(9, 408);
            this.btnCorrigirStock.Name = "btnCorrigirStock";
            this.btnCorrigirStock.Size = new System.Drawing.Size(130, 23);
            this.btnCorrigirStock.TabIndex = 3;
            this.btnCorrigirStock.Text = "Acertar Existências";
            this.btnCorrigirStock.UseVisualStyleBackColor = true;
            this.btnCorrigirStock.Visible = false;
            this.btnCorrigirStock.Click += new System.EventHandler(this.btnCorrigirStock_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 439);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmMain";
            this.ShowIcon = true;
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assistente de Inventário e SAFT-PT";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.defaultStartStep.ResumeLayout(false);
            this.defaultIntermediateStep.ResumeLayout(false);
            this.defaultIntermediateStep.PerformLayout();
            this.stepCriarFicheiro.ResumeLayout(false);
            this.stepCriarFicheiro.PerformLayout();
            this.pnlInventory.Panel1.ResumeLayout(false);
            this.pnlInventory.Panel2.ResumeLayout(false);
            this.pnlInventory.Panel2.PerformLayout();
            this.pnlInventory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdInventory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgProgress)).EndInit();
            this.pnlResumo.ResumeLayout(false);
            this.pnlResumo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxProgressCircle)).EndInit();
            this.stepFinal.ResumeLayout(false);
            this.stepFinal.PerformLayout();
            this.pnlExtractInventory.ResumeLayout(false);
            this.pnlExtractInventory.PerformLayout();
            this.pnlInventoryProgess.ResumeLayout(false);
            this.pnlInventoryProgess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlDocTransporteResultado.ResumeLayout(false);
            this.pnlDocTransporteResultado.PerformLayout();
            this.stepPeriod.ResumeLayout(false);
            this.stepPeriod.PerformLayout();
            this.stepDestinationFolder.ResumeLayout(false);
            this.stepDestinationFolder.PerformLayout();
            this.pnlFicheiroResultado.ResumeLayout(false);
            this.pnlFicheiroResultado.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
