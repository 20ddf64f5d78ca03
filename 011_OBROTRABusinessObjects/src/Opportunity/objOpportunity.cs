/*
 * Holds one opportunity record and its proposals as plain data. Besides the ID fields it carries
 * display strings such as Client, Manager, Canvasser and contact details, and nothing here keeps
 * those strings in step with the matching IDs. The constructor gives proposal an empty list, so
 * callers can add to it right away.
 */
using OBROTRA.BusinessObjects.Proposal;
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessObjects.Opportunity
{
    public class objOpportunity
    {
        /// <summary>
        /// Non-nullable bool, so it reads false on a new object.
        /// </summary>
        public bool Sel { get; set; }
        public int IDOpportunity { get; set; }
        public int? IDEntityCustomer { get; set; }
        public int? IDEntityCustomerPotential { get; set; }
        public int? IDOpportunityType { get; set; }
        public int? IDOpportunitySource { get; set; }
        public int? IDOpportunityPhase { get; set; }
        public int? IDOpportunityProbability { get; set; }
        public int? IDRevenueEstimate { get; set; }
        public string Opportunity { get; set; }
        public int? IDManager { get; set; }
        public int? IDCanvasser { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Value { get; set; }
        public bool? LaunchTask { get; set; }
        public bool? LaunchDeadline { get; set; }
        public bool? CreateMatter { get; set; }
        public bool? MultipleMatter { get; set; }
        public int? CreatedByUser { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
        public string Client { get; set; }
        public string Manager { get; set; }
        public string Canvasser { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Unlike most IDs here this one is not nullable, so an unset contact reads as 0 rather
        /// than null.
        /// </summary>
        public int IDEntityContact { get; set; }
        public string ContactName { get; set; }
        public string ContactEmail { get; set; }
        public string ContactTelephone { get; set; }
        public string ContactFax { get; set; }
        public string ContactAddress { get; set; }
        public int? IDKLFolder { get; set; }
        public string MatterStatus { get; set; }
        public bool? ConvertToFinalMatter { get; set; }
        public bool? AlertExpectedDateExceeded { get; set; }
        public List<objProposal> proposal { get; set; }

        public objOpportunity()
        {
            // Starts empty; this class does not set or check the IDOpportunity of the objProposal
            // items added to it.
            this.proposal = new List<objProposal>();
        }
    }
}
