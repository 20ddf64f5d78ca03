/*
 * Holds one increase or decrease request on a case with description, nullable date, amount and
 * entity; Entity is a string view of IDEntity as in objRequest.
 */
using System;

namespace OBROTRA.BusinessObjects.Request {
    /// <summary>
    /// Business RequestIncreaseDecrease class.
    /// </summary>
    public class objRequestIncreaseDecrease {

        #region "Props and Vars" 

        /// <summary>
        /// Members match the property names one for one.
        /// </summary>
        public enum Props {
            IDKLRequestIncreaseDecrease,
            IDKLCase,
            Description,
            IDEntity,
            Entity,
            Date,
            Ammount,
            EntityName
        }
        
        #endregion
        #region "Properties"

        public int IDKLRequestIncreaseDecrease { get; set; }
        public int IDKLCase { get; set; }
        public string Description { get; set; }
        public int IDEntity { get; set; }     
        /// <summary>
        /// Returns empty for zero or negative IDs; setting "-5" still stores -5, after which the
        /// getter reads empty, and text that fails int.TryParse is ignored.
        /// </summary>
        public string Entity { 
            get {
                if (IDEntity > 0)
                    return IDEntity.ToString();
                else
                    return string.Empty;
            } 
            set {
                int id;
                if (value != null && !value.Equals(string.Empty) && int.TryParse(value, out id))
                    IDEntity = id;
            }
        }
        public DateTime? Date { get; set; }
        public decimal Ammount { get; set; }
        public string EntityName { get; set; }   

        #endregion  
    }
}
