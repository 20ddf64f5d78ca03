/*
 * Holds one indicator with its SQL text, dashboard key and per-year values. GetItemValueByYear
 * picks one entry from Values, matching on both year and schedule part.
 */
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.PKI
{
    public class PKIItem
    {
        #region properties

        public int IDItem { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SQL { get; set; }
        public OBROTRA.Util.Enums.EnumDashboardKey Key { get; set; }
        public List<PKIItemValue> Values { get; set; }
        
        #endregion

        #region constructors

        /// <summary>
        /// Key starts as None and Values as an empty list, so a lookup on a new item finds nothing
        /// instead of throwing.
        /// </summary>
        public PKIItem()
        {
            this.Key = Util.Enums.EnumDashboardKey.None;
            this.Values = new List<PKIItemValue>();
        }

        #endregion

        #region methods

        public PKIItemValue GetItemValueByYear(int year, OBROTRA.Util.Enums.EnumSchedulePart schedulePart)
        {
            // Find returns the first match, so with duplicate year/part entries only the earliest
            // is seen. With no match it returns null, which callers must handle.
            return this.Values.Find(delegate(PKIItemValue itemValue) { return itemValue.Year == year && itemValue.SchedulePart == schedulePart; });
        }

        #endregion
    }
}
