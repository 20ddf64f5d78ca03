/*
 * Registrator that ties the name XtraGridViewCustom to the custom view, view-info and handler
 * classes, so a grid that registers it can build the whole custom set by that name.
 * XtraGridControlCustom adds it and asks for its default view under this name.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Handler;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Drawing;
using DevExpress.Data;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Repository;

using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.Frames;

namespace OBROTRA.UserProcess
{
    public class XtraGridRegistrationCustom : GridInfoRegistrator
    {
        /// <summary>
        /// Must match the string used by XtraGridControlCustom.CreateDefaultView and
        /// XtraGridViewCustom.ViewName, or the lookup by name finds no match.
        /// </summary>
        public override string ViewName { get { return "XtraGridViewCustom"; } }

        public override BaseView CreateView(GridControl grid)
        {
			return new XtraGridViewCustom(grid);
        }

        public override BaseViewInfo CreateViewInfo(BaseView view) {
			// The as-cast gives null when the view is not an XtraGridViewCustom.
			return new XtraGridViewInfoCustom(view as XtraGridViewCustom);
		}
		public override BaseViewHandler CreateHandler(BaseView view) {
			return new XtraGridHandlerCustom(view as XtraGridViewCustom);
        }
    }

}
