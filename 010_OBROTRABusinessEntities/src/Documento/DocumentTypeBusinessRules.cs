/*
 * Reads document types through the data-access layer, turns each row into a DocumentType object,
 * and sends edits back. Both list overloads use one method, which maps each row of its reader into
 * a new object. The by-ID method maps a wider set of columns from the first row only, and it also
 * translates the acronym. Every column is looked up by name and copied only when it is not DB
 * null, so a null column leaves that property as DocumentType initialises it. Update passes the
 * object unchanged to the data-access update.
 */
using System.Collections.Generic;
using OBROTRA.BusinessObjects.Document;
using System.Data;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Documento
{
    public class DocumentTypeBusinessRules
    {
        /// <summary>
        /// Convenience overload: it forwards -1 for both the document type id and the series id, so
        /// both overloads share the one row mapping below.
        /// </summary>
        public static List<DocumentType> DocumentTypeGetAll(bool availablePT, string cultureKey)
        {
            return DocumentTypeGetAll(-1, -1, availablePT, cultureKey);
        }

        /// <summary>
        /// Builds one DocumentType per row returned for the given ids, availability flag and
        /// culture key. An empty result gives an empty list, never null.
        /// </summary>
        public static List<DocumentType> DocumentTypeGetAll(int idDocumentType, int idSerie, bool availablePT, string cultureKey)
        {
            var retLista = new List<DocumentType>();
            // The using block disposes the reader when mapping ends, even if a getter throws
            // partway through a row.
            using (var dr = DataAccess.Documento.DocumentoDataAccess.DocumentTypeGetAll(idDocumentType, idSerie, availablePT, cultureKey))
            {
                while (dr.Read())
                {
                    var obj = new DocumentType();

                    // Each column is found by name, and its getter must match the stored type.
                    // Here the id comes from column TipoDocumentoID, while the by-ID query reads
                    // it from CCTipoDocumentoID.
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoDocumentoID"))) { obj.CCTipoDocumentoID = dr.GetInt32(dr.GetOrdinal("TipoDocumentoID")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TreeKey")))         { obj.TreeKey = dr.GetString(dr.GetOrdinal("TreeKey")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))       { obj.Descricao = dr.GetString(dr.GetOrdinal("Descricao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Letra")))           { obj.Letra = dr.GetString(dr.GetOrdinal("Letra")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoEntidadeID")))  { obj.TipoEntidadeID = dr.GetInt32(dr.GetOrdinal("TipoEntidadeID")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("OrdemDocumento")))  { obj.OrdemDocumento = dr.GetInt32(dr.GetOrdinal("OrdemDocumento")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumPrimeira")))     { obj.numPrimeira = dr.GetInt32(dr.GetOrdinal("NumPrimeira")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumOriginais")))    { obj.numOriginais = dr.GetInt32(dr.GetOrdinal("NumOriginais")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumDuplicados")))   { obj.numDuplicados = dr.GetInt32(dr.GetOrdinal("NumDuplicados")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("NumTriplicados")))  { obj.numTriplicados = dr.GetInt32(dr.GetOrdinal("NumTriplicados")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("ObsDef")))          { obj.ObsDef = dr.GetString(dr.GetOrdinal("ObsDef")); }
                    // ResetNumeracao is read with GetByte, not GetInt32, in this mapping and in
                    // the by-ID one, so its column must hold a byte-sized value.
                    if (!dr.IsDBNull(dr.GetOrdinal("ResetNumeracao")))  { obj.ResetNumeracao = dr.GetByte(dr.GetOrdinal("ResetNumeracao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FormatoNumeracao"))){ obj.FormatoNumeracao = dr.GetInt32(dr.GetOrdinal("FormatoNumeracao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseCobranca")))   { obj.FraseCobranca = dr.GetString(dr.GetOrdinal("FraseCobranca")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseIVA")))        { obj.FraseIVA = dr.GetString(dr.GetOrdinal("FraseIVA")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TextoAssinatura"))) { obj.TextoAssinatura = dr.GetString(dr.GetOrdinal("TextoAssinatura")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseObrigatoria"))){ obj.FraseObrigatoria = dr.GetString(dr.GetOrdinal("FraseObrigatoria")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("SerieID")))         { obj.SerieID = dr.GetInt32(dr.GetOrdinal("SerieID")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Key")))             { obj.Key = dr.GetInt32(dr.GetOrdinal("Key")); }
                    
                    // The object is added even when every column was null, so the list has exactly
                    // one entry per row the reader returned.
                    retLista.Add(obj);
                }
            }
            return retLista;
        }

        /// <summary>
        /// Returns the matching document type, or null when the query yields no row. Only the first
        /// row is read, and any further rows are ignored.
        /// </summary>
        public static DocumentType DocumentTypeGetByID(int idDocumentType)
        {
            DocumentType obj = null;
            using (var dr = DataAccess.Documento.DocumentoDataAccess.DocumentTypeGetByID(idDocumentType))
            {
                if (dr.Read())
                {
                    obj = new DocumentType();

                    // The id must be set before Sigla below, because the acronym translation uses
                    // it. If this column is null, CCTipoDocumentoID keeps the value DocumentType
                    // starts with, and that value is what gets passed.
                    if (!dr.IsDBNull(dr.GetOrdinal("CCTipoDocumentoID"))){ obj.CCTipoDocumentoID = dr.GetInt32(dr.GetOrdinal("CCTipoDocumentoID")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TreeKey")))         { obj.TreeKey = dr.GetString(dr.GetOrdinal("TreeKey")); }
                    // The acronym is stored translated rather than raw. For id 5,
                    // stringTranslateWithPrefix is called with "Document_Acronym", "5" and the
                    // stored Sigla text.
                    if (!dr.IsDBNull(dr.GetOrdinal("Sigla")))           { obj.Sigla = DBUtils.stringTranslateWithPrefix("Document_Acronym", obj.CCTipoDocumentoID.ToString(), dr.GetString(dr.GetOrdinal("Sigla"))); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Descricao")))       { obj.Descricao = dr.GetString(dr.GetOrdinal("Descricao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoEntidadeID")))  { obj.TipoEntidadeID = dr.GetInt32(dr.GetOrdinal("TipoEntidadeID")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("OrdemDocumento")))  { obj.OrdemDocumento = dr.GetInt32(dr.GetOrdinal("OrdemDocumento")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblTerceiro")))     { obj.lblTerceiro = dr.GetString(dr.GetOrdinal("lblTerceiro")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblSituacao")))     { obj.lblSituacao = dr.GetString(dr.GetOrdinal("lblSituacao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblData")))         { obj.lblData = dr.GetString(dr.GetOrdinal("lblData")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblDataValidade"))) { obj.lblDataValidade = dr.GetString(dr.GetOrdinal("lblDataValidade")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblFormaPagamento"))){ obj.lblFormaPagamento = dr.GetString(dr.GetOrdinal("lblFormaPagamento")); }
                    // Flag-like columns such as ReflecteFormaPag, InibeDescontos, Venda and Compra
                    // are read as Int32 rather than bool, while DocumentoKL further down is read
                    // with GetBoolean.
                    if (!dr.IsDBNull(dr.GetOrdinal("ReflecteFormaPag")))  { obj.ReflecteFormaPag = dr.GetInt32(dr.GetOrdinal("ReflecteFormaPag")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("InibeDescontos")))    { obj.InibeDescontos = dr.GetInt32(dr.GetOrdinal("InibeDescontos")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("InibeIva")))          { obj.InibeIva = dr.GetInt32(dr.GetOrdinal("InibeIva")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("InibeIva")))          { obj.InibeIva = dr.GetInt32(dr.GetOrdinal("InibeIva")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("AplicaDocumentos")))  { obj.AplicaDocumentos = dr.GetInt32(dr.GetOrdinal("AplicaDocumentos")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TipoContaCorrente"))) { obj.TipoContaCorrente = dr.GetInt32(dr.GetOrdinal("TipoContaCorrente")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblNovaLinha")))      { obj.lblNovaLinha = dr.GetString(dr.GetOrdinal("lblNovaLinha")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("numPrimeira")))       { obj.numPrimeira = dr.GetInt32(dr.GetOrdinal("numPrimeira")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("numOriginais")))      { obj.numOriginais = dr.GetInt32(dr.GetOrdinal("numOriginais")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("numDuplicados")))     { obj.numDuplicados = dr.GetInt32(dr.GetOrdinal("numDuplicados")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("numTriplicados")))    { obj.numTriplicados = dr.GetInt32(dr.GetOrdinal("numTriplicados")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("assinatura")))        { obj.assinatura = dr.GetString(dr.GetOrdinal("assinatura")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Expedicao")))         { obj.Expedicao = dr.GetInt32(dr.GetOrdinal("Expedicao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("ModeloEstadoPagamento"))) { obj.ModeloEstadoPagamento = dr.GetInt32(dr.GetOrdinal("ModeloEstadoPagamento")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Venda")))             { obj.Venda = dr.GetInt32(dr.GetOrdinal("Venda")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Compra")))            { obj.Compra = dr.GetInt32(dr.GetOrdinal("Compra")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Importavel")))        { obj.Importavel = dr.GetInt32(dr.GetOrdinal("Importavel")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("lblDocFornecedor")))  { obj.lblDocFornecedor = dr.GetString(dr.GetOrdinal("lblDocFornecedor")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("ObsDef")))            { obj.ObsDef = dr.GetString(dr.GetOrdinal("ObsDef")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("ResetNumeracao")))    { obj.ResetNumeracao = dr.GetByte(dr.GetOrdinal("ResetNumeracao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FormatoNumeracao")))  { obj.FormatoNumeracao = dr.GetInt32(dr.GetOrdinal("FormatoNumeracao")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseCobranca")))     { obj.FraseCobranca = dr.GetString(dr.GetOrdinal("FraseCobranca")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseIVA")))          { obj.FraseIVA = dr.GetString(dr.GetOrdinal("FraseIVA")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("TextoAssinatura")))   { obj.TextoAssinatura = dr.GetString(dr.GetOrdinal("TextoAssinatura")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Abreviatura")))       { obj.Abreviatura = dr.GetString(dr.GetOrdinal("Abreviatura")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("FraseObrigatoria")))  { obj.FraseObrigatoria = dr.GetString(dr.GetOrdinal("FraseObrigatoria")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("DocumentoKL")))       { obj.DocumentoKL = dr.GetBoolean(dr.GetOrdinal("DocumentoKL")); }
                    if (!dr.IsDBNull(dr.GetOrdinal("Letra")))             { obj.Letra = dr.GetString(dr.GetOrdinal("Letra")); }
                }
            }
            return obj;
        }

        /// <summary>
        /// The whole object goes to the data-access update as it is, with no checks done in this
        /// method.
        /// </summary>
        public static void Update(DocumentType obj)
        {
            DataAccess.Documento.DocumentoDataAccess.DocumentTypeUpdate(obj);
        }
    }
}
