/*
 * A view registrator that the grid uses to create LayoutViewCustom instances under the name
 * "LayoutViewCustom". GridControlCustom adds it when views are registered.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;

namespace OBROTRA.UserProcess
{
    public class LayoutViewInfoRegistratorCustom : LayoutViewInfoRegistrator
    {
        public LayoutViewInfoRegistratorCustom()
            : base()
        {
        }

        public override string ViewName
        {
            get { return "LayoutViewCustom"; }
        }

        /// <summary>
        /// The grid is passed on so the new view is owned by that grid.
        /// </summary>
        public override BaseView CreateView(GridControl grid)
        {
            return new LayoutViewCustom(grid);
        }
    }
}
