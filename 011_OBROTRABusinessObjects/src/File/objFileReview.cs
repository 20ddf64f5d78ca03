/*
 * Holds one review version of a file, with its binary contents and the list of entities attached
 * to the review.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessObjects.File
{
    public class objFileReview
    {
        public int IDFileReview { get; set; }
        public int Version { get; set; }
        public int IDFile { get; set; }
        public string Name { get; set; }
        public string FileURL { get; set; }
        public string Notes { get; set; }
        public int IDFileClassification { get; set; }
        public int IDFileType { get; set; }
        public int IDFileCategory { get; set; }
        /// <summary>
        /// File and BinarySize are set on their own, so BinarySize is not worked out from the byte
        /// array.
        /// </summary>
        public byte[] File { get; set; }
        public int BinarySize { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public bool Deleted { get; set; }

        /// <summary>
        /// The setter is public, so the list can be replaced or set to null after construction.
        /// </summary>
        public List<objFileReviewEntity> FileReviewEntity {get; set;}

        /// <summary>
        /// The constructor starts FileReviewEntity empty, so entities can be added to a new review
        /// without a null check.
        /// </summary>
        public objFileReview()
        {
            FileReviewEntity = new List<objFileReviewEntity>();
        }
    }
}
