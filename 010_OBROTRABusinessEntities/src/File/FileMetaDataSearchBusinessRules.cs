/*
 * Returns the file metadata search definitions by passing the data layer's DataSet through
 * DBUtils.DSTranslate, with table name FileMetaDataSearch and the SearchField and DisplayField
 * columns, for use by the layers above.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.File;
using OBROTRA.BusinessObjects.File;
using OBROTRA.BusinessObjects;

namespace OBROTRA.BusinessEntities.File
{
    public class FileMetaDataSearchBusinessRules
    {
        #region Variables
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion

        #region Get all
        public static DataSet GetAll()
        {
            return DBUtils.DSTranslate(FileMetaDataSearchDataAccess.GetAll(), "FileMetaDataSearch", "SearchField", "DisplayField");
        }
        #endregion
    }
}
