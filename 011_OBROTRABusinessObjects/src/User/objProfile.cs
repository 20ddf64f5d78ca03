/*
 * Maps the Profile table, with properties renamed from their columns through Column names, and
 * adds unmapped lists of user IDs and menu tools. The constructor fills strings with empty text
 * and creates every list, so none is null on a new object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Linq.Mapping;


namespace OBROTRA.BusinessObjects.User {
    /// <summary>
    /// Business Profile class.
    /// </summary>
    [Table(Name = "Profile")]
    public class objProfile {


        #region "Constructor"

        public objProfile() {
            sName = string.Empty;
            sNotes = string.Empty;
            iIDUserProfile = 0;
            lstUser = new List<int>();
            lstMenuMyWork = new List<Profile.objMenuMyWork>();
            lstProfileMenuMyWork = new List<Profile.objProfileMenuMyWork>();
        }

        #endregion

        #region "Properties"
        [Column(Name = "IDProfile")]
        public int? iIDProfile { get; set; }

        [Column(Name = "Profile")]
        public string sName { get; set; }

        [Column(Name = "Notes")]
        public string sNotes { get; set; }

        [Column(Name = "IDSetup")]
        public int? IDProfileSetup { get; set; }

        /// <summary>
        /// No Column attribute, so not mapped; starts at 0.
        /// </summary>
        public int iIDUserProfile { get; set; }

        public List<int> lstUser { get; set; }

        public List<Profile.objMenuMyWork> lstMenuMyWork { get; set; }

        public List<Profile.objProfileMenuMyWork> lstProfileMenuMyWork { get; set; }

        #endregion

        /// <summary>
        /// Wraps every user ID in commas: lstUser of 3 and 7 gives ",3,7,", and an empty list gives
        /// ",".
        /// </summary>
        public string GetInClauseUsers() {
            StringBuilder sbInClause = new StringBuilder();
            sbInClause.Append(",");

            foreach (int userId in this.lstUser) {
                sbInClause.Append(userId);
                sbInClause.Append(",");
            }
            return sbInClause.ToString();
        }
    }
}
