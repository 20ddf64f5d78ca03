/*
 * Provides a grid lookup editor with a searchable popup, together with its repository item.
 * GridLookUpEditCombo highlights matches anywhere in a cell. After the popup opens, it keeps only
 * rows whose display or value member contains the typed text, by setting a private filter on the
 * popup GridView through reflection. RepositoryItemGridLookUpEditCombo registers both types under
 * "GridLookUpEditCombo". When a DataSource is assigned, it applies lookup settings and hides all
 * columns except the display member.
 */
namespace OBROTRA.UserProcess
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Windows.Forms;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;

    [ToolboxItem(true)]
    public class GridLookUpEditCombo : GridLookUpEdit
    {
        private RepositoryItemGridLookUpEdit fProperties;
        private GridView fPropertiesView;

        public GridLookUpEditCombo()
        {
            base.Properties.View.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridLookUpEditCombo_DrawRowCell);
            this.Popup += new EventHandler(this.GridLookUpEditCombo_Popup);
        }

        /// <summary>
        /// Registration runs here, so the "GridLookUpEditCombo" name is registered before any
        /// instance exists.
        /// </summary>
        static GridLookUpEditCombo()
        {
            RepositoryItemGridLookUpEditCombo.RegisterGridLookUpEditCombo();
        }

        public override string EditorTypeName
        {
            get
            {
                return "GridLookUpEditCombo";
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemGridLookUpEditCombo Properties
        {
            get
            {
                return base.Properties as RepositoryItemGridLookUpEditCombo;
            }
        }

        private void GridLookUpEditCombo_DrawRowCell(Object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Errors while drawing, such as a sender that is not a GridView, are swallowed so
            // painting goes on.
            try
            {
                GridView view = sender as GridView;

                GridViewInfo info = (GridViewInfo)view.GetViewInfo();

                GridCellInfo cellInfo = info.GetGridCellInfo(e.RowHandle, e.Column);
                // Makes the matched-text highlight look for the typed text anywhere in the cell,
                // in line with the Contains filter.
                cellInfo.ViewInfo.MatchedStringUseContains = true;
                if ((cellInfo.State & GridRowCellState.Focused) == GridRowCellState.Focused)
                {
                    cellInfo.Appearance.BackColor = view.PaintAppearance.SelectedRow.BackColor;
                }
            }
            catch
            {
            }
        }

        private void GridLookUpEditCombo_Popup(object sender, EventArgs e)
        {
            MethodInvoker invoker = null;
            // BeginInvoke needs a window handle. Posting the call runs the filter only after the
            // current popup handling has returned.
            if (((Control)sender).IsHandleCreated)
            {
                if (invoker == null)
                {
                    invoker = delegate
                    {
                        this.GridLookUpEditCombo_FilterLookup(sender);
                    };
                }
                this.BeginInvoke(invoker);
            }
        }

        private void GridLookUpEditCombo_FilterLookup(object sender)
        {
            try
            {
                GridLookUpEdit editor = sender as GridLookUpEdit;

                GridView view = editor.Properties.View;

                // extraFilter and ApplyColumnsFilterEx are non-public GridView members. If either
                // is not found, the null FieldInfo or MethodInfo throws, and the catch leaves the
                // popup unfiltered.
                FieldInfo fi = view.GetType().GetField("extraFilter", BindingFlags.Instance | BindingFlags.NonPublic);

                // The filter joins DisplayMember Like %text% and ValueMember Like %text% with Or,
                // so typing "ab" keeps rows whose display or value member contains "ab".
                BinaryOperator filterByName = new BinaryOperator(Properties.DisplayMember, "%" + editor.AutoSearchText + "%", BinaryOperatorType.Like);

                BinaryOperator filterByCode = new BinaryOperator(Properties.ValueMember, "%" + editor.AutoSearchText + "%", BinaryOperatorType.Like);

                var sFilter = new GroupOperator(GroupOperatorType.Or, filterByName, filterByCode).ToString();

                fi.SetValue(view, sFilter);

                MethodInfo mi = view.GetType().GetMethod("ApplyColumnsFilterEx", BindingFlags.Instance | BindingFlags.NonPublic);

                mi.Invoke(view, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds, in designer style, a repository item with a Combo button and a row-focus
        /// GridView into fProperties and fPropertiesView.
        /// </summary>
        private void InitializeComponent()
        {
            this.fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.fPropertiesView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPropertiesView)).BeginInit();
            this.SuspendLayout();
            // 
            // fProperties
            // 
            this.fProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fProperties.Name = "fProperties";
            this.fProperties.View = this.fPropertiesView;
            // 
            // fPropertiesView
            // 
            this.fPropertiesView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.fPropertiesView.Name = "fPropertiesView";
            // 
            // GridLookUpEditCombo
            // 
            ((System.ComponentModel.ISupportInitialize)(this.fProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fPropertiesView)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// The attribute names RegisterGridLookUpEditCombo as the registration method for this
    /// repository item; the static constructor calls it too.
    /// </summary>
    [UserRepositoryItem("RegisterGridLookUpEditCombo")]
    public class RepositoryItemGridLookUpEditCombo : RepositoryItemGridLookUpEdit
    {
        static RepositoryItemGridLookUpEditCombo()
        {
            RegisterGridLookUpEditCombo();
        }

        public RepositoryItemGridLookUpEditCombo()
        {
            this.View.OptionsView.ShowIndicator = false;
        }

        public static void RegisterGridLookUpEditCombo()
        {
            // Ties the "GridLookUpEditCombo" name to the editor, this repository item,
            // GridLookUpEditComboBaseViewInfo and a ButtonEditPainter, with the lookup edit icon.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("GridLookUpEditCombo", typeof(GridLookUpEditCombo),
                typeof(RepositoryItemGridLookUpEditCombo), typeof(GridLookUpEditComboBaseViewInfo),
                new ButtonEditPainter(), true, EditImageIndexes.LookUpEdit, typeof(DevExpress.Accessibility.PopupEditAccessible)));
        }

        public override string EditorTypeName
        {
            get
            {
                return "GridLookUpEditCombo";
            }
        }

        /// <summary>
        /// Because this property is declared with new, its setup runs only when DataSource is set
        /// through a RepositoryItemGridLookUpEditCombo reference. Set through the base type, only
        /// the source is assigned.
        /// </summary>
        public new object DataSource 
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
                // Columns are generated first so that the loop below has columns to hide.
                this.PopulateViewColumns();
                this.ValidateOnEnterKey = true;
                this.TextEditStyle = TextEditStyles.Standard;
                this.View.OptionsView.ShowIndicator = false;
                this.View.OptionsView.ShowColumnHeaders = false;
                this.View.OptionsView.ShowAutoFilterRow = false;
                this.PopupFilterMode = PopupFilterMode.Contains;
                this.AutoComplete = true;
                this.ImmediatePopup = true;
                this.BestFitMode = BestFitMode.BestFitResizePopup;

                // DisplayMember must be set before DataSource for its column to stay visible.
                // Setting it afterwards does not show the column again.
                foreach (DevExpress.XtraGrid.Columns.GridColumn column in this.View.Columns)
                {
                    if (column.FieldName != this.DisplayMember)
                    {
                        column.Visible = false;
                    }
                }
            }
        }

        public override string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                base.DisplayMember = value;
            }
        }

        public override string ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                base.ValueMember = value;
            }
        }
    }
}
