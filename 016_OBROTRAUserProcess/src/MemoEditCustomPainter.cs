/*
 * Memo edit painter that MemoEditCustom registers; it adds nothing.
 */
using DevExpress.XtraEditors.Drawing;

namespace OBROTRA.UserProcess
{
    public class MemoEditCustomPainter : MemoEditPainter
    {
        public MemoEditCustomPainter()
            : base()
        {
        }
    }
} 
