// Stand-in for the parts of Infragistics.Win.UltraWinGrid that only the suite's unreached helpers use:
// column styles, value lists, summaries with custom calculators, child bands and key action mappings. They
// keep what is set on them; the DataGridView behind UltraGrid shows no summary footer or cell buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
    [Flags] public enum SpecialKeys { None = 0 }

    public class ValueList : KeyedSubObjectBase
    {
        public ValueList() { }
        public ValueList(string key) { Key = key; }
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
    }
}

namespace Infragistics.Win.UltraWinGrid
{
    public enum ColumnStyle { Default, DropDownList, Button }
    public enum ButtonDisplayStyle { Default, Always }
    public enum CellDisplayStyle { Default, FormattedText }
    public enum SummaryType { Average, Count, Custom, Formula, Maximum, Minimum, Sum }
    public enum SummaryPosition { UseSummaryPositionColumn }
    [Flags] public enum UltraGridState : long { None = 0 }

    public interface ICustomSummaryCalculator
    {
        void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows);
        void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row);
        object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows);
    }

    public class SummarySettings : KeyedSubObjectBase
    {
        public SummaryType SummaryType { get; set; }
        public ICustomSummaryCalculator CustomSummaryCalculator { get; set; }
        public UltraGridColumn SourceColumn { get; set; }
        public SummaryPosition SummaryPosition { get; set; }
        public UltraGridColumn SummaryPositionColumn { get; set; }
        public string DisplayFormat { get; set; }
        public Appearance Appearance { get; } = new Appearance();
    }

    public class SummarySettingsCollection : IEnumerable<SummarySettings>
    {
        private readonly List<SummarySettings> items = new List<SummarySettings>();
        public int Count => items.Count;
        public SummarySettings this[string key] => items.FirstOrDefault(s => s.Key == key);
        public bool Exists(string key) => items.Any(s => s.Key == key);

        public SummarySettings Add(string key, SummaryType summaryType, ICustomSummaryCalculator customSummaryCalculator, UltraGridColumn sourceColumn, SummaryPosition summaryPosition, UltraGridColumn summaryPositionColumn)
        {
            var s = new SummarySettings
            {
                Key = key, SummaryType = summaryType, CustomSummaryCalculator = customSummaryCalculator, SourceColumn = sourceColumn,
                SummaryPosition = summaryPosition, SummaryPositionColumn = summaryPositionColumn
            };
            items.Add(s);
            return s;
        }

        public SummarySettings Add(SummaryType summaryType, ICustomSummaryCalculator customSummaryCalculator, UltraGridColumn sourceColumn, SummaryPosition summaryPosition, UltraGridColumn summaryPositionColumn) =>
            Add(sourceColumn?.Key, summaryType, customSummaryCalculator, sourceColumn, summaryPosition, summaryPositionColumn);

        public IEnumerator<SummarySettings> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ValueListsCollection : IEnumerable<ValueList>
    {
        private readonly List<ValueList> lists = new List<ValueList>();
        public ValueList this[string key] => lists.FirstOrDefault(l => l.Key == key);
        public ValueList this[int index] => lists[index];
        public int Count => lists.Count;
        public bool Exists(string key) => lists.Any(l => l.Key == key);
        public ValueList Add(string key) { var l = new ValueList(key); lists.Add(l); return l; }
        public IEnumerator<ValueList> GetEnumerator() => lists.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The rows of a band below a row; the stand-in grid shows a single band, so these have none.</summary>
    public class UltraGridChildBand
    {
        public UltraGridRow[] Rows { get; } = new UltraGridRow[0];
    }

    public class ChildBandsCollection
    {
        public UltraGridChildBand this[int index] => new UltraGridChildBand();
        public int Count => 0;
    }

    public class GridKeyActionMapping
    {
        public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            KeyCode = keyCode; ActionCode = actionCode; StateDisallowed = stateDisallowed; StateRequired = stateRequired;
            SpecialKeysDisallowed = specialKeysDisallowed; SpecialKeysRequired = specialKeysRequired;
        }
        public Keys KeyCode { get; }
        public UltraGridAction ActionCode { get; }
        public UltraGridState StateDisallowed { get; }
        public UltraGridState StateRequired { get; }
        public SpecialKeys SpecialKeysDisallowed { get; }
        public SpecialKeys SpecialKeysRequired { get; }
    }

    public class GridKeyActionMappings : IEnumerable<GridKeyActionMapping>
    {
        private readonly List<GridKeyActionMapping> mappings = new List<GridKeyActionMapping>();
        public int Count => mappings.Count;
        public void Add(GridKeyActionMapping mapping) => mappings.Add(mapping);
        /// <summary>A copy is enumerated, so a mapping may be added while looking through them.</summary>
        public IEnumerator<GridKeyActionMapping> GetEnumerator() => mappings.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
