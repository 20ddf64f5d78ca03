// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport: writes what an UltraGrid shows (captions of the
// shown columns in their order, then the rows its filters let through) into a worksheet of a workbook.
using System.ComponentModel;
using System.Linq;
using Infragistics.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }
        public UltraGridExcelExporter(IContainer container) { container?.Add(this); }

        /// <summary>Exports into the workbook's first worksheet (added if there is none) from the given cell on.</summary>
        public Workbook Export(UltraGrid grid, Workbook workbook, int startRow, int startColumn)
        {
            Worksheet sheet = workbook.Worksheets.Count > 0 ? workbook.Worksheets[0] : workbook.Worksheets.Add("Sheet1");
            var columns = grid.DisplayLayout.Bands[0].Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                sheet.Rows[startRow].Cells[startColumn + i].Value = columns[i].Header.Caption ?? columns[i].Key;
                sheet.Columns[startColumn + i].Width = columns[i].Width * 256 / 7;
            }
            int r = startRow + 1;
            foreach (UltraGridRow row in grid.Rows.GetFilteredInNonGroupByRows())
            {
                for (int i = 0; i < columns.Count; i++)
                    sheet.Rows[r].Cells[startColumn + i].Value = row.Cells[columns[i]].Value;
                r++;
            }
            return workbook;
        }
    }
}
