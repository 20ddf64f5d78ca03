/*
 * Describes one bank branch: its own nullable BalcaoID, the owning bank's BancoID, name, address,
 * contact and note fields, and audit stamps.
 */
using System;

namespace OBROTRA.BusinessObjects.BankCounter
{
    public class objBankCounter
    {
        /// <summary>
        /// BalcaoID is nullable, so a branch object can exist before it has an ID; objBankAccount
        /// refers to a branch by the same property name.
        /// </summary>
        public Nullable<int> BalcaoID { get; set; }
        public Nullable<int> BancoID { get; set; }
        public string Balcao { get; set; }
        public string Morada { get; set; }
        public string Localidade { get; set; }
        public string CodPostal { get; set; }
        public string CodPostalLocal { get; set; }
        public string Telefone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Obs { get; set; }
        public string ContaTitular { get; set; }
        public Nullable <DateTime> CreateDate { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable <DateTime> ModifyDate { get; set; }    
        public Nullable<int> ModifiedByUser { get; set; }
    }
}
