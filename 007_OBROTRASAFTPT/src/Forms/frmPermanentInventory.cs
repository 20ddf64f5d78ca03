/*
 * Lets the user list the inventory for a date, export it, assign a category to ticked products,
 * and post stock adjustments and new average costs, all on one UltraGrid bound to the shared
 * DataSet dsTmp. Data is either preset by the caller and used in the Shown handler, or fetched by
 * btnList; both paths run SetGridEnventoryProperties, DataInventoryAddColumns and
 * DisplayInventoryData in that order. Tab changes call InventoryEnableEdit to set which columns
 * are visible and editable, and cell edits pass through AfterCellUpdate, which derives Acerto and
 * ticks rows. The flags bBindingInventory and bOnSelectUnselectAll and the marker
 * ColumnStartAction keep counters and cascades from firing during bulk writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using OBROTRA.BusinessEntities.Documento;
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.BusinessEntities.Produto;
using OBROTRA.ExceptionHandling;
using OBROTRA.Util;
using OBROTRA.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace OBROTRA.SAFTPT.Forms
{
    /// <summary>
    /// Form with three tab pages (listing, stock adjustment, category) that share one grid. Each
    /// tab change reconfigures that grid instead of switching to another control, so any new column
    /// must be handled in DisplayInventoryData and in both branches of InventoryEnableEdit.
    /// </summary>
    public class frmPermanentInventory : OBROTRAXtraFormBase
    {
        /// <summary>
        /// Inventory data read and written by every method here. The grid binds to its first table,
        /// and the columns DataInventoryAddColumns adds (Seleccionar, Existente, Acerto, Custo,
        /// ECustoMedio) hold the user's edits. A caller may set it before showing the form;
        /// LoadInventory replaces it with a fresh query result and drops any edits held in the old
        /// one.
        /// </summary>
        public DataSet dsTmp;
        /// <summary>
        /// Set by the caller together with dsTmp. When both are set, the Shown handler binds that
        /// data and opens the tab for "STOCK" or "CATEGORY". Any other non-empty value binds the
        /// data and leaves the listing tab selected, and an empty value skips the preset path
        /// entirely.
        /// </summary>
        public string ActionType = string.Empty;

        /// <summary>
        /// Data do documento de Inventário
        /// </summary>
        public DateTime InventoryDate {
            // Reads and writes the picker itself, so a value set before showing the form is the
            // date LoadInventory queries, the base for the stock tab's proposed issue date (one
            // day earlier) and the day SetInventoryAtDate stamps on new average costs.
            get { return dtpInventoryDate.Value; }
            set { dtpInventoryDate.Value = value; }
        }

        /// <summary>
        /// True only while DisplayInventoryData binds and configures the grid. SetVisibleRegisters
        /// and the FilterRow handler return at once while it is set, so label refreshes raised
        /// during the rebind are skipped.
        /// </summary>
        private bool bBindingInventory = false;
        /// <summary>
        /// True only while SelectUnselectAll writes Seleccionar row by row. SetSelectedRegisters,
        /// the Seleccionar case of AfterCellUpdate and its Custo/ECustoMedio case skip their work
        /// while it is set, and the selected count is computed once after the loop instead of once
        /// per row.
        /// </summary>
        private bool bOnSelectUnselectAll = false;
        /// <summary>
        /// Holds "Seleccionar" while grdInvetorySetCurrentRowValues writes a row's Existente,
        /// Acerto and Custo cells. AfterCellUpdate checks it so those writes do not tick
        /// Seleccionar again on a row that is being unticked. Several methods reset it to empty
        /// when the grid mode or selection changes.
        /// </summary>
        private string ColumnStartAction;
        /// <summary>
        /// Three-state switch for the category tab: null and true both show tbpCategory, false
        /// hides it. CheckProductCategory sets it to true when some product has an empty category
        /// and to false only while it is still null, so an earlier true survives later checks;
        /// btnApply_Click forces false before rechecking.
        /// </summary>
        public bool? bAllowUpdateProductCategory = null;

        /// <summary>
        /// Grid strings are translated before any data exists; the data itself is bound later,
        /// either in the Shown handler or by btnList.
        /// </summary>
        public frmPermanentInventory()
        {
            InitializeComponent();
            UltraWinControlsTranslate();

            // The default carries the current time of day, not midnight; SetInventoryAtDate later
            // adds the current time of day on top of this value.
            dtpInventoryDate.Value = DateTime.Now;
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Runs the preset path only when a caller supplied both dsTmp and ActionType: the grid is
        /// configured and bound to that data without querying, the stock tab is enabled, the
        /// category tab follows bAllowUpdateProductCategory, and the tab named by ActionType is
        /// selected. Without both values the form waits for btnList.
        /// </summary>
        private void frmPermanentInventory_Shown(object sender, EventArgs e)
        {
            if (dsTmp == null ||
                String.IsNullOrEmpty(ActionType))
                return;

            //Mostra mensagem de "A carregar os dados"
            lblWait.Visible = true;
            Cursor = Cursors.WaitCursor;

            SuspendLayout();
            // DoEvents lets the wait label and cursor paint before the grid work below blocks the
            // UI thread.
            Application.DoEvents();

            // Order matters: filters and permissions are reset first, and the extra columns must
            // exist in the table before binding, because DisplayInventoryData addresses them by
            // key and a missing key throws.
            SetGridEnventoryProperties();
            DataInventoryAddColumns();
            DisplayInventoryData();

            grdInventory.Visible = true;

            //Esconde mensagem e assinala "A carregar os dados"
            lblWait.Visible = false;

            ResumeLayout();
            Application.DoEvents();

            //Habilita tabpage "Acerto Existencias"
            tbpStock.PageEnabled = true;

            //Mostra a tabpage "Indicar Categoria" se é permitida a actualização da categoria dos produtos
            if (!this.bAllowUpdateProductCategory.HasValue ||
                this.bAllowUpdateProductCategory.Value)
                tbpCategory.PageVisible = true;
            else
                tbpCategory.PageVisible = false;

            Application.DoEvents();
            
            //Selecciona tabpage em função da acção activa
            if (ActionType == "STOCK")
                tbHeaderActions.SelectedTabPage = tbpStock;
            else if (ActionType == "CATEGORY")
                tbHeaderActions.SelectedTabPage = tbpCategory;

            Application.DoEvents();
            this.Cursor = Cursors.Default;

            // The total comes from the table, not the grid, so it ignores the grid filter; the
            // visible and selected counters are the filtered figures.
            SetTotalRegisters();
            ResumeLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reconfigures the shared grid for the chosen tab. The listing tab is read-only with
        /// export; the other two show the selection column, the counters and the select buttons.
        /// The category tab pre-filters rows with a blank category, and the stock tab loads
        /// suppliers and proposes an issue date one day before the inventory date. Also called
        /// directly with null arguments after a category or stock update to rebuild the current
        /// tab's layout after a reload.
        /// </summary>
        private void tbHeaderActions_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            //Mostra mensagem de "A carregar os dados"
            lblWait.Visible = true;

            // Resuming and suspending around DoEvents lets the pending paint, including the wait
            // label, happen before the grid is hidden and reconfigured.
            ResumeLayout();
            Application.DoEvents();
            SuspendLayout();

            // The grid stays hidden while its columns and filters change; the finally block shows
            // it again and refreshes the visible count even if a step throws.
            grdInventory.Visible = false;

            try
            {
                if (tbHeaderActions.SelectedTabPage == tbpInventory)
                {
                    btnSelectAll.Visible = btnUnSelect.Visible = lblSelected.Visible = btnApplyCurrentValues.Visible = false;
                    btnExportar.Visible = true;
                    // Leaving the edit tabs clears the category filter, makes every cell read-only
                    // and hides the stock columns.
                    InventoryEnableEdit(false);
                }
                else
                {
                    btnSelectAll.Visible = btnUnSelect.Visible = lblSelected.Visible = true;
                    btnExportar.Visible = false;

                    // The selected count is refreshed first; InventoryEnableEdit(true) then
                    // unticks every row that passes the filter through SelectUnselectAll(false),
                    // so no selection carries over from the previous tab.
                    SetSelectedRegisters();
                    InventoryEnableEdit(true);

                    if (tbHeaderActions.SelectedTabPage == tbpCategory)
                    {
                        // Two Equals conditions joined with Or keep only rows whose
                        // ProductCategory is empty or a single space, so the category tab opens on
                        // the products that still need one.
                        grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();
                        grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Add(FilterComparisionOperator.Equals, string.Empty);
                        grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Add(FilterComparisionOperator.Equals, " ");
                        grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].LogicalOperator = FilterLogicalOperator.Or;


                        // With 0 or 1 visible rows after filtering, for example when every product
                        // already has a category, the filter is removed again and the whole list
                        // is shown.
                        if (grdInventory.Rows.VisibleRowCount <= 1)
                            grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();
                        // The category list is built only the first time the tab is opened.
                        LoadCategory();
                        btnApplyCurrentValues.Visible = false;
                    }
                    else if (tbHeaderActions.SelectedTabPage == tbpStock)
                    {
                        btnExportar.Visible = false;
                        // Suppliers are queried only while the combo has no DataSource; a failed
                        // or empty query leaves it unbound, so the next visit to this tab queries
                        // again.
                        LoadSuppliers();
                        // Example: an inventory date of day 10 at 09:00 proposes day 9 at 09:00,
                        // which passes UpdateStockQuantity's rule that the issue date must not be
                        // later than the inventory date.
                        dtpIssueDate.Value = dtpInventoryDate.Value.AddDays(-1);
                        btnApplyCurrentValues.Visible = true;
                        // Stock adjustments work across all categories, so the blank-category
                        // filter left by the other tab is removed.
                        grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();
                    }
                 }
            }
            finally
            {
                grdInventory.Visible = true;

                //Assinala registos visiveis
                SetVisibleRegisters();

                //Esconde mensagem e assinala "A carregar os dados"
                lblWait.Visible = false;

                Cursor = Cursors.Default;
                ResumeLayout();
            }
        }

        /// <summary>
        /// Switches the grid between read-only listing (false) and editing (true). Editing turns on
        /// AllowUpdate and the Seleccionar column and tints the columns DisplayInventoryData
        /// disabled; on the stock tab it shows Existente, Acerto, Custo and ECustoMedio and hides
        /// code, group and family, while on the category tab it does the reverse. Both modes end
        /// with ColumnStartAction cleared, and editing also unticks every row that passes the
        /// filter.
        /// </summary>
        private void InventoryEnableEdit(bool bEnable)
        {
            SuspendLayout();

            //Enable/disable Column
            grdInventory.DisplayLayout.Bands[0].Columns["Seleccionar"].Hidden = !bEnable;

            if (bEnable)
            {
                //Enable editing Column
                grdInventory.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;

                //Desactive all read only
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].CellAppearance.BackColor = Color.GhostWhite;

                // Only the stock tab shows the quantity and cost columns; the else branch is the
                // category tab, which restores the listing columns and the default colour of
                // ProductCategory.
                if (tbHeaderActions.SelectedTabPage == tbpStock)
                {
                    grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellAppearance.BackColor = Color.GhostWhite;
                    grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Hidden = true; 
                    grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Hidden = true;
                    grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Hidden = true;

                    //Enable/disable Columns
                    grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Hidden = false;
                    grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Hidden = false;
                    grdInventory.DisplayLayout.Bands[0].Columns["Custo"].Hidden = false;
                    grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].Hidden = false;
                }
                else
                {
                    grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellAppearance.ResetBackColor();
                    grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Hidden = false;
                    grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Hidden = false;
                    grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Hidden = false;

                    //Enable/disable Columns
                    grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Hidden = true;
                    grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Hidden = true;
                    grdInventory.DisplayLayout.Bands[0].Columns["Custo"].Hidden = true;
                    grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].Hidden = true;
                }

                ResumeLayout();

                //Assinala registos visiveis
                if (grdInventory.Rows.VisibleRowCount <= 1)
                    grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();

                // Clears the selection with the new column layout already applied;
                // SelectUnselectAll returns at once when no visible row is ticked.
                SuspendLayout();
                SelectUnselectAll(false);
                ResumeLayout();
            }
            else
            {
                // Listing mode drops the category filter and all editing, then restores default
                // colours and the column set DisplayInventoryData established.
                grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();
                grdInventory.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;

                //Default background color
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].CellAppearance.ResetBackColor();

                //Enable/disable Columns
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Hidden = false;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Hidden = false;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Hidden = false;

                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].Hidden = true;
            }

            ResumeLayout();
            // Any leftover cascade marker is cleared on every mode change so the next edit starts
            // from a clean state.
            ColumnStartAction = string.Empty;
        }

        /// <summary>
        /// Fills the category combo once with fixed keys 1 to 5 plus a blank entry under key -1.
        /// UpdateProducCategory rejects any key of 0 or less, so the blank entry counts as no
        /// category chosen.
        /// </summary>
        private void LoadCategory()
        {
            if (cboCategories.DataSource == null)
            { 
                cboCategories.DisplayMember = "Value";
                cboCategories.ValueMember = "Key";

                List<KeyValuePair<int, string>> dataSource = new List<KeyValuePair<int, string>>();
                dataSource.Add(new KeyValuePair<int, string>(-1, " "));
                dataSource.Add(new KeyValuePair<int, string>(1, "M - Mercadorias"));
                dataSource.Add(new KeyValuePair<int, string>(2, "P - Matérias-primas, subsidiárias e de consumo"));
                dataSource.Add(new KeyValuePair<int, string>(3, "A - Produtos acabados e intermédios"));
                dataSource.Add(new KeyValuePair<int, string>(4, "S - Subprodutos, desperdícios e refugos"));
                dataSource.Add(new KeyValuePair<int, string>(5, "T - Produtos e trabalhos em curso"));
                
                cboCategories.DataSource = dataSource;
            }
        }

        /// <summary>
        /// Binds the supplier combo once to the rows returned by
        /// EntityBusinessRules.SupplierGetAllKG, with a blank row added through
        /// DBUtils.AddBlankRow, displaying Nome and storing FornecedorID. Errors are published and
        /// the combo stays unbound.
        /// </summary>
        private void LoadSuppliers()
        {
            if (cboSuppliers.DataSource == null)
            {
                DataView suppliers = null;
                cboSuppliers.DisplayMember = @"Nome";
                cboSuppliers.ValueMember = @"FornecedorID";

                //Get suppliers from database
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    DataSet ds = EntityBusinessRules.SupplierGetAllKG();

                    // The blank row is added only when the query returned rows; with none,
                    // suppliers stays null and the user is told to create a supplier first.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DBUtils.AddBlankRow(ds, "Nome", "FornecedorID");
                        suppliers = ds.Tables[0].DefaultView;
                    }

                    Application.DoEvents();
                    this.Cursor = Cursors.Default;
                }
                catch(Exception ex)
                {
                    this.Cursor = Cursors.Default;
                    ExceptionManager.Publish("Ocorreu um erro ao carregar os dados dos Fornecedores.", ex);
                    return;
                }

                // Returning here leaves DataSource null, which is what makes the next visit to the
                // stock tab query again.
                if (suppliers==null || suppliers.Count == 0)
                {
                    ShowUserInputInformation("Não existem Fornecedores." + Environment.NewLine + "Tem que criar pelo menos um Fornecedoer para poder efectuar acerto de Stock.");
                    return;
                }
                   
                cboSuppliers.DataSource = suppliers;

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reloads the inventory for the chosen date, enables the stock tab and runs
        /// CheckProductCategory, which warns and sets bAllowUpdateProductCategory when some product
        /// lacks a category. The category tab's visibility then follows that flag. A failed load
        /// returns before any of this, leaving the tabs as they were.
        /// </summary>
        private void btnList_Click(object sender, EventArgs e)
        {
            if (!LoadInventory())
                return;

            btnExportar.Visible = true;

            //Habilita tabpage "Acerto Existencias"
            tbpStock.PageEnabled = true;

            // Only the flag this sets matters here; it decides whether the category tab is shown
            // below.
            this.CheckProductCategory();
            Application.DoEvents();
            
            ResumeLayout();
            grdInventory.Visible = true;

            //Mostra a tabpage "Indicar Categoria" se é permitida a actualização da categoria dos produtos
            if (!this.bAllowUpdateProductCategory.HasValue ||
                this.bAllowUpdateProductCategory.Value)
                tbpCategory.PageVisible = true;
            else
                tbpCategory.PageVisible = false;
         }

        /// <summary>
        /// Queries ProdutoBusinessRules.GetInventory for the picker's date into dsTmp, adds the
        /// edit columns and rebinds the grid. Returns true only when all three steps finish;
        /// otherwise the error is published and false is returned, and dsTmp may already hold the
        /// new result if the failure came after the query. The finally block always refreshes the
        /// total count and clears ColumnStartAction.
        /// </summary>
        private bool LoadInventory()
        {
            bool bReturn = false;

            try
            {
                //Mostra mensagem de "A carregar os dados"
                lblWait.Visible = true;

                this.Cursor = Cursors.WaitCursor;

                SuspendLayout();
                Application.DoEvents();
                
                // Resetting grid properties before the query clears all column filters, so a
                // category filter from an earlier tab does not apply to the new data.
                SetGridEnventoryProperties();
                ResumeLayout();
                
                SuspendLayout();

                // Replaces the shared DataSet; values typed into the old one's edit columns are
                // discarded.
                dsTmp = ProdutoBusinessRules.GetInventory(dtpInventoryDate.Value);
                DataInventoryAddColumns();
                DisplayInventoryData();

                //Esconde mensagem e assinala "A carregar os dados"
                lblWait.Visible = false;
                
                this.Cursor = Cursors.Default;

                bReturn = true;
            }
            catch (Exception ex)
            {
                //Esconde mensagem e assinala "A carregar os dados"
                lblWait.Visible = false;

                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao carregar os dados de Inventário.", ex);
            }
            finally
            {
                ColumnStartAction = string.Empty;
                SetTotalRegisters();
                ResumeLayout();
            }

            return bReturn;
        }

        /// <summary>
        /// Adds the editable columns to dsTmp's first table and skips any that already exist, so it
        /// can run again on the same DataSet. On the first pass every query column is made
        /// read-only first, so only the added columns accept edits. The two guards are separate: a
        /// table that already has Seleccionar but not Custo still receives Custo and ECustoMedio.
        /// Seleccionar and ECustoMedio default to false, the numeric columns to 0.
        /// </summary>
        private void DataInventoryAddColumns()
        {
            if (!dsTmp.Tables[0].Columns.Contains("Seleccionar"))
            {
                //Set all current columns as readonly
                foreach (DataColumn dataColumn in dsTmp.Tables[0].Columns)
                    dataColumn.ReadOnly = true;

                DataColumn dcSeleccionar = new DataColumn("Seleccionar", typeof(Boolean));
                dcSeleccionar.DefaultValue = false;
                dcSeleccionar.ReadOnly = false;
                dcSeleccionar.Caption = "Sel.";
                dsTmp.Tables[0].Columns.Add(dcSeleccionar);
                
                DataColumn dcExistente = new DataColumn("Existente", typeof(decimal));
                dcExistente.DefaultValue = 0.00;
                dcExistente.ReadOnly = false;
                dcExistente.Caption = "Existente";
                dsTmp.Tables[0].Columns.Add(dcExistente);

                DataColumn dcAcerto = new DataColumn("Acerto", typeof(decimal));
                dcAcerto.DefaultValue = 0.00;
                dcAcerto.ReadOnly = false;
                dcAcerto.Caption = "Acerto";
                dsTmp.Tables[0].Columns.Add(dcAcerto);
            }

            if (!dsTmp.Tables[0].Columns.Contains("Custo"))
            {
                DataColumn dcCusto = new DataColumn("Custo", typeof(decimal));
                dcCusto.DefaultValue = 0.00;
                dcCusto.ReadOnly = false;
                dcCusto.Caption = "Custo Unitário";
                dsTmp.Tables[0].Columns.Add(dcCusto);

                DataColumn dcECustoMedio = new DataColumn("ECustoMedio", typeof(bool));
                dcECustoMedio.DefaultValue = false;
                dcECustoMedio.ReadOnly = false;
                dcECustoMedio.Caption = "É Custo Médio?";
                dsTmp.Tables[0].Columns.Add(dcECustoMedio);
            }
        }

        /// <summary>
        /// Binds the grid to dsTmp's first table through a new BindingSource and sets captions,
        /// widths, alignment, formats, input masks and column order by key. Every query column must
        /// be present under the keys used below, or the lookup throws; the finally block still
        /// shows the grid and clears bBindingInventory. The added columns start hidden, and
        /// InventoryEnableEdit reveals them per tab.
        /// </summary>
        private void DisplayInventoryData()
        {
            try
            {
                // The table is named explicitly so the binding source, and therefore the grid,
                // lists that table's rows.
                BindingSource bsInventory = new BindingSource(dsTmp, dsTmp.Tables[0].TableName);

                bBindingInventory = true;
                grdInventory.Visible = false;
                grdInventory.DataSource = bsInventory;

                // Captions only change the header text; the keys stay as the query returned them,
                // and every other method addresses columns by key.
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].Header.Caption = "Categoria";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].Header.Caption = "Número";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].Header.Caption = "Descrição";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Header.Caption = "Código";
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].Header.Caption = "Quantidade";
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].Header.Caption = "Unidade";
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Header.Caption = "Grupo";
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Header.Caption = "Família";
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].Header.Caption = "Subfamília";
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].Header.Caption = "Última Compra";
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].Header.Caption = "Custo médio";
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].Header.Caption = "Custo médio Acumulado";
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].Header.Caption = "Valor Global";
 
                // Query columns are Disabled in the grid as well as ReadOnly in the table, so of
                // the visible columns only Seleccionar, Existente, Custo and ECustoMedio can be
                // edited.
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].Width = 60;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].Width = 55;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].Width = 180;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Width = 55;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].Width = 75;
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].Width = 80;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].Width = 60;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Width = 90;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Width = 90;
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].Width = 90;
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].Width = 85;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].Width = 85;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].Width = 85;
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].Width = 90;

                // Seleccionar leads, followed by code, description and type; the stock columns get
                // fixed positions further right so they appear next to each other when shown.
                grdInventory.DisplayLayout.Bands[0].Columns["Seleccionar"].Header.VisiblePosition = 0;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].Header.VisiblePosition = 1;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].Header.VisiblePosition = 2;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].Header.VisiblePosition = 3;
                
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Header.VisiblePosition = 9;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Header.VisiblePosition = 10;
                
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].Header.VisiblePosition = 12;
                grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].Header.VisiblePosition = 13;

                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                // Format "### ##0.00" puts a literal space between the thousands and the rest and
                // keeps two decimals, so 1234.5 is shown as 1 234.50.
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].Format = @"### ##0.00";
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].Format = @"### ##0.00";
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].Format = @"### ##0.00";
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].Format = @"### ##0.00";
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].Format = @"### ##0.00";

                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Format = @"### ##0.00";
                // The input mask accepts up to nine integer digits and two decimals when typing a
                // counted quantity.
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].MaskInput = "nnn,nnn,nnn.nn";
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].CellAppearance.BackColor = Color.LightYellow;

                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Format = @"### ##0.00";
                // Acerto is never typed: AfterCellUpdate and grdInvetorySetCurrentRowValues write
                // it as Existente minus ClosingStockQuantity.
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;

                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].Format = @"### ##0.00";
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].MaskInput = "nnn,nnn,nnn.nn";
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                // LightYellow marks the cells the user fills in on the stock tab: Existente, Custo
                // and ECustoMedio.
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].CellAppearance.BackColor = Color.LightYellow;
                grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].CellAppearance.BackColor = Color.LightYellow;

                // These columns are kept out of the column chooser, so the chooser cannot show
                // them; the edit columns are shown only by InventoryEnableEdit.
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductReference"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["UnidadeID"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;

                // All added columns and the internal ProductReference and UnidadeID columns start
                // hidden; the listing tab never shows them.
                grdInventory.DisplayLayout.Bands[0].Columns["Seleccionar"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductReference"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["UnidadeID"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Custo"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["ECustoMedio"].Hidden = true;
            }
            finally
            {
                // Runs even when a column key was missing above, so the grid is never left hidden
                // and the binding flag never stays set.
                grdInventory.Visible = true;
                bBindingInventory = false;
            }
        }

        /// <summary>
        /// Resets grid-wide behaviour before each load: a filter row defaulting to Contains with
        /// combo operands, row selectors with a column-chooser button, deferred scrolling, a single
        /// band, and no adding, deleting or updating. The last line clears every column filter,
        /// including the blank-category filter.
        /// </summary>
        private void SetGridEnventoryProperties()
        {
            grdInventory.DisplayLayout.Override.SpecialRowSeparator = SpecialRowSeparator.TemplateAddRow;
            grdInventory.DisplayLayout.Override.SpecialRowSeparatorAppearance.BackColor = Color.Silver;

            grdInventory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            grdInventory.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
            grdInventory.DisplayLayout.Override.FilterRowAppearance.BackColor = Color.WhiteSmoke;
            grdInventory.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            grdInventory.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
            grdInventory.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.Combo;

            // The grid's active row is not tied to the binding source's current position, so
            // moving through the grid does not move the BindingSource.
            grdInventory.SyncWithCurrencyManager = false;

            grdInventory.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
            grdInventory.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Both;
            grdInventory.DisplayLayout.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle.Always;
            grdInventory.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
            // Only the top band is displayed, so the grid's Rows collection holds the table's rows
            // directly.
            grdInventory.DisplayLayout.MaxBandDepth = 1;

            grdInventory.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            grdInventory.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            grdInventory.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;

            grdInventory.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
        }

        /// <summary>
        /// Returns false and warns when any row has ProductCategory equal to the empty string, also
        /// setting bAllowUpdateProductCategory to true; otherwise it sets the flag to false only
        /// while it is still null. Missing or empty data returns true without touching the flag.
        /// The filter is applied to the table's DefaultView and cleared on both branches before
        /// returning.
        /// </summary>
        private bool CheckProductCategory()
        {
            if (dsTmp != null && dsTmp.Tables[0].Rows.Count > 0)
            {
                //Verifica se todos os produtos tem 'Categoria' definida
                DataView dvFilter = dsTmp.Tables[0].DefaultView;
                // Matches only an empty string; a single space or a null in ProductCategory does
                // not count here, whereas the category tab's grid filter also matches a single
                // space.
                dvFilter.RowFilter = "ProductCategory = ''";

                //Se existem linhas aviasa
                if (dvFilter.Count > 0)
                {
                    //Assinala para actualizar categoria dos produtos
                    this.bAllowUpdateProductCategory = true;

                    //Avisa utilizador que existem artigos sem 'Categoria'
                    ShowUserInputInformation("Ainda existem produtos sem 'Categoria'." + Environment.NewLine + Environment.NewLine + "Tem que indicar a 'Categoria' dos produtos para poder extrair o inventário.");

                    //Remove filtro e repõe primeira linha
                    dvFilter.RowFilter = string.Empty;

                    return false;
                }
                else
                {
                    //Assinala para nao actualizar categoria dos produtos
                    if (!this.bAllowUpdateProductCategory.HasValue)
                        this.bAllowUpdateProductCategory = false;

                    //Remove filtro e repõe primeira linha
                    dvFilter.RowFilter = string.Empty;
                }
            }

            return true;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            //Select/Unselect all
            SelectUnselectAll(true);
        }

        private void btnUnSelect_Click(object sender, EventArgs e)
        {
            //Select/Unselect all
            SelectUnselectAll(false);
        }

        /// <summary>
        /// Writes bSelect into Seleccionar on every data row that passes the grid filter;
        /// filtered-out rows keep their value. Returns early when there is no data, before the edit
        /// columns exist, or when unselecting while no visible row is ticked. Example: 10 rows with
        /// a filter showing 4 means Select All ticks those 4 and the counter reads 4.
        /// </summary>
        private void SelectUnselectAll(bool bSelect)
        {
            if (dsTmp == null || !dsTmp.Tables[0].Columns.Contains("Seleccionar"))
                return;

            // Unselecting when nothing visible is ticked is a no-op, which saves a full pass of
            // cell writes on every tab switch.
            if (grdInventory.Rows.GetFilteredInNonGroupByRows().ToList().Count(row => Converter.ToBool(row.Cells["Seleccionar"].Value)) == 0 && !bSelect)
                return;

            //Select/Unselect all
            try
            {
                bOnSelectUnselectAll = true;
                this.Cursor = Cursors.WaitCursor;

                //Select All
                SuspendLayout();
                grdInventory.EndUpdate();

                // IsDataRow skips group-by rows, and IsFilteredOut leaves rows hidden by the
                // filter untouched.
                foreach (UltraGridRow row in grdInventory.Rows)
                {
                    if (row.IsDataRow && !row.IsFilteredOut)
                        row.Cells["Seleccionar"].Value = bSelect;
                }

                // Commits the written cell values to dsTmp's rows, which the DataView checks in
                // UpdateStockQuantity read.
                grdInventory.UpdateData();
            }
            finally
            {
                ResumeLayout();

                bOnSelectUnselectAll = false;
                this.Cursor = Cursors.Default;
            }

            if (bSelect)
                SetSelectedRegisters();
            else
                SetSelectedRegisters();

            ColumnStartAction = string.Empty;
        }

        #region Interface Functions

        /// <summary>
        /// Shows the number of rows in dsTmp's first table, or 0 when nothing is loaded.
        /// </summary>
        private void SetTotalRegisters()
        {
            int intTotal = 0;
            if (dsTmp != null && dsTmp.Tables.Count > 0)
                intTotal = dsTmp.Tables[0].Rows.Count;

            lblTotal.Text = "Total de registos = " + intTotal.ToString();
        }

        /// <summary>
        /// Counts ticked rows among those passing the grid filter, so the number changes as the
        /// filter changes; skipped during bulk selection, after which SelectUnselectAll calls it
        /// once.
        /// </summary>
        private void SetSelectedRegisters()
        {
            if (bOnSelectUnselectAll)
                return;

            int intTotal = grdInventory.Rows.GetFilteredInNonGroupByRows().ToList().Count(row => Converter.ToBool(row.Cells["Seleccionar"].Value)); lblSelected.Text = "Seleccionados = " + intTotal.ToString();
        }

        /// <summary>
        /// Shows how many rows pass the filter; skipped while rebinding and while the grid is
        /// hidden, since tab changes hide it during reconfiguration.
        /// </summary>
        private void SetVisibleRegisters()
        {
            if (bBindingInventory)
                return;
            
            if (grdInventory.Visible)
                lblVisible.Text = @"Visíveis = " + grdInventory.Rows.GetFilteredInNonGroupByRows().ToList().Count();
         }
        #endregion

        /// <summary>
        /// Raised as the grid filters rows; both counters are refreshed only when the grid is
        /// visible and not being rebound.
        /// </summary>
        private void grdInventory_FilterRow(object sender, Infragistics.Win.UltraWinGrid.FilterRowEventArgs e)
        {
            if (bBindingInventory)
                return;

            //Somente realiza a acção, caso a grelha esteja visivel.
            if (!grdInventory.Visible)
                return;

            //Assinala registos visiveis
            SetVisibleRegisters();

            //Assinala registos selecionados
            SetSelectedRegisters();
        }
        
        /// <summary>
        /// Row selectors display each row's index number.
        /// </summary>
        private void grdInventory_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectorNumberStyle = Infragistics.Win.UltraWinGrid.RowSelectorNumberStyle.RowIndex;
        }

        /// <summary>
        /// This procedure will translate all UltraCombo elements in the given form
        /// Translating UltraGrid Built-in Phrases (GroupByBoxDefaultPrompt, 
        /// GroupByBoxDefaultPromptSingleBandCardView, ColumnChooserButtonToolTip, ColumnsDialogCaption, FilterClearButtonToolTip_FilterOptimized, 
        /// FilterClearButtonToolTip_FilterCell, FilterClearButtonToolTip_RowSelector, RowFilterDropDownAllItem,                
        /// RowFilterDropDownBlanksItem, RowFilterDropDownCustomItem, RowFilterDropDownEquals, RowFilterDropDownGreaterThan,
        /// RowFilterDropDownGreaterThanOrEqualTo, RowFilterDropDownLessThan, RowFilterDropDownLessThanOrEqualTo, RowFilterDropDownLike, 
        /// RowFilterDropDownMatch, RowFilterDropDownNonBlanksItem, RowFilterDropDownNotEquals, ConfigureColumnOptionsMenu, 
        /// HideColumnsOptionsMenu, SingleBandColumnsDialogCaption, SortedColumns_AlreadySorted, SortedColumns_NotSorted, 
        /// FilterDialogAddConditionButtonText, FilterDialogAndRadio_AccessibleDescription, FilterDialogDeleteButtonText, 
        /// FilterDialogOkButtonNoFiltersText, FilterDialogOkButtonText, FilterDialogOrRadio_AccessibleDescription, 
        /// FilterDialogOrRadioText, FilterDialogTitle, FilterDialogApplyLabelText, FilterDialogAllComboItem, FilterDialogAnyComboItem, 
        /// FilterDialogConditionAddButtonText, FilterDialogConditionDeleteButtonText, RowFilterDropDown_Operator_Contains , RowFilterDropDown_Operator_DoesNotContain, 
        /// RowFilterDropDown_Operator_DoesNotEndWith, RowFilterDropDown_Operator_DoesNotMatch, RowFilterDropDown_Operator_DoesNotStartWith, RowFilterDropDown_Operator_EndsWith, RowFilterDropDown_Operator_Equals, 
        /// RowFilterDropDown_Operator_GreaterThan, RowFilterDropDown_Operator_GreaterThanOrEqualTo, RowFilterDropDown_Operator_LessThan, RowFilterDropDown_Operator_LessThanOrEqualTo, RowFilterDropDown_Operator_Like, RowFilterDropDown_Operator_Match, RowFilterDropDown_Operator_NotEquals, RowFilterDropDown_Operator_NotLike 
        /// RowFilterDropDown_Operator_StartsWith, SummaryFooterCaption_RootRows, GroupByBoxDefaultPromptSingleBandCardView, DeleteMultipleRowsPrompt, 
        /// DeleteRowsMessageTitle, ErrMSgCannotUpdateRecord, ErrMSgEditorValNotValid, DeleteSingleRowPrompt, DataErrorMessageTitle, 
        /// RowFilterDialog_Operator_Contains , RowFilterDialog_Operator_DoesNotContain, RowFilterDialog_Operator_DoesNotEndWith, RowFilterDialog_Operator_DoesNotMatch, RowFilterDialog_Operator_DoesNotStartWith, RowFilterDialog_Operator_EndsWith, RowFilterDialog_Operator_Equals, 
        /// RowFilterDialog_Operator_GreaterThan, RowFilterDialog_Operator_GreaterThanOrEqualTo, RowFilterDialog_Operator_LessThan, RowFilterDialog_Operator_LessThanOrEqualTo, RowFilterDialog_Operator_Like, RowFilterDialog_Operator_Match, RowFilterDialog_Operator_NotEquals, RowFilterDialog_Operator_NotLike, 
        /// RowFilterDialog_Operator_StartsWith and etc.)
        /// </summary>
        private void UltraWinControlsTranslate()
        {
            // Copies each string from ResourcesManager into the grid library's resource customizer
            // under the same key. The customizer is reached through a static property, so these
            // texts apply to every UltraGrid in the process, not only this form's grid.
            ResourcesManager rm = ResourcesManager.Instance;
            Infragistics.Shared.ResourceCustomizer rc = Infragistics.Win.UltraWinGrid.Resources.Customizer;
            
            rc.SetCustomizedString("GroupByBoxDefaultPrompt", rm.GetString("GroupByBoxDefaultPrompt"));
            rc.SetCustomizedString("ColumnChooserButtonToolTip", rm.GetString("ColumnChooserButtonToolTip"));
            rc.SetCustomizedString("ColumnChooserDialogCaption", rm.GetString("ColumnChooserDialogCaption"));
            rc.SetCustomizedString("RowFilterDropDownCustomItem", rm.GetString("RowFilterDropDownCustomItem"));
            rc.SetCustomizedString("RowFilterDropDownBlanksItem", rm.GetString("RowFilterDropDownBlanksItem"));
            rc.SetCustomizedString("RowFilterDropDownNonBlanksItem", rm.GetString("RowFilterDropDownNonBlanksItem"));
            rc.SetCustomizedString("FilterClearButtonToolTip_FilterCell", rm.GetString("FilterClearButtonToolTip_FilterCell"));
            rc.SetCustomizedString("FilterClearButtonToolTip_RowSelector", rm.GetString("FilterClearButtonToolTip_RowSelector"));

            rc.SetCustomizedString("RowFilterDropDown_Operator_Contains", rm.GetString("RowFilterDropDown_Operator_Contains"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Contains", rm.GetString("RowFilterDropDown_Operator_Contains"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotContain", rm.GetString("RowFilterDropDown_Operator_DoesNotContain"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotEndWith", rm.GetString("RowFilterDropDown_Operator_DoesNotEndWith"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotMatch", rm.GetString("RowFilterDropDown_Operator_DoesNotMatch"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_DoesNotStartWith", rm.GetString("RowFilterDropDown_Operator_DoesNotStartWith"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_EndsWith", rm.GetString("RowFilterDropDown_Operator_EndsWith"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Equals", rm.GetString("RowFilterDropDown_Operator_Equals"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_GreaterThan", rm.GetString("RowFilterDropDown_Operator_GreaterThan"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_GreaterThanOrEqualTo", rm.GetString("RowFilterDropDown_Operator_GreaterThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_LessThan", rm.GetString("RowFilterDropDown_Operator_LessThan"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_LessThanOrEqualTo", rm.GetString("RowFilterDropDown_Operator_LessThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Like", rm.GetString("RowFilterDropDown_Operator_Like"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_Match", rm.GetString("RowFilterDropDown_Operator_Match"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_NotEquals", rm.GetString("RowFilterDropDown_Operator_NotEquals"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_NotLike", rm.GetString("RowFilterDropDown_Operator_NotLike"));
            rc.SetCustomizedString("RowFilterDropDown_Operator_StartsWith", rm.GetString("RowFilterDropDown_Operator_StartsWith"));

            rc.SetCustomizedString("RowFilterDropDownAllItem", rm.GetString("RowFilterDropDownAllItem"));
            rc.SetCustomizedString("RowFilterDropDownBlanksItem", rm.GetString("RowFilterDropDownBlanksItem"));
            rc.SetCustomizedString("RowFilterDropDownCustomItem", rm.GetString("RowFilterDropDownCustomItem"));
            rc.SetCustomizedString("RowFilterDropDownEquals", rm.GetString("RowFilterDropDownEquals"));
            rc.SetCustomizedString("RowFilterDropDownGreaterThan", rm.GetString("RowFilterDropDownGreaterThan"));
            rc.SetCustomizedString("RowFilterDropDownGreaterThanOrEqualTo", rm.GetString("RowFilterDropDownGreaterThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDownLessThan", rm.GetString("RowFilterDropDownLessThan"));
            rc.SetCustomizedString("RowFilterDropDownLessThanOrEqualTo", rm.GetString("RowFilterDropDownLessThanOrEqualTo"));
            rc.SetCustomizedString("RowFilterDropDownLike", rm.GetString("RowFilterDropDownLike"));
            rc.SetCustomizedString("RowFilterDropDownMatch", rm.GetString("RowFilterDropDownMatch"));
            rc.SetCustomizedString("RowFilterDropDownNonBlanksItem", rm.GetString("RowFilterDropDownNonBlanksItem"));
            rc.SetCustomizedString("RowFilterDropDownNotEquals", rm.GetString("RowFilterDropDownNotEquals"));

            rc.SetCustomizedString("RowFilterDialogTitlePrefix", rm.GetString("RowFilterDialogTitlePrefix"));
            rc.SetCustomizedString("RowFilterDialogBlanksItem", rm.GetString("RowFilterDialogBlanksItem"));
            rc.SetCustomizedString("RowFilterDialogDBNullItem", rm.GetString("RowFilterDialogDBNullItem"));
            rc.SetCustomizedString("RowFilterDialogEmptyTextItem", rm.GetString("RowFilterDialogEmptyTextItem"));
            rc.SetCustomizedString("RowFilterDialogOperandHeaderCaption", rm.GetString("RowFilterDialogOperandHeaderCaption"));
            rc.SetCustomizedString("RowFilterDialogOperatorHeaderCaption", rm.GetString("RowFilterDialogOperatorHeaderCaption"));

            rc.SetCustomizedString("FilterDialogAddConditionButtonText", rm.GetString("FilterDialogAddConditionButtonText"));
            rc.SetCustomizedString("FilterDialogAndRadio_AccessibleDescription", rm.GetString("FilterDialogAndRadio_AccessibleDescription"));
            rc.SetCustomizedString("FilterDialogDeleteButtonText", rm.GetString("FilterDialogDeleteButtonText"));
            rc.SetCustomizedString("FilterDialogOkButtonNoFiltersText", rm.GetString("FilterDialogOkButtonNoFiltersText"));
            rc.SetCustomizedString("FilterDialogOkButtonText", rm.GetString("FilterDialogOkButtonText"));
            rc.SetCustomizedString("FilterDialogOrRadio_AccessibleDescription", rm.GetString("FilterDialogOrRadio_AccessibleDescription"));
            rc.SetCustomizedString("FilterDialogOrRadioText", rm.GetString("FilterDialogOrRadioText"));
            rc.SetCustomizedString("FilterDialogTitle", rm.GetString("FilterDialogTitle"));
            rc.SetCustomizedString("FilterDialogApplyLabelText", rm.GetString("FilterDialogApplyLabelText"));
            rc.SetCustomizedString("FilterDialogAllComboItem", rm.GetString("FilterDialogAllComboItem"));
            rc.SetCustomizedString("FilterDialogAnyComboItem", rm.GetString("FilterDialogAnyComboItem"));
            rc.SetCustomizedString("FilterDialogConditionAddButtonText", rm.GetString("FilterDialogConditionAddButtonText"));
            rc.SetCustomizedString("FilterDialogConditionDeleteButtonText", rm.GetString("FilterDialogConditionDeleteButtonText"));
            
            rc.SetCustomizedString("SummaryFooterCaption_RootRows", rm.GetString("SummaryFooterCaption_RootRows"));
            rc.SetCustomizedString("GroupByBoxDefaultPromptSingleBandCardView", rm.GetString("GroupByBoxDefaultPromptSingleBandCardView"));
            rc.SetCustomizedString("DeleteMultipleRowsPrompt", rm.GetString("DeleteMultipleRowsPrompt"));
            rc.SetCustomizedString("DeleteRowsMessageTitle", rm.GetString("DeleteRowsMessageTitle"));
            rc.SetCustomizedString("DataErrorCellUpdateUnableToUpdateValue", rm.GetString("DataErrorCellUpdateUnableToUpdateValue"));
            rc.SetCustomizedString("ErrMSgEditorValNotValid", rm.GetString("ErrMSgEditorValNotValid"));
            rc.SetCustomizedString("DeleteSingleRowPrompt", rm.GetString("DeleteSingleRowPrompt"));
            rc.SetCustomizedString("DataErrorMessageTitle", rm.GetString("DataErrorMessageTitle"));
        }

        private void grdInventory_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
        {
            if (this.grdInventory.ActiveCell == null)
            {
                return;
            }

            switch (e.Cell.Column.Key)
            {
                case "Existente":
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Reacts after a committed cell change, only for data rows and only while the row's Acerto
        /// cell is not hidden, which InventoryEnableEdit allows only on the stock tab. Toggling
        /// Seleccionar fills or clears the row's adjustment values; editing Existente recomputes
        /// Acerto and ticks the row; editing Custo or ECustoMedio ticks the row. Errors are
        /// published, not rethrown.
        /// </summary>
        private void grdInventory_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            if (this.grdInventory.ActiveCell == null ||
                e.Cell == null ||
                !e.Cell.Row.IsDataRow)
                return;

            //Somente realiza a acção, caso a grelha esteja visivel.
            if (e.Cell.Row.Cells["Acerto"].Hidden)
                return;

            try
            {
                switch (e.Cell.Column.Key)
                {
                    case "Seleccionar":
                        {
                            // This call sets ColumnStartAction for its duration, so its own cell
                            // writes re-enter this handler without ticking the row again.
                            grdInvetorySetCurrentRowValues(Converter.ToBool(e.Cell.Value), e.Cell.Row);

                            //Assinala registos selecionados
                            if (!bOnSelectUnselectAll)
                                SetSelectedRegisters();

                            break;
                        }
                    case "Existente":
                        {
                            // Example: Existente 12 with ClosingStockQuantity 15 gives Acerto -3,
                            // and Existente 20 gives +5. A null or DBNull Existente sets Acerto to
                            // 0.
                            if (e.Cell.Value != null && e.Cell.Value != DBNull.Value)
                                e.Cell.Row.Cells["Acerto"].Value = decimal.Parse(e.Cell.Value.ToString()) - decimal.Parse(e.Cell.Row.Cells["ClosingStockQuantity"].Value.ToString());
                            else
                                e.Cell.Row.Cells["Acerto"].Value = 0;

                            // Auto-tick is skipped when btnUnSelect's Tag reads "TRUE" or during a
                            // Seleccionar cascade. Ticking here re-enters this handler for
                            // Seleccionar, which fills Custo from AveragePriceLastYear if Custo is
                            // still 0.
                            if (Converter.ToStr(btnUnSelect.Tag) != "TRUE")
                                if (ColumnStartAction != "Seleccionar")
                                    if (!bool.Parse(e.Cell.Row.Cells["Seleccionar"].Value.ToString()))
                                        e.Cell.Row.Cells["Seleccionar"].Value = true;

                            break;
                        }
                    // A cost edit ticks its row unless bulk selection or a Seleccionar cascade is
                    // writing the cell.
                    case "Custo":
                    case "ECustoMedio":
                        {
                            if (!bOnSelectUnselectAll)
                            {
                                //Se não está selecionado selecionar linha
                                if (ColumnStartAction != "Seleccionar")
                                    if (!bool.Parse(e.Cell.Row.Cells["Seleccionar"].Value.ToString()))
                                        e.Cell.Row.Cells["Seleccionar"].Value = true;
                            }

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish("Ocorreu um erro ao actualizar valores na listagem.", ex);
            }        
        }

        /// <summary>
        /// Enter commits the edit, moves to the row below and re-enters edit mode in the same
        /// column, so counted quantities can be typed down a column with the keyboard.
        /// </summary>
        private void grdInventory_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                UltraGridCell activeCell = grdInventory.ActiveCell;
                grdInventory.PerformAction(UltraGridAction.ExitEditMode, false, false);
                grdInventory.PerformAction(UltraGridAction.BelowRow, false, false);
                grdInventory.ActiveCell = grdInventory.ActiveRow.Cells[activeCell.Column];
                e.SuppressKeyPress = true;
                e.Handled = true;
                grdInventory.PerformAction(UltraGridAction.EnterEditMode, false, false);
            }
        }

        /// <summary>
        /// Checking sets ECustoMedio on every ticked row that passes the filter; unchecking clears
        /// ECustoMedio on every top-level row, filtered or not. UpdateData then commits the values
        /// to dsTmp so UpdateStockQuantity's DataView checks see them. The checkbox state is also
        /// read by grdInvetorySetCurrentRowValues for rows ticked later.
        /// </summary>
        private void chkSetNewAvgPrice_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.SuspendLayout();
                grdInventory.EndUpdate();

                if (this.chkSetNewAvgPrice.Checked)
                    grdInventory.Rows.GetFilteredInNonGroupByRows().ToList().ForEach(row =>
                    {
                        if (Converter.ToBool(row.Cells["Seleccionar"].Value))
                            row.Cells["ECustoMedio"].Value = true;
                    });
                else
                    grdInventory.Rows.OfType<UltraGridRow>().ToList().ForEach(row => row.Cells["ECustoMedio"].Value = false);
                
                grdInventory.UpdateData();
            }
            finally
            {
                ResumeLayout();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills or clears one row's adjustment cells when its Seleccionar changes. Ticking keeps
        /// values already typed: Acerto is derived only while it is 0, Custo is copied from
        /// AveragePriceLastYear only while it is 0, and ECustoMedio follows chkSetNewAvgPrice.
        /// Unticking zeroes Existente, Acerto and Custo and clears ECustoMedio. A null row does
        /// nothing.
        /// </summary>
        private void grdInvetorySetCurrentRowValues(bool newValue, UltraGridRow currentRow)
        {
            if (currentRow == null)
                return;

            ColumnStartAction = "Seleccionar";

            if (newValue)
            {
                if (currentRow.Cells["Existente"].Value != null && currentRow.Cells["Existente"].Value != DBNull.Value)
                {
                    // Example: Existente 8 and ClosingStockQuantity 5 with Acerto still 0 gives
                    // Acerto 3; an Acerto already set by an Existente edit is kept.
                    if (decimal.Parse(currentRow.Cells["Acerto"].Value.ToString()) == 0)
                        currentRow.Cells["Acerto"].Value = decimal.Parse(currentRow.Cells["Existente"].Value.ToString()) - decimal.Parse(currentRow.Cells["ClosingStockQuantity"].Value.ToString());
                }
                else
                    currentRow.Cells["Acerto"].Value = 0;

                if (currentRow.Cells["AveragePriceLastYear"].Value != null)
                {
                    // Example: Custo 0 with AveragePriceLastYear 4.75 becomes 4.75, while a Custo
                    // already typed as 5 stays 5.
                    if (decimal.Parse(currentRow.Cells["Custo"].Value.ToString()) == 0)
                        currentRow.Cells["Custo"].Value = decimal.Parse(currentRow.Cells["AveragePriceLastYear"].Value.ToString());
                }
                else
                    currentRow.Cells["Custo"].Value = 0;
 
                if (this.chkSetNewAvgPrice.Checked)
                    currentRow.Cells["ECustoMedio"].Value = true;
            }
            else
            {
                // Clearing these cells raises AfterCellUpdate for Existente, whose auto-tick is
                // held back by ColumnStartAction set above.
                currentRow.Cells["Existente"].Value = 0;
                currentRow.Cells["Acerto"].Value = 0;
                currentRow.Cells["Custo"].Value = 0;
                currentRow.Cells["ECustoMedio"].Value = false;
            }

            ColumnStartAction = string.Empty;
        }

        /// <summary>
        /// A click on a Seleccionar or ECustoMedio checkbox leaves edit mode at once, which commits
        /// the new value and raises AfterCellUpdate without the user moving to another cell.
        /// </summary>
        private void grdInventory_MouseUp(object sender, MouseEventArgs e)
        {
            Infragistics.Win.UIElement elementAtStart = grdInventory.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
            UltraGridCell clickedCell = (UltraGridCell)elementAtStart.GetContext(typeof(UltraGridCell));

            if (clickedCell != null)
            {
                if (clickedCell.Column.Key == "Seleccionar" || clickedCell.Column.Key == "ECustoMedio")
                    grdInventory.PerformAction(UltraGridAction.ExitEditMode);
            }
        }

        #region Categoria

        /// <summary>
        /// After a successful category update, reloads the inventory and rechecks categories
        /// starting from a false flag, so the flag ends true only if products still lack one. In
        /// that case the category tab is selected and its handler called directly; otherwise the
        /// listing tab is shown.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (UpdateProducCategory())
            {
                ShowUserInputInformation("A categoria dos produtos foi guardada com sucesso!");

                // A failed reload stops here; the success message has already been shown and the
                // database update stands.
                if (!this.LoadInventory())
                    return;

                // Resetting to false stops CheckProductCategory's "still null" branch from
                // preserving an old true value.
                this.bAllowUpdateProductCategory = false;
                this.CheckProductCategory();
                if (Converter.ToBool(bAllowUpdateProductCategory))
                {
                    tbHeaderActions.SelectedTabPage = tbpCategory;
                    // Called directly to rebuild the category tab's editing layout and
                    // blank-category filter, which the reload's rebind has reset.
                    this.tbHeaderActions_SelectedPageChanged(null, null);
                }
                else
                    tbHeaderActions.SelectedTabPage = tbpInventory;
            }
        }

        /// <summary>
        /// Builds a ';'-delimited list of ProductCode values from ticked rows that pass the grid
        /// filter and sends it, with the chosen category key, to
        /// ProdutoBusinessRules.UpdateCategoryInClause. Example: ticked codes 12 and 40 give
        /// ";12;40;". Returns false when no category is chosen, no row is ticked or the update
        /// throws, and true otherwise.
        /// </summary>
        private bool UpdateProducCategory()
        {
            int intTotal = 0;
            int idCategory = 0;

            if (!int.TryParse(cboCategories.SelectedValue.ToString(), out idCategory))
                idCategory = 0;

            // Key -1 from the blank entry, or any value that does not parse as a positive integer,
            // is rejected here.
            if (cboCategories.SelectedValue == null ||
                string.IsNullOrEmpty(cboCategories.SelectedValue.ToString()) ||
                idCategory <= 0 
                )
            {
                ShowUserInputInformation("Tem que seleccionar a 'Categoria' que pretende aplicar aos produtos.");
                return false;
            }

            StringBuilder codesBuilder = new StringBuilder();
            codesBuilder.Append(";");
            // Rows are read in grid order; rows hidden by the filter are skipped even when ticked.
            foreach (UltraGridRow row in grdInventory.Rows)
            {
                if (!row.IsDataRow || row.IsFilteredOut)
                    continue;

                if (Converter.ToBool(row.Cells["Seleccionar"].Value))
                {
                    codesBuilder.Append(row.Cells["ProductCode"].Value.ToString());
                    codesBuilder.Append(";");

                    intTotal += 1;
                }

                //Limitar aos devido a tamanho maximo da string
                if (codesBuilder.Length >= 3500)
                {
                    // The length check runs after every row, ticked or not, so the list can pass
                    // 3500 characters by one code and separator before stopping. intTotal is the
                    // number of codes already appended, which is how many products this pass
                    // updates.
                    ShowUserInputInformation("Atingiu o limite de produtos que a aplicação consegue actualizar de uma só vez.\r\n\r\nA aplicação vai prosseguir e aplicar a 'Categoria' seleccionada a " + intTotal.ToString() + " produtos.\r\n\r\nDe seguida deverá repetir esta operação para aplicar a 'Categoria' aos restantes produtos.");
                    break;
                }
            }

            // A list holding only the leading separator means no row was ticked.
            if (codesBuilder.ToString() == ";")
            {
                ShowUserInputInformation("Tem que seleccionar pelo menos um produto para aplicar a 'Categoria'.");
                return false;
            }
          
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ProdutoBusinessRules.UpdateCategoryInClause(idCategory, codesBuilder.ToString());
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao actualizar categoria dos produtos.", ex);
                return false;
            }

            return true;
        }
        #endregion

        #region Action

        /// <summary>
        /// Only a successful adjustment leads to a reload, after which the current tab's handler
        /// rebuilds the editing layout that the rebind reset.
        /// </summary>
        private void btnAdjust_Click(object sender, EventArgs e)
        {
            if (this.UpdateStockQuantity())
                if (this.LoadInventory())
                    this.tbHeaderActions_SelectedPageChanged(null, null);
        }

        /// <summary>
        /// Validates the stock tab, then performs up to two actions: a stock-adjust document for
        /// ticked rows with non-zero Acerto, only when a supplier is chosen, and new average costs
        /// for ticked rows marked ECustoMedio with Existente and Custo above 0. Every check filters
        /// dsTmp's DefaultView, so it counts all table rows regardless of the grid filter, while
        /// the two actions only process rows that pass it. Several checks ask the user to confirm.
        /// </summary>
        private bool UpdateStockQuantity()
        {
            DataView dvFilter = dsTmp.Tables[0].DefaultView;
            int iDocumento = 0;
            int idFornecedor = 0;

            // Convert.ToString turns a null SelectedValue into an empty string, which fails to
            // parse and leaves idFornecedor at 0.
            if (!int.TryParse(Convert.ToString(cboSuppliers.SelectedValue), out idFornecedor))
                idFornecedor = 0;

            // Without a supplier, the run can continue only as a cost-only update, and only when
            // some row has ECustoMedio set and the user confirms.
            if (cboSuppliers.SelectedValue == null ||
                string.IsNullOrEmpty(cboSuppliers.SelectedValue.ToString()) ||
                idFornecedor <= 0)
            {
                //Filtra as linhas marcadas com 'É Custo Médio?'
                dvFilter.RowFilter = "ECustoMedio='true'";
                if (dvFilter.Count == 0)
                {
                    ShowUserInputInformation("Tem que seleccionar um Fornecedor para lançar um documento de 'Actualização de Stock'.");
                    return false;
                }
                else
                {
                    if (ShowUserQuestion("Se pretende acertar existências tem que seleccionar um Fornecedor para seja possível lançar um documento de 'Actualização de Stock'." + Environment.NewLine +
                                        "Caso contrário apenas serão processados os registos marcados com 'É Custo Médio?'" + Environment.NewLine + Environment.NewLine +
                                        "Pretende continuar e registar apenas novo 'Custo Médio'?") == DialogResult.No)
                        return false;
                }
            }

            // The issue date may equal the inventory date but not be later; both pickers' times of
            // day take part in the comparison.
            if (dtpIssueDate.Value > dtpInventoryDate.Value)
            {
                ShowUserInputInformation("A data do documento 'Actualização de Stock' tem ser inferior à data do inventário.");
                return false;
            }

            //Filtra as linhas seleccionadas
            dvFilter.RowFilter = "Seleccionar='true'";

            //Verifica se alguma linha foi seleccionada
            if (dvFilter.Count == 0)
            {
                ShowUserInputInformation("Tem que seleccionar as linhas para as quais pretende acertar existências.");
                return false;
            }

            // Composite products need an extra confirmation; the message warns that adjusting them
            // also changes the stock of the products they are made of.
            dvFilter.RowFilter = "Seleccionar='true' and Tipo='Composto'";
            if (dvFilter.Count > 0)
            {
                if (ShowUserQuestion("Pelo menos uma das linhas que vai acertar é de produto Composto. Note que ao acertar existências de" + Environment.NewLine +
                                     "produtos compostos vai alterar as existências dos produtos simples que os compõe." + Environment.NewLine + Environment.NewLine +
                                     "Pretende continuar?" + Environment.NewLine + Environment.NewLine +
                                     "(Recomendámos que acerte em primeiro apenas os produtos compostos e que verifique as existências" + Environment.NewLine +
                                     "dos produtos simples que forem afectados antes de extrair o Inventário.)") == DialogResult.No)
                    return false;
            }

            // Both checks in this block apply only when a document will be created; a cost-only
            // run skips them.
            if (idFornecedor > 0)
            {
                // This is only a notice. The zero-Acerto rows stay selected; CreateStockAdjust
                // writes no line for them.
                dvFilter.RowFilter = "Seleccionar='true' and Acerto=0";
                if (dvFilter.Count > 0)
                    ShowUserInputInformation("Apenas as linhas com o valor do 'Acerto' diferente de 0 (zero) é que serão incluidas na 'Actualização de Stock'.");

                // Only positive adjustments with zero cost raise this question; a negative Acerto
                // with Custo 0 passes without one.
                dvFilter.RowFilter = "Seleccionar='true' and Acerto>0 and Custo=0";
                if (dvFilter.Count > 0)
                {
                    if (ShowUserQuestion("Pelo menos numa das linhas que vai acertar não tem 'Custo Unitário'." + Environment.NewLine +
                                         "Para efeitos de 'Inventário Permanente' deve valorizar todas as movimentações de stok" + Environment.NewLine + Environment.NewLine +
                                         "Pretende continuar e efectuar acertos com 'Custo Unitário' a zero?") == DialogResult.No)
                        return false;
                }
            }

            //ECustoMedio sem Existente ou Custo então retira seleção
            dvFilter.RowFilter = "Seleccionar='true' and ECustoMedio='true' and (Existente<=0 or Custo<=0)";
            // Confirming does not untick these rows; SetInventoryAtDate's own conditions skip them
            // later.
            if (dvFilter.Count > 0)
            {
                if (ShowUserQuestion("Existem linhas marcados com 'É Custo Médio?' que não têm Existente e/ou não têm 'Custo Unitário'." + Environment.NewLine +
                                    "Se continuar essas linhas não serão registas como 'Custo Médio'." + Environment.NewLine + Environment.NewLine +
                                    "Pretende continuar e registar 'Custo Médio' para as restantes linhas?") == DialogResult.No)
                    return false;
            }

            // Acerto<>0 picks the same rows CreateStockAdjust turns into document lines.
            dvFilter.RowFilter = "Seleccionar='true' and Acerto<>0";

            //Verifica se alguma linha tem 'acerto' diferente de 0
            if (idFornecedor > 0 && dvFilter.Count > 0)
            {
                //Cria documento de Acerto de Existencias
                if (!this.CreateStockAdjust(ref iDocumento, idFornecedor))
                    return false;
            }

            //Actualiza Inventario a Data
            dvFilter.RowFilter = "Seleccionar='true' and Custo>0 and Existente>0 and ECustoMedio='true'";
            // Average costs are registered after the document, so a failed document ends the run
            // before any cost is changed.
            if (dvFilter.Count > 0)
                if (!this.SetInventoryAtDate())
                    return false;

            return true;
        }

        /// <summary>
        /// Calls ProdutoBusinessRules.SetInventoryAtDate with ProductCode, Existente and Custo for
        /// each data row that passes the grid filter, is ticked and marked ECustoMedio, and has
        /// Custo and Existente above 0. An exception stops the loop, so rows already sent stay
        /// recorded and later ones are not; the error is published and false returned.
        /// </summary>
        private bool SetInventoryAtDate()
        {
            DateTime dtDocument;
            DateTime dtNow = DateTime.Now;
            // The stamp is the inventory picker's value plus the current time of day in minutes.
            // Example: a picker at 00:00 and a current time of 14:30 add 870 minutes, giving 14:30
            // on the inventory day; any time already on the picker is added on top.
            dtDocument = dtpInventoryDate.Value.AddMinutes(dtNow.TimeOfDay.TotalMinutes);

            this.Cursor = Cursors.WaitCursor;
            // The wait label's previous text is kept in its Tag and restored on both exit paths.
            lblWait.Tag = lblWait.Text;
            lblWait.Text = "A registar novo 'Custo Médio' à data " + dtpIssueDate.Value.ToString("d") + ", aguarde...";
            lblWait.Visible = true;

            try
            {
                //Se todas as condições cumpridas actualiza custo em inventario permanente na data
                foreach (UltraGridRow row in grdInventory.Rows)
                {
                    if (!row.IsDataRow || row.IsFilteredOut)
                        continue;

                    if (Converter.ToBool(row.Cells["Seleccionar"].Value) &&
                        Converter.ToBool(row.Cells["ECustoMedio"].Value) &&
                        Converter.ToDecimal(row.Cells["Custo"].Value) > 0 &&
                        Converter.ToDecimal(row.Cells["Existente"].Value) > 0
                        )
                        ProdutoBusinessRules.SetInventoryAtDate(Converter.ToInt(row.Cells["ProductCode"].Value), Converter.ToDecimal(row.Cells["Existente"].Value), Converter.ToDecimal(row.Cells["Custo"].Value), dtDocument);
                }

                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao registar novo 'Custo Médio'.", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a document through DocumentoBusinessRules.CriaDocumentoAtDate with type 38, the
        /// chosen supplier, status estadoEMITIDO and the issue date, inserts its lines and then
        /// calls DocumentoBusinessRules.Emite. Each stage has its own catch that restores the wait
        /// label, publishes the error and returns false; nothing here removes a document created
        /// before a later stage fails. At 100 lines the loop stops after a notice, and remaining
        /// rows need another run.
        /// </summary>
        private bool CreateStockAdjust(ref int iProductCount, int idFornecedor)
        {
            int iDocumentID = 0;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                lblWait.Tag = lblWait.Text;
                lblWait.Text = "A criar documento de 'Actualização de Stock', aguarde...";
                lblWait.Visible = true;

                // Values passed as document type and status; the date is the stock tab's issue
                // date, which UpdateStockQuantity has already checked is not after the inventory
                // date.
                const int DocType = 38;
                const int estadoEMITIDO = 2;

                iDocumentID = DocumentoBusinessRules.CriaDocumentoAtDate(DocType, idFornecedor, estadoEMITIDO, dtpIssueDate.Value);

                // An id of 0 or less counts as failure: the wait label is restored and no lines
                // are inserted.
                if (iDocumentID <= 0)
                {
                    lblWait.Visible = false;
                    lblWait.Text = lblWait.Tag.ToString();
                    this.Cursor = Cursors.Default;
                    ShowUserInputWarning("Ocorreu um erro ao criar documento.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao criar documento 'Actualização de Stock'.", ex);
                return false;
            }

            try
            {
                //Cria uma linha do documento por cada linha seleccionada
                foreach (UltraGridRow row in grdInventory.Rows)
                {
                    // Rows hidden by the grid filter are skipped even when ticked, unlike the
                    // DataView counts in UpdateStockQuantity, which see every table row.
                    if (!row.IsDataRow || row.IsFilteredOut)
                        continue;

                    if (Converter.ToBool(row.Cells["Seleccionar"].Value) && Converter.ToDecimal(row.Cells["Acerto"].Value) != 0)
                    {
                        // One document line per selected, visible row with a non-zero Acerto. The quantity is
                        // Acerto converted to double, so its sign carries the direction of the
                        // adjustment, and Custo is passed in both price positions.
                        DocumentoLinhaBusinessRules.Insert(iDocumentID, 1, Converter.ToInt(row.Cells["ProductCode"].Value), 
                                                            row.Cells["ProductReference"].Value.ToString(), row.Cells["ProductDescription"].Value.ToString(),
                                                            Converter.ToInt(row.Cells["UnidadeID"].Value), (double)Converter.ToDecimal(row.Cells["Acerto"].Value), 0, 
                                                            2, Converter.ToDecimal(row.Cells["Custo"].Value),
                                                            1, Converter.ToDecimal(row.Cells["Custo"].Value), 0, -1, 0, 0, -1, string.Empty,
                                                            string.Empty, 0, -1, -1, false, -1, -1
                        );

                        // iProductCount is passed by ref, so the caller's counter also ends up
                        // holding the number of lines written; the limit check below runs after
                        // every row and stops the loop right after the hundredth line.
                        iProductCount += 1;
                    }

                    //Limitar aos 100 devido a tamanho maximo do formulário
                    if (iProductCount >= 100)
                    {
                        ShowUserInputInformation("Atingiu o limite de linhas para um documento 'Actualização de Stock'.\r\n\r\nA aplicação vai prosseguir criando um documento com 100 linhas.\r\n\r\nDe seguida deverá repetir esta operação para aplicar a 'Acertar Existências' dos restantes produtos.");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao criar linhas de 'Actualização de Stock'.", ex);
                return false;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Emite is called only after every line was inserted without an exception.
                DocumentoBusinessRules.Emite(iDocumentID);
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao emitir a 'Actualização de Stock'.", ex);
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Copies the active row's Existente and Custo to every ticked row that passes the filter.
        /// Each Existente write goes through AfterCellUpdate's Existente case, so Acerto is derived
        /// per row from that row's own closing quantity. Example: active row Existente 10 and Custo
        /// 2.5; a ticked row with ClosingStockQuantity 7 ends with Existente 10, Acerto 3 and Custo
        /// 2.5. Does nothing when no row is active.
        /// </summary>
        private void btnApplyCurrentValues_Click(object sender, EventArgs e)
        {
            if (grdInventory.ActiveRow == null)
                return;

            this.Cursor = Cursors.WaitCursor;
            lblWait.Tag = lblWait.Text;
            lblWait.Text = "A aplicar os valores da linha actual às restantes seleccionadas, aguarde...";
            lblWait.Visible = true;

            try
            {
                grdInventory.EndUpdate();

                this.SuspendLayout();

                decimal dExistente = Converter.ToDecimal(grdInventory.ActiveRow.Cells["Existente"].Value);
                decimal dPrice = Converter.ToDecimal(grdInventory.ActiveRow.Cells["Custo"].Value);

                grdInventory.Rows.GetFilteredInNonGroupByRows().ToList().ForEach(row =>
                {
                    if (Converter.ToBool(row.Cells["Seleccionar"].Value))
                    {
                        row.Cells["Existente"].Value = dExistente;
                        row.Cells["Custo"].Value = dPrice;
                    }
                });

                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao aplicar os valores da linha actual às restantes seleccionadas.", ex);
            }
            finally
            {
                // Commits the copied values to dsTmp whether or not the loop failed, so
                // UpdateStockQuantity's DataView checks see them.
                this.grdInventory.UpdateData();
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Proposes a name made of a fixed prefix, the current short date and short time with '-',
        /// '/' and ':' removed, and the .xls extension. Short date and time follow the current
        /// culture, so other separators stay in the name. Exporting happens only when the user
        /// confirms the dialog.
        /// </summary>
        private void btnExportar_Click(object sender, EventArgs e)
        {
            StringBuilder fileName = new StringBuilder();
            fileName.Append("KGInventario2016_");
            fileName.Append(DateTime.Now.ToShortDateString().Replace("-", "").Replace("/", ""));
            fileName.Append(DateTime.Now.ToShortTimeString().Replace(":", ""));
            fileName.Append(".xls");
            saveFileDialog1.FileName = fileName.ToString();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ExportToExcel(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Exports grdInventory through uGrdExcelExporter into a new workbook whose worksheet name
        /// comes from OBROTRAValidator.GetValidWorksheetName applied to the form's title, then
        /// saves it to path. A missing folder gets its own message, and any other exception is
        /// published; success shows the saved path.
        /// </summary>
        private void ExportToExcel(string path)
        {
            this.Cursor = Cursors.WaitCursor;
            lblWait.Tag = lblWait.Text;
            lblWait.Text = "A exportar os dados, aguarde...";
            lblWait.Visible = true;
            Application.DoEvents();
            StringBuilder destPath = new StringBuilder();
            int currentRow = 0;

            this.Cursor = Cursors.WaitCursor;
            destPath.Append(path);
            try
            {
                var wb = new Infragistics.Excel.Workbook();
                var worksheetName = OBROTRAValidator.GetValidWorksheetName(this.Text);
                wb.Worksheets.Add(worksheetName);
                // Export starts at row currentRow (0) and column 0 of the workbook.
                this.uGrdExcelExporter.Export(this.grdInventory, wb, currentRow, 0);
                // When the grid is grouped, the first sheet column is widened to 4000.
                if (this.grdInventory.Rows.IsGroupByRows)
                    wb.Worksheets[0].Columns[0].Width = 4000;
                wb.Save(destPath.ToString());
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ShowUserInputInformation("O ficheiro foi exportado com sucesso para: " + "\r\n" + destPath.ToString());
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ShowUserInputInformation("Ocorreu um erro ao aceder à pasta MAPAS em: " + destPath.ToString());
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao exportar mapa.", ex);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for components needing disposal; InitializeComponent creates it and Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The single grid shared by all three tabs; InventoryEnableEdit changes its columns and
        /// permissions on every tab switch.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid grdInventory;
        /// <summary>
        /// Wait overlay; long operations replace its text temporarily and keep the previous text in
        /// its Tag.
        /// </summary>
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.Button btnApply;
        /// <summary>
        /// Supplier combo bound by LoadSuppliers; its FornecedorID value decides whether
        /// UpdateStockQuantity creates a document.
        /// </summary>
        private System.Windows.Forms.ComboBox cboSuppliers;
        private System.Windows.Forms.Label lblSupplier;
        private System.Windows.Forms.Button btnUnSelect;
        private System.Windows.Forms.Button btnSelectAll;
        /// <summary>
        /// Holds the listing, stock and category pages in that order; the stock page starts
        /// disabled and the category page hidden until data is loaded.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tbHeaderActions;
        private DevExpress.XtraTab.XtraTabPage tbpStock;
        /// <summary>
        /// Issue date of the stock-adjust document; proposed one day before the inventory date on
        /// each visit to the stock tab.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpIssueDate;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Button btnAdjust;
        private DevExpress.XtraTab.XtraTabPage tbpCategory;
        private System.Windows.Forms.Label lblCategory;
        /// <summary>
        /// Category combo filled by LoadCategory with keys -1 and 1 to 5.
        /// </summary>
        private System.Windows.Forms.ComboBox cboCategories;
        private DevExpress.XtraEditors.SplitContainerControl splitPermanentInventory;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private System.Windows.Forms.Button btnClose;
        private DevExpress.XtraTab.XtraTabPage tbpInventory;
        /// <summary>
        /// Inventory date backing InventoryDate; its value drives the query, the proposed issue
        /// date and the average-cost stamp.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpInventoryDate;
        private System.Windows.Forms.Label lblInventoryDate;
        private System.Windows.Forms.Button btnList;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblSelected;
        private System.Windows.Forms.Label lblVisible;
        /// <summary>
        /// When checked, ticking a row also sets its ECustoMedio, and its CheckedChanged handler
        /// sets or clears ECustoMedio in bulk.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkSetNewAvgPrice;
        private System.Windows.Forms.Button btnApplyCurrentValues;
        private System.Windows.Forms.Button btnExportar;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// Exporter used by ExportToExcel to write the grid into a workbook.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter uGrdExcelExporter;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Disposes the component container when disposing is true, then lets the base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a fixed splitter puts the tab strip above, and the grid, wait label
        /// and button panel below. It also wires every grid, button, tab and form event handled
        /// above, including the Shown handler that consumes preset data.
        /// </summary>
        private void InitializeComponent()
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPermanentInventory));
            this.grdInventory = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblWait = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.cboSuppliers = new System.Windows.Forms.ComboBox();
            this.lblSupplier = new System.Windows.Forms.Label();
            this.btnUnSelect = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.tbHeaderActions = new DevExpress.XtraTab.XtraTabControl();
            this.tbpInventory = new DevExpress.XtraTab.XtraTabPage();
            this.dtpInventoryDate = new System.Windows.Forms.DateTimePicker();
            this.lblInventoryDate = new System.Windows.Forms.Label();
            this.btnList = new System.Windows.Forms.Button();
            this.tbpStock = new DevExpress.XtraTab.XtraTabPage();
            this.chkSetNewAvgPrice = new DevExpress.XtraEditors.CheckEdit();
            this.dtpIssueDate = new System.Windows.Forms.DateTimePicker();
            this.lblDate = new System.Windows.Forms.Label();
            this.btnAdjust = new System.Windows.Forms.Button();
            this.tbpCategory = new DevExpress.XtraTab.XtraTabPage();
            this.lblCategory = new System.Windows.Forms.Label();
            this.cboCategories = new System.Windows.Forms.ComboBox();
            this.splitPermanentInventory = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.btnExportar = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblVisible = new System.Windows.Forms.Label();
            this.lblSelected = new System.Windows.Forms.Label();
            this.btnApplyCurrentValues = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.uGrdExcelExporter = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.grdInventory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHeaderActions)).BeginInit();
            this.tbHeaderActions.SuspendLayout();
            this.tbpInventory.SuspendLayout();
            this.tbpStock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetNewAvgPrice.Properties)).BeginInit();
            this.tbpCategory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPermanentInventory)).BeginInit();
            this.splitPermanentInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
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
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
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
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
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
            this.grdInventory.Size = new System.Drawing.Size(1018, 507);
            this.grdInventory.TabIndex = 4;
            this.grdInventory.Text = "grdInventory";
            this.grdInventory.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdInventory_AfterCellUpdate);
            this.grdInventory.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdInventory_InitializeLayout);
            this.grdInventory.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdInventory_BeforeCellUpdate);
            this.grdInventory.FilterRow += new Infragistics.Win.UltraWinGrid.FilterRowEventHandler(this.grdInventory_FilterRow);
            this.grdInventory.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdInventory_KeyUp);
            this.grdInventory.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdInventory_MouseUp);
            // 
            // lblWait
            // 
            this.lblWait.BackColor = System.Drawing.SystemColors.Info;
            this.lblWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblWait.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblWait.Location = new System.Drawing.Point(234, 161);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(478, 46);
            this.lblWait.TabIndex = 66;
            this.lblWait.Text = "A carregar os dados... Aguarde um momento.";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWait.Visible = false;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Location = new System.Drawing.Point(917, 11);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(78, 23);
            this.btnApply.TabIndex = 11;
            this.btnApply.Text = "Aplicar";
            this.btnApply.UseVisualStyleBackColor = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // cboSuppliers
            // 
            this.cboSuppliers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSuppliers.FormattingEnabled = true;
            this.cboSuppliers.Location = new System.Drawing.Point(105, 12);
            this.cboSuppliers.Name = "cboSuppliers";
            this.cboSuppliers.Size = new System.Drawing.Size(295, 21);
            this.cboSuppliers.TabIndex = 16;
            // 
            // lblSupplier
            // 
            this.lblSupplier.AutoSize = true;
            this.lblSupplier.Location = new System.Drawing.Point(11, 16);
            this.lblSupplier.Name = "lblSupplier";
            this.lblSupplier.Size = new System.Drawing.Size(66, 13);
            this.lblSupplier.TabIndex = 12;
            this.lblSupplier.Text = "Fornecedor:";
            // 
            // btnUnSelect
            // 
            this.btnUnSelect.Location = new System.Drawing.Point(106, 8);
            this.btnUnSelect.Name = "btnUnSelect";
            this.btnUnSelect.Size = new System.Drawing.Size(78, 23);
            this.btnUnSelect.TabIndex = 11;
            this.btnUnSelect.Text = "Desmarcar";
            this.btnUnSelect.UseVisualStyleBackColor = true;
            this.btnUnSelect.Visible = false;
            this.btnUnSelect.Click += new System.EventHandler(this.btnUnSelect_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 8);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(78, 23);
            this.btnSelectAll.TabIndex = 11;
            this.btnSelectAll.Text = "Selec. Todos";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Visible = false;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // tbHeaderActions
            // 
            this.tbHeaderActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbHeaderActions.Location = new System.Drawing.Point(0, 0);
            this.tbHeaderActions.Name = "tbHeaderActions";
            this.tbHeaderActions.SelectedTabPage = this.tbpInventory;
            this.tbHeaderActions.ShowHeaderFocus = DevExpress.Utils.DefaultBoolean.True;
            this.tbHeaderActions.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.tbHeaderActions.Size = new System.Drawing.Size(1018, 68);
            this.tbHeaderActions.TabIndex = 67;
            this.tbHeaderActions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbpInventory,
            this.tbpStock,
            this.tbpCategory});
            this.tbHeaderActions.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tbHeaderActions_SelectedPageChanged);
            // 
            // tbpInventory
            // 
            this.tbpInventory.Controls.Add(this.dtpInventoryDate);
            this.tbpInventory.Controls.Add(this.lblInventoryDate);
            this.tbpInventory.Controls.Add(this.btnList);
            this.tbpInventory.Name = "tbpInventory";
            this.tbpInventory.ShowCloseButton = DevExpress.Utils.DefaultBoolean.True;
            this.tbpInventory.Size = new System.Drawing.Size(1012, 40);
            this.tbpInventory.Tag = "";
            this.tbpInventory.Text = "Inventário Permanente";
            // 
            // dtpInventoryDate
            // 
            this.dtpInventoryDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpInventoryDate.Location = new System.Drawing.Point(106, 12);
            this.dtpInventoryDate.Name = "dtpInventoryDate";
            this.dtpInventoryDate.Size = new System.Drawing.Size(84, 21);
            this.dtpInventoryDate.TabIndex = 26;
            this.dtpInventoryDate.Value = new System.DateTime(2016, 1, 1, 0, 0, 0, 0);
            // 
            // lblInventoryDate
            // 
            this.lblInventoryDate.AutoSize = true;
            this.lblInventoryDate.Location = new System.Drawing.Point(23, 16);
            this.lblInventoryDate.Name = "lblInventoryDate";
            this.lblInventoryDate.Size = new System.Drawing.Size(34, 13);
            this.lblInventoryDate.TabIndex = 27;
            this.lblInventoryDate.Text = "Data:";
            // 
            // btnList
            // 
            this.btnList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnList.BackColor = System.Drawing.SystemColors.Control;
            this.btnList.Location = new System.Drawing.Point(917, 11);
            this.btnList.Name = "btnList";
            this.btnList.Size = new System.Drawing.Size(78, 23);
            this.btnList.TabIndex = 25;
            this.btnList.Text = "Listar";
            this.btnList.UseVisualStyleBackColor = false;
            this.btnList.Click += new System.EventHandler(this.btnList_Click);
            // 
            // tbpStock
            // 
            this.tbpStock.Controls.Add(this.chkSetNewAvgPrice);
            this.tbpStock.Controls.Add(this.dtpIssueDate);
            this.tbpStock.Controls.Add(this.lblDate);
            this.tbpStock.Controls.Add(this.btnAdjust);
            this.tbpStock.Controls.Add(this.lblSupplier);
            this.tbpStock.Controls.Add(this.cboSuppliers);
            this.tbpStock.Name = "tbpStock";
            this.tbpStock.PageEnabled = false;
            this.tbpStock.Size = new System.Drawing.Size(1012, 40);
            this.tbpStock.Tag = "";
            this.tbpStock.Text = "Acertar Existências";
            // 
            // chkSetNewAvgPrice
            // 
            this.chkSetNewAvgPrice.Location = new System.Drawing.Point(582, 13);
            this.chkSetNewAvgPrice.Name = "chkSetNewAvgPrice";
            this.chkSetNewAvgPrice.Properties.Caption = "Colocar o 'Custo Unitário' do Acerto como novo 'Custo Médio'.";
            this.chkSetNewAvgPrice.Size = new System.Drawing.Size(308, 19);
            this.chkSetNewAvgPrice.TabIndex = 25;
            this.chkSetNewAvgPrice.CheckedChanged += new System.EventHandler(this.chkSetNewAvgPrice_CheckedChanged);
            // 
            // dtpIssueDate
            // 
            this.dtpIssueDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpIssueDate.Location = new System.Drawing.Point(484, 12);
            this.dtpIssueDate.Name = "dtpIssueDate";
            this.dtpIssueDate.Size = new System.Drawing.Size(77, 21);
            this.dtpIssueDate.TabIndex = 23;
            this.dtpIssueDate.Value = new System.DateTime(2016, 1, 1, 0, 0, 0, 0);
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(433, 16);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(34, 13);
            this.lblDate.TabIndex = 24;
            this.lblDate.Text = "Data:";
            // 
            // btnAdjust
            // 
            this.btnAdjust.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdjust.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdjust.Location = new System.Drawing.Point(917, 11);
            this.btnAdjust.Name = "btnAdjust";
            this.btnAdjust.Size = new System.Drawing.Size(78, 23);
            this.btnAdjust.TabIndex = 17;
            this.btnAdjust.Text = "Acertar";
            this.btnAdjust.UseVisualStyleBackColor = false;
            this.btnAdjust.Click += new System.EventHandler(this.btnAdjust_Click);
            // 
            // tbpCategory
            // 
            this.tbpCategory.Controls.Add(this.btnApply);
            this.tbpCategory.Controls.Add(this.lblCategory);
            this.tbpCategory.Controls.Add(this.cboCategories);
            this.tbpCategory.Name = "tbpCategory";
            this.tbpCategory.PageVisible = false;
            this.tbpCategory.Size = new System.Drawing.Size(1012, 40);
            this.tbpCategory.Tag = "";
            this.tbpCategory.Text = "Indicar Categoria";
            // 
            // lblCategory
            // 
            this.lblCategory.AutoSize = true;
            this.lblCategory.Location = new System.Drawing.Point(11, 16);
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.Size = new System.Drawing.Size(58, 13);
            this.lblCategory.TabIndex = 19;
            this.lblCategory.Text = "Categoria:";
            // 
            // cboCategories
            // 
            this.cboCategories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategories.FormattingEnabled = true;
            this.cboCategories.Location = new System.Drawing.Point(105, 12);
            this.cboCategories.Name = "cboCategories";
            this.cboCategories.Size = new System.Drawing.Size(295, 21);
            this.cboCategories.TabIndex = 20;
            // 
            // splitPermanentInventory
            // 
            this.splitPermanentInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPermanentInventory.Horizontal = false;
            this.splitPermanentInventory.IsSplitterFixed = true;
            this.splitPermanentInventory.Location = new System.Drawing.Point(0, 0);
            this.splitPermanentInventory.Name = "splitPermanentInventory";
            this.splitPermanentInventory.Panel1.Controls.Add(this.tbHeaderActions);
            this.splitPermanentInventory.Panel1.Text = "Panel1";
            this.splitPermanentInventory.Panel2.Controls.Add(this.lblWait);
            this.splitPermanentInventory.Panel2.Controls.Add(this.grdInventory);
            this.splitPermanentInventory.Panel2.Controls.Add(this.panelControl2);
            this.splitPermanentInventory.Panel2.Text = "Panel2";
            this.splitPermanentInventory.Size = new System.Drawing.Size(1018, 616);
            this.splitPermanentInventory.SplitterPosition = 68;
            this.splitPermanentInventory.TabIndex = 8;
            this.splitPermanentInventory.Text = "splitContainerControl1";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.btnExportar);
            this.panelControl2.Controls.Add(this.btnClose);
            this.panelControl2.Controls.Add(this.lblTotal);
            this.panelControl2.Controls.Add(this.lblVisible);
            this.panelControl2.Controls.Add(this.lblSelected);
            this.panelControl2.Controls.Add(this.btnSelectAll);
            this.panelControl2.Controls.Add(this.btnApplyCurrentValues);
            this.panelControl2.Controls.Add(this.btnUnSelect);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 507);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(1018, 36);
            this.panelControl2.TabIndex = 69;
            // 
            // btnExportar
            // 
            this.btnExportar.Location = new System.Drawing.Point(13, 8);
            this.btnExportar.Name = "btnExportar";
            this.btnExportar.Size = new System.Drawing.Size(78, 23);
            this.btnExportar.TabIndex = 11;
            this.btnExportar.Text = "Exportar Todos";
            this.btnExportar.UseVisualStyleBackColor = true;
            this.btnExportar.Visible = false;
            this.btnExportar.Click += new System.EventHandler(this.btnExportar_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoSize = true;
            this.btnClose.Location = new System.Drawing.Point(943, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(67, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Fechar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblTotal
            // 
            this.lblTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(448, 13);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(110, 13);
            this.lblTotal.TabIndex = 27;
            this.lblTotal.Text = " Total de registos = 0";
            // 
            // lblVisible
            // 
            this.lblVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVisible.AutoSize = true;
            this.lblVisible.Location = new System.Drawing.Point(619, 13);
            this.lblVisible.Name = "lblVisible";
            this.lblVisible.Size = new System.Drawing.Size(58, 13);
            this.lblVisible.TabIndex = 27;
            this.lblVisible.Text = "Visíveis= 0";
            // 
            // lblSelected
            // 
            this.lblSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelected.AutoSize = true;
            this.lblSelected.Location = new System.Drawing.Point(733, 13);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(94, 13);
            this.lblSelected.TabIndex = 27;
            this.lblSelected.Text = "Seleccionados = 0";
            this.lblSelected.Visible = false;
            // 
            // btnApplyCurrentValues
            // 
            this.btnApplyCurrentValues.Location = new System.Drawing.Point(205, 8);
            this.btnApplyCurrentValues.Name = "btnApplyCurrentValues";
            this.btnApplyCurrentValues.Size = new System.Drawing.Size(169, 23);
            this.btnApplyCurrentValues.TabIndex = 11;
            this.btnApplyCurrentValues.Text = "Aplicar valores da linha actual";
            this.btnApplyCurrentValues.UseVisualStyleBackColor = true;
            this.btnApplyCurrentValues.Visible = false;
            this.btnApplyCurrentValues.Click += new System.EventHandler(this.btnApplyCurrentValues_Click);
            // 
            // frmPermanentInventory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 616);
            this.Controls.Add(this.splitPermanentInventory);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPermanentInventory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FensatiaGest - Utilitário de Inventário 2016";
            this.Shown += new System.EventHandler(this.frmPermanentInventory_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.grdInventory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHeaderActions)).EndInit();
            this.tbHeaderActions.ResumeLayout(false);
            this.tbpInventory.ResumeLayout(false);
            this.tbpInventory.PerformLayout();
            this.tbpStock.ResumeLayout(false);
            this.tbpStock.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetNewAvgPrice.Properties)).EndInit();
            this.tbpCategory.ResumeLayout(false);
            this.tbpCategory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPermanentInventory)).EndInit();
            this.splitPermanentInventory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
