/*
 * Extends objWClass with an object type's name, id and attribute value, together with its allowed
 * status types and rules. The constructor creates both lists empty. IDWObjectStatusTypeDefault
 * then searches the status list for the default. This class declares its own IDWClass and
 * PropNames, which hide the inherited ones.
 */
using System.Collections.Generic;

namespace OBROTRA.BusinessObjects.WorkFlow
{
    public class objWObjectType: objWClass
    {
        public string Nome { get; set; }//0
        public string Description { get; set; }//1
        public int IDWObjectType { get; set; }//2
        /// <summary>
        /// This property hides the inherited IDWClass. Code in objWClass, including the SQL
        /// builder, reads the base property, so the two can hold different values.
        /// </summary>
        public int IDWClass { get; set; }//3
        public int AttributeValue { get; set; }//4
        public int DefaultIDWObjectStatus { get; set; }
        public List<objWObjectStatusType> ListWObjectStatusType { get; set; }
        public List<objWRule> ListWRule { get; set; }

        /// <summary>
        /// Contruir o objeto e inclui 2 novas instâncias para qualquer objeto dessa classe
        /// </summary>
        public objWObjectType()
        {
            ListWObjectStatusType = new List<objWObjectStatusType>();
            ListWRule = new List<objWRule>();
        }

        /// <summary>
        /// List.Find returns the first status type with IsDefault set, or null if there is none.
        /// The result is also stored in DefaultIDWObjectStatus. For example, with ids 3 (not
        /// default), 7 (default) and 9 (default), it returns 7. An empty list gives -1, and a null
        /// entry in the list makes the delegate throw.
        /// </summary>
        public int IDWObjectStatusTypeDefault()
        {
            objWObjectStatusType iStatusType = ListWObjectStatusType.Find(
                delegate(objWObjectStatusType myObjTypeStatus)
                {
                    return myObjTypeStatus.IsDefault;
                });

            if (iStatusType != null)
            {
                DefaultIDWObjectStatus = iStatusType.IDWObjectStatusType;
            }
            else
            {
                // The -1 overwrites any earlier value, so the field always reflects the most
                // recent call.
                DefaultIDWObjectStatus = -1;
            }


            return DefaultIDWObjectStatus;
        }

        /// <summary>
        /// Usada para saber o nome da propriedade
        /// </summary>
        public new enum PropNames
        {
            /// <summary>
            /// The new keyword hides objWClass.PropNames, so the same name means this five-member
            /// enum here.
            /// </summary>
            Nome = 0,
            Description = 1,
            IDWObjectType = 2,
            IDWClass = 3,
            AttributeValue = 4
        };
    }
}
