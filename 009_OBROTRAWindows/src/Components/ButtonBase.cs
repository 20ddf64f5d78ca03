/*
 * Empty Button subclass that ButtonKeys derives from.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class ButtonBase : System.Windows.Forms.Button
    {
        public ButtonBase() { }
    }
}
