/*
 * Holds basic identification, address and contact fields for one entity as settable properties.
 */
namespace OBROTRA.BusinessObjects.Entity
{
    public class objEntity
    {
        /// <summary>
        /// The strings stay null until they are set. Only IDEntity has a non-null default, which is
        /// 0.
        /// </summary>
        public int IDEntity { get; set; }
        public string Entity { get; set; }
        public string Address { get; set; }
        public string Local { get; set; }
        public string PostalCode { get; set; }
        public string IdentificationNumber { get; set; }
        public string FiscalNumber { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
    }
}
