/*
 * Holds communication subtypes, each tied to a parent communication type by
 * iIDEntityCommunicationType. They are kept in a CollectionBase list that can be read by position
 * or by subtype name. Apart from the name lookup, each collection method passes straight to the
 * base List, as in CommunicationTypeCollection.
 */
using System;
using System.Collections;
 
namespace OBROTRA.BusinessEntities.Entidades
{
    public class CommunicationSubType
    {
        public int iIDEntityCommunicationType
        {
            get;
            set;
        }

        public int iIDEntityCommunicationSubType
        {
            get;
            set;
        }

        public string sCommunicationSubType
        {
            get;
            set;
        }
        
        //Construtor
        public CommunicationSubType()
        {
            // All ids start at -1 and the name starts empty, so a default-built item never has a
            // null name for the name indexer to compare.
            iIDEntityCommunicationType = -1;
            iIDEntityCommunicationSubType = -1;
            sCommunicationSubType = string.Empty;
        }  
    }
 
    public class CommunicationSubTypeCollection : CollectionBase
    {      
        public CommunicationSubTypeCollection()
        {}
        
        public int Add(CommunicationSubType communicationSubType)
        {
            return List.Add(communicationSubType);    
        }
        
        public void Insert(int index, CommunicationSubType communicationSubType)
        {
            List.Insert(index, communicationSubType);    
        }

        public void Remove(CommunicationSubType communicationSubType)
        {        
            // CollectionBase throws ArgumentException if the item is absent. Matching is by
            // reference, since the class does not override Equals.
            List.Remove(communicationSubType);       
        }

        public bool Contains(CommunicationSubType communicationSubType)
        {
            return List.Contains(communicationSubType);    
        }

        public CommunicationSubType this[int index]
        {
            get 
            {
                return (CommunicationSubType)List[index];    
            }
            
            set
            {
                List[index] = value;
            }
        }

        // Índice para "subtipo_medio_comunicacao"
        public CommunicationSubType this[string communicationSubType]
        {
            get 
            {
                // Scans the list in order and returns the first item whose name equals the key by
                // ordinal, case-sensitive comparison, or null when none does. There is no setter,
                // so this indexer is read-only. For example, with items "Mobile" and "mobile",
                // looking up "mobile" returns the second item.
                foreach (CommunicationSubType item in List)
                {
                    if(item.sCommunicationSubType == communicationSubType)
                    {
                        return item;
                    }

                }
                return null;
            }
        }
    }
}
