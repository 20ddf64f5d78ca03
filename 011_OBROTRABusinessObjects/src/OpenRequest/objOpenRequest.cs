/*
 * Holds one open-request record as plain data with no behavior beyond its constructor. The
 * constructor makes sure KLFolderLawfirm starts as an empty list rather than null. Every ID except
 * the key is nullable, so null marks an unset link.
 */
using OBROTRA.BusinessObjects.OpeningForm;
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessObjects.OpenRequest
{
    public class objOpenRequest
    {
        public int IDOpenRequest { get; set; }
        public int? IDEntityCustomer { get; set; }
        public int? IDEntityCustomerPotential { get; set; }
        public int? IDManager { get; set; }
        public int? IDCanvasser { get; set; }
        public string Description { get; set; }
        public string Reference { get; set; }
        public string ClientReference { get; set; }
        public DateTime? Date { get; set; }
        public int? IDStatus { get; set; }
        public int? IDKLFolder { get; set; }
        public int? IDProposal { get; set; }
        public int? CreatedByUser { get; set; }
        public DateTime? CreateDate { get; set; }
        public int? ModifiedByUser { get; set; }
        public DateTime? ModifyDate { get; set; }
        public DateTime? DateStatus { get; set; }
        public string UserStatus { get; set; }
        public string MatterStatus { get; set; }

        public bool? ConvertToFinalMatter { get; set; }
        public bool? IsOpeningFormAvailable { get; set; }
        public int? IDOpeningForm { get; set; }
        /// <summary>
        /// Untyped table with no schema set here: its columns depend on whatever fills it, and it
        /// stays null until assigned.
        /// </summary>
        public System.Data.DataTable OpeningForm { get; set; }
        public List<objKLFolderLawfirm> KLFolderLawfirm { get; set; }

        public objOpenRequest()
        {
            // A new object gets an empty list so callers can add to it at once; assigning null
            // later through the public setter would undo this.
            this.KLFolderLawfirm = new List<objKLFolderLawfirm>();
        }
    }
}
