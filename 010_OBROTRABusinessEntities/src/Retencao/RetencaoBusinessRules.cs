/*
 * Reads the retention list from the data-access layer and offers it as a DataSet or a DataView.
 */
using OBROTRA.DataAccess.Retencao;
using System.Data;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Retencao
{
    public class RetencaoBusinessRules : BaseBusinessRules
    {
        public static DataSet SelectAll()
        {
            return RetencaoDataAccess.SelectAll(ConnectionManager.GetInstance().DBConfigInstance());   
        }

        public static DataView SelectAllDataView()
        {
            // Returns the first table's DefaultView; the DataSet must hold at least one table.
            return RetencaoDataAccess.SelectAll(ConnectionManager.GetInstance().DBConfigInstance()).Tables[0].DefaultView;   
        }

        public static DataView SelectAllHKLDataView()
        {
            // A new DataView over the first table, so its sort and filter stay independent of that
            // table's DefaultView.
            return new DataView(RetencaoDataAccess.SelectAllHKL().Tables[0]);
        }
    }
}
