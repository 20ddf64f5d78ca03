/*
 * Defines a DockLayout subclass whose HasCaption always returns false; DockPanelCustom installs it
 * on its panels. Both constructors only pass their arguments to the base.
 */
namespace OBROTRA.UserProcess
{
    using System.Drawing;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Docking.Helpers;
    
    public class DockLayoutCustom : DockLayout
    {
        public DockLayoutCustom(DockingStyle dock, DockPanel panel)
            : base(dock, panel)
        {
            
        }

        public DockLayoutCustom(DockingStyle dock, System.Drawing.Size size, DockPanel panel)
            : base(dock, size, panel)
        {
            
        }

        protected override bool HasCaption
        {
            get
            {
                return false;
            }
        }
    }
}
