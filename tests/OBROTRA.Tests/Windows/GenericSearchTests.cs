using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using OBROTRA.Windows.UserControls;
using Xunit;

namespace OBROTRA.Tests.Windows
{
    /// <summary>
    /// ctrlGenericSearch's customer search, on a shown form: the chosen field and typed text go
    /// through SearchBusinessRules to spSearchCustomer in OBROTRA01, the result fills the combos
    /// sorted by name and the first row's key is selected.
    /// </summary>
    public class GenericSearchTests
    {
        static int AddCustomer(string name, int number)
        {
            Database db = ConnectionManager.GetInstance().DBInstance("OBROTRA01");
            DbCommand command = db.GetSqlStringCommand(
                "INSERT INTO Entity (Name, IDAttributeCustomer, InternalReference) VALUES (@Name, @Number, @Reference); SELECT LAST_INSERT_ID()");
            db.AddInParameter(command, "@Name", DbType.String, name);
            db.AddInParameter(command, "@Number", DbType.Int32, number);
            db.AddInParameter(command, "@Reference", DbType.String, "R" + number);
            return Convert.ToInt32(db.ExecuteScalar(command));
        }

        static ctrlGenericSearch Search(Form form, int option, string text)
        {
            ctrlGenericSearch search = new ctrlGenericSearch();
            form.Controls.Add(search);
            search.SearchMode = EnumSearchContext.SearchCustomer;
            search.cboSearchOptions.SelectedIndex = option;
            search.txtSearchValue.Text = text;
            search.SearchButton.PerformClick();
            return search;
        }

        [Fact]
        public void CustomerSearchByNameOrNumberSelectsTheFirstMatch()
        {
            ConnectionManager.GetInstance().AddDatabase(EnumConnection.KSIDB, "OBROTRA01");
            // Names and numbers of this run only, so rows left by earlier runs do not match.
            int run = (int)(DateTime.Now.Ticks % 100000000) * 10;
            string tag = "Winsearch" + run;
            int zulmira = AddCustomer("Zulmira " + tag, run + 1);
            int abel = AddCustomer("Abel " + tag, run + 2);
            AddCustomer("Outro Cliente", run + 3);

            using (Form form = new Form())
            {
                form.Show();

                // Option 0 is the name, matched anywhere in it; rows come sorted by name.
                ctrlGenericSearch byName = Search(form, 0, tag);
                Assert.Equal(2, byName.cboResults.Items.Count);
                Assert.Equal("IDEntity", byName.FieldKeyName);
                Assert.Equal(abel.ToString(), byName.FieldKeyValue);
                Assert.Equal("Abel " + tag, byName.cboResults.Text);

                // Option 1 is the customer number, sent as a number.
                ctrlGenericSearch byNumber = Search(form, 1, (run + 1).ToString());
                Assert.Equal(zulmira.ToString(), byNumber.FieldKeyValue);

                // No match leaves the combos empty and the key cleared.
                ctrlGenericSearch none = Search(form, 0, tag + "X");
                Assert.Equal(0, none.cboResults.Items.Count);
                Assert.Equal("", none.FieldKeyValue);
            }
        }
    }
}
