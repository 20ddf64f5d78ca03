/*
 * Holds one request on a case with a description, an amount and an entity, where Entity is a
 * string view of IDEntity.
 */
using System;

namespace OBROTRA.BusinessObjects.Request {
    /// <summary>
    /// Business request class.
    /// </summary>
    public class objRequest {

        #region "Props and Vars" 

        public enum Props {
            IDKLRequest,
            IDKLCase,
            Description,
            IDEntity,
            Entity,
            Ammount,
            EntityName
        }
        #endregion

        #region "Properties"

        public int IDKLRequest { get; set; }
        public int IDKLCase { get; set; }
        public string Description { get; set; }
        public int IDEntity { get; set; }    
        /// <summary>
        /// Get returns IDEntity as text only when it is positive, else empty; set parses the text,
        /// so "42" sets 42 while null, empty or "abc" leave IDEntity unchanged.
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
        public decimal Ammount { get; set; }
        public string EntityName { get; set; }  

        #endregion
    }
}
