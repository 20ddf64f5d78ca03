/*
 * Drives the inventory step of the wizard form: the user corrects product data in a grid, then the
 * stock rows are written to an XML stock file and checked against the Stock_1_2 schema.
 * InventoryEnableEdit switches the grid between a read-only view and an edit mode with a check
 * column, and UpdateProducCategory sends the checked, visible product codes to the business rules
 * as one delimited string. BuildXMLInventory reads table 0 of dsTmp, keeps rows with positive
 * closing quantity, serializes them and then calls ValidateXMLStock, which turns schema errors
 * into ReportMessage entries tagged with the owner or product they concern. Both methods write
 * sTaskReportMessage, whose text the final panel shows on an error or a failed validation.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Forms;

using OBROTRA.BusinessComponents;
using OBROTRA.BusinessEntities;

using OBROTRA.ExceptionHandling;

using OBROTRA.SAFTPT.Classes;
using Infragistics.Win.UltraWinGrid;
using System.Data.OleDb;
using System.Text;


namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        #region InventoryFile
        /// <summary>
        /// Toggles the inventory grid between browse mode (bEnable false) and edit mode (true),
        /// keeping the split panel, buttons, cell colours and wizard navigation consistent with
        /// that mode.
        /// </summary>
        private void InventoryEnableEdit(bool bEnable)
        {
            // The second panel of the split container holds the category combo and apply button,
            // so it is shown only while editing.
            pnlInventory.Panel2Collapsed = !bEnable;
            this.PerformLayout();

            btnAplicar.Enabled = bEnable;
            // The two correction buttons start edit mode, so they are disabled while it is active
            // and re-enabled when it ends.
            btnCorrigirStock.Enabled = !bEnable;
            btnCorrigirCategoria.Enabled = !bEnable;
            grdInventory.DisplayLayout.Bands[0].Columns["Seleccionar"].Hidden = !bEnable;

            if (bEnable)
            {
                // Fixed layout for edit mode: the splitter is placed and the panel stretched to
                // the form width, then the combo is resized and the apply button is placed 10
                // pixels to its right.
                pnlInventory.SplitterDistance = 420;
                pnlInventory.Width = this.Width - 5;
                this.PerformLayout();
                cboCategoria.Width = 347;
                btnAplicar.Left = (cboCategoria.Left + cboCategoria.Width) + 10;

                // Only edit mode lets grid cells be changed; the editable data columns are tinted
                // so they stand out.
                grdInventory.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].CellAppearance.BackColor = System.Drawing.Color.GhostWhite;

                this.PerformLayout();
                // Every visible row is unchecked on entry to edit mode, so no selection carries
                // over from an earlier edit, and layout is suspended while the cells change.
                this.SuspendLayout();
                SelectUnselectAll(false);
                this.ResumeLayout();

                // When the current filter leaves at most one visible row, the category filter is
                // dropped so the whole list is available for editing.
                if (grdInventory.Rows.VisibleRowCount <= 1)
                {
                    grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();
                }
            }
            else
            {
                // Leaving edit mode always clears the category filter, so the browse view shows
                // every product again.
                grdInventory.DisplayLayout.Bands[0].ColumnFilters["ProductCategory"].FilterConditions.Clear();

                grdInventory.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCategory"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ProductCode"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ProductDescription"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["ClosingStockQuantity"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["UnitOfMeasure"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].CellAppearance.ResetBackColor();
                grdInventory.DisplayLayout.Bands[0].Columns["SubFamilia"].CellAppearance.ResetBackColor();

                this.PerformLayout();
            }

            // Back and Next stay disabled while editing, so the wizard cannot move on with an edit
            // in progress.
            this.WizardBase.NextButtonEnabled = this.WizardBase.BackButtonEnabled = !bEnable;

            // In STOCK correction mode the identification columns are swapped for the Existente
            // and Acerto columns while editing, and swapped back when editing ends.
            if (lblCorrigir.Tag.ToString() == "STOCK")
            {
                grdInventory.DisplayLayout.Bands[0].Columns["ProductNumberCode"].Hidden = bEnable;
                grdInventory.DisplayLayout.Bands[0].Columns["Grupo"].Hidden = bEnable;
                grdInventory.DisplayLayout.Bands[0].Columns["Familia"].Hidden = bEnable;

                grdInventory.DisplayLayout.Bands[0].Columns["Existente"].Hidden = !bEnable;
                grdInventory.DisplayLayout.Bands[0].Columns["Acerto"].Hidden = !bEnable;

                this.PerformLayout();
            }

            ColumnStartAction = string.Empty;
        }

        /// <summary>
        /// Update ProductCategory from Product selected in grid
        /// </summary>
        private bool UpdateProducCategory()
        {
            // Returns true only after the business rules accept the update; the user is told why
            // on every false return.
            int iCountProducts = 0;
            int nProductCategory = 0;

            // TryParse leaves nProductCategory at 0 when the selected value is missing or not
            // numeric, so the check below also rejects those cases.
            int.TryParse(Convert.ToString(cboCategoria.SelectedValue), out nProductCategory);

            if (cboCategoria.SelectedValue == null || string.IsNullOrEmpty(cboCategoria.SelectedValue.ToString()) || nProductCategory <= 0)
            {
                ShowUserInputInformation("Tem que seleccionar a 'Categoria' que pretende aplicar aos produtos.");
                return false;
            }

            // Codes are joined into a list that starts and ends with ';', e.g. codes A1 and B2
            // give ";A1;B2;".
            StringBuilder sClause = new StringBuilder();
            sClause.Append(";");

            foreach (UltraGridRow row in grdInventory.Rows)
            {
                // Only data rows that pass the grid filter are considered, so checked rows hidden
                // by a filter are not updated.
                if (!row.IsDataRow || row.IsFilteredOut) continue;

                if (OBROTRA.Util.Converter.ToBool(row.Cells["Seleccionar"].Value))
                {
                    sClause.Append(row.Cells["ProductCode"].Value.ToString());
                    sClause.Append(";");
                    iCountProducts++;
                }

                // The length is checked after every visible row, checked or not, and the loop
                // stops once the list reaches 3500 characters. With 9-character codes each product
                // adds 10 characters, so the limit is reached at 350 products (1 + 350 × 10 =
                // 3501).
                if (sClause.Length >= 3500)
                {
                    ShowUserInputInformation("Atingiu o limite de produtos que a aplicação consegue actualizar de uma só vez."
                        + Environment.NewLine + Environment.NewLine
                        + "A aplicação vai prosseguir e aplicar a 'Categoria' seleccionada a " + iCountProducts + " produtos."
                        + Environment.NewLine + Environment.NewLine
                        + "De seguida deverá repetir esta operação para aplicar a 'Categoria' aos restantes produtos.");
                    break;
                }
            }

            // A list that is still only the opening ';' means no visible row was checked.
            if (sClause.ToString() == ";")
            {
                ShowUserInputInformation("Tem que seleccionar pelo menos um produto para aplicar a 'Categoria'.");
                return false;
            }

            try
            {
                // The wait cursor is set back to the default on both the success and the error
                // path.
                this.Cursor = Cursors.WaitCursor;

                // One call updates all listed products to the chosen category; any exception is
                // published and reported as false.
                OBROTRA.BusinessEntities.Produto.ProdutoBusinessRules.UpdateCategoryInClause(nProductCategory, sClause.ToString());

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

        /// <summary>
        /// Checks every visible data row in the inventory grid.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SelectUnselectAll(true);
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            // The button tag reads "TRUE" only while the unselect call runs and is set back to
            // "FALSE" right after.
            btnUnSelect.Tag = "TRUE";
            SelectUnselectAll(false);
            btnUnSelect.Tag = "FALSE";
        }
 
        /// <summary>
        /// Sets the Seleccionar cell of every visible data row to bSelect, then commits the grid
        /// edits to the data source. Does nothing when the bound table has no Seleccionar column.
        /// </summary>
        private void SelectUnselectAll(bool bSelect)
        {
            if (!dsTmp.Tables[0].Columns.Contains("Seleccionar")) return;

            grdInventory.EndUpdate();

            foreach (UltraGridRow row in grdInventory.Rows)
            {
                // Rows hidden by the filter keep their current value.
                if (!row.IsDataRow || row.IsFilteredOut) continue;

                row.Cells["Seleccionar"].Value = bSelect;
            }

            // Commits the pending cell edits so the bound rows hold the new check values.
            grdInventory.UpdateData();

            ColumnStartAction = string.Empty;
        }

        /// <summary>
        /// Builds the stock XML from table 0 of dsTmp, writes it to the chosen folder, validates it
        /// and fills the final panel. Returns Error only when the table is missing or building or
        /// writing the file throws; a failed validation still returns Success but shows the errors
        /// and the report button.
        /// </summary>
        private OBROTRA.Util.Enums.EnumStatusCode BuildXMLInventory()
        {
            // The file name is the folder with a trailing separator, then "Stocks_NIP", the
            // company NC, '_' and the inventory date as yyyyMMdd, e.g. folder "Out" gives Out +
            // separator + "Stocks_NIP" + NC + "_" + date + ".xml".
            string sFile = txtFolder.Text;
            if (!sFile.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) sFile += System.IO.Path.DirectorySeparatorChar;
            sFile += @"Stocks_NIP" + WinAppContext.Empresa.NC + "_" + dtpInventario.Value.ToString("yyyyMMdd") + ".xml";

            EnumStatusCode nReturn = EnumStatusCode.Success;

            // iCount counts stock items written so far; it is both the next array index and the
            // basis of the row number reported on an exception.
            int iCount = 0;
            try
            {
                if (dsTmp.Tables.Count > 0)
                {
                    DataView dv = dsTmp.Tables[0].DefaultView;
                    // The view counts only rows with positive closing quantity; that count is the
                    // total shown and the basis of the remaining count.
                    dv.RowFilter = "ClosingStockQuantity > 0";
                    lblInventoryTotal.Text = dv.Count.ToString();
                    UpdateInventoryCounts("0", lblInventoryTotal.Text);

                    #region XML

                    Classes.Stock_1_2.StockFile saftStock = new Classes.Stock_1_2.StockFile();
                    saftStock.StockHeader = new Classes.Stock_1_2.StockHeader();
                    saftStock.StockHeader.EndDate = dtpInventario.Value;
                    // The version text, the schema file Stock_1_2.xsd and the namespace
                    // urn:StockFile:PT_1_02 used in validation all refer to the same format.
                    saftStock.StockHeader.FileVersion = "1_02";
                    saftStock.StockHeader.FiscalYear = saftStock.StockHeader.EndDate.Year.ToString();
                    // The tax number is taken from the company NC through the converter, so the
                    // header gets the company's own number.
                    saftStock.StockHeader.TaxRegistrationNumber = OBROTRA.Util.Converter.removeNonNumericCharacter(WinAppContext.Empresa.NC);
                    // NoStock is set when no product has positive stock, whether the table is
                    // empty or every quantity is zero or negative.
                    saftStock.StockHeader.NoStock = (dv.Count == 0);
                    // The array is sized to all rows while only positive rows fill it from index
                    // 0, so with 10 rows of which 7 are positive, slots 7 to 9 stay null.
                    saftStock.Stock = new Classes.Stock_1_2.Stock[dsTmp.Tables[0].Rows.Count];

                    decimal nQty = 0;
                    foreach (DataRow dr in dsTmp.Tables[0].Rows)
                    {
                        nQty = Convert.ToDecimal(dr["ClosingStockQuantity"]);

                        // Rows with zero or negative quantity are left out of the file.
                        if (nQty > 0)
                        {
                            Classes.Stock_1_2.Stock stock = new Classes.Stock_1_2.Stock();
                            stock.ClosingStockQuantity = nQty;
                            // The category text must match a member name of the ProductCategory
                            // enum; Enum.Parse throws otherwise, and the catch below reports the
                            // row.
                            stock.ProductCategory = (Classes.Stock_1_2.ProductCategory)Enum.Parse(typeof(Classes.Stock_1_2.ProductCategory), dr["ProductCategory"].ToString());
                            stock.ProductCode = dr["ProductCode"].ToString();
                            stock.ProductDescription = dr["ProductDescription"].ToString();
                            stock.ProductNumberCode = dr["ProductNumberCode"].ToString();
                            stock.UnitOfMeasure = dr["UnitOfMeasure"].ToString();

                            saftStock.Stock[iCount] = stock;
                            iCount++;

                            // Counters are refreshed after each written item, e.g. with 7 positive
                            // rows after the third the labels show 3 processed and 4 remaining.
                            UpdateInventoryCounts(iCount.ToString(), (dv.Count - iCount).ToString());
                        }
                    }

                    //save xml to file
                    XMLUtils.InventoryFileSerialize(saftStock, sFile);

                    Application.DoEvents();

                    // sFinalFile keeps the written path for later use by the form.
                    sFinalFile = sFile;
                    nReturn = EnumStatusCode.Success;

                    #endregion
                }
                else
                {
                    nReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de Inventário.";
                }
            }
            catch (Exception ex)
            {
                nReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados na linha " + (iCount + 1).ToString() + ". (" + ex.Message + ")";
            }

            if (nReturn == EnumStatusCode.Error)
            {
                this.pictureBox1.Image = OBROTRA.SAFTPT.Properties.Resources.Error;
                SetFinalPainel("Assistente terminou com erro.", "Não foi possível gerar o ficheiro de Inventário", sTaskReportMessage);
            }
            else
            {
                this.pictureBox1.Image = OBROTRA.SAFTPT.Properties.Resources.Success;
                lblInventoryProcess.Text = "Terminou de processar as linhas de inventário.";
                lblInventoryValidateFile.Visible = true;
                this.PerformLayout();
                Application.DoEvents();
                //Válida o Ficheiro gerado
                if (ValidateXMLStock(sFile) == EnumStatusCode.Success)
                {
                    SetFinalPainel("Assistente concluído com Sucesso.", "O ficheiro de Inventário foi criado em:", sFile);
                }
                else
                {
                    SetFinalPainel("Assistente concluído."
                        , "O ficheiro de Inventário foi criado em:" + Environment.NewLine + sFile
                        , "Falhou na validação com a seguinte mensagem:" + Environment.NewLine + sTaskReportMessage);
                    // On a failed validation the report button is shown so the collected messages
                    // can be viewed.
                    btnRelatorio.Visible = true;
                }
            }
            Application.DoEvents();

            // The extraction panel is hidden and the form resized before returning, and the
            // one-second sleep keeps the final panel on screen before the caller continues.
            pnlExtractInventory.Visible = false;
            SetBaseSize();

            Application.DoEvents();

            System.Threading.Thread.Sleep(1000);

            return nReturn;
        }

        /// <summary>
        /// Writes the processed and remaining counts to their labels and pumps messages so they
        /// repaint during long loops.
        /// </summary>
        private void UpdateInventoryCounts(string sProcessados, string sPorProcessar)
        {
            lblInventoryRemain.Text = sPorProcessar;
            lblInventoryProcessed.Text = sProcessados;
            this.PerformLayout();
            Application.DoEvents();
        }

        /// <summary>
        /// Validates the file against Schema\Stock_1_2.xsd. Each reported error other than a keyref
        /// error becomes a ReportMessage, located where possible to the header or to a product, and
        /// all kept messages are joined into sTaskReportMessage. Returns Error when any message is
        /// kept or when validation itself throws.
        /// </summary>
        private EnumStatusCode ValidateXMLStock(string sFileName)
        {
            EnumStatusCode nReturn = EnumStatusCode.Success;

            // Cleared first, so after a successful validation the message is empty.
            sTaskReportMessage = "";

            this.Cursor = Cursors.WaitCursor;
            try
            {
                SchemaFile = "Schema\\Stock_1_2.xsd";

                XMLValidator validator = new XMLValidator(SchemaFile);

                ArrayList aErrorsFound = validator.ValidateIt(sFileName);

                if (aErrorsFound.Count > 0)
                {
                    // A lone keyref error about key sequence '0' is treated as no error at all and
                    // the file passes.
                    if (aErrorsFound.Count == 1 && aErrorsFound[0].ToString().EndsWith("The key sequence '0' in Keyref fails to refer to some key."))
                    {
                        //Não refere nenhum erro.
                    }
                    else
                    {
                        //Temos erros
                        lblInventoryValidateFile.Text = "Falhou a validação com " + aErrorsFound.Count.ToString() + " erros.";
                        lblInventoryValidateFile.Text += Environment.NewLine + "O assistente vai recolher a informação das linhas em que a validação falhou.";
                        lblInventoryValidateFile.Text += Environment.NewLine + "Aguarde..";
                        this.PerformLayout();

                        StringBuilder sErrorValidate = new StringBuilder();
                        
                        string m_sCompany = string.Empty;
                        string m_sMessage = string.Empty;

                        int m_iOrder = 0;
                        // Order numbers continue from the last report message, so new entries
                        // follow any already in the list.
                        if (lstReportMessage.Count > 0) m_iOrder = lstReportMessage[lstReportMessage.Count - 1].Order;
                        
                        int line = 0;
                        int column = 0;
                        // Used both to look up elements by qualified name and to strip the
                        // namespace from messages.
                        string m_sTargetNamespace = "urn:StockFile:PT_1_02";

                        //Load XML
                        var doc = System.Xml.Linq.XDocument.Load(sFileName, System.Xml.Linq.LoadOptions.SetLineInfo);

                        for (int i = 0; i < aErrorsFound.Count; i++)
                        {
                            // Keyref errors in English, Portuguese or French wording are skipped:
                            // they add no report entry and do not make the validation fail.
                            if (!aErrorsFound[i].ToString().Contains("The key sequence '")
                                && !aErrorsFound[i].ToString().EndsWith("' in Keyref fails to refer to some key.")
                                && !aErrorsFound[i].ToString().Contains("A sequência de chaves '")
                                && !aErrorsFound[i].ToString().EndsWith("' em Keyref não faz referência a uma chave.")
                                && !aErrorsFound[i].ToString().Contains("La combinaison de clés '")
                                && !aErrorsFound[i].ToString().EndsWith("' dans keyref ne fait référence à aucune clé.")
                                )
                            {
                                m_sMessage = aErrorsFound[i].ToString();
                                // Any exception while locating the error is swallowed by the empty
                                // catch; the finally block still records the message with whatever
                                // location was found, possibly none.
                                try
                                {
                                    //Get position with error and line.
                                    line = 0;
                                    column = 0;
                                    m_sCompany = string.Empty;

                                    string sTextToReplace = string.Empty;
                                    
                                    // The order is increased before the lookup, so every kept
                                    // message gets its own order even when the lookup fails.
                                    m_iOrder++;

                                    // With a "Line: " marker, the text before the position marker
                                    // is parsed into line and the message is cut to start at
                                    // "Position: "; when parsing fails line stays 0 and no node
                                    // lookup happens.
                                    if (m_sMessage.IndexOf("Line: ") >= 0)
                                    {
                                        sTextToReplace = m_sMessage.Substring(m_sMessage.IndexOf("Line: "), m_sMessage.IndexOf("- Position: "));
                                        sTextToReplace = sTextToReplace.Replace("Line: ", string.Empty);
                                        int.TryParse(sTextToReplace, out line);
                                        m_sMessage = m_sMessage.Substring(m_sMessage.IndexOf("Position: "));
                                    }

                                    // The position number is read the same way into column, and
                                    // the message keeps only the text after the first " - ".
                                    if (m_sMessage.IndexOf("Position: ") >= 0)
                                    {
                                        sTextToReplace = m_sMessage.Substring(m_sMessage.IndexOf("Position: "), m_sMessage.IndexOf(" - "));
                                        sTextToReplace = sTextToReplace.Replace("Position: ", string.Empty);
                                        int.TryParse(sTextToReplace, out column);
                                        m_sMessage = m_sMessage.Substring(m_sMessage.IndexOf(" - ") + 3);
                                    }

                                    sTextToReplace = string.Empty;
                                    
                                    //Get document element
                                    //Usado para caso nao esteja preenchido o elemento com o valor
                                    if (line > 0)
                                    {
                                        // Selects every node on the error line that starts at or
                                        // before the error column; taken in document order, the
                                        // last one is the node nearest before the error.
                                        var root = doc.DescendantNodes()
                                                      .Select(node => new { node, lineInfo = (System.Xml.IXmlLineInfo)node })
                                                      .Where(e => e.lineInfo.LineNumber == line && e.lineInfo.LinePosition <= column)
                                                      .Select(e => e.node);

                                        if (root != null)
                                        {
                                            System.Xml.Linq.XNode nodeAffect = root.LastOrDefault();
                                            // No node is found there when the message points past
                                            // the nodes on that line, for example an element with
                                            // an empty value; then the element named in the
                                            // Portuguese message is searched by name.
                                            if (nodeAffect == null)
                                            {
                                                //caso esteja em branco o valor noo XML
                                                if (m_sMessage.IndexOf("O elemento '") >= 0)
                                                {
                                                    // Takes the element name between "O elemento '" and
                                                    // the next quote, then removes the namespace and
                                                    // colon to leave the local name.
                                                    sTextToReplace = m_sMessage.Substring(m_sMessage.IndexOf("O elemento '") + "O elemento '".Length);
                                                    sTextToReplace = sTextToReplace.Substring(0, sTextToReplace.IndexOf("'"));
                                                    sTextToReplace = sTextToReplace.Replace(m_sTargetNamespace, string.Empty);
                                                    sTextToReplace = sTextToReplace.Replace(":", string.Empty);

                                                    string sValue = string.Empty;
                                                    // The invalid value, when the message quotes one, is
                                                    // used as a second way to match the element.
                                                    if (m_sMessage.IndexOf("O valor '") >= 0)
                                                    {
                                                        sValue = m_sMessage.Substring(m_sMessage.IndexOf("O valor '") + "O valor '".Length);
                                                        sValue = sValue.Substring(0, sValue.IndexOf("' é inválido"));
                                                    }

                                                    var columns = doc.Descendants(System.Xml.Linq.XName.Get(sTextToReplace, m_sTargetNamespace))
                                                                    .Select(node => node);

                                                    // Among elements with that name, an exact line and
                                                    // column match wins at once; otherwise the last one
                                                    // on the error line, or one whose value equals the
                                                    // invalid value, is kept. The scan stops at the
                                                    // first element past the error line that matched
                                                    // neither test.
                                                    foreach (System.Xml.Linq.XElement element in columns)
                                                    {
                                                        System.Xml.IXmlLineInfo elementLineInfo = (System.Xml.IXmlLineInfo)element;
                                                        if (elementLineInfo.LineNumber == line && elementLineInfo.LinePosition == column)
                                                        {
                                                            nodeAffect = element;
                                                            break;
                                                        }
                                                        if (elementLineInfo.LineNumber == line)
                                                        {
                                                            nodeAffect = element;
                                                        }
                                                        else if (element.Value == sValue)
                                                        {
                                                            nodeAffect = element;
                                                        }
                                                        else if (elementLineInfo.LineNumber > line)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            if (nodeAffect != null)
                                            {
                                                // elementAux is the parent of the affected node; the
                                                // ancestor walk below starts above it.
                                                System.Xml.Linq.XElement elementAux = ((System.Xml.Linq.XElement)nodeAffect.Parent);

                                                //find in ancestor the element
                                                foreach (System.Xml.Linq.XNode n in ((System.Xml.Linq.XElement)nodeAffect.Parent).Ancestors())
                                                {
                                                    System.Xml.Linq.XElement x = (System.Xml.Linq.XElement)n;
                                                    // Ancestors stop at the root StockFile; when it is
                                                    // reached the parent itself is checked instead. For
                                                    // example, when the affected node is a ProductCode
                                                    // element, its parent Stock has only StockFile above
                                                    // it, so Stock is checked and the location becomes
                                                    // the product.
                                                    if (x.Name.LocalName == "StockFile") x = elementAux;

                                                    if (x.Name.LocalName == "StockHeader")
                                                    {
                                                        // Errors inside the header are located to the owner
                                                        // of the file.
                                                        m_sCompany = "Proprietário";
                                                        break;
                                                    }
                                                    else if (x.Name.LocalName == "Stock")
                                                    {
                                                        m_sCompany = "Produto";
                                                        // Product errors show the product code and, after an
                                                        // HTML line break, the first 60 characters of the
                                                        // description.
                                                        m_sCompany += ": " + x.Element(System.Xml.Linq.XName.Get("ProductCode", m_sTargetNamespace)).Value;
                                                        m_sCompany += "<br>" + Converter.Left(x.Element(System.Xml.Linq.XName.Get("ProductDescription", m_sTargetNamespace)).Value, 60);
                                                        break;
                                                    }
                                                }


                                                // Strips the parent element's namespace prefix from
                                                // the message text.
                                                m_sMessage = m_sMessage.Replace(elementAux.Name.Namespace.NamespaceName + ":", string.Empty);
                                            }
                                        }
                                    }
                                }
                                catch { }
                                finally
                                {
                                    // The target namespace is removed from the text in every case,
                                    // even after a failed lookup, before the entry is added.
                                    m_sMessage = m_sMessage.Replace(m_sTargetNamespace, string.Empty);
                                    ReportMessage reportMessage = new ReportMessage();
                                    reportMessage.Order = m_iOrder;
                                    reportMessage.Message = m_sMessage;
                                    reportMessage.Local = m_sCompany;
                                    lstReportMessage.Add(reportMessage);
                                }
                                // Every kept message also goes into the text returned through
                                // sTaskReportMessage.
                                sErrorValidate.AppendLine(m_sMessage);
                            }
                            
                            // Messages are pumped after each error so the form stays responsive
                            // while a long error list is processed.
                            Application.DoEvents();
                        }

                        // Only kept messages make validation fail; a list made up only of keyref
                        // errors leaves the result at Success.
                        if (sErrorValidate.ToString().Length > 0)
                        {
                            sTaskReportMessage = sErrorValidate.ToString();
                            nReturn = EnumStatusCode.Error;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from loading the schema or the document ends validation with its
                // message as the report text.
                nReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Ocorreu um erro: " + ex.Message;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            return nReturn;
        }
    }
}
