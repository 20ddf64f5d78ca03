// Stand-in for DevExpress.XtraGrid columns and the grid view's column list and view options, as a lookup
// editor's popup uses them (field, caption, visibility, width, display format). The DevExpress grid control,
// its registrations, view infos, painters and handlers are not stood in (see the README).
using DevExpress.Utils;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public string GetDisplayText(object value) =>
            string.IsNullOrEmpty(FormatString) ? System.Convert.ToString(value) : string.Format("{0:" + FormatString + "}", value);
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Columns;

    public class GridOptionsView
    {
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class GridView
    {
        public System.Collections.Generic.List<GridColumn> Columns { get; } = new System.Collections.Generic.List<GridColumn>();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
    }
}
