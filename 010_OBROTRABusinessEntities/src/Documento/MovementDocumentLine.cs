namespace OBROTRA.BusinessEntities.Documento
{
    /// <summary>
    /// One goods line of a MovementDocument, as DocumentoBusinessRules.DocumentoGetMovementDocumentLines
    /// reads it for the transport-document communication.
    /// </summary>
    public class MovementDocumentLine
    {
        public int DocumentoID { set; get; }
        public int DocumentoLinhaID { set; get; }
        public string ProductDescription { set; get; }
        public double Quantity { set; get; }
        public string UnitOfMeasure { set; get; }
        public decimal UnitPrice { set; get; }
        /// <summary>
        /// The order date as a short date string in the current culture.
        /// </summary>
        public string OrderDate { set; get; }
    }
}
