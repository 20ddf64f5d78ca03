/*
 * Empty ComboBox subclass serving as the base of ComboBoxKeys.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class ComboBoxBase : ComboBox
    {
        public ComboBoxBase() { }
    }
}
