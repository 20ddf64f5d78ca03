/*
 * Makes every panel the dock manager creates through CreateDockPanel a DockPanelCustom, which in
 * turn uses DockLayoutCustom. The constructors only forward to the base.
 */
namespace OBROTRA.UserProcess
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Docking;

    public class DockManagerCustom : DockManager
    {
        public DockManagerCustom(IContainer container) : base(container)
        { }

        public DockManagerCustom(ContainerControl form) : base(form)
        { }

        public DockManagerCustom()
        { }

        protected override DockPanel CreateDockPanel(DockingStyle dock, bool createControlContainer)
        {
            return new DockPanelCustom(createControlContainer, dock, this);
        }
    }
}
