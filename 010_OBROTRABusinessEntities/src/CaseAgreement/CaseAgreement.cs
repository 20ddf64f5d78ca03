/*
 * Case agreement entity built on the base objCaseAgreement. It adds flags and links that
 * CaseAgreementBusinessRules fills. That class reads HasHistoric and HasPayment to decide whether
 * to load CaseAgreementHistory and AgreementPayment, and its Save writes or deletes the payment
 * according to AgreementPayment.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.CaseAgreement 
{
    public class CaseAgreement: BusinessObjects.CaseAgreement.objCaseAgreement
    {
        public CaseAgreement()
            : base() { }

        /// <summary>
        /// Copies every argument into the base properties. IDKLCaseAgreement and IDKLCase are not
        /// among them, so they keep whatever the base constructor leaves.
        /// </summary>
        public CaseAgreement(int idEntityNegotiator, string entityNegotiatorName, int idEntityVersus, string entityVersusName, string designation, decimal minValue, decimal maxValue, decimal value, DateTime? lastRevisionDate, DateTime? nextRevisionDate, string notes, int idSituation, string situation, int createdByUser, string createdByUserName, int modifiedByUser, string modifiedByUserName, DateTime? createDate, DateTime? modifyDate)
            : base(){
            this.IDEntityNegotiator = idEntityNegotiator;
            this.IDEntityVersus = idEntityVersus;
            this.Denomination = designation;
            this.MinimumAmount = minValue;
            this.MaximumAmount = maxValue;
            this.Amount = value;
            this.LastRevisionDate = lastRevisionDate;
            this.NextRevisionDate = nextRevisionDate;
            this.Notes = notes;
            this.IDKLCaseAgreementSituation = idSituation;
            this.CreatedByUser = createdByUser;
            this.ModifiedByUser= modifiedByUser;
            this.CreateDate = createDate;
            this.ModifyDate = modifyDate;
            this.EntityNegotiatorName = entityNegotiatorName;
            this.EntityVersusName = entityVersusName;
            this.CreatedByUserName = createdByUserName;
            this.ModifiedByUserName = modifiedByUserName;
            this.Situation= situation;
        }

        public bool HasChanged { get; set; }

        public bool HasHistoric { get; set; }

        public bool HasPayment { get; set; }

        /// <summary>
        /// Left null unless the loader finds HasHistoric set; history rows themselves never get
        /// one.
        /// </summary>
        public List<CaseAgreement> CaseAgreementHistory;

        /// <summary>
        /// Save stores this payment when it is not null and deletes the stored payment otherwise.
        /// </summary>
        public Payment.KLPayment AgreementPayment { get; set; }
        
    }
}
