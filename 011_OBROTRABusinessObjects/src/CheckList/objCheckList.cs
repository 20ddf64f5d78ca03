/*
 * Checklist entries of a folder and the link records that tie a checklist to a task, an expense, a
 * deadline or an Outlook item. objCheckList holds one link object of each kind, each carrying the
 * linked id next to IDKLCheckList, plus display fields for the assignee, folder and customer.
 */
using System;

namespace OBROTRA.BusinessObjects.CheckList
{
    public class objCheckList
    {
        public int IDKLCheckList { get; set; }
        public int IDKLCheckListType { get; set; }
        public string KLCheckListType { get; set; }
        public int IDKLFolder { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
        public int IDEntityAssignedTo { get; set; }
        public string NameEntityAssignedTo { get; set; }
        public string EmailEntityAssignedTo { get; set; }
        public string Notes { get; set; }
        public bool IsCompleted { get; set; }

        //Folder Data
        public string Folder { get; set; }
        public string Customer { get; set; }
        
        /// <summary>
        /// Audit dates are non-nullable, so an unset date reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }

        /// <summary>
        /// Each link property holds at most one object, and nothing here initializes them, so on a
        /// new checklist all four are null.
        /// </summary>
        public objCheckListTask oCheckListTask { get; set; }
        public objCheckListExpense oCheckListExpense { get; set; }
        public objCheckListDeadline oCheckListDeadline { get; set; }
        public objCheckListOutlook oCheckListOutlook { get; set; }
    }
 
    public class objCheckListTask
    {
        public int IDKLCheckListTask { get; set; }
        public int IDKLCheckList { get; set; }
        public int IDKLTask { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }
               
    }

    public class objCheckListExpense
    {
        public int IDKLCheckListExpense { get; set; }
        public int IDKLCheckList { get; set; }
        public int IDKLExpense { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }

    }

    public class objCheckListDeadline
    {
        public int IDKLCheckListDeadline { get; set; }
        public int IDKLCheckList { get; set; }
        public int IDDeadline { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }

    }
    public class objCheckListOutlook
    {
        public int IDKLCheckListOutlook { get; set; }
        public int IDKLCheckList { get; set; }
        /// <summary>
        /// IDOutlook is a string, unlike the int ids in the other three link types.
        /// </summary>
        public string IDOutlook { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }

    }
}
