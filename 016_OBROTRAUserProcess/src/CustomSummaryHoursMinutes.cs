/*
 * Sums durations from a grid column into one total for an UltraWinGrid custom summary, accepting
 * cells written as "H:M" or as "Xh Ym". The grid calls BeginCustomSummary to clear the running
 * TimeSpan, AggregateCustomSummary once per row to add to it, and then EndCustomSummary to format
 * it. The output style copies whichever format the first row's cell uses.
 */
namespace OBROTRA.UserProcess
{
    using System;
    using System.Linq;
    using Infragistics.Win.UltraWinGrid;

    public class CustomSummaryHoursMinutes : ICustomSummaryCalculator
    {
        private TimeSpan ts;

        void ICustomSummaryCalculator.AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
        {
            object value = row.Cells[summarySettings.SourceColumn].Value;

            // Only the first two colon-separated parts are read, so "1:30" adds 1 hour and 30
            // minutes. Cells that are null or match neither format add nothing.
            if (value != null && value.ToString().Contains(':'))
            {
                var array = value.ToString().Split(':');
                var hour = array[0];
                var minutes = array[1];

                this.ts += TimeSpan.FromHours(double.Parse(hour));
                this.ts += TimeSpan.FromMinutes(double.Parse(minutes));
            }
            else if (value != null && value.ToString().Contains('h'))
            {
                // For "2h 15m", GetHours reads the text before 'h' as 2 and GetMinutes reads the
                // trimmed text between 'h' and 'm' as 15.
                var hour = this.GetHours(value.ToString());
                var minutes = this.GetMinutes(value.ToString());
                this.ts += TimeSpan.FromHours(double.Parse(hour.ToString()));
                this.ts += TimeSpan.FromMinutes(double.Parse(minutes.ToString()));
            }
        }

        void ICustomSummaryCalculator.BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            this.ts = TimeSpan.Zero;
        }

        object ICustomSummaryCalculator.EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            if (rows.Count > 0)
            {
                object valuetest = rows[0].Cells[summarySettings.SourceColumn].Value;

                // Hours come from TotalHours, so totals past a day stay in hours: "20:30" plus
                // "5:45" gives 26:15, not 2:15.
                if (valuetest != null && valuetest.ToString().Contains(':'))
                {
                    return string.Format("{0}:{1}", (int)this.ts.TotalHours, this.ts.Minutes);
                }
                else if (valuetest != null && valuetest.ToString().Contains('h'))
                {
                    return string.Format("{0}h {1}m", (int)this.ts.TotalHours, this.ts.Minutes);
                }
            }

            // This is reached when there are no rows, or when the first row's cell is null or in
            // neither format.
            return string.Format("{0}:{1}", 0, 0);
        }

        private int GetHours(string hours)
        {
            try
            {
                int iHourEnd = hours.IndexOf('h');
                return int.Parse(hours.Substring(0, iHourEnd).Trim());
            }
            catch
            {
                return 0;
            }                
        }

        private int GetMinutes(string minutes)
        {
            int iHourEnd = minutes.IndexOf('h');
            int iMinutesEnd = minutes.IndexOf('m');
            if (iMinutesEnd < 0)
            {
                return 0;
            }

            return int.Parse(minutes.Substring(iHourEnd +1, (iMinutesEnd - iHourEnd) -1).Trim());
        }
    }
}
