/*
 * Declares a GridLookUpEdit subclass under its own editor name, "CustomGridLookUpEdit", and
 * exposes its properties typed as RepositoryItemCustomGridLookUpEdit. The static constructor calls
 * RegisterCustomGridLookUpEdit before the class is first used.
 */
namespace OBROTRA.UserProcess.GridLookUpEdit_MultiAutoSearch
{
    using System.ComponentModel;
    using DevExpress.XtraEditors;

    public class CustomGridLookUpEdit : GridLookUpEdit
    {
        static CustomGridLookUpEdit()
        {
            RepositoryItemCustomGridLookUpEdit.RegisterCustomGridLookUpEdit();
        }

        public CustomGridLookUpEdit()
        { }

        public override string EditorTypeName
        {
            get
            {
                return "CustomGridLookUpEdit";
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCustomGridLookUpEdit Properties
        {
            get
            {
                // The as cast yields null if the underlying repository item is of another type.
                return base.Properties as RepositoryItemCustomGridLookUpEdit;
            }
        }
    }
}
