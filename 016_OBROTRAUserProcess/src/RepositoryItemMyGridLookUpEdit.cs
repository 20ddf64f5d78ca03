/*
 * Repository item for the "MyGridLookUpEdit" editor. Its static constructor adds the editor's
 * registration, tying that name to GridLookUpEditMultiLine, this item,
 * GridLookUpEditMultiLineBaseViewInfo, a ButtonEditPainter and PopupEditAccessible.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Accessibility;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// The attribute names the static method that performs the registration.
    /// </summary>
    [UserRepositoryItem("RegisterMyGridLookUpEdit")]
    public class RepositoryItemMyGridLookUpEdit : RepositoryItemGridLookUpEdit
    {
        static RepositoryItemMyGridLookUpEdit()
        {
            RegisterMyGridLookUpEdit();
        }

        public RepositoryItemMyGridLookUpEdit()
        {
        }

        public static void RegisterMyGridLookUpEdit()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("MyGridLookUpEdit", 
                typeof(GridLookUpEditMultiLine), typeof(RepositoryItemMyGridLookUpEdit), 
                typeof(GridLookUpEditMultiLineBaseViewInfo), new ButtonEditPainter(), true, 
                EditImageIndexes.DropDownLookupEdit, typeof(PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "MyGridLookUpEdit";
            }
        }

        public override bool AutoHeight
        {
            get
            {
                // Height is never automatic here: the setter still passes values to the base, but
                // this getter ignores them.
                return false;
            }
            set
            {
                base.AutoHeight = value;
            }
        }

        protected override bool UseMaskBox
        {
            get
            {
                // Always false, so the item reports no mask box use whatever its other settings
                // are.
                return false;
            }
        }
    }
}
