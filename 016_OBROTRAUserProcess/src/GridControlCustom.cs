/*
 * Adds the custom layout view to the views this grid can create, so LayoutViewCustom is available
 * by name alongside the standard views.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;

namespace OBROTRA.UserProcess
{
    public class GridControlCustom : GridControl
    {
        public GridControlCustom()
            : base()
        {
        }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            // The base registrations run first, so the custom registrator is added after the
            // standard layout view registrator.
            collection.Add(new LayoutViewInfoRegistratorCustom());
        }
    }
}
