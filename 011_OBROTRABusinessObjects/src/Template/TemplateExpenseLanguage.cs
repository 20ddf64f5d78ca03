/*
 * Holds one title of an expense template in one language, together with audit fields. With no
 * constructor, Title starts null and both dates start at DateTime.MinValue.
 */
using System;

namespace OBROTRA.BusinessObjects.Template
{
    public class TemplateExpenseLanguage
    {
        public int IDTemplateExpenseLanguage { get; set; }
        public int IDTemplateExpense { get; set; }
        public int IDLanguage { get; set; }
        public string Title { get; set; }
        public Int32 CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public Int32 ModifiedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
    }
}
