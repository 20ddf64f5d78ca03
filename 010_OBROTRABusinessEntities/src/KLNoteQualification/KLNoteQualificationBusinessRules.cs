/*
 * Returns the KLNoteQualification data set from KLNoteQualificationDataAccess without changing it.
 */
using System.Data;
using OBROTRA.DataAccess.KLNoteQualification;

namespace OBROTRA.BusinessEntities.KLNoteQualification
{
    public class KLNoteQualificationBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllKLNoteQualification()
        {
            return KLNoteQualificationDataAccess.GetAllKLNoteQualification();
        }
    }
}
