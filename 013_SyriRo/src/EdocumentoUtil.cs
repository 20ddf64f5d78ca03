/*
 * Sends a transport document to a remote SOAP web service and records what comes back.
 * SendToATByDocumentID loads a document and its lines, then calls ComunicaDocTransporte. That
 * method encrypts the password and a timestamp, builds the envelope with preencheXML, posts it
 * over HTTPS with a client certificate, and hands the reply or error text to ReproduzErro.
 * ReproduzErro parses that text into the static result and stores a history record through
 * DocumentoBusinessRules. The static result, proxy and timeout fields are shared by every call, so
 * concurrent sends would overwrite each other's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Web;
using System.Xml.Linq;
using OBROTRA.Util;
using SyriRo.TimeWebService;
using System.Security;
using System.Globalization;
using OBROTRA.BusinessEntities.Documento;
using SyriRo.Properties;
using OBROTRA.Windows.Facade;
namespace SyriRo
{
    public class EdocumentoUtil
    {
        /// <summary>
        /// Both the public-key certificate and the client certificate file names from the
        /// authentication record are resolved inside this subfolder of the application's base
        /// directory.
        /// </summary>
        static string KeysDirectory = AppDomain.CurrentDomain.BaseDirectory + "Chaves\\";
        /// <summary>
        /// Shared outcome of the current send. SendToATByDocumentID replaces it, and ReproduzErro
        /// fills it in. When ComunicaDocTransporte is called directly, fields left over from an
        /// earlier call stay until they are overwritten.
        /// </summary>
        public static TransportDocumentResult result { get; set; }
        /// <summary>
        /// The proxy and timeout settings are plain strings that the caller sets before sending.
        /// They are parsed only when a request is built.
        /// </summary>
        public static string ProxyAddress { get; set; }
        public static string ProxyPort { get; set; }
        public static string ProxyUser { get; set; }
        public static string ProxyPass { get; set; }
        public static string ProxyDomain { get; set; }
        public static string RequestTimeOut { get; set; }
        /// <summary>
        /// Built from the proxy settings on the first send that has a ProxyAddress, then reused.
        /// Changing the proxy properties later has no effect on this cached proxy.
        /// </summary>
        static System.Net.IWebProxy webProxy = null;
        /// <summary>
        /// Caches the parsed RequestTimeOut in seconds. A value of 0 means not yet parsed or not
        /// parseable, and in that case it is parsed again on the next send.
        /// </summary>
        static int requestTimeOut = 0;
        public static TransportDocumentResult SendToATByDocumentID(int documentoID)
        {
            // A fresh result is created here so that values from a previous document do not leak
            // into this one.
            result = new TransportDocumentResult();

            MovementDocument documento = null;
            List<MovementDocumentLine> linhas = null;
            try
            {
                documento = DocumentoBusinessRules.DocumentoGetMovementDocument(documentoID);
                linhas = DocumentoBusinessRules.DocumentoGetMovementDocumentLines(documentoID);
            }
            catch (Exception exc)
            {
                // If the header load succeeded but the line load threw, documento is still set
                // while linhas is null. The sender fields below are then filled, no send happens,
                // and this error code is kept.
                result.returnCode = "-1000";
                result.ReturntMessage = "[SendToATByDocumentID] Deu erro ao obter dados do documento: " + exc.Message;
            }
            if (documento != null)
            {
                result.remetenteNIF = documento.NIFEmitente;
                result.remetenteNome = documento.CompanyName;

                if (linhas != null)
                {
                    // The returned status string is discarded here. The caller sees the outcome
                    // only through the shared result, which ReproduzErro fills in.
                    ComunicaDocTransporte(documento, linhas);
                }
            }


            return result;
        }
        /// <summary>
        /// Returns a status or response text, while the structured outcome goes into the shared
        /// result. Encryption happens first, then XML building, then the HTTP post. A failure in
        /// encryption returns before ReproduzErro runs, so the result and the stored history are
        /// not updated for that attempt.
        /// </summary>
        public static string ComunicaDocTransporte(MovementDocument documento, List<MovementDocumentLine> linhas)
        {
            string status = string.Empty;

            Autenticacao autenticacao = new Autenticacao();
            autenticacao = DocumentoBusinessRules.getEGuiaTransporteAutenticacao();

            //nif & pass Finanças
            string pass = autenticacao.password;
            string username = autenticacao.user;

            //certification public key
            string pubkeyfile = KeysDirectory + autenticacao.ChavePublica;

            //Encriptar ************************************
            string passEncriptada = string.Empty;
            string chaveSEncriptada = string.Empty;
            string dataEncriptada = string.Empty;

            DateTime now;
            try
            {
                // The time comes from the TimeZones web service when it answers. Otherwise the
                // local clock is used, and the failure message is kept as a prefix of status.
                now = default(DateTime);
                try
                {
                    //ws data
                    TimeZones webtime = new TimeZones();
                    now = webtime.CurrentDateTime("UTC");

                    // The daylight-saving window runs from 01:00 on the last Sunday of March to
                    // 01:00 on the last Sunday of October. A mid-summer time falls between both
                    // bounds and gains one hour, while a January time does not.
                    if (now >= GetDateOfLastSundayByYearAndMonth(now.Year, 3) && now <= GetDateOfLastSundayByYearAndMonth(now.Year, 10))
                    {
                        now = now.AddHours(1);
                    }

                }
                catch (Exception webserviceEx)
                {
                    now = DateTime.Now;
                    status = "Falhou a obter data do webservice: " + webserviceEx.Message + Environment.NewLine;
                }

                X509Certificate2 certInfo = new X509Certificate2(pubkeyfile);
                string strPubkeyInfo = certInfo.PublicKey.Key.ToXmlString(false);

                // Serialized with two fractional digits and a literal Z suffix. This string is
                // what gets encrypted as the creation time.
                string datacreatedUTC = now.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.ff") + "Z";

                RijndaelManaged objrij = new RijndaelManaged();
                objrij.GenerateKey();

                // ECB mode with PKCS7 padding means each value is encrypted independently, with no
                // chaining from any earlier data.
                objrij.Mode = CipherMode.ECB;
                objrij.Padding = PaddingMode.PKCS7;

                SymmetricAlgorithm SA = SymmetricAlgorithm.Create();
                SA.Key = objrij.IV;
                SA.IV = objrij.IV;
                SA.Mode = CipherMode.ECB;


                // Each value gets its own stream and encryptor. Disposing the StreamWriter closes
                // the CryptoStream, which writes the final padded block, so ToArray must be read
                // after the using block and not inside it.
                MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, SA.CreateEncryptor(SA.Key, SA.IV), CryptoStreamMode.Write);
                using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                {
                    //Write all data to the stream.
                    swEncrypt.Write(pass);
                }
                MemoryStream msEncrypt2 = new MemoryStream();
                CryptoStream csEncrypt2 = new CryptoStream(msEncrypt2, SA.CreateEncryptor(SA.Key, SA.IV), CryptoStreamMode.Write);
                using (StreamWriter swEncrypt = new StreamWriter(csEncrypt2))
                {
                    //Write all data to the stream.
                    swEncrypt.Write(datacreatedUTC);
                }

                // MemoryStream.ToArray still works after the stream was closed by the writer
                // disposal above.
                passEncriptada = Convert.ToBase64String(msEncrypt.ToArray());
                dataEncriptada = Convert.ToBase64String(msEncrypt2.ToArray());

                //encriptar a chave simetrica com a assiniatura publica
                RSACryptoServiceProvider cspToEncrypt = new RSACryptoServiceProvider();
                cspToEncrypt.FromXmlString(strPubkeyInfo);
                byte[] encryptedKey = cspToEncrypt.Encrypt(SA.Key, false);

                chaveSEncriptada = Convert.ToBase64String(encryptedKey);
            }
            catch (Exception encryptEx)
            {
                status = status + "[ComunicaDocTransporte] Ocorreu um erro na encripatação dos dados: " + encryptEx.Message;
                return status;
            }
            //***********
            string errorMsg = string.Empty;
            string content = string.Empty;

            // An empty return from preencheXML signals failure. In that case errorMsg holds the
            // XML section being built plus the exception message.
            content = preencheXML(passEncriptada, chaveSEncriptada, dataEncriptada, username, documento, linhas, out errorMsg);
            if (!string.IsNullOrEmpty(errorMsg))
            {
                status += errorMsg;
            }

            // Logging failures are swallowed so that they can never stop the send.
            try
            {
                Logger.append(">> START REQUEST", Logger.INFO);
                Logger.append(content, Logger.INFO);
                Logger.append(">> END REQUEST", Logger.INFO);
            }
            catch
            { }

            // For example, if MovementDate is null, status ends with "MovementStatus: " and the
            // exception message. ReproduzErro then stores it as non-XML text with code -999.
            if (string.IsNullOrEmpty(content))
            {
                //Reproduzir erro
                ReproduzErro(status, false, documento.DocumentoID, documento.MovementDate
                    , documento.DocumentNumber, documento.ATDocCodeID, documento.MovementStatus);
                return status;
            }
            //Finanças Certification password & Financas Certification absolute path and for production use x509certificate3
            string urlWS = autenticacao.url;
            string absolutetpath = KeysDirectory + autenticacao.Certificado;
            string pass_certificado = WinApplicationContext.GetInstance().DescodificaPassword(autenticacao.PassCertificado);

            try
            {
                // The SOAPAction header and the client certificate are both required by the
                // endpoint. The certificate file is opened with a password that is decoded through
                // the application context.
                HttpWebRequest req = (HttpWebRequest) WebRequest.Create(urlWS);
                req.Headers.Add("SOAPAction", "https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/");
                X509Certificate2 certFile = new X509Certificate2(absolutetpath, pass_certificado, X509KeyStorageFlags.DefaultKeySet);

                req.ClientCertificates.Add(certFile);

                req.Method = "POST";
                req.ContentType = "text/xml; charset=utf-8";
                req.Accept = "text/xml";
                // The configured value is in seconds and is applied only when it exceeds 100. For
                // example, "150" becomes 150000 ms, while "60" is ignored and the request keeps
                // the default HttpWebRequest timeout.
                if (!string.IsNullOrEmpty(RequestTimeOut))
                {
                    if (requestTimeOut == 0)
                    { requestTimeOut = GetRequestTimeOut(); }
                    if (requestTimeOut > 100)
                    {
                        req.Timeout = requestTimeOut * 1000; //tempo em milisegundos
                    }
                }
                if (!string.IsNullOrEmpty(ProxyAddress))
                {
                    if (webProxy == null)
                    { webProxy = GetProxy(); }
                    if (webProxy != null)
                    {
                        req.Proxy = webProxy;
                    }
                }

                // Get some bytes for the request
                string xmlString = content;
                // ContentLength must be the UTF-8 byte count, not the character count. For
                // example, a company name containing "ç" adds two bytes for that one character.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xmlString);

                //Set Content Lenght
                req.ContentLength = bytes.Length;
                // Write the bytes to the request stream
                Stream os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
                os.Close();

                //send request
                //get the response
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                // The HTTP status description is overwritten here by the response body, and that
                // body is what gets returned.
                status = resp.StatusDescription;
                //get response stream
                os = resp.GetResponseStream();

                StreamReader sr = new StreamReader(os);
                string result = sr.ReadToEnd();
                sr.Close();
                os.Close();

                resp.Close();

                // A successful HTTP reply is parsed with erro=false, so ReturnCode, ReturnMessage,
                // DocumentNumber and ATDocCodeID are read from the body.
                ReproduzErro(result, false, documento.DocumentoID, documento.MovementDate
                    , documento.DocumentNumber, documento.ATDocCodeID, documento.MovementStatus);
                return result;
            }
            catch (WebException ws)
            {
                // A protocol error such as HTTP 500 carries a SOAP fault body, which is read and
                // parsed for faultcode and faultstring. Other failures, such as a timeout or a DNS
                // error, only have a message.
                if (ws.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = ws.Response;
                    var stream2 = new StreamReader(response.GetResponseStream());
                    status = stream2.ReadToEnd();
                }
                else
                {
                    status = ws.Message;
                }
                ReproduzErro(status, true, documento.DocumentoID, documento.MovementDate
                    , documento.DocumentNumber, documento.ATDocCodeID, documento.MovementStatus);
                return status;
            }
            catch (Exception certEx) when (certEx is CryptographicException || certEx is FileNotFoundException || certEx is DirectoryNotFoundException)
            {
                status = status + "[ComunicaDocTransporte] Erro ao carregar o certificado: " + certEx.Message;
                ReproduzErro(status, true, documento.DocumentoID, documento.MovementDate
                    , documento.DocumentNumber, documento.ATDocCodeID, documento.MovementStatus);
                return status;
            }
        }

        /// <summary>
        /// Returns the timeout in seconds, or 0 when the setting is empty or not an integer,
        /// because TryParse leaves the value at 0.
        /// </summary>
        private static int GetRequestTimeOut()
        {
            int iRequestTimeOut = 0;
            if (!string.IsNullOrEmpty(RequestTimeOut))
            {
                int.TryParse(RequestTimeOut, out iRequestTimeOut);
            }
            return iRequestTimeOut;
        }
        /// <summary>
        /// A port that is missing, non-numeric or not positive falls back to the address-only
        /// WebProxy constructor. Explicit credentials are used only when both user and password are
        /// set, with the domain added when present. Otherwise the default network credentials of
        /// the process are used.
        /// </summary>
        private static System.Net.IWebProxy GetProxy()
        {
            System.Net.IWebProxy webProxy = null;
            if (!string.IsNullOrEmpty(ProxyAddress))
            {
                if (!string.IsNullOrEmpty(ProxyPort))
                {
                    int iProxyPort = 0;
                    int.TryParse(ProxyPort, out iProxyPort);
                    if (iProxyPort > 0)
                    {
                        webProxy = new WebProxy(ProxyAddress, iProxyPort);
                    }
                    else
                    {
                        webProxy = new WebProxy(ProxyAddress);
                    }
                }
                else
                {
                    webProxy = new WebProxy(ProxyAddress);
                }
                if (!string.IsNullOrEmpty(ProxyUser) && !string.IsNullOrEmpty(ProxyPass))
                {
                    if (!string.IsNullOrEmpty(ProxyDomain))
                    { webProxy.Credentials = new NetworkCredential(ProxyUser, ProxyPass, ProxyDomain); }
                    else
                    { webProxy.Credentials = new NetworkCredential(ProxyUser, ProxyPass); }
                }
                else
                {
                    webProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }

            return webProxy;
        }

        /// <summary>
        /// The loop starts on the first day of the following month and walks forward to the first
        /// Sunday. Stepping back seven days then lands on the last Sunday of the requested month,
        /// at 01:00. Month must be 1 to 11, because 12 makes the DateTime constructor throw for
        /// month 13.
        /// </summary>
        public static DateTime GetDateOfLastSundayByYearAndMonth(int year, int month)
        {
            DateTime date = new DateTime(year, month + 1, 1, 0, 0, 0);
            while (date.DayOfWeek != DayOfWeek.Sunday)
            {
                date = date.AddDays(1);
            }
            date = date.AddDays(-7);
            date = date.AddHours(1);
            return date;
        }
        /// <summary>
        /// Turns reply or error text into result fields, then writes one history row. XML text is
        /// parsed as a SOAP fault when erro is true, or as a service reply when it is false. Any
        /// other text is stored as the message, with code 500 or -999. All parsing and storage
        /// exceptions are swallowed.
        /// </summary>
        public static void ReproduzErro(string stringResult, bool erro, int documentoID, DateTime? dataEmissao, string numeroDocumento, string sATDocCodeID, string sDocumentStatus)
        {
            if (result == null)
            { result = new TransportDocumentResult(); }
            
            XDocument doc = null;
            // Only text that starts with '<' and ends with '>' is tried as XML. If parsing fails,
            // doc stays null and the text is handled as a plain message below.
            if (stringResult.StartsWith("<") && stringResult.EndsWith(">"))
            {
                try
                {
                    doc = XDocument.Parse(stringResult);
                }
                catch { }
            }
            if (doc != null)
            {
                if (erro)
                {
                    // Descendants with a plain name matches only elements in no namespace. Only
                    // the first match of each element is used.
                    var lnqFaultCode = doc.Descendants("faultcode");
                    var lnqFaultString = doc.Descendants("faultstring");
                    foreach (XElement elem in lnqFaultCode)
                    {
                        result.faultCode = elem.Value;
                        break;
                    }
                    foreach (XElement elem in lnqFaultString)
                    {
                        result.faultString = elem.Value;
                        break;
                    }
                }
                else
                {
                    try
                    {
                        // Each ElementAt(0) throws when that element is absent. Fields assigned
                        // before the missing element keep their new values, and the rest keep
                        // whatever they held before.
                        result.returnCode = (from elem in doc.Descendants("ReturnCode")
                                             select elem).ElementAt(0).Value;

                        result.ReturntMessage = (from elem in doc.Descendants("ReturnMessage")
                                                 select elem).ElementAt(0).Value;

                        result.DocumentNumber = (from elem in doc.Descendants("DocumentNumber")
                                                 select elem).ElementAt(0).Value;
                        result.ATDocCodeId = (from elem in doc.Descendants("ATDocCodeID")
                                              select elem).ElementAt(0).Value;
                    }
                    catch (Exception) { }
                }
            }
            else
            {
                // Plain error text that mentions "(500)" is recorded as code 500, and any other
                // text as -999. The document number and code passed in are kept so that the
                // history row still identifies the document.
                if(stringResult.Contains("(500)"))
                { result.returnCode = "500"; }
                else
                { result.returnCode = "-999"; }
                result.ReturntMessage = stringResult;
                result.DocumentNumber = numeroDocumento;
                result.ATDocCodeId = sATDocCodeID;
            }
            try
            {
                // A return code takes priority, with the fault code used as the fallback. The
                // message and the fault string follow the same rule.
                DocumentoBusinessRules.DocumentoATGTInsert(documentoID, dataEmissao, DateTime.Now, result.returnCode != null ? result.returnCode : result.faultCode
                    , result.ReturntMessage != null ? result.ReturntMessage : result.faultString, result.ATDocCodeId, sDocumentStatus);
                // The document's stored code is updated only when the service returned a non-empty
                // ATDocCodeID.
                if (!string.IsNullOrEmpty(result.ATDocCodeId))
                {
                    DocumentoBusinessRules.UpdateATDocCode(documentoID, result.ATDocCodeId);                    
                }
            }
            catch { }
                       
        }
                        
        /// <summary>
        /// Builds the envelope by concatenating strings in the order the service expects. sError is
        /// set to the current section before each part, so an exception leaves that section name as
        /// the prefix of the message. On success sError is cleared and the XML is returned. On
        /// failure an empty string is returned.
        /// </summary>
        public static string preencheXML(string PassFinancasEncriptada, string ChaveSimetricaEncriptada, string DataCriacaoEncriptada, string username, MovementDocument documento, List<MovementDocumentLine> linhas, out string sError)
        {
            sError = string.Empty;
            try
            {
                string strContent = string.Empty;
                strContent += @"<?xml version='1.0' encoding='utf-8' standalone='no'?> ";
                strContent += @"<S:Envelope xmlns:S='http://schemas.xmlsoap.org/soap/envelope/'>";
                strContent += @"<S:Header>";
                strContent += @"<wss:Security xmlns:wss='http://schemas.xmlsoap.org/ws/2002/12/secext'>";
                sError = "UsernameToken: ";
                strContent += @"<wss:UsernameToken>";
                strContent += @"<wss:Username>" + username + "</wss:Username>";
                strContent += @"<wss:Password>" + PassFinancasEncriptada;
                strContent += @"</wss:Password>";
                sError = "Nonce: ";
                strContent += @"<wss:Nonce>" + ChaveSimetricaEncriptada + "</wss:Nonce>";
                strContent += @"<wss:Created>" + DataCriacaoEncriptada + "</wss:Created>";
                strContent += @"</wss:UsernameToken>";
                strContent += @"</wss:Security>";
                strContent += @"</S:Header>";
                strContent += @"<S:Body>";
                sError = "envioDocumentoTransporteRequestElem: ";
                strContent += @"<ns2:envioDocumentoTransporteRequestElem xmlns:ns2='https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/'>";
                // Spaces are removed from tax numbers. Free-text values go through
                // SecurityElement.Escape so that characters like & and < stay valid XML.
                strContent += @"<TaxRegistrationNumber>" + documento.NIFEmitente.Replace(" ", string.Empty) + "</TaxRegistrationNumber>";
                strContent += @"<CompanyName>" + SecurityElement.Escape(documento.CompanyName) + "</CompanyName>";
                sError = "CompanyAddress: ";
                strContent += @"<CompanyAddress>";
                strContent += @"<Addressdetail>" + SecurityElement.Escape(documento.AddressDetail) + "</Addressdetail>";
                strContent += @"<City>" + SecurityElement.Escape(documento.City) + "</City>";
                strContent += @"<PostalCode>" + SecurityElement.Escape(GetPostalCode(documento.PostalCode)) + "</PostalCode>";
                strContent += @"<Country>" + documento.Country + "</Country>";
                strContent += @"</CompanyAddress>";
                sError = "DocumentNumber: ";
                strContent += @"<DocumentNumber>" + documento.DocumentNumber + "</DocumentNumber>";
                // The existing ATDocCodeID is sent only when the document already has one and its
                // MovementStatus is "A".
                if (!string.IsNullOrEmpty(documento.ATDocCodeID))
                {
                    if (documento.MovementStatus == "A")
                    { strContent += @"<ATDocCodeID>" + documento.ATDocCodeID + "</ATDocCodeID>"; }
                }
                sError = "MovementStatus: ";
                strContent += @"<MovementStatus>" + documento.MovementStatus + "</MovementStatus>";
                // A null MovementDate throws on Value. That is caught, and the error is reported
                // under the "MovementStatus: " section.
                strContent += @"<MovementDate>" + documento.MovementDate.Value.ToString("yyyy-MM-dd") + "Z</MovementDate>";
                strContent += @"<MovementType>" + documento.MovementType + "</MovementType>";
                sError = "CustomerTaxID: ";
                if (!string.IsNullOrEmpty(documento.CustomerTaxID))
                { strContent += @"<CustomerTaxID>" + documento.CustomerTaxID.Replace(" ", string.Empty) + "</CustomerTaxID>"; }
                if (!string.IsNullOrEmpty(documento.SupplierTaxID))
                { strContent += @"<SupplierTaxID>" + documento.SupplierTaxID.Replace(" ", string.Empty) + "</SupplierTaxID>"; }
                sError = "CustomerAddress: ";
                // The block is written when any field differs from the empty string, and a null
                // field counts as different. Inside the block, empty or null parts become
                // "Desconhecido", the default postal code, or PT.
                if ((documento.CustomerAddress_AddressDetail != "") || (documento.CustomerAddress_City != "") || (documento.CustomerAddress_PostalCode != "") || (documento.CustomerAddress_Country != ""))
                {
                    strContent += @"<CustomerAddress>";
                    if (string.IsNullOrEmpty(documento.CustomerAddress_AddressDetail))
                    { strContent += @"<Addressdetail>Desconhecido</Addressdetail>"; }
                    else
                    {
                        strContent += @"<Addressdetail>" + SecurityElement.Escape(documento.CustomerAddress_AddressDetail) + "</Addressdetail>";
                    }
                    if (string.IsNullOrEmpty(documento.CustomerAddress_City))
                    { strContent += @"<City>Desconhecido</City>"; }
                    else
                    {
                        strContent += @"<City>" + SecurityElement.Escape(documento.CustomerAddress_City) + "</City>";
                    }

                    strContent += @"<PostalCode>" + SecurityElement.Escape(GetPostalCode(documento.CustomerAddress_PostalCode)) + "</PostalCode>";
                    if (string.IsNullOrEmpty(documento.CustomerAddress_Country))
                    { strContent += @"<Country>PT</Country>"; }
                    else
                    { strContent += @"<Country>" + documento.CustomerAddress_Country + "</Country>"; }
                    strContent += @"</CustomerAddress>";
                }
                if (!string.IsNullOrEmpty(documento.CustomerName))
                { strContent += @"<CustomerName>" + SecurityElement.Escape(documento.CustomerName) + "</CustomerName>"; }
                sError = "AddressTo: ";
                // Unlike the customer address, this block requires every field to differ from the
                // empty string. A single empty field leaves out AddressTo entirely, while null
                // fields still pass and get the defaults.
                if ((documento.AddressTo_AddressDetail != "") && (documento.AddressTo_City != "") && (documento.AddressTo_PostalCode != "") && (documento.AddressTo_Country != ""))
                {
                    strContent += @"<AddressTo>";
                    if (string.IsNullOrEmpty(documento.AddressTo_AddressDetail))
                    { strContent += @"<Addressdetail>Desconhecido</Addressdetail>"; }
                    else
                    {
                        strContent += @"<Addressdetail>" + SecurityElement.Escape(documento.AddressTo_AddressDetail) + "</Addressdetail>";
                    }
                    if (string.IsNullOrEmpty(documento.AddressTo_City))
                    { strContent += @"<City>Desconhecido</City>"; }
                    else
                    {
                        strContent += @"<City>" + SecurityElement.Escape(documento.AddressTo_City) + "</City>";
                    }
                    strContent += @"<PostalCode>" + SecurityElement.Escape(GetPostalCode(documento.AddressTo_PostalCode)) + "</PostalCode>";
                    if (string.IsNullOrEmpty(documento.AddressTo_Country))
                    { strContent += @"<Country>PT</Country>"; }
                    else
                    { strContent += @"<Country>" + documento.AddressTo_Country + "</Country>"; }
                   
                    strContent += @"</AddressTo>";
                }
                sError = "AddressFrom: ";
                strContent += @"<AddressFrom>";
                strContent += @"<Addressdetail>" + SecurityElement.Escape(documento.AddressFrom_AddressDetail) + "</Addressdetail>";
                strContent += @"<City>" + SecurityElement.Escape(documento.AddressFrom_City) + "</City>";
                strContent += @"<PostalCode>" + SecurityElement.Escape(GetPostalCode(documento.AddressFrom_PostalCode)) + "</PostalCode>";
                strContent += @"<Country>" + documento.AddressFrom_Country + "</Country>";
                strContent += @"</AddressFrom>";
                sError = "MovementEndTime: ";
                // The end time is optional. The start time is not, and a null start time throws,
                // which is reported under the "MovementEndTime: " section.
                if (documento.MovementEndTime.HasValue)
                { strContent += @"<MovementEndTime>" + documento.MovementEndTime.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff") + "</MovementEndTime>"; }
                
                strContent += @"<MovementStartTime>" + documento.MovementStartTime.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff") + "</MovementStartTime>";
                sError = "VehicleID: ";
                if (!string.IsNullOrEmpty(documento.VehicleID))
                {
                    // The uppercased vehicle ID is written back into the caller's document. It is
                    // sent only if the validator accepts it.
                    documento.VehicleID = documento.VehicleID.ToUpper();
                    if (OBROTRAValidator.isValidVehicleID(documento.VehicleID))
                    {
                        strContent += @"<VehicleID>" + SecurityElement.Escape(documento.VehicleID.ToUpper()) + "</VehicleID>";
                    }
                }
                foreach (MovementDocumentLine linha in linhas)
                {
                    sError = "Line: ";
                    strContent += @"<Line>";
                    strContent += @"<ProductDescription>" + SecurityElement.Escape(linha.ProductDescription) + "</ProductDescription>";
                    // The "N" format with the invariant culture gives two decimals and comma group
                    // separators, and those commas are removed. For example, 1234.5 becomes
                    // "1,234.50" and then "1234.50".
                    strContent += @"<Quantity>" + linha.Quantity.ToString("N", CultureInfo.InvariantCulture).Replace(",", "") + "</Quantity>";
                    strContent += @"<UnitOfMeasure>" + linha.UnitOfMeasure + "</UnitOfMeasure>";
                    // The price is rounded to two places before formatting. For example, 9.999
                    // becomes 10 and is written as "10.00".
                    strContent += @"<UnitPrice>" + Math.Round(Convert.ToDouble(linha.UnitPrice), 2).ToString("N", CultureInfo.InvariantCulture).Replace(",", "") + "</UnitPrice>";
                    strContent += @"</Line>";
                }
                strContent += @"</ns2:envioDocumentoTransporteRequestElem>";
                strContent += @"</S:Body>";
                strContent += @"</S:Envelope>";
                sError = string.Empty;
                return strContent;
            }
            catch(Exception ex)
            {
                sError += ex.Message;
                return string.Empty;
            }
            
        }

        /// <summary>
        /// Returns the default "0000-000" for null, empty or too-short input. The length is checked
        /// before spaces are removed, so "12 3" passes that first check, shrinks to "123" and still
        /// gets the default. A code longer than four characters is returned if the validator
        /// accepts it. Exactly four digits get "-000" appended, so "1000" becomes "1000-000".
        /// </summary>
        private static string GetPostalCode(string sPostalCode)
        {
            if (string.IsNullOrEmpty(sPostalCode) || sPostalCode.Length < 4) { return "0000-000"; }
            sPostalCode = sPostalCode.Replace(" ", string.Empty);
            if (sPostalCode.Length > 4 && OBROTRAValidator.isValidPostalCode(sPostalCode))
            { return sPostalCode; }
            else
            {
                if (sPostalCode.Length == 4)
                {
                    int value = 0;
                    if (int.TryParse(sPostalCode, out value))
                        return sPostalCode + "-000";
                    return "0000-000";
                }
                else { return "0000-000"; }
            }

        }
    }
}
