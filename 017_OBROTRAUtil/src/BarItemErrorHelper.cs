/*
 * Shows a critical error icon and an invalid-value hint on DevExpress bar edit items whose spin
 * editor holds zero or a negative number, and clears them once the value is positive. Items are
 * registered through AddValidationForItem, which hooks each editor's Validating event.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Drawing;
using System.ComponentModel;

namespace OBROTRA.Util
{
    public class BarItemErrorHelper : IDisposable
    {
        private BarManager manager;
        private Image errorIcon = DXErrorProvider.GetErrorIconInternal(ErrorType.Critical);
        private List<BarEditItem> errorItems = new List<BarEditItem>();
        public BarItemErrorHelper()
        {
            
        }

        public BarItemErrorHelper(BarEditItem item)
        {
            this.AddValidationForItem(item);
        }

        public void AddValidationForItem(BarEditItem item)
        {
            this.errorItems.Add(item);
            item.Edit.Validating += new CancelEventHandler(Edit_Validating);

            // Only the last registered item's manager is kept, and the handler updates the item
            // behind that manager's ActiveEditItemLink.
            this.manager = item.Manager;
        }

        void Edit_Validating(object sender, CancelEventArgs e)
        {
            // Senders that are not a SpinEdit are ignored, and e.Cancel is never set, so a flagged
            // value is still accepted.
            SpinEdit edit = sender as SpinEdit;
            if (edit == null) return;

            if (Converter.ToDecimal(edit.EditValue) <= 0)
            {
                BarEditItem item = this.manager.ActiveEditItemLink.Item;
                item.Glyph = errorIcon;
                item.Hint = DBUtils.GetResourceString("Msg_Inp_Rules_InvalidValue", "Valor Inválido");
            }
            else
            {
                BarEditItem item = this.manager.ActiveEditItemLink.Item;
                item.Glyph = null;
                item.Hint = string.Empty;
            }
        }



        void IDisposable.Dispose()
        {
            errorItems.Clear();
        }
    }
}
