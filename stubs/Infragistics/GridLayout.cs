// Stand-in for Infragistics.Win.UltraWinGrid layout objects: the layout, its override settings, bands,
// columns with their headers, and column filters. Settings that change what the grid shows are applied to
// the DataGridView behind UltraGrid (see Grid.cs); the purely visual ones are kept as given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, NoEdit, Disabled }
    public enum AllowAddNew { Default, No }
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum CellClickAction { Default, RowSelect, EditAndSelectText }
    public enum CellHottrackInvalidationStyle { Default, Always, Band }
    public enum ExcludeFromColumnChooser { Default, True }
    public enum FilterComparisionOperator { Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like, NotLike, StartsWith, DoesNotStartWith, EndsWith, DoesNotEndWith, Contains, DoesNotContain }
    public enum FilterLogicalOperator { And, Or }
    public enum FilterOperandStyle { Default, Combo, DropDownList }
    public enum FilterOperatorDefaultValue { Default, Contains }
    public enum FilterUIType { Default, FilterRow }
    public enum HeaderClickAction { Default, SortMulti }
    public enum RowSelectorHeaderStyle { Default, ColumnChooserButton }
    public enum RowSelectorNumberStyle { Default, RowIndex }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum ScrollStyle { Deferred, Immediate }
    public enum Scrollbars { Default, Both }
    public enum ShowExpansionIndicator { Default, Never }
    [Flags] public enum SpecialRowSeparator { Default = 0, FilterRow = 2, TemplateAddRow = 4 }
    public enum ViewStyleBand { Vertical, OutlookGroupBy }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public class UltraGridOverride
    {
        private readonly UltraGridLayout layout;
        private DefaultableBoolean allowUpdate, rowSelectors;
        private FilterUIType filterUIType;
        internal UltraGridOverride(UltraGridLayout layout) { this.layout = layout; }

        public DefaultableBoolean AllowUpdate { get => allowUpdate; set { allowUpdate = value; layout.Changed(); } }
        public DefaultableBoolean AllowDelete { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean RowSelectors { get => rowSelectors; set { rowSelectors = value; layout.Changed(); } }
        public FilterUIType FilterUIType { get => filterUIType; set { filterUIType = value; layout.Changed(); } }
        public FilterOperatorDefaultValue FilterOperatorDefaultValue { get; set; }
        public FilterOperandStyle FilterOperandStyle { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public SpecialRowSeparator SpecialRowSeparator { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public int CellPadding { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public Appearance SpecialRowSeparatorAppearance { get; set; } = new Appearance();
        public Appearance FilterRowAppearance { get; set; } = new Appearance();
    }

    public class UltraGridLayout
    {
        internal readonly UltraGrid Grid;
        internal UltraGridLayout(UltraGrid grid)
        {
            Grid = grid;
            Override = new UltraGridOverride(this);
            Bands = new BandsCollection(this);
        }

        internal void Changed() => Grid?.ApplyLayout();

        public BandsCollection Bands { get; }
        public UltraGridOverride Override { get; }
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public int MaxBandDepth { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public CellHottrackInvalidationStyle CellHottrackInvalidationStyle { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public RowsCollection Rows => Grid.Rows;
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();

        /// <summary>The grid's main element: finds the cell under a point of the grid.</summary>
        public UIElement UIElement => new UIElementHitTester(Grid);
    }

    internal class UIElementHitTester : UIElement
    {
        private readonly UltraGrid grid;
        internal UIElementHitTester(UltraGrid grid) : base(grid) { this.grid = grid; }
        public override UIElement ElementFromPoint(Point point) => new UIElement(grid.CellFromPoint(point));
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();
        internal BandsCollection(UltraGridLayout layout) { bands.Add(new UltraGridBand(layout, "Band 0")); }
        public UltraGridBand this[int index] => bands[index];
        public int Count => bands.Count;
        public IEnumerator<UltraGridBand> GetEnumerator() => bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridBand : KeyedSubObjectBase
    {
        public UltraGridLayout Layout { get; }
        private bool colHeadersVisible = true;
        internal UltraGridBand(UltraGridLayout layout, string key)
        {
            Layout = layout;
            Key = key;
            Columns = new ColumnsCollection(this);
            ColumnFilters = new ColumnFiltersCollection(this);
        }

        public ColumnsCollection Columns { get; }
        public ColumnFiltersCollection ColumnFilters { get; }
        public SummarySettingsCollection Summaries { get; } = new SummarySettingsCollection();
        public bool ColHeadersVisible { get => colHeadersVisible; set { colHeadersVisible = value; Layout.Changed(); } }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();
        internal ColumnsCollection(UltraGridBand band) { this.band = band; }

        public UltraGridColumn this[int index] => columns[index];
        public UltraGridColumn this[string key] => columns.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("Key not found: " + key, nameof(key));
        public int Count => columns.Count;
        public bool Exists(string key) => columns.Any(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        /// <summary>An unbound column: its cells keep their own values.</summary>
        public UltraGridColumn Add(string key) { UltraGridColumn c = Add(key, key, typeof(object)); c.IsBound = false; return c; }
        public void Remove(string key) => columns.RemoveAll(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        internal UltraGridColumn Add(string key, string caption, Type dataType)
        {
            var c = new UltraGridColumn(band, key, dataType) { };
            c.Header.Caption = caption;
            c.Header.VisiblePosition = columns.Count;
            columns.Add(c);
            return c;
        }

        internal void Clear() => columns.Clear();
        public IEnumerator<UltraGridColumn> GetEnumerator() => columns.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn column;
        private string caption;
        private int visiblePosition;
        internal ColumnHeader(UltraGridColumn column) { this.column = column; }
        public string Caption { get => caption; set { caption = value; column.Changed(); } }
        public int VisiblePosition { get => visiblePosition; set { visiblePosition = value; column.Changed(); } }
        public Appearance Appearance { get; set; } = new Appearance();
        public void SetVisiblePosition(int position, bool groupByPosition) => VisiblePosition = position;
    }

    public class UltraGridColumn : KeyedSubObjectBase
    {
        private bool hidden;
        private int width = 100;
        private string format;
        private Activation cellActivation;

        internal UltraGridColumn(UltraGridBand band, string key, Type dataType)
        {
            Band = band;
            Key = key;
            DataType = dataType;
            Header = new ColumnHeader(this);
            CellAppearance.Changed += (s, e) => Changed();
        }

        internal void Changed() => Band.Layout.Grid?.ApplyColumn(this);

        public UltraGridBand Band { get; }
        public ColumnHeader Header { get; }
        public Type DataType { get; set; }
        public bool Hidden { get => hidden; set { hidden = value; Changed(); } }
        public int Width { get => width; set { width = value; Changed(); } }
        public string Format { get => format; set { format = value; Changed(); } }
        public string MaskInput { get; set; }
        public Activation CellActivation { get => cellActivation; set { cellActivation = value; Changed(); } }
        public Appearance CellAppearance { get; } = new Appearance();
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public System.Drawing.Size CellSizeResolved => new System.Drawing.Size(width, Band.Layout.Grid?.View.RowTemplate.Height ?? 22);
        internal bool IsBound = true;
        public ColumnStyle Style { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public CellDisplayStyle CellDisplayStyle { get; set; }
        public Appearance CellButtonAppearance { get; } = new Appearance();
        public string NullText { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public ValueList ValueList { get; set; }
    }

    public class ColumnFiltersCollection : IEnumerable<ColumnFilter>
    {
        private readonly UltraGridBand band;
        private readonly Dictionary<string, ColumnFilter> filters = new Dictionary<string, ColumnFilter>(StringComparer.OrdinalIgnoreCase);
        internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }

        public ColumnFilter this[string key]
        {
            get
            {
                if (!filters.TryGetValue(key, out ColumnFilter f))
                    filters[key] = f = new ColumnFilter(band.Columns[key]);
                return f;
            }
        }

        public ColumnFilter this[UltraGridColumn column] => this[column.Key];

        internal ColumnFilter Find(string key) => filters.TryGetValue(key, out ColumnFilter f) ? f : null;
        internal void Reset() => filters.Clear();

        public void ClearAllFilters()
        {
            foreach (var f in filters.Values) f.FilterConditions.ClearSilently();
            band.Layout.Grid?.ApplyFilters();
        }

        public IEnumerator<ColumnFilter> GetEnumerator() => filters.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnFilter
    {
        private FilterLogicalOperator logicalOperator;
        internal ColumnFilter(UltraGridColumn column)
        {
            Column = column;
            FilterConditions = new FilterConditionsCollection(this);
        }

        public UltraGridColumn Column { get; }
        public FilterConditionsCollection FilterConditions { get; }
        public FilterLogicalOperator LogicalOperator { get => logicalOperator; set { logicalOperator = value; Changed(); } }
        internal void Changed() => Column.Band.Layout.Grid?.ApplyFilters();
    }

    public class FilterCondition
    {
        public FilterCondition(FilterComparisionOperator comparisionOperator, object compareValue)
        {
            ComparisionOperator = comparisionOperator;
            CompareValue = compareValue;
        }
        public FilterComparisionOperator ComparisionOperator { get; }
        public object CompareValue { get; }
    }

    public class FilterConditionsCollection : IEnumerable<FilterCondition>
    {
        private readonly ColumnFilter filter;
        private readonly List<FilterCondition> conditions = new List<FilterCondition>();
        internal FilterConditionsCollection(ColumnFilter filter) { this.filter = filter; }

        public int Count => conditions.Count;
        public FilterCondition this[int index] => conditions[index];

        public FilterCondition Add(FilterComparisionOperator comparisionOperator, object compareValue)
        {
            var c = new FilterCondition(comparisionOperator, compareValue);
            conditions.Add(c);
            filter.Changed();
            return c;
        }

        public void Clear() { conditions.Clear(); filter.Changed(); }
        internal void ClearSilently() => conditions.Clear();
        public IEnumerator<FilterCondition> GetEnumerator() => conditions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
