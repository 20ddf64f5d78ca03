/*
 * Plain data holder for one bank record: its identifier, name and acronym, address and contact
 * fields, free-text notes and display flags, followed by nullable audit fields. It has no
 * behaviour, and every property is an auto-property with no validation.
 */
using System;

namespace OBROTRA.BusinessObjects.Bank
{
    public class objBank
    {
        public int BancoID { get; set; }
        public string Banco { get; set; }
        public string SiglaBanco { get; set; }
        public string Morada { get; set; }
        public string Localidade { get; set; }
        public string CodPostal { get; set; }
        public string CodPostalLocal { get; set; }
        public string Telefone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string HomePage { get; set; }
        public string Obs { get; set; }
        /// <summary>
        /// DisplayOrder, IsDefault and IsActive are nullable, so an unset value reads null rather
        /// than 0 or false, and each reader must decide how to treat null.
        /// </summary>
        public Nullable<int> DisplayOrder { get; set; }
        public Nullable<bool> IsDefault { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
    }
}
