/*
 * Holds one case agreement in memory: the case and history ids, the negotiating and opposing
 * entities, a denomination, minimum, maximum and agreed amounts, revision dates, situation and
 * audit data. Display names are carried beside their ids. A nested PropNames enum names its
 * properties.
 */
using System;

namespace OBROTRA.BusinessObjects.CaseAgreement
{
    public class objCaseAgreement
    {
        public int IDKLCaseAgreement { get; set; }
        public int IDKLCaseAgreementHist { get; set; }
        public int IDKLCase { get; set; }
        public int IDEntityNegotiator { get; set; }
        public int IDEntityVersus { get; set; }
        public string Denomination { get; set; }
        public decimal MinimumAmount { get; set; }
        public decimal MaximumAmount { get; set; }
        public decimal Amount { get; set; }
        public DateTime? LastRevisionDate { get; set; }
        public DateTime? NextRevisionDate { get; set; }
        public string Notes { get; set; }
        public int IDKLCaseAgreementSituation { get; set; }
        public int CreatedByUser { get; set; }
        public int ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// These display names sit alongside the ids above; nothing in this class keeps the two in
        /// step.
        /// </summary>
        public string EntityNegotiatorName { get; set; }
        public string EntityVersusName { get; set; }
        public string Situation { get; set; }
        public string CreatedByUserName { get; set; }
        public string ModifiedByUserName { get; set; }

        /// <summary>
        /// Has one member for each of the 22 properties, in the same order as the declarations
        /// above.
        /// </summary>
        public enum PropNames
        {
            IDKLCaseAgreement
            , IDKLCaseAgreementHist
            , IDKLCase
            , IDEntityNegotiator
            , IDEntityVersus
            , Denomination
            , MinimumAmount
            , MaximumAmount
            , Amount
            , LastRevisionDate
            , NextRevisionDate
            , Notes
            , IDKLCaseAgreementSituation
            , CreatedByUser
            , ModifiedByUser
            , CreateDate
            , ModifyDate
            , EntityNegotiatorName
            , EntityVersusName
            , Situation
            , CreatedByUserName
            , ModifiedByUserName
        }
    }
}
