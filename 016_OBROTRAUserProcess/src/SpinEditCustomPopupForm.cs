/*
 * Popup form created by SpinEditCustom.CreatePopupForm; the constructor passes the owning editor
 * to the base form as a PopupBaseEdit.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using System.Drawing;
using System.Windows.Forms;

namespace OBROTRA.UserProcess
{
    public class SpinEditCustomPopupForm : PopupBaseForm
    {
        public SpinEditCustomPopupForm(SpinEditCustom ownerEdit) : base((PopupBaseEdit)ownerEdit) { }

        protected override System.Drawing.Size CalcFormSizeCore()
        {
            throw new System.NotImplementedException();
        }

        public override object ResultValue
        {
            get { throw new System.NotImplementedException(); }
        }
    }
}
