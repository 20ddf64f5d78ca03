/*
 * Returns the contract types as a DataSet taken straight from the data access layer, with no
 * translation or other processing.
 */
using System.Data;
using OBROTRA.DataAccess.ContractType;


namespace OBROTRA.BusinessEntities.ContractType
{
    public class ContractTypeBusinessRules
    {
        public static DataSet GetAllContractType()
        {
            DataSet dsReturn = ContractTypeDataAccess.GetAllContractType();

            return dsReturn;
        }
    }
}
