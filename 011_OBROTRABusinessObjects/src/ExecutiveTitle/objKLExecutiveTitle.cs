/*
 * Holds one executive title as plain auto-properties with no logic. It links the title by integer
 * IDs to a case, an episode, a status, a type, a parent and a replacement title. Nothing is set on
 * construction, so ints read 0, strings null, decimals 0 and each DateTime reads DateTime.MinValue
 * until a caller fills it. Value, Tax, Total and Balance are stored separately, and nothing here
 * computes one from another.
 */
using System;

/// <summary>
/// Description of KLExecutiveTitle.
/// </summary>
namespace OBROTRA.BusinessObjects.ExecutiveTitle
{
	/// <summary>
	/// Description of KLExecutiveTitle.
	/// </summary>
	public class objKLExecutiveTitle
	{
        public int IDKLExecutiveTitle { get; set; }
        public string RefExecutiveTitle { get; set; }
        public int IDWExecutiveTitleType { get; set; }
        public int IDWStatus { get; set; }
        public int IDKLCase { get; set; }
        public DateTime Date { get; set; }
        public DateTime PrescriptionDate { get; set; }
        public DateTime CancelDate { get; set; }
        public int IDParent { get; set; }
        public string Notes { get; set; }
        public decimal Value { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
        public decimal Balance { get; set; }
        public DateTime CreateDate { get; set; }
        public int CreatedByUser { get; set; }
        public DateTime ModifyDate { get; set; }
        public int ModifiedByUser { get; set; }
        public int IDKLEpisode { get; set; }
        public string KLCaseIntRef { get; set; }
        public int IDReplacementTitle { get; set; }
        public string ReplacementTitle { get; set; }
        public bool CancelFolderAndCase { get; set; }
    }
}
