/*
 * Holds one fee record in memory, using -1 for unset ids and several numeric fields, and the
 * current time as the default date. The constructor runs CleanValues, so the values set there
 * replace the field initialisers, and a caller can reuse an instance by calling CleanValues again.
 * Properties that CleanValues does not touch, such as IDKSITemplateFee, DocumentLine, Rounding,
 * CurrencyValue, CapFee, ModifyDate and the interval dates, start at their C# defaults of zero,
 * null or DateTime.MinValue. After a later reset, those properties keep their previous values.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Honorario 
{
    //Classe para guardar dados de um objeto tipo Honorario antes de guardar no Topaz
    //O serviço que utilizar objetos desta classe deverá no final limpar os mesmos

    public class objHonorario
    {
        public int HonorarioID = -1;
        public int DossierID = -1;
        public int ClienteID = -1;
        public int ProcessoID = -1;
        public int TarefaID = -1;
        public bool IsFacturado = false;
        public decimal Valor = 0;
        public int IncluidaNaFactura = -1;
        public DateTime DataFacturada = DateTime.MinValue;
        public int IvaID { get; set; }
        public int MoedaID { get; set; }
        public decimal iva { get; set; }
        public string descricao { get; set; }
        public DateTime data { get; set; }
        public bool incluir_na_nota { get; set; }
        public string obs { get; set; }
        public int NotaHonorarioID { get; set; }
        public decimal Retencao { get; set; }
        public decimal Cambio { get; set; }
        public bool Apagado { get; set; }
        public int TempoHonorario { get; set; }
        public string TipoDuracao { get; set; }
        public OBROTRA.BusinessEntities.Documento.Documento myDocumento { get; set; }
        public int DocID { get; set; }
        public int DocumentLine { get; set; }
        public int IDKLFolder { get; set; }
        public int IDKSITemplateFee { get; set; }
        public DateTime? ModifyDate { get; set; }
        public decimal Rounding { get; set; }
        public decimal CurrencyValue { get; set; }
        public decimal CurrencyRounding { get; set; }
        public decimal CapFee { get; set; }
        public DateTime IntervalFrom { get; set; }
        public DateTime IntervalTo { get; set; }
        public List<KLFeeFolder> lstKLFeeFolder;

        public objHonorario()
        {
            CleanValues();
        }

        public void CleanValues()
        {
            HonorarioID = -1;            
            DossierID = -1;
            IDKLFolder = -1;
            ClienteID = -1;
            ProcessoID = -1;
            TarefaID = -1;
            IsFacturado = false;
            Valor = 0;
            IncluidaNaFactura = -1;
            DataFacturada = DateTime.MinValue;
            IvaID = -1;
            MoedaID = -1;
            // iva, Retencao and Cambio reset to -1, while Valor resets to 0.
            iva = -1;
            descricao = null;
            // The date is taken each time CleanValues runs, so every reset moves it to that
            // moment.
            data = DateTime.Now;
            incluir_na_nota = false;
            obs = null;
            NotaHonorarioID = -1;
            Retencao = -1;
            Cambio = -1;
            Apagado = false;
            TempoHonorario = -1;
            TipoDuracao = null;
            DocID = -1;
            // New Documento and list objects replace the old ones rather than emptying them, so
            // any other reference to the previous document or list keeps its contents.
            myDocumento = new Documento.Documento();
            lstKLFeeFolder = new List<KLFeeFolder>();
        }
    }
}
