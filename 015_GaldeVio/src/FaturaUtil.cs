/*
 * Sends an invoice to the finance service's SOAP endpoint and turns the reply into an error code
 * and message. GetPendingInvoice reads the document and its lines, then calls emiteFactura. It
 * scans the reply text for ReturnCode or SOAP fault elements and stores the outcome through
 * SubmeterDocumento. emiteFactura gets the current time from a time web service, encrypts the
 * password and timestamp with a symmetric key, and encrypts that key with a certificate's RSA
 * public key. It then has preencheXML build the envelope and posts it with a client certificate,
 * retrying on timeouts. Certificate files are read from KeysDirectory, and failures go to
 * MessageToLog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using GaldeVio.TimeWebService;
using System.ServiceModel;

namespace GaldeVio
{
    public class FaturaUtil
    {
        /// <summary>
        /// Folder "Chaves\" under the application base directory. Both the public-key certificate
        /// name and the client certificate name read from the database are appended to it, so the
        /// trailing separator is required.
        /// </summary>
        static String KeysDirectory = AppDomain.CurrentDomain.BaseDirectory + @"Chaves\";


        /// <summary>
        /// Submete a factura nas finanças (chama webservice de produção)
        /// </summary>
        public static OBROTRA.BusinessObjects.Document.DocumentSendError GetPendingInvoice(int? idDocumento, String NIFEmitente)
        {
            // Returned untouched when idDocumento is null, so a null id skips reading, sending and
            // recording altogether.
            OBROTRA.BusinessObjects.Document.DocumentSendError docSendError = new OBROTRA.BusinessObjects.Document.DocumentSendError();
            if (idDocumento != null)
            {
                string res_Request = string.Empty;

                try
                {
                    OBROTRA.BusinessObjects.Document.DocumentInvoice docInvoice = OBROTRA.BusinessEntities.Documento.DocumentoBusinessRules.DocumentDataRead(Convert.ToInt32(idDocumento));
                    string publicKeyLocation = KeysDirectory + OBROTRA.DataAccess.Documento.DocumentoDataAccess.getPublicKeyName();

                    // Spaces are removed from the password before it is encrypted. emiteFactura
                    // returns an empty string when it cannot build the encrypted header, and that
                    // case is handled by the else branch below.
                    res_Request = emiteFactura(publicKeyLocation, OBROTRA.DataAccess.Documento.DocumentoDataAccess.getPassEfactura().Replace(" ", ""), OBROTRA.DataAccess.Documento.DocumentoDataAccess.getUserEfactura(), docInvoice, OBROTRA.BusinessEntities.Documento.DocumentoBusinessRules.DocumentLineDataRead(Convert.ToInt32(idDocumento)));

                    if (res_Request != "")
                    {
                        #region verificar erros

                        // Tags are found with plain IndexOf, not an XML parser. The offset 11
                        // skips "ReturnCode" plus the closing '>', so "<ReturnCode>0</ReturnCode>"
                        // yields "0".
                        int begin_index = res_Request.IndexOf("ReturnCode");
                        if (begin_index != -1)
                        {
                            docSendError.ErrorCode = res_Request.Substring(begin_index + 11, res_Request.IndexOf("</ReturnCode>") - (begin_index + 11));
                            // Same approach for the message, where 14 is the length of
                            // "ReturnMessage>".
                            int Index_begin = res_Request.IndexOf("ReturnMessage");
                            docSendError.Problem = res_Request.Substring(Index_begin + 14, res_Request.IndexOf("</ReturnMessage>") - (Index_begin + 14));
                        }
                        else
                        {
                            //Caso 1
                            int startindexError = res_Request.IndexOf("faultcode");
                            // A SOAP fault without a ReturnCode; the fault code's content starts
                            // 10 characters past "faultcode", which is its 9 letters plus '>'.
                            if (startindexError != -1)
                            {
                                docSendError.ErrorCode = res_Request.Substring(startindexError + 10, res_Request.IndexOf("</faultcode>") - (startindexError + 10));

                                // Text after "Erro: " up to the next '|' is taken first. A
                                // faultstring, when present, then overwrites it, so faultstring
                                // wins when both exist.
                                int msgInicio = res_Request.IndexOf("Erro: ");
                                if (msgInicio != -1)
                                {
                                    docSendError.Problem = res_Request.Substring(msgInicio + 6, res_Request.IndexOf('|', msgInicio + 6) - (msgInicio + 6));
                                }

                                int iniErr = res_Request.IndexOf("faultstring");
                                if (iniErr != -1)
                                {
                                    docSendError.Problem = res_Request.Substring(iniErr + 12, res_Request.IndexOf("</faultstring>") - (iniErr + 12));
                                }
                                int error;
                                // A fault code that does not parse as an integer is replaced by
                                // 500 with a generic wrong-parameters message, and the extracted
                                // problem text is discarded.
                                if (!int.TryParse(docSendError.ErrorCode, out error))
                                {
                                    docSendError.ErrorCode = "500";
                                    docSendError.Problem = "Parâmetros incorrectos!";
                                }
                            }
                            else
                            {
                                //Caso 2
                                int iniErr = res_Request.IndexOf("faultstring");
                                docSendError.ErrorCode = "500";
                                // With no ReturnCode and no faultcode, the faultstring is used if
                                // present, else the whole reply, and the code is forced to 500.
                                docSendError.Problem = iniErr != -1 ? res_Request.Substring(iniErr + 12, res_Request.IndexOf("</faultstring>") - (iniErr + 12)) : res_Request;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Reached when emiteFactura returned an empty string.
                        docSendError.ErrorCode = "500";
                        docSendError.Problem = "Não foi possivel contactar o webservice das finanças";
                    }

                    // SubmeterDocumento receives 1 only for InvoiceStatus "A" and 0 for any other
                    // value.
                    Int32 InvoiceStatus = 0;
                    if (docInvoice.InvoiceStatus == "A")
                    {
                        InvoiceStatus = 1;
                    }

                    // The outcome is stored whether the submission succeeded or failed, together
                    // with the invoice date and the code and message worked out above.
                    OBROTRA.DataAccess.Documento.DocumentoDataAccess.SubmeterDocumento(Convert.ToInt32(idDocumento), InvoiceStatus, docInvoice.InvoiceDate, docSendError.ErrorCode, docSendError.Problem);
                }
                catch (Exception e)
                {
                    // An exception from reading, sending or storing replaces only Problem and
                    // keeps any ErrorCode already set. The raw reply is logged alongside it.
                    docSendError.Problem = e.Message;
                    MessageToLog("Resposta WebService: " + res_Request + " Excepção: " + e.Message);
                }
            }
            // Spaces inside the code are removed before returning, so " 0" becomes "0".
            docSendError.ErrorCode = docSendError.ErrorCode.Replace(" ", "");
            return docSendError;
        }


        /// <summary>
        /// Writes at INFO level and swallows any logger exception, so a logging failure cannot
        /// interrupt submission or the error paths that call it.
        /// </summary>
        static void MessageToLog(string sMessage)
        {
            try
            {
                OBROTRA.Util.Logger.append(sMessage, OBROTRA.Util.Logger.INFO);
            }
            catch (Exception)
            {

            }  
        }

        /// <summary>
        /// Verificar se é preenchimento automatico
        /// </summary>
        public static bool verificaPreenchimentoAuto()
        {
            try
            {
                // True only when the stored setting equals 1; any other value, or an exception
                // while reading it, gives false.
                if(OBROTRA.DataAccess.Documento.DocumentoDataAccess.verificaPreenchimentoAuto() == 1)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                MessageToLog("[verificaPreenchimentoAuto]: Excepção: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Preenche o XML a passar às Finanças
        /// </summary>
        public static string preencheXML(string PassFinancasEncriptada, string ChaveSimetricaEncriptada, string DataCriacaoEncriptada, string username, OBROTRA.BusinessObjects.Document.DocumentInvoice document, List<OBROTRA.BusinessObjects.Document.DocumentLine> lines)
        {
            try
            {
                // The envelope is built by concatenation in a fixed order. First comes a
                // WS-Security UsernameToken header, then RegisterInvoiceElem with the invoice
                // header, the customer tax id, one Line per document line and the totals. Any
                // exception is logged and yields an empty string.
                string xmlText = string.Empty;
                xmlText += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                xmlText += "<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\">";

                #region Header
                xmlText += "<S:Header> ";
                xmlText += "<wss:Security xmlns:wss=\"http://schemas.xmlsoap.org/ws/2002/12/secext\">";
                xmlText += "<wss:UsernameToken>";
                xmlText += "<wss:Username>" + username + "</wss:Username>";
                // Password, Nonce and Created hold the Base64 values made in emiteFactura: the
                // encrypted password, the RSA-encrypted key and the encrypted timestamp.
                xmlText += "<wss:Password>" + PassFinancasEncriptada + "</wss:Password>";
                xmlText += "<wss:Nonce>" + ChaveSimetricaEncriptada + "</wss:Nonce>";
                xmlText += "<wss:Created>" + DataCriacaoEncriptada + "</wss:Created>";
                xmlText += "</wss:UsernameToken>";
                xmlText += "</wss:Security>";
                xmlText += "</S:Header>";
                #endregion


                xmlText += "<S:Body>";
                xmlText += "<ns2:RegisterInvoiceElem xmlns:ns2=\"http://servicos.portaldasfinancas.gov.pt/faturas/\">";
                // Only the digits of the issuer's tax number are kept.
                xmlText += "<TaxRegistrationNumber>" + OBROTRA.Util.Converter.removeNonNumericCharacter(document.NIFEmitente) + "</TaxRegistrationNumber>";
                xmlText += "<ns2:InvoiceNo>" + document.invoiceNo + "</ns2:InvoiceNo>";
                // The date is formatted as stored, so a local midnight stays on the same day.
                xmlText += "<ns2:InvoiceDate>" + document.InvoiceDate.ToString("yyyy-MM-dd") + "</ns2:InvoiceDate>";
                xmlText += "<ns2:InvoiceType>" + document.InvoiceType + "</ns2:InvoiceType>";
                xmlText += "<ns2:InvoiceStatus>" + document.InvoiceStatus + "</ns2:InvoiceStatus>";

                // Customers from "PT" get a plain CustomerTaxID. Any other country code produces
                // the InternationalCustomerTaxID block with the number and the country.
                if (document.TaxIDCountry == "PT")
                {
                    xmlText += "<CustomerTaxID>" + OBROTRA.Util.Converter.removeNonNumericCharacter(document.NIFAdquirente) + "</CustomerTaxID>";
                }
                else
                {
                     xmlText += "<ns2:InternationalCustomerTaxID>"+
                         "<TaxIDNumber>" + OBROTRA.Util.Converter.removeNonNumericCharacter(document.NIFAdquirente) + "</TaxIDNumber>";

                     xmlText += "<TaxIDCountry>" + document.TaxIDCountry + "</TaxIDCountry>"+
                         "</ns2:InternationalCustomerTaxID>";
                }
             
                foreach (OBROTRA.BusinessObjects.Document.DocumentLine DocLine in lines)
                {
                    xmlText += "<Line>";

                    #region linha
                    // Credit notes ("NC") send line amounts as DebitAmount and every other type as
                    // CreditAmount. Commas become dots, so "123,45" is sent as "123.45".
                    if (document.InvoiceType == "NC")
                    {
                        xmlText += "<ns2:DebitAmount>" + DocLine.AmountItemValue.Replace(",", ".") + "</ns2:DebitAmount>";
                    }
                    else
                    {
                        xmlText += "<ns2:CreditAmount>" + DocLine.AmountItemValue.Replace(",", ".") + "</ns2:CreditAmount>";
                    }

                    xmlText += "<ns2:Tax>";
                    // Empty tax type and region default to "IVA" and "PT". These defaults are
                    // written back into the line objects of the caller's list.
                    if (DocLine.TaxType == "")
                    {
                        DocLine.TaxType = "IVA";
                    }
                    xmlText += "<ns2:TaxType>" + DocLine.TaxType + "</ns2:TaxType>";

                    if (DocLine.TaxCountryRegion == "")
                    {
                        DocLine.TaxCountryRegion = "PT";
                    }

                    xmlText += "<ns2:TaxCountryRegion>" + DocLine.TaxCountryRegion + "</ns2:TaxCountryRegion>";

                    if (DocLine.TaxItemValue == "0")
                    {
                        DocLine.TaxItemValue = "0";
                    }

                    xmlText += "<ns2:TaxPercentage>" + DocLine.TaxItemValue + "</ns2:TaxPercentage>";
                    xmlText += "</ns2:Tax>";

                    // An exemption reason is added only when the tax percentage is exactly the
                    // string "0", so "0.00" does not match.
                    if (DocLine.TaxItemValue == "0")
                    {
                        xmlText += "<ns2:TaxExemptionReason>" + DocLine.TaxExemptionReason + "</ns2:TaxExemptionReason>";
                    }
                    #endregion

                    xmlText += "</Line>";
                }


                xmlText += "<DocumentTotals>";
                // Totals get the same comma-to-dot conversion as the line amounts.
                xmlText += "<ns2:TaxPayable>" + document.TaxPayable.Replace(",", ".") + "</ns2:TaxPayable>";
                xmlText += "<ns2:NetTotal>" + document.NetTotal.Replace(",", ".") + "</ns2:NetTotal>";
                xmlText += "<ns2:GrossTotal>" + document.GrossTotal.Replace(",", ".") + "</ns2:GrossTotal>";
                xmlText += "</DocumentTotals>";
                xmlText += "</ns2:RegisterInvoiceElem>";


                xmlText += "</S:Body>";
                xmlText += "</S:Envelope>";

                return xmlText;
            }
            catch (Exception e)
            {
                MessageToLog("[preencheXML]: Falhou a construir o pedido: " + e.Message);
                return string.Empty;
            }


         
        }

      

        /// <summary>
        /// Dado um ano e um mês (e.g. ano = 2011, mês = 3) retorna a data do último domingo daquele mês
        /// </summary>
        public static DateTime GetDateOfLastSundayByYearAndMonth(int year, int month)
        {
            // Starts at the first day of the next month, moves forward to the first Sunday, then
            // steps back a week. For 2011 and 3, 1 April is a Friday; the loop reaches Sunday 3
            // April, and minus 7 gives 27 March. If that first day is already a Sunday, the loop
            // does not run.
            DateTime date = new DateTime(year, month + 1, 1, 0, 0, 0);
            while (date.DayOfWeek != DayOfWeek.Sunday)
            {
                date = date.AddDays(1);
            }

            date = date.AddDays(-7);

            // The added hour puts the boundary at 01:00 on that Sunday, so the 2011 example
            // returns 2011-03-27 01:00.
            date = date.AddHours(1);

            return date;
        }


        /// <summary>
        /// Chama o webservice SOAP das finanças para produção
        /// </summary>
        public static string emiteFactura(string publicKeyLocation, string passFinancas, string username, OBROTRA.BusinessObjects.Document.DocumentInvoice document, List<OBROTRA.BusinessObjects.Document.DocumentLine> lines)
        {
            string sButton = string.Empty;
            string sTempChaveSimetrica = string.Empty;
            string sCriadoGmt = string.Empty;
          
            // Holds the time placed in the Created field. It becomes DateTime.Now if the time
            // service call throws.
            DateTime dataAtual = new DateTime();

            #region data atualizada
            try
            {
                // Time is read from the time service for the "UTC" zone. One hour is added when it
                // falls between 01:00 on the last Sunday of March and 01:00 on the last Sunday of
                // October of the same year.
                GaldeVio.TimeWebService.TimeZones obj = new GaldeVio.TimeWebService.TimeZones();
                dataAtual = obj.CurrentDateTime("UTC");

                //Verificar horario de verão
                if (dataAtual >= GetDateOfLastSundayByYearAndMonth(dataAtual.Year, 3) && dataAtual <= GetDateOfLastSundayByYearAndMonth(dataAtual.Year, 10))
                {
                    //Horario de verão acrescenta mais uma hora
                    dataAtual = dataAtual.AddHours(1);
                }

            }
            catch (Exception e)
            {
                dataAtual = DateTime.Now;
                MessageToLog("[emiteFactura]: Esta a usar a data de sistema, falhou a obter a data: " +  e.Message);
            }
            #endregion

            #region Preparar Pedido para as Finanças

            try
            {
                // Only the certificate's public key is used. ToXmlString(false) exports it without
                // private parameters, and it is loaded into an RSA provider below.
                X509Certificate2 x509Certificate = new X509Certificate2(publicKeyLocation);
               
                string strKey = x509Certificate.PublicKey.Key.ToXmlString(false);
                // Gives two fractional-second digits plus "Z", e.g. "2011-03-27T01:00:00.00Z".
                string strCreated = dataAtual.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.ff") + "Z";

                #region Gerar chave Aes
                RijndaelManaged aes = new RijndaelManaged();
                aes.GenerateKey();
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                #endregion


                #region Encriptar tudo com Aes
                SymmetricAlgorithm aesMethodOne = SymmetricAlgorithm.Create();
                aesMethodOne.Key = aes.IV;
                aesMethodOne.IV = aes.IV;
                aesMethodOne.Mode = CipherMode.ECB;


                // Encrypt PassFinancas
                MemoryStream encryptionStream = new MemoryStream();
                // Password and timestamp each go through their own encryptor into their own
                // MemoryStream, in ECB mode.
                CryptoStream encrypt = new CryptoStream(encryptionStream, aesMethodOne.CreateEncryptor(aesMethodOne.Key, aesMethodOne.IV), CryptoStreamMode.Write);
                StreamWriter writer = new StreamWriter(encrypt);
                writer.Write(passFinancas);
                // Closing the writer also closes the CryptoStream, which flushes the final padded
                // block. ToArray still works on the closed MemoryStream afterwards.
                writer.Close();

                // Encrypt data
                MemoryStream encryptionTime = new MemoryStream();
                CryptoStream encrypttime = new CryptoStream(encryptionTime, aesMethodOne.CreateEncryptor(aesMethodOne.Key, aesMethodOne.IV), CryptoStreamMode.Write);
                StreamWriter writertime = new StreamWriter(encrypttime);
                writertime.Write(strCreated);
                writertime.Close();

                // These Base64 strings become the Password and Created fields of the header.
                sButton = Convert.ToBase64String(encryptionStream.ToArray());
                sCriadoGmt = Convert.ToBase64String(encryptionTime.ToArray());

                #endregion

                #region Encriptar Aes com PublicKey
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
                rsa.FromXmlString(strKey);
                // false selects PKCS#1 v1.5 padding; the Base64 result becomes the Nonce field.
                byte[] encryptedSymKey = rsa.Encrypt(aesMethodOne.Key, false);
                sTempChaveSimetrica = Convert.ToBase64String(encryptedSymKey);
                #endregion

            }
            catch (Exception e)
            {
                MessageToLog("[emiteFactura]: Falhou a construir o cabeçalho: " + e.Message);
                // GetPendingInvoice reports this empty return as being unable to contact the
                // service.
                return string.Empty;
            }
            #endregion 

            #region Preenche o Pedido para as Finanças

            string request = string.Empty;
            
            // preencheXML returns an empty string on failure; that is not logged here and is still
            // posted below.
            request = preencheXML(sButton, sTempChaveSimetrica, sCriadoGmt, username, document, lines);

            if (!string.IsNullOrEmpty(request))
            {
                MessageToLog("START REQUEST");
                MessageToLog(request);
                MessageToLog("END REQUEST");
            }

            #endregion

            string endPoint = OBROTRA.DataAccess.Documento.DocumentoDataAccess.getWebServiceURL();
            string pathCert = KeysDirectory + OBROTRA.DataAccess.Documento.DocumentoDataAccess.GetCertifiedName();
            // The stored certificate password is decoded through the application context before
            // the client certificate is loaded.
            string password = OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().DescodificaPassword(OBROTRA.DataAccess.Documento.DocumentoDataAccess.getCertifiedPassword());

            string ValorResponse = string.Empty;

            // These two drive the retry loop. Only a timeout sets timeOut and raises the count,
            // and a successful read clears timeOut, which ends the loop.
            bool timeOut = false;
            int timeout_count = 0;

            do
            {
                try
                {
                    #region pedido (endpoint, cert)
                    HttpWebRequest reqFP = (HttpWebRequest)WebRequest.Create(endPoint); 
                    reqFP.Headers.Add("SOAPAction", "http://servicos.portaldasfinancas.gov.pt/faturas/RegisterInvoice");
                    

                    // The client certificate is loaded on each attempt. A missing file or wrong
                    // password is caught at the end of the loop, and its message becomes the
                    // result.
                    X509Certificate2 cert = new X509Certificate2(pathCert, password, X509KeyStorageFlags.DefaultKeySet);
                    reqFP.ClientCertificates.Add(cert);
                    #endregion

                    #region Headers
                    reqFP.Method = "POST";
                    reqFP.ContentType = "text/xml; charset=utf-8";
                    reqFP.Accept = "text/xml";

                    if (timeOut)
                    {
                        // The first attempt uses the default timeout; retries wait 10000 ms times
                        // the count, so 10 s then 20 s. With count < 3 in the loop condition, a
                        // run of timeouts gives at most three attempts.
                        reqFP.Timeout = 10000 * timeout_count;
                    }
                    #endregion

                    #region send request
                    string postData = request;

                    byte[] byteArray = Encoding.UTF8.GetBytes(postData);
                    // ContentLength must be the UTF-8 byte count rather than the string length,
                    // since accented characters take more than one byte.
                    reqFP.ContentLength = byteArray.Length;
                   
                    Stream dataStream = reqFP.GetRequestStream();
                    dataStream.Write(byteArray, 0, byteArray.Length);
                    dataStream.Close();
                    #endregion

                    #region response
                    HttpWebResponse response = (HttpWebResponse)reqFP.GetResponse();

                    ValorResponse = response.StatusDescription;
                   
                    dataStream = response.GetResponseStream();

                    using (StreamReader reader = new StreamReader(dataStream))
                    {
                        // This body is what GetPendingInvoice scans for ReturnCode or fault
                        // elements.
                        ValorResponse = reader.ReadToEnd();
                        reader.Close();
                    }

                    dataStream.Close();
                    response.Close();
                    #endregion

                    //Não teve timeout
                    timeOut = false;
                }
                catch (WebException webex)
                {
                    #region pedido deu timeout
                    // Não conseguiu processar fatura devido a timeout então tenta novamente
                    if (webex.Status == WebExceptionStatus.Timeout)
                    {
                       
                            // Keeping the message means that if the last attempt times out, this
                            // text is what gets returned.
                            timeOut = true;
                            timeout_count++;
                            ValorResponse = webex.Message;
                    }
                    else
                    {
                        // Caso 1:
                        // Estão as Finanças em baixo não consegue efectuar o POST
                        if (webex.Status == WebExceptionStatus.ProtocolError)
                        {
                            // ProtocolError means the server answered with an HTTP error status.
                            // Its body is read so GetPendingInvoice can look for faultcode and
                            // faultstring in it.
                            WebResponse errResp = webex.Response;
                            using (StreamReader rdr = new StreamReader(errResp.GetResponseStream()))
                            {
                                ValorResponse = rdr.ReadToEnd();
                            }
                        }
                        else
                        {
                            // Caso 2:
                            // Estão as Finanças em baixo no parte das aplicações Web
                            // Não responde a à aplicação com erro 500
                            ValorResponse = webex.Message;
                        }
                    }
                    #endregion
                }
                catch (Exception certEx) when (certEx is CryptographicException || certEx is FileNotFoundException || certEx is DirectoryNotFoundException)
                {
                    // Certificate and file errors end the attempt with the exception text as the
                    // result. Other exception types propagate to GetPendingInvoice, which logs
                    // them.
                    ValorResponse = certEx.Message;
                }

            } while (timeOut && timeout_count < 3);

            // The result is a reply body, an error body or an exception message. A message without
            // the ReturnCode, faultcode or faultstring tags lands in GetPendingInvoice's last
            // branch as code 500.
            return ValorResponse;
        }
    }
}
