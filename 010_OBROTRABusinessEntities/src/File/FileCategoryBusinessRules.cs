using System.Data;
using OBROTRA.DataAccess.File;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.File
{
    public class FileCategoryBusinessRules : BaseBusinessRules
    {
        #region METHODS

        /// <summary>
        /// Return all categories.
        /// </summary>
        /// <returns>Dataset with all results.</returns>
        public static DataSet GetAll()
        {
            // The result is run through DSTranslate on the FileCategory table and column before it
            // is returned.
            return DBUtils.DSTranslate(FileCategoryDataAccess.GetAll(), "FileCategory", "FileCategory");
        }

        /// <summary>
        /// Get a category by its ID.
        /// </summary>
        /// <param name="idFileCategory">File category ID.</param>
        /// <returns>Category related to the ID.</returns>
        public static string GetCategoryByID(int idFileCategory)
        {
            // The category is returned as a string, not as a row or an object.
            return FileCategoryDataAccess.GetCategoryByID(idFileCategory);
        }

        #endregion
    }
}
