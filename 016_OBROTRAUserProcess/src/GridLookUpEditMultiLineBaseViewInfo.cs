/*
 * View info registered for the "MyGridLookUpEdit" editor, deciding where the text box sits and how
 * tall the multiline editor must be. CalcContentRect insets the mask box by a pixel inside any
 * visible border. CalcHeight adds the measured display text height to the border space below the
 * client area. Default text options align text to the top left with no wrapping or trimming.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Control for taking input from multiple-lines
    /// </summary>
    public class GridLookUpEditMultiLineBaseViewInfo : DevExpress.XtraEditors.ViewInfo.GridLookUpEditBaseViewInfo, IHeightAdaptable
    {
        public GridLookUpEditMultiLineBaseViewInfo(DevExpress.XtraEditors.Repository.RepositoryItem item) : base(item)
        {
        }

        protected override void CalcContentRect(Rectangle bounds)
        {
            base.CalcContentRect(bounds);
            this.fMaskBoxRect = ContentRect;
            if (!(this.BorderPainter is DevExpress.Utils.Drawing.EmptyBorderPainter))
            {
                fMaskBoxRect.Inflate(-1, -1);
            }
        }

        public int CalcHeight(GraphicsCache cache, int width)
        {
            BorderObjectInfoArgs args = new BorderObjectInfoArgs(cache);
            args.Bounds = new Rectangle(0, 0, width, 100);
            Rectangle clientRectangle = this.BorderPainter.GetObjectClientRectangle(args);
            if (!(this.BorderPainter is DevExpress.Utils.Drawing.EmptyBorderPainter) && !(this.BorderPainter is DevExpress.XtraEditors.Drawing.InplaceBorderPainter))
            {
                clientRectangle.Inflate(-1, -1);
            }
            string displayText = string.Empty;
            {
                displayText = this.DisplayText;
            }
            int textHeight = CalcTextSizeCore(cache, displayText, clientRectangle.Width).Height + 1;
            // Example: a border client Bottom of 97 after the inset and a 20-pixel text line give
            // 21 + 100 - 97 + 1 = 25.
            return textHeight + 100 - clientRectangle.Bottom + 1;
        }

        public override DevExpress.Utils.TextOptions DefaultTextOptions
        {
            get { return new DevExpress.Utils.TextOptions(DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top, DevExpress.Utils.WordWrap.NoWrap, DevExpress.Utils.Trimming.None); }
        }
    }
}
