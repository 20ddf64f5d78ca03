/*
 * A TextEdit subclass tied to RepositoryItemTextEditCustom. Its static constructor runs the
 * registration, Properties returns the typed repository item, or null for another type, and
 * EditorTypeName returns the registered name.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
namespace OBROTRA.UserProcess
{
    [ToolboxItem(true)]
    public class TextEditCustom : TextEdit
    {
        #region Static Members
        static TextEditCustom() { RepositoryItemTextEditCustom.RegisterTextEditCustom(); }
        #endregion

        public TextEditCustom()
            : base()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemTextEditCustom Properties { get { return base.Properties as RepositoryItemTextEditCustom; } }

        public override string EditorTypeName
        {
            get { return RepositoryItemTextEditCustom.CustomEditName; }
        }
    }
}
