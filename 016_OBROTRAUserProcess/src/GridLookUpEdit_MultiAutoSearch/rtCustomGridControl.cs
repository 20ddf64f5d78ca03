/*
 * Plugs a custom view into a DevExpress GridControl. The control registers
 * CustomGridInfoRegistrator beside the stock views and makes "CustomGridView" its default view.
 * The registrator supplies that view and a CustomGridPainter for it. The painter draws each data
 * cell with the view's extra filter text highlighted as a substring match. The ViewName string and
 * the name passed to CreateView must stay equal for the lookup to find this registrator.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Internal;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace OBROTRA.UserProcess.GridLookUpEdit_MultiAutoSearch
{
    public class CustomGridControl : GridControl
    {
        public CustomGridControl() : base() { }
        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new CustomGridInfoRegistrator());
        }
        protected override BaseView CreateDefaultView()
        {
            return CreateView("CustomGridView");
        }
    }

    public class CustomGridPainter : GridPainter
    {
        public CustomGridPainter(GridView view) : base(view) { }
        /// <summary>
        /// Casts the base view, so the painter assumes it draws a CustomGridView.
        /// </summary>
        public new virtual CustomGridView View { get { return (CustomGridView)base.View; } }
        /// <summary>
        /// Before the base draw, the cell is set to highlight any occurrence of
        /// View.GetExtraFilterText, not only a prefix. Its state is reset to None so focus and
        /// selection styling are dropped, and UpdateCellAppearance then recomputes the appearance
        /// for that reset state.
        /// </summary>
        protected override void DrawRowCell(GridViewDrawArgs e, GridCellInfo cell)
        {
            cell.ViewInfo.MatchedStringUseContains = true; // Realce
            cell.ViewInfo.MatchedString = View.GetExtraFilterText;
            cell.State = GridRowCellState.None;
            e.ViewInfo.UpdateCellAppearance(cell);
            base.DrawRowCell(e, cell);
        }
    }
    public class CustomGridInfoRegistrator : GridInfoRegistrator
    {
        public CustomGridInfoRegistrator() : base() { }
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new CustomGridPainter(view as GridView);
        }
        public override string ViewName
        {
            get { return "CustomGridView"; }
        }
        /// <summary>
        /// The new view receives the owning grid through SetGridControlAccessMetod before it is
        /// returned.
        /// </summary>
        public override BaseView CreateView(GridControl grid)
        {
            CustomGridView view = new CustomGridView();
            view.SetGridControlAccessMetod(grid);
            return view;
        }
    }
}
