/*
 * Holds the five integer ids of a workflow rule: the rule, the object type, the current and next
 * status, and the next object type. PropNames numbers them 0 to 4 in declaration order, and
 * objWObjectType keeps these rules in ListWRule.
 */
namespace OBROTRA.BusinessObjects.WorkFlow
{
    public class objWRule
    {
        public int IDWRule { get; set; }
        public int IDWObjectType { get; set; }
        public int IDActualStatus { get; set; }
        public int IDNextStatus { get; set; }
        public int IDNextWObjectType { get; set; }

        /// <summary>
        /// Usada para saber o nome da propriedade
        /// </summary>
        public enum PropNames
        {
            IDWRule = 0,
            IDWObjectType = 1,
            IDActualStatus = 2,
            IDNextStatus = 3,
            IDNextWObjectType = 4
        };
    }
}
