/*
 * Holds patient-specific data for an entity: two entity ids, an SNS number and a registration
 * date. A new instance starts with -1 ids, an empty SNS number and the current local time.
 */
using System;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityPatient
    {
        #region PROPERTIES

        public int iIDEntity { get; set; }
        public int iIDEntityAux { get; set; }
        public string sSNSNumber { get; set; }
        public DateTime dtmRegistrationDate { get; set; }
        

        #endregion

        #region CONSTRUCTOR  

        public EntityPatient()
        {
            this.iIDEntity = -1;
            this.iIDEntityAux = -1;
            this.sSNSNumber = String.Empty;
            this.dtmRegistrationDate = DateTime.Now;
        }

        #endregion
    }
}
