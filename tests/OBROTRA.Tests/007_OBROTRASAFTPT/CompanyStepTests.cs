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
        static object Scalar(string sql)
        {
            return ConnectionManager.GetInstance().DBInstance("FensatiaGestMaster").ExecuteScalar(CommandType.Text, sql);
        }

        static Control Find(Control parent, Func<Control, bool> match)
        {
            foreach (Control c in parent.Controls)
            {
                if (match(c)) return c;
                Control found = Find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        static void Next(Form form)
        {
            WizardBase.WizardControl wizard = (WizardBase.WizardControl)Find(form, c => c.Name == "WizardBase");
            ((Button)Find(wizard, c => c is Button && c.Text == wizard.NextButtonText)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Runs the action, closing (and returning the captions of) the message boxes it opens.</summary>
        static List<string> AnsweringMessageBoxes(Form main, Action action)
        {
            List<string> captions = new List<string>();
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        [Fact]
        public void CompanyStepListsTheCompaniesAndConnectsThePickedOne()
        {
            int model = Convert.ToInt32(Scalar("INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId) VALUES ('Modelo', 'FensatiaGest000', 0); SELECT LAST_INSERT_ID()"));
            int other = Convert.ToInt32(Scalar("INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId) VALUES ('Outro programa', 'OutraBase', 0); SELECT LAST_INSERT_ID()"));
            try
            {
                using (frmMain form = new frmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    WizardBase.WizardControl wizard = (WizardBase.WizardControl)Find(form, c => c.Name == "WizardBase");

                    Assert.Empty(AnsweringMessageBoxes(form, () => Next(form)));
                    Assert.Equal("defaultIntermediateStep", wizard.WizardSteps[wizard.CurrentStepIndex].Name);
                    ComboBox companies = (ComboBox)Find(form, c => c.Name == "cboEmpresas");
                    List<DataRowView> listed = companies.Items.Cast<DataRowView>().ToList();
                    Assert.Contains(listed, r => r["NomeBaseDados"].ToString() == "FensatiaGest002");
                    Assert.DoesNotContain(listed, r => (int)r["EmpresaId"] == model || (int)r["EmpresaId"] == other);

                    companies.SelectedValue = listed.First(r => r["NomeBaseDados"].ToString() == "FensatiaGest002")["EmpresaId"];
                    Assert.Empty(AnsweringMessageBoxes(form, () => Next(form)));
                    Assert.Equal("stepPeriod", wizard.WizardSteps[wizard.CurrentStepIndex].Name);
                    Assert.Equal("FensatiaGest002", ConnectionManager.GetInstance().CurrentDataBase);
                    Assert.Equal("FensatiaGest002", ConnectionManager.GetInstance().GetDatabaseName(EnumConnection.GestEmpresaDAL));
                    string nc = ConnectionManager.GetInstance().DBInstance("FensatiaGest002").ExecuteScalar(CommandType.Text, "SELECT NC FROM opc_OPCOES").ToString();
                    Assert.Equal(nc, WinApplicationContext.GetInstance().Empresa.NC);
                }
            }
            finally
            {
                Scalar("DELETE FROM Empresas WHERE EmpresaId IN (" + model + ", " + other + ")");
            }
        }

        [Fact]
        public void CompanyWhoseDatabaseCannotBeReachedEndsTheWizardWithTheConnectError()
        {
            int lost = Convert.ToInt32(Scalar("INSERT INTO Empresas (NomeEmpresa, NomeBaseDados, PinId, NumContribuinte) VALUES ('Sem base', 'FensatiaGest099', 0, '509999999'); SELECT LAST_INSERT_ID()"));
            try
            {
                using (frmMain form = new frmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    WizardBase.WizardControl wizard = (WizardBase.WizardControl)Find(form, c => c.Name == "WizardBase");
                    Assert.Empty(AnsweringMessageBoxes(form, () => Next(form)));
                    ((ComboBox)Find(form, c => c.Name == "cboEmpresas")).SelectedValue = lost;

                    List<string> boxes = AnsweringMessageBoxes(form, () => Next(form));
                    Assert.Equal(new[] { "Conectar à Empresa" }, boxes);
                    Assert.Equal("stepFinal", wizard.WizardSteps[wizard.CurrentStepIndex].Name);
                    Assert.Equal("O assistente não consegue ligar à empresa seleccionada.", Find(form, c => c.Name == "lblFinalMensagem").Text);
                }
            }
            finally
            {
                Scalar("DELETE FROM Empresas WHERE EmpresaId = " + lost);
            }
        }
    }
}
