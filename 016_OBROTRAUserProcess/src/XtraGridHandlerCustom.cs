/*
 * Keyboard handler for the custom grid view that deletes the focused row when Delete is pressed.
 * XtraGridRegistrationCustom creates one for each XtraGridViewCustom.
 */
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
using DevExpress.Data;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Menu;

using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.Frames;

namespace OBROTRA.UserProcess
{
	public class XtraGridHandlerCustom : GridHandler 
	{
		public XtraGridHandlerCustom(GridView gridView) : base(gridView) { }

		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
            // The base handler runs first. KeyData must equal Delete exactly, so Shift+Delete or
            // Ctrl+Delete do nothing here, and the view must be in its normal state, so a Delete
            // typed into an open cell editor is not taken as a row delete.
            if (e.KeyData == Keys.Delete &&  View.State == GridState.Normal ) {
                View.DeleteRow(View.FocusedRowHandle);
            }
		}
	}
}
