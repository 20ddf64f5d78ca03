/*
 * Layout calculation for the custom grid view that makes rows two pixels shorter than the base
 * minimum. MinRowHeight lowers the base value by 2, and CalcRowHeight hands that value to the base
 * calculation, so the min argument the caller supplies is never used.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Handler;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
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
    // Viewinfo describe (and calculate) View layout...
    public class XtraGridViewInfoCustom : GridViewInfo
    {
        /// <summary>
        /// XtraGridRegistrationCustom creates this and passes the view cast to XtraGridViewCustom.
        /// </summary>
        public XtraGridViewInfoCustom(GridView gridView) : base(gridView) { }

		/// <summary>
		/// Row heights come from the base calculation, with MinRowHeight passed in place of the
		/// minimum.
		/// </summary>
		public override int CalcRowHeight(Graphics graphics, int rowHandle, int rowVisibleIndex, int min, int level, bool useCache, GridColumnsInfo columns) {
			return base.CalcRowHeight(graphics, rowHandle, rowVisibleIndex, MinRowHeight, level, useCache, columns);
		}
		public override int MinRowHeight {
			// For example, a base minimum of 20 gives 18 here, and CalcRowHeight then uses 18 as
			// its floor.
			get { return base.MinRowHeight - 2; }
		}

    }
}
