/*
 * Empty subclass of the WinForms DataGrid adding no behaviour.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class DataGridBase : DataGrid
    {
        public DataGridBase() { }
    }
}
