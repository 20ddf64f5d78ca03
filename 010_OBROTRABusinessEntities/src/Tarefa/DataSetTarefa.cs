using System;
using System.Data;

namespace OBROTRA.BusinessEntities.Tarefa
{
    /// <summary>
    /// Typed DataSet of the tasks to bill (DTTarefaHonorario) and of the hourly rate of each lawyer per folder (DTDossierAdvogado), filled by table name through the data access layer.
    /// </summary>
    public partial class DataSetTarefa : DataSet
    {
        public DataSetTarefa()
        {
            DataSetName = "DataSetTarefa";
            Tables.Add(new DTTarefaHonorarioDataTable());
            Tables.Add(new DTDossierAdvogadoDataTable());
        }

        public DTTarefaHonorarioDataTable DTTarefaHonorario { get { return (DTTarefaHonorarioDataTable)Tables["DTTarefaHonorario"]; } }
        public DTDossierAdvogadoDataTable DTDossierAdvogado { get { return (DTDossierAdvogadoDataTable)Tables["DTDossierAdvogado"]; } }

        public class DTTarefaHonorarioDataTable : TypedDataTable<DTTarefaHonorarioRow>
        {
            public DTTarefaHonorarioDataTable() : base("DTTarefaHonorario") { }
        }

        public class DTTarefaHonorarioRow : TypedDataRow
        {
            internal DTTarefaHonorarioRow(DataRowBuilder builder) : base(builder) { }

            public int TarefaID { get { return Get<int>(); } set { Set(value); } }
            public int ClienteID { get { return Get<int>(); } set { Set(value); } }
            public int DossierID { get { return Get<int>(); } set { Set(value); } }
            public int ProcessoID { get { return Get<int>(); } set { Set(value); } }
            public int HonorarioID { get { return Get<int>(); } set { Set(value); } }
            public int TempoF { get { return Get<int>(); } set { Set(value); } }
            public string TipoDuracaoF { get { return Get<string>(); } set { Set(value); } }
            public decimal ValorHora { get { return Get<decimal>(); } set { Set(value); } }
            public int OrderOnFee { get { return Get<int>(); } set { Set(value); } }
            public int IDKLTaskDiscountType { get { return Get<int>(); } set { Set(value); } }
            public decimal WriteDown { get { return Get<decimal>(); } set { Set(value); } }
            public bool ChargeTheClient { get { return Get<bool>(); } set { Set(value); } }
            public int IDCurrency { get { return Get<int>(); } set { Set(value); } }
            public decimal CurrencyHourValue { get { return Get<decimal>(); } set { Set(value); } }
            public decimal CurrencyExchangeRate { get { return Get<decimal>(); } set { Set(value); } }

            public bool IsHonorarioIDNull() { return IsNull("HonorarioID"); }
            public bool IsOrderOnFeeNull() { return IsNull("OrderOnFee"); }
            public bool IsIDKLTaskDiscountTypeNull() { return IsNull("IDKLTaskDiscountType"); }
            public bool IsWriteDownNull() { return IsNull("WriteDown"); }
            public bool IsChargeTheClientNull() { return IsNull("ChargeTheClient"); }
            public bool IsIDCurrencyNull() { return IsNull("IDCurrency"); }
            public bool IsCurrencyHourValueNull() { return IsNull("CurrencyHourValue"); }
            public bool IsCurrencyExchangeRateNull() { return IsNull("CurrencyExchangeRate"); }
        }

        public class DTDossierAdvogadoDataTable : TypedDataTable<DTDossierAdvogadoRow>
        {
            public DTDossierAdvogadoDataTable() : base("DTDossierAdvogado") { }
        }

        public class DTDossierAdvogadoRow : TypedDataRow
        {
            internal DTDossierAdvogadoRow(DataRowBuilder builder) : base(builder) { }

            public int ClienteID { get { return Get<int>(); } set { Set(value); } }
            public int DossierID { get { return Get<int>(); } set { Set(value); } }
            public int AdvogadoID { get { return Get<int>(); } set { Set(value); } }
            public decimal ValorHora { get { return Get<decimal>(); } set { Set(value); } }
            public bool DossierAdvogadoExiste { get { return Get<bool>(); } set { Set(value); } }
            public int IDKLFolderTeamCost { get { return Get<int>(); } set { Set(value); } }

            public bool IsIDKLFolderTeamCostNull() { return IsNull("IDKLFolderTeamCost"); }
        }
    }
}
