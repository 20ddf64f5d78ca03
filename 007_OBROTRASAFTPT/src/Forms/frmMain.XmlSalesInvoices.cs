/*
 * Turns the invoice tables held in the form's shared DataSet dsTmp into SAF-T SalesInvoices object
 * graphs and writes them to a file, with one method per schema: the plain classes and the
 * SAFT_1_02 classes. Both take the same path: find the header table by name, then for each header
 * row filter the child tables whose names add Lines, Orders, References (and Payments for 1.0.2)
 * by DocumentoId or DocumentoLinhaID. From those rows they build the line and reference objects
 * and add the row's TotalCredit and TotalDebit to running sums, then trim the invoice array and
 * hand the SourceDocuments root to an XMLUtils serializer. Every cell is read through ToString and
 * then parsed, so a missing column or badly formatted value raises an exception. The method
 * catches it, stores a Portuguese message in sTaskReportMessage and returns EnumStatusCode.Error.
 * Application.DoEvents is called throughout the loops so the wizard window keeps processing
 * messages while large tables are converted.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.ExceptionHandling;
using OBROTRA.SAFTPT.Classes;
using SAFT_1_02 = OBROTRA.SAFTPT.Classes.SAFT_1_02;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : OBROTRA.Windows.Forms.FormWizardBase
    {
        #region Private Methods

        #region Build Sales Invoices

        /// <summary>
        /// Builds the older-schema SalesInvoices section from the DataSet table named sTable and
        /// serializes it to sFileName. Errors are returned as Error with
        /// sTaskReportMessage set, not thrown.
        /// </summary>
        private EnumStatusCode BuildXMLSalesInvoices(string sFileName, string sTable)
        {
            DataView dvLines;
            DataView dvOrders;
            DataView dvReferences;
            // Child table names come from the header table name: for sTable = "Invoices" the
            // method looks for "InvoicesLines", "InvoicesOrders" and "InvoicesReferences". A
            // missing Orders or References table only leaves those elements out, while a missing
            // Lines table writes every invoice without lines.
            string sTableLines = sTable + "Lines";
            string sTableOrders = sTable + "Orders";
            string sTableReferences = sTable + "References";

            try
            {
                // Without the header table no object graph is built and the serializer is never
                // called; the else branch reports the table name instead.
                if (dsTmp.Tables.Contains(sTable))
                {
                    // fisDocs is the root handed to the serializer at the end; only its
                    // SalesInvoices member is set here.
                    SourceDocuments fisDocs = new SourceDocuments();
                    SourceDocumentsSalesInvoices fisSales = new SourceDocumentsSalesInvoices();

                    // NumberOfEntries and the invoice array size start from the table's row
                    // count and are trimmed to the invoices written after the loop.
                    fisSales.NumberOfEntries = dsTmp.Tables[sTable].Rows.Count.ToString();
                    // Both totals start at zero and grow by each kept invoice's TotalCredit and
                    // TotalDebit columns, not by summing line amounts.
                    fisSales.TotalCredit = 0;
                    fisSales.TotalDebit = 0;

                    // The array is sized to the row count, and i fills it in table row order.
                    SourceDocumentsSalesInvoicesInvoice[] fisSalesInvoices = new SourceDocumentsSalesInvoicesInvoice[dsTmp.Tables[sTable].Rows.Count];
                    // i counts invoices actually stored, so it falls behind the row position
                    // whenever a header row is skipped for having no lines.
                    int i = 0;
                    SourceDocumentsSalesInvoicesInvoice fisInvoices;
                    SourceDocumentsSalesInvoicesInvoiceLine[] fisLine;
                    SourceDocumentsSalesInvoicesInvoiceLine fisInvoicesLine;
                    OrderReferences fisOrderReferences;

                    // Para cada registo da tabela de faturas
                    foreach (DataRow dr in dsTmp.Tables[sTable].Rows)
                    {
                        // A new invoice object per row, so no value from the previous row carries
                        // over.
                        fisInvoices = new SourceDocumentsSalesInvoicesInvoice();

                        fisInvoices.CustomerID = dr["CustomerID"].ToString();
                        // DateTime.Parse and decimal.Parse use the current thread culture, so the
                        // ToString text must match it. A DBNull cell becomes an empty string and
                        // throws FormatException, which the outer catch turns into an Error
                        // result.
                        fisInvoices.InvoiceDate = DateTime.Parse(dr["InvoiceDate"].ToString());
                        fisInvoices.InvoiceNo = dr["InvoiceNo"].ToString();
                        // Enum.Parse is case-sensitive here and needs the cell text to equal a
                        // member name or a numeric value of the enum. Anything else throws
                        // ArgumentException and aborts the whole build.
                        fisInvoices.InvoiceType = (InvoiceType)Enum.Parse(typeof(InvoiceType), dr["InvoiceType"].ToString());
                        fisInvoices.Period = dr["Period"].ToString();
                        fisInvoices.InvoiceStatus = (InvoiceStatus)Enum.Parse(typeof(InvoiceStatus), dr["InvoiceStatus"].ToString());
                        fisInvoices.Hash = dr["Hash"].ToString();
                        fisInvoices.HashControl = dr["HashControl"].ToString();
                        fisInvoices.SystemEntryDate = DateTime.Parse(dr["SystemEntryDate"].ToString());
                        fisInvoices.SelfBillingIndicator = dr["SelfBillingIndicator"].ToString();

                        // TransactionID is set only for a non-empty cell, so otherwise the
                        // property keeps its default instead of holding an empty string.
                        if (!string.IsNullOrEmpty(dr["TransactionID"].ToString()))
                        {
                            fisInvoices.TransactionID = dr["TransactionID"].ToString();
                        }

                        // TOTAIS DO DOCUMENTO
                        fisInvoices.DocumentTotals = new SourceDocumentsSalesInvoicesInvoiceDocumentTotals();
                        fisInvoices.DocumentTotals.TaxPayable = decimal.Parse(dr["TaxPayable"].ToString());
                        fisInvoices.DocumentTotals.NetTotal = decimal.Parse(dr["NetTotal"].ToString());
                        fisInvoices.DocumentTotals.GrossTotal = decimal.Parse(dr["GrossTotal"].ToString());

                        // The Settlement block exists only for a positive SettlementAmount; zero
                        // or negative amounts leave it null. The cell still has to parse, so an
                        // empty value throws before the test.
                        if (decimal.Parse(dr["SettlementAmount"].ToString()) > 0)
                        {
                            fisInvoices.DocumentTotals.Settlement = new Settlement();
                            // The *Specified flags follow the XmlSerializer rule for optional
                            // value-type members: false keeps PaymentMechanism and SettlementDate
                            // out of the XML, true lets SettlementAmount appear.
                            fisInvoices.DocumentTotals.Settlement.PaymentMechanismSpecified = false;
                            fisInvoices.DocumentTotals.Settlement.SettlementAmountSpecified = true;
                            fisInvoices.DocumentTotals.Settlement.SettlementAmount = decimal.Parse(dr["SettlementAmount"].ToString());
                            fisInvoices.DocumentTotals.Settlement.SettlementDateSpecified = false;
                            fisInvoices.DocumentTotals.Settlement.SettlementDiscount = dr["SettlementDiscount"].ToString();
                        }

                        // LINHAS DO DOCUMENTO
                        if (dsTmp.Tables.Contains(sTableLines))
                        {
                            // The filter is built by concatenating the DocumentoId text into the
                            // expression. OriginalRows shows unchanged, deleted and the original
                            // values of modified rows, so rows added since the table's last
                            // AcceptChanges are not matched.
                            dvLines = new DataView(dsTmp.Tables[sTableLines], "DocumentoId = " + dr["DocumentoId"].ToString(), "",
                                                   DataViewRowState.OriginalRows);

                            // Se não tem Linha
                            if (dvLines.Count == 0)
                            {
                                // An invoice with no matching lines is dropped entirely: continue
                                // skips its totals, its slot in fisSalesInvoices and the increment
                                // of i. Example: five header rows where the third has no lines
                                // give i = 4, so the array is later trimmed to four invoices and
                                // NumberOfEntries becomes "4".
                                continue;
                            }

                            // The line array is sized to the view count and l fills it in view
                            // order, so every slot ends up filled.
                            fisLine = new SourceDocumentsSalesInvoicesInvoiceLine[dvLines.Count];
                            int l = 0;

                            foreach (DataRowView drw in dvLines)
                            {
                                fisInvoicesLine = new SourceDocumentsSalesInvoicesInvoiceLine();

                                // AmountItemName selects which choice element the line amount is
                                // written as, and AmountItemValue supplies the value; the name
                                // must match an ItemChoiceType2 member exactly.
                                fisInvoicesLine.ItemElementName = (ItemChoiceType2)Enum.Parse(typeof(ItemChoiceType2), drw["AmountItemName"].ToString());
                                fisInvoicesLine.Item = decimal.Parse(drw["AmountItemValue"].ToString());

                                fisInvoicesLine.Description = drw["Description"].ToString();
                                fisInvoicesLine.LineNumber = drw["LineNumber"].ToString();
                                fisInvoicesLine.ProductCode = drw["ProductCode"].ToString();
                                fisInvoicesLine.ProductDescription = drw["ProductDescription"].ToString();
                                fisInvoicesLine.Quantity = decimal.Parse(drw["Quantity"].ToString());
                                fisInvoicesLine.SettlementAmount = decimal.Parse(drw["SettlementAmount"].ToString());

                                // SettlementAmount is always assigned, but the flag decides
                                // whether it is serialized: a value of 0 parses fine and is simply
                                // omitted.
                                if (fisInvoicesLine.SettlementAmount > 0)
                                {
                                    fisInvoicesLine.SettlementAmountSpecified = true;
                                }
                                else
                                {
                                    fisInvoicesLine.SettlementAmountSpecified = false;
                                }

                                fisInvoicesLine.TaxPointDate = DateTime.Parse(drw["TaxPointDate"].ToString());
                                fisInvoicesLine.UnitOfMeasure = drw["UnitOfMeasure"].ToString();
                                fisInvoicesLine.UnitPrice = decimal.Parse(drw["UnitPrice"].ToString());

                                // The Tax block is built only when TaxType has text. In that case
                                // TaxCode, TaxCountryRegion, TaxItemValue and TaxItemName are all
                                // read, TaxItemValue must parse as a decimal, and TaxItemName
                                // picks the choice element for it.
                                if (!string.IsNullOrEmpty(drw["TaxType"].ToString()))
                                {
                                    fisInvoicesLine.Tax = new Tax();
                                    fisInvoicesLine.Tax.TaxType = (TaxType)Enum.Parse(typeof(TaxType), drw["TaxType"].ToString());
                                    fisInvoicesLine.Tax.TaxCode = drw["TaxCode"].ToString();
                                    fisInvoicesLine.Tax.TaxCountryRegion = drw["TaxCountryRegion"].ToString();
                                    fisInvoicesLine.Tax.Item = decimal.Parse(drw["TaxItemValue"].ToString());
                                    fisInvoicesLine.Tax.ItemElementName = (ItemChoiceType3)Enum.Parse(typeof(ItemChoiceType3), drw["TaxItemName"].ToString());
                                }

                                // An empty exemption reason leaves the property at its default
                                // rather than assigning an empty string.
                                if (!string.IsNullOrEmpty(drw["TaxExemptionReason"].ToString()))
                                {
                                    fisInvoicesLine.TaxExemptionReason = drw["TaxExemptionReason"].ToString();
                                }

                                // ORDEM DE VENDA
                                if (dsTmp.Tables.Contains(sTableOrders))
                                {
                                    // Orders are matched by the line id DocumentoLinhaID, so one
                                    // table can hold orders for every invoice. Each matching row
                                    // yields one OrderReferences entry with OrderDateSpecified
                                    // set, so its date is always written.
                                    dvOrders = new DataView(dsTmp.Tables[sTableOrders],
                                                            "DocumentoLinhaID = " + drw["DocumentoLinhaID"].ToString(), "",
                                                            DataViewRowState.OriginalRows);

                                    if (dvOrders.Count > 0)
                                    {
                                        fisInvoicesLine.OrderReferences = new OrderReferences[dvOrders.Count];
                                        int o = 0;

                                        foreach (DataRowView drw1 in dvOrders)
                                        {
                                            fisOrderReferences = new OrderReferences();
                                            fisOrderReferences.OriginatingON = drw1["OriginatingON"].ToString();
                                            fisOrderReferences.OrderDate = DateTime.Parse(drw1["OrderDate"].ToString());
                                            fisOrderReferences.OrderDateSpecified = true;

                                            fisInvoicesLine.OrderReferences[o] = fisOrderReferences;

                                            o++;

                                            // DoEvents pumps the window message queue between
                                            // items so the form stays responsive during long
                                            // exports.
                                            Application.DoEvents();
                                        }
                                    }
                                }

                                // REFERENCIAS CREDIT NOTE
                                if (dsTmp.Tables.Contains(sTableReferences))
                                {
                                    // Credit note references use only the first matching row, and
                                    // further rows for the same line are ignored. Reason is copied
                                    // only when non-empty, while Reference is always copied.
                                    dvReferences = new DataView(dsTmp.Tables[sTableReferences],
                                                                "DocumentoLinhaID = " + drw["DocumentoLinhaID"].ToString(), "",
                                                                DataViewRowState.OriginalRows);

                                    if (dvReferences.Count > 0)
                                    {
                                        fisInvoicesLine.References = new References();
                                        fisInvoicesLine.References.CreditNote = new CreditNote();

                                        if (!string.IsNullOrEmpty(dvReferences[0]["Reason"].ToString()))
                                        {
                                            fisInvoicesLine.References.CreditNote.Reason = dvReferences[0]["Reason"].ToString();
                                        }

                                        fisInvoicesLine.References.CreditNote.Reference = dvReferences[0]["Reference"].ToString();
                                    }
                                }

                                // VENDA - LINHAS
                                fisLine[l] = fisInvoicesLine;
                                l++;

                                Application.DoEvents();
                            }

                            // Line is assigned only inside the Lines-table branch; without that
                            // table the invoice is stored with no lines at all.
                            fisInvoices.Line = fisLine;
                        }

                        // Totals accumulate in decimal for each kept invoice. For example,
                        // TotalCredit values 100.00 and 50.50 on two kept rows give 150.50, while
                        // a row skipped earlier for having no lines adds nothing.
                        fisSales.TotalCredit += decimal.Parse(dr["TotalCredit"].ToString());
                        fisSales.TotalDebit += decimal.Parse(dr["TotalDebit"].ToString());

                        fisSalesInvoices[i] = fisInvoices;

                        i++;

                        Application.DoEvents();
                    }

                    // Trimming removes the trailing null slots left by skipped rows, and
                    // NumberOfEntries is rewritten from i so the count matches the array length.
                    Array.Resize(ref fisSalesInvoices, i);
                    fisSales.NumberOfEntries = i.ToString();
                    fisSales.Invoice = fisSalesInvoices;

                    fisDocs.SalesInvoices = fisSales;

                    // Serialization runs only after the whole graph is built; an exception raised
                    // while writing is also caught below.
                    XMLUtils.SalesInvoiceSerialize(fisDocs, sFileName);

                    return EnumStatusCode.Success;
                }
                else
                {
                    // The message names the missing table for the wizard's task report; the caller
                    // itself only sees Error.
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";

                    return EnumStatusCode.Error;
                }
            }
            catch (Exception ex)
            {
                // Every failure, from a missing column to a parse error or a serializer exception,
                // ends in this one message with the exception text appended. Processing stops at
                // the first failing row.
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";

                return EnumStatusCode.Error;
            }
        }

        #endregion

        #region Build Sales Invoices For 1.0.2

        /// <summary>
        /// Builds the 1.0.2 SalesInvoices section from the DataSet table sTable and serializes it
        /// to sFileName through SourceDocumentsSerialize0102. Besides what BuildXMLSalesInvoices
        /// reads, it takes status details, shipping addresses, movement times, currency and
        /// withholding tax from the header row, and payments from a Payments child table. The skip
        /// rule for invoices without lines, the totals and the error handling are the same.
        /// </summary>
        private EnumStatusCode BuildXMLSalesInvoices0102(string sFileName, string sTable)
        {
            DataView dvLines;
            DataView dvOrders;
            DataView dvReferences;
            // dvPayments filters the Payments child table by DocumentoId, so payments attach to
            // the invoice rather than to a line.
            DataView dvPayments;
            string sTableLines = sTable + "Lines";
            string sTableOrders = sTable + "Orders";
            string sTableReferences = sTable + "References";
            string sTablePayments = sTable + "Payments";

            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    SAFT_1_02.SourceDocuments fisDocs = new SAFT_1_02.SourceDocuments();
                    SAFT_1_02.SourceDocumentsSalesInvoices fisSales = new SAFT_1_02.SourceDocumentsSalesInvoices();

                    fisSales.NumberOfEntries = dsTmp.Tables[sTable].Rows.Count.ToString();
                    fisSales.TotalCredit = 0;
                    fisSales.TotalDebit = 0;

                    SAFT_1_02.SourceDocumentsSalesInvoicesInvoice[] fisSalesInvoices = new SAFT_1_02.SourceDocumentsSalesInvoicesInvoice[dsTmp.Tables[sTable].Rows.Count];
                    int i = 0;
                    SAFT_1_02.SourceDocumentsSalesInvoicesInvoice fisInvoices;
                    SAFT_1_02.SourceDocumentsSalesInvoicesInvoiceLine[] fisLine;
                    SAFT_1_02.SourceDocumentsSalesInvoicesInvoiceLine fisInvoicesLine;
                    SAFT_1_02.OrderReferences fisOrderReferences;
                    SAFT_1_02.Payment fisPayment;
                    // k is shared across invoices and reset to 0 before each invoice's payment
                    // array is filled.
                    int k = 0;

                    // This call lets pending window messages run once before the first header row
                    // is processed.
                    Application.DoEvents();

                    // Para cada registo da tabela de faturas
                    foreach (DataRow dr in dsTmp.Tables[sTable].Rows)
                    {
                        fisInvoices = new SAFT_1_02.SourceDocumentsSalesInvoicesInvoice();

                        fisInvoices.InvoiceNo = dr["InvoiceNo"].ToString();

                        // Status fields live in a nested DocumentStatus object here, and
                        // InvoiceStatusDate must parse as a date. The column named
                        // "DocumentStatus.SourceID", a literal name containing a dot, is kept
                        // apart from the invoice-level SourceID read below.
                        fisInvoices.DocumentStatus = new SAFT_1_02.SourceDocumentsSalesInvoicesInvoiceDocumentStatus();
                        fisInvoices.DocumentStatus.InvoiceStatus = (SAFT_1_02.InvoiceStatus)Enum.Parse(typeof(SAFT_1_02.InvoiceStatus), dr["InvoiceStatus"].ToString());
                        fisInvoices.DocumentStatus.InvoiceStatusDate = DateTime.Parse(dr["InvoiceStatusDate"].ToString());
                        fisInvoices.DocumentStatus.Reason = dr["Reason"].ToString();
                        fisInvoices.DocumentStatus.SourceID = dr["DocumentStatus.SourceID"].ToString();
                        fisInvoices.DocumentStatus.SourceBilling = (SAFT_1_02.SourceBilling)Enum.Parse(typeof(SAFT_1_02.SourceBilling), dr["SourceBilling"].ToString());

                        fisInvoices.Hash = dr["Hash"].ToString();
                        fisInvoices.HashControl = dr["HashControl"].ToString();
                        fisInvoices.Period = dr["Period"].ToString();
                        fisInvoices.InvoiceDate = DateTime.Parse(dr["InvoiceDate"].ToString());
                        fisInvoices.InvoiceType = (SAFT_1_02.InvoiceType)Enum.Parse(typeof(SAFT_1_02.InvoiceType), dr["InvoiceType"].ToString());
                        fisInvoices.SelfBillingIndicator = dr["SelfBillingIndicator"].ToString();
                        fisInvoices.SourceID = dr["SourceID"].ToString();
                        // EACCode and SourceID are copied as text even when the cells are empty.
                        fisInvoices.EACCode = dr["EACCode"].ToString();
                        fisInvoices.SystemEntryDate = DateTime.Parse(dr["SystemEntryDate"].ToString());

                        if (!string.IsNullOrEmpty(dr["TransactionID"].ToString()))
                        {
                            fisInvoices.TransactionID = dr["TransactionID"].ToString();
                        }

                        fisInvoices.CustomerID = dr["CustomerID"].ToString();

                        Application.DoEvents();

                        // ShipTo and ShipFrom are always created, even when every address cell is
                        // empty. Only the delivery date is optional, controlled by
                        // DeliveryDateSpecified.
                        fisInvoices.ShipTo = new SAFT_1_02.ShippingPointStructure();

                        if(!string.IsNullOrEmpty(dr["ShipTo.DeliveryDate"].ToString()))
                        {
                            fisInvoices.ShipTo.DeliveryDate = DateTime.Parse(dr["ShipTo.DeliveryDate"].ToString());
                            fisInvoices.ShipTo.DeliveryDateSpecified = true;
                        }

                        fisInvoices.ShipTo.Address = new SAFT_1_02.AddressStructure();
                        fisInvoices.ShipTo.Address.AddressDetail = dr["ShipTo.AddressDetail"].ToString();
                        fisInvoices.ShipTo.Address.City = dr["ShipTo.City"].ToString();
                        fisInvoices.ShipTo.Address.PostalCode = dr["ShipTo.PostalCode"].ToString();
                        fisInvoices.ShipTo.Address.Country = dr["ShipTo.Country"].ToString();
                        
                        fisInvoices.ShipFrom = new SAFT_1_02.ShippingPointStructure();

                        if(!string.IsNullOrEmpty(dr["ShipFrom.DeliveryDate"].ToString()))
                        {
                            fisInvoices.ShipFrom.DeliveryDate = DateTime.Parse(dr["ShipFrom.DeliveryDate"].ToString());
                            fisInvoices.ShipFrom.DeliveryDateSpecified = true;
                        }

                        // DeliveryID is always a one-element array holding the cell text, which
                        // may be an empty string.
                        fisInvoices.ShipFrom.DeliveryID = new string[] { dr["ShipFrom.DeliveryID"].ToString() };

                        fisInvoices.ShipFrom.Address = new SAFT_1_02.AddressStructure();
                        fisInvoices.ShipFrom.Address.AddressDetail = dr["ShipFrom.AddressDetail"].ToString();
                        fisInvoices.ShipFrom.Address.City = dr["ShipFrom.City"].ToString();
                        fisInvoices.ShipFrom.Address.PostalCode = dr["ShipFrom.PostalCode"].ToString();
                        fisInvoices.ShipFrom.Address.Country = dr["ShipFrom.Country"].ToString();
                        
                        // Movement times are optional: empty cells leave the *Specified flags
                        // false so the times are not serialized.
                        if (!string.IsNullOrEmpty(dr["MovementEndTime"].ToString()))
                        {
                            fisInvoices.MovementEndTime = DateTime.Parse(dr["MovementEndTime"].ToString());
                            fisInvoices.MovementEndTimeSpecified = true;
                        }
                        
                        if (!string.IsNullOrEmpty(dr["MovementStartTime"].ToString()))
                        {
                            fisInvoices.MovementStartTime = DateTime.Parse(dr["MovementStartTime"].ToString());
                            fisInvoices.MovementStartTimeSpecified = true;
                        }

                        Application.DoEvents();
                        // LINHAS DO DOCUMENTO
                        if (dsTmp.Tables.Contains(sTableLines))
                        {
                            // Lines are filtered the same way as in BuildXMLSalesInvoices, by
                            // DocumentoId over the original row versions.
                            dvLines = new DataView(dsTmp.Tables[sTableLines], "DocumentoId = " + dr["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);

                            // Se não tem Linha
                            if (dvLines.Count == 0)
                            {
                                // The skip happens before DocumentTotals, Payments and
                                // WithholdingTax are read, so those columns are never parsed for a
                                // dropped invoice, and its totals are not added.
                                continue;
                            }

                            fisLine = new SAFT_1_02.SourceDocumentsSalesInvoicesInvoiceLine[dvLines.Count];
                            int l = 0;

                            foreach (DataRowView drw in dvLines)
                            {
                                fisInvoicesLine = new SAFT_1_02.SourceDocumentsSalesInvoicesInvoiceLine();

                                fisInvoicesLine.LineNumber = drw["LineNumber"].ToString();

                                // The order of assignments here has no effect on the XML, whose
                                // element order comes from the serializer classes.
                                if (dsTmp.Tables.Contains(sTableOrders))
                                {
                                    dvOrders = new DataView(dsTmp.Tables[sTableOrders], "DocumentoLinhaID = " + drw["DocumentoLinhaID"].ToString(), "", DataViewRowState.OriginalRows);

                                    if (dvOrders.Count > 0)
                                    {
                                        fisInvoicesLine.OrderReferences = new SAFT_1_02.OrderReferences[dvOrders.Count];
                                        int o = 0;

                                        foreach (DataRowView drw1 in dvOrders)
                                        {
                                            fisOrderReferences = new SAFT_1_02.OrderReferences();
                                            fisOrderReferences.OriginatingON = drw1["OriginatingON"].ToString();
                                            fisOrderReferences.OrderDate = DateTime.Parse(drw1["OrderDate"].ToString());
                                            fisOrderReferences.OrderDateSpecified = true;

                                            fisInvoicesLine.OrderReferences[o] = fisOrderReferences;

                                            o++;

                                            Application.DoEvents();
                                        }
                                    }
                                }

                                fisInvoicesLine.ProductCode = drw["ProductCode"].ToString();

                                fisInvoicesLine.ProductDescription = drw["ProductDescription"].ToString();

                                fisInvoicesLine.Quantity = decimal.Parse(drw["Quantity"].ToString());

                                fisInvoicesLine.UnitOfMeasure = drw["UnitOfMeasure"].ToString();

                                fisInvoicesLine.UnitPrice = decimal.Parse(drw["UnitPrice"].ToString());

                                fisInvoicesLine.TaxPointDate = DateTime.Parse(drw["TaxPointDate"].ToString());

                                // VENDA - REFERENCIAS
                                if (dsTmp.Tables.Contains(sTableReferences))
                                {
                                    dvReferences = new DataView(dsTmp.Tables[sTableReferences], "DocumentoLinhaID = " + drw["DocumentoLinhaID"].ToString(), "", DataViewRowState.OriginalRows);

                                    if (dvReferences.Count > 0)
                                    {
                                        // References is an array in this schema, but only one
                                        // entry is created, from the first matching row.
                                        fisInvoicesLine.References = new SAFT_1_02.References[1];
                                        fisInvoicesLine.References[0] = new SAFT_1_02.References();

                                        if (!string.IsNullOrEmpty(dvReferences[0]["Reason"].ToString()))
                                        {
                                            fisInvoicesLine.References[0].Reason = dvReferences[0]["Reason"].ToString();
                                        }

                                        fisInvoicesLine.References[0].Reference = dvReferences[0]["Reference"].ToString();
                                    }
                                }

                                Application.DoEvents();

                                fisInvoicesLine.Description = drw["Description"].ToString();

                                // The line amount uses ItemChoiceType4 here while the tax amount
                                // uses ItemChoiceType, so each name column must match its own enum
                                // or Enum.Parse throws.
                                fisInvoicesLine.ItemElementName =
                                  (SAFT_1_02.ItemChoiceType4)Enum.Parse(typeof(SAFT_1_02.ItemChoiceType4),
                                                             drw["AmountItemName"].ToString());
                                fisInvoicesLine.Item = decimal.Parse(drw["AmountItemValue"].ToString());
                                
                                if (!string.IsNullOrEmpty(drw["TaxType"].ToString()))
                                {
                                    fisInvoicesLine.Tax = new SAFT_1_02.Tax();
                                    fisInvoicesLine.Tax.TaxType = (SAFT_1_02.TaxType)Enum.Parse(typeof(SAFT_1_02.TaxType), drw["TaxType"].ToString());
                                    fisInvoicesLine.Tax.TaxCode = drw["TaxCode"].ToString();
                                    fisInvoicesLine.Tax.TaxCountryRegion = drw["TaxCountryRegion"].ToString();
                                    fisInvoicesLine.Tax.Item = decimal.Parse(drw["TaxItemValue"].ToString());
                                    fisInvoicesLine.Tax.ItemElementName = (SAFT_1_02.ItemChoiceType)Enum.Parse(typeof(SAFT_1_02.ItemChoiceType), drw["TaxItemName"].ToString());
                                }


                                if (!string.IsNullOrEmpty(drw["TaxExemptionReason"].ToString()))
                                {
                                    fisInvoicesLine.TaxExemptionReason = drw["TaxExemptionReason"].ToString();
                                }

                                fisInvoicesLine.SettlementAmount = decimal.Parse(drw["SettlementAmount"].ToString());
                                if (fisInvoicesLine.SettlementAmount > 0)
                                {
                                    fisInvoicesLine.SettlementAmountSpecified = true;
                                }
                                else
                                {
                                    fisInvoicesLine.SettlementAmountSpecified = false;
                                }

                                // VENDA - LINHAS
                                fisLine[l] = fisInvoicesLine;
                                l++;

                                Application.DoEvents();
                            }

                            fisInvoices.Line = fisLine;
                        }

                        fisInvoices.DocumentTotals = new SAFT_1_02.SourceDocumentsSalesInvoicesInvoiceDocumentTotals();

                        fisInvoices.DocumentTotals.TaxPayable = decimal.Parse(dr["TaxPayable"].ToString());
                        fisInvoices.DocumentTotals.NetTotal = decimal.Parse(dr["NetTotal"].ToString());
                        fisInvoices.DocumentTotals.GrossTotal = decimal.Parse(dr["GrossTotal"].ToString());

                        // A Currency block is added for any code other than EUR in any letter
                        // case, including an empty code, and CurrencyAmount and ExchangeRate must
                        // then parse. For example, "usd" becomes CurrencyCode "USD".
                        if (dr["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            fisInvoices.DocumentTotals.Currency = new SAFT_1_02.Currency();
                            fisInvoices.DocumentTotals.Currency.CurrencyCode = dr["CurrencyCode"].ToString().ToUpper();
                            fisInvoices.DocumentTotals.Currency.CurrencyAmount = decimal.Parse(dr["CurrencyAmount"].ToString());
                            fisInvoices.DocumentTotals.Currency.ExchangeRate = decimal.Parse(dr["ExchangeRate"].ToString());
                            fisInvoices.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }

                        // Settlement is an array in this schema, but only one entry is written,
                        // under the same positive-amount rule.
                        if (decimal.Parse(dr["SettlementAmount"].ToString()) > 0)
                        {
                            fisInvoices.DocumentTotals.Settlement = new SAFT_1_02.Settlement[1];
                            fisInvoices.DocumentTotals.Settlement[0] = new SAFT_1_02.Settlement();
                            fisInvoices.DocumentTotals.Settlement[0].SettlementAmountSpecified = true;
                            fisInvoices.DocumentTotals.Settlement[0].SettlementAmount = decimal.Parse(dr["SettlementAmount"].ToString());
                            fisInvoices.DocumentTotals.Settlement[0].SettlementDateSpecified = false;
                            fisInvoices.DocumentTotals.Settlement[0].SettlementDiscount = dr["SettlementDiscount"].ToString();
                        }

                        Application.DoEvents();

                        // Each matching row yields one Payment that needs a parsable mechanism
                        // name, amount and date. With no Payments table or no matching rows,
                        // Payment stays null.
                        if (dsTmp.Tables.Contains(sTablePayments))
                        {
                            dvPayments = new DataView(dsTmp.Tables[sTablePayments], "DocumentoId = " + dr["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);

                            if (dvPayments.Count > 0)
                            {
                                fisInvoices.DocumentTotals.Payment = new SAFT_1_02.Payment[dvPayments.Count];
                                k = 0;

                                foreach (DataRowView drw in dvPayments)
                                {
                                    fisPayment = new SAFT_1_02.Payment();

                                    fisPayment.PaymentMechanism = (SAFT_1_02.PaymentMechanism)Enum.Parse(typeof(SAFT_1_02.PaymentMechanism), drw["PaymentMechanism"].ToString());
                                    fisPayment.PaymentAmount = decimal.Parse(drw["PaymentAmount"].ToString());
                                    fisPayment.PaymentDate = DateTime.Parse(drw["PaymentDate"].ToString());

                                    fisInvoices.DocumentTotals.Payment[k] = fisPayment;

                                    k++;

                                    Application.DoEvents();
                                }
                            }
                        }

                        // Withholding tax is written as a single entry only when
                        // WithholdingTaxAmount is positive. The amount column must still parse for
                        // every kept invoice, even when it is zero.
                        if (decimal.Parse(dr["WithholdingTaxAmount"].ToString()) > 0)
                        {
                            fisInvoices.WithholdingTax = new SAFT_1_02.WithholdingTax[1];
                            fisInvoices.WithholdingTax[0] = new SAFT_1_02.WithholdingTax();
                            fisInvoices.WithholdingTax[0].WithholdingTaxType = (SAFT_1_02.WithholdingTaxType)Enum.Parse(typeof(SAFT_1_02.WithholdingTaxType), dr["WithholdingTaxType"].ToString());
                            fisInvoices.WithholdingTax[0].WithholdingTaxTypeSpecified = true;
                            fisInvoices.WithholdingTax[0].WithholdingTaxDescription = dr["WithholdingTaxDescription"].ToString();
                            fisInvoices.WithholdingTax[0].WithholdingTaxAmount = decimal.Parse(dr["WithholdingTaxAmount"].ToString());
                        }

                        // TOTAIS FATURAS
                        fisSales.TotalCredit += decimal.Parse(dr["TotalCredit"].ToString());
                        fisSales.TotalDebit += decimal.Parse(dr["TotalDebit"].ToString());

                        // FATURA
                        fisSalesInvoices[i] = fisInvoices;

                        i++;
                        Application.DoEvents();
                    }

                    // FATURAS - INFORMACAO
                    Array.Resize(ref fisSalesInvoices, i);
                    // As in BuildXMLSalesInvoices, i is the number of invoices kept, so the
                    // resized array and NumberOfEntries agree.
                    fisSales.NumberOfEntries = i.ToString();
                    fisSales.Invoice = fisSalesInvoices;

                    // DOCUMENTOS - INFORMACAO
                    fisDocs.SalesInvoices = fisSales;

                    // The 1.0.2 root, with only SalesInvoices set, goes to the 1.0.2 serializer.
                    XMLUtils.SourceDocumentsSerialize0102(fisDocs, sFileName);

                    return EnumStatusCode.Success;
                }
                else
                {
                    // The message goes to the shared sTaskReportMessage, and the caller receives
                    // Error.
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";

                    return EnumStatusCode.Error;
                }
            }
            catch (Exception ex)
            {
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";

                return EnumStatusCode.Error;
            }
        }

        #endregion

        #endregion
    }
}
