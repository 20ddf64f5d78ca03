/*
 * Thin pass-through that returns the DataSet from TreatmentDataAccess.GetAllTreatment unchanged.
 */
using System.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.Document;



namespace OBROTRA.BusinessEntities.Documento
{
    public class TreatmentBusinessRules
    {
      
        public static DataSet GetAllTreatment()
        {
            return TreatmentDataAccess.GetAllTreatment();
        }

    }
}
