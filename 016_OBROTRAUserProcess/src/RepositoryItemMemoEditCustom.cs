using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.ComponentModel;
using System.Drawing;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Registers the memo editor under CustomEditName through the static RegisterMemoEditCustom
    /// method.
    /// </summary>
    [UserRepositoryItem("RegisterMemoEditCustom")]
    public class RepositoryItemMemoEditCustom : RepositoryItemMemoEdit
    {
        #region Static Members

        public const string CustomEditName = "MemoEditCustom";

        static RepositoryItemMemoEditCustom()
        {
            RegisterMemoEditCustom();
        }

        #endregion

        public RepositoryItemMemoEditCustom()
            : base()
        {
        }
    
        public override string EditorTypeName { get { return CustomEditName; } }

        public static void RegisterMemoEditCustom()
        {
            Image img = null; 
            // No toolbox image is supplied. The editor name, editor type and repository type must
            // stay consistent with EditorTypeName.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, typeof(MemoEditCustom), typeof(RepositoryItemMemoEditCustom),
                typeof(MemoEditCustomViewInfo), new MemoEditCustomPainter(), true, img));
        }

        /// <summary>
        /// Copies base settings inside a BeginUpdate/EndUpdate pair so that change notifications
        /// are batched. FieldDatabase is copied as well.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemMemoEditCustom source = item as RepositoryItemMemoEditCustom;
                // Items of another type still receive the base settings. The early return still
                // runs EndUpdate through finally.
                if (source == null) return;
                FieldDatabase = source.FieldDatabase;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Gets or sets which is the name of the field in the database where it is stored information.
        /// </summary>
        [Description("Gets or sets which is the name of the field in the database where it is stored information."),Browsable(true)]
        public string FieldDatabase { get; set; }
    }
}
