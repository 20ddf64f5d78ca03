using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using OBROTRA.SAFTPT.Forms;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.Facade;
using Xunit;
using static OBROTRA.Tests.SAFTPT.Wizard;

namespace OBROTRA.Tests.SAFTPT
{
    /// <summary>
    /// The SAF-T wizard's first job on a shown frmMain: Next on the start step connects and lists the
    /// companies of the master database (only FensatiaGest* databases other than the FensatiaGest000
    /// model), the one picked is connected on the next Next and the wizard goes on to the period step;
    /// a company whose database cannot be reached ends the wizard on its final step with the connect error.
    /// </summary>
    public class CompanyStepTests
    {
        static object Scalar(string sql, params object[] values)
        {
            return Sql("FensatiaGestMaster", sql, values);
        }

        [Fact]
        public void CompanyStepListsTheCompaniesAndConnectsThePickedOne()
        {
            int model = Convert.ToInt32(Scalar("INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId) VALUES (@p0, @p1, 0); SELECT LAST_INSERT_ID()", "Modelo", "FensatiaGest000"));
            int other = Convert.ToInt32(Scalar("INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId) VALUES (@p0, @p1, 0); SELECT LAST_INSERT_ID()", "Outro programa", "OutraBase"));
            try
            {
                List<string> boxes = new List<string>();
                using (AnswerDialogs(boxes))
                using (frmMain form = new frmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal("defaultIntermediateStep", Next(form));
                    Assert.Empty(boxes);
                    ComboBox companies = Get<ComboBox>(form, "cboEmpresas");
                    List<DataRowView> listed = companies.Items.Cast<DataRowView>().ToList();
                    Assert.Contains(listed, r => r["NomeBaseDados"].ToString() == "FensatiaGest002");
                    Assert.DoesNotContain(listed, r => (int)r["EmpresaId"] == model || (int)r["EmpresaId"] == other);

                    companies.SelectedValue = listed.First(r => r["NomeBaseDados"].ToString() == "FensatiaGest002")["EmpresaId"];
                    Assert.Equal("stepPeriod", Next(form));
                    Assert.Empty(boxes);
                    Assert.Equal("FensatiaGest002", ConnectionManager.GetInstance().CurrentDataBase);
                    Assert.Equal("FensatiaGest002", ConnectionManager.GetInstance().GetDatabaseName(EnumConnection.GestEmpresaDAL));
                    string nc = ConnectionManager.GetInstance().DBInstance("FensatiaGest002").ExecuteScalar(CommandType.Text, "SELECT NC FROM opc_OPCOES").ToString();
                    Assert.Equal(nc, WinApplicationContext.GetInstance().Empresa.NC);
                }
            }
            finally
            {
                Scalar("DELETE FROM Empresas WHERE EmpresaId IN (@p0, @p1)", model, other);
            }
        }

        [Fact]
        public void CompanyWhoseDatabaseCannotBeReachedEndsTheWizardWithTheConnectError()
        {
            int lost = Convert.ToInt32(Scalar("INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId, NumContribuinte) VALUES (@p0, @p1, 0, @p2); SELECT LAST_INSERT_ID()", "Sem base", "FensatiaGest099", "509999999"));
            try
            {
                List<string> boxes = new List<string>();
                using (AnswerDialogs(boxes))
                using (frmMain form = new frmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    Next(form);
                    Assert.Empty(boxes);
                    Get<ComboBox>(form, "cboEmpresas").SelectedValue = lost;

                    Assert.Equal("stepFinal", Next(form));
                    Assert.Equal(new[] { "Conectar à Empresa" }, boxes);
                    Assert.Equal("O assistente não consegue ligar à empresa seleccionada.", Get<Label>(form, "lblFinalMensagem").Text);
                }
            }
            finally
            {
                Scalar("DELETE FROM Empresas WHERE EmpresaId = @p0", lost);
            }
        }
    }
}
