/*
 * Links one entity to one file review, with creation audit fields.
 */
using System;

namespace OBROTRA.BusinessObjects.File
{
    public class objFileReviewEntity
    {
        public int IDFileReviewEntity { get; set; }
        /// <summary>
        /// IDFileReview matches the id field of objFileReview, and nothing here checks the link.
        /// </summary>
        public int IDFileReview { get; set; }
        public int IDEntity { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
    }

}
