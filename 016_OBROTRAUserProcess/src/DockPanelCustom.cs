/*
 * Replaces the dock panel's layout with a DockLayoutCustom after base construction. This happens
 * both in the public constructor and in the constructor that DockManagerCustom calls.
 */
namespace OBROTRA.UserProcess
{
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraBars.Docking.Helpers;

    public class DockPanelCustom : DockPanel
    {
        public DockPanelCustom() : base() 
        {
            // The type check leaves a layout that is already a DockLayoutCustom in place.
            if (!(this.DockLayout is DockLayoutCustom))
            {
                this.DockLayout = new DockLayoutCustom(this.Dock, this);
            }
        }

        protected internal DockPanelCustom(bool createControlContainer, DockingStyle dock, DockManager dockManager) : base(createControlContainer, dock, dockManager) 
        {
            if (!(this.DockLayout is DockLayoutCustom))
            {
                this.DockLayout = new DockLayoutCustom(this.Dock, this);
            }
        }
    }
}
