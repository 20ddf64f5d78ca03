/*
 * Holds one payment condition with its display order and a default flag.
 */
namespace OBROTRA.BusinessObjects.Document
{
    public class objPaymentCondition
    {
        public int FormaPagamentoID { get; set; }
        public string FormaPagamento { get; set; }
        /// <summary>
        /// Utilizada and IsDefault are bools, while Manual is an int. Nothing here stops several
        /// conditions from having IsDefault set at once.
        /// </summary>
        public bool Utilizada { get; set; }
        public int Tempo { get; set; }
        public int PeriodoID { get; set; }
        public string Obs { get; set; }
        public int UtilizadorID { get; set; }
        public int Manual { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsDefault { get; set; }
    }

}
