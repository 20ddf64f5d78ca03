/*
 * Describes a report built from a Word document: its key, name, field list and summary list. Only
 * WordReport has a constructor, and it creates both lists empty. HasRowFields, HasSummaryFields
 * and HasGroupBySummary are plain flags, and nothing in these classes sets them from the lists.
 */
using System;
using System.Collections.Generic;





namespace OBROTRA.BusinessObjects.WordReport
{
    public class WordReport
    {
        public String WordKey { get; set; }
        public String ReportName { get; set; }
        public List<WordReportField> ReportFields { get; set; }
        public Boolean HasRowFields { get; set; }
        public List<WordReportSummary> ReportSummaries { get; set; }
        public Boolean HasSummaryFields { get; set; }
        public Boolean HasGroupBySummary { get; set; }

        public WordReport()
        {
            ReportFields = new List<WordReportField>();
            ReportSummaries = new List<WordReportSummary>();
        }

    }

    public class WordReportField
    {
        public String WordKey { get; set; }
        public String ColumnKey { get; set; }
        /// <summary>
        /// Each field marks itself as a row field or not. WordReport.HasRowFields is not derived
        /// from these marks.
        /// </summary>
        public Boolean IsRowField { get; set; }
    }

    public class WordReportSummary
    {
        public String WordKey { get; set; }
        public String ColumnKey { get; set; }
        public String GroupBy { get; set; }
        public Decimal Value { get; set; }
        /// <summary>
        /// HasGroupBy is set separately from GroupBy. An empty GroupBy does not clear it here.
        /// </summary>
        public Boolean HasGroupBy { get; set; }

    }
}
