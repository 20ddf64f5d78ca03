// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid on a plain DataGridView: it binds a DataTable,
// DataView, DataSet or BindingSource (or any list) through its own DataView, shows band 0's columns as the
// layout sets them (hidden, width, caption, position, format, colour, alignment, activation), filters rows
// with the band's column filters (and, with FilterUIType.FilterRow, a row of filter boxes above the
// columns), exposes all rows and cells, and raises InitializeLayout, BeforeCellUpdate, AfterCellUpdate and
// FilterRow as the grid does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public enum UltraGridAction { ExitEditMode, EnterEditMode, BelowRow, AboveRow, NextRow, PrevRow, FirstRowInGrid, LastRowInGrid }

    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
    public delegate void FilterRowEventHandler(object sender, FilterRowEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }

    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) { Cell = cell; NewValue = newValue; }
        public UltraGridCell Cell { get; }
        public object NewValue { get; }
    }

    public class FilterRowEventArgs : EventArgs
    {
        public FilterRowEventArgs(UltraGridRow row, bool rowFilteredOut) { Row = row; RowFilteredOut = rowFilteredOut; }
        public UltraGridRow Row { get; }
        public bool RowFilteredOut { get; }
    }

    /// <summary>The grid library's built-in texts, replaceable by the application.</summary>
    public static class Resources
    {
        public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
    }

    public class UltraGrid : Control, ISupportInitialize
    {
        /// <summary>A DataGridView where Enter ends the edit without moving, as in UltraGrid.</summary>
        private class GridView : DataGridView
        {
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if ((keyData & Keys.KeyCode) == Keys.Enter) { EndEdit(); return true; }
                return base.ProcessDialogKey(keyData);
            }
            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter) { EndEdit(); return true; }
                return base.ProcessDataGridViewKey(e);
            }
        }

        private readonly GridView view = new GridView();
        private readonly Panel filterStrip = new Panel { Dock = DockStyle.Top, Height = 22, Visible = false };
        private readonly Dictionary<string, TextBox> filterBoxes = new Dictionary<string, TextBox>();
        private readonly Dictionary<object, UltraGridRow> rows = new Dictionary<object, UltraGridRow>();
        private object dataSource;
        private DataTable table;
        private DataView dataView;
        private string baseFilter;
        private HashSet<object> filteredIn;
        private bool typingFilter;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
            view.Dock = DockStyle.Fill;
            view.AllowUserToAddRows = false;
            view.AllowUserToDeleteRows = false;
            view.BackgroundColor = SystemColors.Window;
            Controls.Add(view);
            Controls.Add(filterStrip);
            view.CellValidating += View_CellValidating;
            view.CellValueChanged += (s, e) => { if (e.RowIndex >= 0) AfterCellUpdate?.Invoke(this, new CellEventArgs(CellAt(e.RowIndex, e.ColumnIndex))); };
            view.DataBindingComplete += (s, e) => ApplyLayout();
            view.ColumnWidthChanged += (s, e) => PlaceFilterBoxes();
            view.Scroll += (s, e) => PlaceFilterBoxes();
            view.SizeChanged += (s, e) => PlaceFilterBoxes();
            view.KeyUp += (s, e) => OnKeyUp(e);
            view.EditingControlShowing += (s, e) => { e.Control.KeyUp -= EditingControl_KeyUp; e.Control.KeyUp += EditingControl_KeyUp; };
            view.MouseUp += (s, e) =>
            {
                Point p = PointToClient(view.PointToScreen(e.Location));
                OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            };
            view.DataError += (s, e) =>
            {
                e.ThrowException = false;
                MessageBox.Show(this, e.Exception?.Message, Resources.Customizer.GetCustomizedString("DataErrorMessageTitle") ?? "Data Error");
            };
        }

        internal DataGridView View => view;

        private void EditingControl_KeyUp(object sender, KeyEventArgs e) => OnKeyUp(e);

        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get; }
        public bool SyncWithCurrencyManager { get; set; } = true;
        public GridKeyActionMappings KeyActionMappings { get; } = new GridKeyActionMappings();

        public event InitializeLayoutEventHandler InitializeLayout;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CellEventHandler AfterCellUpdate;
        public event FilterRowEventHandler FilterRow;

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; Bind(); }
        }

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() => view.SuspendLayout();
        public void EndUpdate() { view.ResumeLayout(); view.Invalidate(); }

        private void Bind()
        {
            rows.Clear();
            filteredIn = null;
            table = ResolveTable(dataSource, null, out baseFilter);
            dataView = table == null ? null : new DataView(table, baseFilter, null, DataViewRowState.CurrentRows);
            if (dataView != null) dataView.ListChanged += (s, e) => filteredIn = null;
            view.DataSource = (object)dataView ?? dataSource;

            UltraGridBand band = DisplayLayout.Bands[0];
            band.Columns.Clear();
            band.ColumnFilters.Reset();
            if (dataSource != null)
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties((object)dataView ?? dataSource))
                {
                    DataColumn dc = table?.Columns[p.Name];
                    band.Columns.Add(p.Name, dc?.Caption ?? p.DisplayName, p.PropertyType);
                }
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            ApplyLayout();
            ApplyFilters();
        }

        private static DataTable ResolveTable(object source, string member, out string filter)
        {
            filter = null;
            switch (source)
            {
                case DataTable t: return t;
                case DataView v: filter = v.RowFilter; return v.Table;
                case DataSet s: return s.Tables.Count == 0 ? null : string.IsNullOrEmpty(member) ? s.Tables[0] : s.Tables[member];
                case BindingSource b:
                    DataTable inner = ResolveTable(b.DataSource, b.DataMember, out filter);
                    if (!string.IsNullOrEmpty(b.Filter)) filter = b.Filter;
                    return inner;
                default: return null;
            }
        }

        internal void ApplyLayout()
        {
            UltraGridOverride o = DisplayLayout.Override;
            view.ReadOnly = o.AllowUpdate == DefaultableBoolean.False;
            view.RowHeadersVisible = o.RowSelectors != DefaultableBoolean.False;
            view.ColumnHeadersVisible = DisplayLayout.Bands[0].ColHeadersVisible;
            filterStrip.Visible = o.FilterUIType == FilterUIType.FilterRow;
            foreach (UltraGridColumn c in DisplayLayout.Bands[0].Columns) ApplyColumn(c);
            PlaceFilterBoxes();
        }

        private DataGridViewColumn ViewColumn(UltraGridColumn c) =>
            view.Columns.Cast<DataGridViewColumn>().FirstOrDefault(v => string.Equals(v.DataPropertyName, c.Key, StringComparison.OrdinalIgnoreCase));

        internal void ApplyColumn(UltraGridColumn c)
        {
            DataGridViewColumn v = ViewColumn(c);
            if (v == null) return;
            v.Visible = !c.Hidden;
            v.Width = Math.Max(c.Width, v.MinimumWidth);
            v.HeaderText = c.Header.Caption ?? c.Key;
            v.DisplayIndex = Math.Max(0, Math.Min(c.Header.VisiblePosition, view.Columns.Count - 1));
            v.DefaultCellStyle.Format = c.Format;
            v.DefaultCellStyle.BackColor = c.CellAppearance.BackColor;
            v.DefaultCellStyle.ForeColor = c.CellActivation == Activation.Disabled ? SystemColors.GrayText : c.CellAppearance.ForeColor;
            v.DefaultCellStyle.Alignment = c.CellAppearance.ContentAlignment;
            bool readOnlySource = table != null && table.Columns.Contains(c.Key) && table.Columns[c.Key].ReadOnly;
            if (!view.ReadOnly) v.ReadOnly = readOnlySource || c.CellActivation != Activation.AllowEdit;
        }

        internal void ApplyFilters()
        {
            if (dataView == null) return;
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(baseFilter)) parts.Add("(" + baseFilter + ")");
            foreach (ColumnFilter f in DisplayLayout.Bands[0].ColumnFilters)
                if (f.FilterConditions.Count > 0)
                    parts.Add("(" + string.Join(f.LogicalOperator == FilterLogicalOperator.Or ? " OR " : " AND ",
                        f.FilterConditions.Select(c => Expression(f.Column, c))) + ")");
            dataView.RowFilter = string.Join(" AND ", parts);
            filteredIn = null;
            if (!typingFilter)
                foreach (var box in filterBoxes)
                {
                    ColumnFilter f = DisplayLayout.Bands[0].ColumnFilters.Find(box.Key);
                    box.Value.Text = f != null && f.FilterConditions.Count == 1 ? Convert.ToString(f.FilterConditions[0].CompareValue) : "";
                }
            if (FilterRow != null)
                foreach (UltraGridRow row in Rows.ToList())
                    FilterRow(this, new FilterRowEventArgs(row, row.IsFilteredOut));
        }

        /// <summary>One filter condition as a DataView row filter expression (case-insensitive, as the grid's).</summary>
        private static string Expression(UltraGridColumn column, FilterCondition c)
        {
            string field = "[" + column.Key.Replace("]", "\\]") + "]";
            string text = "ISNULL(CONVERT(" + field + ", 'System.String'), '')";
            string value = Convert.ToString(c.CompareValue, CultureInfo.InvariantCulture) ?? "";
            string quoted = "'" + value.Replace("'", "''") + "'";
            string like = value.Replace("[", "[[]").Replace("]", "[]]").Replace("*", "[*]").Replace("%", "[%]").Replace("'", "''");
            Type t = column.DataType;
            bool numeric = c.CompareValue is IConvertible && !(c.CompareValue is string) && !(c.CompareValue is DBNull)
                           && t != null && (t.IsPrimitive && t != typeof(bool) && t != typeof(char) || t == typeof(decimal));
            string lhs = numeric ? field : text, rhs = numeric ? value : quoted;
            switch (c.ComparisionOperator)
            {
                case FilterComparisionOperator.NotEquals: return lhs + " <> " + rhs;
                case FilterComparisionOperator.LessThan: return lhs + " < " + rhs;
                case FilterComparisionOperator.LessThanOrEqualTo: return lhs + " <= " + rhs;
                case FilterComparisionOperator.GreaterThan: return lhs + " > " + rhs;
                case FilterComparisionOperator.GreaterThanOrEqualTo: return lhs + " >= " + rhs;
                case FilterComparisionOperator.Like: return text + " LIKE " + quoted;
                case FilterComparisionOperator.NotLike: return "NOT (" + text + " LIKE " + quoted + ")";
                case FilterComparisionOperator.StartsWith: return text + " LIKE '" + like + "%'";
                case FilterComparisionOperator.DoesNotStartWith: return "NOT (" + text + " LIKE '" + like + "%')";
                case FilterComparisionOperator.EndsWith: return text + " LIKE '%" + like + "'";
                case FilterComparisionOperator.DoesNotEndWith: return "NOT (" + text + " LIKE '%" + like + "')";
                case FilterComparisionOperator.Contains: return text + " LIKE '%" + like + "%'";
                case FilterComparisionOperator.DoesNotContain: return "NOT (" + text + " LIKE '%" + like + "%')";
                default: return lhs + " = " + rhs;
            }
        }

        /// <summary>Keeps one filter box above each shown column; typing in it filters that column.</summary>
        private void PlaceFilterBoxes()
        {
            if (!filterStrip.Visible) return;
            foreach (UltraGridColumn c in DisplayLayout.Bands[0].Columns)
            {
                DataGridViewColumn v = ViewColumn(c);
                Rectangle r = v == null || !v.Visible ? Rectangle.Empty : view.GetColumnDisplayRectangle(v.Index, false);
                if (!filterBoxes.TryGetValue(c.Key, out TextBox box))
                {
                    if (r.Width == 0) continue;
                    filterBoxes[c.Key] = box = new TextBox { Tag = c.Key, BackColor = DisplayLayout.Override.FilterRowAppearance.BackColor.IsEmpty ? SystemColors.Window : DisplayLayout.Override.FilterRowAppearance.BackColor };
                    box.TextChanged += FilterBox_TextChanged;
                    filterStrip.Controls.Add(box);
                }
                box.Visible = r.Width > 0;
                box.SetBounds(r.X, 0, r.Width, filterStrip.Height);
            }
        }

        private void FilterBox_TextChanged(object sender, EventArgs e)
        {
            var box = (TextBox)sender;
            ColumnFilter f = DisplayLayout.Bands[0].ColumnFilters[(string)box.Tag];
            FilterOperatorDefaultValue op = DisplayLayout.Override.FilterOperatorDefaultValue;
            typingFilter = true;
            try
            {
                f.FilterConditions.ClearSilently();
                if (box.Text.Length > 0)
                    f.FilterConditions.Add(op == FilterOperatorDefaultValue.Default ? FilterComparisionOperator.StartsWith
                        : (FilterComparisionOperator)Enum.Parse(typeof(FilterComparisionOperator), op.ToString()), box.Text);
                else
                    ApplyFilters();
            }
            finally { typingFilter = false; }
        }

        // ---- rows and cells ----

        internal IEnumerable<object> AllItems()
        {
            if (table != null)
                return table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached);
            return dataSource == null ? Enumerable.Empty<object>() : ListBindingHelper.GetList(dataSource) is IList l ? l.Cast<object>() : Enumerable.Empty<object>();
        }

        internal IEnumerable<object> FilteredItems() =>
            dataView != null ? dataView.Cast<DataRowView>().Select(v => (object)v.Row) : AllItems();

        internal bool IsFilteredOut(object item)
        {
            if (dataView == null) return false;
            if (filteredIn == null) filteredIn = new HashSet<object>(FilteredItems());
            return !filteredIn.Contains(item);
        }

        internal UltraGridRow RowFor(object item)
        {
            if (item is DataRowView drv) item = drv.Row;
            if (!rows.TryGetValue(item, out UltraGridRow row))
                rows[item] = row = new UltraGridRow(this, DisplayLayout.Bands[0], item);
            return row;
        }

        internal object ListObjectOf(object item) =>
            item is DataRow r && dataView != null ? dataView.Cast<DataRowView>().FirstOrDefault(v => v.Row == r) ?? (object)r : item;

        internal object GetValue(UltraGridCell cell)
        {
            if (!cell.Column.IsBound) return cell.UnboundValue;
            if (cell.Row.Item is DataRow r) return r[cell.Column.Key];
            return TypeDescriptor.GetProperties(cell.Row.Item)[cell.Column.Key]?.GetValue(cell.Row.Item);
        }

        /// <summary>Writes a cell's value to its row, raising BeforeCellUpdate and AfterCellUpdate.</summary>
        internal void SetValue(UltraGridCell cell, object value)
        {
            var before = new BeforeCellUpdateEventArgs(cell, value);
            BeforeCellUpdate?.Invoke(this, before);
            if (before.Cancel) return;
            if (!cell.Column.IsBound) cell.UnboundValue = value;
            else if (cell.Row.Item is DataRow r) r[cell.Column.Key] = value ?? DBNull.Value;
            else TypeDescriptor.GetProperties(cell.Row.Item)[cell.Column.Key]?.SetValue(cell.Row.Item, value);
            AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
        }

        private UltraGridCell CellAt(int rowIndex, int columnIndex)
        {
            DataGridViewRow vr = view.Rows[rowIndex];
            UltraGridColumn column = DisplayLayout.Bands[0].Columns[view.Columns[columnIndex].DataPropertyName];
            return vr.DataBoundItem == null ? null : RowFor(vr.DataBoundItem).Cells[column];
        }

        internal UltraGridCell CellFromPoint(Point point)
        {
            Point p = view.PointToClient(PointToScreen(point));
            DataGridView.HitTestInfo hit = view.HitTest(p.X, p.Y);
            return hit.Type == DataGridViewHitTestType.Cell && hit.RowIndex >= 0 ? CellAt(hit.RowIndex, hit.ColumnIndex) : null;
        }

        private int ViewRowIndex(UltraGridRow row)
        {
            for (int i = 0; i < view.Rows.Count; i++)
            {
                object item = view.Rows[i].DataBoundItem;
                if (item == row.Item || item is DataRowView v && v.Row == row.Item) return i;
            }
            return -1;
        }

        internal bool IsSelected(UltraGridRow row) { int i = ViewRowIndex(row); return i >= 0 && view.Rows[i].Selected; }
        internal void Select(UltraGridRow row, bool selected)
        {
            int i = ViewRowIndex(row);
            if (i < 0) return;
            if (selected && !view.MultiSelect) view.ClearSelection();
            view.Rows[i].Selected = selected;
            DataGridViewColumn c = FirstShownColumn();
            if (selected && c != null) view.CurrentCell = view[c.Index, i];
        }

        private DataGridViewColumn FirstShownColumn() =>
            view.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();

        internal int IndexOf(UltraGridRow row) => AllItems().ToList().IndexOf(row.Item);

        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!view.IsCurrentCellInEditMode || e.RowIndex < 0) return;
            if (Equals(e.FormattedValue, view[e.ColumnIndex, e.RowIndex].FormattedValue)) return;
            var args = new BeforeCellUpdateEventArgs(CellAt(e.RowIndex, e.ColumnIndex), e.FormattedValue);
            BeforeCellUpdate?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        public UltraGridCell ActiveCell
        {
            get => view.CurrentCell == null || view.CurrentCell.RowIndex < 0 ? null : CellAt(view.CurrentCell.RowIndex, view.CurrentCell.ColumnIndex);
            set
            {
                if (value == null) { view.CurrentCell = null; return; }
                int i = ViewRowIndex(value.Row);
                DataGridViewColumn c = ViewColumn(value.Column);
                if (i >= 0 && c != null && c.Visible) view.CurrentCell = view[c.Index, i];
            }
        }

        public UltraGridRow ActiveRow
        {
            get => view.CurrentRow?.DataBoundItem == null ? null : RowFor(view.CurrentRow.DataBoundItem);
            set
            {
                int i = value == null ? -1 : ViewRowIndex(value);
                DataGridViewColumn c = FirstShownColumn();
                if (i >= 0 && c != null) view.CurrentCell = view[c.Index, i];
            }
        }

        public bool PerformAction(UltraGridAction action) => PerformAction(action, false, false);

        public bool PerformAction(UltraGridAction action, bool shiftKeyDown, bool ctlKeyDown)
        {
            DataGridViewCell current = view.CurrentCell;
            int step = 0;
            switch (action)
            {
                case UltraGridAction.ExitEditMode:
                    if (!view.IsCurrentCellInEditMode) return false;
                    view.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    return view.EndEdit();
                case UltraGridAction.EnterEditMode: return current != null && view.BeginEdit(true);
                case UltraGridAction.BelowRow: case UltraGridAction.NextRow: step = 1; break;
                case UltraGridAction.AboveRow: case UltraGridAction.PrevRow: step = -1; break;
                case UltraGridAction.FirstRowInGrid: step = -view.Rows.Count; break;
                case UltraGridAction.LastRowInGrid: step = view.Rows.Count; break;
                default: return false;
            }
            if (current == null || view.Rows.Count == 0) return false;
            int row = Math.Max(0, Math.Min(view.Rows.Count - 1, current.RowIndex + step));
            if (row == current.RowIndex) return false;
            view.CurrentCell = view[current.ColumnIndex, row];
            return true;
        }

        /// <summary>Ends the cell edit and commits the edited row to the data source.</summary>
        public void UpdateData()
        {
            PerformAction(UltraGridAction.ExitEditMode);
            if (view.DataSource != null && view.BindingContext != null)
                view.BindingContext[view.DataSource, view.DataMember].EndCurrentEdit();
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid grid;
        internal RowsCollection(UltraGrid grid) { this.grid = grid; }

        public int Count => grid.AllItems().Count();
        public UltraGridRow this[int index] => grid.RowFor(grid.AllItems().ElementAt(index));
        public int VisibleRowCount => grid.FilteredItems().Count();
        public bool IsGroupByRows => false;
        public UltraGridBand Band => grid.DisplayLayout.Bands[0];
        public UltraGridRow[] GetFilteredInNonGroupByRows() => grid.FilteredItems().Select(grid.RowFor).ToArray();
        public IEnumerator<UltraGridRow> GetEnumerator() => grid.AllItems().Select(grid.RowFor).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridRow
    {
        private readonly UltraGrid grid;
        internal readonly object Item;
        internal UltraGridRow(UltraGrid grid, UltraGridBand band, object item)
        {
            this.grid = grid;
            Band = band;
            Item = item;
            Cells = new CellsCollection(this);
        }

        public UltraGridBand Band { get; }
        public CellsCollection Cells { get; }
        public bool IsDataRow => true;
        public int Index => grid.IndexOf(this);
        public ChildBandsCollection ChildBands { get; } = new ChildBandsCollection();
        public bool IsFilteredOut => grid.IsFilteredOut(Item);
        public object ListObject => grid.ListObjectOf(Item);
        public bool Selected { get => grid.IsSelected(this); set => grid.Select(this, value); }
        public object GetCellValue(UltraGridColumn column) => Cells[column].Value;
        public bool Update() { grid.UpdateData(); return true; }
        internal UltraGrid Grid => grid;
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { this.row = row; }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (!cells.TryGetValue(column, out UltraGridCell c)) cells[column] = c = new UltraGridCell(row, column);
                return c;
            }
        }
        public UltraGridCell this[string key] => this[row.Band.Columns[key]];
        public UltraGridCell this[int index] => this[row.Band.Columns[index]];
        public int Count => row.Band.Columns.Count;
        public IEnumerator<UltraGridCell> GetEnumerator() => row.Band.Columns.Select(c => this[c]).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public bool Hidden => Column.Hidden;
        internal object UnboundValue;
        public Activation Activation { get; set; }
        public object Value { get => Row.Grid.GetValue(this); set => Row.Grid.SetValue(this, value); }
        public string Text => Value is IFormattable f ? f.ToString(Column.Format, CultureInfo.CurrentCulture) : Convert.ToString(Value);
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>A grid shown as a drop-down list: whole rows are selected, one at a time.</summary>
    public class UltraDropDown : UltraGrid
    {
        public UltraDropDown()
        {
            View.MultiSelect = false;
            View.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            View.ReadOnly = true;
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.KeyPress += (s, e) => OnKeyPress(e);
        }

        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public System.Drawing.Size PreferredDropDownSize { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public UltraGridRow SelectedRow
        {
            get => View.SelectedRows.Count == 0 || View.SelectedRows[0].DataBoundItem == null ? null : RowFor(View.SelectedRows[0].DataBoundItem);
            set { if (value == null) View.ClearSelection(); else value.Selected = true; }
        }
    }
}
