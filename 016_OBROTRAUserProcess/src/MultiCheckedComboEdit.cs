/*
 * A popup editor whose dropdown is a grid with a check-mark column for picking several rows. The
 * chosen rows are held in SelectedItems. When the popup opens they are copied into the
 * GridCheckMarksSelection helper, and when it closes they are read back from it. After every
 * change GetDisplayText rebuilds the text shown in the box and stores the matching values in
 * SelectedEditValues. Row values come from ValueMember: a DataRowView is read by column name, and
 * any other item is read through reflection.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using OBROTRA.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// A control which consists of a text box where you can type and an panel with combination of check box and grid view where you can select/unselect items.
    /// </summary>
    public class MultiCheckedComboEdit : PopupContainerEdit
    {
        /// <summary>
        /// Created in InitGrid and placed inside the popup container in the constructor; disposed
        /// together with this editor.
        /// </summary>
        GridControl _grid;
        GridView _gridView;
        /// <summary>
        /// Check-mark helper whose SelectedItems list is swapped with _selectedItems when the popup
        /// opens and closes.
        /// </summary>
        GridCheckMarksSelection _selection;

        /// <summary>
        /// Created on first read of SelectedItems. It is replaced by the SelectedItems setter and
        /// by OnPopupClosed.
        /// </summary>
        IList _selectedItems;

        public GridView GridView
        {
            get { return _gridView; }
        }

        /// <summary>
        /// Set data source containing values to be displayed.
        /// </summary>
        public object DataSource
        {
            get
            {
                return _grid.DataSource;
            }
            set
            {
                _grid.DataSource = value;
            }
        }

        public IList SelectedItems
        {
            get
            {
                // Lazily created, so callers never get null unless null was assigned through the
                // setter.
                if (_selectedItems == null)
                {
                    _selectedItems = new List<object>();
                }

                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
            }

        }

        /// <summary>
        /// Get or set selected items values. It is a semicolon separated string
        /// </summary>
        public string SelectedEditValues { get; set; }

        /// <summary>
        /// The name of the DataSource property whose value will be displayed in the list
        /// </summary>
        public string DisplayMember { get; set; }

        /// <summary>
        /// The name of the DataSource property whose value will be used in as actual value of the selected
        /// </summary>
        public string ValueMember { get; set; }

        /// <summary>
        /// Get or set the selected items value
        /// </summary>
        public IList SelectedValues
        {
            // Reads ValueMember from each selected item, by column for DataRowView rows and by
            // reflection otherwise. Null values are left out.
            get
            {

                List<object> valuesSelected = new List<object>();

                object val;
                foreach (object item in SelectedItems)
                {
                    val = GetMemberValue(item);

                    if (val != null)
                    {
                        valuesSelected.Add(val);
                    }
                }

                return valuesSelected;
            }
            set
            {
                object val, currentVal;

                // Each incoming value is matched against every row of the data source. Matching
                // rows are added and nothing already selected is removed, so the call widens the
                // selection.
                foreach (object item in value)
                {
                    val = item;

                    // A DataTable is enumerated through its DefaultView so that each item is a
                    // DataRowView, which GetMemberValue reads by column name.
                    IEnumerable source = _grid.DataSource is DataTable ? (_grid.DataSource as DataTable).DefaultView : (IEnumerable)_grid.DataSource;
                    foreach (object item1 in source)
                    {
                        currentVal = GetMemberValue(item1);

                        // Values are compared by their string forms, so a boxed int 5 and a long 5
                        // both give "5" and match. If several rows give the same string, all of
                        // them are selected.
                        if (val.ToString() == currentVal.ToString())
                        {
                            //To avoid duplicates
                            if (!SelectedItems.Contains(item1))
                            {
                                SelectedItems.Add(item1);
                            }
                        }
                    }

                }

                //update display text
                Text = GetDisplayText();
            }
        }

        /// <summary>
        /// A DataRowView is indexed by the ValueMember column. Any other object must have a public
        /// property with that name, which is read by reflection.
        /// </summary>
        private object GetMemberValue(object item)
        {
            DataRowView rowView = item as DataRowView;
            if (rowView != null)
                return rowView[ValueMember];
            return item.GetType().GetProperty(ValueMember).GetValue(item, null);
        }

        /// <summary>
        /// Applies only to columns that exist when it is set. Columns added later by
        /// AddReadOnlyColumn use Contains.
        /// </summary>
        public AutoFilterCondition AutoFilterCondition
        {
            set
            {
                foreach (var col in _gridView.Columns)
                {
                    ((GridColumn)col).OptionsFilter.AutoFilterCondition = (AutoFilterCondition)value;
                }
            }
        }

        /// <summary>
        /// The grid must exist before it can be hosted in the popup container. The initial text is
        /// built from an empty selection.
        /// </summary>
        public MultiCheckedComboEdit()
        {
            InitGrid();

            PopupContainerControl itemTextAutoFill = new PopupContainerControl();
            itemTextAutoFill.Controls.Add(_grid);
            base.Properties.PopupControl = itemTextAutoFill;
            this.Text = GetDisplayText();
        }

        /// <summary>
        /// Builds the dropdown grid with the auto filter row on, and the group panel, indicator and
        /// filter panel hidden.
        /// </summary>
        void InitGrid()
        {
            // Create a grid.
            _grid = new GridControl();
            _gridView = new GridView();
            _grid.Dock = System.Windows.Forms.DockStyle.Fill;
            _grid.EmbeddedNavigator.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            _grid.Location = new System.Drawing.Point(0, 0);
            _grid.MainView = _gridView;
            _grid.Name = "_grid";
            _grid.TabIndex = 0;
            _grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this._gridView });

            _gridView.GridControl = _grid;
            _gridView.Name = "_gridView";
            _gridView.OptionsDetail.EnableMasterViewMode = false;
            _gridView.OptionsView.ShowAutoFilterRow = true;
            _gridView.OptionsView.ShowGroupPanel = false;
            _gridView.OptionsView.ShowIndicator = false;
            _gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            // No column has been added before this point, so Columns[0] below is the column
            // created by the GridCheckMarksSelection helper.
            _selection = new GridCheckMarksSelection(_gridView);

            // Keeps the check-mark column narrow and fixed, and excludes it from filtering.
            _gridView.Columns[0].MaxWidth = 30;
            _gridView.Columns[0].OptionsColumn.FixedWidth = true;
            _gridView.Columns[0].OptionsFilter.AllowAutoFilter = false;
            _gridView.Columns[0].OptionsFilter.AllowFilter = false;
        }

        /// <summary>
        /// The helper's list becomes the selection for every close mode, and the text is then
        /// refreshed to match.
        /// </summary>
        protected override void OnPopupClosed(PopupCloseMode closeMode)
        {
            base.OnPopupClosed(closeMode);
            SelectedItems = _selection.SelectedItems;
            this.Text = GetDisplayText();
        }

        protected override void OnPopupShown()
        {
            base.OnPopupShown();
            // Pushed in before the user sees the grid, so the check marks reflect selections made
            // in code through SelectValue, SelectAll or SelectedValues.
            _selection.SelectedItems = SelectedItems;
        }

        protected override void OnLoaded()
        {
            // In design mode both base.OnLoaded and the popup sizing are skipped.
            if (this.IsInDesignMode())
                return;
            base.OnLoaded();
            ((RepositoryItemPopupBase)base.Properties).PopupFormSize = new System.Drawing.Size(300, 250);
        }

        /// <summary>
        /// The grid is disposed after the base class. The IsDisposed check skips it if it was
        /// already disposed during base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!_grid.IsDisposed)
                _grid.Dispose();
        }

        /// <summary>
        /// Builds two semicolon-joined strings from the selected rows. For example, rows (Name "A",
        /// Id 1) and (Name "B", Id 2) give the display text "A;B" and SelectedEditValues "1;2". The
        /// foreach casts each item to DataRowView, so the selection must hold DataRowView rows
        /// here.
        /// </summary>
        string GetDisplayText()
        {
            StringBuilder stringBuilderDis = new StringBuilder();

            StringBuilder stringBuilderVal = new StringBuilder();

            foreach (DataRowView item in SelectedItems)
            {
                if (item != null)
                {
                    var displayVal = item[DisplayMember];
                    var val = item[ValueMember];

                    if (displayVal != null)
                    {
                        // A separator is added only when the builder already has text, so the
                        // result has no leading ";".
                        if (stringBuilderDis.Length != 0)
                        {
                            stringBuilderDis.Append(";");
                        }
                        stringBuilderDis.Append(displayVal.ToString());
                    }

                    if (stringBuilderVal != null)
                    {
                        if (stringBuilderVal.Length != 0)
                        {
                            stringBuilderVal.Append(";");
                        }
                        stringBuilderVal.Append(val.ToString());
                    }
                }
            }

            // SelectedEditValues is set here as a side effect, so it is only current after
            // GetDisplayText has run.
            SelectedEditValues = stringBuilderVal.ToString();

            return stringBuilderDis.ToString();
        }

        /// <summary>
        /// Add new readonly column to grid
        /// </summary>
        /// <param name="fieldName">Database field name of the column</param>
        /// <param name="caption">Caption of the column</param>
        public void AddReadOnlyColumn(string fieldName, string caption)
        {
            // The current column count becomes the visible index, so the column is appended after
            // the existing ones.
            int colIndex = _gridView.Columns.Count;
            // The caption is passed to DBUtils.GetResourceString as both arguments.
            GridColumn col = new GridColumn() { FieldName = fieldName, Caption = DBUtils.GetResourceString(caption, caption), Visible = true, VisibleIndex = colIndex };
            col.OptionsColumn.AllowEdit = false; //setting as readonly
            col.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;

            _gridView.Columns.Add(col);
        }

        /// <summary>
        /// Select all items
        /// </summary>
        public void SelectAll()
        {
            // A DataTable source is read through its DefaultView so that the rows added are the
            // same DataRowView kind that GetDisplayText expects.
            IEnumerable collection = null;
            if (_grid.DataSource is DataTable)
                collection = (_grid.DataSource as DataTable).DefaultView;
            else
                collection = (IEnumerable)_grid.DataSource;

            foreach (var itemView in collection)
            {
                // Contains prevents the same row object from being added twice when SelectAll is
                // called repeatedly.
                if (!SelectedItems.Contains(itemView))
                {
                    SelectedItems.Add(itemView);
                }
            }
            this.Text = GetDisplayText();
        }

        /// <summary>
        /// select item by it's value
        /// </summary>
        /// <param name="value"></param>
        public void SelectValue(string value)
        {
            // Matches on the ValueMember column using Converter.ToStr strings. The source must
            // enumerate DataRowView items.
            IEnumerable collection = null;
            if (_grid.DataSource is DataTable)
                collection = (_grid.DataSource as DataTable).DefaultView;
            else
                collection = (IEnumerable)_grid.DataSource;

            foreach (DataRowView itemView in collection)
            {
                if (Converter.ToStr(value) == Converter.ToStr(itemView[ValueMember]))
                {
                    //Check if already exist
                    if (!SelectedItems.Cast<DataRowView>().ToList().Exists(r => Converter.ToStr(r[ValueMember]) == Converter.ToStr(value)))
                    {
                        SelectedItems.Add(itemView);
                    }
                }
            }
            this.Text = GetDisplayText();
        }

        /// <summary>
        /// Empty all selected items
        /// </summary>
        public void RemoveAll()
        {
            // Copies the items first because removing from the list being enumerated would throw.
            // The display text is refreshed afterwards.
            List<DataRowView> lstSelectedItems = SelectedItems.Cast<DataRowView>().ToList();

            if (lstSelectedItems != null)
            {
                foreach (var item in lstSelectedItems)
                {
                    SelectedItems.Remove(item);
                }
            }
            this.Text = GetDisplayText();
        }
    }
}
