/*
 * Carries one court attribute row tied to an entity: its relation, circle, judicial district,
 * notes and IDComarca. The constructor sets every id to -1 and every string to empty, so no string
 * property of a new object starts null.
 */
namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityCourt
    {
        public int iIDAttributeCourt
        {
            get;
            set;
        }

        public int iIDEntity
        {
            get;
            set;
        }

        public string sRelation
        {
            get;
            set;
        }

        public string sCircle
        {
            get;
            set;
        }

        public string sJudicialDistrict
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }

        public int IDComarca
        {
            get;
            set;
        }

        public EntityCourt()
        {
            iIDAttributeCourt = -1;
            iIDEntity = -1;
            sRelation = string.Empty;
            sCircle = string.Empty;
            sJudicialDistrict = string.Empty;
            sNotes = string.Empty;
            IDComarca = -1;
        }
    }
}
