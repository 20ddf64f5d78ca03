/*
 * Holds one user's enable, visible and read-only flags for an object code within a company, with
 * the time they were last checked; Serializable permits binary serialization.
 */
using System;

using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessObjects.User
{
    /// <summary>
    /// Business UserPermission class.
    /// </summary>
    [Serializable()]
    public class objUserPermission
    {
        #region "Properties"

        public string ObjectCode { get; set; }

        public int IDUser { get; set; }

        public bool Enable { get; set; }

        public bool Visible { get; set; }

        public bool ReadOnly { get; set; }

        public DateTime LastTimeChecked { get; set; }

        public int IDCompany { get; set; }
        #endregion
    }
}
