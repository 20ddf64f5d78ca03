/*
 * Holds a judge attribute row that links an entity to a court by iIDCourt, with free-text notes. A
 * new judge has -1 for all three ids and empty notes.
 */
namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityJudge
    {
        public int iIDAttributeJudge
        {
            get;
            set;
        }

        public int iIDEntity
        {
            get;
            set;
        }

        public int iIDCourt
        {
            get;
            set;
        }

        public string sNotes
        {
            get;
            set;
        }

        public EntityJudge()
        {
            iIDAttributeJudge = -1;
            iIDEntity = -1;
            iIDCourt = -1;
            sNotes = string.Empty;
        }
    }
}
