/*
 * Holds one communication entry of an entity: its text, contact hours, subtype ID and the type and
 * subtype names. The constructor starts it with ID -1 and both flags cleared.
 */
using System.Data.Common;
using OBROTRA.Util;
using System.Data.SqlClient;
using System.Data.OleDb;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class Communication
    {
        #region Properties

        public int iIDEntityCommunication { get; set; }
        public int iIDEntity { get; set; }
        public int iIDEntityCommunicationSubType { get; set; }
        public string sCommunication { get; set; }
        public string sContactHour { get; set; }
        public string sCommunicationSubType { get; set; }
        public string sCommunicationType { get; set; }
        /// <summary>
        /// Plain settable flags; nothing in this class reads or changes them after construction.
        /// </summary>
        public bool bDeleted { get; set; }
        public bool bUpdated { get; set; }

        #endregion

        #region Methods

        public Communication()
        {
            this.iIDEntityCommunication = -1;
            this.bDeleted = false;
            this.bUpdated = false;
        }

        #endregion
    }
}
