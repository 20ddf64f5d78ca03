/*
 * Returns the comarca list as a DataSet straight from ComarcaDataAccess.
 */
using OBROTRA.BusinessObjects;
using System.Data;
using System.Data.SqlClient;
using OBROTRA.DataAccess.Comarca;

namespace OBROTRA.BusinessEntities.Comarca
{
    public class ComarcaBusinessRules
    {
        public static DataSet GetAllComarca()
        {
            return ComarcaDataAccess.GetAllComarca();
        }
    }
}
