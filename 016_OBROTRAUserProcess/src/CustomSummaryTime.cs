/*
 * Sums integer minute values from a grid column for an UltraWinGrid custom summary and shows the
 * total as hours and minutes; cells that are not integers are skipped.
 */
namespace OBROTRA.UserProcess
{
    using System;
    using Infragistics.Win.UltraWinGrid;

    public class CustomSummaryTime : ICustomSummaryCalculator
    {
        private int totalMinutes = 0;

        void ICustomSummaryCalculator.AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
        {
            object value = row.Cells[summarySettings.SourceColumn].Value;

            if (value is int)
            {
                this.totalMinutes += (int)value;
            }
        }

        void ICustomSummaryCalculator.BeginCustomSummary(Infragistics.Win.UltraWinGrid.SummarySettings summarySettings, RowsCollection rows)
        {
            this.totalMinutes = 0;
        }

        object ICustomSummaryCalculator.EndCustomSummary(Infragistics.Win.UltraWinGrid.SummarySettings summarySettings, RowsCollection rows)
        {
            TimeSpan ts = TimeSpan.FromMinutes(this.totalMinutes);

            // Hours come from TotalHours and minutes are not padded: 90 plus 45 is 135 minutes,
            // shown as "2:15".
            return string.Format("{0}:{1}", (int)ts.TotalHours, ts.Minutes);
        }
    }
}
