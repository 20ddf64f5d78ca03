/*
 * Passes a file-to-compilation record to FileCompilationFileDataAccess for insertion, adding no
 * checks of its own.
 */
using OBROTRA.BusinessObjects.File;
using OBROTRA.DataAccess.File;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.File
{
    public class FileCompilationFileBusinessRules : BaseBusinessRules
    {
        #region METHODS

        /// <summary>
        /// Insert all new Files Compilation.
        /// </summary>
        /// <param name="fileCompilationFile">FileCompilationFile object.</param>
        public static void Insert(objFileCompilationFile fileCompilationFile)
        {
            // Exceptions from the data layer are not caught here.
            FileCompilationFileDataAccess.Insert(fileCompilationFile);
        }

        #endregion
    }
}
