/*
 * Empty RadioButton subclass that the radio button variants inherit from.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class RadioButtonBase : RadioButton
    {
        public RadioButtonBase()
        {
        }
    }
}
