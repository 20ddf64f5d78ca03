/*
 * Gets and saves the file of a document, keyed by document ID and file extension ID, by forwarding
 * both calls to DocumentFileDataAccess.
 */
using OBROTRA.BusinessObjects.Document;
using OBROTRA.DataAccess.Document;

namespace OBROTRA.BusinessEntities.Documento
{
	public class DocumentFileBusinessRules : BaseBusinessRules
	{
		public static objDocumentFile DocumentFileGet(int idDocument, int idFileExtension)
		{
			return DocumentFileDataAccess.DocumentFileGet(idDocument, idFileExtension);
		}

		public static void DocumentFileSave(objDocumentFile documentFile)
		{
			DocumentFileDataAccess.DocumentFileSave(documentFile);
		}
	}
}
