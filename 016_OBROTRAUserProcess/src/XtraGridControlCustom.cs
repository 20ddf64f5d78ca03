/*
 * Grid control whose default view is the custom view. It adds XtraGridRegistrationCustom to the
 * base registrations, and CreateDefaultView then asks for a view by the name that registration
 * reports.
 */
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Registrator;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace OBROTRA.UserProcess
{
    public class XtraGridControlCustom : DevExpress.XtraGrid.GridControl
    {
        protected override BaseView CreateDefaultView()
        {
			return CreateView("XtraGridViewCustom");
        }
        
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
			collection.Add(new XtraGridRegistrationCustom());
        }
    }
}
