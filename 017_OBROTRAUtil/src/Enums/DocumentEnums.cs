namespace OBROTRA.Util.Enums
{
    /// <summary>
    /// Document type codes (the stored IDDocumentoTipo, as in EnumDocumentType) that pick how a
    /// document's lines are loaded (010 DocumentLineBusinessRules.LoadDataSet).
    /// </summary>
    public enum EnumTipoDocumento
    {
        Recibo = 2,
        FaturaRecibo = 7,
        VendaDinheiro = 12,
        NotaLiquidacao = 58,
        /// <summary>
        /// The settlement note's credit side is stored under the settlement note's own code.
        /// </summary>
        NotaLiquidacaoCredito = 58
    }

    /// <summary>
    /// Entity address types (IDEntityAddressType) that 010 EmpresaBusinessRules looks for.
    /// </summary>
    public enum EnumEntityAddressType
    {
        Leg_Principal = 1
    }
}
