/*
 * Holds one communication type as an id and a name, and keeps such objects in a typed list built
 * on CollectionBase. Each collection method passes straight to the base class's List, which stores
 * plain objects. The typed signatures are what keep other kinds of item out, as long as callers go
 * through them. A new type starts with id 1 and an empty name.
 */
using System;
using System.Collections;
 
namespace OBROTRA.BusinessEntities.Entidades
{
    public class CommunicationType
    {
        public int idEntityCommunicationType
        {
            get;
            set;
        }

        public string communicationType
        {
            get;
            set;
        }

        // Construtor
        public CommunicationType()
        {
            idEntityCommunicationType = 1;
            communicationType = string.Empty;
        }
    }
 
    public class CommunicationTypeCollection : CollectionBase
    {      
        public CommunicationTypeCollection()
        {}
        
        public int Add(CommunicationType communicationType)
        {
            // Returns the zero-based index where the item was placed, which equals the count
            // before the add.
            return List.Add(communicationType);    
        }
        
        public void Insert(int index, CommunicationType communicationType)
        {
            List.Insert(index, communicationType);    
        }

        public void Remove(CommunicationType communicationType)
        {        
            // CollectionBase throws ArgumentException when the item is not in the list. Matching
            // uses Equals, which for this class is reference identity, so an equal-looking copy is
            // not found.
            List.Remove(communicationType);       
        }

        public bool Contains(CommunicationType communicationType)
        {
            return List.Contains(communicationType);    
        }

        public CommunicationType this[int index]
        {
            get 
            {
                return (CommunicationType)List[index];    
            }
            
            set
            {
                List[index] = value;
            }
        }
    }
}
