/*
 * Builds the inventory step of the main wizard form and the stock and category corrections made
 * from it. LoadInventory fetches the stock for the date in dtpInventario into the shared field
 * dsTmp. It adds three writable columns to that data and binds it to a read-only, filterable grid.
 * The two radio buttons set that date. The correction buttons hand the same dsTmp to
 * frmPermanentInventory in a modal dialog and reload the grid when it closes. btnAplicar_Click
 * branches on lblCorrigir.Tag, and UpdateStockQuantity turns the selected, visible grid rows into
 * a stock document of at most 100 lines. LoadCategory and LoadSuppliers take turns filling the one
 * combo cboCategoria, each keeping its list in a field so it is built only once.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using DevExpress.XtraEditors;

using OBROTRA.BusinessEntities;
using OBROTRA.BusinessEntities.Produto;
using OBROTRA.BusinessEntities.Documento;
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.BusinessComponents;
using OBROTRA.ExceptionHandling;
using OBROTRA.Util;
using OBROTRA.Windows.Forms;

#endregion

namespace OBROTRA.SAFTPT.Forms {
    public partial class frmMain : OBROTRA.Windows.Forms.FormWizardBase {

#region Carregar Inventário

        /// <summary>
        /// Shows the wait label and cursor, fetches the data, adds the working columns, binds the
        /// grid and then sets captions, widths, order and visibility. Any exception hides the wait
        /// state again and is published rather than rethrown. The finally block resets
        /// ColumnStartAction whether or not the load succeeded.
        /// </summary>
        private void LoadInventory() {
            try {
                lblWait.Visible = true;
                this.Cursor = Cursors.WaitCursor;
                // Sizes the panel from the form, so an 800x600 form gives a 795x473 panel.
                pnlInventory.Width = this.Width - 5;
                pnlInventory.Height = this.Height - 127;
                // Letting pending layout and paint messages run makes the wait label and cursor
                // appear before the blocking data call starts.
                this.ResumeLayout();
                Application.DoEvents();
                grdInventory.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.FilterRow;
                grdInventory.DisplayLayout.Override.SpecialRowSeparatorAppearance.BackColor = Color.Silver;
                grdInventory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
                grdInventory.DisplayLayout.Override.RowSelectorHeaderStyle = RowSelectorHeaderStyle.ColumnChooserButton;
                grdInventory.DisplayLayout.Override.FilterRowAppearance.BackColor = Color.WhiteSmoke;
                grdInventory.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
                grdInventory.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
                grdInventory.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.DropDownList;
                // With this off, activating a grid row does not move the binding position of the
                // underlying data source.
                grdInventory.SyncWithCurrencyManager = false;
                grdInventory.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
                grdInventory.DisplayLayout.Scrollbars = Scrollbars.Both;
                grdInventory.DisplayLayout.CellHottrackInvalidationStyle = Infragistics.Win.UltraWinGrid.CellHottrackInvalidationStyle.Band;
                grdInventory.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
                // Together with the hidden expansion indicator, this limits the grid to the first
                // band, so any child relations are not shown.
                grdInventory.DisplayLayout.MaxBandDepth = 1;
                grdInventory.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                grdInventory.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                grdInventory.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                // Filters from an earlier load are cleared so that no reloaded rows start hidden.
                // This matters because UpdateStockQuantity skips rows that are filtered out.
                grdInventory.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
                // dsTmp is replaced on every load. The permanent-inventory form and
                // UpdateStockQuantity both work on whatever this call leaves in it.
                dsTmp = ProdutoBusinessRules.GetInventory(dtpInventario.Value);
                // The guard keeps the three columns from being added twice.
                // DataColumnCollection.Add throws DuplicateNameException when a column name
                // already exists.
                if (!dsTmp.Tables[0].Columns.Contains("Seleccionar")) {
                    // Every fetched column is locked at the data level first, so only the three
                    // columns added below can be written.
                    foreach (DataColumn dc in dsTmp.Tables[0].Columns) {
                        dc.ReadOnly = true;
                    }
                    // The selection flag defaults to false, so a row takes part in a stock
                    // adjustment only after it has been ticked.
                    DataColumn dcSelect = new DataColumn("Seleccionar", typeof(System.Boolean));
                    dcSelect.DefaultValue = false;
                    dcSelect.ReadOnly = false;
                    dcSelect.Caption = "Sel.";
                    dsTmp.Tables[0].Columns.Add(dcSelect);
                    // Existente and Acerto both start at 0. A selected row whose Acerto is still 0
                    // triggers the notice in UpdateStockQuantity.
                    DataColumn dcExist = new DataColumn("Existente", typeof(System.Decimal));
                    dcExist.DefaultValue = 0;
                    dcExist.ReadOnly = false;
                    dcExist.Caption = "Existente";
                    dsTmp.Tables[0].Columns.Add(dcExist);
                    DataColumn dcAcerto = new DataColumn("Acerto", typeof(System.Decimal));
                    dcAcerto.DefaultValue = 0;
                    dcAcerto.ReadOnly = false;
                    dcAcerto.Caption = "Acerto";
                    dsTmp.Tables[0].Columns.Add(dcAcerto);
                }
                // The table name is used as the DataMember, so the grid binds to the first table
                // of dsTmp.
                BindingSource bs = new BindingSource(dsTmp, dsTmp.Tables[0].TableName);                
                grdInventory.DataSource = bs;
                // Each key indexed here and below must be a column of the table GetInventory
                // returns, plus the three columns added above.
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].Header.Caption = "Categoria";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].Header.Caption = "Número";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].Header.Caption = "Descrição";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Header.Caption = "Código";
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].Header.Caption = "Quantidade";
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].Header.Caption = "Unidade";
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Header.Caption = "Grupo";
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Header.Caption = "Família";
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].Header.Caption = "Subfamília";
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].Width = 60;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].Width = 55;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].Width = 160;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Width = 55;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].Width = 70;
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].Width = 70;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].Width = 60;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Width = 80;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Width = 80;
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].Width = 80;
                // Puts the selection box first and the two adjustment columns at positions 9 and
                // 10, after the fetched data.
                grdInventory.DisplayLayout.Bands[0].Columns["Seleccionar"].Header.VisiblePosition = 0;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].Header.VisiblePosition = 1;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].Header.VisiblePosition = 2;
                grdInventory.DisplayLayout.Bands[0].Columns["Tipo"].Header.VisiblePosition = 3;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Header.VisiblePosition = 9;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Header.VisiblePosition = 10;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                // Custom numeric format whose space is a literal group mark, so 1234.5 shows as "1
                // 234.50".
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].Format = "### ##0.00";
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Format = "### ##0.00";
                // Input mask that allows up to nine integer digits and two decimals when Existente
                // is edited.
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].MaskInput = "nnn,nnn,nnn.nn";
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].CellAppearance.BackColor = Color.LightYellow;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Format = "### ##0.00";
                // Acerto cannot be typed in the grid, even though it is writable in the DataTable.
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].CellActivation = Activation.NoEdit;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].CellAppearance.BackColor = Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductReference"].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                grdInventory.DisplayLayout.Bands[0].Columns["UnidadeID"].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                // The selection and adjustment columns stay hidden in the plain listing, along
                // with the identifier and price columns.
                grdInventory.DisplayLayout.Bands[0].Columns["Seleccionar"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductReference"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["UnidadeID"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["LastPrice"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceLastYear"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["AveragePriceAccrual"].Hidden = true;
                grdInventory.DisplayLayout.Bands[0].Columns["GlobalValue"].Hidden = true;
                lblWait.Visible = false;
                this.Cursor = Cursors.Default;
                // Reports how many rows were loaded in the wizard step's subtitle.
                stepCriarFicheiro.Subtitle = "Os dados de inventário foram carregados para a listagem." + Environment.NewLine +
                                    "Total de registos: " + dsTmp.Tables[0].Rows.Count.ToString();
                stepCriarFicheiro.Refresh();
            }
            catch (System.Exception ex) {
                lblWait.Visible = false;
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao carregar os dados de Inventário.", ex);
            }
            finally {
                ColumnStartAction = string.Empty;
            }
        }

        /// <summary>
        /// Locks the picker to the last day of the previous year, so a run during year N loads the
        /// inventory at December 31 of year N-1.
        /// </summary>
        private void rdbAnoAnterior_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbAnoAnterior.Checked)
            {
                dtpInventario.Enabled = false;
                dtpInventario.Value = new DateTime(DateTime.Now.Year - 1, 12, 31);
            }
        }

        /// <summary>
        /// Unlocks the picker and resets it to the current moment, time of day included.
        /// </summary>
        private void rdbNaData_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbNaData.Checked)
            {
                dtpInventario.Enabled = true;
                dtpInventario.Value = DateTime.Now;
            }
        }

        /// <summary>
        /// Opens the correction dialog in category mode, then reloads the grid so that changes made
        /// in the dialog show.
        /// </summary>
        private void btnCorrigirCategoria_Click(object sender, EventArgs e)
        {
            ShowPermanentInventory("CATEGORY");
            LoadInventory();
        }

        /// <summary>
        /// Same as the category button, but opens the dialog in stock mode.
        /// </summary>
        private void btnCorrigirStock_Click(object sender, EventArgs e)
        {
            ShowPermanentInventory("STOCK");
            LoadInventory();
        }

        /// <summary>
        /// Passes the same dsTmp reference, not a copy, together with the inventory date and the
        /// category-update permission. The main form stays hidden until ShowDialog returns.
        /// </summary>
        private void ShowPermanentInventory(string ActionType)
        { 
            frmPermanentInventory frmPermanentInventory = new frmPermanentInventory();
            frmPermanentInventory.dsTmp = dsTmp;
            frmPermanentInventory.bAllowUpdateProductCategory = bAllowUpdateProductCategory;
            frmPermanentInventory.ActionType = ActionType;
            frmPermanentInventory.InventoryDate = dtpInventario.Value;
            this.Hide();
            frmPermanentInventory.ShowDialog();
            this.Show();
        }

        /// <summary>
        /// A Tag equal to "CATEGORY" runs the category update, and any other value runs the stock
        /// adjustment. On failure it returns early, leaving editing on and the grid as it was.
        /// </summary>
        private void btnAplicar_Click(object sender, EventArgs e)
        {
            if (lblCorrigir.Tag.ToString() == "CATEGORY")
            {
                if (!UpdateProducCategory())
                    return;
            }
            else
            {
                if (!UpdateStockQuantity())
                    return;
            }
            InventoryEnableEdit(false);
            LoadInventory();
        }

        /// <summary>
        /// Leaves edit mode without applying anything and enables the category button again.
        /// </summary>
        private void btnColapsar_Click(object sender, EventArgs e)
        {
            InventoryEnableEdit(false);
            btnCorrigirCategoria.Enabled = true;
        }

        /// <summary>
        /// Checks the supplier, the date and the selection in turn, creates a document header, and
        /// adds one line per selected, visible grid row, up to 100. It then issues the document. It
        /// returns false at the first failed check or error, and true only after the document has
        /// been issued.
        /// </summary>
        private bool UpdateStockQuantity()
        {
            int RegsInserted = 0;
            int iEntityID = 0;
            // Any value that is not a number, including the blank row, leaves iEntityID at 0 and
            // is rejected below. A FornecedorID of "15" parses to 15.
            int.TryParse(Convert.ToString(cboCategoria.SelectedValue), out iEntityID);
            if (cboCategoria.SelectedValue == null ||
                String.IsNullOrEmpty(cboCategoria.SelectedValue.ToString()) ||
                iEntityID <= 0)
            {
                ShowUserInputInformation("Tem que seleccionar um Fornecedor para lançar um documento de 'Actualização de Stock'.");
                return false;
            }
            // The document date may equal the inventory date but must not be later.
            if (dtDataEmissao.Value > dtpInventario.Value)
            {
                ShowUserInputInformation("A data do documento 'Actualização de Stock' tem ser inferior à data do inventário.");
                return false;
            }
            DataView dv = dsTmp.Tables[0].DefaultView;
            // The Boolean column is compared against 'true', which the DataView expression
            // converts, so this counts the ticked rows.
            dv.RowFilter = "Seleccionar='true'";
            if (dv.Count == 0)
            {
                ShowUserInputInformation("Tem que seleccionar as linhas para as quais pretende acertar existências.");
                return false;
            }
            // Selected composite products need explicit confirmation, and answering No cancels
            // before anything is created.
            dv.RowFilter = "Seleccionar='true' and Tipo='Composto'";
            if (dv.Count > 0)
            {
                if (ShowUserQuestion("Pelo menos uma das linhas que vai acertar é de produto Composto. Note que ao acertar existências de" + Environment.NewLine +
                                     "produtos compostos vai alterar as existências dos produtos simples que os compõe." + Environment.NewLine + Environment.NewLine +
                                     "Pretende continuar?" + Environment.NewLine + Environment.NewLine +
                                     "(Recomendámos que acerte em primeiro apenas os produtos compostos e que verifique as existências" + Environment.NewLine +
                                     "dos produtos simples que forem afectados antes de extrair o Inventário.)") == DialogResult.No)
                    return false;
            }
            // This notice is only informational and does not stop the operation.
            dv.RowFilter = "Seleccionar='true' and Acerto=0";
            if (dv.Count > 0)
            {
                ShowUserInputInformation("Apenas as linhas com o valor do 'Acerto' diferente de 0 (zero) é que serão incluidas na 'Actualização de Stock'.");
            }
            int iNumDocPend = 0;
            try {
                this.Cursor = Cursors.WaitCursor;
                // The label's original text is saved in its Tag so the failure paths below can
                // restore it.
                lblWait.Tag = lblWait.Text;
                lblWait.Text = "A criar documento de 'Actualização de Stock', aguarde...";
                lblWait.Visible = true;
                // Creates the document header for the chosen supplier, dated with dtDataEmissao. A
                // returned number of zero or less is treated as failure.
                iNumDocPend = DocumentoBusinessRules.CriaDocumentoAtDate(38, iEntityID, 2, dtDataEmissao.Value);
                if (iNumDocPend <= 0) {
                    lblWait.Visible = false;
                    lblWait.Text = lblWait.Tag.ToString();
                    this.Cursor = Cursors.Default;
                    ShowUserInputWarning("Ocorreu um erro ao criar documento.");
                    return false;
                }
            }
            catch (System.Exception ex) {
                lblWait.Visible = false;
                lblWait.Text = lblWait.Tag.ToString();
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao criar documento 'Actualização de Stock'.", ex);
                return false;
            }
            // Iterates the grid rather than the DataTable, so rows hidden by the filter row are
            // left out even when ticked, and lines follow the grid's display order.
            foreach (UltraGridRow ugr in grdInventory.Rows) {
                if (ugr.IsDataRow && !ugr.IsFilteredOut && Converter.ToBool(ugr.Cells["Seleccionar"].Value)) {
                    // Each line carries the row's product code, reference, description and unit,
                    // and its Acerto value converted from decimal to double as the quantity.
                    DocumentoLinhaBusinessRules.Insert(
                        iNumDocPend,
                        1,
                        Converter.ToInt(ugr.Cells["ProductCode"].Value),
                        ugr.Cells["ProductReference"].Value.ToString(),
                        ugr.Cells["ProductDescription"].Value.ToString(),
                        Converter.ToInt(ugr.Cells["UnidadeID"].Value),
                        Convert.ToDouble(Converter.ToDecimal(ugr.Cells["Acerto"].Value)),
                        0,
                        2,
                        (decimal)0, (decimal)1, (decimal)0, 0, -1, 0, 0, -1,
                        string.Empty, string.Empty, 0, -1, -1, false, -1, -1
                    );
                    // The counter is incremented after each insert, so the loop stops right after
                    // the 100th line. With 130 rows selected, the first 100 in grid order are sent
                    // and the remaining 30 need another run.
                    if (++RegsInserted >= 100) {
                        ShowUserInputInformation("Atingiu o limite de linhas para um documento 'Actualização de Stock'." + Environment.NewLine + Environment.NewLine +
                                                "A aplicação vai prosseguir criando um documento com 100 linhas." + Environment.NewLine + Environment.NewLine +
                                                "De seguida deverá repetir esta operação para aplicar a 'Acertar Existências' dos restantes produtos.");
                        break;
                    }
                }
            }
            try {
                this.Cursor = Cursors.WaitCursor;
                // Issues the document built above. An exception here is published and makes the
                // method return false.
                DocumentoBusinessRules.Emite(iNumDocPend);
                this.Cursor = Cursors.Default;
            }
            catch (System.Exception ex) {
                this.Cursor = Cursors.Default;
                ExceptionManager.Publish("Ocorreu um erro ao lançar 'Actualização de Stock'.", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Switches the combo to the category list. Clearing DataSource first lets the new
        /// DisplayMember and ValueMember take effect when it is rebound.
        /// </summary>
        private void LoadCategory()
        {
            lblCorrigir.Text = "Categoria:";
            cboCategoria.DataSource = null;
            cboCategoria.DisplayMember = "Value";
            cboCategoria.ValueMember = "Key";
            // The list is built once and kept in lstCategory, with a -1 blank entry first so that
            // no category is selected by default.
            if (lstCategory == null)
            {
                lstCategory = new List<KeyValuePair<int, string>>();
                lstCategory.Add(new KeyValuePair<int, string>(-1, " "));
                lstCategory.Add(new KeyValuePair<int, string>(1, "M - Mercadorias"));
                lstCategory.Add(new KeyValuePair<int, string>(2, "P - Matérias-primas, subsidiárias e de consumo"));
                lstCategory.Add(new KeyValuePair<int, string>(3, "A - Produtos acabados e intermédios"));
                lstCategory.Add(new KeyValuePair<int, string>(4, "S - Subprodutos, desperdícios e refugos"));
                lstCategory.Add(new KeyValuePair<int, string>(5, "T - Produtos e trabalhos em curso"));
            }
            cboCategoria.DataSource = lstCategory;
        }

        /// <summary>
        /// Switches the combo to suppliers, fetching them only when there is no cached view yet or
        /// the cached one is empty.
        /// </summary>
        private void LoadSuppliers()
        {
            lblCorrigir.Text = "Fornecedor:";
            cboCategoria.DataSource = null;
            cboCategoria.DisplayMember = "Nome";
            cboCategoria.ValueMember = "FornecedorID";
            if (dvFornecedores == null || dvFornecedores.Count == 0)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    DataSet ds = EntityBusinessRules.SupplierGetAllKG();
                    // The blank row is added and the view cached only when at least one supplier
                    // exists. Otherwise dvFornecedores stays unset and the check below stops.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DBUtils.AddBlankRow(ds, "Nome", "FornecedorID");
                        dvFornecedores = ds.Tables[0].DefaultView;
                    }
                    Application.DoEvents();
                    this.Cursor = Cursors.Default;
                }
            catch (System.Exception ex)
                {
                    this.Cursor = Cursors.Default;
                    ExceptionManager.Publish("Ocorreu um erro ao carregar os dados dos Fornecedores.", ex);
                    // On a failed fetch the combo stays unbound, because its DataSource was
                    // already cleared above.
                    return;
                }
            }
            // With no suppliers, the user is told to create one, and the combo is left without a
            // data source.
            if (dvFornecedores == null || dvFornecedores.Count == 0)
            {
                ShowUserInputInformation("Não existem Fornecedores." + Environment.NewLine + "Tem que criar pelo menos um Fornecedoer para poder efectuar acerto de Stock.");
                return;
            }
            cboCategoria.DataSource = dvFornecedores;
            Application.DoEvents();
        }
#endregion


    }
}
