/*
 * Holds one numbering format with a name, example, format string, country code and an Anual flag,
 * and carries no LINQ to SQL mapping attributes.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace OBROTRA.BusinessObjects.NumberingFormat
{
    public class NumberingFormat
    {
        public int IDFormatoNumeracao { get; set; }
        public string Nome { get; set; }
        public string Exemplo { get; set; }
        public string Formato { get; set; }
        public bool Anual { get; set; }
        public string CountryISO { get; set; }
    }
}
