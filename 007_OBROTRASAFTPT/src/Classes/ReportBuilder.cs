/*
 * Builds an HTML verification report in memory and saves it as a file. File details go into a
 * bullet list through AddFileInfo and AddFileResponse, and each finding becomes a table row
 * through AddReportLine or AddReportMessage. Before each row is stored, its message text is passed
 * through substitutions read once from Config\SAFTMessageKeys.txt. GetHtmlReportFile joins the
 * fixed header, the file details, the middle section, the rows and the fixed footer in that order.
 * It writes the result to the user's Personal folder and returns the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace OBROTRA.SAFTPT.Classes
{
    public class ReportBuilder
    {
        #region variaveis

        /// <summary>
        /// These three fragments only form valid markup in the order header, file info, middle,
        /// rows, footer. The header leaves a ul open for the file info, the middle closes it and
        /// opens the table, and the footer closes the table and the page.
        /// </summary>
        private const string htmlHeader = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\">\r\n<html lang=\"pt\"><head><meta http-equiv=\"content-type\" content=\"text/html; charset=iso-8859-1\" />\r\n<style>\r\n* {\tmargin: 0;\tpadding: 0;}\r\nbody {\tfont-family: Arial, Helvetica, sans-serif;\tfont-size: 62.5%;}\r\n#container {\theight: 100%;\tfont-size: 1.2em;\twidth: 100%;\tposition: absolute;}\r\n#content {  font-size: 1.2em;\ttext-align: left;\tmargin-left: 5%;\tmargin-right: 0%;\twidth: 100%;}\r\n.bullets ul {\tcolor: #555555;\tlist-style-type: disc;}\r\n.bullets li {\tmargin-top: 5px;\tmargin-left: 55px;\tcolor: #1c7053;}\r\n.bullets li span {\tcolor: #454545;}\r\n.l1 ul {\tlist-style-type: disc;\tfont-size: 11px;\tmargin-top: 10px;}\r\n.l1 li {\tlist-style-type: disc;\tmargin-left: 25px;\tfont-size: 11px;\tFont-Weight: bold;\tpadding-top: 5px;\tcolor: #000000;}\r\ntable {  font-size:11px;  padding-left:11px;}\r\ntable tr {\tpadding-top: 10px;\tlist-style-type: circle;}\r\ntable td {\tFont-Weight: normal;\tfont-size: 11px;\tpadding-top: 5px;\tcolor: #1c7053;\tmargin-left:15px;}\r\ntable td span {\tcolor: #555555;}\r\n.l2 ul {\tpadding-top: 10px;\tlist-style-type: circle;}\r\n.l2 li {\tFont-Weight: normal;\tfont-size: 11px;\tpadding-top: 5px;\tcolor: #1c7053;\tmargin-left: 35px;}\r\n.l2 li span {  margin-left: 5px;  color: #555555;}\r\nh1 {\tcolor: #fffff;\tfont-size: 2.3em;\tpadding-top: 0px;\theight: 50px;\tpadding-left: 0px;\ttext-align: center;}\r\n.heading_color {\tcolor: #1c7053;}\r\nh2 {\tmargin-bottom: 15px;\tborder-bottom: 1px solid #A7AAB3;}\r\nh3 {\tmargin-top: 15px;\tmargin-bottom: 15px;\tborder-bottom: 1px solid #A7AAB3;}\r\nh4 {\tfont-size: 11px;\theight: 20px;\twidth: 600px;\tfont-size: 11 px;\tpadding-top: 10px;\tpadding-bottom: 5px;\tpadding-left: 5px;}\r\n</style>\r\n<title>Relatório de verificação</title></head><body>\r\n<div id=\"container\">\r\n<div id=\"content\"><br><h1><span class=\"heading_color\">Relatório de verificação</span></h1>\r\n<h3>Dados do Ficheiro</h3>\r\n<ul class=\"bullets\">";
        private const string htmlMiddle = "</ul><h3>Situações</h3><table align=\"center\" width=\"90%\"><tr><th width=\"100\" align=\"left\">Dados</th><th align=\"left\">Mensagens</th></tr>";
        private const string htmlFooter = "</table> <h3></h3> \r\n<h5>Corrija as situações identificadas e volte a gerar o ficheiro.</h5>\r\n<h4>Ajuda para resolver algumas situações mais comuns:</h4> <ul class=\"l2\">\r\n<li><span>Os dados do Proprietário pode corrigir nas Opções da aplicação.</span></li>\r\n<li><span>Os dados de Clientes pode corrigir na ficha do Cliente.</span></li>\r\n<li><span>Os dados de Produtos pode corrigir na ficha do Produto.</span></li>\r\n<li><span>Se gerar o SAFT para um periodo em que não tem documentos dá erro de validação, só faz sentido gerar para para periodos em que tem documentos.<br>No caso em que comunica periodicamente a faturação à AT, não é obrigado a comunicar nos periodos para quais não tem faturação.</span></li>\r\n<li><span>Se emitiu algum documento sem linhas a validação vai apresentar mensagem indicando que tem documentos sem linhas.</span></li>\r\n <!--<li><span>Devem estar presentes todos os elementos definidos como obrigatórios</span></li>\r\n <li><span>Os elementos devem seguir a sequência definida no Schema</span></li>\r\n <li><span>Verificações de integridade do conteúdo do ficheiro XML</span></li>\r\n <li><span>O valor do elemento &lt;CustomerID&gt; deverá ser único entre todos os registos &lt;Customer&gt;</span></li>\r\n <li><span>O valor do elemento &lt;SupplierID&gt; deverá ser único entre todos os registos &lt;Supplier&gt;</span></li>\r\n <li><span>O valor do elemento &lt;ProductCode&gt; deverá ser único entre todos os registos &lt;Product&gt;</span></li>\r\n <li><span>O valor do elemento &lt;InvoiceNo&gt; deverá ser único entre todos os registos &lt;Invoice&gt;</span></li>\r\n <li><span>O valor do elemento &lt;JournalId&gt; deverá ser único entre todos os registos &lt;Journal&gt;</span></li>\r\n <li><span>O valor do elemento &lt;TransactionID&gt; deverá ser único entre todos os registos &lt;Transaction&gt;</span></li>\r\n <li><span>O valor do elemento &lt;CustomerID&gt; de &lt;Invoice&gt; deverá existir na tabela &lt;MasterFiles/Customer&gt;</span></li>\r\n <li><span>O valor do elemento &lt;ProductCode&gt; de um &lt;Invoice&gt; deverá existir na tabela de &lt;MasterFiles/Product&gt;</span></li>\r\n-->\r\n </ul>\r\n<br><br>\r\n </div></div><br>\r\n </body></html>";

        /// <summary>
        /// Holds the li items placed inside the header's open bullet list. It starts empty, so a
        /// report with no file info still closes the list correctly.
        /// </summary>
        private string reportFileInfo;
        private StringBuilder reportLines;
        /// <summary>
        /// Created lazily by LoadMessagesKeys on the first translation, not in the constructor.
        /// Pairs are applied in file order.
        /// </summary>
        private List<KeyValuePair<string, string>> lstMessageKeys;

        #endregion

        #region construtor

        public ReportBuilder()
        {
            reportFileInfo = String.Empty;
            reportLines = new StringBuilder();
        }

        #endregion

        #region metodos

        /// <summary>
        /// Adds two bullets, the file name and the current local short date and time. Calling it
        /// again appends another pair rather than replacing the first.
        /// </summary>
        public void AddFileInfo(string sFileName)
        {
            reportFileInfo += "<li><span>Ficheiro: " + sFileName + "<span></li>" +
                              "<li><span>Data: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "</span></li>";
        }

        public void AddFileResponse(string sFileResponse)
        {
            reportFileInfo += "<li><span>Ficheiro resposta: " + sFileResponse + "<span></li>";
        }

        public void AddReportLine(string sLocal, string sMessage)
        {
            // Translation happens here as each row is added, so the message keys are loaded the
            // first time any line is added.
            reportLines.AppendLine("<tr><td>" + sLocal + "</td><td><li><span>" + TranslateMessage(sMessage) + "</span></li></td></tr>");
        }

        public void AddReportMessage(List<ReportMessage> lstMessage)
        {
            // Rows follow list order. The Order property is not consulted here.
            foreach (ReportMessage oMessage in lstMessage)
            {
                AddReportLine(oMessage.Local, oMessage.Message);
            }
        }

        /// <summary>
        /// Returns the full path of the written file, or an empty string if building or writing
        /// fails.
        /// </summary>
        public string GetHtmlReportFile()
        {
            string sHTMLFile = string.Empty;

            try
            {
                StringBuilder htmlBuilder = new StringBuilder();
                htmlBuilder.Append(htmlHeader);

                htmlBuilder.Append(reportFileInfo);

                htmlBuilder.Append(htmlMiddle);

                htmlBuilder.Append(reportLines.ToString());

                htmlBuilder.Append(htmlFooter);

                // The name uses the date as yyyyMMdd plus the culture's short time with colons
                // removed, for example 14:05 becomes 1405. Two reports within the same minute get
                // the same name, and the later one overwrites the earlier.
                sHTMLFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RelatorioSAFT_" + DateTime.Now.ToString("yyyyMMdd") + "_" + DateTime.Now.ToShortTimeString().Replace(":", "") + ".html";
                // Writes UTF-16 text, replacing any existing file with that name.
                System.IO.File.WriteAllText(sHTMLFile, htmlBuilder.ToString(), Encoding.Unicode);
            }
            catch
            {
                sHTMLFile = string.Empty;
            }

            return sHTMLFile;
        }

        private void LoadMessagesKeys()
        {
            // Once the list exists, even if empty, the file is never read again for this instance.
            if(lstMessageKeys == null)
            { 
                lstMessageKeys = new List<KeyValuePair<string, string>>();

                try
                {
                    // The path is relative to the process's current directory, not the application
                    // base directory.
                    string[] allkeys = File.ReadAllLines("Config\\SAFTMessageKeys.txt");
                    string[] keyvalue;

                    foreach (string messageKey in allkeys)
                    {
                        // Each line is key=value. Text after a second '=' is dropped. A line with
                        // no '=' throws, which ends loading but keeps the pairs read so far.
                        keyvalue = messageKey.Split('=');
                        lstMessageKeys.Add(new KeyValuePair<string, string>(keyvalue[0], keyvalue[1]));
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Replaces every occurrence of each known key inside the message, working through the
        /// pairs in order. A later key can therefore match text that an earlier replacement
        /// produced.
        /// </summary>
        private string TranslateMessage(string sMessage)
        {
            if(lstMessageKeys == null)
            {
                LoadMessagesKeys();
            }

            // A null message makes Contains throw. The catch returns the message with whatever
            // replacements were already made.
            try
            {
                foreach (KeyValuePair<string, string> messageKey in lstMessageKeys)
                {
                    if (sMessage.Contains(messageKey.Key))
                    {
                        sMessage = sMessage.Replace(messageKey.Key, messageKey.Value);
                    }
                }
            }
            catch { }

            return sMessage; 
        }

        #endregion
    }

    /// <summary>
    /// Carries one report row for AddReportMessage: Local fills the data column and Message the
    /// messages column.
    /// </summary>
    public class ReportMessage
    {
        #region variaveis
        public int Order { get; set; }
        public string Local { get; set; }
        public string Message { get; set; }

        #endregion

        #region construtor
        public ReportMessage()
        {
        }
        #endregion
    }
}
