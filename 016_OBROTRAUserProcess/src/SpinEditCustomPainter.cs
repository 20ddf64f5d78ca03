/*
 * Button edit painter that SpinEditCustom registers; it adds nothing.
 */
using DevExpress.XtraEditors.Drawing;

namespace OBROTRA.UserProcess
{
    public class SpinEditCustomPainter : ButtonEditPainter
    {
        public SpinEditCustomPainter()
            : base()
        {
        }
    }
}
