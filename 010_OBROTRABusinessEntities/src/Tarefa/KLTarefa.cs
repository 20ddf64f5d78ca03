/*
 * Holds one task record as a flat set of public properties: scheduling dates and times, billing
 * flags and amounts, translations, linked files and the task's expenses. The constructor calls
 * CleanValues, which puts most properties into an unset state: -1 for ids and counts, null for
 * text, year-1 dates and an empty expense list. The Categoria setter keeps IDCategory in step
 * whenever the category text is a whole number. The two expense helpers read the Expenses list and
 * return the DespesaID values of its items.
 */
using System;
using System.Collections.Generic;
using OBROTRA.BusinessEntities.Expense;
using OBROTRA.Util;
using OBROTRA.BusinessObjects.WorkFlow;
using OBROTRA.BusinessEntities.Honorario;
using OBROTRA.BusinessObjects.File;

namespace OBROTRA.BusinessEntities.Tarefa
{
    public class KLTarefa
    {
        /// <summary>
        /// Backing field for Categoria; only the property setter writes it, which is what keeps
        /// IDCategory updates tied to it.
        /// </summary>
        private string categoria;

        public int tarefaID { get; set; }

        public int ClienteID { get; set; }

        public int DossierID { get; set; }

        public int IDKLFolder { get; set; }

        public int ProcessoID { get; set; }

        public int IDKLCase { get; set; }

        public string DescricaoT { get; set; }

        public System.DateTime EfectuarEm { get; set; }

        public string EfectuarHora { get; set; }

        public System.DateTime EfectuarAteEm { get; set; }

        public string EfectuarAteHora { get; set; }

        public System.DateTime Limite { get; set; }

        public string LimiteHora { get; set; }

        public System.DateTime Aviso { get; set; }

        public string AvisoHora { get; set; }

        public string Avisa { get; set; }

        public string Documento { get; set; }

        public int DuracaoTempo { get; set; }

        public string TipoDuracao { get; set; }

        public string Responsavel { get; set; }

        public bool IncluiFactura { get; set; }

        public string Observacoes { get; set; }

        public string Situacao { get; set; }

        public int IDSituacao { get; set; }

        public DateTime ConcluidaA { get; set; }

        /// <summary>
        /// Unlike the other dates, this one uses null for "no value", and CleanValues does not
        /// touch it, so a new instance starts with null here.
        /// </summary>
        public DateTime? ExpectedExecutionDate { get; set; }

        public bool Apagado { get; set; }

        public int TipoAviso { get; set; }

        public string Caminho_doc { get; set; }

        public int PrazoJudicial { get; set; }

        public string refInterna { get; set; }

        public bool ControlImpressao { get; set; }

        public string OutlID { get; set; }

        public int TempoF { get; set; }

        public string TipoDuracaoF { get; set; }

        public bool Facturada { get; set; }

        public string Local { get; set; }
        
        public decimal ValorHora { get; set; }

        /// <summary>
        /// Stores the raw text and, when it parses as an int, also sets IDCategory: "12" gives
        /// IDCategory 12, while "abc", an empty string or null leave IDCategory as it was.
        /// </summary>
        public string Categoria
        {
            get
            {
                return categoria;
            }
            set
            {
                categoria = value;
                // The -1 never reaches IDCategory: TryParse overwrites it (with 0 on failure), and
                // the assignment below runs only when parsing succeeds.
                int newIntCat = -1;

                if (int.TryParse(value, out newIntCat))
                {
                    IDCategory = newIntCat;
                }
            }
        }

        public int EntradaID { get; set; }

        public DateTime DataFacturada { get; set; }

        public int IncluidaNaFactura { get; set; }

        public bool Avenca { get; set; }

        public decimal Cobrado { get; set; }

        public int DocumentoID { get; set; }

        public int AdvogadoID { get; set; }

        public string Estado { get; set; }

        public DateTime CreateDate { get; set; }

        public objHonorario myFee { get; set; }

        public int PrecarioID { get; set; }

        public bool GenerateFee { get; set; }

        public bool GenerateTask { get; set; }

        public bool GenerateExpense { get; set; }

        public bool IsInExpense { get; set; }

        public List<KLExpense> Expenses { get; set; }

        /// <summary>
        /// Also written by the Categoria setter, but a direct assignment here does not change
        /// Categoria.
        /// </summary>
        public int IDCategory { get; set; }

        public string StartTime { get; set; }

        public string FinishTime { get; set; }

        public bool ChargeTheClient { get; set; }

        public objWObjectStatus CaseState { get; set; }

        public string Comment { get; set; }

        public int IDDepartment { get; set; }

        public int IDLanguage { get; set; }

        public string TitleTranslated { get; set; }

        public string NotesTranslated { get; set; }

        public int IDKLTaskDiscountType { get; set; }

        public int WriteDown { get; set; }

        public List<objFile> Files { get; set; }

        public int IDCurrency { get; set; }

        public decimal FolderCurrencyHourValue { get; set; }

        public decimal CurrencyExchangeRate { get; set; }

        /// <summary>
        /// Running CleanValues here means a new task already has myFee and Expenses created and its
        /// ids at -1.
        /// </summary>
        public KLTarefa()
        {
            CleanValues();
        }

        /// <summary>
        /// Resets the task to the unset state: -1 marks ids, durations, amounts and ValorHora as
        /// unset, year 1 (DateTime.MinValue) marks empty dates, and null marks empty text. Not
        /// every property is reset; IDSituacao, IDCategory, IDCurrency, Files, CreateDate and the
        /// Generate flags keep whatever they held.
        /// </summary>
        public void CleanValues()
        {
            tarefaID = -1;
            ClienteID = -1;
            DossierID = -1;
            IDKLFolder=-1;
            ProcessoID = -1;
            IDKLCase = -1;
            DescricaoT = null;
            EfectuarEm = new DateTime(1,1,1);
            EfectuarHora = null;
            EfectuarAteEm = new DateTime(1,1,1);
            EfectuarAteHora = null;
            Limite = new DateTime(1,1,1);
            LimiteHora = null;
            Aviso = new DateTime(1, 1, 1);
            AvisoHora = null;
            Avisa = null;
            Documento = null;
            DuracaoTempo = -1;
            TipoDuracao = null;
            Responsavel = null;
            IncluiFactura = false;
            Observacoes = null;
            Situacao = null;
            ConcluidaA = new DateTime(1,1,1);
            Apagado = false;
            TipoAviso = -1;
            Caminho_doc = null;
            PrazoJudicial = -1;
            refInterna = null;
            ControlImpressao = false;
            OutlID = null;
            TempoF = -1;
            TipoDuracaoF = null;
            Facturada = false;
            Local = null;
            ValorHora = -1;
            // Goes through the Categoria setter; TryParse of null fails, so IDCategory is left
            // unchanged by this reset.
            Categoria = null;
            EntradaID = -1;
            DataFacturada = new DateTime(1,1,1);
            IncluidaNaFactura = -1;
            Avenca = false;
            Cobrado = -1;
            DocumentoID = -1;
            AdvogadoID = -1;
            // New objects replace the old fee and expense list rather than clearing them, so any
            // other reference to the old list still sees its items.
            myFee = new objHonorario();
            PrecarioID = -1;
            IDDepartment = -1;
            IDLanguage = -1;
            TitleTranslated = null;
            NotesTranslated = null;
            IDKLTaskDiscountType = -1;
            // WriteDown resets to 0, not -1 like the other numeric fields.
            WriteDown = 0;
            Expenses = new List<KLExpense>();
            ChargeTheClient = false;
            CaseState = null;
            Comment = null;
        }

        /// <summary>
        /// Returns each expense's DespesaID in list order, duplicates included; an empty Expenses
        /// list gives an empty result, while a null one (possible through the public setter)
        /// throws.
        /// </summary>
        public List<int> GetExpenseIds()
        {
            List<int> ret = new List<int>();
            foreach (KLExpense exp in Expenses)
            {
                ret.Add(exp.DespesaID);
            }
            return ret;
        }

        /// <summary>
        /// Return the expense ids that has the MarkAsBilled flag set to true.
        /// </summary>
        public List<int> GetExpenseToMarkAsBilledIds()
        {
           // FindAll keeps only expenses with MarkAsBilled set, in their original order, and
           // ConvertAll maps them to DespesaID; with none flagged the result is an empty list, not
           // null.
           return Expenses.FindAll(delegate(KLExpense exp) { return exp.MarkAsBilled; }).ConvertAll<int>(delegate(KLExpense exp) { return exp.DespesaID;});
        }

    }
}
