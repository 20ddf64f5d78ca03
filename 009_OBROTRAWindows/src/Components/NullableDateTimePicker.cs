/*
 * Date picker that can hold no date. Value returns null and the control shows NullValue text
 * instead of a date. The base picker always runs in Custom format: the displayed pattern is
 * written to base.CustomFormat, either as the culture or custom pattern chosen by Format, or as
 * the quoted null text. _isNull selects between these two states. Setting a date, pressing Delete,
 * and the intercepted picker notifications all move between the states, and ValueChanged is raised
 * on each switch.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Globalization;
using System;
using System.ComponentModel;

namespace OBROTRA.Windows.Components
{
    [ComVisible(false)]
    public class NullableDateTimePicker : DateTimePickerBase
    {
        /// <summary>
        /// Field order matches the native notification header that GetLParam copies from the
        /// message's LParam.
        /// </summary>
        private struct NMHDR
        {
            public IntPtr HwndFrom;
            public int IdFrom;
            public int Code;
        }

        private bool _isNull = false;
        private DateTimePickerFormat _format = DateTimePickerFormat.Long;
        private string _nullValue;
        private string _customFormat;
        private string _formatAsString;

        public NullableDateTimePicker()
        {
            // The base control is fixed to Custom so that this class controls all display text
            // through base.CustomFormat.
            base.Format = DateTimePickerFormat.Custom;
            NullValue = " ";

            // The picker starts with a date, so this call applies the culture's long date pattern
            // immediately.
            Format = DateTimePickerFormat.Long;
        }
        /// <summary>
        /// Hides the base Value. Bindable lets data binding push DBNull, which is mapped to the
        /// null state.
        /// </summary>
        [Bindable(true), Browsable(false)]
        public object Value
        {
            get
            {
                if (_isNull)
                {
                    return null;
                }
                return base.Value;
            }
            set
            {
                // Both null and DBNull clear the date. Any other value is cast to DateTime, so a
                // value of another type throws InvalidCastException.
                if (value == null || value == DBNull.Value)
                {
                    SetToNullValue();
                }
                else
                {
                    // The picker leaves the null state before the date is stored, so the real
                    // format is already shown when the new value appears.
                    SetToDateTimeValue();
                    base.Value = ((DateTime)value);
                }
            }
        }
        [Browsable(true), DefaultValue(DateTimePickerFormat.Long), TypeConverter(typeof(Enum))]
        public DateTimePickerFormat Format
        {
            get
            {
                return _format;
            }

            set
            {
                _format = value;
                // In the null state only the choice is stored; SetFormat applies it when a date is
                // set again.
                if (!_isNull)
                {
                    SetFormat();
                }
                OnFormatChanged(EventArgs.Empty);
            }
        }

        public string CustomFormat
        {
            get { return _customFormat; }
            // Only stored here. It is applied the next time SetFormat runs with Format set to
            // Custom.
            set { _customFormat = value; }
        }

        [Description("The string used to display null values in the control")]
        [Category("Behavior")]
        [Browsable(true), DefaultValue(" ")]
        public string NullValue
        {
            get
            {
                return _nullValue;
            }
            set
            {
                _nullValue = value;
            }
        }
         
        private string FormatAsString
        {
            get
            {
                return _formatAsString;
            }
            set
            {
                _formatAsString = value;
                // Writing through this setter keeps the stored pattern and the base control's
                // display format the same.
                base.CustomFormat = value;
            }
        }
        private void SetFormat()
        {
            // Patterns come from the current thread's culture, so a culture change shows only
            // after the next SetFormat call.
            CultureInfo currentCI = Thread.CurrentThread.CurrentCulture;
            DateTimeFormatInfo currentDateFormat = currentCI.DateTimeFormat;

            switch (_format)
            {
                case DateTimePickerFormat.Long:
                    FormatAsString = currentDateFormat.LongDatePattern;
                    break;
                case DateTimePickerFormat.Short:
                    FormatAsString = currentDateFormat.ShortDatePattern;
                    break;
                case DateTimePickerFormat.Time:
                    FormatAsString = currentDateFormat.ShortTimePattern;
                    break;
                case DateTimePickerFormat.Custom:
                    FormatAsString = CustomFormat;
                    break;
            }
        }
        private void SetToNullValue()
        {
            _isNull = true;
            // Null or empty text becomes a single space. Any other text is wrapped in single
            // quotes so the picker shows it literally rather than as format codes; for example,
            // "none" becomes 'none'.
            base.CustomFormat = _nullValue == null
                                || _nullValue == string.Empty
                                ? " " : "'" + _nullValue + "'";
        }
        private void SetToDateTimeValue()
        {
            // Does nothing when a date is already shown. Otherwise it restores the format, clears
            // the flag and raises ValueChanged once for the switch out of the null state.
            if (_isNull)
            {
                SetFormat();
                _isNull = false;
                base.OnValueChanged(new EventArgs());
            }
        }

        // WndProc is needed to prevent the control from  blanking the calendar when setting the date
        // http://support.microsoft.com/default.aspx?kbid=312633
        protected override void WndProc(ref Message m)
        {
            // Checked only while the picker is null. For the two matching notification codes, the
            // picker switches to its date state before the base control handles the message.
            if (_isNull && m.Msg == 0x4E)
            {
                NMHDR nm = (NMHDR) m.GetLParam(typeof (NMHDR));
                if (nm.Code == -722 || nm.Code == -746)
                {
                    SetToDateTimeValue();
                }
            }
            base.WndProc(ref m);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Value = null only switches the display. ValueChanged is raised here because
                // SetToNullValue does not raise it.
                Value = null;
                OnValueChanged(EventArgs.Empty);
            }
            base.OnKeyUp(e);
        }
        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
        }

    }
}
