/*
 * Carries one expense line: int ids to related records, amounts, currency ids, tax, retention,
 * exchange values, and flags for billing, deletion, payment, printing and translation. All members
 * are plain public data except Categoria, whose setter also updates IDCategory when the category
 * text is numeric. The default constructor gives most ids -1 and attaches a new empty Documento.
 * The currency constructor runs the default one first and then replaces the first currency id.
 */
using System;

namespace OBROTRA.BusinessEntities.Expense
{
    public class KLExpense
    {
        /// <summary>
        /// Backing field for Categoria. It is written only through that setter, so IDCategory is
        /// updated along with it.
        /// </summary>
        private string categoria;

        /// <summary>
        /// A public field, not a property, that starts false.
        /// </summary>
        public bool MarkAsBilled = false;

        public int clienteID { get; set; }

        public int DossierID { get; set; }

        public int IDKLFolder { get; set; }

        public int DespesaID { get; set; }

        public decimal valor { get; set; }

        public int moeda1_ID { get; set; }

        /// <summary>
        /// Nullable, so a second currency can be absent, while moeda1_ID always holds a value.
        /// </summary>
        public int? moeda2_ID { get; set; }

        public decimal iva { get; set; }

        public string descricao { get; set; }

        public DateTime data { get; set; }

        public DateTime dataLancamento { get; set; }

        public bool incluir_na_Nota { get; set; }

        public string obs { get; set; }

        public string financeNotes { get; set; }
        
        public int NotaDespesaID { get; set; }

        public int Movimento { get; set; }

        public int ProcessoID { get; set; }

        public int IDKLCase { get; set; }

        public bool IvaIncluido { get; set; }

        public decimal? Cambio { get; set; }

        public string Categoria 
        {
            get
            {
                return categoria;
            }
            set
            {
                // Stores the text first, then copies it to IDCategory only if it parses as a whole
                // Int32. For example, "12" sets IDCategory to 12, while "Travel", null or
                // "99999999999" leave IDCategory as it was. On a failed parse TryParse sets
                // categoryID to 0, but that value is then ignored.
                categoria = value;
                int categoryID = -1;
                if (Int32.TryParse(value, out categoryID))
                {
                    IDCategory = categoryID;
                }
            }
        }

        public bool Apagado { get; set; }

        public int DespesaPaiID { get; set; }

        public decimal Retencao { get; set; }

        public int EntradaID { get; set; }

        public int Unidades { get; set; }

        public decimal Custo_unitario { get; set; }

        public bool qt_na_descricao { get; set; }

        public int Tipo_unidade { get; set; }

        public string Fornecedor { get; set; }

        public bool documentada { get; set; }

        public int Executante { get; set; }

        public string ExecutanteNome { get; set; }

        public int ResponsabilidadeDespesa { get; set; }

        public int DocumentoID { get; set; }

        public int DocumentoLinhaID { get; set; }

        public string estado { get; set; }

        public int PrecarioID { get; set; }

        public string RefInterna { get; set; }

        public string PayedByName { get; set; }

        public bool CashFundPayment { get; set; }

        public int IDBankPayment { get; set; }

        public bool Internal { get; set; }

        public bool Refund { get; set; }

        public bool ControlImpressao { get; set; }

        public decimal ValueInitial { get; set; }

        public int ExpenseSumType { get; set; }

        public int AdvogadoAdientouDespesaID { get; set; }

        /// <summary>
        /// Linked Document if exists
        /// </summary>

        public OBROTRA.BusinessEntities.Documento.Documento myDocumento { get; set; }

        public int IDCategory { get; set; }

        public string SupplierDoc { get; set; }

        public int IDSupplier { get; set; }

        public int IDSupplierDocument { get; set; }

        public bool SupplierPaid { get; set; }

        public DateTime? SupplierPaidDate { get; set; }

        public decimal? ExchangedUnitValue { get; set; }

        public decimal? ExchangedValue { get; set; }

        public bool UpdateKLCaseIncident { get; set; }

        // Fields used for translated invoices
        public int IDLanguage { get; set; }

        public string TitleTranslated { get; set; }

        public string NotesTranslated { get; set; }

        public decimal? ExchangeWorkCurrToExpenseCurr { get; set; }

        public KLExpense()
        {
            clienteID = -1;
            DossierID = -1;
            DespesaID = -1;
            // The first currency id defaults to 2 unless KLExpense(int) replaces it.
            moeda1_ID = 2;
            NotaDespesaID = -1;
            ProcessoID = -1;
            AdvogadoAdientouDespesaID = -1;

            DespesaPaiID = -1;
            EntradaID = -1;
            DocumentoID = -1;
            DocumentoLinhaID = -1;
            // After the next line NotaDespesaID is 0, because that later assignment overrides the
            // -1 set above.
            Movimento = 0;
            NotaDespesaID = 0;
            Retencao = decimal.Zero;
            Apagado = false;
            ResponsabilidadeDespesa = -1;
            Executante = -1;
            estado = "";

            PrecarioID = -1;
            IDSupplier = -1;
            CashFundPayment = false;
            IDBankPayment = -1;
            UpdateKLCaseIncident = false;
            // Every expense gets its own new Documento, so myDocumento is not null after
            // construction even when no document is linked.
            myDocumento = new OBROTRA.BusinessEntities.Documento.Documento();
            IDLanguage = -1;
            // The translated texts start null rather than empty, and IDLanguage starts at -1.
            TitleTranslated = null;
            NotesTranslated = null;
        }

        /// <summary>
        /// this() runs first, so all defaults apply before moeda1_ID is replaced by the given
        /// currency.
        /// </summary>
        public KLExpense(int currency)
            : this()
        {
            moeda1_ID = currency;
        }
    }

}
