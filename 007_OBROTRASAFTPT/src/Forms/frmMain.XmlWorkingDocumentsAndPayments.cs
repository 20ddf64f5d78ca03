/*
 * Turns rows of the shared dsTmp DataSet into SAF-T 1.03 SourceDocuments object graphs, one for
 * working documents and one for payments, and serializes each to a file. It also fills placeholder
 * tokens in SQL text and output file names from the two date pickers, and writes the wizard's
 * closing page from a status code. Each builder reads a header table, then child tables named as
 * the header name plus a suffix, matched by DocumentoId or DocumentoLinhaID. Failures do not
 * throw: the builders return EnumStatusCode.Error and leave the reason in sTaskReportMessage.
 * SetFinalStepMessage turns such codes into the final page.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Forms;

using OBROTRA.SAFTPT.Classes;
using OBROTRA.SAFTPT.Classes.SAFT_1_03;
using SourceDocuments = OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments;
using OrderReferences = OBROTRA.SAFTPT.Classes.SAFT_1_03.OrderReferences;
using Tax = OBROTRA.SAFTPT.Classes.SAFT_1_03.Tax;
using Currency = OBROTRA.SAFTPT.Classes.SAFT_1_03.Currency;
using PaymentMechanism = OBROTRA.SAFTPT.Classes.SAFT_1_03.PaymentMechanism;
using ItemChoiceType = OBROTRA.SAFTPT.Classes.SAFT_1_03.ItemChoiceType;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        /// <summary>
        /// Builds the WorkingDocuments section from table sTable, with its lines from the lines
        /// table and per-line order references from the orders table, then serializes it to
        /// sFileName. It returns Success after serializing. It returns Error with
        /// sTaskReportMessage set when sTable is missing or when any parse, enum lookup, filter or
        /// serialization step throws.
        /// </summary>
        private EnumStatusCode BuildXMLWorkingDocuments0103(string sFileName, string sTable)
        {
            DataView dvLines;
            DataView dvLinesOrders;

            // Child table names are derived by suffix: for sTable "X" the lines come from "XLines"
            // and the order references from "XOrders".
            string sTableLines = sTable + "Lines";
            string sTableLinesOrders = sTable + "Orders";
            EnumStatusCode enumStatus;

            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    
                    SourceDocuments objSourceDocuments = new SourceDocuments();
                    SourceDocumentsWorkingDocuments objSalesWorkingDocuments = new SourceDocumentsWorkingDocuments();
                    // NumberOfEntries starts as the header row count. Once the loop ends, it and
                    // the array are cut down to the documents actually written.
                    objSalesWorkingDocuments.NumberOfEntries = dsTmp.Tables[sTable].Rows.Count.ToString();
                    // Batch TotalCredit and TotalDebit are summed from the header columns of the
                    // documents that get written, not from their lines.
                    objSalesWorkingDocuments.TotalCredit = 0;
                    objSalesWorkingDocuments.TotalDebit = 0;

                    // Sized for every header row. Documents skipped below leave trailing empty
                    // slots, which the Array.Resize after the loop removes.
                    SourceDocumentsWorkingDocumentsWorkDocument[] ObjSalesWorkingDocument = new SourceDocumentsWorkingDocumentsWorkDocument[dsTmp.Tables[sTable].Rows.Count];
                    Int32 iCountWorkingDocument = 0;

                    // Application.DoEvents lets the form process pending window messages so the
                    // wizard stays responsive during a long build. The calls throughout these
                    // loops serve the same purpose.
                    Application.DoEvents();

                    foreach (DataRow drDoc in dsTmp.Tables[sTable].Rows)
                    {
                        SourceDocumentsWorkingDocumentsWorkDocument objWorkingDocument = new SourceDocumentsWorkingDocumentsWorkDocument();
                        objWorkingDocument.DocumentNumber = drDoc["DocumentNumber"].ToString();
                        objWorkingDocument.DocumentStatus = new SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus();
                        // Enum.Parse matches the column text against the enum's member names,
                        // case-sensitive. A value naming no member, or empty text, throws and
                        // sends the whole build to the catch block as Error.
                        objWorkingDocument.DocumentStatus.WorkStatus = (WorkStatus)Enum.Parse(typeof(WorkStatus), drDoc["WorkStatus"].ToString());
                        // DateTime.Parse uses the current culture, so date columns must hold text
                        // that culture can read. A failure ends the build as Error.
                        objWorkingDocument.DocumentStatus.WorkStatusDate = DateTime.Parse(drDoc["WorkStatusDate"].ToString());
                        // Free-text fields go through XmlUtils.RemoveInvalidXmlChars before
                        // entering the graph. Identifier fields such as DocumentNumber and Hash
                        // are copied as they are.
                        objWorkingDocument.DocumentStatus.Reason = XmlUtils.RemoveInvalidXmlChars(drDoc["Reason"].ToString());
                        objWorkingDocument.DocumentStatus.SourceID = drDoc["DocumentStatus.SourceID"].ToString();
                        objWorkingDocument.Hash = drDoc["Hash"].ToString();
                        objWorkingDocument.HashControl = drDoc["HashControl"].ToString();
                        objWorkingDocument.Period = drDoc["Period"].ToString();
                        objWorkingDocument.WorkDate = DateTime.Parse(drDoc["WorkDate"].ToString());
                        objWorkingDocument.WorkType = (WorkType)Enum.Parse(typeof(WorkType), drDoc["WorkType"].ToString());
                        objWorkingDocument.SourceID = drDoc["SourceID"].ToString();
                        objWorkingDocument.SystemEntryDate = DateTime.Parse(drDoc["SystemEntryDate"].ToString());
                        // EACCode is optional and stays null when the column is empty.
                        if (!string.IsNullOrEmpty(drDoc["EACCode"].ToString()))
                            objWorkingDocument.EACCode = XmlUtils.RemoveInvalidXmlChars(drDoc["EACCode"].ToString());
                        objWorkingDocument.CustomerID = drDoc["CustomerID"].ToString();
                        
                        Application.DoEvents();

                        // If the lines table is absent, documents are still written but without
                        // Line elements. If it exists, a document with no matching lines is
                        // skipped entirely by the continue below, so it is neither counted nor
                        // added to the totals.
                        if (dsTmp.Tables.Contains(sTableLines))
                        {
                            // The filter builds a numeric comparison into the expression text, so
                            // an empty DocumentoId makes the expression invalid and the build
                            // fails. OriginalRows shows the original version of each row, so rows
                            // added since the last AcceptChanges have none and are not matched.
                            dvLines = new DataView(dsTmp.Tables[sTableLines], "DocumentoId = " + drDoc["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);

                            if (dvLines.Count == 0)
                                continue;

                            // One Line per matching row, filled in view order with iCountLine as
                            // the write index.
                            SourceDocumentsWorkingDocumentsWorkDocumentLine[] objWorkingLine = new SourceDocumentsWorkingDocumentsWorkDocumentLine[dvLines.Count];
                            Int32 iCountLine = 0;
                            foreach (DataRowView drLine in dvLines)
                            {
                                SourceDocumentsWorkingDocumentsWorkDocumentLine objLine = new SourceDocumentsWorkingDocumentsWorkDocumentLine();

                                objLine.LineNumber = drLine["LineNumber"].ToString();

                                if (dsTmp.Tables.Contains(sTableLinesOrders))
                                {
                                    // Order references are keyed per line by DocumentoLinhaID, not
                                    // per document. A line with no matching rows keeps
                                    // OrderReferences null.
                                    dvLinesOrders = new DataView(dsTmp.Tables[sTableLinesOrders], "DocumentoLinhaID = " + drLine["DocumentoLinhaID"].ToString(), "", DataViewRowState.OriginalRows);
                                    if (dvLinesOrders.Count > 0)
                                    {
                                        int iCountOrders = 0;
                                        objLine.OrderReferences = new OrderReferences[dvLinesOrders.Count];
                                        OrderReferences objInvoiceLinesOrders;

                                        foreach (DataRowView drLinesOrder in dvLinesOrders)
                                        {
                                            objInvoiceLinesOrders = new OrderReferences();
                                            objInvoiceLinesOrders.OriginatingON = drLinesOrder["OriginatingON"].ToString();
                                            objInvoiceLinesOrders.OrderDate = DateTime.Parse(drLinesOrder["OrderDate"].ToString());
                                            // The Specified flag marks OrderDate as present. It is
                                            // set for every reference built here.
                                            objInvoiceLinesOrders.OrderDateSpecified = true;
                                            objLine.OrderReferences[iCountOrders] = objInvoiceLinesOrders;
                                            iCountOrders++;
                                            Application.DoEvents();
                                        }
                                    }
                                }
                                objLine.ProductCode = drLine["ProductCode"].ToString();
                                objLine.ProductDescription = XmlUtils.RemoveInvalidXmlChars(drLine["ProductDescription"].ToString());
                                objLine.Quantity = decimal.Parse(drLine["Quantity"].ToString());
                                objLine.UnitOfMeasure = drLine["UnitOfMeasure"].ToString();
                                objLine.UnitPrice = decimal.Parse(drLine["UnitPrice"].ToString());
                                objLine.TaxPointDate = DateTime.Parse(drLine["TaxPointDate"].ToString());
                                Application.DoEvents();
                                objLine.Description = XmlUtils.RemoveInvalidXmlChars(drLine["Description"].ToString());
                                // AmountItemName picks the ItemChoiceType8 member under which the
                                // AmountItemValue decimal is emitted. The same Item becomes one
                                // element or another depending on that column.
                                objLine.ItemElementName = (ItemChoiceType8)Enum.Parse(typeof(ItemChoiceType8), drLine["AmountItemName"].ToString());
                                objLine.Item = decimal.Parse(drLine["AmountItemValue"].ToString());

                                // The Tax block is built only when TaxType has text. Otherwise Tax
                                // stays null, and TaxCode, TaxCountryRegion and the tax item
                                // columns are not read at all.
                                if (!string.IsNullOrEmpty(drLine["TaxType"].ToString()))
                                {
                                    objLine.Tax = new Tax();
                                    objLine.Tax.TaxType = (Classes.SAFT_1_03.TaxType)Enum.Parse(typeof(Classes.SAFT_1_03.TaxType), drLine["TaxType"].ToString());
                                    objLine.Tax.TaxCode = drLine["TaxCode"].ToString();
                                    objLine.Tax.TaxCountryRegion = drLine["TaxCountryRegion"].ToString();
                                    
                                    // TaxItemName picks the ItemChoiceType1 element for
                                    // TaxItemValue, the same choice pattern as the line amount.
                                    objLine.Tax.Item = decimal.Parse(drLine["TaxItemValue"].ToString());
                                    objLine.Tax.ItemElementName = (ItemChoiceType1)Enum.Parse(typeof(ItemChoiceType1), drLine["TaxItemName"].ToString());
                                }

                                if (!string.IsNullOrEmpty(drLine["TaxExemptionReason"].ToString()))
                                    objLine.TaxExemptionReason = XmlUtils.RemoveInvalidXmlChars(drLine["TaxExemptionReason"].ToString());

                                // SettlementAmount is always parsed, so the column must hold a
                                // number. It is flagged as present only when above zero; 0 or a
                                // negative value leaves SettlementAmountSpecified false.
                                objLine.SettlementAmount = decimal.Parse(drLine["SettlementAmount"].ToString());
                                if (objLine.SettlementAmount > 0)
                                    objLine.SettlementAmountSpecified = true;
                                else
                                    objLine.SettlementAmountSpecified = false;


                                objWorkingLine[iCountLine] = objLine;
                                iCountLine++;
                                Application.DoEvents();
                            }
                            objWorkingDocument.Line = objWorkingLine;
                        }

                        // Document totals come straight from the header row, with no check against
                        // the line values.
                        objWorkingDocument.DocumentTotals = new SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals();
                        objWorkingDocument.DocumentTotals.TaxPayable = decimal.Parse(drDoc["TaxPayable"].ToString());
                        objWorkingDocument.DocumentTotals.NetTotal = decimal.Parse(drDoc["NetTotal"].ToString());
                        objWorkingDocument.DocumentTotals.GrossTotal = decimal.Parse(drDoc["GrossTotal"].ToString());

                        // Currency is added only for codes other than EUR after upper-casing, so
                        // "eur" counts as EUR. Any other value, including empty text, builds the
                        // block and requires CurrencyAmount and ExchangeRate to parse.
                        if (drDoc["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            objWorkingDocument.DocumentTotals.Currency = new Currency();
                            objWorkingDocument.DocumentTotals.Currency.CurrencyCode = drDoc["CurrencyCode"].ToString().ToUpper();
                            objWorkingDocument.DocumentTotals.Currency.CurrencyAmount = decimal.Parse(drDoc["CurrencyAmount"].ToString());
                            objWorkingDocument.DocumentTotals.Currency.ExchangeRate = decimal.Parse(drDoc["ExchangeRate"].ToString());
                            objWorkingDocument.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }
                        Application.DoEvents();

                        // Reached only for documents that are written, so the batch totals cover
                        // exactly the documents in the array.
                        objSalesWorkingDocuments.TotalCredit += decimal.Parse(drDoc["TotalCredit"].ToString());
                        objSalesWorkingDocuments.TotalDebit += decimal.Parse(drDoc["TotalDebit"].ToString());

                        ObjSalesWorkingDocument[iCountWorkingDocument] = objWorkingDocument;
                        iCountWorkingDocument++;
                        Application.DoEvents();
                    }

                    // Trims the array to the written count. For example, 5 header rows with 2
                    // skipped for lacking lines leave 3 documents, and NumberOfEntries becomes 3.
                    Array.Resize(ref ObjSalesWorkingDocument, iCountWorkingDocument);
                    objSalesWorkingDocuments.NumberOfEntries = iCountWorkingDocument.ToString();
                    objSalesWorkingDocuments.WorkDocument = ObjSalesWorkingDocument;
                    objSourceDocuments.WorkingDocuments = objSalesWorkingDocuments;
                    
                    // The serializer receives a SourceDocuments in which only WorkingDocuments is
                    // set.
                    XMLUtils.SourceDocumentsSerialize0103(objSourceDocuments, sFileName);

                    enumStatus = EnumStatusCode.Success;
                }
                else
                {
                    enumStatus = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                enumStatus = EnumStatusCode.Error;
                // Any exception is reduced to Error, with its message appended to
                // sTaskReportMessage. The caller reads that field to learn why the build failed.
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }

            return enumStatus;
        }
        /// <summary>
        /// Builds the Payments section from table sTable, with payment methods from
        /// sTable+"Methods" and settled lines from sTable+"Lines", both matched by DocumentoId,
        /// then serializes it to sFileName. Unlike working documents, the batch TotalDebit and
        /// TotalCredit and each payment's NetTotal are computed from line amounts. TaxPayable is
        /// derived as GrossTotal minus NetTotal. Missing tables and exceptions are handled as in
        /// BuildXMLWorkingDocuments0103.
        /// </summary>
        private EnumStatusCode BuildXMLPayments0103(string sFileName, string sTable)
        {
            LogMessage("Vai criar o XML dos Recibos");
            DataView dvMethods;
            DataView dvLines;

            string sTableMethods = sTable + "Methods";
            string sTableLines = sTable + "Lines";
            EnumStatusCode enumStatus;

            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    SourceDocuments objSourceDocuments = new SourceDocuments();
                    SourceDocumentsPayments objSalesPayments = new SourceDocumentsPayments();
                    // Provisional value, reset to the written count after the loop because
                    // payments skipped for lacking lines drop out.
                    objSalesPayments.NumberOfEntries = dsTmp.Tables[sTable].Rows.Count.ToString();
                    // Batch totals are accumulated from line amounts inside the line loop, not
                    // from header columns.
                    objSalesPayments.TotalCredit = 0;
                    objSalesPayments.TotalDebit = 0;

                    SourceDocumentsPaymentsPayment[] ObjSalesPayment = new SourceDocumentsPaymentsPayment[dsTmp.Tables[sTable].Rows.Count];
                    Int32 iCountPayment = 0;

                    Application.DoEvents();
                    LogMessage("    Recibos: " + dsTmp.Tables[sTable].Rows.Count.ToString());
                    foreach (DataRow drDoc in dsTmp.Tables[sTable].Rows)
                    {
                        SourceDocumentsPaymentsPayment objPayment = new SourceDocumentsPaymentsPayment();
                        objPayment.DocumentTotals = new SourceDocumentsPaymentsPaymentDocumentTotals();
                        // NetTotal starts at zero and is built up line by line as a signed sum.
                        objPayment.DocumentTotals.NetTotal = 0;
                        objPayment.PaymentRefNo = drDoc["PaymentRefNo"].ToString();
                        objPayment.Period = drDoc["Period"].ToString();
                        objPayment.TransactionDate = DateTime.Parse(drDoc["TransactionDate"].ToString());
                        objPayment.PaymentType = (SAFTPTPaymentType)Enum.Parse(typeof(SAFTPTPaymentType), drDoc["PaymentType"].ToString());
                        objPayment.SystemID = drDoc["SystemID"].ToString();
                        objPayment.DocumentStatus = new SourceDocumentsPaymentsPaymentDocumentStatus();
                        objPayment.DocumentStatus.PaymentStatus = (PaymentStatus)Enum.Parse(typeof(PaymentStatus), drDoc["PaymentStatus"].ToString());
                        objPayment.DocumentStatus.PaymentStatusDate = DateTime.Parse(drDoc["PaymentStatusDate"].ToString());
                        objPayment.DocumentStatus.Reason = XmlUtils.RemoveInvalidXmlChars(drDoc["Reason"].ToString());
                        objPayment.DocumentStatus.SourceID = drDoc["DocumentStatus.SourceID"].ToString();
                        objPayment.DocumentStatus.SourcePayment = (SAFTPTSourcePayment)Enum.Parse(typeof(SAFTPTSourcePayment), drDoc["SourcePayment"].ToString());
                        objPayment.SourceID = drDoc["SourceID"].ToString();
                        objPayment.SystemEntryDate = DateTime.Parse(drDoc["SystemEntryDate"].ToString());
                        objPayment.CustomerID = drDoc["CustomerID"].ToString();


                        Application.DoEvents();
                        // Methods are optional: without the table or matching rows, PaymentMethod
                        // stays null. They are built before the lines check, so a payment later
                        // skipped for having no lines discards them.
                        if (dsTmp.Tables.Contains(sTableMethods))
                        {
                            dvMethods = new DataView(dsTmp.Tables[sTableMethods], "DocumentoId = " + drDoc["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);
                            if (dvMethods.Count > 0)
                            {
                                objPayment.PaymentMethod = new PaymentMethod[dvMethods.Count];
                                int iCountMethods = 0;
                                PaymentMethod objPaymentMethods;

                                foreach (DataRowView drMethods in dvMethods)
                                {
                                    objPaymentMethods = new PaymentMethod();
                                    objPaymentMethods.PaymentMechanism = (PaymentMechanism)Enum.Parse(typeof(PaymentMechanism), drMethods["PaymentMechanism"].ToString());
                                    objPaymentMethods.PaymentAmount = decimal.Parse(drMethods["PaymentAmount"].ToString());
                                    objPaymentMethods.PaymentDate = DateTime.Parse(drMethods["PaymentDate"].ToString());
                                    objPayment.PaymentMethod[iCountMethods] = objPaymentMethods;
                                    iCountMethods++;
                                    Application.DoEvents();
                                }
                            }
                        }

                        if (dsTmp.Tables.Contains(sTableLines))
                        {
                            // A payment with no matching lines is skipped by the continue below.
                            // It is not counted and adds nothing to the batch totals.
                            dvLines = new DataView(dsTmp.Tables[sTableLines], "DocumentoId = " + drDoc["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);
                            LogMessage("    Linhas: " + dvLines.Count.ToString());
                            if (dvLines.Count == 0)
                                continue;

                            // Sized to the row count because every row produces exactly one Line
                            // object, whether it starts a new LineNumber or repeats the previous
                            // one.
                            SourceDocumentsPaymentsPaymentLine[] objPaymentLine = new SourceDocumentsPaymentsPaymentLine[dvLines.Count];
                            int iCountline = 0;
                            // numberofLine holds the LineNumber of the previous row, and objLine
                            // is the line not yet stored. A line is written to the array only when
                            // the next row replaces it; the last one is written after the loop.
                            string numberofLine = String.Empty;
                            SourceDocumentsPaymentsPaymentLine objLine = null;
                            decimal dSettlementAmount = 0;
                            foreach (DataRowView drLine in dvLines)
                            {

                                // Grouping relies on row order: only consecutive rows with the
                                // same LineNumber count as a repeat. Example: rows with LineNumber
                                // 1, 1, 2 give three Line objects, and the second reuses the first
                                // one's SourceDocumentID.
                                if (numberofLine != drLine["LineNumber"].ToString())
                                {
                                    if (objLine != null)
                                    {
                                        objPaymentLine[iCountline] = objLine;
                                        iCountline++;
                                    }

                                    objLine = new SourceDocumentsPaymentsPaymentLine();
                                    objLine.LineNumber = drLine["LineNumber"].ToString();
                                    dSettlementAmount = 0;

                                    // A new LineNumber takes the source document reference
                                    // (OriginatingON, InvoiceDate, Description) and
                                    // SettlementAmount from this row.
                                    objLine.SourceDocumentID = new SourceDocumentsPaymentsPaymentLineSourceDocumentID[1];
                                    objLine.SourceDocumentID[0] = new SourceDocumentsPaymentsPaymentLineSourceDocumentID();
                                    objLine.SourceDocumentID[0].OriginatingON = drLine["OriginatingON"].ToString();
                                    objLine.SourceDocumentID[0].InvoiceDate = DateTime.Parse(drLine["InvoiceDate"].ToString());
                                    objLine.SourceDocumentID[0].Description = XmlUtils.RemoveInvalidXmlChars(drLine["Description"].ToString());

                                    objLine.SettlementAmount = decimal.Parse(drLine["SettlementAmount"].ToString());
                                    if (objLine.SettlementAmount > 0)
                                        objLine.SettlementAmountSpecified = true;
                                    else
                                        objLine.SettlementAmountSpecified = false;


                                    objLine.ItemElementName = (ItemChoiceType9)System.Enum.Parse(typeof(ItemChoiceType9), drLine["AmountItemName"].ToString());
                                    // dSettlementAmount holds this row's amount, which feeds the
                                    // batch totals and NetTotal below. It is replaced per row, not
                                    // accumulated across rows of the same line.
                                    dSettlementAmount = decimal.Parse(drLine["AmountItemValue"].ToString());
                                    objLine.Item = dSettlementAmount;
                                    numberofLine = objLine.LineNumber;
                                    Application.DoEvents();
                                }
                                else
                                {
                                    if (objLine != null)
                                    {
                                        objPaymentLine[iCountline] = objLine;
                                        iCountline++;
                                    }
                                    // A repeated LineNumber shares the previous line's
                                    // SourceDocumentID array reference, not a copy, and leaves
                                    // SettlementAmount unset. Only the amount choice and value
                                    // come from this row.
                                    SourceDocumentsPaymentsPaymentLineSourceDocumentID[] prevSourceDocumentID = objLine.SourceDocumentID;
                                    objLine = new SourceDocumentsPaymentsPaymentLine();
                                    objLine.LineNumber = drLine["LineNumber"].ToString();
                                    objLine.SourceDocumentID = prevSourceDocumentID;
                                    objLine.ItemElementName = (ItemChoiceType9)System.Enum.Parse(typeof(ItemChoiceType9), drLine["AmountItemName"].ToString());
                                    dSettlementAmount = decimal.Parse(drLine["AmountItemValue"].ToString());
                                    objLine.Item = dSettlementAmount;
                                }

                                // Payment lines use PaymentTax with the ItemChoiceType choice. The
                                // block is built only when TaxType has text.
                                if (!string.IsNullOrEmpty(drLine["TaxType"].ToString()))
                                {
                                    objLine.Tax = new PaymentTax();
                                    objLine.Tax.TaxType = (Classes.SAFT_1_03.TaxType)Enum.Parse(typeof(Classes.SAFT_1_03.TaxType), drLine["TaxType"].ToString());
                                    objLine.Tax.TaxCode = drLine["TaxCode"].ToString();
                                    objLine.Tax.TaxCountryRegion = drLine["TaxCountryRegion"].ToString();
                                    objLine.Tax.Item = decimal.Parse(drLine["TaxItemValue"].ToString());
                                    objLine.Tax.ItemElementName = (ItemChoiceType)Enum.Parse(typeof(ItemChoiceType), drLine["TaxItemName"].ToString());
                                }
                                if (!string.IsNullOrEmpty(drLine["TaxExemptionReason"].ToString()))
                                    objLine.TaxExemptionReason = drLine["TaxExemptionReason"].ToString();


                                // Batch totals skip payments whose status is PaymentStatus.A, but
                                // their own NetTotal below is still computed from every line.
                                if (objPayment.DocumentStatus.PaymentStatus != PaymentStatus.A)
                                {
                                    if (objLine.ItemElementName == ItemChoiceType9.DebitAmount)
                                        objSalesPayments.TotalDebit += dSettlementAmount;
                                    else
                                        objSalesPayments.TotalCredit += dSettlementAmount;
                                }

                                // NetTotal is credit minus debit: each DebitAmount line subtracts
                                // and any other choice adds. Example: a credit line of 100.00 and
                                // a debit line of 20.00 give NetTotal 80.00.
                                if (objLine.ItemElementName == ItemChoiceType9.DebitAmount)
                                    objPayment.DocumentTotals.NetTotal = objPayment.DocumentTotals.NetTotal - dSettlementAmount;
                                else
                                    objPayment.DocumentTotals.NetTotal = objPayment.DocumentTotals.NetTotal + dSettlementAmount;

                                Application.DoEvents();
                            }
                            // Stores the last line, which the loop never flushes. iCountline
                            // already points at its slot.
                            if (objLine != null)
                                objPaymentLine[iCountline] = objLine;

                            objPayment.Line = new SourceDocumentsPaymentsPaymentLine[1];
                            objPayment.Line = objPaymentLine;
                        }

                        // Rounded to two decimals before TaxPayable is derived. Example: NetTotal
                        // 80.00 and a header GrossTotal of 98.40 give TaxPayable 18.40. A gross
                        // below the net yields a negative TaxPayable.
                        objPayment.DocumentTotals.NetTotal = Math.Round(objPayment.DocumentTotals.NetTotal, 2);
                        objPayment.DocumentTotals.GrossTotal = Math.Round(decimal.Parse(drDoc["GrossTotal"].ToString()), 2);
                        objPayment.DocumentTotals.TaxPayable = objPayment.DocumentTotals.GrossTotal - objPayment.DocumentTotals.NetTotal;

                        // Same currency rule as for working documents: only a code other than EUR,
                        // compared upper-cased, adds the Currency block.
                        if (drDoc["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            objPayment.DocumentTotals.Currency = new Currency();
                            objPayment.DocumentTotals.Currency.CurrencyCode = drDoc["CurrencyCode"].ToString().ToUpper();
                            objPayment.DocumentTotals.Currency.CurrencyAmount = decimal.Parse(drDoc["CurrencyAmount"].ToString());
                            objPayment.DocumentTotals.Currency.ExchangeRate = decimal.Parse(drDoc["ExchangeRate"].ToString());
                            objPayment.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }
                        Application.DoEvents();

                        ObjSalesPayment[iCountPayment] = objPayment;
                        iCountPayment++;
                        Application.DoEvents();
                        LogMessage("    Recibo: " + iCountPayment.ToString());
                    }

                    // Trims the slots left by skipped payments and makes NumberOfEntries match the
                    // written count.
                    Array.Resize(ref ObjSalesPayment, iCountPayment);
                    objSalesPayments.NumberOfEntries = iCountPayment.ToString();
                    objSalesPayments.Payment = ObjSalesPayment;
                    objSourceDocuments.Payments = objSalesPayments;
                    
                    XMLUtils.SourceDocumentsSerialize0103(objSourceDocuments, sFileName);

                    enumStatus = EnumStatusCode.Success;
                }
                else
                {
                    enumStatus = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                enumStatus = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }

            return enumStatus;
        }

        /// <summary>
        /// Substitutes every occurrence of prmDataInicio and prmDataFim with the start or end
        /// picker date as yyyy-MM-dd. prmDocTransporte becomes 1 for the MovementGoods extract and
        /// 0 otherwise. Values are inserted as raw text, so the SQL itself must supply any quotes
        /// around the dates.
        /// </summary>
        private string ReplaceSQLParameters(string sSQL)
        {
            sSQL = sSQL.Replace("prmDataInicio", this.dtpDataInicio.Value.ToString("yyyy-MM-dd"));
            sSQL = sSQL.Replace("prmDataFim", this.dtpDataFim.Value.ToString("yyyy-MM-dd"));
            if (ExtractType == EnumExtractType.MovementGoods)
                sSQL = sSQL.Replace("prmDocTransporte", "1");
            else
                sSQL = sSQL.Replace("prmDocTransporte", "0");

            return sSQL;
        }

        /// <summary>
        /// Fills file name placeholders: prmNC with the company's NC value, prmDate with the
        /// current clock date, and prmDataInicio and prmDataFim with the picker dates, all dates as
        /// yyyyMMdd. prmDate does not occur inside prmDataInicio or prmDataFim, so replacing it
        /// first leaves those tokens intact.
        /// </summary>
        private string ReplaceFileNameParameters(string sFileName)
        {
            sFileName = sFileName.Replace("prmNC", WinAppContext.Empresa.NC);
            sFileName = sFileName.Replace("prmDate", DateTime.Now.ToString("yyyyMMdd"));
            sFileName = sFileName.Replace("prmDataInicio", this.dtpDataInicio.Value.ToString("yyyyMMdd"));
            sFileName = sFileName.Replace("prmDataFim", this.dtpDataFim.Value.ToString("yyyyMMdd"));
            return sFileName;
        }

        /// <summary>
        /// Sets the wizard's final page from the status. Error goes to SetFinalStepError. Warning
        /// and Success compose a title, a next-step line and a body for SetFinalPainel. Any other
        /// status changes nothing except the back button, which is shown in every case.
        /// </summary>
        private void SetFinalStepMessage(EnumStatusCode enumStatus)
        {
            string message;
            string nextStep = String.Empty;

            StringBuilder msg = new StringBuilder();

            // Hidden first so the result-processing panel appears only after a successful
            // MovementGoods extract.
            pnlDocTransporteResultado.Visible = false;
            switch (enumStatus)
            {
                case EnumStatusCode.Error:
                    SetFinalStepError(EnumWizardErro.CreateFile);
                    break;
                case EnumStatusCode.Warning:
                    message = "Assistente concluído";

                    // For the MovementGoodsResult extract, a Warning means some submitted
                    // documents got no code. The text is fixed and lists no tasks.
                    if (ExtractType == EnumExtractType.MovementGoodsResult)
                    {
                        nextStep = "O ficheiro de resposta foi processado com sucesso.";
                        msg.Append("Todos os códigos da AT atribuidos aos documentos que foram submetidos foram registados com sucesso na aplicação.");
                        msg.Append(System.Environment.NewLine);
                        msg.Append(System.Environment.NewLine);
                        msg.Append("Mas há documentos para os quais não foi possível obter o código da AT.");
                        msg.Append(System.Environment.NewLine);
                        msg.Append(System.Environment.NewLine);
                        msg.Append("Deverá mandar gerar relatório para consultar informação dos documentos para os quais não foi obtido código da AT.");
                    }
                    else
                    {
                        // Only tasks that ended with Warning are listed as alerts to the
                        // user.
                        DataView dvMessageLogerrors = new DataView(this.dtTasks, "StatusCode=" + ((int)EnumStatusCode.Warning).ToString(), null, DataViewRowState.CurrentRows);

                        // A Periodic extract with invoicesCountDocs at zero is reported as having
                        // produced no file. In both branches, the loop below appends the warning
                        // tasks after this text.
                        if (invoicesCountDocs == 0 && ExtractType == EnumExtractType.Periodic)
                        {
                            nextStep = "Não existem dados para o periodo de Facturação indicado.";
                            msg.Append("Não foi gerado o ficheiro de exportação de dados.");
                            if (dvMessageLogerrors.Count > 0)
                            {
                                msg.Append(System.Environment.NewLine);
                                msg.Append("Verifique os alertas ocorridos:");
                                msg.Append(System.Environment.NewLine);
                            }
                        }
                        else
                        {
                            nextStep = "Os alertas ocorridos não compremetem a consistência dos dados.";                        
                            msg.Append("O ficheiro de exportação de dados foi criado em:");
                            msg.Append(System.Environment.NewLine);
                            msg.Append(this.sFinalFile);
                            msg.Append(System.Environment.NewLine);
                        }
                        foreach (DataRowView drrow in dvMessageLogerrors)
                        {
                            msg.Append(" - Acção:" + drrow["Action"].ToString() + "; Alerta: " + drrow["Message"].ToString());
                            msg.Append(System.Environment.NewLine);
                        }
                    }

                    SetFinalPainel(message, nextStep, msg.ToString());

                    // The report button is made visible only on the Warning path.
                    btnRelatorio.Visible = true;
                    break;
                case EnumStatusCode.Success:
                    message = "Assistente concluído com Sucesso";

                    if (ExtractType == EnumExtractType.MovementGoodsResult)
                    {
                        nextStep = "O ficheiro de resposta foi processado com sucesso.";
                        msg.Append("Todos os documentos que foram submetidos foram actualizados com o código da AT.");
                    }
                    else
                    {
                        nextStep = "O ficheiro de exportação de dados foi criado com sucesso.";
                        msg.Append("O ficheiro foi criado em:");
                        msg.Append(System.Environment.NewLine);
                        msg.Append(this.sFinalFile);
                        // A MovementGoods export adds the submission steps and shows
                        // pnlDocTransporteResultado so the returned result file can be loaded.
                        if (ExtractType == EnumExtractType.MovementGoods)
                        {
                            msg.AppendLine(System.Environment.NewLine);
                            msg.AppendLine("Agorá deverá efectuar os seguintes passos:");
                            msg.AppendLine(" 1. Aceder ao portal da AT e logar-se com os dados da Empresa.");
                            msg.AppendLine(" 2. Submeter o ficheiro que acabou de gerar.");
                            msg.AppendLine(" 3. No portal será gerado um ficheiro de resultado deverá guardar no seu computador.");
                            msg.AppendLine(" 4. No painel que se segue carregar em 'Procurar' e indicar o ficheiro que guardou.");
                            msg.AppendLine(" 5. Carregar no botão 'Processar resultado' para importar o resultado para a aplicação.");
                            pnlDocTransporteResultado.Visible = true;
                        }
                    }
                    SetFinalPainel(message, nextStep, msg.ToString());

                    break;
            }
            this.WizardBase.BackButtonVisible = true;
        }
    }
}
