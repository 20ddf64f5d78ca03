/*
 * Holds one status entry of a workflow object: the object and status type ids, who set it and
 * when, a reason, and display names for the user and status type. PropNames numbers the nine
 * properties from 0 to 8 in declaration order.
 */
using System;

namespace OBROTRA.BusinessObjects.WorkFlow
{
    public class objWObjectStatus
    {
        public int IDWObjectStatus { get; set; }//0
        public int IDWObject { get; set; }//1
        public int IDWObjectStatusType { get; set; }//2
        public int CreatedByUser { get; set; }//3
        public DateTime CreateDate { get; set; }//4
        public DateTime StatusDate { get; set; }//5
        public string Reason { get; set; }//6
        public string UserName { get; set; }//7
        public string StatusType { get; set; }//8


        /// <summary>
        /// Usada para saber o nome da propriedade
        /// </summary>
        public enum PropNames
        {
            /// <summary>
            /// Each enum value matches the position in the trailing comment on the property of the
            /// same name.
            /// </summary>
            IDWObjectStatus = 0,//0
            IDWObject = 1,//1
            IDWObjectStatusType = 2,//2
            CreatedByUser = 3,
            CreateDate = 4,
            StatusDate = 5,
            Reason = 6,
            UserName = 7,
            StatusType = 8
        };
    }
}
