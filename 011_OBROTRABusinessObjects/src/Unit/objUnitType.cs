
/*
 * Holds a unit type as an integer key, three strings and the integer Decimas. The class has no
 * mapping attributes, and its empty constructor leaves the strings null and the integers 0.
 */
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.Unit
{
    /// <summary>
    /// Classe que representa um Unit no Business
    /// </summary>
    public class objUnitType
    {
        #region Enumerador
        #endregion

        #region Atributos
        #endregion

        #region Propriedades

        public int UnidadeID { get; set; }
        public string Unidade { get; set; }
        public string Sigla { get; set; }
        public string Observacoes { get; set; }
        public int Decimas { get; set; }

        #endregion

        #region Construtor

        public objUnitType()
        {
        } 
        #endregion
    }
}
