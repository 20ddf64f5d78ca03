/*
 * Carries one bank account: the bank and branch it belongs to, referenced by ID, and the account
 * identifiers in several forms (NIB, number, IBAN, BIC). It also holds the holder, notes, owner
 * links and audit fields, and does no format checking on any of the strings.
 */
using System;

namespace OBROTRA.BusinessObjects.BankAccount
{
    public class objBankAccount
    {
        public Nullable<int> ContaBancariaID { get; set; }
        public Nullable<int> BancoID {get; set;}
        public Nullable<int> BalcaoID {get; set;}
        public string NIB {get; set;}
        /// <summary>
        /// There are three separate nullable owner references, for client, company and supplier,
        /// and nothing here requires that exactly one of them is set.
        /// </summary>
        public Nullable<int> ClienteId {get; set;}
        public Nullable<int> EmpresaId {get; set;}
        public Nullable<int> FornecedorId {get; set;}
        public string Banco {get; set;}
        public string ContaNumero {get; set;}
        public string ContaNome {get; set;}
        public string IBAN {get; set;}
        public string BIC { get; set; }
        public string Notas {get; set;}
        public string ContaTitular { get; set; }
        public Nullable<bool> IsDefault { get; set; }
        public Nullable<DateTime> CreateDate { get; set; }
        public Nullable<int> CreatedByUser { get; set; }
        public Nullable<DateTime> ModifyDate { get; set; }
        public Nullable<int> ModifiedByUser { get; set; }
    }
}
