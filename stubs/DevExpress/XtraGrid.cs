// Stand-in for DevExpress.XtraGrid.Columns: a grid column's settings (field, caption, visibility, width,
// display format, edit and filter options). The DevExpress grid control and its views are not stood in
// (see the README): only these settings are kept.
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
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public AutoFilterCondition AutoFilterCondition { get; set; }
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
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
    }
}
