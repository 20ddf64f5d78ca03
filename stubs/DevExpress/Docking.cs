// Stand-in for DevExpress.XtraBars.Docking: a dock manager, whose CreateDockPanel makes its panels (custom
// managers override it), and a dock panel that docks to a side of its parent and shows its Text as a caption
// when its layout has one.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking.Helpers;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Left }

    public class DockManager : Component
    {
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        public DockManager(ContainerControl form) { }

        protected virtual DockPanel CreateDockPanel(DockingStyle dock, bool createControlContainer) => new DockPanel(createControlContainer, dock, this);
    }

    public class DockPanel : Panel
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 18, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
        private DockingStyle dock;
        private DockLayout layout;

        public DockPanel() : this(true, DockingStyle.Left, null) { }

        protected internal DockPanel(bool createControlContainer, DockingStyle dock, DockManager dockManager)
        {
            DockManager = dockManager;
            Size = new Size(200, 200);
            Controls.Add(caption);
            Dock = dock;
            DockLayout = new DockLayout(dock, this);
        }

        public DockManager DockManager { get; }

        public new DockingStyle Dock
        {
            get => dock;
            set { dock = value; base.Dock = value == DockingStyle.Float ? DockStyle.None : (DockStyle)System.Enum.Parse(typeof(DockStyle), value.ToString()); }
        }

        public DockLayout DockLayout
        {
            get => layout;
            set { layout = value; caption.Visible = value == null || value.ShowsCaption; }
        }

        public override string Text { get => caption.Text; set { caption.Text = value; base.Text = value; } }
    }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    public class DockLayout
    {
        public DockLayout(DockingStyle dock, DockPanel panel) : this(dock, panel.Size, panel) { }
        public DockLayout(DockingStyle dock, Size size, DockPanel panel) { Dock = dock; Size = size; Panel = panel; }

        public DockingStyle Dock { get; }
        public Size Size { get; }
        public DockPanel Panel { get; }
        protected virtual bool HasCaption => true;
        internal bool ShowsCaption => HasCaption;
    }
}
