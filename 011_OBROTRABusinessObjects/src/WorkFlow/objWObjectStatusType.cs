/*
 * Holds one allowed status of a workflow object type, with flags for default, required reason and
 * terminator. objWObjectType.IDWObjectStatusTypeDefault uses IsDefault to pick the default status.
 */
namespace OBROTRA.BusinessObjects.WorkFlow
{
    public class objWObjectStatusType
    {
        public int IDWObjectStatusType { get; set; }//0
        public int IDWObjectType { get; set; }//1
        public string StatusType { get; set; }//2
        /// <summary>
        /// IDWObjectStatusTypeDefault uses the first entry in the list with this flag set, so any
        /// later default entries are ignored.
        /// </summary>
        public bool IsDefault { get; set; }//3
        public bool ReasonRequired { get; set; }//4
        public bool IsTerminator { get; set; }//5
        public string Key { get; set; }//6

            
        /// <summary>
        /// Usada para saber o nome da propriedade
        /// </summary>
        public enum PropNames
        {
            IDWObjectStatusType = 0,//0
            IDWObjectType = 1,//1
            StatusType = 2,//2
            IsDefault = 3,
            ReasonRequired = 4,
            IsTerminator = 5,
            Key = 6,
            KeyRes = 7
        };
    }
}
