// Stand-in for Infragistics.Excel: a workbook of worksheets with rows, cells and column widths, saved as a
// real Excel 97-2003 (.xls) file through NPOI's HSSF writer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Excel
{
    public class Workbook
    {
        internal readonly HSSFWorkbook Book = new HSSFWorkbook();
        public Workbook() { Worksheets = new WorksheetCollection(this); }

        public WorksheetCollection Worksheets { get; }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName)) Save(stream);
        }

        public void Save(Stream stream) => Book.Write(stream);
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        internal WorksheetCollection(Workbook workbook) { this.workbook = workbook; }

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet(workbook.Book.CreateSheet(name));
            sheets.Add(sheet);
            return sheet;
        }

        public Worksheet this[int index] => sheets[index];
        public Worksheet this[string name] => sheets.Find(s => s.Name == name);
        public int Count => sheets.Count;
        public IEnumerator<Worksheet> GetEnumerator() => sheets.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Worksheet
    {
        internal readonly ISheet Sheet;
        internal Worksheet(ISheet sheet)
        {
            Sheet = sheet;
            Rows = new WorksheetRowCollection(this);
            Columns = new WorksheetColumnCollection(this);
        }

        public string Name => Sheet.SheetName;
        public WorksheetRowCollection Rows { get; }
        public WorksheetColumnCollection Columns { get; }
    }

    public class WorksheetRowCollection
    {
        private readonly Worksheet sheet;
        internal WorksheetRowCollection(Worksheet sheet) { this.sheet = sheet; }
        public WorksheetRow this[int index] => new WorksheetRow(sheet.Sheet.GetRow(index) ?? sheet.Sheet.CreateRow(index));
    }

    public class WorksheetRow
    {
        private readonly IRow row;
        internal WorksheetRow(IRow row) { this.row = row; }
        public int Index => row.RowNum;
        public WorksheetCellCollection Cells => new WorksheetCellCollection(row);
    }

    public class WorksheetCellCollection
    {
        private readonly IRow row;
        internal WorksheetCellCollection(IRow row) { this.row = row; }
        public WorksheetCell this[int index] => new WorksheetCell(row.GetCell(index) ?? row.CreateCell(index));
    }

    public class WorksheetCell
    {
        private readonly ICell cell;
        internal WorksheetCell(ICell cell) { this.cell = cell; }

        private static readonly ConditionalWeakTable<IWorkbook, Dictionary<string, ICellStyle>> dateStyles = new ConditionalWeakTable<IWorkbook, Dictionary<string, ICellStyle>>();

        /// <summary>One cell style per date format and workbook (a workbook holds a limited number of styles).</summary>
        private static ICellStyle DateStyle(IWorkbook book, string format)
        {
            Dictionary<string, ICellStyle> styles = dateStyles.GetOrCreateValue(book);
            if (!styles.TryGetValue(format, out ICellStyle style))
            {
                styles[format] = style = book.CreateCellStyle();
                style.DataFormat = book.CreateDataFormat().GetFormat(format);
            }
            return style;
        }

        /// <summary>Numbers, dates and booleans keep their type in the file; anything else is written as text.</summary>
        public object Value
        {
            get
            {
                switch (cell.CellType)
                {
                    case CellType.Numeric: return cell.NumericCellValue;
                    case CellType.Boolean: return cell.BooleanCellValue;
                    case CellType.Blank: return null;
                    default: return cell.StringCellValue;
                }
            }
            set
            {
                switch (value)
                {
                    case null: case DBNull _: cell.SetCellType(CellType.Blank); break;
                    case bool b: cell.SetCellValue(b); break;
                    case DateTime d:
                        cell.SetCellValue(d);
                        cell.CellStyle = DateStyle(cell.Sheet.Workbook, d.TimeOfDay == TimeSpan.Zero ? "dd-mm-yyyy" : "dd-mm-yyyy hh:mm");
                        break;
                    case string s: cell.SetCellValue(s); break;
                    case IConvertible c when !(value is char) && !(value is Enum): cell.SetCellValue(c.ToDouble(null)); break;
                    default: cell.SetCellValue(value.ToString()); break;
                }
            }
        }
    }

    public class WorksheetColumnCollection
    {
        private readonly Worksheet sheet;
        internal WorksheetColumnCollection(Worksheet sheet) { this.sheet = sheet; }
        public WorksheetColumn this[int index] => new WorksheetColumn(sheet.Sheet, index);
    }

    public class WorksheetColumn
    {
        private readonly ISheet sheet;
        private readonly int index;
        internal WorksheetColumn(ISheet sheet, int index) { this.sheet = sheet; this.index = index; }

        /// <summary>Width in 1/256ths of the width of the '0' character.</summary>
        public int Width
        {
            get => sheet.GetColumnWidth(index);
            set => sheet.SetColumnWidth(index, Math.Max(0, Math.Min(value, 255 * 256)));
        }
    }
}
