/*
 * Returns the list of file types from FileTypeDataAccess, passed through DBUtils.DSTranslate with
 * table name FileType and column FileType, for callers in the layers above.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.File;
using OBROTRA.BusinessObjects.File;
using OBROTRA.BusinessObjects;

namespace OBROTRA.BusinessEntities.File
{
    public class FileTypeBusinessRules : BaseBusinessRules
    {
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        public static DataSet GetAll()
        {
            return DBUtils.DSTranslate(FileTypeDataAccess.GetAll(), "FileType", "FileType");
        }
    }
}
