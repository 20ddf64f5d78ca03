// Stand-in for DevExpress.XtraEditors.Popup: the borderless form a popup editor opens under itself; on
// closing with acceptance the editor takes the form's ResultValue. The lookup popup is a list of the lookup's
// rows.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Popup
{
    public class PopupBaseForm : Form
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) ClosePopup(false); else if (e.KeyCode == Keys.Enter) ClosePopup(true); };
            Deactivate += (s, e) => { if (Visible) ClosePopup(false); };
        }

        public PopupBaseEdit OwnerEdit { get; }
        public virtual object ResultValue => OwnerEdit.EditValue;
        protected virtual Size CalcFormSizeCore() => OwnerEdit.Properties.PopupFormSize.IsEmpty ? new Size(OwnerEdit.Width, 200) : OwnerEdit.Properties.PopupFormSize;

        public virtual void ShowPopupForm()
        {
            Size = CalcFormSizeCore();
            Location = OwnerEdit.PointToScreen(new Point(0, OwnerEdit.Height));
            Show(OwnerEdit.FindForm());
        }

        public virtual void ClosePopup(bool accept)
        {
            if (accept) OwnerEdit.EditValue = ResultValue;
            Hide();
        }
    }

    public class PopupGridLookUpEditForm : PopupBaseForm
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false
        };

        public PopupGridLookUpEditForm(GridLookUpEdit ownerEdit) : base(ownerEdit)
        {
            var p = ownerEdit.Properties;
            grid.ColumnHeadersVisible = p.View.OptionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = p.View.OptionsView.ShowIndicator;
            foreach (var c in p.View.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = c.FieldName, HeaderText = c.Caption, Width = c.Width, DefaultCellStyle = { Format = c.DisplayFormat.FormatString } });
            string text = ownerEdit.Text, member = p.DisplayMember ?? "";
            IList list = ListBindingHelper.GetList(p.DataSource) as IList ?? new object[0];
            grid.DataSource = list.Cast<object>().Where(item =>
            {
                string shown = Convert.ToString(TypeDescriptor.GetProperties(item)[member]?.GetValue(item)) ?? "";
                return text.Length == 0 || Convert.ToString(ownerEdit.EditValue) == text
                    || (p.PopupFilterMode == PopupFilterMode.Contains ? shown.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
                        : shown.StartsWith(text, StringComparison.CurrentCultureIgnoreCase));
            }).ToList();
            Controls.Add(grid);
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) ClosePopup(true); };
        }

        public override object ResultValue
        {
            get
            {
                object item = grid.CurrentRow?.DataBoundItem;
                var p = ((GridLookUpEdit)OwnerEdit).Properties;
                return item == null ? OwnerEdit.EditValue : TypeDescriptor.GetProperties(item)[p.ValueMember ?? ""]?.GetValue(item) ?? item;
            }
        }

        protected override Size CalcFormSizeCore()
        {
            Size size = base.CalcFormSizeCore(), min = ((GridLookUpEdit)OwnerEdit).Properties.PopupFormMinSize;
            return new Size(Math.Max(size.Width, min.Width), Math.Max(size.Height, min.Height));
        }
    }
}
