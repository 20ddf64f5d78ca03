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
    /// Registers the text editor under CustomEditName, and the editor uses the same name for its
    /// EditorTypeName.
    /// </summary>
    [UserRepositoryItem("RegisterTextEditCustom")]
    public class RepositoryItemTextEditCustom : RepositoryItemTextEdit
    {
        #region Static Members

        public const string CustomEditName = "TextEditCustom";

        static RepositoryItemTextEditCustom()
        {
            RegisterTextEditCustom();
        }

        #endregion

        public RepositoryItemTextEditCustom()
            : base()
        {
        }
    
        public override string EditorTypeName { get { return CustomEditName; } }

        public static void RegisterTextEditCustom()
        {
            Image img = null; 
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, typeof(TextEditCustom), typeof(RepositoryItemTextEditCustom),
                typeof(TextEditCustomViewInfo), new TextEditCustomPainter(), true, img));
        }

        /// <summary>
        /// Copies base settings inside a BeginUpdate/EndUpdate pair. FieldDatabase is copied to
        /// the target item as well.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemTextEditCustom source = item as RepositoryItemTextEditCustom;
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
        [Description("Gets or sets which is the name of the field in the database where it is stored information."), Browsable(true)]
        public string FieldDatabase { get; set; }

     
      }
}
