/*
 * A SpinEdit subclass tied to RepositoryItemSpinEditCustom. Its static constructor registers the
 * editor before any instance exists, Properties returns the typed repository item, EditorTypeName
 * returns the registered name, and the popup is a SpinEditCustomPopupForm.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using System.ComponentModel;
namespace OBROTRA.UserProcess
{
    [ToolboxItem(true)]
    public class SpinEditCustom : SpinEdit
    {
        #region Static Members
        static SpinEditCustom() { RepositoryItemSpinEditCustom.RegisterSpinEditCustom(); }
        #endregion

        public SpinEditCustom()
            : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemSpinEditCustom Properties { get { return base.Properties as RepositoryItemSpinEditCustom; } }

        public override string EditorTypeName
        {
            get { return RepositoryItemSpinEditCustom.CustomEditName; }
        }

        /// <summary>
        /// The editor is passed so the form is bound to this SpinEditCustom.
        /// </summary>
        protected override PopupBaseForm CreatePopupForm()
        {
            return new SpinEditCustomPopupForm(this);
        }
    }
}
