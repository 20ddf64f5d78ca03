namespace OBROTRA.BusinessEntities.Documento.DSDocumentTableAdapters {
    /// <summary>
    /// An empty class inside the table adapters namespace; it declares no members.
    /// </summary>
    public class DSDocument {
    }
}
