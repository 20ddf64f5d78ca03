/*
 * Flat data holder for one movement document: issuer identity and address, document numbering and
 * status, customer and supplier parties, three more addresses, start and end times and a vehicle.
 * Each address is split into four string properties, and the prefix (none, CustomerAddress_,
 * AddressTo_ or AddressFrom_) says which address a property belongs to. A new address field
 * therefore needs one property per prefix group.
 */
using System;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Documento
{
    public class MovementDocument
    {
        public string NIFEmitente { set; get; }
        public string CompanyName { set; get; }
        public string AddressDetail { set; get; }
        public string City { set; get; }
        public string PostalCode { set; get; }
        public string Country { set; get; }

        public int DocumentoID { set; get; }
        public string DocumentNumber { set; get; }
        public string ATDocCodeID { set; get; }
        public string MovementStatus { set; get; }
        /// <summary>
        /// Nullable, like CustomerID and the start and end times, so a missing value stays null
        /// instead of becoming DateTime.MinValue or 0.
        /// </summary>
        public DateTime? MovementDate { set; get; }

        public string MovementType { set; get; }
        public int? CustomerID { set; get; }
        public string CustomerTaxID { set; get; }
        public string SupplierTaxID { set; get; }
        public string CustomerName { set; get; }

        public string CustomerAddress_AddressDetail { set; get; }
        public string CustomerAddress_City { set; get; }
        public string CustomerAddress_PostalCode { set; get; }
        public string CustomerAddress_Country { set; get; }

        public string AddressTo_AddressDetail { set; get; }
        public string AddressTo_City { set; get; }
        public string AddressTo_PostalCode { set; get; }
        public string AddressTo_Country { set; get; }

        public string AddressFrom_AddressDetail { set; get; }
        public string AddressFrom_City { set; get; }
        public string AddressFrom_PostalCode { set; get; }
        public string AddressFrom_Country { set; get; }

        public DateTime? MovementStartTime { set; get; }
        
        public DateTime? MovementEndTime { set; get; }

        public string VehicleID { set; get; }

    }
}
