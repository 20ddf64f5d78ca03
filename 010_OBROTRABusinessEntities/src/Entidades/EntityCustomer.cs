/*
 * Models a customer entity and its alerts as plain property bags with no behaviour beyond default
 * values. EntityCustomer gathers references to other records as int ids, commercial and register
 * text, credit and billing totals as decimals, and five canvasser id and percentage pairs. It also
 * holds two lists: lstAlerts of AlertCustomer and KLCustomerTeam. AlertCustomer records one
 * alert's on/off state, the users and dates of its creation and last change, whether it was sent,
 * and an email address. Nothing here checks that percentages add up or that ids exist; callers
 * fill and read the values.
 */
using System;
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Entity;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityCustomer
    {
        public int iIDEntity
        {
            get;
            set;
        }

        public int iIDAttributeCustomer
        {
            get;
            set;
        }

        public int iIDPaymentCondition
        {
            get;
            set;
        }

        public int iIDPaymentMethod
        {
            get;
            set;
        }

        public int iIDCustomerType
        {
            get;
            set;
        }

        public int iIDWCustomerStatus
        {
            get;
            set;
        }

        public int iIDEntityManager
        {
            get;
            set;
        }

        public int iIDEntitySubstituteManager
        {
            get;
            set;
        }

        public int iIDBusinessActivity
        {
            get;
            set;
        }

        public int iIDEntityResponsible
        {
            get;
            set;
        }

        public int iDefaultPriceType
        {
            get;
            set;
        }

        public int iIDSecondaryCurrency
        {
            get;
            set;
        }

        public int iIDEntityCanvasser
        {
            get;
            set;
        }

        /// <summary>
        /// A new customer is inactive, with newsletter, publish and alerts off, until these flags
        /// are set.
        /// </summary>
        public bool bIsActive
        {
            get;
            set;
        }

        public bool bNewsletter
        {
            get;
            set;
        }

        public bool bPublish
        {
            get;
            set;
        }

        public bool bActiveAlerts
        {
            get;
            set;
        }

        public string sCustomerManager
        {
            get;
            set;
        }

        public string sCustomerResponsible
        {
            get;
            set;
        }

        public string sInternalReference
        {
            get;
            set;
        }

        public string sAccountableReference
        {
            get;
            set;
        }

        public string sSchedule
        {
            get;
            set;
        }

        public string sComercialName
        {
            get;
            set;
        }

        public string sDimension
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }

        public string sReference
        {
            get;
            set;
        }

        public string sSocialPurpose
        {
            get;
            set;
        }

        public string sSituation
        {
            get;
            set;
        }

        public string sComercialRegisterNumber
        {
            get;
            set;
        }

        public string sComercialRegisterLocal
        {
            get;
            set;
        }

        public string sHowHearAboutUs
        {
            get;
            set;
        }

        public decimal dSocialCapital
        {
            get;
            set;
        }

        public decimal dPriceHour
        {
            get;
            set;
        }

        public decimal dCreditValue
        {
            get;
            set;
        }

        public decimal dBilledCredit
        {
            get;
            set;
        }

        public decimal dNotBilledCredit
        {
            get;
            set;
        }

        public decimal dCurrentAccountBalance
        {
            get;
            set;
        }

        public decimal dTotalBilled
        {
            get;
            set;
        }

        public decimal dTotalPayed
        {
            get;
            set;
        }

        public decimal dAdvancedBalance
        {
            get;
            set;
        }

        public string Treatment
        {
            get;
            set;
        }

        public DateTime dtComercialRegisterDate
        {
            get;
            set;
        }

        public string PurchaseOrder
        {
            get;
            set;
        }

        /// <summary>
        /// The first canvasser's percentage. Canvassers 2 to 5 follow as IDEntityCanvasserN and
        /// CanvasserPercentageN pairs, each percentage starting at zero.
        /// </summary>
        public decimal CanvasserPercentage
        {
            get;
            set;
        }

        public int IDEntityCanvasser2
        {
            get;
            set;
        }

        public decimal CanvasserPercentage2
        {
            get;
            set;
        }

        public int IDEntityCanvasser3
        {
            get;
            set;
        }

        public decimal CanvasserPercentage3
        {
            get;
            set;
        }

        public int IDEntityCanvasser4
        {
            get;
            set;
        }

        public decimal CanvasserPercentage4
        {
            get;
            set;
        }

        public int IDEntityCanvasser5
        {
            get;
            set;
        }

        public decimal CanvasserPercentage5
        {
            get;
            set;
        }

        /// <summary>
        /// This is a public field, not a property. Its initializer runs before the constructor
        /// body, so every customer starts with an empty, non-null alert list that callers add to
        /// directly.
        /// </summary>
        public List<AlertCustomer> lstAlerts = new List<AlertCustomer>();

        public int IDTax
        {
            get;
            set;
        }

        public int IDRetention
        {
            get;
            set;
        }

        public int IDBankAccount
        {
            get;
            set;
        }

        public int IDFiscalSource
        {
            get;
            set;
        }

        /// <summary>
        /// The property shares its name with its element type. In the constructor the left side of
        /// the assignment resolves to this property, while the type argument resolves to the type.
        /// </summary>
        public List<KLCustomerTeam> KLCustomerTeam {
            get;
            set;
        }

        /// <summary>
        /// Sets the defaults a new customer starts with: -1 for most id fields, false for the
        /// flags, empty strings, zero amounts, DateTime.MinValue for the register date, and an
        /// empty team list.
        /// </summary>
        public EntityCustomer()
        {
            iIDEntity = -1;
            iIDAttributeCustomer = -1;
            iIDPaymentCondition = -1;
            iIDPaymentMethod = -1;
            iIDCustomerType = -1;
            iIDWCustomerStatus = -1;
            iIDEntityManager = -1;
            iIDEntitySubstituteManager = -1;
            iIDBusinessActivity = -1;
            iIDEntityResponsible = -1;
            iDefaultPriceType = -1;
            iIDSecondaryCurrency = -1;

            bIsActive = false;
            bNewsletter = false;
            bPublish = false;
            bActiveAlerts = false;

            sCustomerManager = string.Empty;
            sCustomerResponsible = string.Empty;
            sInternalReference = string.Empty;
            sAccountableReference = string.Empty;
            sSchedule = string.Empty;
            sComercialName = string.Empty;
            sDimension = string.Empty;
            sNotes = string.Empty;
            sReference = string.Empty;
            sSocialPurpose = string.Empty;
            sSituation = string.Empty;
            sComercialRegisterNumber = string.Empty;
            sComercialRegisterLocal = string.Empty;
            sHowHearAboutUs = string.Empty;

            dSocialCapital = decimal.Zero;
            dPriceHour = decimal.Zero;
            dCreditValue = decimal.Zero;
            dBilledCredit = decimal.Zero;
            dNotBilledCredit = decimal.Zero;
            dCurrentAccountBalance = decimal.Zero;
            dTotalBilled = decimal.Zero;
            dTotalPayed = decimal.Zero;
            dAdvancedBalance = decimal.Zero;

            // DateTime is a value type, so an unset register date is held as DateTime.MinValue,
            // the same value as default(DateTime), rather than as null.
            dtComercialRegisterDate = DateTime.MinValue;
            Treatment = string.Empty;

            PurchaseOrder = string.Empty;
            CanvasserPercentage = decimal.Zero;
            
            IDEntityCanvasser2 = -1;
            CanvasserPercentage2 = decimal.Zero;

            IDEntityCanvasser3 = -1;
            CanvasserPercentage3 = decimal.Zero;

            IDEntityCanvasser4 = -1;
            CanvasserPercentage4 = decimal.Zero;

            IDEntityCanvasser5 = -1;
            CanvasserPercentage5 = decimal.Zero;

            IDTax = -1;
            IDRetention = -1;
            IDBankAccount = -1;
            IDFiscalSource = -1;

            // Replaces the null the auto-property would otherwise hold, so callers can add team
            // members without a null check.
            KLCustomerTeam = new List<KLCustomerTeam>();
        }
    }

    /// <summary>
    /// One alert attached to a customer through EntityCustomer.lstAlerts. It holds the alert id, an
    /// active flag, audit users and dates, a sent flag and an email address.
    /// </summary>
    public class AlertCustomer
    {
        public int iIDAlert
        {
            get;
            set;
        }

        public bool bActive
        {
            get;
            set;
        }

        public int CreatedByUser
        {
            get;
            set;
        }
        public int ModifiedByUser
        {
            get;
            set;
        }
        public DateTime CreateDate
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so an alert that was never modified carries no modify date. CreateDate always
        /// holds a value, which is DateTime.MinValue when unset.
        /// </summary>
        public DateTime? ModifyDate
        {
            get;
            set;
        }
        public bool bSentToCustomer
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Assigns nothing. The ints start at 0, the flags at false, Email at null, CreateDate at
        /// DateTime.MinValue and ModifyDate at null.
        /// </summary>
        public AlertCustomer()
        {
        }
    }
}
