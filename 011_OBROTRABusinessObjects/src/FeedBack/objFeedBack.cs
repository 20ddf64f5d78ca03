/*
 * Holds one feedback entry with notes, context and the sender.
 */
namespace OBROTRA.BusinessObjects.FeedBack
{
    using System;

    public class objFeedBack
    {
        /// <summary>
        /// Date and Hour are kept apart, with Hour as a string. QuestionType is an int with no
        /// fixed set of values here.
        /// </summary>
        public DateTime Date { get; set; }
        public string Notes { get; set; }
        public string SoftwareVersion { get; set; }
        public string Form { get; set; }
        public string Email { get; set; }
        public int User { get; set; }
        public int QuestionType { get; set; }
        public string Hour { get; set; }
    }
}
