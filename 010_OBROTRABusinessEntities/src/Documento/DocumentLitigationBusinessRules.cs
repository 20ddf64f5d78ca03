/*
 * Turns the litigation data read for one document into a single objDocumentLitigation and passes
 * save and delete requests straight to DocumentLitigationDataAccess. Each field is read with the
 * GetDR helpers from BaseBusinessRules, using the names of the matching
 * objDocumentLitigation.Props entries as column names.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.DataAccess.Documento;

namespace OBROTRA.BusinessEntities.Documento
{
    public class DocumentLitigationBusinessRules : BaseBusinessRules
    {
        public static objDocumentLitigation GetByDocumentID(int idDocument)
        {
            objDocumentLitigation documentLitigation = null;
            using (IDataReader idr = DocumentLitigationDataAccess.GetByDocumentID(idDocument))
            {
                // The object is created before any row is read. When the reader returns no rows,
                // callers get an object with default values, never null.
                documentLitigation = new objDocumentLitigation();

                // Each row overwrites every field. If the reader returns more than one row, the
                // object holds the last row's values.
                while (idr.Read())
                {
                    documentLitigation.DocumentoID = GetDRInt32(idr, objDocumentLitigation.Props.DocumentoID.ToString());
                    documentLitigation.DataEmissao = GetDRDate(idr, objDocumentLitigation.Props.DataEmissao.ToString());
                    documentLitigation.DocumentoNome = GetDRString(idr, objDocumentLitigation.Props.DocumentoNome.ToString());
                    documentLitigation.DocumentoNumero = GetDRString(idr, objDocumentLitigation.Props.DocumentoNumero.ToString());
                    documentLitigation.IDLitigationDocument = GetDRInt32(idr, objDocumentLitigation.Props.IDLitigationDocument.ToString());
                    documentLitigation.IDLitigationReason = GetDRInt32(idr, objDocumentLitigation.Props.IDLitigationReason.ToString());
                    documentLitigation.IDLitigationStatus = GetDRInt32(idr, objDocumentLitigation.Props.IDLitigationStatus.ToString());
                    documentLitigation.LitigationDate = GetDRDate(idr, objDocumentLitigation.Props.LitigationDate.ToString());
                    documentLitigation.Note = GetDRString(idr, objDocumentLitigation.Props.Note.ToString());
                    documentLitigation.APagar = GetDRDecimal(idr, objDocumentLitigation.Props.APagar.ToString());
                    documentLitigation.Pago = GetDRDecimal(idr, objDocumentLitigation.Props.Pago.ToString());
                    documentLitigation.TipoDocumentoID = GetDRInt32(idr, objDocumentLitigation.Props.TipoDocumentoID.ToString());
                    documentLitigation.Total = GetDRDecimal(idr, objDocumentLitigation.Props.Total.ToString());
                }
            }
            return documentLitigation;
        }

        /// <summary>
        /// Returns whatever integer the data access layer produces for the save, with no checks on
        /// the object here.
        /// </summary>
        public static int Save(objDocumentLitigation oDocumentLitigation)
        {
            return DocumentLitigationDataAccess.Save(oDocumentLitigation);
        }

        /// <summary>
        /// The user id goes to the data access call together with the litigation record id.
        /// </summary>
        public static void Delete(int idLitigationDocument, int idUtilizador)
        {
            DocumentLitigationDataAccess.Delete(idLitigationDocument, idUtilizador);
        }
    }
}
