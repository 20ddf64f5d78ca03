/*
 * Holds the details of a registering client: company, contact, address, person in charge and
 * references. It has the same class name as the user class in the User namespace, so code that
 * uses both must qualify the names. With no constructor, strings start null and integers 0.
 */
using System;

namespace OBROTRA.BusinessObjects.UserRegistry
{
    public class objUser
    {
        public Int32 iClientStatusId { get; set; }
        public String sCompanyName { get; set; }
        public String sVatNumber { get; set; }
        public Int32 iActivityId { get; set; }
        public String sOtherActivity { get; set; }
        public String sEmail { get; set; }
        public String sWebsite { get; set; }
        public String sPhone { get; set; }
        public String sCellPhone { get; set; }
        public String sFax { get; set; }
        public String sAddress { get; set; }
        public String sPostalCode { get; set; }
        public String sPostalCodeLocal { get; set; }

        public String sInChargeName { get; set; }
        public String sInChargePosition { get; set; }
        public String sInChargeEmail { get; set; }
        public String sInternalRef { get; set; }
        public String sAccountRef { get; set; }
    }
}
