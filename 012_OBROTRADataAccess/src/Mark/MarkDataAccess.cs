/*
 * Loads every mark through MarkDataContext on the database chosen by EnumConnection.DBKG, not the
 * DBKSI instance that the other data-access classes here use.
 */
using System.Collections.Generic;
using System.Linq;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.Mark;

namespace OBROTRA.DataAccess.Mark
{
    public class MarkDataAccess : BaseDataAccess
    {
        private static Database _dbKG
        {
            get { return ConnectionManager.GetInstance().GetDatabase(EnumConnection.DBKG); }
        }

        /// <summary>
        /// Get all Marks from the databse
        /// </summary>
        /// <returns> list of Marks </returns>
        public static List<objMark> GetAll()
        {
            using (MarkDataContext db = new MarkDataContext(_dbKG.ConnectionString))
            {
                System.Data.Linq.IMultipleResults result = db.GetAll();
                // ToList reads all rows while the context is still open; a lazy sequence returned
                // past the using block would be read only after disposal.
                return result.GetResult<objMark>().ToList();
            }
        }
    }//MarkDataAccess
}//OBROTRA.DataAccess.Mark
