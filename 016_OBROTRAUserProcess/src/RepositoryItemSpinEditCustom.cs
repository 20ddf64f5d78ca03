using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using OBROTRA.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OBROTRA.UserProcess
{
    [UserRepositoryItem("RegisterSpinEditCustom")]
    public class RepositoryItemSpinEditCustom : RepositoryItemSpinEdit
    {
        #region Static Members

        public const string CustomEditName = "SpinEditCustom";

        static RepositoryItemSpinEditCustom()
        {
            RegisterSpinEditCustom();
        }

        #endregion

        public RepositoryItemSpinEditCustom()
            : base()
        {
            // The handler is attached to the repository item, so it runs for every editor built
            // from it, and sender is that editor.
            this.EditValueChanged += SpinEditCustom_EditValueChanged;
        }
    
        public override string EditorTypeName { get { return CustomEditName; } }

        public static void RegisterSpinEditCustom()
        {
            Image img = null; 
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, typeof(SpinEditCustom), typeof(RepositoryItemSpinEditCustom),
                typeof(SpinEditCustomViewInfo), new SpinEditCustomPainter(), true, img));
        }

        /// <summary>
        /// Base settings are copied, and FieldDatabase and ScaleFontToFit are carried over to
        /// clones.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                RepositoryItemSpinEditCustom source = item as RepositoryItemSpinEditCustom;
                if (source == null) return;
                FieldDatabase = source.FieldDatabase;
                ScaleFontToFit = source.ScaleFontToFit;
            }
            finally
            {
                EndUpdate();
            }
        }


        #region Properties

        /// <summary>
        /// Gets or sets which is the name of the field in the database where it is stored information.
        /// </summary>
        [Description("Gets or sets which is the name of the field in the database where it is stored information."), Browsable(true)]
        public string FieldDatabase { get; set; }

        /// <summary>
        /// Gets or sets autoscale font in a control so that its as big as possible and still fits in text area bounds
        /// </summary>
        [Browsable(true), Description("Gets or sets autoscale font in a control so that its as big as possible and still fits in text area bounds")]
        public bool ScaleFontToFit { get; set; }

        #endregion

        private void SpinEditCustom_EditValueChanged(object sender, EventArgs e)
        {
            if (!Converter.ToBool(ScaleFontToFit))
            {
                return;
            }

            // Throws a NullReferenceException if the sender is not a SpinEdit.
            var ctrl = sender as SpinEdit;

            if (!string.IsNullOrEmpty(Converter.ToStr(ctrl.EditValue)))
            {
                // get the available width and height
                var maxHeight = ctrl.Height * 0.99f;// we make it a little bit narrower and shorter, else the some text runs over the edit
                var maxWidth = ctrl.Width * 0.99f;
                var x = ctrl.Font;
                var size = TextRenderer.MeasureText(ctrl.Text, x);
                // depending on the larger overlap we will compress the height or width
                var hScaling = maxHeight / size.Height;
                var wScaling = maxWidth / size.Width;
                float fSize = x.Size * Math.Min(wScaling, hScaling);
                // The size is clamped at 8pt, so very long values never shrink below 8. Each
                // change creates a new Font and does not dispose the previous one.
                if (fSize < 8)   // hack specify the minium font size to be used to prevent memory error if use font sise less than 8
                {
                    x = new Font(x.FontFamily, 8, x.Style);
                }
                else
                {
                    x = new Font(x.FontFamily, fSize, x.Style);
                }
                ctrl.Font = x;
            }
        }

    }
}
