// Stand-in for DevExpress.XtraLayout: a layout item places its control at the item's location and size.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;
        private Point location;
        private Size size;

        public Control Control
        {
            get => control;
            set { control = value; Place(); }
        }

        public Point Location { get => location; set { location = value; Place(); } }
        public Size Size { get => size; set { size = value; Place(); } }

        private void Place()
        {
            if (control == null) return;
            control.Location = location;
            if (!size.IsEmpty) control.Size = size;
        }
    }
}
