/// <summary>
/// Description of Tax.
/// </summary>
namespace OBROTRA.BusinessObjects.Iva
{
	/// <summary>
	/// Description of Tax.
	/// </summary>
	public class objTax
	{
        /// <summary>
        /// Incluido is an int, not a bool; its values are not limited here.
        /// </summary>
        public int IvaID { get; set; }
        public string Sigla { get; set; }
        public decimal Iva { get; set; }
        public string Descricao { get; set; }
        public string Observacoes { get; set; }
        public int Incluido { get; set; }
    }
}
