/*
 * Pairs an entity with a folder and carries folder details for display: internal reference,
 * client, open date, status and manager, the last three each as an ID plus text, with audit
 * fields.
 */
using System;

namespace OBROTRA.BusinessObjects.Folder
{
    public class objKLFolderTeamEntity
    {
        public int IDEntity { get; set; }
        public int IDKLFolder { get; set; }
        public string InternalReference { get; set; }
        public Nullable<int> IDAttributeCustomer { get; set; }
        public string Client { get; set; }
        public Nullable<DateTime> OpenDate { get; set; }
        /// <summary>
        /// Status and Manager sit beside IDFolderStatus and IDManager, and nothing here keeps each
        /// text in step with its ID.
        /// </summary>
        public Nullable<int> IDFolderStatus { get; set; }
        public string Status { get; set; }
        public Nullable<int> IDManager { get; set; }
        public string Manager { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
    }
}
