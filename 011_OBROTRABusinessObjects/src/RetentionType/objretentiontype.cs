/*
 * Plain data object for a retention type. It holds a Sigla, a Descricao, an optional decimal Taxa
 * and notes, plus order, default and active flags, IDSetup and audit fields, all nullable except
 * the ID.
 */
using System;

namespace OBROTRA.BusinessObjects.RetentionType
{
    public class objRetentionType
    {
        public int TiporetencaoID { get; set; }
        public string Sigla { get; set; }
        public string Descricao { get; set; }
        public decimal? Taxa { get; set; }
        public string Obs { get; set; }
        public int? DisplayOrder { get; set; }
        public bool? IsDefault { get; set; }
        public bool? IsActive { get; set; }
        public int? IDSetup { get; set; }
        public DateTime? CreateDate { get; set; }
        public int? CreatedByUser { get; set; }
        public DateTime? ModifyDate { get; set; }
        public int? ModifiedByUser { get; set; }
    }
}
