namespace OBROTRA.BusinessEntities.Documento {
    /// <summary>
    /// The typed DataSet of document lines and payments; its tables and rows are in Documento/DSDocument.cs.
    /// </summary>
    public partial class DSDocument {
    }
}
