/*
 * Turns the rows of the shared DataSet dsTmp into SAF-T source-document object trees and hands
 * each tree to an XMLUtils serializer that writes it to sFileName. Each method reads one header
 * table, walks its rows, and joins optional child tables to each header by DocumentoId, or to each
 * line by DocumentoLinhaID, through filtered DataViews. BuildXMLSalesInvoices0103 builds a
 * SalesInvoices section. BuildXMLMovementOfGoods0102 builds a MovementOfGoods section. Neither
 * method throws to its caller: each returns an EnumStatusCode, and on Error it leaves the
 * explanation in the form field sTaskReportMessage. Both methods run a whole table in one call and
 * pump window messages between steps.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

using System.Security.Cryptography;

using OBROTRA;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessEntities;
using OBROTRA.SAFTPT.Classes;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Excel;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using OBROTRA.Windows.Forms;
using OBROTRA.Util;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        /// <summary>
        /// Builds the SalesInvoices section from table sTable and its optional child tables
        /// sTable+"Lines", "Orders", "References" and "Payments". It then serializes the section to
        /// sFileName. Returns Success on success, or Error with sTaskReportMessage set.
        /// </summary>
        private EnumStatusCode BuildXMLSalesInvoices0103(String sFileName, String sTable)
        {
            // Each view is rebuilt for every header row or line. It narrows a child table to the
            // rows that belong to the current document or line.
            System.Data.DataView dvXDocumentoLinha;
            System.Data.DataView dvXDocumentoOrder;
            System.Data.DataView dvXDocumentoReferences;
            System.Data.DataView dvXDocumentoPayments;
            // Child table names are derived from sTable by suffix. For example, sTable "X" gives
            // "XLines", "XOrders", "XReferences" and "XPayments". Every child table is optional:
            // when dsTmp lacks one, that part of each document is left out and no error is
            // reported.
            String sXTable = sTable + "Lines";
            String sXOrder = sTable + "Orders";
            String sXReferences = sTable + "References";
            String sXPayments = sTable + "Payments";

            // Set on every path: Success only after the serializer returns, Error when the header
            // table is missing or when any step throws.
            EnumStatusCode nsRet;

            try
            {
                // A missing header table is the only failure handled without an exception. No file
                // is written, and the report message names the table that was looked for.
                if (dsTmp.Tables.Contains(sTable))
                {
                    // sd is given only its SalesInvoices section before serialization. No other
                    // section of this object is filled here.
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments sd = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocuments();

                    OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoices sdSalesinvoices = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoices();
                    // NumberOfEntries starts at the header row count and is set to the number of
                    // documents actually built once the loop ends.
                    sdSalesinvoices.NumberOfEntries = dsTmp.Tables[sTable].Rows.Count.ToString();
                    // Both totals start at zero and grow by each stored document's TotalCredit and
                    // TotalDebit header columns at the end of the loop body. They are not derived
                    // from the lines.
                    sdSalesinvoices.TotalCredit = 0;
                    sdSalesinvoices.TotalDebit = 0;

                    // The array is sized from the header row count. Each slot is filled at index
                    // iCnt_Records as documents are built.
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoice[] invoice = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoice[dsTmp.Tables[sTable].Rows.Count];

                    // Counts only documents actually stored. Once a document is skipped, this
                    // counter falls behind the row position, so the array is filled from the front
                    // and any unused slots stay at its end.
                    int iCnt_Records = 0;
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoice invoic;

                    OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoiceLine[] saleInvLine;
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoiceLine salLine;

                    OBROTRA.SAFTPT.Classes.SAFT_1_03.OrderReferences saleOrders;
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.PaymentMethod payMethod;
                    // Indexes the current document's payment array. It is reset to zero before
                    // each document's payments are copied.
                    int iCnt = 0;

                    // DoEvents calls placed through all loops let the form handle pending window
                    // messages while a large table is converted.
                    Application.DoEvents();
                    foreach (System.Data.DataRow dr in dsTmp.Tables[sTable].Rows)
                    {
                        //-- Header part
                        invoic = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoice();
                        // Values are read with ToString, so a DBNull column becomes an empty
                        // string. Columns that are then given to Parse must hold text, or the
                        // whole method ends through the catch block.
                        invoic.InvoiceNo = dr["InvoiceNo"].ToString();
                        invoic.DocumentStatus = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoiceDocumentStatus();
                        // Enum.Parse matches the column text against the enum's member names, and
                        // by default the match is case-sensitive. Text that names no member throws
                        // and ends the whole build with Error.
                        invoic.DocumentStatus.InvoiceStatus = (OBROTRA.SAFTPT.Classes.SAFT_1_03.InvoiceStatus)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.InvoiceStatus), dr["InvoiceStatus"].ToString());
                        // DateTime.Parse and Decimal.Parse use the current culture. The text held
                        // in dsTmp must therefore match the date and number formats of the machine
                        // running the export.
                        invoic.DocumentStatus.InvoiceStatusDate = DateTime.Parse(dr["InvoiceStatusDate"].ToString());

                        
                        // Free-text fields pass through XmlUtils.RemoveInvalidXmlChars before
                        // assignment. Code-like fields such as Hash and SourceID are copied
                        // unchanged.
                        invoic.DocumentStatus.Reason = XmlUtils.RemoveInvalidXmlChars(dr["Reason"].ToString());
                        // Two different columns are read: "DocumentStatus.SourceID" feeds the
                        // status block, and the plain "SourceID" column further down feeds the
                        // document itself.
                        invoic.DocumentStatus.SourceID = dr["DocumentStatus.SourceID"].ToString();
                        invoic.DocumentStatus.SourceBilling = (OBROTRA.SAFTPT.Classes.SAFT_1_03.SAFTPTSourceBilling)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.SAFTPTSourceBilling), dr["SourceBilling"].ToString());
                        invoic.Hash = dr["Hash"].ToString();
                        invoic.HashControl = dr["HashControl"].ToString();
                        invoic.Period = dr["Period"].ToString();

                        invoic.InvoiceDate = DateTime.Parse(dr["InvoiceDate"].ToString());
                        invoic.InvoiceType = (OBROTRA.SAFTPT.Classes.SAFT_1_03.InvoiceType)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.InvoiceType), dr["InvoiceType"].ToString());
                        invoic.SpecialRegimes = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SpecialRegimes();
                        invoic.SpecialRegimes.SelfBillingIndicator = dr["SelfBillingIndicator"].ToString();
                        invoic.SpecialRegimes.CashVATSchemeIndicator = dr["CashVATSchemeIndicator"].ToString();
                        invoic.SpecialRegimes.ThirdPartiesBillingIndicator = dr["ThirdPartiesBillingIndicator"].ToString();
                        invoic.SourceID = dr["SourceID"].ToString();

                        invoic.EACCode = XmlUtils.RemoveInvalidXmlChars(dr["EACCode"].ToString());
                        invoic.SystemEntryDate = DateTime.Parse(dr["SystemEntryDate"].ToString());

                        // TransactionID is optional. An empty or DBNull column leaves the property
                        // unset instead of setting an empty string.
                        if (!String.IsNullOrEmpty(dr["TransactionID"].ToString()))
                            invoic.TransactionID = dr["TransactionID"].ToString();
                        invoic.CustomerID = dr["CustomerID"].ToString();
                        //-- End Header part

                        Application.DoEvents();

                        //-- Delivery Part
                        invoic.ShipTo = new OBROTRA.SAFTPT.Classes.SAFT_1_03.ShippingPointStructure();
                        if (!String.IsNullOrEmpty(dr["ShipTo.DeliveryDate"].ToString()))
                        {
                            invoic.ShipTo.DeliveryDate = DateTime.Parse(dr["ShipTo.DeliveryDate"].ToString());
                            // The Specified flags follow the XmlSerializer convention: a
                            // value-type member is written only when its flag is true. An absent
                            // date therefore keeps its default value and is left out of the
                            // output.
                            invoic.ShipTo.DeliveryDateSpecified = true;
                        }
                        invoic.ShipTo.Address = new OBROTRA.SAFTPT.Classes.SAFT_1_03.AddressStructure();
                        invoic.ShipTo.Address.AddressDetail = XmlUtils.RemoveInvalidXmlChars(dr["ShipTo.AddressDetail"].ToString());
                        invoic.ShipTo.Address.City = XmlUtils.RemoveInvalidXmlChars(dr["ShipTo.City"].ToString());
                        invoic.ShipTo.Address.PostalCode = XmlUtils.RemoveInvalidXmlChars(dr["ShipTo.PostalCode"].ToString());
                        invoic.ShipTo.Address.Country = dr["ShipTo.Country"].ToString();
                        //--

                        invoic.ShipFrom = new OBROTRA.SAFTPT.Classes.SAFT_1_03.ShippingPointStructure();
                        if (!String.IsNullOrEmpty(dr["ShipFrom.DeliveryDate"].ToString()))
                        {
                            invoic.ShipFrom.DeliveryDate = DateTime.Parse(dr["ShipFrom.DeliveryDate"].ToString());
                            invoic.ShipFrom.DeliveryDateSpecified = true;
                        }
                        // DeliveryID always becomes a one-element array. It holds an empty string
                        // when the column is empty.
                        invoic.ShipFrom.DeliveryID = new String[] { dr["ShipFrom.DeliveryID"].ToString() };
                        invoic.ShipFrom.Address = new OBROTRA.SAFTPT.Classes.SAFT_1_03.AddressStructure();
                        invoic.ShipFrom.Address.AddressDetail = dr["ShipFrom.AddressDetail"].ToString();
                        invoic.ShipFrom.Address.City = XmlUtils.RemoveInvalidXmlChars(dr["ShipFrom.City"].ToString());
                        invoic.ShipFrom.Address.PostalCode = XmlUtils.RemoveInvalidXmlChars(dr["ShipFrom.PostalCode"].ToString());
                        invoic.ShipFrom.Address.Country = dr["ShipFrom.Country"].ToString();
                        //--

                        if (!String.IsNullOrEmpty(dr["MovementEndTime"].ToString()))
                        {
                            // Both movement times are optional. Each is parsed and flagged only
                            // when its column has text, so either one can appear without the
                            // other.
                            invoic.MovementEndTime = DateTime.Parse(dr["MovementEndTime"].ToString());
                            invoic.MovementEndTimeSpecified = true;
                        }
                        if (!String.IsNullOrEmpty(dr["MovementStartTime"].ToString()))
                        {
                            invoic.MovementStartTime = DateTime.Parse(dr["MovementStartTime"].ToString());
                            invoic.MovementStartTimeSpecified = true;
                        }
                        //-- End Delivery Part
                        Application.DoEvents();

                        //-- Line part
                        if (dsTmp.Tables.Contains(sXTable))
                        {
                            // The row filter is built by joining text to this header's DocumentoId
                            // value. DataViewRowState.OriginalRows shows the original versions of
                            // rows, so rows added to the table and not yet accepted are not seen.
                            dvXDocumentoLinha = new DataView(dsTmp.Tables[sXTable],
                                                                    "DocumentoId = " + dr["DocumentoId"].ToString(),
                                                                                    "",
                                                                                    DataViewRowState.OriginalRows);
                            if (dvXDocumentoLinha.Count == 0)
                            {
                                // When the lines table exists but has no rows for this document,
                                // continue skips the rest of the body. The document is then not
                                // stored, not counted in NumberOfEntries, and adds nothing to
                                // TotalCredit or TotalDebit. When the lines table is absent
                                // altogether, the document is still built, just without lines.
                                continue;
                            }

                            // Sized to the filtered row count and filled in view order, so it
                            // never holds unused slots.
                            saleInvLine = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoiceLine[dvXDocumentoLinha.Count];
                            int iCntLinha = 0;
                            foreach (DataRowView drvX in dvXDocumentoLinha)
                            {
                                salLine = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoiceLine();
                                salLine.LineNumber = drvX["LineNumber"].ToString();
                                //--
                                if (dsTmp.Tables.Contains(sXOrder))
                                {
                                    // Order references are matched by the line's DocumentoLinhaID,
                                    // not by the document id. Every matching row adds one
                                    // OrderReferences entry, and with no match the property stays
                                    // unset.
                                    dvXDocumentoOrder = new DataView(dsTmp.Tables[sXOrder],
                                                                    "DocumentoLinhaID = " + drvX["DocumentoLinhaID"].ToString(),
                                                                                    "",
                                                                                    DataViewRowState.OriginalRows);
                                    if (dvXDocumentoOrder.Count > 0)
                                    {
                                        salLine.OrderReferences = new OBROTRA.SAFTPT.Classes.SAFT_1_03.OrderReferences[dvXDocumentoOrder.Count];

                                        int iCntOrder = 0;
                                        foreach (DataRowView drvO in dvXDocumentoOrder)
                                        {
                                            saleOrders = new OBROTRA.SAFTPT.Classes.SAFT_1_03.OrderReferences();
                                            saleOrders.OriginatingON = drvO["OriginatingON"].ToString();
                                            // OrderDate is required on every order row. A blank
                                            // value makes DateTime.Parse throw.
                                            saleOrders.OrderDate = DateTime.Parse(drvO["OrderDate"].ToString());
                                            saleOrders.OrderDateSpecified = true;

                                            salLine.OrderReferences[iCntOrder] = saleOrders;

                                            iCntOrder++;
                                            Application.DoEvents();
                                        }
                                    }
                                }
                                //--
                                salLine.ProductCode = drvX["ProductCode"].ToString();
                                salLine.ProductDescription = XmlUtils.RemoveInvalidXmlChars(drvX["ProductDescription"].ToString());
                                salLine.Quantity = Decimal.Parse(drvX["Quantity"].ToString());
                                salLine.UnitOfMeasure = drvX["UnitOfMeasure"].ToString();
                                salLine.UnitPrice = Decimal.Parse(drvX["UnitPrice"].ToString());
                                salLine.TaxPointDate = DateTime.Parse(drvX["TaxPointDate"].ToString());
                                //--
                                if (dsTmp.Tables.Contains(sXReferences))
                                {
                                    // Uses the same DocumentoLinhaID filter as the orders, but
                                    // only the first matching row is read. Any further rows for
                                    // the same line are ignored.
                                    dvXDocumentoReferences = new DataView(dsTmp.Tables[sXReferences],
                                                                    "DocumentoLinhaID = " + drvX["DocumentoLinhaID"].ToString(),
                                                                                    "",
                                                                                    DataViewRowState.OriginalRows);
                                    if (dvXDocumentoReferences.Count > 0)
                                    {
                                        salLine.References = new OBROTRA.SAFTPT.Classes.SAFT_1_03.References[1];
                                        salLine.References[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_03.References();
                                        // Reason is optional inside a reference, while Reference
                                        // is copied even when it is empty.
                                        if (!String.IsNullOrEmpty(dvXDocumentoReferences[0]["Reason"].ToString()))
                                        {
                                            salLine.References[0].Reason = XmlUtils.RemoveInvalidXmlChars(dvXDocumentoReferences[0]["Reason"].ToString());
                                        }
                                        salLine.References[0].Reference = dvXDocumentoReferences[0]["Reference"].ToString();
                                    }
                                }
                                //--
                                Application.DoEvents();

                                salLine.Description = XmlUtils.RemoveInvalidXmlChars(drvX["Description"].ToString());
                                // AmountItemName decides which amount element the serializer
                                // writes for the AmountItemValue number, so its text must name an
                                // ItemChoiceType5 member.
                                salLine.ItemElementName = (OBROTRA.SAFTPT.Classes.SAFT_1_03.ItemChoiceType5)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.ItemChoiceType5), drvX["AmountItemName"].ToString());
                                salLine.Item = Decimal.Parse(drvX["AmountItemValue"].ToString());

                                // Tax is built only when TaxType has text. TaxCode,
                                // TaxCountryRegion, TaxItemValue and TaxItemName are then all
                                // read, and TaxItemName must name an ItemChoiceType1 member, which
                                // selects the element written for TaxItemValue.
                                if (!String.IsNullOrEmpty(drvX["TaxType"].ToString()))
                                {
                                    salLine.Tax = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Tax();
                                    salLine.Tax.TaxType = (OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxType)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxType), drvX["TaxType"].ToString());
                                    salLine.Tax.TaxCode = drvX["TaxCode"].ToString();
                                    salLine.Tax.TaxCountryRegion = drvX["TaxCountryRegion"].ToString();
                                    salLine.Tax.Item = Decimal.Parse(drvX["TaxItemValue"].ToString());
                                    salLine.Tax.ItemElementName = (OBROTRA.SAFTPT.Classes.SAFT_1_03.ItemChoiceType1)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.ItemChoiceType1), drvX["TaxItemName"].ToString());
                                }

                                if (!String.IsNullOrEmpty(drvX["TaxExemptionReason"].ToString()))
                                {
                                    salLine.TaxExemptionReason = XmlUtils.RemoveInvalidXmlChars(drvX["TaxExemptionReason"].ToString());
                                }

                                // The column is always parsed, so it must hold a number even when
                                // unused. The flag writes the amount only when it is above zero:
                                // for example, 2.00 is written, while 0 or -1.5 are left out.
                                salLine.SettlementAmount = Decimal.Parse(drvX["SettlementAmount"].ToString());
                                if (salLine.SettlementAmount > 0)
                                {
                                    salLine.SettlementAmountSpecified = true;
                                }
                                else
                                {
                                    salLine.SettlementAmountSpecified = false;
                                }


                                saleInvLine[iCntLinha] = salLine;
                                iCntLinha++;
                                Application.DoEvents();
                            }
                            // The line array is attached only after every line of the document
                            // converts. A failing line throws before this point.
                            invoic.Line = saleInvLine;
                        }
                        //-- End Line Part

                        //-- Begin DocumentTotals
                        invoic.DocumentTotals = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SourceDocumentsSalesInvoicesInvoiceDocumentTotals();

                        // Document totals are copied from the header columns as given. They are
                        // not recomputed from the lines built above.
                        invoic.DocumentTotals.TaxPayable = Decimal.Parse(dr["TaxPayable"].ToString());
                        invoic.DocumentTotals.NetTotal = Decimal.Parse(dr["NetTotal"].ToString());
                        invoic.DocumentTotals.GrossTotal = Decimal.Parse(dr["GrossTotal"].ToString());

                        // The code is upper-cased before comparison, so "eur" or "Eur" adds no
                        // Currency block. "usd" creates a block with code "USD", which then also
                        // needs CurrencyAmount and ExchangeRate. An empty code also differs from
                        // "EUR" and so also creates the block.
                        if (dr["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            invoic.DocumentTotals.Currency = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Currency();
                            invoic.DocumentTotals.Currency.CurrencyCode = dr["CurrencyCode"].ToString().ToUpper();
                            invoic.DocumentTotals.Currency.CurrencyAmount = Decimal.Parse(dr["CurrencyAmount"].ToString());
                            invoic.DocumentTotals.Currency.ExchangeRate = Decimal.Parse(dr["ExchangeRate"].ToString());
                            invoic.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }

                        // The header SettlementAmount is parsed once for the test and again for
                        // the value. A positive amount gives a single Settlement entry whose date
                        // is flagged absent and whose discount is copied as text.
                        if (Decimal.Parse(dr["SettlementAmount"].ToString()) > 0)
                        {
                            invoic.DocumentTotals.Settlement = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Settlement[1];
                            invoic.DocumentTotals.Settlement[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Settlement();
                            invoic.DocumentTotals.Settlement[0].SettlementAmountSpecified = true;
                            invoic.DocumentTotals.Settlement[0].SettlementAmount = Decimal.Parse(dr["SettlementAmount"].ToString());
                            invoic.DocumentTotals.Settlement[0].SettlementDateSpecified = false;
                            invoic.DocumentTotals.Settlement[0].SettlementDiscount = dr["SettlementDiscount"].ToString();
                        }
                        Application.DoEvents();
                        //-- End DocumentTotals

                        //-- Begin Payment
                        if (dsTmp.Tables.Contains(sXPayments))
                        {
                            // Payments are filtered by DocumentoId, like the lines. Each matching
                            // row becomes one PaymentMethod in view order, and a document without
                            // payment rows keeps Payment unset.
                            dvXDocumentoPayments = new DataView(dsTmp.Tables[sXPayments],
                                                                    "DocumentoId = " + dr["DocumentoId"].ToString(),
                                                                                    "",
                                                                                    DataViewRowState.OriginalRows);
                            if (dvXDocumentoPayments.Count > 0)
                            {
                                // Sized exactly to the filtered count, so iCnt stays within
                                // bounds.
                                invoic.DocumentTotals.Payment = new OBROTRA.SAFTPT.Classes.SAFT_1_03.PaymentMethod[dvXDocumentoPayments.Count];

                                iCnt = 0;
                                foreach (DataRowView drvR in dvXDocumentoPayments)
                                {
                                    payMethod = new OBROTRA.SAFTPT.Classes.SAFT_1_03.PaymentMethod();
                                    // PaymentMechanism, PaymentAmount and PaymentDate are all
                                    // required on every payment row.
                                    payMethod.PaymentMechanism = (OBROTRA.SAFTPT.Classes.SAFT_1_03.PaymentMechanism)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.PaymentMechanism), drvR["PaymentMechanism"].ToString());
                                    payMethod.PaymentAmount = Decimal.Parse(drvR["PaymentAmount"].ToString());
                                    payMethod.PaymentDate = DateTime.Parse(drvR["PaymentDate"].ToString());
                                    invoic.DocumentTotals.Payment[iCnt] = payMethod;
                                    iCnt++;
                                    Application.DoEvents();
                                }
                            }
                        }
                        //-- End Payment

                        //-- Begin WithHoldingTax
                        if (Decimal.Parse(dr["WithholdingTaxAmount"].ToString()) > 0)
                        {
                            // Withholding tax is written only for a positive amount, as a single
                            // entry. WithholdingTaxType must then name a WithholdingTaxType
                            // member.
                            invoic.WithholdingTax = new OBROTRA.SAFTPT.Classes.SAFT_1_03.WithholdingTax[1];
                            invoic.WithholdingTax[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_03.WithholdingTax();

                            invoic.WithholdingTax[0].WithholdingTaxType = (OBROTRA.SAFTPT.Classes.SAFT_1_03.WithholdingTaxType)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.WithholdingTaxType), dr["WithholdingTaxType"].ToString());
                            invoic.WithholdingTax[0].WithholdingTaxTypeSpecified = true;
                            invoic.WithholdingTax[0].WithholdingTaxDescription = XmlUtils.RemoveInvalidXmlChars(dr["WithholdingTaxDescription"].ToString());
                            invoic.WithholdingTax[0].WithholdingTaxAmount = Decimal.Parse(dr["WithholdingTaxAmount"].ToString());
                        }
                        //-- End WithHoldingTax
                        sdSalesinvoices.TotalCredit += Decimal.Parse(dr["TotalCredit"].ToString());
                        sdSalesinvoices.TotalDebit += Decimal.Parse(dr["TotalDebit"].ToString());

                        // Storing and counting come last. A document that hits continue or throws
                        // never takes a slot, and only stored documents have added to the credit
                        // and debit totals.
                        invoice[iCnt_Records] = invoic;
                        iCnt_Records++;
                        Application.DoEvents();
                    }

                    // Replaces the starting row count with the stored count. For example, 10
                    // header rows with 2 skipped documents gives "8", while the Invoice array
                    // keeps its length of 10 with its last two slots unfilled.
                    sdSalesinvoices.NumberOfEntries = iCnt_Records.ToString();
                    sdSalesinvoices.Invoice = invoice;

                    sd.SalesInvoices = sdSalesinvoices;

                    // Serialization runs only after every row converts, so an exception in any row
                    // means this call is never reached.
                    XMLUtils.SourceDocumentsSerialize0103(sd, sFileName);
                    nsRet = EnumStatusCode.Success;
                }
                else
                {
                    nsRet = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                // The exception text is put in brackets after a fixed prefix. The caller is
                // expected to read sTaskReportMessage whenever Error comes back.
                nsRet = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }

            return nsRet;

        }

        /// <summary>
        /// Builds the MovementOfGoods section from sTable and optional sTable+"Lines", then
        /// serializes it to sFileName. Returns Success on success, or Error with
        /// sTaskReportMessage set.
        /// </summary>
        private EnumStatusCode BuildXMLMovementOfGoods0102(String sFileName, String sTable)
        {
            // One view per header row selects that movement's lines. This section reads no order,
            // reference or payment tables; order data comes from the line rows themselves.
            System.Data.DataView dvXDocumentoLinha;
            String sXTable = sTable + "Lines";

            EnumStatusCode nsRet;

            try
            {
                // Same rule as for invoices: a missing header table yields Error with a message,
                // and no file is written.
                if (dsTmp.Tables.Contains(sTable))
                {

                    OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments sd = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments();

                    OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoods smog = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoods();
                    // The line counter is kept as text starting at "0". Both it and
                    // TotalQuantityIssued grow only inside the line loop, so they cover lines of
                    // stored movements across the whole section.
                    smog.NumberOfMovementLines = "0";
                    smog.TotalQuantityIssued = 0;

                    // Sized from the header row count; i counts the movements actually stored.
                    OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovement[] recs = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovement[dsTmp.Tables[sTable].Rows.Count];

                    int i = 0;
                    OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovement stockMov;

                    OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovementLine[] stockLin;
                    OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovementLine stLine;

                    foreach (System.Data.DataRow dr in dsTmp.Tables[sTable].Rows)
                    {
                        //-- Header part
                        stockMov = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovement();
                        stockMov.DocumentNumber = dr["DocumentNumber"].ToString();
                        stockMov.DocumentStatus = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovementDocumentStatus();
                        // MovementStatus, SourceBilling and MovementType below all go through
                        // Enum.Parse, under the same case-sensitive name matching as the invoice
                        // enums.
                        stockMov.DocumentStatus.MovementStatus = (OBROTRA.SAFTPT.Classes.SAFT_1_02.MovementStatus)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.MovementStatus), dr["MovementStatus"].ToString());
                        stockMov.DocumentStatus.MovementStatusDate = DateTime.Parse(dr["MovementStatusDate"].ToString());
                        stockMov.DocumentStatus.Reason = dr["Reason"].ToString();
                        stockMov.DocumentStatus.SourceID = dr["DocumentStatus.SourceID"].ToString();
                        stockMov.DocumentStatus.SourceBilling = (OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceBilling)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceBilling), dr["SourceBilling"].ToString());
                        stockMov.Hash = dr["Hash"].ToString();
                        stockMov.HashControl = dr["HashControl"].ToString();
                        stockMov.Period = dr["Period"].ToString();

                        stockMov.MovementDate = DateTime.Parse(dr["MovementDate"].ToString());
                        stockMov.MovementType = (OBROTRA.SAFTPT.Classes.SAFT_1_02.MovementType)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.MovementType), dr["MovementType"].ToString());
                        stockMov.SystemEntryDate = DateTime.Parse(dr["SystemEntryDate"].ToString());

                        if (!String.IsNullOrEmpty(dr["TransactionID"].ToString()))
                            stockMov.TransactionID = dr["TransactionID"].ToString();
                        // CustomerID wins when it has text. Otherwise SupplierID is used and the
                        // element name becomes SupplierID, even when that column is empty as well.
                        // For example, CustomerID "" with SupplierID "F12" writes a SupplierID
                        // element holding "F12".
                        stockMov.Item = dr["CustomerID"].ToString();
                        if (!String.IsNullOrEmpty(stockMov.Item))
                        {
                            stockMov.ItemElementName = OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType5.CustomerID;
                        }
                        else
                        {
                            stockMov.Item = dr["SupplierID"].ToString();
                            stockMov.ItemElementName = OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType5.SupplierID;
                        }

                        stockMov.SourceID = dr["SourceID"].ToString();
                        stockMov.MovementComments = dr["MovementComments"].ToString();
                        stockMov.EACCode = dr["EACCode"].ToString();
                        //-- End Header part

                        //-- Delivery Part
                        stockMov.ShipTo = new OBROTRA.SAFTPT.Classes.SAFT_1_02.ShippingPointStructure();
                        // ShipTo and ShipFrom are always created, as for invoices. Only their
                        // delivery dates depend on the data.
                        if (!String.IsNullOrEmpty(dr["ShipTo.DeliveryDate"].ToString()))
                        {
                            stockMov.ShipTo.DeliveryDate = DateTime.Parse(dr["ShipTo.DeliveryDate"].ToString());
                            stockMov.ShipTo.DeliveryDateSpecified = true;
                        }
                        stockMov.ShipTo.Address = new OBROTRA.SAFTPT.Classes.SAFT_1_02.AddressStructure();
                        stockMov.ShipTo.Address.AddressDetail = dr["ShipTo.AddressDetail"].ToString();
                        stockMov.ShipTo.Address.City = dr["ShipTo.City"].ToString();
                        stockMov.ShipTo.Address.PostalCode = dr["ShipTo.PostalCode"].ToString();
                        stockMov.ShipTo.Address.Country = dr["ShipTo.Country"].ToString();
                        //--

                        stockMov.ShipFrom = new OBROTRA.SAFTPT.Classes.SAFT_1_02.ShippingPointStructure();
                        if (!String.IsNullOrEmpty(dr["ShipFrom.DeliveryDate"].ToString()))
                        {
                            stockMov.ShipFrom.DeliveryDate = DateTime.Parse(dr["ShipFrom.DeliveryDate"].ToString());
                            stockMov.ShipFrom.DeliveryDateSpecified = true;
                        }
                        // Like the invoice path, DeliveryID is always a one-element array, holding
                        // an empty string when the column is empty.
                        stockMov.ShipFrom.DeliveryID = new String[] { dr["ShipFrom.DeliveryID"].ToString() };
                        stockMov.ShipFrom.Address = new OBROTRA.SAFTPT.Classes.SAFT_1_02.AddressStructure();
                        stockMov.ShipFrom.Address.AddressDetail = dr["ShipFrom.AddressDetail"].ToString();
                        stockMov.ShipFrom.Address.City = dr["ShipFrom.City"].ToString();
                        stockMov.ShipFrom.Address.PostalCode = dr["ShipFrom.PostalCode"].ToString();
                        stockMov.ShipFrom.Address.Country = dr["ShipFrom.Country"].ToString();
                        //--

                        if (!String.IsNullOrEmpty(dr["MovementEndTime"].ToString()))
                        {
                            stockMov.MovementEndTime = DateTime.Parse(dr["MovementEndTime"].ToString());
                            stockMov.MovementEndTimeSpecified = true;
                        }
                        // Unlike MovementEndTime, the start time is parsed without a check. An
                        // empty value throws and ends the whole build with Error.
                        stockMov.MovementStartTime = DateTime.Parse(dr["MovementStartTime"].ToString());
                        // ATDocCodeID is copied as text even when empty.
                        stockMov.ATDocCodeID = dr["ATDocCodeID"].ToString();
                        //-- End Delivery Part

                        //-- Line part
                        if (dsTmp.Tables.Contains(sXTable))
                        {
                            // Same DocumentoId filter and OriginalRows rule as the invoice lines,
                            // so unaccepted added rows are not seen.
                            dvXDocumentoLinha = new DataView(dsTmp.Tables[sXTable],
                                                                    "DocumentoId = " + dr["DocumentoId"].ToString(),
                                                                                    "",
                                                                                    DataViewRowState.OriginalRows);
                            if (dvXDocumentoLinha.Count == 0)
                            {
                                // Skips the movement when it has no lines, as for invoices. It is
                                // not stored, and it adds nothing to NumberOfMovementLines or
                                // TotalQuantityIssued.
                                continue;
                            }

                            stockLin = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovementLine[dvXDocumentoLinha.Count];
                            int iCntLinha = 0;
                            foreach (DataRowView drvX in dvXDocumentoLinha)
                            {
                                stLine = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovementLine();
                                stLine.LineNumber = drvX["LineNumber"].ToString();
                                //--
                                if (!String.IsNullOrEmpty(drvX["OriginatingON"].ToString()))
                                {
                                    // The order reference comes from the line row's own
                                    // OriginatingON and OrderDate columns, giving at most one
                                    // entry. Once OriginatingON has text, OrderDate must parse.
                                    stLine.OrderReferences = new OBROTRA.SAFTPT.Classes.SAFT_1_02.OrderReferences[1];
                                    stLine.OrderReferences[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_02.OrderReferences();
                                    stLine.OrderReferences[0].OriginatingON = drvX["OriginatingON"].ToString();
                                    stLine.OrderReferences[0].OrderDate = DateTime.Parse(drvX["OrderDate"].ToString());
                                    stLine.OrderReferences[0].OrderDateSpecified = true;
                                }
                                //--
                                stLine.ProductCode = drvX["ProductCode"].ToString();
                                stLine.ProductDescription = drvX["ProductDescription"].ToString();
                                stLine.Quantity = Decimal.Parse(drvX["Quantity"].ToString());
                                stLine.UnitOfMeasure = drvX["UnitOfMeasure"].ToString();
                                stLine.UnitPrice = Decimal.Parse(drvX["UnitPrice"].ToString());
                                stLine.Description = drvX["Description"].ToString();
                                // AmountItemName must name an ItemChoiceType6 member. It picks the
                                // element written for the AmountItemValue number.
                                stLine.ItemElementName = (OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType6)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType6), drvX["AmountItemName"].ToString());
                                stLine.Item = Decimal.Parse(drvX["AmountItemValue"].ToString());

                                // Tax needs both a TaxType and a nonzero UnitPrice. A line with
                                // UnitPrice 0 gets no Tax block whatever its TaxType says. Here
                                // TaxItemValue is stored as TaxPercentage.
                                if (!String.IsNullOrEmpty(drvX["TaxType"].ToString()) && stLine.UnitPrice != 0)
                                {
                                    stLine.Tax = new OBROTRA.SAFTPT.Classes.SAFT_1_02.MovementTax();
                                    stLine.Tax.TaxType = (OBROTRA.SAFTPT.Classes.SAFT_1_02.SAFTPTMovementTaxType)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.SAFTPTMovementTaxType), drvX["TaxType"].ToString());
                                    stLine.Tax.TaxCode = drvX["TaxCode"].ToString();
                                    stLine.Tax.TaxCountryRegion = drvX["TaxCountryRegion"].ToString();
                                    stLine.Tax.TaxPercentage = Decimal.Parse(drvX["TaxItemValue"].ToString());
                                }

                                if (!String.IsNullOrEmpty(drvX["TaxExemptionReason"].ToString()))
                                {
                                    stLine.TaxExemptionReason = drvX["TaxExemptionReason"].ToString();
                                }

                                stLine.SettlementAmount = Decimal.Parse(drvX["SettlementAmount"].ToString());
                                // Only the true case is set. For zero or negative amounts the flag
                                // keeps whatever the newly created line object holds.
                                if (stLine.SettlementAmount > 0)
                                {
                                    stLine.SettlementAmountSpecified = true;
                                }

                                stockLin[iCntLinha] = stLine;
                                iCntLinha++;
                                // The text counter is parsed, increased by one and written back
                                // for each line. For example, two movements with 3 and 2 lines end
                                // at "5", and line quantities 1, 2 and 4 add 7 to
                                // TotalQuantityIssued.
                                smog.NumberOfMovementLines = (Int32.Parse(smog.NumberOfMovementLines) + 1).ToString();
                                smog.TotalQuantityIssued += stLine.Quantity;
                                Application.DoEvents();
                            }
                             
                            stockMov.Line = stockLin;
                        }
                        //-- End Line Part

                        //-- Begin DocumentTotals
                        stockMov.DocumentTotals = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals();

                        // Totals are copied from the header columns and not recomputed from the
                        // lines. This section builds no settlement, payment or withholding parts.
                        stockMov.DocumentTotals.TaxPayable = Decimal.Parse(dr["TaxPayable"].ToString());
                        stockMov.DocumentTotals.NetTotal = Decimal.Parse(dr["NetTotal"].ToString());
                        stockMov.DocumentTotals.GrossTotal = Decimal.Parse(dr["GrossTotal"].ToString());

                        // Same currency rule as for invoices: any code other than "EUR", compared
                        // in upper case, adds a Currency block that also needs CurrencyAmount and
                        // ExchangeRate.
                        if (dr["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            stockMov.DocumentTotals.Currency = new OBROTRA.SAFTPT.Classes.SAFT_1_02.Currency();
                            stockMov.DocumentTotals.Currency.CurrencyCode = dr["CurrencyCode"].ToString().ToUpper();
                            stockMov.DocumentTotals.Currency.CurrencyAmount = Decimal.Parse(dr["CurrencyAmount"].ToString());
                            stockMov.DocumentTotals.Currency.ExchangeRate = Decimal.Parse(dr["ExchangeRate"].ToString());
                            stockMov.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }


                        //-- End DocumentTotals

                        recs[i] = stockMov;
                        // Advances only for stored movements. Skipped movements leave unfilled
                        // slots at the end of recs.
                        i++;
                        Application.DoEvents();
                    }

                    // recs is assigned at its full header-count length, including any unfilled
                    // tail.
                    smog.StockMovement = recs;

                    sd.MovementOfGoods = smog;

                    // Runs only after every row converts. Any earlier exception skips this call,
                    // and Success is set only once it returns.
                    XMLUtils.SourceDocumentsSerialize0102(sd, sFileName);
                    nsRet = EnumStatusCode.Success;
                }
                else
                {
                    nsRet = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                // Same handling as for invoices: Error plus a message that carries the exception
                // text for the caller to show.
                nsRet = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }

            return nsRet;

        }
    }
}
