using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using OBROTRA.SAFTPT.Classes;
using OBROTRA.SAFTPT.Forms;
using Infragistics.Win.UltraWinGrid;
using OBROTRA.Util;
using Xunit;
using static OBROTRA.Tests.SAFTPT.Wizard;

namespace OBROTRA.Tests.SAFTPT
{
    /// <summary>
    /// 007's jobs besides the SAF-T exports, each through the program's own code on the stand-ins: the import of the tax
    /// authority's answer to a transport-document submission and the stock file (the wizard driven step by step), the
    /// permanent inventory screen (its buttons and tabs), and the KDASH mode (the program started with its arguments).
    /// </summary>
    public class StockJobsTests
    {
        /// <summary>The program's own output folder (exe, config, Schema\), found above the tests' folder.</summary>
        static readonly string ProgramFolder = Enumerable.Range(0, 6).Select(up => Path.GetFullPath(Path.Combine(new[] { Path.GetDirectoryName(typeof(StockJobsTests).Assembly.Location) }
            .Concat(Enumerable.Repeat("..", up)).Concat(new[] { "007_OBROTRASAFTPT", "bin", "Debug" }).ToArray()))).First(d => File.Exists(Path.Combine(d, "OBROTRA.SAFTPT.exe")));

        static object Sql(string sql, params object[] values)
        {
            return Wizard.Sql("FensatiaGest002", sql, values);
        }

        static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        static string SubmittedFile(string folder, string nif, params string[] numbers)
        {
            XNamespace ns = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
            string path = Path.Combine(folder, "GT_" + nif + ".xml");
            new XElement(ns + "AuditFile",
                new XElement(ns + "Header", new XElement(ns + "AuditFileVersion", "1.02_01"), new XElement(ns + "TaxRegistrationNumber", nif)),
                new XElement(ns + "SourceDocuments", new XElement(ns + "MovementOfGoods",
                    new XElement(ns + "NumberOfMovementLines", numbers.Length), new XElement(ns + "TotalQuantityIssued", numbers.Length),
                    numbers.Select(n => new XElement(ns + "StockMovement", new XElement(ns + "DocumentNumber", n),
                        new XElement(ns + "DocumentStatus", new XElement(ns + "MovementStatus", "N")),
                        new XElement(ns + "SystemEntryDate", "2024-03-15T10:30:00"), new XElement(ns + "CustomerID", "C" + n)))))).Save(path);
            return path;
        }

        [Fact]
        public void ResultImportRecordsEachCodeAndRefusesAnotherCompanysFile()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saft-result-" + Guid.NewGuid().ToString("N"))).FullName;
            int accepted = new Random().Next(100000, 900000), refused = accepted + 1;
            Sql("INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao) VALUES (6, '1', @p0, NOW()), (6, '1', @p1, NOW())", accepted, refused);
            XNamespace ns = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
            string answer = Path.Combine(folder, "resposta.xml");
            new XElement(ns + "FileProcResult",
                new XElement(ns + "DocumentInfo", new XElement(ns + "DocumentNumber", "GT 1/" + accepted), new XElement(ns + "ATDocCodeID", "AT" + accepted)),
                new XElement(ns + "Error", new XElement(ns + "LineNumber", 0), new XElement(ns + "ErrorMessage", "GT 1/" + refused + " - Data de carga inválida"))).Save(answer);
            string where = " FROM doc_DocumentoATGT WHERE TipoDocumentoID = 6 AND NumeroDocumento IN (@p0, @p1)";
            try
            {
                using (AnswerDialogs())
                foreach (string nif in new[] { "999999990", Sql("SELECT REPLACE(NC, ' ', '') FROM opc_OPCOES").ToString() })
                    using (frmMain form = new frmMain())
                    {
                        StartJob(form, "rdbImportarDocTransporte");
                        Assert.Equal("stepDestinationFolder", Step(form));
                        Get<TextBox>(form, "txtFolder").Text = SubmittedFile(folder, nif, "GT 1/" + accepted, "GT 1/" + refused);
                        Get<TextBox>(form, "txtFileResult").Text = answer;
                        Next(form);
                        List<DataSetTasks.DTTasksRow> tasks = Get<DataSetTasks.DTTasksDataTable>(form, "dtTasks").Rows.Cast<DataSetTasks.DTTasksRow>().ToList();
                        if (nif == "999999990")
                        {
                            Assert.Equal((int)OBROTRA.Util.Enums.EnumStatusCode.Error, tasks.Single(t => t.TaskID == 2).StatusCode);
                            Assert.Equal(0, Convert.ToInt32(Sql("SELECT COUNT(*)" + where, accepted, refused)));
                        }
                        else
                        {
                            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, tasks.Select(t => t.TaskID));
                            // Concluir keeps the export folder: txtFolder holds the submitted file here.
                            string exportFolder = OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().AppConfig.PastaExportacao;
                            Assert.Equal("stepFinal", Next(form));
                            Call(form, "WizardBase_FinishButtonClick", null, EventArgs.Empty);
                            Assert.Equal(exportFolder, OBROTRA.Windows.Facade.WinApplicationContext.GetInstance().AppConfig.PastaExportacao);
                        }
                    }
                Assert.Equal("AT" + accepted + "|0", Sql("SELECT CONCAT(ATDocCodeID, '|', ReturnCode)" + where + " AND NumeroDocumento = @p0", accepted, refused));
                Assert.Equal("AT" + accepted, Sql("SELECT ATDocCodeID FROM Doc_Documento WHERE TipoDocumentoID = 6 AND NumeroDocumento = @p0", accepted));
                Assert.Equal("-100", Sql("SELECT ReturnCode" + where + " AND NumeroDocumento = @p1", accepted, refused).ToString());
            }
            finally
            {
                Sql("DELETE" + where + "; DELETE FROM Doc_Documento WHERE TipoDocumentoID = 6 AND NumeroDocumento IN (@p0, @p1)", accepted, refused);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ResultImportRecordsTheDocumentsAfterOneOfASeriesItCannotMap()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saft-result-" + Guid.NewGuid().ToString("N"))).FullName;
            int number = new Random().Next(100000, 900000);
            Sql("INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao) VALUES (6, '1', @p0, NOW())", number);
            XNamespace ns = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
            string answer = Path.Combine(folder, "resposta.xml");
            try
            {
                using (AnswerDialogs())
                foreach (bool refused in new[] { false, true })
                    using (frmMain form = new frmMain())
                    {
                        new XElement(ns + "FileProcResult", new[] { "GT 3/", "GT 1/" }.Select(serie => refused
                            ? new XElement(ns + "Error", new XElement(ns + "LineNumber", 0), new XElement(ns + "ErrorMessage", serie + number + " - Data de carga inválida"))
                            : new XElement(ns + "DocumentInfo", new XElement(ns + "DocumentNumber", serie + number), new XElement(ns + "ATDocCodeID", "AT" + number)))).Save(answer);
                        StartJob(form, "rdbImportarDocTransporte");
                        Get<TextBox>(form, "txtFolder").Text = SubmittedFile(folder, Sql("SELECT REPLACE(NC, ' ', '') FROM opc_OPCOES").ToString(), "GT 3/" + number, "GT 1/" + number);
                        Get<TextBox>(form, "txtFileResult").Text = answer;
                        Next(form);
                        Assert.Equal(refused ? "Erros: 2 - Registados: 1 - Falhas: 1" : "Códigos: 2 - Importados: 1 - Falhas: 1",
                            Get<DataSetTasks.DTTasksDataTable>(form, "dtTasks").Rows.Cast<DataSetTasks.DTTasksRow>().Single(t => t.TaskID == (refused ? 6 : 5)).Message);
                    }
                Assert.Equal("AT" + number + "|0,|-100", Sql("SELECT GROUP_CONCAT(CONCAT(ATDocCodeID, '|', ReturnCode) ORDER BY DocumentoATGTID) FROM doc_DocumentoATGT"
                    + " WHERE TipoDocumentoID = 6 AND NumeroDocumento = @p0", number));
            }
            finally
            {
                Sql("DELETE FROM doc_DocumentoATGT WHERE NumeroDocumento = @p0; DELETE FROM Doc_Documento WHERE TipoDocumentoID = 6 AND NumeroDocumento = @p0", number);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A product of the test's own with the given stock at 1 June 2024 (an issued stock update of a supplier).</summary>
        static int Product(string name, int? category, decimal stock, out int supplier)
        {
            supplier = Convert.ToInt32(Sql("INSERT INTO Fornecedor (Nome, NC) VALUES (@p0, '999999990'); SELECT LAST_INSERT_ID()", name));
            int product = Convert.ToInt32(Sql("INSERT INTO Pro_Produto (Referencia, Descricao, UnidadeID, CategoriaID) VALUES ('REF', @p0, 1, @p1); SELECT LAST_INSERT_ID()",
                name, category));
            int document = Convert.ToInt32(Sql("INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao, FornecedorID) VALUES (38, '1', @p0, '2024-06-01', @p1);"
                + " SELECT LAST_INSERT_ID()", product + 100000, supplier));
            Sql("INSERT INTO Doc_DocumentoLinha (DocumentoID, ProdID, Descricao, Quantidade, PrecoUnitario) VALUES (@p0, @p1, @p2, @p3, 2.5)", document, product, name, stock);
            return product;
        }

        static void DropProduct(int product, int supplier)
        {
            Sql("DELETE FROM Doc_DocumentoLinha WHERE ProdID = @p0; DELETE FROM Doc_Documento WHERE FornecedorID = @p1; DELETE FROM Pro_ProdutoInventario WHERE ProdutoID = @p0;"
                + " DELETE FROM Pro_Produto WHERE ProdutoID = @p0; DELETE FROM Fornecedor WHERE FornecedorID = @p1", product, supplier);
        }

        [Fact]
        public void StockFileIsWrittenForTheInventoryDateAndValidates()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saft-stock-" + Guid.NewGuid().ToString("N"))).FullName;
            int product = Product("Produto " + Guid.NewGuid().ToString("N"), 2, 7, out int supplier);
            string current = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = ProgramFolder;
                using (AnswerDialogs())
                using (frmMain form = new frmMain())
                {
                    StartJob(form, "rdbInventario");
                    Assert.Equal("stepPeriod", Step(form));
                    Get<RadioButton>(form, "rdbNaData").Checked = true;
                    Get<DateTimePicker>(form, "dtpInventario").Value = new DateTime(2024, 12, 31);
                    Next(form);
                    Get<TextBox>(form, "txtFolder").Text = folder;
                    Next(form);
                    Assert.Equal("stepCriarFicheiro", Step(form));
                    Next(form);
                    Assert.True("Assistente concluído com Sucesso." == Get<Label>(form, "lblFinalHeader").Text, Get<RichTextBox>(form, "rTxtFinalDicas").Text);
                }
                string file = Path.Combine(folder, "Stocks_NIP" + Sql("SELECT NC FROM opc_OPCOES") + "_20241231.xml");
                Assert.Empty(new XMLValidator(Path.Combine(ProgramFolder, "Schema", "Stock_1_2.xsd")).ValidateIt(file));
                XNamespace ns = "urn:StockFile:PT_1_02";
                XElement stock = XDocument.Load(file).Root.Elements(ns + "Stock").Single(e => (string)e.Element(ns + "ProductCode") == product.ToString());
                Assert.Equal("P", (string)stock.Element(ns + "ProductCategory"));
                Assert.Equal(7m, (decimal)stock.Element(ns + "ClosingStockQuantity"));
            }
            finally
            {
                Environment.CurrentDirectory = current;
                DropProduct(product, supplier);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PermanentInventorySetsTheCategoryAdjustsTheStockAndExports()
        {
            string name = "Produto " + Guid.NewGuid().ToString("N");
            int product = Product(name, null, 10, out int supplier), unchanged = Product(name + " 0", null, 5, out int supplier0);
            string workbook = Path.Combine(Path.GetTempPath(), name + ".xls");
            Exception failure = null;
            DataRow listed = null;
            List<string> suppliers = null;
            System.Windows.Forms.Timer onShown = new System.Windows.Forms.Timer { Interval = 300 };
            onShown.Tick += (s, e) =>
            {
                frmPermanentInventory screen = Application.OpenForms.OfType<frmPermanentInventory>().FirstOrDefault(f => f.Visible);
                if (screen == null) return;
                onShown.Stop();
                try
                {
                    UltraGridRow Row(int? code = null) => Get<Infragistics.Win.UltraWinGrid.UltraGrid>(screen, "grdInventory").Rows.Cast<UltraGridRow>()
                        .Single(r => Convert.ToInt32(r.Cells["ProductCode"].Value) == (code ?? product));
                    void Type(UltraGridRow row, string column, object value)
                    {
                        Get<Infragistics.Win.UltraWinGrid.UltraGrid>(screen, "grdInventory").ActiveCell = row.Cells[column];
                        row.Cells[column].Value = value;
                    }
                    screen.InventoryDate = new DateTime(2024, 12, 31);
                    Get<Button>(screen, "btnList").PerformClick();
                    Assert.Equal(10m, Convert.ToDecimal(Row().Cells["ClosingStockQuantity"].Value));

                    DevExpress.XtraTab.XtraTabControl tabs = Get<DevExpress.XtraTab.XtraTabControl>(screen, "tbHeaderActions");
                    tabs.SelectedTabPage = Get<DevExpress.XtraTab.XtraTabPage>(screen, "tbpCategory");
                    Type(Row(), "Seleccionar", true);
                    Get<ComboBox>(screen, "cboCategories").SelectedValue = 3;
                    Get<Button>(screen, "btnApply").PerformClick();

                    tabs.SelectedTabPage = Get<DevExpress.XtraTab.XtraTabPage>(screen, "tbpStock");
                    ComboBox cboSuppliers = Get<ComboBox>(screen, "cboSuppliers");
                    suppliers = cboSuppliers.Items.Cast<DataRowView>().Select(r => r["Nome"].ToString()).ToList();
                    cboSuppliers.SelectedValue = supplier;
                    Type(Row(), "Seleccionar", true);
                    Type(Row(), "Existente", 12m);
                    Type(Row(), "Custo", 3.2m);
                    Type(Row(), "ECustoMedio", true);
                    // Ticked with its stock counted: Acerto 0, which the stock update leaves out.
                    Type(Row(unchanged), "Seleccionar", true);
                    Type(Row(unchanged), "Existente", 5m);
                    Get<Button>(screen, "btnAdjust").PerformClick();

                    Call(screen, "ExportToExcel", workbook);
                    listed = screen.dsTmp.Tables[0].Select("ProductCode = " + product).Single();
                }
                catch (Exception ex) { failure = ex; }
                finally { screen.Close(); }
            };
            try
            {
                List<string> dialogs = new List<string>();
                onShown.Start();
                using (AnswerDialogs(texts: dialogs))
                using (frmMain form = new frmMain())
                    StartJob(form, "rdbPermanentInventory");
                Assert.Null(failure);
                Assert.Contains(name, suppliers);
                Assert.Equal("A", listed["ProductCategory"]);
                Assert.Equal(12m, Convert.ToDecimal(listed["ClosingStockQuantity"]));
                Assert.Equal(3.2m, Convert.ToDecimal(listed["AveragePriceAccrual"]));
                Assert.Equal("2|2", Sql("SELECT CONCAT(COUNT(*), '|', MIN(l.Quantidade)) FROM Doc_Documento d JOIN Doc_DocumentoLinha l ON l.DocumentoID = d.DocumentoID"
                    + " WHERE d.TipoDocumentoID = 38 AND d.NumeroDocumento > 0 AND d.FornecedorID = @p0", supplier));
                Assert.Contains(name, System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(workbook)));
                Assert.DoesNotContain(dialogs, d => d.StartsWith("Ocorreu um erro"));
            }
            finally
            {
                onShown.Dispose();
                DropProduct(unchanged, supplier0);
                DropProduct(product, supplier);
                File.Delete(workbook);
            }
        }

        [Fact]
        public void KDashModeRegistersTheUserAndExits()
        {
            string client = "KDASH " + Guid.NewGuid().ToString("N");
            Process program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramFolder, "OBROTRA.SAFTPT.exe")
                + "\" x 1 FT KDASH /AP SAFT-PT /TY Application /VE 1.0 /ID 1 /CL \"" + client + "\"") { UseShellExecute = false, WorkingDirectory = ProgramFolder });
            Assert.True(program.WaitForExit(90000), "the hidden dashboard form did not close");
            Assert.Equal(0, program.ExitCode);
            List<XElement> calls = XElement.Parse(new WebClient().DownloadString("http://127.0.0.1:18080/ReportUsageService/service.asmx")).Elements("call")
                .Where(c => c.Descendants().Any(e => e.Name.LocalName.Equals("clientName", StringComparison.OrdinalIgnoreCase) && e.Value == client)).ToList();
            Assert.Equal(new[] { "userUpdate", "userExit" }, calls.Select(c => (string)c.Attribute("op")));
            Assert.Equal("SAFT-PT", calls[0].Descendants().Single(e => e.Name.LocalName == "software").Value);
        }

        [Fact]
        public void StockFileOfADateWithoutStockSaysNoStock()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "saft-stock-" + Guid.NewGuid().ToString("N"))).FullName;
            string current = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = ProgramFolder;
                using (AnswerDialogs())
                using (frmMain form = new frmMain())
                {
                    StartJob(form, "rdbInventario");
                    Get<RadioButton>(form, "rdbNaData").Checked = true;
                    Get<DateTimePicker>(form, "dtpInventario").Value = new DateTime(2000, 12, 31);
                    Next(form);
                    Get<TextBox>(form, "txtFolder").Text = folder;
                    Next(form);
                    Next(form);
                }
                XNamespace ns = "urn:StockFile:PT_1_02";
                XElement root = XDocument.Load(Path.Combine(folder, "Stocks_NIP" + Sql("SELECT NC FROM opc_OPCOES") + "_20001231.xml")).Root;
                Assert.Empty(root.Elements(ns + "Stock"));
                Assert.Equal("true", (string)root.Element(ns + "StockHeader").Element(ns + "NoStock"));
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }
    }
}
