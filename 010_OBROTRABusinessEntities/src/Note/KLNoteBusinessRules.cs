/*
 * Provides static access to KL notes: it lists them by folder and case or by user, inserts and
 * updates from a KLNote's Properties, deletes by ID, reads history, and fills a KLNote from a
 * reader. Loading requires IDKLNote to be set in Properties already.
 */
using System.Data;

using OBROTRA.Util;
using OBROTRA.DataAccess.Note;

using OBROTRA.BusinessObjects;

using OBROTRA.BusinessObjects.Note;

namespace OBROTRA.BusinessEntities.Note
{
    public class KLNoteBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Devuelve  la informacion de kL_Note por IDKLFolder
        /// </summary>
        public static DataSet GetAllKLNoteByIDKLFolder(int IDKLFolder)
        {
            // The single-argument overload passes -1 as the case ID to the shared query.
            return KLNoteDataAccess.GetAllKLNoteByIDKLFolder(IDKLFolder, -1);
        }

        public static DataSet GetAllKLNoteByIDKLFolder(int IDKLFolder, int IDKLCase)
        {
            return KLNoteDataAccess.GetAllKLNoteByIDKLFolder(IDKLFolder, IDKLCase);
        }

        public static int InsertNote(KLNote kLNote, int IDUser)
        {
            // Returns the integer result of KLNoteDataAccess.Insert unchanged.
            return KLNoteDataAccess.Insert(kLNote.Properties, IDUser);
        }

        public static bool UpdateNote(KLNote kLNote, int IDUser)
        {
            return KLNoteDataAccess.Update(kLNote.Properties, IDUser);
        }

        public static void GetKLNoteByID(KLNote kLNote)
        {
            using (IDataReader reader = KLNoteDataAccess.GetKLNoteByID(kLNote.Properties.IDKLNote))
            {
                // With no matching row the note's fields stay as they were; with several rows the
                // last one wins.
                while (reader.Read())
                {
                    kLNote.Properties.IDEntity = GetDRInt32(reader, "IDEntity");
                    kLNote.Properties.IDKLFolder = GetDRInt32(reader, "IDKLFolder");
                    kLNote.Properties.IDKLCase = GetDRInt32(reader, "IDKLCase");
                    // Date uses GetDRDate rather than a nullable date reader.
                    kLNote.Properties.Date = GetDRDate(reader, "Date");
                    kLNote.Properties.Notes = GetDRString(reader, "Notes");
                    // The IDKLNoteQualification column fills the property named IDKLQualification.
                    kLNote.Properties.IDKLQualification = GetDRInt32(reader, "IDKLNoteQualification");
                }
            }
        }

        public static bool Delete(int IDKLNote)
        {
            return KLNoteDataAccess.Delete(IDKLNote);
        }

        public static DataSet GetKLNoteHistoricByID(int IDKLNote)
        {
            return KLNoteDataAccess.GetKLNoteHistoricByID(IDKLNote);
        }

        public static DataSet GetNotesByIDUser(int IDUser)
        {
            return KLNoteDataAccess.GetNoteByIDUser(IDUser);
        }

    }
}
