/*
 * Plain data holder with public get/set properties only, keyed by PrecarioID and carrying amounts,
 * ids and text fields; it has no logic, so every value is whatever its loader assigned.
 */
namespace OBROTRA.BusinessEntities.Tarefa
{
    public class Template
    {
        public int PrecarioID { get; set; }

        public string Descricao { get; set; }

        public bool Tipo { get; set; }

        public decimal Valor { get; set; }

        public int MoedaID { get; set; }

        public string Obs { get; set; }

        public decimal ValorEuro { get; set; }

        public decimal Iva { get; set; }

        public int Duracao { get; set; }

        public string TipoDuracao { get; set; }

        public decimal Retencao { get; set; }

        public string RefInterna { get; set; }

        public int TipoUnidade { get; set; }

        public int PrazoJudicial { get; set; }

        public int TipoProcesso { get; set; }

        public int MudaEstadoPara { get; set; }

        /// <summary>
        /// Limite is a string here, unlike the DateTime Limite on KLTarefa, so any conversion
        /// between them happens outside this class.
        /// </summary>
        public string Limite { get; set; }

        public string Documento { get; set; }

        public int CategoriaID { get; set; }

        public int TipoUnidadeID { get; set; }
    }
}
