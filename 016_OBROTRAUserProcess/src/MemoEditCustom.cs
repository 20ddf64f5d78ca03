/*
 * A MemoEdit subclass tied to RepositoryItemMemoEditCustom. Its static constructor runs the editor
 * registration before the first instance exists, and EditorTypeName returns the registered name.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
namespace OBROTRA.UserProcess
{
    [ToolboxItem(true)]
    public class MemoEditCustom : MemoEdit
    {
        #region Static Members
        static MemoEditCustom() { RepositoryItemMemoEditCustom.RegisterMemoEditCustom(); }
        #endregion

        public MemoEditCustom()
            : base()
        {
        }

        /// <summary>
        /// The "as" cast yields null if the base properties are of another repository item type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMemoEditCustom Properties { get { return base.Properties as RepositoryItemMemoEditCustom; } }

        public override string EditorTypeName
        {
            get { return RepositoryItemMemoEditCustom.CustomEditName; }
        }
    }
}
