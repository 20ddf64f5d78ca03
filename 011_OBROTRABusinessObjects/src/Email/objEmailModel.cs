/*
 * Holds an e-mail template with its recipients, category, status, owner and attachment bytes. The
 * constructor stamps the creation time when the object is built.
 */
namespace OBROTRA.BusinessObjects.Email
{
    using System;

    public class objEmailModel
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public int IDPriority { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string To { get; set; }
        public int IDCategory { get; set; }
        public int IDStatus { get; set; }
        public byte[] File { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime CreateDate { get; set; }
        public int ModifiedByUser { get; set; }
        public int Owner { get; set; }
        public DateTime ModifyDate { get; set; }
        public int IDModel { get; set; }

        /// <summary>
        /// CreateDate takes the local clock at construction, not at save, so an object built early
        /// and saved later keeps the earlier time.
        /// </summary>
        public objEmailModel()
        {
            CreateDate = System.DateTime.Now;
            // DateTime.MinValue is also the default value, so setting it here only makes plain
            // that a new model has not been modified yet.
            ModifyDate = DateTime.MinValue;
            
        }
    }
}
