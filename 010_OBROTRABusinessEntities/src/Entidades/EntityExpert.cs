/*
 * Holds an expert attribute row for an entity, with a function description, notes and an
 * organization id. The constructor sets the ids to -1 and the description to empty. sNotes is not
 * assigned and starts null.
 */
namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityExpert
    {
        public int iIDEntity
        {
            get;
            set;
        }

        public int iIDAttributeExpert
        {
            get;
            set;
        }

        public string sFunctiondescription
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }
        public int iIDOrganization
        {
            get;
            set;
        }

        public EntityExpert()
        {
            iIDEntity = -1;
            iIDAttributeExpert = -1;
            sFunctiondescription = string.Empty;
            iIDOrganization = -1;
        }
    }
}
