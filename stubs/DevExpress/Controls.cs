// Stand-in for DevExpress.XtraEditors.Controls: editor enums, items and the mask description handed to
// formatters.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard }
    public enum BestFitMode { None, BestFit }
    public enum BorderStyles { Default, NoBorder }

    public class MaskData
    {
        public string EditMask { get; set; }
    }
}
