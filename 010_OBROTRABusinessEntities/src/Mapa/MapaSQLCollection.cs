/*
 * Typed list of MapaSQL on top of CollectionBase, filled by
 * MapaSQLBusinessRules.GetMapaSQLColletion. Add, Insert, Remove, Contains and the indexer forward
 * to the inner List and cast on read. HaveParameters and CountParameterControls walk the items in
 * order and look into each item's ParameterCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBROTRA.BusinessEntities.Mapa
{
    public class MapaSQLCollection : System.Collections.CollectionBase
    {				

        /// <summary>
        /// Public Methods
        /// </summary>
        public int Add(MapaSQL mapaSQL) 
        {    
            return List.Add(mapaSQL); 
        }     

        public void Insert(int index, MapaSQL mapaSQL) 
        {    
            List.Insert(index,mapaSQL); 
        }
        public void Remove(MapaSQL mapaSQL) 
        {    
            List.Remove(mapaSQL); 
        }    
        public bool Contains(MapaSQL mapaSQL) 
        {   
            return List.Contains(mapaSQL);    
        } 

        public MapaSQL this[int index] 
        {    
            get { return ((MapaSQL)List[index]); }
            set { List[index] = value; }
        }


        /// <summary>
        /// Checks if mapa as any parameter.
        /// </summary>
        /// <returns>boolean value indicating if collection has any parameters.</returns>
        public bool HaveParameters()
        {
            // Stops at the first item with at least one parameter; an empty collection, or one
            // whose items all have no parameters, gives false.
            bool result = false;

            for(int i = 0; i < this.List.Count; i++)
            {
                if(((MapaSQL)this.List[i]).ParameterCollection.Count > 0)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Counts the number of controls in parameter collection.
        /// </summary>
        /// <returns>The number of controls in parameter collection.</returns>
        public int CountParameterControls()
        {
            // Sums across all items the parameters whose ControlType is not None. One item with a
            // None and a non-None parameter, plus a second item with one non-None parameter, gives
            // 2.
            int count = 0;

            for(int i = 0; i < this.List.Count; i++)
            {
                foreach(MapaSQLParameter mapaSQLParam in ((MapaSQL)this.List[i]).ParameterCollection)
                {
                    if(mapaSQLParam.ControlType != Util.Enums.EnumOBROTRAControlType.None)
                    {
                        ++count;
                    }
                }
            }

            return count;
        }
    }
}
