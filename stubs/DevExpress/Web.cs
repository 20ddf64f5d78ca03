// Stand-in for DevExpress ASP.NET grid (DevExpress.Web): ASPxGridView over a bound DataTable/DataView,
// with the members the suite calls (VisibleColumns, VisibleRowCount, GetRowValues).
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace DevExpress.Web
{
    public class GridViewColumn
    {
        public bool Visible { get; set; } = true;
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn() { }
        public GridViewDataColumn(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; set; }
    }

    public class ASPxGridView
    {
        public List<GridViewColumn> Columns { get; } = new List<GridViewColumn>();
        public object DataSource { get; set; }

        public List<GridViewColumn> VisibleColumns => Columns.Where(c => c.Visible).ToList();

        private DataView View => DataSource is DataTable t ? t.DefaultView : DataSource as DataView;

        public int VisibleRowCount => View?.Count ?? 0;

        public object GetRowValues(int visibleIndex, string fieldNames) => View[visibleIndex][fieldNames];
    }
}
