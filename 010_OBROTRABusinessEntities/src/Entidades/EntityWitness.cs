/*
 * Holds a witness attribute row for an entity, with notes. A new one has both ids at -1 and empty
 * notes.
 */
namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityWitness
    {
        public int iIDAttributeWitness
        {
            get;
            set;
        }

        public int iIDEntity
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }

        public EntityWitness()
        {
            iIDAttributeWitness = -1;
            iIDEntity = -1;
            sNotes = string.Empty;
        }
    }
}
