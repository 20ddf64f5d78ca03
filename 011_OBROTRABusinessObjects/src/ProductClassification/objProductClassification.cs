/*
 * Plain data object pairing a ClassificacaoID with its Classificacao text.
 */
namespace OBROTRA.BusinessObjects.ProductClassification
{
    public class objProductClassification
    {
        public int ClassificacaoID { get; set; }
        public string Classificacao { get; set; }
    }
}
