namespace OBROTRA.Util
{
    /// <summary>A customised term (Key) translated for one language, as the options store it.</summary>
    public class Terms
    {
        public int IDTerms { get; set; }
        public int IDLanguage { get; set; }
        public string Language { get; set; }
        public string CultureKey { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public int OperationDB { get; set; }
    }
}
