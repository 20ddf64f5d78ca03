// Stand-in for DevExpress.XtraEditors.Controls: editor enums, items and the mask description handed to
// formatters.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public class MaskData
    {
        public string EditMask { get; set; }
    }
}
