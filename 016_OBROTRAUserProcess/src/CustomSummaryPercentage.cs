/*
 * Computes percentage summaries for an UltraWinGrid band from five sibling count columns. For each
 * row, AggregateCustomSummary adds the integer values of FolderPendingDtA, FolderPendingDtR,
 * FolderOpenDtA, FolderOpenDtR and FolderClose into running totals. It finds these columns through
 * the band of the summary's source column, after BeginCustomSummary has cleared the totals.
 * EndCustomSummary then picks the ratio from the source column's key and returns it as a decimal.
 */
namespace OBROTRA.UserProcess
{
    using System;
    using Infragistics.Win.UltraWinGrid;

    public class CustomSummaryPercentage : ICustomSummaryCalculator
    {
        //// declare any member variables that you need to maintain your summary
        private int totalPendingDtA = 0;
        private int totalPendingDtR = 0;
        private int totalOpenDtA = 0;
        private int totalOpenDtR = 0;
        private int totalClose = 0;
        /// <summary>
        /// This is the result returned by EndCustomSummary. It stays 0 for source keys outside the
        /// four handled cases because BeginCustomSummary resets it.
        /// </summary>
        private decimal sum;
        
        //// This method is called once for each participating
        //// row in order to accumulate the totals.
        void Infragistics.Win.UltraWinGrid.ICustomSummaryCalculator.AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
        {
            var pendingDtAValue = row.GetCellValue(summarySettings.SourceColumn.Band.Columns["FolderPendingDtA"]);

            // Non-int values, such as null or DBNull, are skipped, so the row adds nothing for
            // that column.
            if (pendingDtAValue is int)
            {
                this.totalPendingDtA += (int)pendingDtAValue;
            }

            var pendingDtRValue = row.GetCellValue(summarySettings.SourceColumn.Band.Columns["FolderPendingDtR"]);

            if (pendingDtRValue is int)
            {
                this.totalPendingDtR += (int)pendingDtRValue;
            }

            var openDtAValue = row.GetCellValue(summarySettings.SourceColumn.Band.Columns["FolderOpenDtA"]);

            if (openDtAValue is int)
            {
                this.totalOpenDtA += (int)openDtAValue;
            }

            var openDtRValue = row.GetCellValue(summarySettings.SourceColumn.Band.Columns["FolderOpenDtR"]);

            if (openDtRValue is int)
            {
                this.totalOpenDtR += (int)openDtRValue;
            }

            var closeValue = row.GetCellValue(summarySettings.SourceColumn.Band.Columns["FolderClose"]);

            if (closeValue is int)
            {
                this.totalClose += (int)closeValue;
            }
        }

        void ICustomSummaryCalculator.BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            // This method is called once at the start of the summary.
            // It allows you to reset any member variables in anticipation
            // of a new summary calculation.
            this.totalPendingDtA = 0;
            this.totalPendingDtR = 0;
            this.totalOpenDtA = 0;
            this.totalOpenDtR = 0;
            this.totalClose = 0;
            // Zero out the sum
            sum = 0;
        }


        object Infragistics.Win.UltraWinGrid.ICustomSummaryCalculator.EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)
        {
            // The key is upper-cased, so matching does not depend on the case of the column key.
            switch (summarySettings.SourceColumn.Key.ToString().ToUpper())
            {
                case "PERCCLOSEDTA":
                    // Converting to decimal before dividing keeps the fraction: with totalClose 5
                    // and pending plus open 10, decimal gives 50, whereas integer division would
                    // give 0. A zero denominator returns 0 instead of throwing.
                    sum = (totalPendingDtA + totalOpenDtA) == 0 ? 0 : (Convert.ToDecimal(totalClose) / (totalPendingDtA + totalOpenDtA)) * 100;
                    break;
                case "PERCCLOSEDTR":
                    sum = (totalPendingDtR + totalOpenDtR) == 0 ? 0 : (Convert.ToDecimal(totalClose) / (totalPendingDtR + totalOpenDtR)) * 100;
                    break;
                case "PERCPENDINGDTA":
                    // The pending share is the complement of the close share over the same base:
                    // pending 3, open 7 and close 5 give (10 - 5) / 10 * 100 = 50. The DtA and DtR
                    // cases share totalClose.
                    sum = (totalPendingDtA + totalOpenDtA) == 0 ? 0 : (Convert.ToDecimal(totalPendingDtA + totalOpenDtA - totalClose) / (totalPendingDtA + totalOpenDtA)) * 100;
                    break;
                case "PERCPENDINGDTR":
                    sum = (totalPendingDtR + totalOpenDtR) == 0 ? 0 : (Convert.ToDecimal(totalPendingDtR + totalOpenDtR - totalClose) / (totalPendingDtR + totalOpenDtR)) * 100;
                    break;
                default:
                    break;
            }
            return sum;
        }
    }
}
