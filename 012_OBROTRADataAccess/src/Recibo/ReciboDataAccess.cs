using System.Linq;
using System.Text;
using OBROTRA.Util;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace OBROTRA.DataAccess.Recibo
{
    public class ReciboDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Get data about the Recibo
        /// </summary>
        /// <param name="reciboID">Recibo Id</param>        
        /// <returns>IDataReader</returns>
        public static IDataReader Get(int reciboID)
        {
            //Create instance of Database
            Database myDB = ConnectionManager.GetInstance().DBDefaultInstance();
            // Uses the default database instance, not the one ProfileDataAccess uses.
            return Get(myDB, reciboID);
        }

        /// <summary>
        /// Get data about the Recibo
        /// </summary>
        /// <param name="db">The Database</param>
        /// <param name="reciboID">Recibo Id</param>        
        /// <returns>IDataReader</returns>
        public static IDataReader Get(Database db, int reciboID)
        {
            //SQL
            StringBuilder str = new StringBuilder();

            // The ID is an int appended as text, so only digits and an optional minus sign can
            // reach the SQL.
            str.Append(" select  * from recibos where reciboid = ");
            str.Append(reciboID.ToString());

            return SQLExecuteReader(db, str.ToString());
        }


        /// <summary>
        /// Get data about the Recibo
        /// </summary>
        /// <param name="db">The Database</param>
        /// <param name="reciboID">Recibo Id</param>        
        /// <returns>IDataReader</returns>
        public static IDataReader GetReciboLista(Database db, int reciboID)
        {
            //SQL
            StringBuilder str = new StringBuilder();

            // Reads the list rows of the receipt with the same ID filter as Get. The caller
            // supplies the Database.
            str.Append(" select  * from recibo_lista where reciboid = ");
            str.Append(reciboID.ToString());

            return SQLExecuteReader(db, str.ToString());
        }
    }
}
