// Stand-in for DevExpress.XtraEditors.Popup: the borderless form a popup editor opens under itself; on
// closing with acceptance the editor takes the form's ResultValue. The date popup is a month calendar.
using System;
using System.Drawing;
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

    public class VistaPopupDateEditForm : PopupBaseForm
    {
        private readonly MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };

        public VistaPopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit)
        {
            Controls.Add(calendar);
            if (ownerEdit.EditValue is DateTime d) calendar.SetDate(d);
            calendar.DateSelected += (s, e) => ClosePopup(true);
        }

        public override object ResultValue => calendar.SelectionStart;
        protected override Size CalcFormSizeCore() => calendar.Size;
    }
}
