using System;
using System.Data;
using OBROTRA.DataAccess.Documento;
using OBROTRA.Util;
using Xunit;

namespace OBROTRA.Tests.DataAccess
{
    /// <summary>
    /// BaseDataAccess under the e-invoice sender's (014) calls, against the MariaDB stand-in: the stored
    /// procedures that pick the next document and record a submission, and the inline count of today's
    /// accepted submissions.
    /// </summary>
    public class DataAccessTests
    {
        [Fact]
        public void SubmissionPicksTheNextDocumentAndCountsOnlyAcceptedOnes()
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            cm.CurrentDataBase = "FensatiaGest002";
            // An invoice (type 1, FT) of this test's own, numbered, so the sender has one to take.
            cm.DBInstance("FensatiaGest002").ExecuteNonQuery(CommandType.Text,
                "INSERT INTO Doc_Documento (TipoDocumentoID, Serie, NumeroDocumento, DataEmissao) VALUES (1, 'DA', 1, NOW())");

            int before = DocumentoDataAccess.getNumeroDocumentosSubmetidos();
            int? next = DocumentoDataAccess.getDocumentoASubmeter();
            Assert.True(next.HasValue);

            // A refused submission leaves the document pending and is not counted.
            Assert.True(DocumentoDataAccess.SubmeterDocumento(next.Value, 1, DateTime.Today, "-3", "refused"));
            Assert.Equal(next, DocumentoDataAccess.getDocumentoASubmeter());
            Assert.Equal(before, DocumentoDataAccess.getNumeroDocumentosSubmetidos());

            // An accepted one (return code 0) counts for today and moves the sender on.
            Assert.True(DocumentoDataAccess.SubmeterDocumento(next.Value, 1, DateTime.Today, "0", "ok"));
            Assert.Equal(before + 1, DocumentoDataAccess.getNumeroDocumentosSubmetidos());
            Assert.NotEqual(next, DocumentoDataAccess.getDocumentoASubmeter());
        }

        [Fact]
        public void RecordingARefusalMessageHandsItsConnectionBack()
        {
            ConnectionManager cm = ConnectionManager.GetInstance();
            cm.CurrentDataBase = "FensatiaGest002";
            var db = cm.GetDatabase(OBROTRA.Util.Enums.EnumConnection.RemoteKGConnection);
            object before = db.ExecuteScalar(CommandType.Text, "SELECT CONNECTION_ID()");

            // The sender records each refusal; the connection it used is free again for the next command.
            DocumentoDataAccess.InsertEfacturaMessage("refused", "-3", null);
            Assert.Equal(before, db.ExecuteScalar(CommandType.Text, "SELECT CONNECTION_ID()"));
        }
    }
}
