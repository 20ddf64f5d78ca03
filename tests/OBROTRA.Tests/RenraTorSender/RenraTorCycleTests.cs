using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessEntities.Opcoes;
using OBROTRA.Tests.SAFTPT;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Facade;
using RenraTor;
using Xunit;

namespace OBROTRA.Tests.RenraTorSender
{
    /// <summary>
    /// One cycle of the e-invoice sender as RenraTor starts it (frmEfactura shown for company FensatiaGest002, so its
    /// Load runs the cycle), against the MariaDB stand-in and the e-fatura stand-in of stubs/services; and the error form's
    /// e-mail to support.
    /// </summary>
    public class RenraTorCycleTests
    {
        static Database Company => ConnectionManager.GetInstance().DBInstance("FensatiaGest002");

        static object Scalar(string sql) => Company.ExecuteScalar(CommandType.Text, sql);

        /// <summary>Runs a text command on the document whose id is given as @DocumentoID.</summary>
        static object Scalar(string sql, int documentoID)
        {
            Database db = Company;
            DbCommand command = db.GetSqlStringCommand(sql);
            db.AddInParameter(command, "@DocumentoID", DbType.Int32, documentoID);
            return db.ExecuteScalar(command);
        }

        /// <summary>
        /// The key files the senders (014 e-fatura, 013 transport documents) load from Chaves\ (made here for the tests,
        /// never shipped).
        /// </summary>
        internal static void MakeKeys()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory + "Chaves"; // where FaturaUtil looks (its KeysDirectory)
            Directory.CreateDirectory(dir);
            string password = WinApplicationContext.GetInstance().DescodificaPassword(
                (string)Scalar("SELECT PassCertificado FROM EfacturaAutenticacao WHERE AutenticacaoID = 1"));
            string key = Path.Combine(dir, "test.key"), pem = Path.Combine(dir, "test.pem");
            Run("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=AT -keyout " + key + " -out " + pem);
            Run("x509 -in " + pem + " -outform der -out " + Path.Combine(dir, "ChavePublicaAT.cer"));
            Run("pkcs12 -export -in " + pem + " -inkey " + key + " -out " + Path.Combine(dir, "TesteWebservices.pfx") + " -passout pass:" + password
                + " -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
        }

        static void Run(string args)
        {
            var start = new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(start))
            {
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "openssl " + args + ": " + err);
            }
        }

        static int AddInvoice(string serie, int number, string customerNif)
        {
            Database db = Company;
            DbCommand command = db.GetSqlStringCommand("INSERT INTO Cliente (Nome, NC, Pais) VALUES (@Nome, @NIF, 'PT');"
                + "INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao, ClienteID, TotalLiquido, TotalIVA, TotalEUR) "
                + "VALUES (1, @Serie, @Numero, NOW(), LAST_INSERT_ID(), 100, 23, 123);"
                + "SET @doc = LAST_INSERT_ID();"
                + "INSERT INTO Doc_DocumentoLinha (DocumentoID, Descricao, Quantidade, PrecoUnitario, Valor, TaxaIVA) VALUES (@doc, 'Serviço', 1, 100, 100, 23);"
                + "SELECT @doc");
            db.AddInParameter(command, "@Nome", DbType.String, "Cliente " + serie);
            db.AddInParameter(command, "@NIF", DbType.String, customerNif);
            db.AddInParameter(command, "@Serie", DbType.String, serie);
            db.AddInParameter(command, "@Numero", DbType.Int32, number);
            return Convert.ToInt32(db.ExecuteScalar(command));
        }

        [Fact]
        public void OneCycleSendsThePendingInvoiceAndRecordsTheRefusedOne()
        {
            MakeKeys();
            string serie = "T" + DateTime.Now.ToString("HHmmssfff");
            // Invoices left pending by other tests are not this cycle's: count them as already accepted.
            Scalar("INSERT INTO doc_documentoSubmissao (DocumentoID, ReturnCode, Description) SELECT DocumentoID, '0', 'not this test' FROM Doc_Documento");
            int accepted = AddInvoice(serie, 1, "999999990");
            int refused = AddInvoice(serie, 2, "123456788");

            using (var sender = new frmEfactura { DatabaseName = new[] { "FensatiaGest002" } })
            {
                sender.Show();
                Application.DoEvents();
                sender.tmrFatura.Stop();
                // Mono's NotifyIcon(IContainer) does not join the form's components, so the form's Dispose leaves the
                // tray icon to a finalizer that fails at exit: dispose it here, on this (the UI) thread.
                ((NotifyIcon)typeof(frmEfactura).GetField("notifyIconEFatura", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(sender)).Dispose();
            }

            Assert.Equal("0", Scalar("SELECT ReturnCode FROM doc_documentoSubmissao WHERE DocumentoID = @DocumentoID", accepted));
            Assert.Equal("11", Scalar("SELECT ReturnCode FROM doc_documentoSubmissao WHERE DocumentoID = @DocumentoID", refused));
            Assert.Contains("123456788", (string)Scalar("SELECT Mensagem FROM EfacturaMensagem WHERE Codigo = '11' AND DocumentoID = @DocumentoID", refused));

            XElement received = XElement.Parse(new WebClient().DownloadString("http://127.0.0.1:18080/fews/faturas"));
            XElement sent = received.Descendants().Single(e => e.Name.LocalName == "InvoiceNo" && e.Value == "FT " + serie + "/1").Parent;
            Assert.Equal("501234560", sent.Elements("TaxRegistrationNumber").Single().Value);
            Assert.Equal("999999990", sent.Elements("CustomerTaxID").Single().Value);
            Assert.Equal("123", sent.Descendants().Single(e => e.Name.LocalName == "GrossTotal").Value.Split('.')[0]);
        }

        /// <summary>Enviar Email on the error form mails its report to support (the SMTP stand-in of stubs/services).</summary>
        [Fact]
        public void EnviarEmailMailsTheErrorReportToSupport()
        {
            ConnectionManager.GetInstance().AddDatabase(EnumConnection.FensatiaGestUtilizadores, "FensatiaGest002");
            Opcoes opcoes = WinApplicationContext.GetInstance().Opcoes = OpcoesBusinessRules.Get();
            string problem = "Falhou o envio " + Guid.NewGuid().ToString("N");
            using (Wizard.AnswerDialogs())
            using (var form = new frmErrorStatus())
            {
                form.ShowFormError("Verifique o certificado.", "500", problem);
                Application.DoEvents();
                form.btnEmail.PerformClick();
            }

            XElement mail = XElement.Parse(new WebClient().DownloadString("http://127.0.0.1:18080/smtp")).Elements("mail")
                .Single(m => m.Element("text").Value.Contains(problem));
            Assert.Equal("suporte@fornecedor.example", (string)mail.Attribute("to"));
            Assert.Contains("Empresa: " + opcoes.NC + " " + opcoes.NomeEmp, mail.Element("text").Value);
            Assert.Contains("O que aconteceu: " + problem, mail.Element("text").Value);
            Assert.Contains("Solução: Verifique o certificado.", mail.Element("text").Value);
        }
    }
}
