/*
 * Stores one figure for an indicator, tied to a year and schedule part, and raises ValueChanged
 * each time Value is assigned.
 */
using System;

namespace OBROTRA.BusinessEntities.PKI
{
    public class PKIItemValue
    {
        #region fields
        
        private decimal value;

        #endregion

        #region events

        public event EventHandler ValueChanged;

        #endregion 

        #region properties
        
        public int IDPKIItemValue { get; set; }
        /// <summary>
        /// The event fires on every assignment, even when the new number equals the old one.
        /// CalculatedValue and the other properties raise nothing.
        /// </summary>
        public decimal Value { get { return this.value; } set { this.value = value; OnValueChanged(); } }
        public decimal CalculatedValue { get; set; }
        public int Year { get; set; }
        public OBROTRA.Util.Enums.EnumSchedulePart SchedulePart { get; set; }
        public object Control { get; set; }

        #endregion

        #region methods

        private void OnValueChanged()
        {
            // The null check skips raising when nobody has subscribed, since invoking a null
            // delegate throws.
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
