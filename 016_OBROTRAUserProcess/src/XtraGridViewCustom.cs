/*
 * Grid view whose find panel is XtraFindControlCustom instead of the stock find control. Through
 * XtraGridRegistrationCustom, which it is matched to by the name ViewName returns, the grid pairs
 * it with XtraGridViewInfoCustom for layout and XtraGridHandlerCustom for keys.
 */
using System.Drawing.Imaging;
using System.ComponentModel;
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
using DevExpress.Utils.Menu;

using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.Frames;
using DevExpress.XtraGrid.Controls;

namespace OBROTRA.UserProcess
{
    public class XtraGridViewCustom : GridView
    {
        /// <summary>
        /// Passes a null grid to the other constructor, so the view starts with no GridControl
        /// given.
        /// </summary>
        public XtraGridViewCustom() : this((GridControl)null) { }
        public XtraGridViewCustom(GridControl grid) : base(grid) {

        
        }
        protected override string ViewName { get { return "XtraGridViewCustom"; } }
		
        /// <summary>
        /// The base view calls this when it builds its find panel. Handing over this view and the
        /// properties selects the two-argument constructor, which is the one that runs the combo
        /// layout setup.
        /// </summary>
        protected override DevExpress.XtraGrid.Controls.FindControl CreateFindPanel(object findPanelProperties)
        {
            return new XtraFindControlCustom(this, findPanelProperties);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
