/*
 * Imports the tax authority's response to a movement-of-goods SAF-T submission and runs the
 * inventory checks of the same wizard form. ProcessResultLoadAuditFile and
 * ProcessResultLoadSAFTResponse fill the shared fields fileMovementGoods and fileResponse.
 * ProcessResultCheckNIF, ProcessResultResponseMatchAuditFile and ProcessResultSucess read those
 * fields, so the loaders must succeed first. ProcessResultSucess pairs each accepted document with
 * its stock movement and writes it to the database through a stored procedure. Every step leaves
 * its text in sTaskReportMessage and its problems in lstReportMessage, and ProcessSetTaskStart and
 * ProcessSetTaskFinish bracket each task row in the progress grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using OBROTRA.Windows.Forms;
using System.Windows.Forms;
using OBROTRA.SAFTPT.Classes;
using OBROTRA.Util;
using OBROTRA.SAFTPT.Classes.SAFT_1_02;
using ItemChoiceType = OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType5;
using OBROTRA.Util.Enums;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        /// <summary>
        /// Walks fileResponse.DocumentInfo in order and stores each accepted code by calling
        /// ProcessResultDocMovementUpdate, updating the task row's message after every document so
        /// the grid shows live progress.
        /// </summary>
        private EnumStatusCode ProcessResultSucess(DataSetTasks.DTTasksRow drTask)
        {
            EnumStatusCode enumResult = default(EnumStatusCode);

            int iImport = 0;
            int iError = 0;
            try
            {
                // Shows the starting count with zero imported before the loop; DoEvents lets the
                // grid repaint while the form's thread stays busy with the loop.
                drTask.Message = String.Format("Códigos: {0} - Importados: {1}", fileResponse.DocumentInfo.Length.ToString(), iImport.ToString());
                Application.DoEvents();
                
                foreach (DocumentInfoType docInfo in fileResponse.DocumentInfo)
                {
                    // Cleared per document because a failed update leaves its reason in
                    // sTaskReportMessage, which the report entry below reads; without the reset an
                    // older reason could be reported.
                    this.sTaskReportMessage = string.Empty;
                    // Exact string match on DocumentNumber; when several movements share a number
                    // only the first is used.
                    var docs = this.fileMovementGoods.SourceDocuments.MovementOfGoods.StockMovement.Where(doc => doc.DocumentNumber == docInfo.DocumentNumber);
                    if (docs != null && docs.Count() > 0)
                    {
                        SourceDocumentsMovementOfGoodsStockMovement docTransporte = docs.First();
                        // The return code "0" and the fixed description are stored for each
                        // document the authority accepted. A failed insert (UpdateData returns
                        // Warning) or an unmapped number adds a report entry but does not stop
                        // the loop.
                        if (this.ProcessResultDocMovementUpdate(docTransporte, docInfo.ATDocCodeID, "0", "OK (Comunicado por SAFT)") != EnumStatusCode.Success)
                        {
                            ReportMessage objReportMessage = new ReportMessage();
                            objReportMessage.Order = drTask.TaskID;
                            objReportMessage.Message = this.sTaskReportMessage;
                            // The location text joins document number, entry date and the customer
                            // or supplier ID with HTML line breaks.
                            objReportMessage.Local = docTransporte.DocumentNumber + "<br>";
                            objReportMessage.Local += docTransporte.SystemEntryDate.ToString() + "<br>";
                            // ItemElementName tells which kind of ID Item holds; anything other
                            // than CustomerID is labelled as supplier.
                            if (docTransporte.ItemElementName == ItemChoiceType.CustomerID) objReportMessage.Local += "Cliente: ";
                            else objReportMessage.Local += "Fornecedor: ";
                            objReportMessage.Local += docTransporte.Item;
                            this.lstReportMessage.Add(objReportMessage);

                            enumResult = EnumStatusCode.Error;
                            iError += 1;
                        }
                        else
                        {
                            iImport += 1;
                            // Once one document has failed, the result stays Error
                            // even if later documents succeed. With an empty DocumentInfo the
                            // result stays at default(EnumStatusCode).
                            if (enumResult != EnumStatusCode.Error)
                                enumResult = EnumStatusCode.Success;
                        }
                    }
                    else
                    {
                        // The response names a document that is not in the loaded audit file, so
                        // nothing is written and the AT code is kept in the report.
                        ReportMessage objReportMessage = new ReportMessage();
                        objReportMessage.Order = drTask.TaskID;
                        objReportMessage.Message = "Não foi encontrado o documento no ficheiro SAFT";
                        objReportMessage.Local = docInfo.DocumentNumber + Environment.NewLine;
                        objReportMessage.Local += "Código AT: " + docInfo.ATDocCodeID;
                        this.lstReportMessage.Add(objReportMessage);

                        enumResult = EnumStatusCode.Error;
                        iError += 1;
                    }

                    // Example: 3 codes with 2 imported and 1 failure gives "Códigos: 3 -
                    // Importados: 2 - Falhas: 1". This overwrites the per-document reason, so
                    // after the loop sTaskReportMessage holds the summary that
                    // ProcessSetTaskFinish copies to the task row.
                    this.sTaskReportMessage = String.Format("Códigos: {0} - Importados: {1}", fileResponse.DocumentInfo.Length.ToString(), iImport.ToString());
                    if (iError > 0) this.sTaskReportMessage += " - Falhas: " + iError.ToString();
                    drTask.Message = this.sTaskReportMessage;

                    Application.DoEvents();
                }
            }
            catch (Exception exc)
            {
                // Documents after the one that threw are not processed; report entries and inserts
                // already made for earlier documents remain.
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao importar códigos: " + exc.Message;
            }

            return enumResult;
        }

        /// <summary>
        /// Builds one EXEC of spDocumentoSAFT_ATGTInsert with positional arguments: type ID, entry
        /// date, number, customer ID, supplier ID, return code, description, AT code and movement
        /// status. Returns whatever UpdateData returns, or Error when building the text throws.
        /// </summary>
        private EnumStatusCode ProcessResultDocMovementUpdate(SourceDocumentsMovementOfGoodsStockMovement docTransporte, string sATDocCodeID, string sReturnCode, string sDescription)
        {
            try
            {
                // DocumentNumber must have the form "type serie/number", for example "GT 1/123".
                // Without a '/', sDocNum[1] throws IndexOutOfRangeException; the catch below then
                // returns Error for this document alone.
                string[] sDocNum = docTransporte.DocumentNumber.Split('/');
                StringBuilder sbQuery = new StringBuilder();

                sbQuery.Append(" exec [dbo].[spDocumentoSAFT_ATGTInsert] ");
                // The type ID is appended without quotes, as a numeric argument; an unmapped
                // prefix throws here before anything is sent.
                sbQuery.Append(this.ProcessResulGetTipoDocumentoID(sDocNum[0]));
                sbQuery.Append(", '");
                // Invariant culture keeps the date text the same whatever the regional settings of
                // the machine.
                sbQuery.Append(docTransporte.SystemEntryDate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                sbQuery.Append("', '");
                // Only the text between the first and second '/' is used, so "GT 1/12/3" sends
                // "12".
                sbQuery.Append(this.EscapeSqlValue(sDocNum[1]));
                sbQuery.Append("', ");
                // Exactly one of the customer and supplier slots gets the ID and the other gets
                // null, keeping the positional argument count the same.
                if (docTransporte.ItemElementName == ItemChoiceType.CustomerID)
                {
                    sbQuery.Append("'");
                    sbQuery.Append(this.EscapeSqlValue(docTransporte.Item));
                    sbQuery.Append("', null, ");
                }
                else
                {
                    sbQuery.Append("null, '");
                    sbQuery.Append(this.EscapeSqlValue(docTransporte.Item));
                    sbQuery.Append("', ");
                }
                // Appended without quotes or escaping, so the caller must pass a numeric literal
                // such as "0".
                sbQuery.Append(sReturnCode);
                sbQuery.Append(", '");
                sbQuery.Append(this.EscapeSqlValue(sDescription));
                sbQuery.Append("', '");
                sbQuery.Append(this.EscapeSqlValue(sATDocCodeID));
                sbQuery.Append("', '");
                sbQuery.Append(docTransporte.DocumentStatus.MovementStatus.ToString());
                sbQuery.Append("'");

                return this.UpdateData(sbQuery.ToString());
            }
            catch (Exception exc)
            {
                this.sTaskReportMessage = "Erro ao actualizar dados. (" + exc.Message + ")";
                return EnumStatusCode.Error;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a T-SQL string literal, e.g.
        /// O'Neil becomes O''Neil. A null input comes back null, and StringBuilder.Append then adds
        /// nothing, leaving ''.
        /// </summary>
        private string EscapeSqlValue(string sValue)
        {
            if (sValue == null) return null;
            return sValue.Replace("'", "''");
        }

        /// <summary>
        /// The match is exact and case-sensitive on the text before '/', e.g. "GR 2" gives "28"
        /// while "gr 2" or "GR  2" fall to the default.
        /// </summary>
        private string ProcessResulGetTipoDocumentoID(string sDocTypeAndSerie)
        {
            // Only series 1 and 2 of the GT/GR/GC/GD types are mapped. Any other prefix throws
            // ArgumentOutOfRangeException, which the caller reports as a failure of that document.
            switch (sDocTypeAndSerie)
            {
                case ("GT 1"):
                    return "6";
                case ("GR 1"):
                    return "8";
                case ("GC 1"):
                    return "13";
                case ("GD 1"):
                    return "14";
                case ("GT 2"):
                    return "26";
                case ("GR 2"):
                    return "28";
                case ("GC 2"):
                    return "33";
                case ("GD 2"):
                    return "34";
                default:
                    throw new ArgumentOutOfRangeException("sDocTypeAndSerie");
            }
        }

        /// <summary>
        /// Copies the task's final status and sTaskReportMessage to its row, updates the counters,
        /// scrolls the grid and returns index + 1 so the caller can pass it back for the next task.
        /// </summary>
        private int ProcessSetTaskFinish(EnumStatusCode enumResult, int index, DataSetTasks.DTTasksRow drTask)
        {
            drTask.StatusCode = enumResult.GetHashCode();
            drTask.Status = GetStatusMessage(enumResult);
            // Whatever text the task left in sTaskReportMessage becomes the row's message, which
            // the warning report below also reads.
            drTask.Message = sTaskReportMessage;
            UpgradeCounts(enumResult);
            RefreshCountLabels();

            // From the eleventh row on, the grid scrolls to keep the current row five rows below
            // the top, e.g. index 12 shows row 7 first.
            if (index >= 10)
                this.dgProgress.FirstDisplayedScrollingRowIndex = index - 5;
            index += 1;

            Application.DoEvents();

            // Only warnings reach the report here; errors are not added by this method.
            if (enumResult == EnumStatusCode.Warning && drTask.TaskID != 6)
            {
                // Especial Attention
                ReportMessage objReportMessage = new ReportMessage();
                objReportMessage.Order = drTask.TaskID;
                objReportMessage.Message = drTask.Message;
                objReportMessage.Local = drTask.Action;
                lstReportMessage.Add(objReportMessage);
            }

            return index;
        }

        /// <summary>
        /// Marks the row as running and clears the shared message so the task starts without text
        /// from the previous one; Success is returned as the starting result for the caller to
        /// overwrite.
        /// </summary>
        private EnumStatusCode ProcessSetTaskStart(DataSetTasks.DTTasksRow drTask)
        {
            drTask.Status = GetStatusMessage(EnumStatusCode.Running);
            drTask.StatusCode = EnumStatusCode.Running.GetHashCode();
            Application.DoEvents();

            sTaskReportMessage = "";
            EnumStatusCode enumResult = EnumStatusCode.Success;

            return enumResult;
        }

        /// <summary>
        /// Reads the audit file path from txtFolder. The field is reset first so a failed load
        /// never leaves an earlier file in place for the later checks; an empty path, a null result
        /// or an exception all return Error with a message.
        /// </summary>
        private EnumStatusCode ProcessResultLoadAuditFile()
        {
            EnumStatusCode enumResult = EnumStatusCode.Error;

            this.fileMovementGoods = null;
            string sFilePath = this.txtFolder.Text;

            try
            {
                if (String.IsNullOrEmpty(sFilePath))
                {
                    sTaskReportMessage = "Não foi indicado ficheiro com os documentos de transporte.";
                }
                else
                {
                    fileMovementGoods = XMLUtils.AuditFileDeserialize0102(sFilePath);
                    if (fileMovementGoods != null) enumResult = EnumStatusCode.Success;
                    else
                    {
                        sTaskReportMessage = "Não foi possível carregar o ficheiro de documentos de transporte ou está vazio.";
                    }
                }
            }
            catch (Exception exc)
            {
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao carregar o ficheiro com os documentos de transporte: " + exc.Message;
            }

            return enumResult;
        }

        /// <summary>
        /// Passes both the file header's TaxRegistrationNumber and the selected company's NC
        /// through removeNonNumericCharacter and compares the results; a missing file also returns
        /// Error.
        /// </summary>
        private EnumStatusCode ProcessResultCheckNIF()
        {
            EnumStatusCode enumResult = EnumStatusCode.Error;

            if (fileMovementGoods == null)
            {
                sTaskReportMessage = "Não foi carregado ficheiro de documentos de transporte.";
            }
            else if (OBROTRA.Util.Converter.removeNonNumericCharacter(fileMovementGoods.Header.TaxRegistrationNumber) != Util.Converter.removeNonNumericCharacter(WinAppContext.Empresa.NC))
            {
                sTaskReportMessage = "O ficheiro de documentos de transporte carregado não corresponde à empresa seleccionada.";
            }
            else
            {
                enumResult = EnumStatusCode.Success;
            }

            return enumResult;
        }

        /// <summary>
        /// Same pattern as the audit file load, reading the path from txtFileResult and resetting
        /// fileResponse first.
        /// </summary>
        private EnumStatusCode ProcessResultLoadSAFTResponse()
        {
            EnumStatusCode enumResult = EnumStatusCode.Error;

            this.fileResponse = null;
            string sFilePath = this.txtFileResult.Text;

            try
            {
                if (String.IsNullOrEmpty(sFilePath))
                {
                    sTaskReportMessage = "Não foi indicado ficheiro de resposta.";
                }
                else
                {
                    fileResponse = XMLUtils.ResponseFileDeserialize0102(sFilePath);
                    if (fileResponse != null) enumResult = EnumStatusCode.Success;
                    else
                    {
                        sTaskReportMessage = "Não foi possível carregar o ficheiro de resposta.";
                    }
                }
            }
            catch (Exception exc)
            {
                enumResult = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao carregar o ficheiro de resposta: " + exc.Message;
            }

            return enumResult;
        }

        /// <summary>
        /// Checks that the response accounts for every stock movement. The out counts are set even
        /// on failure, as zero when a file is missing.
        /// </summary>
        private EnumStatusCode ProcessResultResponseMatchAuditFile(out int iResponsesSuccess, out int iResponsesError)
        {
            EnumStatusCode enumResult = EnumStatusCode.Error;
            iResponsesSuccess = 0;
            iResponsesError = 0;

            if (fileMovementGoods == null)
            {
                sTaskReportMessage = "Não foi carregado ficheiro de documentos de transporte.";
            }
            else if (fileResponse == null)
            {
                sTaskReportMessage = "Não foi carregado ficheiro de resposta.";
            }
            else
            {
                int iDocumentNumberResponse = 0;
                int iDocumentNumberMovementOfGoods = 0;

                if (this.fileResponse.DocumentInfo != null) iResponsesSuccess = this.fileResponse.DocumentInfo.Length;
                if (this.fileResponse.Error != null) iResponsesError = this.fileResponse.Error.Length;

                // A missing SourceDocuments, MovementOfGoods or StockMovement counts as zero
                // documents instead of throwing.
                if (fileMovementGoods.SourceDocuments != null && fileMovementGoods.SourceDocuments.MovementOfGoods != null && fileMovementGoods.SourceDocuments.MovementOfGoods.StockMovement != null)
                    iDocumentNumberMovementOfGoods = fileMovementGoods.SourceDocuments.MovementOfGoods.StockMovement.Length;

                iDocumentNumberResponse = iResponsesError + iResponsesSuccess;
                if (iDocumentNumberResponse != iDocumentNumberMovementOfGoods)
                {
                    // Several errors can refer to one document line, so errors are recounted by
                    // distinct line. Example: 10 movements, 8 DocumentInfo and 3 errors, two on
                    // the same line: 8 + 3 = 11 fails, then 8 + 2 = 10 passes.
                    iDocumentNumberResponse = iResponsesSuccess + this.CountErrorsByLine();
                }

                if (iDocumentNumberResponse != iDocumentNumberMovementOfGoods)
                {
                    sTaskReportMessage = "O nº de documentos (" + iDocumentNumberMovementOfGoods.ToString() + ") e o nº de respostas (" + iDocumentNumberResponse.ToString() + ") são diferentes.";
                }
                else
                {
                    sTaskReportMessage = "Existem " + iDocumentNumberMovementOfGoods.ToString() + " documentos de transporte a tratar.";
                    enumResult = EnumStatusCode.Success;
                }
            }

            return enumResult;
        }

        /// <summary>
        /// Counts the distinct LineNumber values among the response errors; returns 0 when Error is
        /// null.
        /// </summary>
        private int CountErrorsByLine()
        {
            List<long> lineNumberErrors = new List<long>();
            int iCountError = 0;
            if (this.fileResponse.Error == null) return iCountError;
            foreach (var item in this.fileResponse.Error)
            {
                if (!lineNumberErrors.Contains(item.LineNumber))
                {
                    lineNumberErrors.Add(item.LineNumber);
                    iCountError += 1;
                }
            }

            return iCountError;
        }

        #region "SET FORM SIZE"

        private void SetBaseSize()
        {
            this.Width = 537;
            this.Height = 468;
        }

        /// <summary>
        /// The splitter distance is set after the form is enlarged, so the 420 position is applied
        /// within the wider form; layout is then performed again with events pumped in between.
        /// </summary>
        private void SetGridSize()
        {
            this.Width = 800;
            this.Height = 600;
            Application.DoEvents();
            this.ResumeLayout();

            this.pnlInventory.SplitterDistance = 420;
            pnlInventory.PerformAutoScale();
            pnlInventory.PerformLayout();

            Application.DoEvents();
            this.ResumeLayout();

            pnlInventory.PerformAutoScale();
            pnlInventory.PerformLayout();

            Application.DoEvents();
            this.ResumeLayout();
        }
        #endregion

        #region "INVENTORY"
        /// <summary>
        /// dsTmp is cleared before LoadInventory so the row check below only sees data loaded by
        /// this call. With no rows the wizard shows the reason and jumps to its final step.
        /// </summary>
        private void ProcessInventory()
        {
            dsTmp = null;

            this.LoadInventory();

            if (this.dsTmp != null && this.dsTmp.Tables.Count > 0 && this.dsTmp.Tables[0].Rows.Count > 0)
            {
                this.CheckProductCategory();
                Application.DoEvents();
                this.ResumeLayout();

                this.grdInventory.Visible = true;

                // The category button stays visible while bAllowUpdateProductCategory is null or
                // true; it is hidden only once CheckProductCategory has set it to false.
                if (!this.bAllowUpdateProductCategory.HasValue || this.bAllowUpdateProductCategory.Value)
                {
                    this.btnCorrigirCategoria.Visible = true;
                    this.btnCorrigirCategoria.Enabled = true;
                    this.btnCorrigirCategoria.BringToFront();
                }
                else this.btnCorrigirCategoria.Visible = false;

                this.btnCorrigirStock.Visible = true;
                this.btnCorrigirStock.Enabled = true;
                this.btnCorrigirStock.BringToFront();
            }
            else
            {
                this.ShowUserInputInformation("Não foram obtidas linhas de inventário. Por isso não é possível gerar o ficheiro.");
                this.SetFinalPainel("Assistente terminou",
                    "Não foram obtidas linhas de inventário. Por isso não é possível gerar o ficheiro.",
                    "As empresas sem existências e obrigadas por a lei a comunicar o Inventário, devem declarar no portal e-fatura que não têm existências.");
                this.WizardBase.CurrentStepIndex = this.WizardBase.WizardSteps.Count - 1;
            }
        }

        private Boolean CheckProductCategory()
        {
            if (this.dsTmp != null && this.dsTmp.Tables[0].Rows.Count > 0)
            {
                DataView oDV = this.dsTmp.Tables[0].DefaultView;

                // The filter is set on the table's DefaultView, which anything bound to the table
                // shares, so it is cleared again before each return.
                oDV.RowFilter = "ProductCategory = ''";
                if (oDV.Count > 0)
                {
                    // Once set to true it stays true, because the else branch below only changes a
                    // null value.
                    bAllowUpdateProductCategory = true;
                    this.ShowUserInputInformation("Ainda existem produtos sem 'Categoria'." + Environment.NewLine + Environment.NewLine +
                            "Tem que indicar a 'Categoria' dos produtos para poder extrair o inventário.");

                    oDV.RowFilter = string.Empty;
                    return false;
                }
                else
                {
                    // Becomes false only on a first check that finds no empty category, which
                    // hides the correction button for the rest of the run.
                    if (!bAllowUpdateProductCategory.HasValue)
                        bAllowUpdateProductCategory = false;
                }
                oDV.RowFilter = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// Returns false when any product has an empty unit, or when products with quantity zero or
        /// below exist and the user does not answer Yes; returns true when there are no rows.
        /// </summary>
        private Boolean CheckProductUnitQuantity()
        {
            if (this.dsTmp != null && this.dsTmp.Tables[0].Rows.Count > 0)
            {
                DataView oDV = this.dsTmp.Tables[0].DefaultView;

                oDV.RowFilter = "UnitOfMeasure = ''";
                if (oDV.Count > 0)
                {
                    this.ShowUserInputInformation("Ainda existem produtos sem 'Unidade'." + Environment.NewLine + Environment.NewLine +
                            "Tem que indicar a 'Unidade' nos produtos para poder extrair o inventário.");


                    oDV.RowFilter = string.Empty;
                    return false;
                }

                // The filter matches zero as well as negative quantities; the question only asks
                // for confirmation and does not remove those rows here.
                oDV.RowFilter = "ClosingStockQuantity <= 0";
                if (oDV.Count > 0)
                {
                    if (this.ShowUserQuestion("Ainda existem produtos com 'Quantidade' negativa ou a zero." + Environment.NewLine + Environment.NewLine +
                            "Já verificou todas as existencias e pretende extrair o inventário?" + Environment.NewLine + Environment.NewLine +
                            "(Se continuar apenas serão exportadas as linhas com quantidade maior que zero.)") != DialogResult.Yes)
                    {
                        oDV.RowFilter = string.Empty;
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
    }
}
