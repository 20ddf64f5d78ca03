/*
 * Holds map reports and the data behind them. Mapa stores one report's name, description, SQL
 * queries, layout stream and type flags. MapaBusinessRules is a set of static calls that forward
 * to MapaDataAccess, MapaConfigDataAccess and BaseDataAccess for sales, IVA, payment and totals
 * data, map configuration and layouts, and raw SQL text. Most data calls come in pairs: a
 * single-day overload passes the same date as both start and end, and an overload taking "ds,
 * sTable" fills a table in a DataSet the caller owns instead of returning a new one. GetFechoCaixa
 * chains four such fills into one DataSet. MapaFormatoBusinessRules maps a listing and a format to
 * a report XML path.
 */
using System;
using System.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using BusinessEntities = OBROTRA.BusinessEntities;

namespace OBROTRA.BusinessEntities.Mapa
{
    using DataAccess = OBROTRA.DataAccess.Mapa;

	#region Mapa
	/*THIS IS A BUSINESS ENTITY*/

	public class Mapa
	{
		#region Variables
		string name, description;
		int mapaID;
		string mapaKey;
		/// <summary>
		/// HaveParameters and CountParameterControls both call into this collection, so if
		/// MapaSqlQueries is set to null, reading either property throws a NullReferenceException.
		/// </summary>
		MapaSQLCollection mapaSQL;
        /// <summary>
        /// Stays null until the setter assigns a stream; the getter returns this same object each
        /// time, not a copy.
        /// </summary>
        System.IO.MemoryStream layout;		
        /// <summary>
        /// Set only through TemLayout; nothing in this file keeps it in step with whether layout is
        /// null.
        /// </summary>
        bool temLayout;
		#endregion

        /// <summary>
        /// Neither the constructor nor MapaBusinessRules.Get sets this, so it stays null until a
        /// caller assigns it.
        /// </summary>
        public string TranslateKey { get; set; }

		#region Construtor
		/*THIS HOLDS THE DEFAULT VALUES*/
		public Mapa()
		{
            // IDMapa starts at -1; MapaBusinessRules.Get queries with the current IDMapa, so a
            // caller sets it before calling Get.
            name			= "";
            description		= "";
            mapaID = -1;
            mapaKey	= "";
			// The collection is created here so the parameter properties work on a new Mapa; the
			// layout stream is not created and the bool flags start false.
			mapaSQL = new MapaSQLCollection();		
		}
		#endregion

		#region Propriedades

		public string Name
		{
			get
			{
				return name;
			} 
			set
			{
				name = value;
			} 
		}

		public string Description
		{
			get
			{
				return description;
			} 
			set
			{
				description = value;
			} 
		}

		public int IDMapa
		{
			get
			{
				return mapaID;
			} 
			set
			{
				mapaID = value;
			} 
		}

		public string MapaKey
		{
			get
			{
				return mapaKey;
			} 
			set
			{
				mapaKey = value;
			} 
		}

		public bool HaveParameters
		{
			get
			{
				// The answer comes entirely from the query collection; Mapa keeps no parameter
				// state of its own.
				return mapaSQL.HaveParameters();
			}
		}

        public int CountParameterControls
        {
            get
            {
                return mapaSQL.CountParameterControls();
            }
        }

		public MapaSQLCollection MapaSqlQueries 
		{
			get
			{
				return mapaSQL;
			}

			set
			{
				mapaSQL = value;
			} 			 
		}
        
        public System.IO.MemoryStream Layout
        {
            get
            {
                // When no layout was assigned, null is returned without any seek.
                if (layout != null)
                {
                    // Para resolver o problema do layout estar vazio na segunda vez
                    layout.Seek(0, System.IO.SeekOrigin.Begin);
                }

                return layout;
            }

            set
            {
                layout = value;
            }
        }
 
	
        public bool TemLayout
        {
            get
            {
                return temLayout ;
            }

            set
            {
                temLayout = value;
            } 			 
        }

        public bool IsSpreadSheet { get; set; }
        
        public bool IsInvoice { get; set; }

        public bool IsDocumentViewer { get; set; }
		#endregion
		
    }
	#endregion

	#region MapaBusinessRules
	/// <summary>
	/// Every member is static and the constructor is empty, so instances carry no state.
	/// </summary>
	public class MapaBusinessRules : BaseBusinessRules
	{
		public MapaBusinessRules()
		{
		}

		#region SQLExecuteNonQuery
		/// <summary>
		/// Executa o comando sql passado como parametro 
		/// </summary>
		/// <param name="sSQL">comando sql a executar</param>
		public static void SQLExecuteNonQuery(string sSQL)
		{
            // The SQL text is handed to BaseDataAccess as given, with no parameters.
            OBROTRA.DataAccess.BaseDataAccess.SQLExecuteNonQuery(sSQL);
		}
		#endregion

        #region SQLExecuteNonQueryACCESS
        /// <summary>
        /// Executa o comando sql passado como parametro 
        /// </summary>
        /// <param name="sSQL">comando sql a executar</param>
        public static void SQLExecuteNonQueryACCESS(string sSQL)
        {
            // Goes to BaseDataAccess's separate ACCESS method rather than the default
            // SQLExecuteNonQuery.
            OBROTRA.DataAccess.BaseDataAccess.SQLExecuteNonQueryACCESS(sSQL);
        }
        #endregion

        #region SQLExecuteReader
        /// <summary>
        /// Executa o comando de SQL passado como parametro
        /// </summary>
        /// <param name="sSQL">comando sql a executar</param>
        /// <returns>IDataReader</returns>
        public static IDataReader SQLExecuteReader(string sSQL)
        {
            // The caller owns the returned reader and must dispose it, as the readers in Get and
            // elsewhere are disposed with using.
            return OBROTRA.DataAccess.BaseDataAccess.SQLExecuteReader(sSQL);
        }
        #endregion

		#region GetFechoCaixa
		/// <summary>
		/// Fills the caller's DataSet for one day, dataInicial. Familia picks the per-family sales
		/// query, SubFamilia the per-subfamily one, and any other grouping the plain per-day one.
		/// IVA, payments and totals follow. ds is passed by ref but never reassigned, so the
		/// caller's DataSet instance receives the tables.
		/// </summary>
		public static void GetFechoCaixa(DateTime dataInicial, ref DataSet ds, EnumVendasAgrupamento eVendasAgrupamento)
		{
            if (eVendasAgrupamento == EnumVendasAgrupamento.Familia)
            {
                GetVendaByDiaFamiliaDataSet(dataInicial, ds, "MapaVendas");
            }
            else if (eVendasAgrupamento == EnumVendasAgrupamento.SubFamilia)
            {
                GetVendaByDiaSubFamiliaDataSet(dataInicial, ds, "MapaVendas");
            }
            else
            {
                GetVendaByDiaDataSet(dataInicial, ds, "MapaVendas");
            }
			
			// The four table names are fixed here; code reading the result finds the tables as
			// MapaVendas, MapaIVA, MapaPagamentos and MapaTotais.
			GetIVAByDiaDataSet(dataInicial, ds, "MapaIVA");

            GetVendasByPagamentoDataSet(dataInicial, ds, "MapaPagamentos");

            GetTotaisByDiaDataSet(dataInicial, ds, "MapaTotais");
		}
		#endregion

        public static DataSet ReportTotalByDate(int tipodocumentoID, DateTime startDate, DateTime endDate, string sCultureKey)
        {
            // The document type ID, both dates and the culture key are forwarded unchanged;
            // MapaDataAccess builds the DataSet.
            return DataAccess.MapaDataAccess.ReportTotalByDate(tipodocumentoID, startDate, endDate, sCultureKey);
        }

        #region GetVendaDataSet

	    /// <summary>
	    /// Passes -1 for both the client and the product argument; the By-Cliente and By-Produto
	    /// overloads below replace one of the two with a real ID and keep -1 in the other.
	    /// </summary>
	    public static DataSet GetVendaDataSet(DateTime dataInicial, DateTime dataFinal)
	    {
	        return DataAccess.MapaDataAccess.GetVendaDataSet(dataInicial, dataFinal, -1, -1);
	    }

	    public static DataSet GetVendaByClienteDataSet(DateTime dataInicial, DateTime dataFinal, int clienteID)
	    {
	        return DataAccess.MapaDataAccess.GetVendaDataSet(dataInicial, dataFinal, clienteID, -1);
	    }

	    public static DataSet GetVendaByProdutoDataSet(DateTime dataInicial, DateTime dataFinal, int produtoID)
	    {
            return DataAccess.MapaDataAccess.GetVendaDataSet(dataInicial, dataFinal, -1, produtoID);
	    }

        /// <summary>
        /// A single day is sent as a range whose start and end are the same date, for example 5
        /// March as 5 March to 5 March.
        /// </summary>
        public static DataSet GetVendaByDiaDataSet(DateTime dataDia)
        {
            return DataAccess.MapaDataAccess.GetVendaByDiaDataSet(dataDia, dataDia);
        }

        public static DataSet GetVendaByDiaDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return DataAccess.MapaDataAccess.GetVendaByDiaDataSet(dataInicial, dataFinal);
        }

        /// <summary>
        /// Unlike the returning overloads, this one writes into table sTable of the DataSet the
        /// caller passes in.
        /// </summary>
        public static void GetVendaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaDataSet(dataInicial, dataFinal, -1, -1, ds, sTable);
        }

        public static void GetVendaByClienteDataSet(DateTime dataInicial, DateTime dataFinal, int clienteID, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaDataSet(dataInicial, dataFinal, clienteID, -1, ds, sTable);
        }

        public static void GetVendaByProdutoDataSet(DateTime dataInicial, DateTime dataFinal, int produtoID, DataSet ds, string sTable)
	    {
            DataAccess.MapaDataAccess.GetVendaDataSet(dataInicial, dataFinal, -1, produtoID, ds, sTable);
	    }

        public static void GetVendaByDiaDataSet(DateTime dataDia, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaByDiaDataSet(dataDia, dataDia, ds, sTable);
        }

        public static void GetVendaByDiaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaByDiaDataSet(dataInicial, dataFinal, ds, sTable);
        }

        /// <summary>
        /// Per-family sales for one day; GetFechoCaixa uses this overload for the Familia grouping.
        /// </summary>
        public static void GetVendaByDiaFamiliaDataSet(DateTime dataDia, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaByDiaFamiliaDataSet(dataDia, dataDia, ds, sTable);
        }

        public static void GetVendaByDiaFamiliaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaByDiaFamiliaDataSet(dataInicial, dataFinal, ds, sTable);
        }

        /// <summary>
        /// Per-subfamily sales for one day; GetFechoCaixa uses this overload for the SubFamilia
        /// grouping.
        /// </summary>
        public static void GetVendaByDiaSubFamiliaDataSet(DateTime dataDia, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaByDiaSubFamiliaDataSet(dataDia, dataDia, ds, sTable);
        }

        public static void GetVendaByDiaSubFamiliaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendaByDiaSubFamiliaDataSet(dataInicial, dataFinal, ds, sTable);
        }
        #endregion

        #region GetVendasByPagamentoDataSet
        /// <summary>
        /// Payment breakdown for one day, sent as the same date for start and end.
        /// </summary>
        public static DataSet GetVendasByPagamentoDataSet(DateTime dataDia)
        {
            return DataAccess.MapaDataAccess.GetVendasByPagamentoDataSet(dataDia, dataDia);
        }

        public static DataSet GetVendasByPagamentoDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return DataAccess.MapaDataAccess.GetVendasByPagamentoDataSet(dataInicial, dataFinal);
        }

        public static void GetVendasByPagamentoDataSet(DateTime dataDia, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendasByPagamentoDataSet(dataDia, dataDia, ds, sTable);
        }

        public static void GetVendasByPagamentoDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetVendasByPagamentoDataSet(dataInicial, dataFinal, ds, sTable);
        }
        #endregion

        #region GetIVAByDiaDataSet
        /// <summary>
        /// IVA per day for a single date; GetFechoCaixa uses the fill overload of this group.
        /// </summary>
        public static DataSet GetIVAByDiaDataSet(DateTime dataDia)
        {
            return DataAccess.MapaDataAccess.GetIVAByDiaDataSet(dataDia, dataDia);
        }

        public static DataSet GetIVAByDiaDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return DataAccess.MapaDataAccess.GetIVAByDiaDataSet(dataInicial, dataFinal);
        }

        /// <summary>
        /// The single date is forwarded as both start and end; how a month is derived from it is
        /// left to MapaDataAccess.
        /// </summary>
        public static DataSet GetIVAByMesDataSet(DateTime dataInicial)
        {
            return DataAccess.MapaDataAccess.GetIVAByMesDataSet(dataInicial, dataInicial);
        }

        public static DataSet GetIVAByMesDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return DataAccess.MapaDataAccess.GetIVAByMesDataSet(dataInicial, dataFinal);
        }

        public static void GetIVAByDiaDataSet(DateTime dataDia, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetIVAByDiaDataSet(dataDia, dataDia, ds, sTable);
        }

        public static void GetIVAByDiaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetIVAByDiaDataSet(dataInicial, dataFinal, ds, sTable);
        }

        public static void GetIVAByMesDataSet(DateTime dataInicial, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetIVAByMesDataSet(dataInicial, dataInicial, ds, sTable);
        }

        public static void GetIVAByMesDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetIVAByMesDataSet(dataInicial, dataFinal, ds, sTable);
        }
        #endregion

        #region GetTotaisByDiaDataSet
        /// <summary>
        /// Totals for one day; GetFechoCaixa calls the fill overload of this group last.
        /// </summary>
        public static DataSet GetTotaisByDiaDataSet(DateTime dataDia)
        {
            return DataAccess.MapaDataAccess.GetTotaisByDiaDataSet(dataDia, dataDia);
        }

        public static DataSet GetTotaisByDiaDataSet(DateTime dataInicial, DateTime dataFinal)
        {
            return DataAccess.MapaDataAccess.GetTotaisByDiaDataSet(dataInicial, dataFinal);
        }

        public static void GetTotaisByDiaDataSet(DateTime dataDia, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetTotaisByDiaDataSet(dataDia, dataDia, ds, sTable);
        }

        public static void GetTotaisByDiaDataSet(DateTime dataInicial, DateTime dataFinal, DataSet ds, string sTable)
        {
            DataAccess.MapaDataAccess.GetTotaisByDiaDataSet(dataInicial, dataFinal, ds, sTable);
        }
        #endregion

		#region Get
		/// <summary>
		/// registo must not be null, and its IDMapa selects the row. Each row read overwrites the
		/// fields, so with several rows the last one wins, and with none registo stays as it was.
		/// Queries, layout, MapaKey, TemLayout and TranslateKey are not loaded here.
		/// </summary>
		public static void Get(ref Mapa registo)
		{
			using (IDataReader datareader = DataAccess.MapaConfigDataAccess.Get(registo.IDMapa))
			{
				while (datareader.Read())
				{
					// Each column is copied only when not DBNull, so a null column keeps the value
					// registo already had.
					if (!datareader.IsDBNull(datareader.GetOrdinal("IDMapa")))
						registo.IDMapa = datareader.GetInt32(datareader.GetOrdinal("IDMapa"));
		            
					if (!datareader.IsDBNull(datareader.GetOrdinal("Nome")))
						registo.Name = datareader.GetString(datareader.GetOrdinal("Nome"));

					if (!datareader.IsDBNull(datareader.GetOrdinal("Descricao")))
						registo.Description = datareader.GetString(datareader.GetOrdinal("Descricao"));

	                if (!datareader.IsDBNull(datareader.GetOrdinal("IsSpreadSheet")))
	                    registo.IsSpreadSheet = datareader.GetBoolean(datareader.GetOrdinal("IsSpreadSheet"));

	                if (!datareader.IsDBNull(datareader.GetOrdinal("IsDocumentViewer")))
	                    registo.IsDocumentViewer = datareader.GetBoolean(datareader.GetOrdinal("IsDocumentViewer"));

	                if (!datareader.IsDBNull(datareader.GetOrdinal("IsInvoice")))
	                    registo.IsInvoice = datareader.GetBoolean(datareader.GetOrdinal("IsInvoice"));
				}
			}
		}
		#endregion
        

		#region GetMapas
        public static IDataReader GetMapas(EnumAplication eAplicacao, int idUser, string cultureKey)
        {
            // The application enum is cast to int before it reaches the data-access layer.
            return DataAccess.MapaConfigDataAccess.GetMapas((int)eAplicacao, idUser, cultureKey);
        }
		#endregion

		#region CarregaMapa

        public static IDataReader CarregaMapaReader(string sSQL)
        {
            // Same call as SQLExecuteReader; the caller must dispose the reader.
            return OBROTRA.DataAccess.BaseDataAccess.SQLExecuteReader(sSQL);
        }

        public static DataSet CarregaMapaDataSet(string sSQL)
        {
            return OBROTRA.DataAccess.BaseDataAccess.SQLExecuteDataSet(sSQL);
        }

        public static int MapaRecordCount(string sSQL)
        {
            // Returns the int that SQLExecuteScalar gives back, so the query in sSQL decides what
            // is counted.
            return OBROTRA.DataAccess.BaseDataAccess.SQLExecuteScalar(sSQL);
        }

        public static void LoadMapaLoadDataSet(string sSQL, DataSet ds, string sTableName)
        {
            // Rows go into the table named sTableName in the caller's DataSet.
            OBROTRA.DataAccess.BaseDataAccess.SQLLoadDataSet(sSQL, ds, sTableName);
        }

        public static void LoadMapaLoadDataSetACCESS(string sSQL, DataSet ds, string sTableName)
        {
            OBROTRA.DataAccess.BaseDataAccess.SQLLoadDataSetACCESS(sSQL, ds, sTableName);
        }

	    #endregion

        #region Update
        /// <summary>
        /// Atualiza o registo na base de dados.
        /// </summary>
        /// <param name="sql">String com o sql a executar</param>
        public static void Update(string sql)
        {
            // Runs the given SQL as it stands through SQLExecuteNonQuery; nothing is built or
            // checked here.
            SQLExecuteNonQuery(sql);
        }
        #endregion



        #region MapaLayout
        public static IDataReader GetMapaLayoutByUser(EnumAplication eAplicacao, int idUtilizador)
        {
            // The data-access call takes the user ID first and the application second, the reverse
            // of this method's parameter order.
            return DataAccess.MapaConfigDataAccess.GetMapaLayout(idUtilizador, (int)eAplicacao);
        }

        public static IDataReader GetUserMapaLayout(EnumAplication eAplicacao, int idUtilizador)
        {
            return DataAccess.MapaConfigDataAccess.GetUserMapaLayout(idUtilizador, (int)eAplicacao);
        }

        public static IDataReader GetMapaLayoutByIDMapaLayout(int idMapaLayout)
        {
            // Uses the one-argument GetMapaLayout overload, which looks a layout up by its own ID
            // rather than by user and application.
            return DataAccess.MapaConfigDataAccess.GetMapaLayout(idMapaLayout);
        }

        public static int InsertMapaLayout(int idMapaLayoutPai, string nome, string descricao, int ordem, int nivel,
                                           int idMapaOrigem, byte[] layoutArray, int idUtilizador)
        {
            // The layout is sent as a byte array; the int returned by MapaConfigDataAccess is
            // passed straight back to the caller.
            return DataAccess.MapaConfigDataAccess.InsertMapaLayout(idMapaLayoutPai, nome, descricao, ordem, nivel, idMapaOrigem,
                                                   layoutArray, idUtilizador);
        }

        public static void DeleteMapLayout(int idMapLayout)
        {
            DataAccess.MapaConfigDataAccess.DeleteMapLayout(idMapLayout);
        }

        public static void UpdateNameMapLayout(int idMapLayout, string newName)
        {
            // Forwards to the data-access method named UdateNameMapLayout.
            DataAccess.MapaConfigDataAccess.UdateNameMapLayout(idMapLayout, newName);
        }

        public static bool hasCorporatePermission(int idOBROTRAUser)
        {
            return DataAccess.MapaConfigDataAccess.hasCorporatePermission(idOBROTRAUser);
        }

        public static void UpdateMapLayout(int iIDMapLayout, int iIDParent, int iLevel, int iDiferenceLevel)
        {
            // Moves a layout under another parent, passing the new level and the level difference
            // along; the stored layout bytes are untouched.
            DataAccess.MapaConfigDataAccess.UpdateMapLayoutParent(iIDMapLayout, iIDParent, iLevel, iDiferenceLevel);
        }

        public static void UpdateMapLayout(int iIDMapLayout, byte[] layout)
        {
            // Replaces only the stored layout bytes of the given layout ID.
            DataAccess.MapaConfigDataAccess.UpdateMapLayout(iIDMapLayout, layout);
        }
        #endregion

        #region Report Totals

        public static DataSet ReportPaymentsByType(int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            // Document type, date range and culture are forwarded unchanged, as in the other
            // report calls below.
            return DataAccess.MapaDataAccess.ReportPaymentsByType(tipodocumentoID, startDate, endDate, sCurrentCulture);
        }

        public static DataSet ReportPaymentsByDay(int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            return DataAccess.MapaDataAccess.ReportPaymentsByDay(tipodocumentoID, startDate, endDate, sCurrentCulture);
        }

        public static DataSet ReportExpensesByDate(int tipodocumentoID, DateTime startDate, DateTime endDate, string sCurrentCulture)
        {
            return DataAccess.MapaDataAccess.ReportExpensesByDate(tipodocumentoID, startDate, endDate, sCurrentCulture);
        }

        #endregion
    }
	#endregion


    #region MapaFormatoBusinessRules

    public class MapaFormatoBusinessRules
    {
        public MapaFormatoBusinessRules() 
        {
        }

        
        public static string GetFile(EnumListagens eListagem)
        {
            // Falls back to the A4 format.
            return GetFile(eListagem, EnumListagensFormato.A4);
        }

        
        /// <summary>
        /// Returns relative paths with backslash separators. MapaEstatisticas ignores the format.
        /// For the two FechoDia listings, any format other than A4 selects the Talao file. Any
        /// other listing returns an empty string.
        /// </summary>
        public static string GetFile(EnumListagens eListagem, EnumListagensFormato eFormato)
        {
            switch (eListagem)
            {
                case EnumListagens.MapaEstatisticas: return "Reports\\reportEstatisticasVendas.xml";
                    
                case EnumListagens.FechoDiaVendas: 
                    if (eFormato == EnumListagensFormato.A4)
                        return "Reports\\reportFechoDiaVendasA4.xml";
                    else
                        return "Reports\\reportFechoDiaVendasTalao.xml";

                case EnumListagens.FechoDiaResumo:
                    if (eFormato == EnumListagensFormato.A4)
                        return "Reports\\reportFechoDiaTotaisA4.xml";
                    else
                        return "Reports\\reportFechoDiaTotaisTalao.xml";
                    
                default: return "";
            }
        }
    }
    #endregion
}
