/*
 * Totals durations written as a number and a unit word, such as "2 horas" or "30 minutos", as
 * minutes for an UltraWinGrid custom summary, and shows the sum as hours and minutes.
 * BeginCustomSummary clears the total, AggregateCustomSummary adds each row, and EndCustomSummary
 * formats the result.
 */
namespace OBROTRA.UserProcess
{
    using System;
    using Infragistics.Win.UltraWinGrid;
    using OBROTRA.Util;

    public class CustomSummarySumHourMinute : ICustomSummaryCalculator
    {
        private int totalMinutes = 0;

        void ICustomSummaryCalculator.AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
        {
            object value = row.Cells[summarySettings.SourceColumn].Value;

            if (!String.IsNullOrEmpty(value.ToString()))
            {
                // Only the first two space-separated tokens count. A cell without a unit word, or
                // with an unknown unit, adds nothing.
                string[] resultConvertHour = value.ToString().Split(' ');

                if (resultConvertHour.Length > 1)
                {
                    if (resultConvertHour[1] == "horas")
                    {
                        this.totalMinutes += int.Parse(resultConvertHour[0]) * 60;
                    }
                    else if (resultConvertHour[1] == "minutos")
                    {
                        this.totalMinutes += int.Parse(resultConvertHour[0]);
                    }
                    else if (resultConvertHour[1] == DBUtils.GetResourceString("Hours", "horas"))
                    {
                        this.totalMinutes += int.Parse(resultConvertHour[0]) * 60;
                    }
                    else if (resultConvertHour[1] == DBUtils.GetResourceString("Minutes", "minutos"))
                    {
                        this.totalMinutes += int.Parse(resultConvertHour[0]);
                    }
                }
            }
        }

        void ICustomSummaryCalculator.BeginCustomSummary(Infragistics.Win.UltraWinGrid.SummarySettings summarySettings, RowsCollection rows)
        {
            this.totalMinutes = 0;
        }

        object ICustomSummaryCalculator.EndCustomSummary(Infragistics.Win.UltraWinGrid.SummarySettings summarySettings, RowsCollection rows)
        {
            TimeSpan ts = TimeSpan.FromMinutes(this.totalMinutes);

            // Both parts are padded to two digits: "2 horas" plus "30 minutos" is 150 minutes,
            // shown as "02:30".
            return string.Format("{0:00}:{1:00}", (int)ts.TotalHours, ts.Minutes);
        }
    }
}
