/*
 * Business-layer wrapper over FileClassificationDataAccess. GetAll returns the classification rows
 * after passing them through DBUtils.DSTranslate with table name and column FileClassification,
 * and GetClassificationByID returns the data layer's string for one id unchanged.
 */
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.DataAccess.File;
using OBROTRA.BusinessObjects.File;
using OBROTRA.BusinessObjects;

namespace OBROTRA.BusinessEntities.File
{
    public class FileClassificationBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAll()
        {
            return DBUtils.DSTranslate(FileClassificationDataAccess.GetAll(), "FileClassification", "FileClassification");
        }

        public static string GetClassificationByID(int idFileClassification)
        {
            return FileClassificationDataAccess.GetClassificationByID(idFileClassification);
        }
    }
}
