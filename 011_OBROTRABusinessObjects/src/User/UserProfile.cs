/*
 * Maps the UserProfile table linking a user to a profile, with a database-generated key and
 * nullable audit columns.
 */
using System;

using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.User {
    [Table(Name = "UserProfile")]
    public class UserProfile {

        #region "Properties"

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDUserProfile { get; set; }
        [Column]
        public int IDUser { get; set; }
        [Column]
        public int IDProfile { get; set; }
        /// <summary>
        /// Has no Column attribute, so LINQ to SQL neither reads nor writes it; it stays null
        /// unless set in code.
        /// </summary>
        public string Profile { get; set; }
        [Column]
        public int? CreatedByUser { get; set; }
        [Column]
        public int? ModifiedByUser { get; set; }
        [Column]
        public DateTime? CreateDate { get; set; }
        [Column]
        public DateTime? ModifyDate { get; set; }
        #endregion

    }

}
