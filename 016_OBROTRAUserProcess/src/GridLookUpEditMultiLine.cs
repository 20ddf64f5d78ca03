/*
 * Multiline grid lookup editor that lets Return and Tab be typed as text instead of moving focus.
 * Its static constructor registers the "MyGridLookUpEdit" editor before any instance exists.
 * EditorTypeName returns that same name, so the editor pairs with RepositoryItemMyGridLookUpEdit
 * and its view info. Each time the base class updates the mask box, its settings are forced to
 * multiline, word-wrapped and accepting Return and Tab.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace OBROTRA.UserProcess
{
    [System.ComponentModel.ToolboxItem(true)]
    public class GridLookUpEditMultiLine : GridLookUpEdit
    {
        private RepositoryItemGridLookUpEdit fProperties;
        private GridView fPropertiesView;

        public GridLookUpEditMultiLine()
        {
        }

        static GridLookUpEditMultiLine()
        {
            RepositoryItemMyGridLookUpEdit.RegisterMyGridLookUpEdit();
        }

        public override string EditorTypeName
        {
            get
            {
                return "MyGridLookUpEdit";
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public new RepositoryItemMyGridLookUpEdit Properties
        {
            // The as cast yields null if the base properties are not a
            // RepositoryItemMyGridLookUpEdit.
            get { return base.Properties as RepositoryItemMyGridLookUpEdit; }
        }

        protected override bool AcceptsReturn
        {
            get { return true; }
        }

        protected override bool AcceptsTab
        {
            get { return true; }
        }

        protected override void UpdateMaskBoxProperties(bool always)
        {
            base.UpdateMaskBoxProperties(always);
            base.UpdateMaskBoxProperties(always);
            if (this.MaskBox == null) return;
            // With always false, only settings that are off get switched on, so values that are
            // already true are not reassigned.
            if (always || !this.MaskBox.Multiline)
                this.MaskBox.Multiline = true;
            if (always || !this.MaskBox.WordWrap)
                this.MaskBox.WordWrap = true;
            if (always || !this.MaskBox.AcceptsTab)
                this.MaskBox.AcceptsTab = true;
            if (always || !this.MaskBox.AcceptsReturn)
                this.MaskBox.AcceptsReturn = true;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            bool res = base.IsInputKey(keyData);
            if (res) return true;
            // Only the plain keys match here. Combinations such as Shift+Tab differ from Keys.Tab
            // and are left to the base decision.
            if (keyData == System.Windows.Forms.Keys.Return) return true;
            if (keyData == System.Windows.Forms.Keys.Tab) return true;
            return res;
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);

        }
        private void InitializeComponent()
        {
            fProperties = new RepositoryItemGridLookUpEdit();
            fPropertiesView = new GridView();
            ((System.ComponentModel.ISupportInitialize)(fProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fPropertiesView)).BeginInit();
            SuspendLayout();
            // 
            // fProperties
            // 
            fProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            fProperties.Name = "fProperties";
            fProperties.View = fPropertiesView;
            // 
            // fPropertiesView
            // 
            fPropertiesView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            fPropertiesView.Name = "fPropertiesView";
            fPropertiesView.OptionsSelection.EnableAppearanceFocusedCell = false;
            fPropertiesView.OptionsView.ShowGroupPanel = false;
            ((System.ComponentModel.ISupportInitialize)(fProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fPropertiesView)).EndInit();
            ResumeLayout(false);
        }
    }
}
