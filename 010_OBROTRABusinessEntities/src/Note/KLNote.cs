/*
 * Wraps an objKLNote in Properties, and loads or deletes it through KLNoteBusinessRules by its
 * IDKLNote.
 */
namespace OBROTRA.BusinessEntities.Note
{
    public class KLNote
    {
        public OBROTRA.BusinessObjects.Note.objKLNote Properties { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public KLNote()
        {
            this.Properties = new BusinessObjects.Note.objKLNote();
        }


        public void Load(int IDKLNote)
        {
            // Set first because GetKLNoteByID reads the ID from Properties to choose the row.
            this.Properties.IDKLNote = IDKLNote;

            KLNoteBusinessRules.GetKLNoteByID(this);
        }

        public bool Delete()
        {
            return KLNoteBusinessRules.Delete(this.Properties.IDKLNote);
        }
    }
}
