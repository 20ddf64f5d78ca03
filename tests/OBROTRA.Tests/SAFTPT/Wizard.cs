using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OBROTRA.SAFTPT.Forms;
using OBROTRA.Util;
using Xunit;

namespace OBROTRA.Tests.SAFTPT
{
    /// <summary>Drives 007's wizard and screens as a user would, for the tests of this folder.</summary>
    static class Wizard
    {
        /// <summary>Runs SQL on a database of the stand-in with the values as its parameters @p0, @p1, …; answers the first column of the first row.</summary>
        public static object Sql(string database, string sql, params object[] values)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = ConnectionManager.GetInstance().DBInstance(database);
            DbCommand command = db.GetSqlStringCommand(sql);
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return db.ExecuteScalar(command);
        }

        /// <summary>A field of a form (its controls, tables, …), by name.</summary>
        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
        }

        /// <summary>Clicks the wizard's Next button; answers the step the wizard is then on.</summary>
        public static string Next(Form form)
        {
            WizardBase.WizardControl wizard = Get<WizardBase.WizardControl>(form, "WizardBase");
            All(wizard).OfType<Button>().First(b => b.Text == wizard.NextButtonText).PerformClick();
            Application.DoEvents();
            return Step(form);
        }

        public static string Step(Form form)
        {
            WizardBase.WizardControl wizard = Get<WizardBase.WizardControl>(form, "WizardBase");
            return wizard.WizardSteps[wizard.CurrentStepIndex].Name;
        }

        /// <summary>The wizard from its start to the step after the company one, with FensatiaGest002 and the job picked.</summary>
        public static void StartJob(frmMain form, string jobRadio)
        {
            form.Show();
            Application.DoEvents();
            Assert.Equal("defaultIntermediateStep", Next(form));
            ComboBox companies = Get<ComboBox>(form, "cboEmpresas");
            companies.SelectedValue = companies.Items.Cast<DataRowView>().First(r => r["NomeBaseDados"].ToString() == "FensatiaGest002")["EmpresaId"];
            Get<RadioButton>(form, jobRadio).Checked = true;
            Next(form);
        }

        /// <summary>
        /// Answers the program's message boxes as a user going ahead would (Yes, else OK), keeping their captions and
        /// texts, until disposed.
        /// </summary>
        public static Timer AnswerDialogs(List<string> captions = null, List<string> texts = null)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Name == "MessageBoxForm").ToList())
                {
                    List<Button> buttons = dialog.Controls.OfType<Button>().ToList();
                    captions?.Add(dialog.Text);
                    texts?.Add(string.Join(" ", dialog.Controls.Cast<Control>().Where(c => !(c is Button)).Select(c => c.Text)));
                    (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == "Yes") ?? buttons.First()).PerformClick();
                }
            };
            timer.Start();
            return timer;
        }
    }
}
