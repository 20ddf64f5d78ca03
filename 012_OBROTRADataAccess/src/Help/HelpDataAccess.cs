using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Linq;
using System.Data.Linq;
using OBROTRA.BusinessObjects;

using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Help
{
    /// <summary>
    /// This class controls all database access and data transfer to outside the data layer
    /// for all objects of type Help.
    /// </summary>
    public class HelpDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Atribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA
        {
            // Resolved on every access, not cached.
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        #region select
        /// <summary>
        ///  Gets help image.
        /// </summary>
        /// <param name="helpKey">Specifies the help key.</param>
        /// <returns>Da type byte[]</returns>
        public static byte[] ImageGet(string helpKey)
        {
            // Looks up the help image by its key, using an exact string match.
            return ImageGet(_dbOBROTRA, helpKey);
        }

        /// <summary>
        /// Gets help image.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <returns>Da type byte[]</returns>
        public static byte[] ImageGet(Database db, string helpKey)
        {
            // LINQ to SQL opens its own context from the connection string, so Enterprise Library
            // helpers are not involved here.
            using (DataContext dataContext = new DataContext(db.ConnectionString))
            {
                // At most one image is taken. With duplicate keys, whichever row comes first wins.
                var query = dataContext.GetTable<OBROTRA.BusinessObjects.Help.Help>()
                    .Where(help => help.HelpKey == helpKey)
                    .Select(help => help.Image).FirstOrDefault();

                // Copies the image into a new byte array that does not depend on the context,
                // which is disposed next.
                if (query == null)
                {
                    return new byte[0];
                }
                return query.OfType<byte>().ToArray();
            }
        }

        #endregion
    }// end HelpDataAccess
}// end OBROTRA.DataAccess.Help
