// Stand-in for Infragistics.Win.Misc controls, on the matching Windows Forms controls.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class UltraButton : Button
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel whose child controls go into its ClientArea.</summary>
    public class UltraPanel : Panel
    {
        public UltraPanel() { Controls.Add(ClientArea); }
        public Panel ClientArea { get; } = new Panel { Dock = DockStyle.Fill };
        public Appearance Appearance { get; set; } = new Appearance();
    }

    /// <summary>Lays out a container's controls; the stand-in keeps the positions the designer gave them.</summary>
    public class UltraGridBagLayoutManager : Component, ISupportInitialize
    {
        public UltraGridBagLayoutManager() { }
        public UltraGridBagLayoutManager(IContainer container) { container?.Add(this); }
        public Control ContainerControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
