/*
 * Holds a company linked to an entity together with its billing settings. The constructor sets
 * unset ids to -1 instead of 0.
 */
namespace OBROTRA.BusinessObjects.Entity
{
    public class EntityCompany 
    {
        public int IDCompany { get; set; }
        public int IDEntity { get; set; }
        public string AcronymBilling { get; set; }
        public string LogoBillingPath { get; set; }
        public string Name { get; set; }
        public int IDTemplateBilling { get; set; }
        public int CreatedByUser { get; set; }
        public int ModifiedByUser { get; set; }
        public int IDCompanyParent { get; set; }
        public bool Billing { get; set; }
        public byte[] LogoBilling { get; set; }
        public bool HasPermission { get; set; }

        /// <summary>
        /// Callers that test for an unset id must compare with -1. Strings start empty, not null,
        /// so string operations on a new instance do not throw.
        /// </summary>
        public EntityCompany()
        {
            IDCompany = -1;
            IDEntity = -1;
            AcronymBilling = string.Empty;
            LogoBillingPath = string.Empty;
            Name = string.Empty;
            IDTemplateBilling = -1;
            CreatedByUser = -1;
            ModifiedByUser = -1;
            IDCompanyParent = -1;
            // Billing starts false but HasPermission starts true, so a new instance grants
            // permission until a caller clears it.
            Billing = false;
            // LogoBilling is not set by the constructor and stays null until assigned.
            HasPermission = true;
        }
    }
}
