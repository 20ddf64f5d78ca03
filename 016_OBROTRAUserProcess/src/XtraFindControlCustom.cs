/*
 * Replaces the grid's stock find panel contents with a single lookup combo. When it is built with
 * a view, the base find panel is set up first, and InitializeComponent then hides the text box and
 * the find, clear and close buttons by moving their layout items to the hidden list. It then
 * places FilterControl, a GridLookUpEditCombo whose dropdown uses its own grid view, as the only
 * visible layout item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Skins;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Controls;
using DevExpress.XtraGrid.Frames;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Dragging;
using DevExpress.Data;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data.Filtering;

namespace OBROTRA.UserProcess
{
    public class XtraFindControlCustom : DevExpress.XtraGrid.Controls.FindControl
    {
        /// <summary>
        /// Does not call InitializeComponent, so an instance made this way leaves FilterControl
        /// null.
        /// </summary>
        public XtraFindControlCustom()
        {
        }
        public XtraFindControlCustom(DevExpress.XtraGrid.Views.Base.ColumnView view, object properties) : base(view, properties)
        {
            // Runs after the base constructor because it reconfigures inherited members such as
            // teFind and layoutControl1, which must already exist.
            InitializeComponent();
        }

        #region Component Designer generated code

        public GridLookUpEditCombo FilterControl;

        private DevExpress.XtraGrid.Views.Grid.GridView gridLookUpEditCombo1View;

        private DevExpress.XtraLayout.LayoutControlItem lciFilter;
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.FilterControl = new OBROTRA.UserProcess.GridLookUpEditCombo();
            this.gridLookUpEditCombo1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lciFilter = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lciCloseButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teFind.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciFindButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciClearButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcGroupMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditCombo1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // btClear
            // 
            this.btClear.Location = new System.Drawing.Point(12, 92);
            this.btClear.Size = new System.Drawing.Size(350, 22);
            this.btClear.Visible = false;
            // 
            // lciCloseButton
            // 
            this.lciCloseButton.Size = new System.Drawing.Size(20, 24);
            this.lciCloseButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(12, 12);
            this.btClose.Size = new System.Drawing.Size(16, 20);
             
            // 
            // teFind
            // 
            this.teFind.Location = new System.Drawing.Point(32, 12);
            this.teFind.Size = new System.Drawing.Size(330, 20);
            this.teFind.Visible = false;
            // 
            // lciFind
            // 
            this.lciFind.Size = new System.Drawing.Size(334, 24);
            this.lciFind.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.FilterControl);
            this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciCloseButton,
            this.lciFind,
            this.lciFindButton,
            this.lciClearButton});
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(414, 38, 610, 903));
            this.layoutControl1.OptionsView.UseSkinIndents = false;
            this.layoutControl1.Size = new System.Drawing.Size(391, 70);
            this.layoutControl1.Controls.SetChildIndex(this.btClear, 0);
            this.layoutControl1.Controls.SetChildIndex(this.btFind, 0);
            this.layoutControl1.Controls.SetChildIndex(this.btClose, 0);
            this.layoutControl1.Controls.SetChildIndex(this.teFind, 0);
            this.layoutControl1.Controls.SetChildIndex(this.FilterControl, 0);
            // 
            // btFind
            // 
            this.btFind.Location = new System.Drawing.Point(12, 66);
            this.btFind.Size = new System.Drawing.Size(350, 22);
            this.btFind.Visible = false;
            // 
            // lciFindButton
            // 
            this.lciFindButton.Location = new System.Drawing.Point(0, 54);
            this.lciFindButton.Size = new System.Drawing.Size(354, 26);
            this.lciFindButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lciClearButton
            // 
            this.lciClearButton.Location = new System.Drawing.Point(0, 80);
            this.lciClearButton.Size = new System.Drawing.Size(354, 26);
            this.lciClearButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // lcGroupMain
            // 
            this.lcGroupMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciFilter});
            this.lcGroupMain.Name = "Root";
            this.lcGroupMain.OptionsItemText.TextToControlDistance = 5;
            this.lcGroupMain.Size = new System.Drawing.Size(374, 126);
            // 
            // FilterControl
            // 
            this.FilterControl.Location = new System.Drawing.Point(15, 39);
            this.FilterControl.Name = "FilterControl";
            this.FilterControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.FilterControl.Properties.IsBasicList = false;
            this.FilterControl.Properties.NullText = "";
            this.FilterControl.Properties.View = this.gridLookUpEditCombo1View;
            this.FilterControl.ShowAllButton = false;
            this.FilterControl.Size = new System.Drawing.Size(344, 20);
            this.FilterControl.StyleController = this.layoutControl1;
            this.FilterControl.TabIndex = 8;
            // 
            // gridLookUpEditCombo1View
            // 
            this.gridLookUpEditCombo1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridLookUpEditCombo1View.Name = "gridLookUpEditCombo1View";
            this.gridLookUpEditCombo1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridLookUpEditCombo1View.OptionsView.ShowGroupPanel = false;
            this.gridLookUpEditCombo1View.OptionsView.ShowIndicator = false;
            // 
            // lciFilter
            // 
            this.lciFilter.Control = this.FilterControl;
            this.lciFilter.Location = new System.Drawing.Point(0, 24);
            this.lciFilter.Name = "lciFilter";
            this.lciFilter.Size = new System.Drawing.Size(354, 30);
            this.lciFilter.TextSize = new System.Drawing.Size(0, 0);
            this.lciFilter.TextVisible = false;
            // 
            // XtraFindControlCustom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "XtraFindControlCustom";
            this.Size = new System.Drawing.Size(391, 70);
            ((System.ComponentModel.ISupportInitialize)(this.lciCloseButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teFind.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciFindButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciClearButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcGroupMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FilterControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEditCombo1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
