/*
 * Builds the SourceDocuments XML from header and line tables already loaded into dsTmp, and writes
 * it to a file. Both methods walk every header row and parse its columns into the generated schema
 * classes. For each header they pick its line rows through a DataView keyed on DocumentoId and add
 * to section totals as they go. The movement export uses the 1.03 classes and counts lines and
 * quantities; the working-documents export uses the 1.02 classes, adds per-line order references
 * from a third table, and sums credit and debit. Each returns Success once XMLUtils has serialized
 * the tree, or Error with sTaskReportMessage set, and no exception escapes either method.
 */
using System;
using System.Data;
using System.Windows.Forms;
using OBROTRA.BusinessEntities;
using OBROTRA.Util.Enums;
using OBROTRA.Util;
using OBROTRA.Windows.Forms;
using System.Data.SqlClient;
using OBROTRA.SAFTPT.Classes;
using OBROTRA.SAFTPT.Classes.SAFT_1_02;
using SourceDocuments = OBROTRA.SAFTPT.Classes.SAFT_1_02.SourceDocuments;
using OrderReferences = OBROTRA.SAFTPT.Classes.SAFT_1_02.OrderReferences;
using Tax = OBROTRA.SAFTPT.Classes.SAFT_1_02.Tax;
using TaxType = OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxType;
using ItemChoiceType = OBROTRA.SAFTPT.Classes.SAFT_1_02.ItemChoiceType;
using Currency = OBROTRA.SAFTPT.Classes.SAFT_1_02.Currency;
using Saft0103 = OBROTRA.SAFTPT.Classes.SAFT_1_03;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        /// <summary>
        /// Builds the MovementOfGoods section from the header table sTable and its line table
        /// sTable + "Lines" in dsTmp, then writes it to sFileName. It returns Success or
        /// Error, and on failure sets sTaskReportMessage.
        /// </summary>
        private EnumStatusCode BuildXMLMovementOfGoods0103(string sFileName, string sTable)
        {
            // Line rows live in a sibling table named by suffix: for a header table "Movements"
            // the lines are read from "MovementsLines". That table is optional.
            string sTableLines = sTable + "Lines";

            try
            {
                // Only the header table is required. Without it nothing is built or written, and
                // the method reports Error.
                if (dsTmp.Tables.Contains(sTable))
                {
                    // Cabeçalho do XML
                    //
                    Saft0103.SourceDocuments oSourceDocuments = new Saft0103.SourceDocuments();

                    Saft0103.SourceDocumentsMovementOfGoods oSourceDocumentsMovementOfGoods = new Saft0103.SourceDocumentsMovementOfGoods();
                    // NumberOfMovementLines is a string in the generated class, so it starts at
                    // "0" and is reparsed and rewritten for every line added below.
                    oSourceDocumentsMovementOfGoods.NumberOfMovementLines = "0";
                    oSourceDocumentsMovementOfGoods.TotalQuantityIssued = 0;

                    // One slot per header row. A slot is filled only for a document that is kept,
                    // and the index below points at the next free one.
                    Saft0103.SourceDocumentsMovementOfGoodsStockMovement[] oSourceDocumentsMovementOfGoodsStockMovementArray = new Saft0103.SourceDocumentsMovementOfGoodsStockMovement[dsTmp.Tables[sTable].Rows.Count];
                    int iSourceDocumentsMovementOfGoodsStockMovement = 0;
                    Saft0103.SourceDocumentsMovementOfGoodsStockMovement oSourceDocumentsMovementOfGoodsStockMovement;
                    Saft0103.SourceDocumentsMovementOfGoodsStockMovementLine[] oSourceDocumentsMovementOfGoodsStockMovementLineArray;
                    Saft0103.SourceDocumentsMovementOfGoodsStockMovementLine oSourceDocumentsMovementOfGoodsStockMovementLine;

                    // Each header row becomes one StockMovement. A DBNull cell becomes an empty
                    // string through ToString(), so the IsNullOrEmpty checks below treat null and
                    // empty alike, while required fields passed to a Parse call throw on either.
                    foreach (DataRow dr in dsTmp.Tables[sTable].Rows)
                    {
                        oSourceDocumentsMovementOfGoodsStockMovement = new Saft0103.SourceDocumentsMovementOfGoodsStockMovement();

                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentNumber = dr["DocumentNumber"].ToString();

                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentStatus = new Saft0103.SourceDocumentsMovementOfGoodsStockMovementDocumentStatus();
                        // Enum.Parse is case-sensitive here and throws on any text not in the
                        // enum, including an empty cell. The exception is caught below and turns
                        // the whole export into Error.
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentStatus.MovementStatus = (Saft0103.MovementStatus)Enum.Parse(typeof(Saft0103.MovementStatus), dr["MovementStatus"].ToString());
                        // DateTime.Parse uses the current culture, so the text must be in a form
                        // that culture reads. An empty cell throws and fails the whole export.
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentStatus.MovementStatusDate = DateTime.Parse(dr["MovementStatusDate"].ToString());
                        // Free-text fields go through XmlUtils.RemoveInvalidXmlChars before they
                        // are stored. Identifiers and codes such as SourceID and Country are
                        // copied as they are.
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentStatus.Reason = XmlUtils.RemoveInvalidXmlChars(dr["Reason"].ToString());
                        // The status SourceID comes from its own column, DocumentStatus.SourceID,
                        // separate from the document SourceID set further down.
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentStatus.SourceID = dr["DocumentStatus.SourceID"].ToString();
                        // SourceBilling, and MovementType below, follow the same exact-name parse
                        // rule as MovementStatus.
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentStatus.SourceBilling = (Saft0103.SAFTPTSourceBilling)Enum.Parse(typeof(Saft0103.SAFTPTSourceBilling), dr["SourceBilling"].ToString());

                        oSourceDocumentsMovementOfGoodsStockMovement.Hash = dr["Hash"].ToString();
                        oSourceDocumentsMovementOfGoodsStockMovement.HashControl = dr["HashControl"].ToString();
                        oSourceDocumentsMovementOfGoodsStockMovement.Period = dr["Period"].ToString();
                        oSourceDocumentsMovementOfGoodsStockMovement.MovementDate = DateTime.Parse(dr["MovementDate"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.MovementType = (Saft0103.MovementType)Enum.Parse(typeof(Saft0103.MovementType), dr["MovementType"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.SystemEntryDate = DateTime.Parse(dr["SystemEntryDate"].ToString());

                        // TransactionID is assigned only when the cell has text, so an empty cell
                        // leaves the property at its default.
                        if (!string.IsNullOrEmpty(dr["TransactionID"].ToString()))
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.TransactionID = dr["TransactionID"].ToString();
                        }

                        // The counterpart is a choice: CustomerID wins when present, otherwise
                        // SupplierID is used, and ItemElementName records which one Item holds.
                        // Example: CustomerID empty and SupplierID "F1" gives Item "F1" tagged
                        // SupplierID. If both are empty, Item is empty and still tagged
                        // SupplierID.
                        oSourceDocumentsMovementOfGoodsStockMovement.Item = dr["CustomerID"].ToString();
                        
                        if (!string.IsNullOrEmpty(oSourceDocumentsMovementOfGoodsStockMovement.Item))
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.ItemElementName = Saft0103.ItemChoiceType6.CustomerID;
                        }
                        else
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.Item = dr["SupplierID"].ToString();
                            oSourceDocumentsMovementOfGoodsStockMovement.ItemElementName = Saft0103.ItemChoiceType6.SupplierID;
                        }

                        oSourceDocumentsMovementOfGoodsStockMovement.SourceID = dr["SourceID"].ToString();
                        oSourceDocumentsMovementOfGoodsStockMovement.MovementComments = XmlUtils.RemoveInvalidXmlChars(dr["MovementComments"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.EACCode = XmlUtils.RemoveInvalidXmlChars(dr["EACCode"].ToString());

                        // ShipTo and its Address are always created, even when every address cell
                        // is empty.
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipTo = new Saft0103.ShippingPointStructure();
                        // DeliveryDate is parsed and flagged as specified only when the cell has
                        // text. Otherwise DeliveryDateSpecified stays false and the date is never
                        // read.
                        if (!string.IsNullOrEmpty(dr["ShipTo.DeliveryDate"].ToString()))
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.DeliveryDate = DateTime.Parse(dr["ShipTo.DeliveryDate"].ToString());
                            oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.DeliveryDateSpecified = true;
                        }
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.Address = new Saft0103.AddressStructure();
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.Address.AddressDetail = XmlUtils.RemoveInvalidXmlChars(dr["ShipTo.AddressDetail"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.Address.City = XmlUtils.RemoveInvalidXmlChars(dr["ShipTo.City"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.Address.PostalCode = XmlUtils.RemoveInvalidXmlChars(dr["ShipTo.PostalCode"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipTo.Address.Country = dr["ShipTo.Country"].ToString();

                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom = new Saft0103.ShippingPointStructure();
                        if (!string.IsNullOrEmpty(dr["ShipFrom.DeliveryDate"].ToString()))
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.DeliveryDate = DateTime.Parse(dr["ShipFrom.DeliveryDate"].ToString());
                            oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.DeliveryDateSpecified = true;
                        }
                        // ShipFrom always gets a one-element DeliveryID array holding the cell
                        // text, empty or not. ShipTo gets no DeliveryID.
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.DeliveryID = new string[] { dr["ShipFrom.DeliveryID"].ToString() };
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.Address = new Saft0103.AddressStructure();
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.Address.AddressDetail = XmlUtils.RemoveInvalidXmlChars(dr["ShipFrom.AddressDetail"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.Address.City = XmlUtils.RemoveInvalidXmlChars(dr["ShipFrom.City"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.Address.PostalCode = XmlUtils.RemoveInvalidXmlChars(dr["ShipFrom.PostalCode"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.ShipFrom.Address.Country = dr["ShipFrom.Country"].ToString();

                        // MovementEndTime is optional and follows the same Specified pattern.
                        // MovementStartTime below is parsed unconditionally and throws on an empty
                        // cell.
                        if (!string.IsNullOrEmpty(dr["MovementEndTime"].ToString()))
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.MovementEndTime = DateTime.Parse(dr["MovementEndTime"].ToString());
                            oSourceDocumentsMovementOfGoodsStockMovement.MovementEndTimeSpecified = true;
                        }

                        oSourceDocumentsMovementOfGoodsStockMovement.MovementStartTime = DateTime.Parse(dr["MovementStartTime"].ToString());

                        oSourceDocumentsMovementOfGoodsStockMovement.ATDocCodeID = dr["ATDocCodeID"].ToString();

                        // When the lines table is missing, Line is left unset and the document is
                        // still added with its header totals.
                        if (dsTmp.Tables.Contains(sTableLines))
                        {
                            // Lines are matched by building a filter expression from the header's
                            // DocumentoId. OriginalRows shows only rows that have an original
                            // version, so rows still in the Added state are not matched. No sort
                            // is given, so lines are not reordered by LineNumber.
                            DataView dv = new DataView(dsTmp.Tables[sTableLines], "DocumentoId = " + dr["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);
                            // A document with no matching lines is dropped. The continue skips its
                            // totals and storage, and the slot index is not advanced, so the next
                            // kept document takes this slot.
                            if (dv.Count == 0)
                            {
                                continue;
                            }

                            // Sized to the filtered count, so the loop below fills each line slot.
                            oSourceDocumentsMovementOfGoodsStockMovementLineArray = new Saft0103.SourceDocumentsMovementOfGoodsStockMovementLine[dv.Count];
                            int iSourceDocumentsMovementOfGoodsStockMovementLine = 0;

                            foreach (DataRowView drv in dv)
                            {
                                oSourceDocumentsMovementOfGoodsStockMovementLine = new Saft0103.SourceDocumentsMovementOfGoodsStockMovementLine();

                                // LineNumber is copied as text from the line row, not generated
                                // here.
                                oSourceDocumentsMovementOfGoodsStockMovementLine.LineNumber = drv["LineNumber"].ToString();

                                // This schema carries at most one order reference per line. When
                                // OriginatingON has text, OrderDate must also parse, or the export
                                // fails.
                                if (!string.IsNullOrEmpty(drv["OriginatingON"].ToString()))
                                {
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.OrderReferences = new Saft0103.OrderReferences[1];
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.OrderReferences[0] = new Saft0103.OrderReferences();
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.OrderReferences[0].OriginatingON = drv["OriginatingON"].ToString();
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.OrderReferences[0].OrderDate = DateTime.Parse(drv["OrderDate"].ToString());
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.OrderReferences[0].OrderDateSpecified = true;
                                }

                                oSourceDocumentsMovementOfGoodsStockMovementLine.ProductCode = drv["ProductCode"].ToString();
                                oSourceDocumentsMovementOfGoodsStockMovementLine.ProductDescription = XmlUtils.RemoveInvalidXmlChars(drv["ProductDescription"].ToString());
                                // decimal.Parse also uses the current culture. A numeric column
                                // formatted by ToString() in that same culture parses back to the
                                // same value, but an empty cell throws.
                                oSourceDocumentsMovementOfGoodsStockMovementLine.Quantity = decimal.Parse(drv["Quantity"].ToString());
                                oSourceDocumentsMovementOfGoodsStockMovementLine.UnitOfMeasure = drv["UnitOfMeasure"].ToString();
                                oSourceDocumentsMovementOfGoodsStockMovementLine.UnitPrice = decimal.Parse(drv["UnitPrice"].ToString());
                                oSourceDocumentsMovementOfGoodsStockMovementLine.Description = XmlUtils.RemoveInvalidXmlChars(drv["Description"].ToString());
                                
                                // AmountItemName chooses which amount element AmountItemValue is
                                // written as. It must spell an ItemChoiceType7 member exactly.
                                oSourceDocumentsMovementOfGoodsStockMovementLine.ItemElementName = (Saft0103.ItemChoiceType7)Enum.Parse(typeof(Saft0103.ItemChoiceType7), drv["AmountItemName"].ToString());
                                oSourceDocumentsMovementOfGoodsStockMovementLine.Item = decimal.Parse(drv["AmountItemValue"].ToString());

                                // Tax is attached only when TaxType has text and the unit price is
                                // not zero. Example: a line with UnitPrice 0 and a TaxType gets no
                                // Tax, and its TaxCode and TaxItemValue are never read, so they
                                // may be empty.
                                if (!string.IsNullOrEmpty(drv["TaxType"].ToString()) && oSourceDocumentsMovementOfGoodsStockMovementLine.UnitPrice != 0)
                                {
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.Tax = new Saft0103.MovementTax();
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.Tax.TaxType = (Saft0103.SAFTPTMovementTaxType)Enum.Parse(typeof(Saft0103.SAFTPTMovementTaxType), drv["TaxType"].ToString());
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.Tax.TaxCode = drv["TaxCode"].ToString();
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.Tax.TaxCountryRegion = drv["TaxCountryRegion"].ToString();
                                    // In this schema the rate goes straight into TaxPercentage,
                                    // read from the TaxItemValue column.
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.Tax.TaxPercentage = decimal.Parse(drv["TaxItemValue"].ToString());
                                }

                                if (!string.IsNullOrEmpty(drv["TaxExemptionReason"].ToString()))
                                {
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.TaxExemptionReason = XmlUtils.RemoveInvalidXmlChars(drv["TaxExemptionReason"].ToString());
                                }

                                // SettlementAmount is always parsed, so the column must hold a
                                // number. The Specified flag is raised only for a positive value,
                                // so 0 or a negative amount stays unflagged.
                                oSourceDocumentsMovementOfGoodsStockMovementLine.SettlementAmount = decimal.Parse(drv["SettlementAmount"].ToString());
                                if (oSourceDocumentsMovementOfGoodsStockMovementLine.SettlementAmount > 0)
                                {
                                    oSourceDocumentsMovementOfGoodsStockMovementLine.SettlementAmountSpecified = true;
                                }

                                // Lines fill their array in view order through the local index,
                                // which restarts at 0 for each document.
                                oSourceDocumentsMovementOfGoodsStockMovementLineArray[iSourceDocumentsMovementOfGoodsStockMovementLine] = oSourceDocumentsMovementOfGoodsStockMovementLine;

                                iSourceDocumentsMovementOfGoodsStockMovementLine++;

                                // Section counters span all kept documents. Example: two documents
                                // with 3 and 2 lines take NumberOfMovementLines from "0" to "5",
                                // and quantities 2 and 3.5 add 5.5 to TotalQuantityIssued.
                                oSourceDocumentsMovementOfGoods.NumberOfMovementLines = (int.Parse(oSourceDocumentsMovementOfGoods.NumberOfMovementLines) + 1).ToString();
                                oSourceDocumentsMovementOfGoods.TotalQuantityIssued += oSourceDocumentsMovementOfGoodsStockMovementLine.Quantity;

                                // Application.DoEvents processes pending window messages so the
                                // form stays responsive during a long export.
                                Application.DoEvents();
                            }

                            oSourceDocumentsMovementOfGoodsStockMovement.Line = oSourceDocumentsMovementOfGoodsStockMovementLineArray;
                        }

                        // Totais
                        //
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals = new Saft0103.SourceDocumentsMovementOfGoodsStockMovementDocumentTotals();
                        // Document totals come straight from the header row; they are not
                        // recomputed from the lines.
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.TaxPayable = decimal.Parse(dr["TaxPayable"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.NetTotal = decimal.Parse(dr["NetTotal"].ToString());
                        oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.GrossTotal = decimal.Parse(dr["GrossTotal"].ToString());

                        // Currency details are added for any code other than EUR, compared after
                        // ToUpper so "eur" counts as EUR. An empty CurrencyCode also differs from
                        // "EUR", so it enters this branch too, and CurrencyAmount and ExchangeRate
                        // must then parse.
                        if (dr["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.Currency = new Saft0103.Currency();
                            oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.Currency.CurrencyCode = dr["CurrencyCode"].ToString().ToUpper();
                            oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.Currency.CurrencyAmount = decimal.Parse(dr["CurrencyAmount"].ToString());
                            oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.Currency.ExchangeRate = decimal.Parse(dr["ExchangeRate"].ToString());
                            oSourceDocumentsMovementOfGoodsStockMovement.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }

                        oSourceDocumentsMovementOfGoodsStockMovementArray[iSourceDocumentsMovementOfGoodsStockMovement] = oSourceDocumentsMovementOfGoodsStockMovement;

                        // The slot index advances only here, after a document is fully built.
                        iSourceDocumentsMovementOfGoodsStockMovement++;

                        Application.DoEvents();
                    }

                    oSourceDocumentsMovementOfGoods.StockMovement = oSourceDocumentsMovementOfGoodsStockMovementArray;

                    oSourceDocuments.MovementOfGoods = oSourceDocumentsMovementOfGoods;

                    // Serializar e Gravar o XML para ficheiro
                    //
                    XMLUtils.SourceDocumentsSerialize0103(oSourceDocuments, sFileName);

                    // Success is returned only after the serializer call returns. An exception
                    // from it lands in the catch below.
                    return EnumStatusCode.Success;
                }
                else
                {
                    // The message names the missing table; the user-facing text is in Portuguese.
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                    return EnumStatusCode.Error;
                }
            }
            catch (Exception exc)
            {
                // Every failure ends here as Error, with the exception text in sTaskReportMessage.
                // That includes a parse error, a serialization error, or a column missing from the
                // table (the DataRow indexer throws ArgumentException). A failure before the
                // serializer call means it is never reached.
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + exc.Message + ")";
                return EnumStatusCode.Error;
            }
        }

        /// <summary>
        /// Builds the WorkingDocuments section with the 1.02 classes and writes it to sFileName. It
        /// reads the header table sTable, its line table sTable + "Lines" and an optional order
        /// table sTable + "Orders". It returns Success or Error and sets sTaskReportMessage on
        /// failure, the same way the movement export does.
        /// </summary>
        private EnumStatusCode BuildXMLWorkingDocuments0102(string sFileName, string sTable)
        {
            string sTableLines = sTable + "Lines";
            // Order references hang off lines, not documents: each line looks up its rows in this
            // table by DocumentoLinhaID.
            string sTableOrders = sTable + "Orders";

            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    // Cabeçalho do XML
                    //
                    SourceDocuments oSourceDocuments = new SourceDocuments();

                    SourceDocumentsWorkingDocuments oSourceDocumentsWorkingDocuments = new SourceDocumentsWorkingDocuments();
                    // NumberOfEntries is set from the header row count before any row is
                    // processed, and lowered for each document that is passed over.
                    oSourceDocumentsWorkingDocuments.NumberOfEntries = dsTmp.Tables[sTable].Rows.Count.ToString();
                    // Credit and debit totals start at zero and grow by each kept document's own
                    // TotalCredit and TotalDebit columns.
                    oSourceDocumentsWorkingDocuments.TotalCredit = 0;
                    oSourceDocumentsWorkingDocuments.TotalDebit = 0;

                    // One slot per header row. A slot is filled only for a kept document, through
                    // the index below.
                    SourceDocumentsWorkingDocumentsWorkDocument[] oSourceDocumentsWorkingDocumentsWorkDocument = new
                    SourceDocumentsWorkingDocumentsWorkDocument[dsTmp.Tables[sTable].Rows.Count];
                    int iSourceDocumentsWorkingDocumentsWorkDocument = 0;
                    Application.DoEvents();

                    SourceDocumentsWorkingDocumentsWorkDocument oSourceDocumentsWorkingDocumentsWorkDocument1;
                    SourceDocumentsWorkingDocumentsWorkDocumentLine[] oSourceDocumentsWorkingDocumentsWorkDocumentLineArray;
                    SourceDocumentsWorkingDocumentsWorkDocumentLine oSourceDocumentsWorkingDocumentsWorkDocumentLine;
                    OrderReferences oOrderReferences;

                    foreach (DataRow dr in dsTmp.Tables[sTable].Rows)
                    {
                        oSourceDocumentsWorkingDocumentsWorkDocument1 = new SourceDocumentsWorkingDocumentsWorkDocument();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentNumber = dr["DocumentNumber"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentStatus = new SourceDocumentsWorkingDocumentsWorkDocumentDocumentStatus();

                        // WorkStatus and WorkType are parsed by exact enum name. Any other text,
                        // empty included, throws and makes the export Error.
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentStatus.WorkStatus = (WorkStatus)Enum.Parse(typeof(WorkStatus), dr["WorkStatus"].ToString());
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentStatus.WorkStatusDate = DateTime.Parse(dr["WorkStatusDate"].ToString());
                        // Unlike the movement export, the text fields here are stored without the
                        // RemoveInvalidXmlChars pass.
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentStatus.Reason = dr["Reason"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentStatus.SourceID = dr["DocumentStatus.SourceID"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.Hash = dr["Hash"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.HashControl = dr["HashControl"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.Period = dr["Period"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.WorkDate = DateTime.Parse(dr["WorkDate"].ToString());
                        oSourceDocumentsWorkingDocumentsWorkDocument1.WorkType = (WorkType)Enum.Parse(typeof(WorkType), dr["WorkType"].ToString());
                        oSourceDocumentsWorkingDocumentsWorkDocument1.SourceID = dr["SourceID"].ToString();
                        oSourceDocumentsWorkingDocumentsWorkDocument1.SystemEntryDate = DateTime.Parse(dr["SystemEntryDate"].ToString());

                        // EACCode is set only when the cell has text.
                        if (!string.IsNullOrEmpty(dr["EACCode"].ToString()))
                        {
                            oSourceDocumentsWorkingDocumentsWorkDocument1.EACCode = dr["EACCode"].ToString();
                        }

                        // CustomerID is always set; this section has no supplier alternative.
                        oSourceDocumentsWorkingDocumentsWorkDocument1.CustomerID = dr["CustomerID"].ToString();
                        Application.DoEvents();

                        // Without the lines table, NumberOfEntries keeps the full row count and
                        // every document is added without lines.
                        if (dsTmp.Tables.Contains(sTableLines))
                        {
                            DataView dv = new DataView(dsTmp.Tables[sTableLines], "DocumentoId = " + dr["DocumentoId"].ToString(), "", DataViewRowState.OriginalRows);
                            // Example: 10 header rows, 2 of them without lines, end with
                            // NumberOfEntries "8". A skipped document adds nothing to TotalCredit
                            // or TotalDebit, since the continue comes before those sums, and its
                            // slot index is not advanced.
                            if (dv.Count == 0)
                            {
                                oSourceDocumentsWorkingDocuments.NumberOfEntries = (int.Parse(oSourceDocumentsWorkingDocuments.NumberOfEntries) - 1).ToString();
                                continue;
                            }

                            // Sized to the filtered count, and the line index restarts at 0 for
                            // each document.
                            oSourceDocumentsWorkingDocumentsWorkDocumentLineArray = new SourceDocumentsWorkingDocumentsWorkDocumentLine[dv.Count];
                            int iSourceDocumentsWorkingDocumentsWorkDocumentLine = 0;
                            foreach (DataRowView drv in dv)
                            {
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine = new SourceDocumentsWorkingDocumentsWorkDocumentLine();

                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.LineNumber = drv["LineNumber"].ToString();

                                // The orders table is optional. A line with no matching order rows
                                // leaves OrderReferences unset.
                                if (dsTmp.Tables.Contains(sTableOrders))
                                {
                                    // Matched on the line's DocumentoLinhaID with the same
                                    // OriginalRows rule. Every match becomes one OrderReferences
                                    // entry, so a line can carry several.
                                    DataView dv1 = new DataView(dsTmp.Tables[sTableOrders], "DocumentoLinhaID = " + drv["DocumentoLinhaID"].ToString(), "", DataViewRowState.OriginalRows);
                                    if (dv1.Count > 0)
                                    {
                                        oSourceDocumentsWorkingDocumentsWorkDocumentLine.OrderReferences = new OrderReferences[dv1.Count];
                                        int iOrderReferences = 0;
                                        foreach (DataRowView drv1 in dv1)
                                        {
                                            oOrderReferences = new OrderReferences();
                                            oOrderReferences.OriginatingON = drv1["OriginatingON"].ToString();
                                            // Each order row must have a parseable OrderDate, and
                                            // OrderDateSpecified is then always true.
                                            oOrderReferences.OrderDate = DateTime.Parse(drv1["OrderDate"].ToString());
                                            oOrderReferences.OrderDateSpecified = true;

                                            oSourceDocumentsWorkingDocumentsWorkDocumentLine.OrderReferences[iOrderReferences] = oOrderReferences;

                                            iOrderReferences++;

                                            Application.DoEvents();
                                        }
                                    }
                                }

                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.ProductCode = drv["ProductCode"].ToString();
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.ProductDescription = drv["ProductDescription"].ToString();
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.Quantity = decimal.Parse(drv["Quantity"].ToString());
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.UnitOfMeasure = drv["UnitOfMeasure"].ToString();
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.UnitPrice = decimal.Parse(drv["UnitPrice"].ToString());
                                // TaxPointDate is required on every line; an empty cell throws.
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.TaxPointDate = DateTime.Parse(drv["TaxPointDate"].ToString());

                                Application.DoEvents();

                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.Description = drv["Description"].ToString();
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.ItemElementName = (ItemChoiceType7)Enum.Parse(typeof(ItemChoiceType7), drv["AmountItemName"].ToString());
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.Item = decimal.Parse(drv["AmountItemValue"].ToString());

                                // Here Tax depends only on TaxType having text; the unit price is
                                // not checked.
                                if (!string.IsNullOrEmpty(drv["TaxType"].ToString()))
                                {
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.Tax = new Tax();
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.Tax.TaxType = (TaxType)Enum.Parse(typeof(TaxType), drv["TaxType"].ToString());
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.Tax.TaxCode = drv["TaxCode"].ToString();
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.Tax.TaxCountryRegion = drv["TaxCountryRegion"].ToString();
                                    // The tax value is a choice: TaxItemName picks which element
                                    // TaxItemValue is written as, and it must name an
                                    // ItemChoiceType member exactly.
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.Tax.Item = decimal.Parse(drv["TaxItemValue"].ToString());
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.Tax.ItemElementName = (ItemChoiceType)Enum.Parse(typeof(ItemChoiceType), drv["TaxItemName"].ToString());
                                }

                                if (!string.IsNullOrEmpty(drv["TaxExemptionReason"].ToString()))
                                {
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.TaxExemptionReason = drv["TaxExemptionReason"].ToString();
                                }

                                // Both branches set the Specified flag explicitly: true for a
                                // positive amount, false for zero or below.
                                oSourceDocumentsWorkingDocumentsWorkDocumentLine.SettlementAmount = decimal.Parse(drv["SettlementAmount"].ToString());
                                if (oSourceDocumentsWorkingDocumentsWorkDocumentLine.SettlementAmount > 0)
                                {
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.SettlementAmountSpecified = true;
                                }
                                else
                                {
                                    oSourceDocumentsWorkingDocumentsWorkDocumentLine.SettlementAmountSpecified = false;
                                }

                                oSourceDocumentsWorkingDocumentsWorkDocumentLineArray[iSourceDocumentsWorkingDocumentsWorkDocumentLine] = oSourceDocumentsWorkingDocumentsWorkDocumentLine;

                                iSourceDocumentsWorkingDocumentsWorkDocumentLine++;

                                Application.DoEvents();
                            }

                            oSourceDocumentsWorkingDocumentsWorkDocument1.Line = oSourceDocumentsWorkingDocumentsWorkDocumentLineArray;
                        }

                        // Totais
                        //
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals = new SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals();
                        // Document totals come from the header row, not from the lines.
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.TaxPayable = decimal.Parse(dr["TaxPayable"].ToString());
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.NetTotal = decimal.Parse(dr["NetTotal"].ToString());
                        oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.GrossTotal = decimal.Parse(dr["GrossTotal"].ToString());

                        // Same rule as the movement export: any code other than EUR after ToUpper,
                        // empty included, builds a Currency block.
                        if (dr["CurrencyCode"].ToString().ToUpper() != "EUR")
                        {
                            oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.Currency = new Currency();
                            oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.Currency.CurrencyCode = dr["CurrencyCode"].ToString().ToUpper();
                            oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.Currency.CurrencyAmount = decimal.Parse(dr["CurrencyAmount"].ToString());
                            oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.Currency.ExchangeRate = decimal.Parse(dr["ExchangeRate"].ToString());
                            oSourceDocumentsWorkingDocumentsWorkDocument1.DocumentTotals.Currency.ExchangeRateSpecified = true;
                        }

                        Application.DoEvents();

                        // Incrementar valores na linha de Total
                        oSourceDocumentsWorkingDocuments.TotalCredit += decimal.Parse(dr["TotalCredit"].ToString());
                        // These are running section totals. Example: kept documents with
                        // TotalCredit 100.00 and 50.50 leave TotalCredit at 150.50; TotalDebit
                        // sums the same way.
                        oSourceDocumentsWorkingDocuments.TotalDebit += decimal.Parse(dr["TotalDebit"].ToString());

                        oSourceDocumentsWorkingDocumentsWorkDocument[iSourceDocumentsWorkingDocumentsWorkDocument] = oSourceDocumentsWorkingDocumentsWorkDocument1;

                        // The slot index advances only after a document is fully built.
                        iSourceDocumentsWorkingDocumentsWorkDocument++;

                        Application.DoEvents();
                    }

                    oSourceDocumentsWorkingDocuments.WorkDocument = oSourceDocumentsWorkingDocumentsWorkDocument;

                    oSourceDocuments.WorkingDocuments = oSourceDocumentsWorkingDocuments;

                    // Serializar e Gravar o XML para ficheiro
                    //
                    XMLUtils.SourceDocumentsSerialize0102(oSourceDocuments, sFileName);

                    // Success is returned once SourceDocumentsSerialize0102 returns. An exception
                    // from it lands in the catch below.
                    return EnumStatusCode.Success;
                }
                else
                {
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                    return EnumStatusCode.Error;
                }
            }
            catch (Exception exc)
            {
                // Any exception, whether from parsing, a missing column or serialization, becomes
                // Error with its message appended.
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + exc.Message + ")";
                return EnumStatusCode.Error;
            }
        }
    }
}
