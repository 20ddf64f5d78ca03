/*
 * Empty CheckBox subclass serving as the base of CheckBoxKeys.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class CheckBoxBase : CheckBox
    {
        public CheckBoxBase() { }
    }
}
