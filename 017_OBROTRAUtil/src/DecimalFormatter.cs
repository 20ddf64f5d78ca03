/*
 * A custom formatter that renders any argument as a decimal in thousands with a K suffix, ignoring
 * both the format string and the mask data.
 */
using System;
using System.Globalization;
using DevExpress.XtraEditors.Controls;

namespace OBROTRA.Util
{
    public class DecimalFormatter : IFormatProvider, ICustomFormatter
    {
        private MaskData maskData;

        public DecimalFormatter(MaskData maskData)
        {
            this.maskData = maskData;
        }

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter)) return this;
            return null;
        }

        string GetFormattedMaskText(string text)
        {
            return "#,##0,K";
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (!this.Equals(formatProvider))
                return null;

            // The comma after the last digit placeholder divides by 1000, so 1234567 prints as
            // 1,235K in the invariant culture.
            return Converter.ToDecimal(arg).ToString("#,##0,K", CultureInfo.InvariantCulture);
        }
    }
}
