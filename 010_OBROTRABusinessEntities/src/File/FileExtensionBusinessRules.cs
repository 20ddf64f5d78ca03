/*
 * Exposes the file extension list to the layers above. GetAll hands back
 * FileExtensionDataAccess.GetAll's DataSet directly, without the DSTranslate step that the
 * classification and type rules apply.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.File;
using OBROTRA.BusinessObjects.File;
using OBROTRA.BusinessObjects;

namespace OBROTRA.BusinessEntities.File
{
    public class FileExtensionBusinessRules : BaseBusinessRules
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
            return FileExtensionDataAccess.GetAll();
        }
    }
}
