/*
 * Extension methods that set common GridColumn properties while tolerating a null column. Each
 * setter does nothing when the column is null, so callers can apply settings to a reference that
 * may be null without checking it first. Exists reports whether the reference is non-null.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace OBROTRA.UserProcess
{
    public static class XtraGridViewUtils
    {
        public static void SetVisible(this GridColumn gc, bool visible)
        {
            if (gc != null)
            {
                gc.Visible = visible;
            }
        }
        public static void SetWidth(this GridColumn gc, int width)
        {
            if (gc != null)
            {
                gc.Width = width;
            }
        }
        public static void SetCaption(this GridColumn gc, string caption)
        {
            if (gc != null)
            {
                gc.Caption = caption;
            }
        }

        /// <summary>
        /// Sets only the format type. A matching pattern goes through SetFormatString, and both
        /// write into the same DisplayFormat object.
        /// </summary>
        public static void SetFormatType(this GridColumn gc, DevExpress.Utils.FormatType formatType)
        {
            if (gc != null)
            {
                gc.DisplayFormat.FormatType = formatType;
            }
        }
        public static void SetFormatString(this GridColumn gc, string formatString)
        {
            if (gc != null)
            {
                gc.DisplayFormat.FormatString = formatString;
            }
        }
       
        /// <summary>
        /// Changes AllowEdit only and leaves the other column options as they are.
        /// </summary>
        public static void SetEditable(this GridColumn gc, bool editable)
        {
            if (gc != null)
            {
                gc.OptionsColumn.AllowEdit = editable;
            }
        }

        /// <summary>
        /// Works on a null reference because an extension method is a static call, so
        /// column.Exists() returns false instead of throwing.
        /// </summary>
        public static bool Exists(this GridColumn gc)
        {
            if (gc != null)
            {
                return true;
            }
            return false;
        }
    }
}
