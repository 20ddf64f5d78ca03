/*
 * Empty DateTimePicker subclass that the date picker variants inherit from.
 */
using System.Windows.Forms;

namespace OBROTRA.Windows.Components
{
    public class DateTimePickerBase : DateTimePicker
    {
        public DateTimePickerBase()
        {
        }
    }
}
