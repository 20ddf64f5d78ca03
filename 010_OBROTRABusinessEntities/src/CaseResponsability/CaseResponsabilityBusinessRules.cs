/*
 * Reads case responsibility rows from the data access layer, either as a whole DataSet or as a
 * list of ID and text pairs for lookups.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.DataAccess.CaseResponsability;

namespace OBROTRA.BusinessEntities.CaseResponsability
{
    public class CaseResponsabilityBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAll()
        {
            return CaseResponsabilityDataAccess.GetAll();
        }

        public static List<KeyValuePair<int,string>> ListAll()
        {
            List<KeyValuePair<int,string>> result = new List<KeyValuePair<int,string>>();
            
            using(IDataReader dr = CaseResponsabilityDataAccess.GetAllDR())
            {
                while(dr.Read())
                {
                    // Each row becomes one pair of the IDKLCaseResponsability value and the
                    // KLCaseResponsability text, and the pairs keep reader order.
                    result.Add(new KeyValuePair<int, string>(GetDRInt32(dr, "IDKLCaseResponsability"), GetDRString(dr, "KLCaseResponsability")));
                }
            }

            return result;
        }

    }
}
