/*
 * Extends objKLEpisode with the entities linked to the episode. The list starts empty, so loaders
 * can append to it directly.
 */
using System.Collections.Generic;
using OBROTRA.BusinessEntities.Entidades;
using OBROTRA.BusinessObjects.Episode;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Episode
{
    public class KLEpisode : objKLEpisode
    {
        public List<Entity> associatedEntity { get; set; }

        public KLEpisode()
        {
            associatedEntity = new List<Entity>();
        }
    }
}
