/*
 * Typed list of MapaSQLColumnFormat on top of CollectionBase. Each member forwards to the inner
 * List, and the indexer casts the stored object back to MapaSQLColumnFormat on read. Insert and
 * the indexer take a zero-based position, and a position outside the list throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Mapa
{
    public class MapaSQLColumnFormatColletion : System.Collections.CollectionBase
    {				

        //Constructor

        public MapaSQLColumnFormatColletion() 
        {
        }

        /// <summary>
        /// Public Methods
        /// </summary>
        public int Add(MapaSQLColumnFormat mapaSQL) 
        {    
            return List.Add(mapaSQL); 
        }     

        public void Insert(int index, MapaSQLColumnFormat mapaSQL) 
        {    
            List.Insert(index,mapaSQL); 
        }
        public void Remove(MapaSQLColumnFormat mapaSQL) 
        {    
            List.Remove(mapaSQL); 
        }    
        public bool Contains(MapaSQLColumnFormat mapaSQL) 
        {   
            return List.Contains(mapaSQL);    
        } 

        public MapaSQLColumnFormat this[int index] 
        {    
            get { return ((MapaSQLColumnFormat)List[index]); }
            set { List[index] = value; }
        }
    }
}
