/*
 * Plain data object for a VAT exemption reason. It uses its own field names Ordem, Codigo, Normas
 * and a DisponivelPT flag, alongside IsDefault, IsActive, IDSetup and audit fields, all nullable
 * or strings except the ID.
 */
using System;

namespace OBROTRA.BusinessObjects.VATExemptionReason
{
    public class objVATExemptionReason
    {
        public int IDMotivoIsencao { get; set; }
        public string MotivoIsencao { get; set; }
        public int? Ordem { get; set; }
        public string Codigo { get; set; }
        public string Normas { get; set; }
        public bool? DisponivelPT { get; set; }
        public bool? IsDefault { get; set; }
        public bool? IsActive { get; set; }
        public int? IDSetup { get; set; }
        public DateTime? CreateDate { get; set; }
        public int? CreatedByUser { get; set; }
        public DateTime? ModifyDate { get; set; }
        public int? ModifiedByUser { get; set; }
    }
}
