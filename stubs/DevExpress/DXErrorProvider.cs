// Stand-in for DevExpress.XtraEditors.DXErrorProvider: the error icons by error type.
using System.Drawing;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical }

    public class DXErrorProvider
    {
        public static Image GetErrorIconInternal(ErrorType type)
        {
            switch (type)
            {
                case ErrorType.Critical: case ErrorType.Default: return SystemIcons.Error.ToBitmap();
                case ErrorType.Warning: return SystemIcons.Warning.ToBitmap();
                case ErrorType.Information: return SystemIcons.Information.ToBitmap();
                default: return null;
            }
        }
    }
}
