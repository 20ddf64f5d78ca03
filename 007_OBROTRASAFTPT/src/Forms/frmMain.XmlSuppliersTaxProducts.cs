/*
 * Turns tables held in the form's dsTmp DataSet into arrays of supplier, tax-table and product
 * objects, then hands each array to a serializer that writes it to sFileName. Every builder
 * follows the same path: confirm the table exists, map each row field by field into a new object,
 * pump window messages after each row, serialize once, and return Success. Methods suffixed 0102
 * and 0103 fill the SAFT_1_02 and SAFT_1_03 class sets; the 0103 ones pass free text through
 * XmlUtils.RemoveInvalidXmlChars first. dsTmp is only read here, and sTaskReportMessage is written
 * only on failure, so missing columns or unparseable values surface as Error.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Forms;
using OBROTRA.Util;

using OBROTRA.SAFTPT.Classes;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        /// <summary>
        /// Copies every row of the supplier table into SAF-T 1.02 Supplier objects and writes them
        /// to sFileName. It returns Success or Error, and sets sTaskReportMessage only on
        /// error. When the table is present but empty, a zero-length array is still serialized.
        /// </summary>
        private EnumStatusCode BuildXMLSuppliers0102(string sFileName, string sTable)
        {
            // Assigned on each of the three exits (success, missing table, exception), so the
            // single return below always has a value.
            EnumStatusCode iReturn;
            try
            {
                // A missing table is reported rather than thrown: the caller gets Error plus a
                // message naming sTable, and this method writes no file.
                if (dsTmp.Tables.Contains(sTable))
                {
                    // Sized from Rows.Count, and index i advances once per row, so every slot gets
                    // filled. With zero rows the loop is skipped and an empty array still goes to
                    // the serializer.
                    SAFTPT.Classes.SAFT_1_02.Supplier[] vSupplier = new SAFTPT.Classes.SAFT_1_02.Supplier[dsTmp.Tables[sTable].Rows.Count];
                    SAFTPT.Classes.SAFT_1_02.Supplier newSupplier;
                    int i = 0;
                    // Reads Rows directly, so suppliers come out in the table's stored order and
                    // any sort on the DefaultView has no effect here.
                    foreach (DataRow r in dsTmp.Tables[sTable].Rows)
                    {
                        newSupplier = new SAFTPT.Classes.SAFT_1_02.Supplier();
                        // Indexing a column name the table lacks throws ArgumentException, which
                        // the catch turns into Error. Every column read below must therefore
                        // exist, even the optional ones.
                        newSupplier.SupplierID = r["SupplierID"].ToString();

                        // A DBNull cell converts to an empty string, so this test skips both null
                        // and blank values. The property then keeps its default instead of
                        // receiving an empty string.
                        if (!string.IsNullOrEmpty(r["SupplierTaxID"].ToString()))
                        {
                            newSupplier.SupplierTaxID = r["SupplierTaxID"].ToString();
                        }

                        if (!string.IsNullOrEmpty(r["Contact"].ToString()))
                        {
                            newSupplier.Contact = r["Contact"].ToString();
                        }
                        // Mandatory fields are copied without any test; a DBNull cell here becomes
                        // an empty string rather than being skipped.
                        newSupplier.CompanyName = r["CompanyName"].ToString();
                        newSupplier.AccountID = r["AccountID"].ToString();
                        // SelfBillingIndicator is copied as text with no conversion, so whatever
                        // the column holds is written as it is.
                        newSupplier.SelfBillingIndicator = r["SelfBillingIndicator"].ToString();

                        newSupplier.BillingAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SupplierAddressStructure();
                        newSupplier.BillingAddress.AddressDetail = r["AddressDetail"].ToString();
                        newSupplier.BillingAddress.City = r["City"].ToString();
                        newSupplier.BillingAddress.PostalCode = r["PostalCode"].ToString();
                        newSupplier.BillingAddress.Country = r["Country"].ToString();

                        // A one-element array, so each supplier carries exactly one ship-from
                        // address.
                        newSupplier.ShipFromAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_02.SupplierAddressStructure[1];
                        newSupplier.ShipFromAddress[0]=new OBROTRA.SAFTPT.Classes.SAFT_1_02.SupplierAddressStructure();
                        // Only the detail column decides which branch runs. When it holds a value,
                        // the other three ship-to columns are copied as they are, and any DBNull
                        // among them becomes an empty string.
                        if (r["ShipToAddressAddressDetail"] != System.DBNull.Value)
                        {
                            newSupplier.ShipFromAddress[0].AddressDetail = r["ShipToAddressAddressDetail"].ToString();
                            newSupplier.ShipFromAddress[0].City = r["ShipToAddressCity"].ToString();
                            newSupplier.ShipFromAddress[0].PostalCode = r["ShipToAddressPostalCode"].ToString();
                            newSupplier.ShipFromAddress[0].Country = r["ShipToAddressCountry"].ToString();
                        }
                        else
                        {
                            // Falls back to the billing address by reference. The object created
                            // just above is replaced, and both properties then point to the same
                            // instance, so a later change to one shows in the other.
                            newSupplier.ShipFromAddress[0] = newSupplier.BillingAddress;
                        }

                        if (!string.IsNullOrEmpty(r["Email"].ToString()))
                        {
                            newSupplier.Email = r["Email"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["Fax"].ToString()))
                        {
                            newSupplier.Fax = r["Fax"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["Telephone"].ToString()))
                        {
                            newSupplier.Telephone = r["Telephone"].ToString();
                        }
                        if (!string.IsNullOrEmpty(r["WebSite"].ToString()))
                        {
                            newSupplier.Website = r["WebSite"].ToString();
                        }
                        vSupplier[i] = newSupplier;
                        i++;
                        // Lets the form handle pending messages after each row so the window keeps
                        // repainting on long tables. Any event handler it triggers runs in the
                        // middle of this loop, while the array is only partly filled.
                        Application.DoEvents();
                    }
                    // Serialization runs once, after all rows are mapped. A failure while writing
                    // lands in the same catch as a mapping failure.
                    SAFTPT.Classes.XMLUtils.SupplierSerialize0102(vSupplier, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                // Any exception from row access, conversion or serialization ends up here.
                // ex.Message is appended in parentheses to the report text.
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. ("+ex.Message+")";
            }
            return iReturn;
        }
        /// <summary>
        /// Same mapping as BuildXMLSuppliers0102, but into the SAFT_1_03 classes, with free-text
        /// values filtered by XmlUtils.RemoveInvalidXmlChars before assignment. SupplierID,
        /// AccountID, SelfBillingIndicator and the country codes are copied unfiltered.
        /// </summary>
        private EnumStatusCode BuildXMLSuppliers0103(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    // Same sizing rule as the 1.02 builder: one slot per row, and an empty but
                    // present table yields an empty array.
                    SAFTPT.Classes.SAFT_1_03.Supplier[] vSupplier = new SAFTPT.Classes.SAFT_1_03.Supplier[dsTmp.Tables[sTable].Rows.Count];
                    SAFTPT.Classes.SAFT_1_03.Supplier newSupplier;
                    int i = 0;
                    foreach (DataRow r in dsTmp.Tables[sTable].Rows)
                    {
                        newSupplier = new SAFTPT.Classes.SAFT_1_03.Supplier();
                        newSupplier.SupplierID = r["SupplierID"].ToString();

                        // The emptiness test runs on the raw text; filtering is applied only after
                        // the value is known to be non-empty.
                        if (!string.IsNullOrEmpty(r["SupplierTaxID"].ToString()))
                        {
                            newSupplier.SupplierTaxID = XmlUtils.RemoveInvalidXmlChars(r["SupplierTaxID"].ToString());
                        }

                        if (!string.IsNullOrEmpty(r["Contact"].ToString()))
                        {
                            newSupplier.Contact = XmlUtils.RemoveInvalidXmlChars(r["Contact"].ToString());
                        }
                        newSupplier.CompanyName = XmlUtils.RemoveInvalidXmlChars(r["CompanyName"].ToString());
                        newSupplier.AccountID = r["AccountID"].ToString();
                        newSupplier.SelfBillingIndicator = r["SelfBillingIndicator"].ToString();

                        newSupplier.BillingAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SupplierAddressStructure();
                        newSupplier.BillingAddress.AddressDetail = XmlUtils.RemoveInvalidXmlChars(r["AddressDetail"].ToString());
                        newSupplier.BillingAddress.City = XmlUtils.RemoveInvalidXmlChars(r["City"].ToString());
                        newSupplier.BillingAddress.PostalCode = XmlUtils.RemoveInvalidXmlChars(r["PostalCode"].ToString());
                        newSupplier.BillingAddress.Country = r["Country"].ToString();

                        newSupplier.ShipFromAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SupplierAddressStructure[1];
                        newSupplier.ShipFromAddress[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_03.SupplierAddressStructure();
                        if (r["ShipToAddressAddressDetail"] != System.DBNull.Value)
                        {
                            newSupplier.ShipFromAddress[0].AddressDetail = XmlUtils.RemoveInvalidXmlChars(r["ShipToAddressAddressDetail"].ToString());
                            newSupplier.ShipFromAddress[0].City = XmlUtils.RemoveInvalidXmlChars(r["ShipToAddressCity"].ToString());
                            newSupplier.ShipFromAddress[0].PostalCode = XmlUtils.RemoveInvalidXmlChars(r["ShipToAddressPostalCode"].ToString());
                            // Country values, both billing and ship-to, stay unfiltered in this
                            // version, like the identifiers.
                            newSupplier.ShipFromAddress[0].Country = r["ShipToAddressCountry"].ToString();
                        }
                        else
                        {
                            // As in the 1.02 builder, the billing address object itself is shared,
                            // so its already filtered fields are reused rather than copied.
                            newSupplier.ShipFromAddress[0] = newSupplier.BillingAddress;
                        }

                        if (!string.IsNullOrEmpty(r["Email"].ToString()))
                        {
                            newSupplier.Email = XmlUtils.RemoveInvalidXmlChars(r["Email"].ToString());
                        }
                        if (!string.IsNullOrEmpty(r["Fax"].ToString()))
                        {
                            newSupplier.Fax = XmlUtils.RemoveInvalidXmlChars(r["Fax"].ToString());
                        }
                        if (!string.IsNullOrEmpty(r["Telephone"].ToString()))
                        {
                            newSupplier.Telephone = XmlUtils.RemoveInvalidXmlChars(r["Telephone"].ToString());
                        }
                        if (!string.IsNullOrEmpty(r["WebSite"].ToString()))
                        {
                            newSupplier.Website = XmlUtils.RemoveInvalidXmlChars(r["WebSite"].ToString());
                        }
                        vSupplier[i] = newSupplier;
                        i++;
                        Application.DoEvents();
                    }
                    SAFTPT.Classes.XMLUtils.SupplierSerialize0103(vSupplier, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }

        /// <summary>
        /// Returns Success when sTable exists in dsTmp and Error with the usual message when it
        /// does not; an exception from DBUtils.GetDistinctValues also yields Error.
        /// </summary>
        private EnumStatusCode BuildXMLTax_OLD(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    System.Collections.ArrayList T = DBUtils.GetDistinctValues(dsTmp.Tables[sTable].DefaultView, "Description");
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }

        /// <summary>
        /// Builds one TaxTable that holds an entry per row of sTable, using the unversioned
        /// classes, and serializes it as a one-element TaxTable array.
        /// </summary>
        private EnumStatusCode BuildXMLTax(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    // The serializer takes an array, but only one table is created; every row
                    // becomes an entry of vTax[0].
                    TaxTable[] vTax = new TaxTable[1];
                    TaxTable newTax = new TaxTable();
                    TaxTableEntry[] vEntry = new TaxTableEntry[dsTmp.Tables[sTable].Rows.Count];
                    int i = 0;
                    TaxTableEntry entry;
                    // Iterates the table's DefaultView rather than Rows, so entries follow the
                    // view's sort order; the array length still comes from Rows.Count.
                    foreach (DataRowView r in dsTmp.Tables[sTable].DefaultView)
                    {
                        entry = new TaxTableEntry();
                        // Enum.Parse matches the stored text against the TaxType member names and
                        // is case-sensitive by default. An unknown name throws, which ends the
                        // whole build with Error.
                        entry.TaxType = (TaxType)Enum.Parse(typeof(TaxType), r["TaxType"].ToString());
                        entry.TaxCountryRegion = r["TaxCountryRegion"].ToString();
                        entry.TaxCode = r["TaxCode"].ToString();
                        entry.Description = r["TaxDescription"].ToString();
                        // decimal.Parse(string) follows the current culture, so the percentage
                        // text must use that culture's number format. Text such as "23" gives 23,
                        // while an empty or DBNull cell throws and ends the build with Error.
                        entry.Item = decimal.Parse(r["TaxPercentage"].ToString());
                        // TaxItemName selects which ItemChoiceType member labels Item, but the
                        // value itself always comes from TaxPercentage, whichever name is chosen.
                        // Like TaxType, it must match a member name exactly.
                        entry.ItemElementName = (ItemChoiceType)Enum.Parse(typeof(ItemChoiceType), r["TaxItemName"].ToString());
                        vEntry[i] = entry;
                        i++;
                        Application.DoEvents();
                    }
                    // Entries are attached only after the loop, so a row failing partway through
                    // leaves nothing serialized.
                    newTax.TaxTableEntry = vEntry;
                    vTax[0] = newTax;
                    OBROTRA.SAFTPT.Classes.XMLUtils.TaxSerialize(vTax, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }
        /// <summary>
        /// Mirrors BuildXMLTax with the SAFT_1_02 types. The choice enum here is ItemChoiceType1,
        /// so TaxItemName values must match that enum's member names.
        /// </summary>
        private EnumStatusCode BuildXMLTax0102(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    SAFTPT.Classes.SAFT_1_02.TaxTable[] vTax = new SAFTPT.Classes.SAFT_1_02.TaxTable[1];
                    SAFTPT.Classes.SAFT_1_02.TaxTable newTax = new SAFTPT.Classes.SAFT_1_02.TaxTable();
                    SAFTPT.Classes.SAFT_1_02.TaxTableEntry[] vEntry = new SAFTPT.Classes.SAFT_1_02.TaxTableEntry[dsTmp.Tables[sTable].Rows.Count];
                    int i = 0;
                    SAFTPT.Classes.SAFT_1_02.TaxTableEntry entry;
                    foreach (DataRowView r in dsTmp.Tables[sTable].DefaultView)
                    {
                        entry = new SAFTPT.Classes.SAFT_1_02.TaxTableEntry();
                        // Parsed against SAFT_1_02.TaxType; a case mismatch or an unknown name
                        // throws, and the method returns Error.
                        entry.TaxType = (SAFTPT.Classes.SAFT_1_02.TaxType)Enum.Parse(typeof(SAFTPT.Classes.SAFT_1_02.TaxType), r["TaxType"].ToString());
                        entry.TaxCountryRegion = r["TaxCountryRegion"].ToString();
                        entry.TaxCode = r["TaxCode"].ToString();
                        entry.Description = r["TaxDescription"].ToString();
                        entry.Item = decimal.Parse(r["TaxPercentage"].ToString());
                        entry.ItemElementName = (SAFTPT.Classes.SAFT_1_02.ItemChoiceType1)Enum.Parse(typeof(SAFTPT.Classes.SAFT_1_02.ItemChoiceType1), r["TaxItemName"].ToString());
                        vEntry[i] = entry;
                        i++;
                        Application.DoEvents();
                    }
                    newTax.TaxTableEntry = vEntry;
                    vTax[0] = newTax;
                    SAFTPT.Classes.XMLUtils.TaxSerialize0102(vTax, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }
        /// <summary>
        /// Same as the 1.02 tax builder, with SAFT_1_03 types and ItemChoiceType2. Only
        /// TaxDescription is filtered for invalid XML characters; the codes and the region are
        /// copied as stored.
        /// </summary>
        private EnumStatusCode BuildXMLTax0103(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    SAFTPT.Classes.SAFT_1_03.TaxTable[] vTax = new SAFTPT.Classes.SAFT_1_03.TaxTable[1];
                    SAFTPT.Classes.SAFT_1_03.TaxTable newTax = new SAFTPT.Classes.SAFT_1_03.TaxTable();
                    SAFTPT.Classes.SAFT_1_03.TaxTableEntry[] vEntry = new SAFTPT.Classes.SAFT_1_03.TaxTableEntry[dsTmp.Tables[sTable].Rows.Count];
                    int i = 0;
                    SAFTPT.Classes.SAFT_1_03.TaxTableEntry entry;
                    foreach (DataRowView r in dsTmp.Tables[sTable].DefaultView)
                    {
                        entry = new SAFTPT.Classes.SAFT_1_03.TaxTableEntry();
                        entry.TaxType = (SAFTPT.Classes.SAFT_1_03.TaxType)Enum.Parse(typeof(SAFTPT.Classes.SAFT_1_03.TaxType), r["TaxType"].ToString());
                        entry.TaxCountryRegion = r["TaxCountryRegion"].ToString();
                        entry.TaxCode = r["TaxCode"].ToString();
                        entry.Description = XmlUtils.RemoveInvalidXmlChars(r["TaxDescription"].ToString());
                        // Same culture-dependent parse as the other tax builders; the percentage
                        // needs no character filtering because it becomes a decimal.
                        entry.Item = decimal.Parse(r["TaxPercentage"].ToString());
                        entry.ItemElementName = (SAFTPT.Classes.SAFT_1_03.ItemChoiceType2)Enum.Parse(typeof(SAFTPT.Classes.SAFT_1_03.ItemChoiceType2), r["TaxItemName"].ToString());
                        vEntry[i] = entry;
                        i++;
                        Application.DoEvents();
                    }
                    newTax.TaxTableEntry = vEntry;
                    vTax[0] = newTax;
                    // Written by TaxSerialize0103 as a single-table array, matching the other tax
                    // builders.
                    SAFTPT.Classes.XMLUtils.TaxSerialize0103(vTax, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }

        /// <summary>
        /// Converts product rows to the unversioned Product classes. ProductType must hold an exact
        /// member name of ProductType, otherwise the build stops with Error.
        /// </summary>
        private EnumStatusCode BuildXMLProduct(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    // One Product per entry of Rows, in table order. An empty table yields an
                    // empty array that is still serialized.
                    Product[] vProduct = new Product[dsTmp.Tables[sTable].Rows.Count];
                    Product newP;
                    int i = 0;
                    foreach (DataRow r in dsTmp.Tables[sTable].Rows)
                    {
                        newP = new Product();
                        // Code, description, group and number code are copied as text, with DBNull
                        // becoming empty; none of them is checked for emptiness.
                        newP.ProductCode = r["ProductCode"].ToString();
                        newP.ProductDescription = r["ProductDescription"].ToString();
                        newP.ProductGroup = r["ProductGroup"].ToString();
                        newP.ProductNumberCode = r["ProductNumberCode"].ToString();
                        newP.ProductType = (ProductType)Enum.Parse(typeof(ProductType), r["ProductType"].ToString());
                        vProduct[i] = newP;
                        i++;
                        Application.DoEvents();
                    }
                    // ProductSerialize runs only after every row is mapped, so one unparseable
                    // ProductType stops the whole file.
                    OBROTRA.SAFTPT.Classes.XMLUtils.ProductSerialize(vProduct, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }
        /// <summary>
        /// Same row mapping as BuildXMLProduct, into SAFT_1_02 Product objects, with no text
        /// filtering.
        /// </summary>
        private EnumStatusCode BuildXMLProduct0102(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    SAFTPT.Classes.SAFT_1_02.Product[] vProduct = new SAFTPT.Classes.SAFT_1_02.Product[dsTmp.Tables[sTable].Rows.Count];
                    SAFTPT.Classes.SAFT_1_02.Product newP;
                    int i = 0;
                    foreach (DataRow r in dsTmp.Tables[sTable].Rows)
                    {
                        newP = new SAFTPT.Classes.SAFT_1_02.Product();
                        newP.ProductCode = r["ProductCode"].ToString();
                        newP.ProductDescription = r["ProductDescription"].ToString();
                        newP.ProductGroup = r["ProductGroup"].ToString();
                        newP.ProductNumberCode = r["ProductNumberCode"].ToString();
                        // Must name a member of SAFT_1_02.ProductType exactly, because Enum.Parse
                        // is case-sensitive by default.
                        newP.ProductType = (SAFTPT.Classes.SAFT_1_02.ProductType)Enum.Parse(typeof(SAFTPT.Classes.SAFT_1_02.ProductType), r["ProductType"].ToString());
                        vProduct[i] = newP;
                        i++;
                        Application.DoEvents();
                    }
                    SAFTPT.Classes.XMLUtils.ProductSerialize0102(vProduct, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }
        /// <summary>
        /// Same as the 1.02 product builder, targeting the SAFT_1_03 classes.
        /// </summary>
        private EnumStatusCode BuildXMLProduct0103(string sFileName, string sTable)
        {
            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    SAFTPT.Classes.SAFT_1_03.Product[] vProduct = new SAFTPT.Classes.SAFT_1_03.Product[dsTmp.Tables[sTable].Rows.Count];
                    SAFTPT.Classes.SAFT_1_03.Product newP;
                    int i = 0;
                    foreach (DataRow r in dsTmp.Tables[sTable].Rows)
                    {
                        newP = new SAFTPT.Classes.SAFT_1_03.Product();
                        newP.ProductCode = r["ProductCode"].ToString();
                        // Only the description goes through RemoveInvalidXmlChars; the code, group
                        // and number code pass through unchanged.
                        newP.ProductDescription = XmlUtils.RemoveInvalidXmlChars(r["ProductDescription"].ToString());
                        newP.ProductGroup = r["ProductGroup"].ToString();
                        newP.ProductNumberCode = r["ProductNumberCode"].ToString();
                        newP.ProductType = (SAFTPT.Classes.SAFT_1_03.ProductType)Enum.Parse(typeof(SAFTPT.Classes.SAFT_1_03.ProductType), r["ProductType"].ToString());
                        vProduct[i] = newP;
                        i++;
                        Application.DoEvents();
                    }
                    SAFTPT.Classes.XMLUtils.ProductSerialize0103(vProduct, sFileName);
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;
        }
        /// <summary>
        /// Builds companion table names by adding a suffix to sTable; for example, "SalesInvoices"
        /// gives "SalesInvoicesLines", "SalesInvoicesOrders" and "SalesInvoicesReferences". The
        /// status returned depends only on whether sTable itself exists in dsTmp.
        /// </summary>
        private EnumStatusCode BuildXMLSalesInvoices_OLD(string sFileName, string sTable)
        {
            string sTableCLines = sTable + "Lines";
            string sTableCOrders = sTable + "Orders";
            string sTableCReferences = sTable + "References";

            EnumStatusCode iReturn;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    iReturn = EnumStatusCode.Success;
                }
                else
                {
                    iReturn = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                iReturn = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return iReturn;


        }


    }
}
