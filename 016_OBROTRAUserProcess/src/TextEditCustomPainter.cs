/*
 * Text edit painter that TextEditCustom registers; it adds nothing.
 */
using DevExpress.XtraEditors.Drawing;

namespace OBROTRA.UserProcess
{
    public class TextEditCustomPainter : TextEditPainter
    {
        public TextEditCustomPainter()
            : base()
        {
        }
    }
} 
