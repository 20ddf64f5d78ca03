/*
 * Builds the intermediate SAF-T audit file from per-section temporary XML files, then checks a
 * written file against the selected XSD schema. Each of the three CreateFinalFile variants (0101,
 * 0102, 0103) finds section files by name in hTMPFiles. It reads the Header, then the master data,
 * then the source documents, and serializes the result to the path under "AuditFile". Outcomes go
 * back to the caller through the EnumStatusCode return value and the shared sTaskReportMessage
 * field. ValidateXML first rewrites the file through RemoveEmptyTags, then runs the validator. It
 * turns each message that is not a keyref failure into a ReportMessage with a readable location
 * and appends it to lstReportMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessEntities;
using OBROTRA.Windows.Forms;
using OBROTRA.ExceptionHandling;
using OBROTRA.BusinessComponents;
using OBROTRA.SAFTPT.Classes;
using SAFT_1_02 = OBROTRA.SAFTPT.Classes.SAFT_1_02;
using SAFT_1_03 = OBROTRA.SAFTPT.Classes.SAFT_1_03;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmMain : FormWizardBase
    {
        #region Events associated with AddOn Operations

        /// <summary>
        /// Builds an AuditFile whose MasterFiles is one flat object array holding customers,
        /// suppliers, products and tax tables in that order. Header, Customers and Tax must be
        /// present. Product is required only for Integral extracts. Suppliers and SalesInvoices may
        /// be absent. When a required section is missing, the method sets sTaskReportMessage and
        /// returns Error before anything is serialized.
        /// </summary>
        private EnumStatusCode CreateFinalFile0101()
        {
            EnumStatusCode iRet;
            string sFile;
            // Set before each step, so that the catch block can name the section that failed. The
            // value "AuditFile" switches the catch to the wording used for output errors.
            string strLastOperation = "";

            AuditFile audit = new AuditFile();

            Customer[] lstCustomers = null;
            Supplier[] lstSuppliers = null;
            TaxTable[] lstTax = null;
            Product[] lstProduct = null;
            // Used twice: first as the total size of the MasterFiles array, then, after being
            // reset, as the running write offset while each list is copied in.
            int masterFilesCount = 0;

            try
            {
                strLastOperation = "Header";
                // The Header is checked first, so a missing Header ends the method before any
                // other section file is opened.
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    audit.Header = XMLUtils.HeaderDeserialize(sFile);
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados do proprietário.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Customers";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstCustomers = XMLUtils.CustomersDeserialize(sFile);
                    // Each section adds its length so that the combined array below can be
                    // allocated once at its exact size.
                    masterFilesCount += lstCustomers.Length;
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados dos clientes.";
                    return EnumStatusCode.Error;
                }

                // There is no else branch here: a missing Suppliers file is accepted and simply
                // adds nothing to the count or the array.
                strLastOperation = "Suppliers";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstSuppliers = XMLUtils.SuppliersDeserialize(sFile);
                    masterFilesCount += lstSuppliers.Length;
                }

                // A missing Product file is an error only for Integral extracts. Any other extract
                // type goes on without products.
                strLastOperation = "Product";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstProduct = XMLUtils.ProductsDeserialize(sFile);
                    masterFilesCount += lstProduct.Length;
                }
                else if (ExtractType == EnumExtractType.Integral)
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados dos produtos.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Tax";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstTax = XMLUtils.TaxDeserialize(sFile);
                    masterFilesCount += lstTax.Length;
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados das taxas de IVA.";
                    return EnumStatusCode.Error;
                }

                // Sized to the sum of the lengths. For example, 3 customers, 0 suppliers, 5
                // products and 2 tax tables give 10 slots. The counter is then reset to 0 so it
                // can serve as the offset for CopyTo.
                audit.MasterFiles = new Object[masterFilesCount];
                masterFilesCount = 0;
                // strLastOperation is set again during copying, so an exception in CopyTo is
                // reported under the section being copied. With the 3/0/5/2 example, customers
                // fill slots 0–2, products fill 3–7 and tax tables fill 8–9.
                strLastOperation = "Customers";
                if (lstCustomers != null)
                {
                    lstCustomers.CopyTo(audit.MasterFiles, masterFilesCount);
                    masterFilesCount += lstCustomers.Length;
                    // Once its elements are in the combined array, the local list is no longer
                    // needed, and the reference is dropped.
                    lstCustomers = null;
                }

                strLastOperation = "Suppliers";
                if (lstSuppliers != null)
                {
                    lstSuppliers.CopyTo(audit.MasterFiles, masterFilesCount);
                    masterFilesCount += lstSuppliers.Length;
                    lstSuppliers = null;
                }

                strLastOperation = "Product";
                if (lstProduct != null)
                {
                    lstProduct.CopyTo(audit.MasterFiles, masterFilesCount);
                    masterFilesCount += lstProduct.Length;
                    lstProduct = null;
                }

                strLastOperation = "Tax";
                if (lstTax != null)
                {
                    lstTax.CopyTo(audit.MasterFiles, masterFilesCount);
                    masterFilesCount += lstTax.Length;
                    lstTax = null;
                }

                // Optional section. The whole deserialized SourceDocuments object is attached as
                // it is.
                strLastOperation = "SalesInvoices";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    SourceDocuments source = XMLUtils.SalesInvoicesDeserialize(sFile);
                    audit.SourceDocuments = source;
                }

                // The output file is written only when an "AuditFile" path is registered.
                // Otherwise the method still returns Success without writing anything.
                strLastOperation = "AuditFile";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    XMLUtils.AuditFileSerialize(audit, sFile);
                }

                iRet = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                iRet = EnumStatusCode.Error;
                // "AuditFile" means the failure happened while writing the output. Any other value
                // means the named section failed while being read or merged.
                if (strLastOperation != "AuditFile")
                {
                    sTaskReportMessage = "Erro ao obter Xml com os dados de " + strLastOperation + ": " + ex.Message;
                }
                else
                {
                    sTaskReportMessage = "Erro ao construir ficheiro intermédio: " + ex.Message;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Merges the temporary parts for schema 1.02 into typed MasterFiles and SourceDocuments.
        /// Tax is required unless the extract is MovementGoods. A Periodic extract with no sales
        /// invoices ends with Warning before the file is written.
        /// </summary>
        private EnumStatusCode CreateFinalFile0102()
        {
            EnumStatusCode iRet;
            string sFile;
            string strLastOperation = "";

            SAFT_1_02.AuditFile audit = new SAFT_1_02.AuditFile();
            // Both containers are created up front, so each section below can assign its own
            // member directly. A section that is absent leaves its member as constructed.
            audit.MasterFiles = new SAFT_1_02.AuditFileMasterFiles();
            audit.SourceDocuments = new SAFT_1_02.SourceDocuments();

            SAFT_1_02.Customer[] lstCustomers = null;
            SAFT_1_02.Supplier[] lstSuppliers = null;
            SAFT_1_02.TaxTable[] lstTax = null;
            SAFT_1_02.Product[] lstProduct = null;

            int masterFilesCount = 0;
            try
            {
                strLastOperation = "Header";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    audit.Header = XMLUtils.HeaderDeserialize0102(sFile);
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados do proprietário.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Customers";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstCustomers = XMLUtils.CustomersDeserialize0102(sFile);
                    // A null result is skipped instead of being assigned. The Customers file still
                    // had to exist, because its absence returned Error above.
                    if (lstCustomers != null)
                    {
                        audit.MasterFiles.Customer = lstCustomers;
                        lstCustomers = null;
                    }
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados dos clientes.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Suppliers";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstSuppliers = XMLUtils.SuppliersDeserialize0102(sFile);
                    if (lstSuppliers != null)
                    {
                        audit.MasterFiles.Supplier = lstSuppliers;
                        lstSuppliers = null;
                    }
                }

                strLastOperation = "Product";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstProduct = XMLUtils.ProductsDeserialize0102(sFile);
                    if (lstProduct != null)
                    {
                        audit.MasterFiles.Product = lstProduct;
                        lstProduct = null;
                    }
                }
                else if (ExtractType == EnumExtractType.Integral)
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados dos produtos.";
                    return EnumStatusCode.Error;
                }

                // Unlike the 0101 variant, Tax may be missing for MovementGoods extracts. Every
                // other extract type returns Error without it.
                strLastOperation = "Tax";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstTax = XMLUtils.TaxDeserialize0102(sFile);
                    if (lstTax != null)
                    {
                        // Only the entries of the first TaxTable returned are used. Indexing [0]
                        // needs at least one element: an empty array throws, and the catch reports
                        // that under "Tax".
                        audit.MasterFiles.TaxTable = lstTax[0].TaxTableEntry;
                        masterFilesCount += lstTax.Length;
                        lstTax = null;
                    }
                }
                else if (ExtractType != EnumExtractType.MovementGoods)
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados das taxas de IVA.";
                    return EnumStatusCode.Error;
                }

                masterFilesCount = 0;
                strLastOperation = "SalesInvoices";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    // Each source section comes from its own temporary file, deserialized as a
                    // full SourceDocuments. Only the matching member is copied into audit.
                    SAFT_1_02.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0102(sFile);
                    audit.SourceDocuments.SalesInvoices = source.SalesInvoices;
                    // The count is compared as text, so only the exact string "0" triggers the
                    // warning. Returning here skips MovementOfGoods, WorkingDocuments and the
                    // serialization of the output file.
                    if (ExtractType == EnumExtractType.Periodic && source.SalesInvoices.NumberOfEntries == "0")
                    {
                        sTaskReportMessage = "Para o periodo indicado não foram obtidos documentos comercias, só é obrigatório a submeter o SAFT nos periodos em que ocorre faturação.";
                        // Warning is distinct from Error: for a period with no invoicing there
                        // is nothing to submit.
                        return EnumStatusCode.Warning;
                    }
                    source = null;
                }

                strLastOperation = "MovementOfGoods";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    // Same pattern as sales invoices: a complete SourceDocuments is read, and only
                    // its MovementOfGoods member is kept.
                    SAFT_1_02.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0102(sFile);
                    audit.SourceDocuments.MovementOfGoods = source.MovementOfGoods;
                    source = null;
                }

                strLastOperation = "WorkingDocuments";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    SAFT_1_02.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0102(sFile);
                    audit.SourceDocuments.WorkingDocuments = source.WorkingDocuments;
                    source = null;
                }

                strLastOperation = "AuditFile";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    XMLUtils.AuditFileSerialize0102(audit, sFile);
                }

                iRet = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                iRet = EnumStatusCode.Error;
                if (strLastOperation != "AuditFile")
                {
                    sTaskReportMessage = "Erro ao obter Xml com os dados de " + strLastOperation + ": " + ex.Message;
                }
                else
                {
                    sTaskReportMessage = "Erro ao construir ficheiro intermédio: " + ex.Message;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Merges the temporary parts for schema 1.03. For a Periodic extract it adds up the
        /// documents found in sales invoices, goods movements, working documents and receipts. The
        /// extract ends with Warning only when that total is zero.
        /// </summary>
        private EnumStatusCode CreateFinalFile0103()
        {
            EnumStatusCode iRet;
            string sFile;
            string strLastOperation = "";

            // invoicesCountDocs is a field rather than a local. It is reset here so a total from a
            // previous run cannot suppress the warning, and it keeps this run's total after the
            // method returns.
            invoicesCountDocs = 0;
            int numberOfOperation = 0;

            // Containers are created before any section is read, so sections that are absent stay
            // as constructed in the serialized file.
            SAFT_1_03.AuditFile audit = new SAFT_1_03.AuditFile();
            audit.MasterFiles = new SAFT_1_03.AuditFileMasterFiles();
            audit.SourceDocuments = new SAFT_1_03.SourceDocuments();

            SAFT_1_03.Customer[] lstCustomers = null;
            SAFT_1_03.Supplier[] lstSuppliers = null;
            SAFT_1_03.TaxTable[] lstTax = null;
            SAFT_1_03.Product[] lstProduct = null;

            int masterFilesCount = 0;
            try
            {
                strLastOperation = "Header";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    audit.Header = XMLUtils.HeaderDeserialize0103(sFile);
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados do proprietário.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Customers";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstCustomers = XMLUtils.CustomersDeserialize0103(sFile);
                    if (lstCustomers != null)
                    {
                        audit.MasterFiles.Customer = lstCustomers;
                        lstCustomers = null;
                    }
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados dos clientes.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Suppliers";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstSuppliers = XMLUtils.SuppliersDeserialize0103(sFile);
                    if (lstSuppliers != null)
                    {
                        audit.MasterFiles.Supplier = lstSuppliers;
                        lstSuppliers = null;
                    }
                }

                strLastOperation = "Product";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstProduct = XMLUtils.ProductsDeserialize0103(sFile);
                    if (lstProduct != null)
                    {
                        audit.MasterFiles.Product = lstProduct;
                        lstProduct = null;
                    }
                }
                else if (ExtractType == EnumExtractType.Integral)
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados dos produtos.";
                    return EnumStatusCode.Error;
                }

                strLastOperation = "Tax";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    lstTax = XMLUtils.TaxDeserialize0103(sFile);
                    if (lstTax != null)
                    {
                        // As in 0102, only the entries of the first TaxTable are taken, and an
                        // empty array throws at index [0].
                        audit.MasterFiles.TaxTable = lstTax[0].TaxTableEntry;
                        masterFilesCount += lstTax.Length;
                        lstTax = null;
                    }
                }
                else if (ExtractType != EnumExtractType.MovementGoods)
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro intermédio: Faltam os dados das taxas de IVA.";
                    return EnumStatusCode.Error;
                }

                masterFilesCount = 0;
                strLastOperation = "SalesInvoices";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    SAFT_1_03.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0103(sFile);
                    audit.SourceDocuments.SalesInvoices = source.SalesInvoices;
                    if (ExtractType == EnumExtractType.Periodic)
                    {
                        // This first section overwrites the total instead of adding to it.
                        // TryParse writes 0 when parsing fails, so "12" sets the total to 12, and
                        // text that is not a number sets it to 0.
                        Int32.TryParse(source.SalesInvoices.NumberOfEntries, out invoicesCountDocs);
                    }
                    source = null;
                }

                strLastOperation = "MovementOfGoods";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    SAFT_1_03.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0103(sFile);
                    audit.SourceDocuments.MovementOfGoods = source.MovementOfGoods;
                    if (ExtractType == EnumExtractType.Periodic)
                    {
                        numberOfOperation = 0;
                        // Goods movements add NumberOfMovementLines, a count of lines, not of
                        // documents. A value that cannot be parsed adds nothing.
                        if (Int32.TryParse(source.MovementOfGoods.NumberOfMovementLines, out numberOfOperation))
                        {
                            invoicesCountDocs += numberOfOperation;                            
                        }
                    }
                    source = null;
                }

                strLastOperation = "WorkingDocuments";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    SAFT_1_03.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0103(sFile);
                    audit.SourceDocuments.WorkingDocuments = source.WorkingDocuments;
                    if (ExtractType == EnumExtractType.Periodic)
                    {
                        numberOfOperation = 0;
                        // Working documents add their NumberOfEntries. A value that cannot be
                        // parsed leaves the total unchanged.
                        if (Int32.TryParse(source.WorkingDocuments.NumberOfEntries, out numberOfOperation))
                        {
                            invoicesCountDocs += numberOfOperation;
                        }
                    }
                    source = null;
                }

                strLastOperation = "Payments";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    SAFT_1_03.SourceDocuments source = XMLUtils.SourceDocumentsDeserialize0103(sFile);
                    numberOfOperation = 0;
                    // Receipts are counted for every extract type, not only Periodic. Payments is
                    // attached to audit only when the count is above zero, so a count of "0" or
                    // one that cannot be parsed leaves that section out of the output. For
                    // example, a Periodic run with sales "0", movement lines "0", no working
                    // documents and payments "3" reaches a total of 3, so it writes the file.
                    Int32.TryParse(source.Payments.NumberOfEntries, out numberOfOperation);
                    if(numberOfOperation > 0)
                    {
                        audit.SourceDocuments.Payments = source.Payments;
                        invoicesCountDocs += numberOfOperation;
                    }
                    source = null;
                }

                // Runs after every source section has been read, so receipts alone are enough to
                // keep a Periodic extract from ending with Warning.
                if (ExtractType == EnumExtractType.Periodic && invoicesCountDocs == 0)
                {
                    sTaskReportMessage = "Para o periodo indicado não foram obtidos documentos comercias nem recibos, só é obrigatório a submeter o SAFT nos periodos em que ocorre faturação.";
                    return EnumStatusCode.Warning;
                }

                // Reached only when the warning check above passes. Without an "AuditFile" entry,
                // the method returns Success without writing.
                strLastOperation = "AuditFile";
                if (hTMPFiles.ContainsKey(strLastOperation))
                {
                    sFile = hTMPFiles[strLastOperation].ToString();
                    XMLUtils.AuditFileSerialize0103(audit, sFile);
                }

                iRet = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                iRet = EnumStatusCode.Error;
                if (strLastOperation != "AuditFile")
                {
                    sTaskReportMessage = "Erro ao obter Xml com os dados de " + strLastOperation + ": " + ex.Message;
                }
                else
                {
                    sTaskReportMessage = "Erro ao construir ficheiro intermédio: " + ex.Message;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Validates the file named relative to WorkingFolder against SchemaFile. It returns
        /// Success when the validator reports nothing, or only keyref failures. Each other message
        /// becomes a line of sTaskReportMessage and an entry in lstReportMessage, and the result is
        /// Error.
        /// </summary>
        private EnumStatusCode ValidateXML(String sFileName)
        {
            EnumStatusCode iRet = EnumStatusCode.Success;
            // Cleared first, so the caller sees only this run's messages. It stays empty when
            // validation passes.
            sTaskReportMessage = "";

            // The wait cursor is restored in the outer finally, even when loading or validation
            // throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {

                // Joined by plain concatenation, so WorkingFolder has to end with a path separator
                // for the path to be correct.
                sFileName = this.WorkingFolder + sFileName;
                // Runs before validation, so for MovementGoods and Integral extracts the validator
                // sees the file with empty ATDocCodeID elements already removed.
                RemoveEmptyTags(sFileName);

                XMLValidator objXml = new XMLValidator(this.SchemaFile);
                // An empty message list means the document passed the schema, and iRet stays
                // Success.
                System.Collections.ArrayList arrayListMessages = objXml.ValidateIt(sFileName);

                if (arrayListMessages.Count != 0)
                {
                    // A lone message that is exactly the keyref failure for key '0' is ignored
                    // completely, and iRet stays Success.
                    if (arrayListMessages.Count != 1 || 
                        !arrayListMessages[0].ToString().EndsWith("The key sequence '0' in Keyref fails to refer to some key."))
                    {
                        StringBuilder sTxtErr = new StringBuilder();
                        String local = string.Empty;
                        String strMessage = string.Empty;
                        String strNode = string.Empty;
                        Int32 temp = 0;
                        // Numbering continues from the last report already in the list. If the
                        // last Order is 4, this run's messages are numbered 5, 6 and so on.
                        if (lstReportMessage.Count > 0)
                        {
                            temp = lstReportMessage[lstReportMessage.Count - 1].Order;
                        }

                        int line = 0;
                        int column = 0;
                        // The namespace is picked by matching substrings of the schema path, and
                        // the default applies when neither matches. It is used to build XNames for
                        // lookups and is stripped from the text shown to the user.
                        String sPrefixNameSpace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01";
                        if (this.SchemaFile.Contains(@"SAF-T-PT_1_03_2013"))
                        {
                            sPrefixNameSpace = "urn:OECD:StandardAuditFile-Tax:PT_1.03_01";
                        }
                        else if (this.SchemaFile.Contains(@"SAF-T-PT_1_02_2013"))
                        {
                            sPrefixNameSpace = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
                        }
                        // Loaded with line info so that a node can be matched to the line and
                        // position the validator reports.
                        var xfile = XDocument.Load(sFileName, LoadOptions.SetLineInfo);
                        for (int i = 0; i < arrayListMessages.Count; i++)
                        {
                            // Keyref failures in English, Portuguese or French wording are dropped
                            // without a report and do not set Error. A run whose messages are all
                            // keyref failures therefore ends with Success.
                            if (!arrayListMessages[i].ToString().Contains("The key sequence '") &&
                                !arrayListMessages[i].ToString().EndsWith("' in Keyref fails to refer to some key.") &&
                                !arrayListMessages[i].ToString().Contains("A sequência de chaves '") &&
                                !arrayListMessages[i].ToString().EndsWith("' em Keyref não faz referência a uma chave.") &&
                                !arrayListMessages[i].ToString().Contains("La combinaison de clés '") &&
                                !arrayListMessages[i].ToString().EndsWith("' dans keyref ne fait référence à aucune clé."))
                            {
                                
                                strMessage = arrayListMessages[i].ToString();
                                // Any exception while parsing or looking up the node is swallowed.
                                // The finally block still records the message, with whatever
                                // location was found before the failure.
                                try
                                {
                                   //retirar mensagem de LINE
                                    line = 0;
                                    column = 0;
                                    local = string.Empty;
                                    strNode = string.Empty;
                                    // temp advances once per message kept, and becomes that
                                    // message's Order.
                                    temp++;
                                    if (strMessage.IndexOf("Line: ") >= 0)
                                    {
                                        // The second argument of Substring is a length, taken from
                                        // the position of "- Position: ". For "Line: 12 -
                                        // Position: 5 - msg", Substring(0, 9) gives "Line: 12 ",
                                        // which becomes "12 ", and TryParse accepts the trailing
                                        // space and sets line to 12.
                                        strNode = strMessage.Substring(strMessage.IndexOf("Line: "), strMessage.IndexOf("- Position: "));
                                        strNode = strNode.Replace("Line: ", string.Empty);
                                        Int32.TryParse(strNode, out line);
                                        // The message is cut down to start at "Position: ", so the
                                        // next block finds that marker at index 0.
                                        strMessage = strMessage.Substring(strMessage.IndexOf("Position: "));
                                    }
                                    if (strMessage.IndexOf("Position: ") >= 0)
                                    {
                                        // Continuing the example: "Position: 5 - msg" has " - " at
                                        // index 11, so Substring(0, 11) gives column 5. The
                                        // message then becomes "msg", the text after " - ".
                                        strNode = strMessage.Substring(strMessage.IndexOf("Position: "), strMessage.IndexOf(" - ")); 
                                        strNode = strNode.Replace("Position: ", string.Empty);
                                        Int32.TryParse(strNode, out column);
                                        strMessage = strMessage.Substring(strMessage.IndexOf(" - ") + 3);
                                    }

                                    strNode = string.Empty;
                                    if (line > 0)
                                    {
                                        // Pairs every descendant node, elements and text alike,
                                        // with its line information so it can be filtered by
                                        // position.
                                        var q = from node in xfile.DescendantNodes()
                                                select new
                                                {
                                                    node = node,
                                                    lineInfo = (IXmlLineInfo)node
                                                };
                                        var xnodes = from e in q
                                                     where
                                                     (e.lineInfo.LineNumber == line) && 
                                                     (e.lineInfo.LinePosition <= column)
                                                     select e.node;
                                        if (xnodes != null)
                                        {
                                            XNode node = xnodes.LastOrDefault();
                                            // Fallback when no node matches by position. The
                                            // element name is taken from the Portuguese validator
                                            // wording instead.
                                            if (node == null &&  strMessage.IndexOf("O elemento '") >= 0)
                                            {
                                                // 12 is the length of "O elemento '". The name runs
                                                // up to the next quote, and removing the namespace
                                                // and then the colon turns "<namespace>:Quantity"
                                                // into "Quantity".
                                                strNode = strMessage.Substring(strMessage.IndexOf("O elemento '") + 12);
                                                strNode = strNode.Substring(0, strNode.IndexOf("'"));
                                                strNode = strNode.Replace(sPrefixNameSpace, string.Empty);
                                                strNode = strNode.Replace(":", string.Empty);
                                                String strValue = string.Empty;
                                                if (strMessage.IndexOf("O valor '") >= 0)
                                                {
                                                    // 9 is the length of "O valor '". The value runs up
                                                    // to "' é inválido" and is used below to match an
                                                    // element by its content.
                                                    strValue = strMessage.Substring(strMessage.IndexOf("O valor '") + 9);
                                                    strValue = strValue.Substring(0, strValue.IndexOf("' é inválido"));

                                                }
                                                var elements = from el in xfile.Descendants(XName.Get(strNode, sPrefixNameSpace))
                                                               select el;
                                                // Scans the named elements in document order. An
                                                // exact line-and-column match wins at once.
                                                // Otherwise the last one on the reported line, or
                                                // the last one whose value matches, is kept. The
                                                // scan stops at the first element past the reported
                                                // line.
                                                foreach (XElement el in elements)
                                                {
                                                    IXmlLineInfo li = el;
                                                    if (li.LineNumber == line && li.LinePosition == column)
                                                    {
                                                        node = el;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (li.LineNumber == line)
                                                        {
                                                            node = el;
                                                        }
                                                        else if (el.Value == strValue)
                                                        {
                                                            node = el;
                                                        }
                                                        else if (li.LineNumber > line)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    
                                                }
                                            }
                                            if (node != null)
                                            {
                                                // e is the immediate parent of the node. The
                                                // ancestor walk below starts one level higher, so e
                                                // is checked separately inside the section branches.
                                                XElement e = (XElement)node.Parent;
                                                // The walk stops at the first recognised ancestor,
                                                // and each recognised branch replaces local
                                                // outright. Unrecognised ancestors, other than the
                                                // three container elements, are prefixed as "Name>".
                                                // That path therefore survives only when no
                                                // recognised ancestor is reached.
                                                foreach (var parent in node.Parent.Ancestors())
                                                {
                                                    XElement el = (XElement)parent;
                                                    if (el.Name.LocalName == "Header")
                                                    {
                                                        local = "Proprietário";
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "Customer")
                                                    {
                                                        local = "Cliente";
                                                        // If the CustomerID child is missing, .Value throws.
                                                        // The swallowing catch then leaves local as
                                                        // "Cliente", because that was assigned before the
                                                        // throw.
                                                        local += ": " + el.Element(XName.Get("CustomerID", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "Supplier")
                                                    {
                                                        local = "Fornecedor";
                                                        local += ": " + el.Element(XName.Get("SupplierID", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "Product")
                                                    {
                                                        local = "Produto";
                                                        local += ": " + el.Element(XName.Get("ProductCode", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "TaxTableEntry")
                                                    {
                                                        local = "Taxa";
                                                        local += ": " + el.Element(XName.Get("TaxPercentage", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "SalesInvoices")
                                                    {
                                                        local = "Documentos Comerciais";
                                                        // Handles a node whose parent is the Invoice itself.
                                                        // The walk starts above Invoice and meets
                                                        // SalesInvoices first, so the Invoice branch further
                                                        // down would never be reached.
                                                        if (e.Name.LocalName == "Invoice")
                                                        {
                                                            local = "Documento";
                                                            local += ": " + e.Element(XName.Get("InvoiceNo", sPrefixNameSpace)).Value;
                                                            local += " de " + e.Element(XName.Get("InvoiceDate", sPrefixNameSpace)).Value;
                                                        }
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "MovementOfGoods")
                                                    {
                                                        local = "Documentos de Transp.";
                                                        if (e.Name.LocalName == "StockMovement")
                                                        {
                                                            local = "Doc. Transporte";
                                                            local += ": " + e.Element(XName.Get("DocumentNumber", sPrefixNameSpace)).Value;
                                                            local += " de " + e.Element(XName.Get("MovementDate", sPrefixNameSpace)).Value;
                                                        }
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "WorkDocuments")
                                                    {
                                                        local = "Documentos de Conferência.";
                                                        if (e.Name.LocalName == "WorkDocument")
                                                        {
                                                            local = "Doc. Conferência";
                                                            local += ": " + e.Element(XName.Get("DocumentNumber", sPrefixNameSpace)).Value;
                                                            local += " de " + e.Element(XName.Get("WorkDate", sPrefixNameSpace)).Value;
                                                        }
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "Invoice")
                                                    {
                                                        local = "Documento";
                                                        local += ": " + el.Element(XName.Get("InvoiceNo", sPrefixNameSpace)).Value;
                                                        local += " de " + el.Element(XName.Get("InvoiceDate", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "StockMovement")
                                                    {
                                                        local = "Doc. Transporte";
                                                        local += ": " + el.Element(XName.Get("DocumentNumber", sPrefixNameSpace)).Value;
                                                        local += " de " + el.Element(XName.Get("MovementDate", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else if (el.Name.LocalName == "WorkDocument")
                                                    {
                                                        local = "Doc. Conferência";
                                                        local += ": " + el.Element(XName.Get("DocumentNumber", sPrefixNameSpace)).Value;
                                                        local += " de " + el.Element(XName.Get("WorkDate", sPrefixNameSpace)).Value;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (el.Name.LocalName != "SourceDocuments"
                                                            && el.Name.LocalName != "MasterFiles"
                                                            && el.Name.LocalName != "AuditFile")
                                                        {
                                                            local = el.Name.LocalName + ">" + local;
                                                        }
                                                    }
                                                }
                                                // Removes the namespace of the parent element, with
                                                // its colon, from element names quoted in the
                                                // message.
                                                strMessage = strMessage.Replace(e.Name.Namespace.NamespaceName + ":", string.Empty);
                                            }

                                        }
                                    }
                                }
                                catch { }
                                finally
                                {
                                    // Always runs, so every kept message is recorded even when the
                                    // node lookup failed. The base namespace is stripped here too.
                                    strMessage = strMessage.Replace(sPrefixNameSpace, string.Empty);
                                    ReportMessage newReport = new ReportMessage();
                                    newReport.Order = temp;
                                    newReport.Message = strMessage;
                                    newReport.Local = local;
                                    lstReportMessage.Add(newReport);
                                }
                                // sTaskReportMessage is rebuilt after each message, so it always
                                // holds every kept message so far, one per line.
                                sTxtErr.AppendLine(strMessage);
                                sTaskReportMessage = sTxtErr.ToString();
                                iRet = EnumStatusCode.Error;
                            }
                        }
                    }
                }
            }
            catch (Exception xmlExc)
            {
                // A failure in RemoveEmptyTags, in loading the file or in the validator replaces
                // any accumulated text with this single message.
                iRet = EnumStatusCode.Error;
                sTaskReportMessage = "Ocorreu um erro: " + xmlExc.Message;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return iRet;
        }



        /// <summary>
        /// Method to Remove Empty ATDocCodeID tags because they fail SAF-T validations
        /// </summary>
        private void RemoveEmptyTags(String sFileName)
        {
            // Only these two extract types rewrite the file. For any other type the file on disk
            // is left exactly as it was.
            if (this.ExtractType == EnumExtractType.MovementGoods || this.ExtractType == EnumExtractType.Integral)
            {
                // Both the 1.02 and 1.03 namespaces are searched, so one pass works whichever
                // schema produced the file. Elements whose text is empty or only whitespace are
                // removed.
                var xfile = XDocument.Load(sFileName, LoadOptions.SetLineInfo);
                (from el in xfile.Descendants(XName.Get("ATDocCodeID", "urn:OECD:StandardAuditFile-Tax:PT_1.02_01"))
                        where string.IsNullOrEmpty(el.Value) || el.Value.Trim().Length == 0
                        select el).Remove();
                (from el in xfile.Descendants(XName.Get("ATDocCodeID", "urn:OECD:StandardAuditFile-Tax:PT_1.03_01"))
                        where string.IsNullOrEmpty(el.Value) || el.Value.Trim().Length == 0
                        select el).Remove();
                // Overwrites the file in place, even when no element was removed.
                xfile.Save(sFileName);
            }
        }
        #endregion
    }
}
