/*
 * Maps rows of the Opcao table for LINQ to SQL; IDOpcao is the database-generated key, and the
 * other three columns map to same-named string columns.
 */
using System.Data.Linq.Mapping;
using OBROTRA.BusinessObjects;

namespace OBROTRA.BusinessObjects.Option {
    [Table(Name = "Opcao")]
    public class OptionBilling {
        #region "Properties"
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IDOpcao { get; set; }
        [Column()]
        public string Opcao { get; set; }
        [Column()]
        public string Valor { get; set; }
        [Column()]
        public string Descricao { get; set; }
        #endregion
    }
}
