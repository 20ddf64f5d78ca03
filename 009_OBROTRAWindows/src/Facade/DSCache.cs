using System.Data;

namespace OBROTRA.Windows.Facade
{
    /// <summary>
    /// Cached lists loaded by CacheService. The table order is the order of the result sets of
    /// spCacheServiceSelect.
    /// </summary>
    public class DSCache : DataSet
    {
        public DSCache()
        {
            DataSetName = "DSCache";
            Cliente = new ClienteDataTable();
            Produto = new DataTable("Produto");
            Lote = new DataTable("Lote");
            LoteCategoria = new DataTable("LoteCategoria");
            LoteCalibre = new DataTable("LoteCalibre");
            LoteOrigem = new DataTable("LoteOrigem");
            Tables.AddRange(new DataTable[] { Cliente, Produto, Lote, LoteCategoria, LoteCalibre, LoteOrigem });
        }

        public ClienteDataTable Cliente { get; private set; }
        public DataTable Produto { get; private set; }
        public DataTable Lote { get; private set; }
        public DataTable LoteCategoria { get; private set; }
        public DataTable LoteCalibre { get; private set; }
        public DataTable LoteOrigem { get; private set; }

        public class ClienteDataTable : DataTable
        {
            public ClienteDataTable() : base("Cliente")
            {
                ClienteIDColumn = Columns.Add("ClienteID", typeof(int));
                NomeColumn = Columns.Add("Nome", typeof(string));
                NCColumn = Columns.Add("NC", typeof(string));
                MoradaColumn = Columns.Add("Morada", typeof(string));
                CodigoPostalColumn = Columns.Add("CodigoPostal", typeof(string));
                CPLocalidadeColumn = Columns.Add("CPLocalidade", typeof(string));
                RefInternaColumn = Columns.Add("RefInterna", typeof(string));
                RefContabilidadeColumn = Columns.Add("RefContabilidade", typeof(string));
            }

            public DataColumn ClienteIDColumn { get; private set; }
            public DataColumn NomeColumn { get; private set; }
            public DataColumn NCColumn { get; private set; }
            public DataColumn MoradaColumn { get; private set; }
            public DataColumn CodigoPostalColumn { get; private set; }
            public DataColumn CPLocalidadeColumn { get; private set; }
            public DataColumn RefInternaColumn { get; private set; }
            public DataColumn RefContabilidadeColumn { get; private set; }
        }
    }
}
