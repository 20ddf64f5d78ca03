using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessEntities.Documento;
using OBROTRA.Tests.RenraTorSender;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using SyriRo;
using Xunit;

namespace OBROTRA.Tests.TransportDocuments
{
    /// <summary>
    /// 013's communication of a transport document: SendToATByDocumentID reads a GT document of FensatiaGest002, posts
    /// it to the transport-document stand-in of stubs/services and records the answer and the AT code it gives, or the
    /// refusal of a document that is not a transport document.
    /// </summary>
    public class TransportDocumentTests
    {
        [Fact]
        public void SendRecordsTheAnswerAndTheATCodeOfTheDocument()
        {
            RenraTorCycleTests.MakeKeys();
            ConnectionManager.GetInstance().AddDatabase(EnumConnection.FensatiaGestUtilizadores, "FensatiaGest002");
            Database db = ConnectionManager.GetInstance().DBInstance("FensatiaGest002");
            int Insert(int tipoDocumentoID)
            {
                DbCommand insert = db.GetSqlStringCommand("INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao) "
                    + "VALUES (@Tipo, @Serie, 1, NOW()); SET @doc = LAST_INSERT_ID();"
                    + "INSERT INTO Doc_DocumentoLinha (DocumentoID, Descricao, Quantidade, PrecoUnitario) VALUES (@doc, 'Caixa', 2, 10); SELECT @doc");
                db.AddInParameter(insert, "@Tipo", DbType.Int32, tipoDocumentoID);
                db.AddInParameter(insert, "@Serie", DbType.String, "G" + DateTime.Now.ToString("HHmmssfff"));
                return Convert.ToInt32(db.ExecuteScalar(insert));
            }
            int documentoID = Insert(20);

            TransportDocumentResult result = EdocumentoUtil.SendToATByDocumentID(documentoID);

            Assert.True(result.returnCode == "0", result.returnCode + " " + result.ReturntMessage);
            Assert.False(string.IsNullOrEmpty(result.ATDocCodeId));
            DbCommand select = db.GetSqlStringCommand("SELECT CONCAT(d.ATDocCodeID, ' ', a.ReturnCode, ' ', a.ATDocCodeID) FROM Doc_Documento d "
                + "JOIN doc_DocumentoATGT a ON a.DocumentoID = d.DocumentoID WHERE d.DocumentoID = @DocumentoID");
            db.AddInParameter(select, "@DocumentoID", DbType.Int32, documentoID);
            Assert.Equal(result.ATDocCodeId + " 0 " + result.ATDocCodeId, db.ExecuteScalar(select));

            // An FT invoice is no transport document: refused with a code and a message, no AT code, and so recorded.
            int invoiceID = Insert(1);
            result = EdocumentoUtil.SendToATByDocumentID(invoiceID);
            Assert.NotEqual("0", result.returnCode);
            Assert.True(string.IsNullOrEmpty(result.ATDocCodeId), result.ATDocCodeId);
            select = db.GetSqlStringCommand("SELECT CONCAT(IFNULL(d.ATDocCodeID, '-'), ' ', a.ReturnCode, ' ', a.Description) FROM Doc_Documento d "
                + "JOIN doc_DocumentoATGT a ON a.DocumentoID = d.DocumentoID WHERE d.DocumentoID = @DocumentoID");
            db.AddInParameter(select, "@DocumentoID", DbType.Int32, invoiceID);
            Assert.Equal("- " + result.returnCode + " " + result.ReturntMessage, db.ExecuteScalar(select));
        }
    }
}
