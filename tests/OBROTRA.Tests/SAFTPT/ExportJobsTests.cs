using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using OBROTRA.SAFTPT.Classes;
using OBROTRA.SAFTPT.Forms;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Xunit;
using static OBROTRA.Tests.SAFTPT.Wizard;

namespace OBROTRA.Tests.SAFTPT
{
    /// <summary>
    /// The SAF-T exports of 007's wizard, driven step by step on a shown frmMain against FensatiaGest002 (the documents of
    /// db/FensatiaGest002.sql, section 007 exports): the tasks of Config\SAFT-PTConfig*.xml run, the file lands in the
    /// folder chosen, validated against the Schema\ file of the version picked; the check report; a period refused.
    /// </summary>
    public class ExportJobsTests
    {
        static readonly string ProgramFolder = AppDomain.CurrentDomain.BaseDirectory;

        static object Sql(string sql, params object[] values)
        {
            return Wizard.Sql("FensatiaGest002", sql, values);
        }

        /// <summary>
        /// Start → company FensatiaGest002 and the job's option → period (start date; the end date the wizard derives, or
        /// the one given) and format → destination folder → Next runs the tasks. Answers the tasks table.
        /// </summary>
        static List<DataSetTasks.DTTasksRow> Export(frmMain form, string option, DateTime start, int format, string folder, DateTime? end = null)
        {
            StartJob(form, option);
            Assert.Equal("stepPeriod", Step(form));
            if (option == "rdbPeriodico") Get<RadioButton>(form, "rbPeriodo").Checked = true;
            Get<DateTimePicker>(form, "dtpDataInicio").Value = start;
            if (end.HasValue) Get<DateTimePicker>(form, "dtpDataFim").Value = end.Value;
            Get<ComboBox>(form, "cboFormato").SelectedValue = format;
            Assert.Equal("stepDestinationFolder", Next(form));
            Get<TextBox>(form, "txtFolder").Text = folder;
            Assert.Equal("stepCriarFicheiro", Next(form));
            return Get<DataTable>(form, "dtTasks").Rows.Cast<DataSetTasks.DTTasksRow>().ToList();
        }

        static void InFolder(Action<string> test)
        {
            string folder = Path.Combine(Path.GetTempPath(), "saft-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = ProgramFolder;
            try { test(folder); }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }

        static string Failures(List<DataSetTasks.DTTasksRow> tasks)
        {
            return string.Join("; ", tasks.Where(t => t.StatusCode != (int)EnumStatusCode.Success).Select(t => t.Action + ": " + t.Message));
        }

        [Theory]
        [InlineData("rdbIntegral", "2012-01-01", 0, "1.01", "2012-12-31", "FT A/1|NC A/1")]
        [InlineData("rdbPeriodico", "2013-03-01", 1, "1.01", "2013-03-31", "FT A/2")]
        [InlineData("rdbIntegral", "2013-07-01", 2, "1.02", "2013-12-31", "FT A/3|GT 1/1|OR A/1")]
        [InlineData("rdbPeriodico", "2014-02-01", 3, "1.03", "2014-02-28", "FT A/4|GT 1/2|RC A/1")]
        public void ExportWritesTheValidatedFileOfTheVersionPicked(string option, string start, int format, string version, string end, string documents)
        {
            InFolder(folder =>
            {
                using (frmMain form = new frmMain())
                {
                    List<DataSetTasks.DTTasksRow> tasks = Export(form, option, DateTime.Parse(start), format, folder);
                    Assert.Equal("", Failures(tasks));
                    Assert.Contains(tasks, t => t.TaskType == 6);

                    string file = Directory.GetFiles(folder).Single();
                    Assert.Matches("SAFT-PT_[0-9]+_" + start.Replace("-", "") + "_" + end.Replace("-", "") + @"\.xml$", file);
                    XElement audit = XDocument.Load(file).Root;
                    XNamespace ns = "urn:OECD:StandardAuditFile-Tax:PT_" + version + "_01";
                    Assert.Equal(ns + "AuditFile", audit.Name);
                    Assert.Equal(end, audit.Element(ns + "Header").Element(ns + "EndDate").Value);
                    string[] numbers = audit.Descendants().Where(e => new[] { "InvoiceNo", "DocumentNumber", "PaymentRefNo" }.Contains(e.Name.LocalName))
                        .Select(e => e.Value).OrderBy(n => n).ToArray();
                    Assert.Equal(documents.Split('|'), numbers);
                    // Suppliers only in the integral file.
                    Assert.Equal(option == "rdbIntegral", audit.Descendants(ns + "Supplier").Any());
                }
            });
        }

        [Fact]
        public void TransportDocumentsExportOnlyTheMovementDocumentsWithoutCodeAndOfferTheResponse()
        {
            int coded = Convert.ToInt32(Sql("INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao, ClienteID, TotalLiquido, TotalIVA, TotalEUR, ATDocCodeID, Hash) "
                + "VALUES (6, '1', 90, '2013-08-08 09:00:00', 702, 4, 0.92, 4.92, 'ATCODE90', 'aA=='); SET @d = LAST_INSERT_ID();"
                + "INSERT INTO Doc_DocumentoLinha (DocumentoID, NumeroLinha, Descricao, Quantidade, PrecoUnitario, Valor, TaxaIVA) VALUES (@d, 1, 'Caixa', 1, 4, 4, 23); SELECT @d"));
            try
            {
                InFolder(folder =>
                {
                    using (frmMain form = new frmMain())
                    {
                        List<DataSetTasks.DTTasksRow> tasks = Export(form, "rdbDocTransporte", new DateTime(2013, 8, 5), 2, folder);
                        Assert.Equal("", Failures(tasks));
                        XDocument config = XDocument.Load(Path.Combine(ProgramFolder, "Config", "SAFT-PTConfig_1_02_2013.xml"));
                        IEnumerable<int> movementTasks = config.Descendants("Task").Where(t => (string)t.Element("MovementDocument") == "yes").Select(t => (int)t.Element("TaskId"));
                        Assert.Equal(new[] { 0 }.Concat(movementTasks), tasks.Select(t => t.TaskID));

                        XElement audit = XDocument.Load(Directory.GetFiles(folder, "SAFT-PT_DocTransporte_*_20130805_20130812.xml").Single()).Root;
                        XNamespace ns = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
                        Assert.Equal(new[] { "GT 1/1" }, audit.Descendants(ns + "DocumentNumber").Select(e => e.Value));
                        Assert.Null(audit.Element(ns + "SourceDocuments").Element(ns + "SalesInvoices"));

                        Assert.Equal("stepFinal", Next(form));
                        Assert.True(Get<Panel>(form, "pnlDocTransporteResultado").Visible);
                    }
                });
            }
            finally
            {
                Sql("DELETE FROM Doc_DocumentoLinha WHERE DocumentoID = @p0; DELETE FROM Doc_Documento WHERE DocumentoID = @p0", coded);
            }
        }

        [Fact]
        public void CheckReportNamesTheFileAndTheDocumentTheValidationRefused()
        {
            int document = Convert.ToInt32(Sql("INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao, ClienteID, TotalLiquido, TotalIVA, TotalEUR, Hash) "
                + "VALUES (1, 'A', 99, '2014-03-05 10:00:00', 701, 1, 0.23, 1.23, 'aA=='); SET @d = LAST_INSERT_ID();"
                + "INSERT INTO Doc_DocumentoLinha (DocumentoID, NumeroLinha, ProdID, Descricao, Quantidade, PrecoUnitario, Valor, TaxaIVA) "
                + "SELECT @d, 1, ProdutoID, '', 1, 1, 1, 23 FROM Pro_Produto WHERE Referencia = 'CAN-01'; SELECT @d"));
            string reports = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string[] before = Directory.GetFiles(reports, "RelatorioSAFT_*.html");
            try
            {
                InFolder(folder =>
                {
                    using (frmMain form = new frmMain())
                    {
                        List<DataSetTasks.DTTasksRow> tasks = Export(form, "rdbIntegral", new DateTime(2014, 1, 1), 3, folder);
                        DataSetTasks.DTTasksRow validate = tasks.Single(t => t.TaskType == 6);
                        Assert.Equal((int)EnumStatusCode.Error, validate.StatusCode);
                        Assert.StartsWith("The 'Description' element is invalid", validate.Message);
                        string file = Directory.GetFiles(folder).Single();

                        Assert.Equal("stepFinal", Next(form));
                        Button report = Get<Button>(form, "btnRelatorio");
                        Assert.True(report.Visible);
                        report.PerformClick();

                        string html = File.ReadAllText(Directory.GetFiles(reports, "RelatorioSAFT_*.html").Except(before).Single(), Encoding.Unicode);
                        Assert.Contains("Ficheiro: " + Path.GetFileName(file), html);
                        Assert.Contains("<tr><td>Documento: FT A/99 de 2014-03-05</td>", html);
                        Assert.Contains("O valor está vazio", html);
                    }
                });
            }
            finally
            {
                foreach (string html in Directory.GetFiles(reports, "RelatorioSAFT_*.html").Except(before)) File.Delete(html);
                Sql("DELETE FROM Doc_DocumentoLinha WHERE DocumentoID = @p0; DELETE FROM Doc_Documento WHERE DocumentoID = @p0", document);
            }
        }

        [Fact]
        public void PeriodicExportOfAPeriodEndingBeforeItStartsWritesNoFile()
        {
            InFolder(folder =>
            {
                using (frmMain form = new frmMain())
                {
                    List<DataSetTasks.DTTasksRow> tasks = Export(form, "rdbPeriodico", new DateTime(2014, 2, 1), 3, folder, new DateTime(2014, 1, 15));
                    DataSetTasks.DTTasksRow final = tasks.Single(t => t.TaskType == 5);
                    Assert.Equal((int)EnumStatusCode.Warning, final.StatusCode);
                    Assert.StartsWith("Para o periodo indicado não foram obtidos documentos", final.Message);
                    Assert.Empty(Directory.GetFiles(folder));
                    // The placeholder left in place of the file is no schema error: only the warning.
                    Assert.DoesNotContain(tasks, t => t.StatusCode == (int)EnumStatusCode.Error);
                }
            });
        }

        [Fact]
        public void PeriodicPeriodStartingOnTheLastDayOfAMonthEndsOnThatDay()
        {
            using (frmMain form = new frmMain())
            {
                StartJob(form, "rdbPeriodico");
                Get<RadioButton>(form, "rbPeriodo").Checked = true;
                Get<DateTimePicker>(form, "dtpDataInicio").Value = new DateTime(2014, 1, 31);
                Assert.Equal(new DateTime(2014, 1, 31), Get<DateTimePicker>(form, "dtpDataFim").Value.Date);
            }
        }
    }
}
