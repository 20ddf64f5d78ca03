namespace OBROTRA.Windows.Facade
{
    /// <summary>
    /// Program settings held by WinApplicationContext: read by GetAppConfigSettings, saved by
    /// SetConfigFile.
    /// </summary>
    public class AppConfig
    {
        public AppConfig()
        {
            PastaExportacao = string.Empty;
        }

        public int CommandTimeOut { get; set; }

        /// <summary>
        /// Folder the export files are written to.
        /// </summary>
        public string PastaExportacao { get; set; }

        public OBROTRA.Windows.Forms.EnumSAFTExtractType SelectedExtractType { get; set; }
    }
}

namespace OBROTRA.Windows.Forms
{
    /// <summary>
    /// Kind of stock extraction chosen in the SAF-T wizard; values as its EnumExtractType.
    /// </summary>
    public enum EnumSAFTExtractType
    {
        Inventory = 6,
        PermanentInventory = 7
    }
}
