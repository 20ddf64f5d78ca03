/*
 * Builds parts of an audit XML file from tables held in the form's DataSet dsTmp and writes each
 * part to a file through the XMLUtils serializers; other steps copy the assembled "AuditFile"
 * temporary file to the chosen folder, run an update statement and delete the temporary files
 * listed in hTMPFiles. Every step returns an EnumStatusCode instead of throwing and reports
 * failure text through the shared field sTaskReportMessage. The header and customer builders come
 * in a base form and 0102 and 0103 forms that fill the types of the SAFT_1_02 and SAFT_1_03
 * namespaces. The 0103 forms also pass most text through XmlUtils.RemoveInvalidXmlChars.
 * CopiarFinalFile reads the "AuditFile" entry of hTMPFiles and stores the resulting path in the
 * form field sFinalFile.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using OBROTRA.SAFTPT.Classes;

using OBROTRA.Util;
using OBROTRA.Windows.Forms;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessEntities;


namespace OBROTRA.SAFTPT.Forms
{
    /// <summary>
    /// Form Principal
    /// </summary>
    public partial class frmMain : FormWizardBase
    {
        #region Métodos para a Componente Tarefas

        /// <summary>
        /// Copia os ficheiros finais parta as pastas.
        /// </summary>
        /// <returns></returns>
        private EnumStatusCode CopiarFinalFile(string sFileDestination)
        {
            EnumStatusCode eRetVal;
            string sResultFile = "";
            // Cleared before any check so that a message left by an earlier task does not carry
            // into this one; every failure path below writes its own text again.
            sTaskReportMessage = "";

            // A periodic extract with no invoice documents counts as done: Success comes back
            // before the cursor changes, nothing is copied and sFinalFile keeps whatever value it
            // held before.
            if (ExtractType == EnumExtractType.Periodic && invoicesCountDocs == 0)
            {
                return EnumStatusCode.Success;
            }

            // The finally block restores the default cursor, so every path from here on, including
            // the early return inside try and any exception, leaves the cursor as it found it.
            Cursor = Cursors.WaitCursor;

            try
            {
                // The copy source is the temporary file registered under the key "AuditFile" in
                // hTMPFiles; without that entry there is nothing to copy and the step ends as
                // Error with the same text used for a failed copy.
                string tmpKey = "AuditFile";
                if (hTMPFiles.ContainsKey(tmpKey))
                {
                    sResultFile = hTMPFiles[tmpKey].ToString();
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro final.";
                    return EnumStatusCode.Error;
                }
                

                // The parameter is overwritten with the result of ReplaceFileNameParameters, so
                // the name template passed in is not used after this line.
                sFileDestination = ReplaceFileNameParameters(sFileDestination);
                // Joins folder and name with exactly one backslash: folder "D:\Saida" and name
                // "a.xml" give "D:\Saida\a.xml", and folder "D:\Saida\" gives the same path
                // without a doubled separator.
                if (txtFolder.Text.EndsWith(@"\"))
                {
                    sFinalFile = txtFolder.Text + sFileDestination;
                }
                else
                {
                    sFinalFile = txtFolder.Text + @"\" + sFileDestination;
                }

                // The whole path, folder included, goes through Converter.RemoveXmlInvalidChars,
                // and the result stays in the field sFinalFile, which keeps it after this method
                // returns.
                sFinalFile = Converter.RemoveXmlInvalidChars(sFinalFile);

                
                // FileManager.CopyFile reports failure through its boolean result; a false result
                // ends as Error with a fixed message, while an exception ends as Error with the
                // exception text appended after a colon.
                if (FileManager.CopyFile(sResultFile, sFinalFile))
                {
                    eRetVal = EnumStatusCode.Success;
                    sTaskReportMessage = ""; 
                }
                else
                {
                    sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro final.";
                    eRetVal = EnumStatusCode.Error;
                }
            }
            catch (Exception ex)
            {
                eRetVal = EnumStatusCode.Error;
                sTaskReportMessage = "Ocorreu um erro ao criar o ficheiro final: " + ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            return eRetVal;
        }

        /// <summary>
        /// Remove os ficheiros temporários da lista.
        /// </summary>
        /// <returns></returns>
        private EnumStatusCode RemoveTmpFiles()
        {
            // Every failure in this step ends as Warning, never Error, unlike the copy and build
            // steps in this file, so a caller comparing against Error does not stop on it.
            sTaskReportMessage = "";
            Cursor = Cursors.WaitCursor;
            EnumStatusCode eRetVal;
            try
            {
                // aErrorList is filled by FileManager.DeleteFiles through the ref parameter and is
                // read only when that call returns false.
                ArrayList aErrorList = new ArrayList();
                if (FileManager.DeleteFiles(hTMPFiles, true, ref aErrorList))
                {
                    eRetVal = EnumStatusCode.Success;
                    sTaskReportMessage = "";
                }
                else
                {
                    // The message is the fixed prefix followed by each collected entry's ToString
                    // in list order with no separator added, so entries "x" and "y" give the
                    // prefix then "xy"; an empty list leaves only the prefix.
                    StringBuilder oSB = new StringBuilder();
                    oSB.Append("Ocorreram erros ao remover os ficheiros temporários: ");
                    for (int i = 0; i < aErrorList.Count; i++)
                    {
                        oSB.Append(aErrorList[i].ToString());
                    }
                    sTaskReportMessage = oSB.ToString();
                    eRetVal = EnumStatusCode.Warning;
                }
            }
            catch (Exception ex)
            {
                // An exception from DeleteFiles or from building the message is also a Warning,
                // with the exception text after the prefix.
                eRetVal = EnumStatusCode.Warning;
                sTaskReportMessage = "Ocorreu um erro ao remover o ficheiros temporários: " + ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            return eRetVal;
        }

        /// <summary>
        /// Executa actualização dos dados da base de dados
        /// </summary>
        /// <param name="sSQL">Instrução de actualização</param>
        /// <returns></returns>
        private EnumStatusCode UpdateData(string sSQL)
        {
            EnumStatusCode eRetVal;
            // sTaskReportMessage is written only on failure, so on Success it keeps whatever text
            // an earlier step left in it.
            try
            {
                // The statement text is rewritten by ReplaceSQLParameters first, and only the
                // rewritten text reaches the MainDB connection.
                sSQL = ReplaceSQLParameters(sSQL);
                // Nothing returned by SQLExecuteNonQuery is read, so only an exception marks
                // failure; a statement that changes no rows still gives Success, and a failed one
                // gives Warning rather than Error.
                BaseBusinessRules.SQLExecuteNonQuery(sSQL, EnumConnection.MainDB);
                eRetVal = EnumStatusCode.Success;
            }
            catch (Exception ex)
            {
                eRetVal = EnumStatusCode.Warning;
                sTaskReportMessage = "Erro ao actualizar dados. (" + ex.Message + ")";
            }
            return eRetVal;
        }
        #endregion

        /// <summary>
        /// Constuir XML Header
        /// </summary>
        /// <param name="sFileName">Nome do xml gerado</param>
        /// <param name="sTable">tabela que contém os dados</param>
        /// <returns></returns>
        private EnumStatusCode BuildXMLHeader(string sFileName, string sTable)
        {
            EnumStatusCode eReturnValue;
            // Maps the columns of one row of table sTable in dsTmp onto a Header and writes it to
            // sFileName with XMLUtils.HeaderSerialize. A missing table, a missing column, an
            // unparsable TaxAccountingBasis or a serializer exception each give Error with text in
            // sTaskReportMessage; on Success the message is left as it was.
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                     Classes.Header oAuditFileHeader = new Header();
                    // Only the first row is read. An empty table throws here, and the catch turns
                    // that into Error.
                    DataRow oDataRow = dsTmp.Tables[sTable].Rows[0];

                    // Shared application state is changed here: WinAppContext.Empresa.NC takes the
                    // tax registration number before any other column is read, so it stays set
                    // even when a later line throws and the method returns Error.
                    WinAppContext.Empresa.NC = oDataRow["TaxRegistrationNumber"].ToString();

                    oAuditFileHeader.AuditFileVersion = oDataRow["AuditFileVersion"].ToString();
                    oAuditFileHeader.CompanyID = oDataRow["CompanyID"].ToString();
                    oAuditFileHeader.TaxRegistrationNumber = oDataRow["TaxRegistrationNumber"].ToString();
                    // Enum.Parse matches the column text against the TaxAccountingBasis member
                    // names case-sensitively and also accepts a numeric string; text that matches
                    // nothing throws ArgumentException, which the catch reports as Error.
                    oAuditFileHeader.TaxAccountingBasis = (TaxAccountingBasis)Enum.Parse(typeof(TaxAccountingBasis), oDataRow["TaxAccountingBasis"].ToString());

                    oAuditFileHeader.CompanyName = oDataRow["CompanyName"].ToString();
                    oAuditFileHeader.CompanyAddress = new AddressStructurePT();
                    oAuditFileHeader.CompanyAddress.AddressDetail = oDataRow["AddressDetail"].ToString();
                    oAuditFileHeader.CompanyAddress.City = oDataRow["City"].ToString();
                    oAuditFileHeader.CompanyAddress.PostalCode = oDataRow["PostalCode"].ToString();
                    oAuditFileHeader.CompanyAddress.Country = oDataRow["Country"].ToString();

                    // Fiscal year and period come from the form's controls, not from the row, so
                    // the header carries what the user selected; DateCreated is the local time at
                    // the moment the header is built.
                    oAuditFileHeader.FiscalYear = txtFiscalYear.Text;
                    oAuditFileHeader.StartDate = dtpDataInicio.Value;
                    oAuditFileHeader.EndDate = dtpDataFim.Value;
                    oAuditFileHeader.CurrencyCode = oDataRow["CurrencyCode"].ToString();
                    oAuditFileHeader.DateCreated = DateTime.Now;

                    // A DBNull column turns into an empty string through ToString, so each of
                    // these four contact fields is assigned only when the row holds text and is
                    // otherwise left unset on the Header.
                    if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                    {
                        oAuditFileHeader.Email = oDataRow["Email"].ToString();
                    }

                    if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                    {
                        oAuditFileHeader.Fax = oDataRow["Fax"].ToString();
                    }

                    if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                    {
                        oAuditFileHeader.Telephone = oDataRow["Telephone"].ToString();
                    }

                    if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                    {
                        oAuditFileHeader.Website = oDataRow["WebSite"].ToString();
                    }

                    // Unlike the contact fields above, these are copied even when empty, so a
                    // DBNull value is written as an empty string.
                    oAuditFileHeader.TaxEntity = oDataRow["TaxEntity"].ToString();
                    oAuditFileHeader.ProductCompanyTaxID = oDataRow["ProductCompanyTaxID"].ToString();
                    oAuditFileHeader.SoftwareCertificateNumber = oDataRow["SoftwareCertificateNumber"].ToString();
                    oAuditFileHeader.ProductID = oDataRow["ProductID"].ToString();
                    oAuditFileHeader.ProductVersion = oDataRow["ProductVersion"].ToString();

                    // Lets the window process pending messages before serialization, keeping the
                    // form responsive during a long extract.
                    Application.DoEvents();

                    // Success is set only after the serializer returns; if writing sFileName
                    // throws, the catch reports Error with the exception text.
                    XMLUtils.HeaderSerialize(oAuditFileHeader, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    // The message names the table that was looked up, so a missing table called
                    // "Header" gives a text ending in "Header.".
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

        /// <summary>
        /// Constuir XML Header
        /// </summary>
        /// <param name="sFileName">Nome do xml gerado</param>
        /// <param name="sTable">tabela que contém os dados</param>
        /// <returns></returns>
        private EnumStatusCode BuildXMLHeader0102(string sFileName, string sTable)
        {
            // Same flow and error handling as BuildXMLHeader, but the header, address and
            // accounting basis are the SAFT_1_02 types and the file is written by
            // XMLUtils.HeaderSerialize0102; the software certificate number is the only value
            // treated differently.
            EnumStatusCode eReturnValue;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    OBROTRA.SAFTPT.Classes.SAFT_1_02.Header oAuditFileHeader = new OBROTRA.SAFTPT.Classes.SAFT_1_02.Header();
                    // Rows[0] on an empty table throws IndexOutOfRangeException, reported through
                    // the catch as Error with its message; any rows after the first are ignored.
                    DataRow oDataRow = dsTmp.Tables[sTable].Rows[0];

                    WinAppContext.Empresa.NC = oDataRow["TaxRegistrationNumber"].ToString();

                    oAuditFileHeader.AuditFileVersion = oDataRow["AuditFileVersion"].ToString();
                    oAuditFileHeader.CompanyID = oDataRow["CompanyID"].ToString();
                    oAuditFileHeader.TaxRegistrationNumber = oDataRow["TaxRegistrationNumber"].ToString();
                    // The parse targets the SAFT_1_02 enum, so the column text must name a member
                    // of that enum, whatever the base enum accepts, or the header fails with
                    // Error.
                    oAuditFileHeader.TaxAccountingBasis = (OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxAccountingBasis)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_02.TaxAccountingBasis), oDataRow["TaxAccountingBasis"].ToString());

                    oAuditFileHeader.CompanyName = oDataRow["CompanyName"].ToString();
                    oAuditFileHeader.CompanyAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_02.AddressStructurePT();
                    oAuditFileHeader.CompanyAddress.AddressDetail = oDataRow["AddressDetail"].ToString();
                    oAuditFileHeader.CompanyAddress.City = oDataRow["City"].ToString();
                    oAuditFileHeader.CompanyAddress.PostalCode = oDataRow["PostalCode"].ToString();
                    oAuditFileHeader.CompanyAddress.Country = oDataRow["Country"].ToString();

                    oAuditFileHeader.FiscalYear = txtFiscalYear.Text;
                    oAuditFileHeader.StartDate = dtpDataInicio.Value;
                    oAuditFileHeader.EndDate = dtpDataFim.Value;
                    oAuditFileHeader.CurrencyCode = oDataRow["CurrencyCode"].ToString();
                    oAuditFileHeader.DateCreated = DateTime.Now;

                    if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                    {
                        oAuditFileHeader.Email = oDataRow["Email"].ToString();
                    }

                    if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                    {
                        oAuditFileHeader.Fax = oDataRow["Fax"].ToString();
                    }

                    if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                    {
                        oAuditFileHeader.Telephone = oDataRow["Telephone"].ToString();
                    }

                    if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                    {
                        oAuditFileHeader.Website = oDataRow["WebSite"].ToString();
                    }

                    oAuditFileHeader.TaxEntity = oDataRow["TaxEntity"].ToString();
                    oAuditFileHeader.ProductCompanyTaxID = oDataRow["ProductCompanyTaxID"].ToString();
                    // String.Replace removes every occurrence of "/AT", so "1234/AT" becomes
                    // "1234"; BuildXMLHeader copies the same column unchanged.
                    oAuditFileHeader.SoftwareCertificateNumber = oDataRow["SoftwareCertificateNumber"].ToString().Replace("/AT", string.Empty);
                    oAuditFileHeader.ProductID = oDataRow["ProductID"].ToString();
                    oAuditFileHeader.ProductVersion = oDataRow["ProductVersion"].ToString();

                    Application.DoEvents();

                    // Writing happens only after every field is set; an exception during the row
                    // mapping means no file is written by this call.
                    XMLUtils.HeaderSerialize0102(oAuditFileHeader, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

        /// <summary>
        /// Constuir XML Header
        /// </summary>
        /// <param name="sFileName">Nome do xml gerado</param>
        /// <param name="sTable">tabela que contém os dados</param>
        /// <returns></returns>
        private EnumStatusCode BuildXMLHeader0103(string sFileName, string sTable)
        {
            // Same flow as BuildXMLHeader0102, with SAFT_1_03 types and
            // XMLUtils.HeaderSerialize0103, and with name, address, tax number and contact text
            // passed through XmlUtils.RemoveInvalidXmlChars before assignment.
            EnumStatusCode eReturnValue;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.Header oAuditFileHeader = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Header();
                    DataRow oDataRow = dsTmp.Tables[sTable].Rows[0];

                    // Here WinAppContext.Empresa.NC receives the cleaned tax number, while the
                    // other two header builders store the raw column text.
                    WinAppContext.Empresa.NC = XmlUtils.RemoveInvalidXmlChars(oDataRow["TaxRegistrationNumber"].ToString());

                    // AuditFileVersion, CompanyID, Country, CurrencyCode, TaxEntity and the
                    // product and certificate fields are copied without
                    // XmlUtils.RemoveInvalidXmlChars; only the company name, address lines, postal
                    // code, city, tax number and contact fields are cleaned.
                    oAuditFileHeader.AuditFileVersion = oDataRow["AuditFileVersion"].ToString();
                    oAuditFileHeader.CompanyID = oDataRow["CompanyID"].ToString();
                    oAuditFileHeader.TaxRegistrationNumber = XmlUtils.RemoveInvalidXmlChars(oDataRow["TaxRegistrationNumber"].ToString());
                    oAuditFileHeader.TaxAccountingBasis = (OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxAccountingBasis)Enum.Parse(typeof(OBROTRA.SAFTPT.Classes.SAFT_1_03.TaxAccountingBasis), oDataRow["TaxAccountingBasis"].ToString());

                    oAuditFileHeader.CompanyName = XmlUtils.RemoveInvalidXmlChars(oDataRow["CompanyName"].ToString());
                    oAuditFileHeader.CompanyAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_03.AddressStructurePT();
                    oAuditFileHeader.CompanyAddress.AddressDetail = XmlUtils.RemoveInvalidXmlChars(oDataRow["AddressDetail"].ToString());
                    oAuditFileHeader.CompanyAddress.City = XmlUtils.RemoveInvalidXmlChars(oDataRow["City"].ToString());
                    oAuditFileHeader.CompanyAddress.PostalCode = XmlUtils.RemoveInvalidXmlChars(oDataRow["PostalCode"].ToString());
                    oAuditFileHeader.CompanyAddress.Country = oDataRow["Country"].ToString();

                    oAuditFileHeader.FiscalYear = txtFiscalYear.Text;
                    oAuditFileHeader.StartDate = dtpDataInicio.Value;
                    oAuditFileHeader.EndDate = dtpDataFim.Value;
                    oAuditFileHeader.CurrencyCode = oDataRow["CurrencyCode"].ToString();
                    oAuditFileHeader.DateCreated = DateTime.Now;

                    // The emptiness test runs on the raw column text, before cleaning, and the
                    // cleaned result is then assigned whatever it holds.
                    if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                    {
                        oAuditFileHeader.Email = XmlUtils.RemoveInvalidXmlChars(oDataRow["Email"].ToString());
                    }

                    if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                    {
                        oAuditFileHeader.Fax = XmlUtils.RemoveInvalidXmlChars(oDataRow["Fax"].ToString());
                    }

                    if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                    {
                        oAuditFileHeader.Telephone = XmlUtils.RemoveInvalidXmlChars(oDataRow["Telephone"].ToString());
                    }

                    if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                    {
                        oAuditFileHeader.Website = XmlUtils.RemoveInvalidXmlChars(oDataRow["WebSite"].ToString());
                    }

                    oAuditFileHeader.TaxEntity = oDataRow["TaxEntity"].ToString();
                    oAuditFileHeader.ProductCompanyTaxID = oDataRow["ProductCompanyTaxID"].ToString();
                    // As in BuildXMLHeader0102, every "/AT" is removed from the certificate
                    // number, but no character cleaning is applied to it.
                    oAuditFileHeader.SoftwareCertificateNumber = oDataRow["SoftwareCertificateNumber"].ToString().Replace("/AT", string.Empty);
                    oAuditFileHeader.ProductID = oDataRow["ProductID"].ToString();
                    oAuditFileHeader.ProductVersion = oDataRow["ProductVersion"].ToString();

                    Application.DoEvents();

                    // The SAFT_1_03 header is written only after all fields are set; any exception
                    // before this point leaves sFileName unwritten by this call.
                    XMLUtils.HeaderSerialize0103(oAuditFileHeader, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

        /// <summary>
        /// Construir Clientes
        /// </summary>
        /// <param name="sFileName">Nome do xml gerado</param>
        /// <param name="sTable">tabela que contém os dados</param>
        /// <returns></returns>
        private EnumStatusCode BuildXMLCustomers(string sFileName, string sTable)
        {
            // Builds one Customer per row of sTable, in row order, into an array sized to
            // Rows.Count and writes the whole array with XMLUtils.CustomerSerialize. An existing
            // but empty table is not an error here: a zero-length array goes to the serializer and
            // Success follows if it does not throw.
            EnumStatusCode eReturnValue;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    Customer[] aCustomer = new Customer[dsTmp.Tables[sTable].Rows.Count];
                    Customer oCustomer;
                    int iCount = 0;
                    // iCount is the slot for the current row; since the array length equals
                    // Rows.Count and foreach visits each row once, every slot is filled before
                    // serialization.
                    foreach (DataRow oDataRow in dsTmp.Tables[sTable].Rows)
                    {
                        oCustomer = new Customer();
                        oCustomer.CustomerID = oDataRow["CustomerID"].ToString();
                        oCustomer.CustomerTaxID = oDataRow["CustomerTaxID"].ToString();

                        // Contact is optional and stays unset when empty or DBNull, while
                        // CustomerTaxID, CompanyName, AccountID and SelfBillingIndicator are
                        // always assigned, even as empty strings.
                        if (!string.IsNullOrEmpty(oDataRow["Contact"].ToString()))
                        {
                            oCustomer.Contact = oDataRow["Contact"].ToString();
                        }

                        oCustomer.CompanyName = oDataRow["CompanyName"].ToString();
                        oCustomer.AccountID = oDataRow["AccountID"].ToString();
                        oCustomer.SelfBillingIndicator = oDataRow["SelfBillingIndicator"].ToString();
                        oCustomer.BillingAddress = new AddressStructure();
                        oCustomer.BillingAddress.AddressDetail = oDataRow["AddressDetail"].ToString();

                        // An empty or DBNull address detail gets the literal "Desconhecido", and
                        // the postal code below gets the same treatment; City and Country are
                        // copied as they are, even when empty.
                        if (string.IsNullOrEmpty(oCustomer.BillingAddress.AddressDetail))
                        {
                            oCustomer.BillingAddress.AddressDetail = "Desconhecido";
                        }
                        
                        oCustomer.BillingAddress.City = oDataRow["City"].ToString();
                        oCustomer.BillingAddress.PostalCode = oDataRow["PostalCode"].ToString();

                        if (string.IsNullOrEmpty(oCustomer.BillingAddress.PostalCode))
                        {
                            oCustomer.BillingAddress.PostalCode = "Desconhecido";
                        }

                        oCustomer.BillingAddress.Country = oDataRow["Country"].ToString();

                        // The ShipToAddressAddressDetail column alone picks the branch: DBNull
                        // there makes shipping reuse the billing address, while any other value,
                        // even an empty string, takes all four ShipTo columns as they are, with no
                        // placeholder.
                        oCustomer.ShipToAddress = new AddressStructure();
                        if (oDataRow["ShipToAddressAddressDetail"] != System.DBNull.Value)
                        {
                            oCustomer.ShipToAddress.AddressDetail = oDataRow["ShipToAddressAddressDetail"].ToString();
                            oCustomer.ShipToAddress.City = oDataRow["ShipToAddressCity"].ToString();
                            oCustomer.ShipToAddress.PostalCode = oDataRow["ShipToAddressPostalCode"].ToString();
                            oCustomer.ShipToAddress.Country = oDataRow["ShipToAddressCountry"].ToString();
                        }
                        else
                        {
                            // The shipping address takes the billing address values, including any
                            // "Desconhecido" placeholders set above; the structure created just
                            // before the check is not used on this path.
                            oCustomer.ShipToAddress = oCustomer.BillingAddress;
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                        {
                            oCustomer.Email = oDataRow["Email"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                        {
                            oCustomer.Fax= oDataRow["Fax"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                        {
                            oCustomer.Telephone = oDataRow["Telephone"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                        {
                            oCustomer.Website= oDataRow["WebSite"].ToString();
                        }

                        aCustomer[iCount] = oCustomer;
                        iCount++;
                        // Pumps pending window messages once per customer so the form stays
                        // responsive while large tables are mapped.
                        Application.DoEvents();
                    }

                    // The whole array is written in one call, so a failure in any single row stops
                    // the step before any customer reaches sFileName.
                    XMLUtils.CustomerSerialize(aCustomer, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

        /// <summary>
        /// Same per-row mapping and placeholders as BuildXMLCustomers, but into SAFT_1_02 types,
        /// where ShipToAddress is an array, and the array is written by
        /// XMLUtils.CustomerSerialize0102; errors are handled the same way and give Error.
        /// </summary>
        private EnumStatusCode BuildXMLCustomers0102(string sFileName, string sTable)
        {
            EnumStatusCode eReturnValue;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[] aCustomer = new OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer[dsTmp.Tables[sTable].Rows.Count];
                    OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer oCustomer;
                    int iCount = 0;
                    foreach (DataRow oDataRow in dsTmp.Tables[sTable].Rows)
                    {
                        oCustomer = new OBROTRA.SAFTPT.Classes.SAFT_1_02.Customer();
                        oCustomer.CustomerID = oDataRow["CustomerID"].ToString();
                        oCustomer.CustomerTaxID = oDataRow["CustomerTaxID"].ToString();

                        if (!string.IsNullOrEmpty(oDataRow["Contact"].ToString()))
                        {
                            oCustomer.Contact = oDataRow["Contact"].ToString();
                        }

                        oCustomer.CompanyName = oDataRow["CompanyName"].ToString();
                        oCustomer.AccountID = oDataRow["AccountID"].ToString();
                        oCustomer.SelfBillingIndicator = oDataRow["SelfBillingIndicator"].ToString();
                        oCustomer.BillingAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_02.AddressStructure();
                        oCustomer.BillingAddress.AddressDetail = oDataRow["AddressDetail"].ToString();

                        if (string.IsNullOrEmpty(oCustomer.BillingAddress.AddressDetail))
                        {
                            oCustomer.BillingAddress.AddressDetail = "Desconhecido";
                        }

                        oCustomer.BillingAddress.City = oDataRow["City"].ToString();
                        oCustomer.BillingAddress.PostalCode = oDataRow["PostalCode"].ToString();

                        if (string.IsNullOrEmpty(oCustomer.BillingAddress.PostalCode))
                        {
                            oCustomer.BillingAddress.PostalCode = "Desconhecido";
                        }

                        oCustomer.BillingAddress.Country = oDataRow["Country"].ToString();

                        // Each customer gets a one-element array; element 0 starts as a new
                        // structure and is then either filled from the ShipTo columns or replaced
                        // by the billing address, so element 0 is never null.
                        oCustomer.ShipToAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_02.AddressStructure[1];
                        oCustomer.ShipToAddress[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_02.AddressStructure();
                        if (oDataRow["ShipToAddressAddressDetail"] != System.DBNull.Value)
                        {
                            oCustomer.ShipToAddress[0].AddressDetail = oDataRow["ShipToAddressAddressDetail"].ToString();
                            oCustomer.ShipToAddress[0].City = oDataRow["ShipToAddressCity"].ToString();
                            oCustomer.ShipToAddress[0].PostalCode = oDataRow["ShipToAddressPostalCode"].ToString();
                            oCustomer.ShipToAddress[0].Country= oDataRow["ShipToAddressCountry"].ToString();
                        }
                        else
                        {
                            // On this path element 0 carries the billing address values,
                            // placeholders included, and the structure created above is discarded.
                            oCustomer.ShipToAddress[0] = oCustomer.BillingAddress;
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                        {
                            oCustomer.Email = oDataRow["Email"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                        {
                            oCustomer.Fax = oDataRow["Fax"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                        {
                            oCustomer.Telephone = oDataRow["Telephone"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                        {
                            oCustomer.Website = oDataRow["WebSite"].ToString();
                        }

                        aCustomer[iCount] = oCustomer;
                        iCount++;
                        Application.DoEvents();
                    }

                    XMLUtils.CustomerSerialize0102(aCustomer, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

        /// <summary>
        /// Same as BuildXMLCustomers0102 with SAFT_1_03 types and XMLUtils.CustomerSerialize0103,
        /// plus XmlUtils.RemoveInvalidXmlChars on most text fields before they are assigned.
        /// </summary>
        private EnumStatusCode BuildXMLCustomers0103(string sFileName, string sTable)
        {
            EnumStatusCode eReturnValue;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[] aCustomer = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer[dsTmp.Tables[sTable].Rows.Count];
                    OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer oCustomer;
                    int iCount = 0;
                    foreach (DataRow oDataRow in dsTmp.Tables[sTable].Rows)
                    {
                        oCustomer = new OBROTRA.SAFTPT.Classes.SAFT_1_03.Customer();
                        oCustomer.CustomerID = oDataRow["CustomerID"].ToString();
                        // CustomerID, AccountID, SelfBillingIndicator and both Country columns
                        // stay uncleaned; the tax ID, contact, company name, address lines, city,
                        // postal codes and contact details pass through
                        // XmlUtils.RemoveInvalidXmlChars.
                        oCustomer.CustomerTaxID = XmlUtils.RemoveInvalidXmlChars(oDataRow["CustomerTaxID"].ToString());

                        if (!string.IsNullOrEmpty(oDataRow["Contact"].ToString()))
                        {
                            oCustomer.Contact = XmlUtils.RemoveInvalidXmlChars(oDataRow["Contact"].ToString());
                        }

                        oCustomer.CompanyName = XmlUtils.RemoveInvalidXmlChars(oDataRow["CompanyName"].ToString());
                        oCustomer.AccountID = oDataRow["AccountID"].ToString();
                        oCustomer.SelfBillingIndicator = oDataRow["SelfBillingIndicator"].ToString();
                        oCustomer.BillingAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_03.AddressStructure();
                        // The "Desconhecido" check runs on the cleaned value, so a detail that is
                        // empty after cleaning also receives the placeholder, and the postal code
                        // below follows the same rule.
                        oCustomer.BillingAddress.AddressDetail = XmlUtils.RemoveInvalidXmlChars(oDataRow["AddressDetail"].ToString());

                        if (string.IsNullOrEmpty(oCustomer.BillingAddress.AddressDetail))
                        {
                            oCustomer.BillingAddress.AddressDetail = "Desconhecido";
                        }

                        oCustomer.BillingAddress.City = XmlUtils.RemoveInvalidXmlChars(oDataRow["City"].ToString());
                        oCustomer.BillingAddress.PostalCode = XmlUtils.RemoveInvalidXmlChars(oDataRow["PostalCode"].ToString());

                        if (string.IsNullOrEmpty(oCustomer.BillingAddress.PostalCode))
                        {
                            oCustomer.BillingAddress.PostalCode = "Desconhecido";
                        }

                        oCustomer.BillingAddress.Country = oDataRow["Country"].ToString();

                        oCustomer.ShipToAddress = new OBROTRA.SAFTPT.Classes.SAFT_1_03.AddressStructure[1];
                        oCustomer.ShipToAddress[0] = new OBROTRA.SAFTPT.Classes.SAFT_1_03.AddressStructure();
                        // The branch is still decided on the raw column being DBNull, not on the
                        // cleaned text, so a detail that cleans down to empty keeps the ShipTo
                        // branch without a placeholder.
                        if (oDataRow["ShipToAddressAddressDetail"] != System.DBNull.Value)
                        {
                            oCustomer.ShipToAddress[0].AddressDetail = XmlUtils.RemoveInvalidXmlChars(oDataRow["ShipToAddressAddressDetail"].ToString());
                            oCustomer.ShipToAddress[0].City = XmlUtils.RemoveInvalidXmlChars(oDataRow["ShipToAddressCity"].ToString());
                            oCustomer.ShipToAddress[0].PostalCode = XmlUtils.RemoveInvalidXmlChars(oDataRow["ShipToAddressPostalCode"].ToString());
                            oCustomer.ShipToAddress[0].Country = oDataRow["ShipToAddressCountry"].ToString();
                        }
                        else
                        {
                            oCustomer.ShipToAddress[0] = oCustomer.BillingAddress;
                        }

                        // As in the header builders, the emptiness test uses the raw text and the
                        // cleaned value is assigned as it comes back.
                        if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                        {
                            oCustomer.Email = XmlUtils.RemoveInvalidXmlChars(oDataRow["Email"].ToString());
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                        {
                            oCustomer.Fax = XmlUtils.RemoveInvalidXmlChars(oDataRow["Fax"].ToString());
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                        {
                            oCustomer.Telephone = XmlUtils.RemoveInvalidXmlChars(oDataRow["Telephone"].ToString());
                        }

                        if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                        {
                            oCustomer.Website = XmlUtils.RemoveInvalidXmlChars(oDataRow["WebSite"].ToString());
                        }

                        aCustomer[iCount] = oCustomer;
                        iCount++;
                        Application.DoEvents();
                    }

                    XMLUtils.CustomerSerialize0103(aCustomer, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

        /// <summary>
        /// Mirrors BuildXMLCustomers for suppliers, one Supplier per row in row order, and writes
        /// the array with XMLUtils.SupplierSerialize; a missing table or any exception gives Error
        /// with text in sTaskReportMessage.
        /// </summary>
        private EnumStatusCode BuildXMLSuppliers(string sFileName, string sTable)
        {
            EnumStatusCode eReturnValue;
            try
            {
                if (dsTmp.Tables.Contains(sTable))
                {
                    Supplier[] aSupplier = new Supplier[dsTmp.Tables[sTable].Rows.Count];
                    Supplier oSupplier;
                    int iCount = 0;
                    foreach (DataRow oDataRow in dsTmp.Tables[sTable].Rows)
                    {
                        oSupplier = new Supplier();
                        oSupplier.SupplierID = oDataRow["SupplierID"].ToString();

                        // Unlike CustomerTaxID in the customer builders, SupplierTaxID is
                        // optional: an empty or DBNull value leaves it unset.
                        if (!string.IsNullOrEmpty(oDataRow["SupplierTaxID"].ToString()))
                        {
                            oSupplier.SupplierTaxID = oDataRow["SupplierTaxID"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Contact"].ToString()))
                        {
                            oSupplier.Contact = oDataRow["Contact"].ToString();
                        }

                        oSupplier.CompanyName = oDataRow["CompanyName"].ToString();
                        oSupplier.AccountID = oDataRow["AccountID"].ToString();
                        oSupplier.SelfBillingIndicator = oDataRow["SelfBillingIndicator"].ToString();
                        // No "Desconhecido" placeholder is applied to supplier addresses, so empty
                        // or DBNull columns are written as empty strings.
                        oSupplier.BillingAddress = new SupplierAddressStructure();
                        oSupplier.BillingAddress.AddressDetail = oDataRow["AddressDetail"].ToString();
                        oSupplier.BillingAddress.City = oDataRow["City"].ToString();
                        oSupplier.BillingAddress.PostalCode = oDataRow["PostalCode"].ToString();
                        oSupplier.BillingAddress.Country = oDataRow["Country"].ToString();

                        // ShipFromAddress is read from the same ShipToAddress* columns the
                        // customer builders use; a DBNull detail column makes it take the billing
                        // address values instead.
                        oSupplier.ShipFromAddress = new SupplierAddressStructure();
                        if (oDataRow["ShipToAddressAddressDetail"] != System.DBNull.Value)
                        {
                            oSupplier.ShipFromAddress.AddressDetail = oDataRow["ShipToAddressAddressDetail"].ToString();
                            oSupplier.ShipFromAddress.City = oDataRow["ShipToAddressCity"].ToString();
                            oSupplier.ShipFromAddress.PostalCode = oDataRow["ShipToAddressPostalCode"].ToString();
                            oSupplier.ShipFromAddress.Country = oDataRow["ShipToAddressCountry"].ToString();
                        }
                        else
                        {
                            oSupplier.ShipFromAddress = oSupplier.BillingAddress;
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Email"].ToString()))
                        {
                            oSupplier.Email = oDataRow["Email"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Fax"].ToString()))
                        {
                            oSupplier.Fax = oDataRow["Fax"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["Telephone"].ToString()))
                        {
                            oSupplier.Telephone = oDataRow["Telephone"].ToString();
                        }

                        if (!string.IsNullOrEmpty(oDataRow["WebSite"].ToString()))
                        {
                            oSupplier.Website = oDataRow["WebSite"].ToString();
                        }

                        // Each supplier fills the slot given by iCount, which ends equal to
                        // Rows.Count once every row has been visited.
                        aSupplier[iCount] = oSupplier;
                        iCount++;
                        Application.DoEvents();
                    }

                    // Serialization runs once for the whole array, after all rows have been
                    // mapped, so Success means every supplier row was converted and written.
                    XMLUtils.SupplierSerialize(aSupplier, sFileName);
                    eReturnValue = EnumStatusCode.Success;
                }
                else
                {
                    eReturnValue = EnumStatusCode.Error;
                    sTaskReportMessage = "Não foi encontrada a Tabela de dados " + sTable + ".";
                }
            }
            catch (Exception ex)
            {
                eReturnValue = EnumStatusCode.Error;
                sTaskReportMessage = "Erro ao construir xml com os dados. (" + ex.Message + ")";
            }
            return eReturnValue;
        }

    }
}
