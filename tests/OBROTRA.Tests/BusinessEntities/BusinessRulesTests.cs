using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessEntities.Documento;
using OBROTRA.BusinessEntities.Empresa;
using OBROTRA.BusinessEntities.Opcoes;
using OBROTRA.Util;
using Xunit;

namespace OBROTRA.Tests.BusinessEntities
{
    /// <summary>
    /// The 010 rules the programs' jobs rest on, against the MariaDB stand-in: the company list and
    /// lookup in FensatiaGestMaster, the company options and a document line in FensatiaGest002.
    /// </summary>
    public class BusinessRulesTests
    {
        const string Company = "FensatiaGest002";
        static readonly ConnectionManager cm = ConnectionManager.GetInstance();

        static Database Db(string name) { return cm.DBInstance(name); }

        static int AddCompany(string name, string nif)
        {
            Database db = Db("FensatiaGestMaster");
            DbCommand command = db.GetSqlStringCommand(
                "INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId, NumContribuinte, eGrupo) VALUES (@Nome, @BaseDados, 0, @NIF, 3); SELECT LAST_INSERT_ID()");
            db.AddInParameter(command, "@Nome", DbType.String, name);
            db.AddInParameter(command, "@BaseDados", DbType.String, Company);
            db.AddInParameter(command, "@NIF", DbType.String, nif);
            return Convert.ToInt32(db.ExecuteScalar(command));
        }

        static DataRow Line(int documentoID)
        {
            DbCommand command = Db(Company).GetSqlStringCommand("SELECT * FROM Doc_DocumentoLinha WHERE DocumentoID = @DocumentoID");
            Db(Company).AddInParameter(command, "@DocumentoID", DbType.Int32, documentoID);
            return Db(Company).ExecuteDataSet(command).Tables[0].Rows.Cast<DataRow>().Single();
        }

        [Fact]
        public void CompanyListAndLookupReadTheMasterDatabase()
        {
            int id = AddCompany("Rules Lookup, Lda", "509 999 990");

            DataTable companies = EmpresaBusinessRules.SelectAll().Tables[0];
            DataRow row = companies.Select("EmpresaId = " + id).Single();
            Assert.Equal("Rules Lookup, Lda", row["NomeEmpresa"]);
            Assert.Equal(Company, row["NomeBaseDados"]);

            OBROTRA.BusinessEntities.Empresa.Empresa empresa = EmpresaBusinessRules.GetEmpresa(id);
            Assert.Equal(id, empresa.IDEmpresa);
            Assert.Equal("Rules Lookup, Lda", empresa.EmpresaNome);
            Assert.Equal(Company, empresa.EmpresaBaseDados);
            Assert.Equal(3, empresa.EmpresaGrupo);
            Assert.Equal("509 999 990", empresa.NC);

            // An unknown company keeps the requested id and reads nothing else.
            OBROTRA.BusinessEntities.Empresa.Empresa missing = EmpresaBusinessRules.GetEmpresa(int.MaxValue);
            Assert.Equal(int.MaxValue, missing.IDEmpresa);
            Assert.True(string.IsNullOrEmpty(missing.EmpresaNome));
        }

        [Fact]
        public void CompanyNcSwitchesToTheCompanyDatabaseAndReadsItsOptions()
        {
            int id = AddCompany("Rules Options, Lda", "509 999 991");
            cm.CurrentDataBase = "FensatiaGestMaster";

            string nc = EmpresaBusinessRules.GetEmpresaNC(id);

            Assert.Equal(Company, cm.CurrentDataBase);
            string expectedNc = (string)Db(Company).ExecuteScalar(CommandType.Text, "SELECT NC FROM opc_OPCOES");
            Assert.Equal(expectedNc, nc);

            Opcoes opcoes = OpcoesBusinessRules.Get();
            Assert.Equal(expectedNc, opcoes.NC);
            Assert.Equal((string)Db(Company).ExecuteScalar(CommandType.Text, "SELECT NomeEmp FROM opc_OPCOES"), opcoes.NomeEmp);
        }

        [Fact]
        public void DocumentLineInsertStoresTheLineWithoutTheAbsentKeys()
        {
            cm.CurrentDataBase = Company;
            int documentoID = new Random().Next(1000000, int.MaxValue);

            // As 007's stock update posts a line: no VAT, previous document, container or lot (-1).
            DocumentoLinhaBusinessRules.Insert(documentoID, 1, 7, "REF-7", "Acerto de stock", 1, 2.5, 0, 2,
                0m, 1m, 4m, 0, -1, 0, 0, -1, string.Empty, string.Empty, 0, -1, -1, false, -1, -1);

            DataRow line = Line(documentoID);
            Assert.Equal("Acerto de stock", line["Descricao"]);
            Assert.Equal(2.5, Convert.ToDouble(line["Quantidade"]));
            Assert.Equal(4m, Convert.ToDecimal(line["PrecoUnitario"]));
            Assert.Equal(DBNull.Value, line["IvaID"]);
            Assert.Equal(DBNull.Value, line["DocumentoAnteriorID"]);
            Assert.Equal(DBNull.Value, line["LoteID"]);
        }

        [Fact]
        public void DocumentLineTableInsertDefaultsTheNullKeysInTheCallersRows()
        {
            cm.CurrentDataBase = Company;
            int documentoID = new Random().Next(1000000, int.MaxValue);
            DSDocumento ds = new DSDocumento();
            DSDocumento.DocumentoLinhaRow row = (DSDocumento.DocumentoLinhaRow)ds.DocumentoLinha.NewRow();
            row.DocumentoID = documentoID; row.NumeroLinha = 1; row.ProdID = 3; row.Referencia = "P3"; row.Descricao = "Linha";
            row.UnidadeID = 1; row.Quantidade = 1; row.Panterior = 0; row.MoedaId = 2; row.PrVendaMoeda = 5m; row.CambioEur = 1m;
            row.PrVendaEur = 5m; row.Desconto = 0; row.IvaID = 1; row.IvaTaxa = 23; row.IvaIncluido = 0; row.ProdVasReferencia = "";
            row.ProdVasilhameNome = ""; row.Caixas = 0; row.Composto = false; row.IDKLFolder = -1;
            ds.DocumentoLinha.Rows.Add(row);
            DSDocumento.DocumentoLinhaDataTable table = ds.DocumentoLinha;

            DocumentoLinhaBusinessRules.Insert(ref table);

            Assert.Equal(-1, row.DocumentoAnteriorID);
            Assert.Equal(-1, row.LinhaAnteriorID);
            Assert.Equal(-1, row.ProdVasilhameID);
            Assert.Equal(-1, row.LoteID);
            DataRow line = Line(documentoID);
            Assert.Equal(1, Convert.ToInt32(line["IvaID"]));
            Assert.Equal(23.0, Convert.ToDouble(line["TaxaIVA"]));
        }
    }
}
