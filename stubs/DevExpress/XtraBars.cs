// Stand-in for DevExpress XtraBars (bar manager and in-bar editors): the members the suite calls.
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager
    {
        public BarEditItemLink ActiveEditItemLink { get; set; }
    }

    public class BarEditItemLink
    {
        public BarEditItemLink(BarEditItem item) { Item = item; }
        public BarEditItem Item { get; }
    }

    public class BarEditItem
    {
        public RepositoryItem Edit { get; set; }
        public BarManager Manager { get; set; }
        public Image Glyph { get; set; }
        public string Hint { get; set; }
    }
}
