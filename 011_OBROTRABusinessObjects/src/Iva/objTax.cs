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
        /// <summary>
        /// The Obs column, read into Observacoes.
        /// </summary>
        public string Obs { get { return Observacoes; } set { Observacoes = value; } }
        public string IVATipo { get; set; }
        public bool IsDefault { get; set; }
        public int IDIVATipo { get; set; }
        public int IDIVARegiao { get; set; }
        public bool Activo { get; set; }
    }
}
