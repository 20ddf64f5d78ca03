using System;
using System.Data;
using OBROTRA.BusinessObjects.File;
using OBROTRA.DataAccess.File;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.File
{
    public class FileCompilationBusinessRules : BaseBusinessRules
    {
        #region METHODS

        /// <summary>
        /// Insert all new Files Compilation.
        /// </summary>
        /// <param name="fileCompilation">FileCompilation object.</param>
        public static void Insert(objFileCompilation fileCompilation)
        {
            FileCompilationDataAccess.Insert(fileCompilation);
        }

        /// <summary>
        /// Get all FileCompilation with one relation with Files.
        /// </summary>
        /// <param name="idKLFolder">IDKLFolder.</param>
        /// <param name="idKLCase">IDKLCase.</param>
        /// <returns>DataSet with the FileCompilation.</returns>
        public static DataSet GetFilesCompilation(Int32 idKLFolder, Int32 idKLCase)
        {
            DataSet ds = FileCompilationDataAccess.GetFilesCompilation(idKLFolder, idKLCase);
            // Table 0 must hold the compilations and table 1 their files, with IDFileCompilation
            // in both. Adding the relation throws if a file row points to a compilation that isn't
            // there.
            ds.Relations.Add("FileCompilation_File", ds.Tables[0].Columns["IDFileCompilation"],
                ds.Tables[1].Columns["IDFileCompilation"]);

            return ds;
        }

        /// <summary>
        /// Verifies one FileCompilation.
        /// </summary>
        /// <param name="idKLFolder">IDKLFolder.</param>
        /// <param name="dateStart">dateStart.</param>
        /// <param name="dateEnd">dateEnd.</param>
        /// <returns>IDFileCompilation.</returns>
        public static DataSet CheckFileCompilation(int idKLFolder, DateTime dateStart, DateTime dateEnd)
        {
            // Returns the data-layer result for this folder and date range as it stands.
            return FileCompilationDataAccess.CheckFileCompilation(idKLFolder, dateStart, dateEnd);
        }

        /// <summary>
        /// Gets year of the last date filed in a process.
        /// </summary>
        /// <param name="idKLFolder">IDKLFolder.</param>
        /// <returns>Year.</returns>
        public static DataSet GetFileLastCompilation(int idKLFolder)
        {
            // The summary says this gives a year, but a DataSet is what is returned.
            return FileCompilationDataAccess.GetFileLastCompilation(idKLFolder);
        }

        /// <summary>
        /// Gets the total number of files in a FileCompilation.
        /// </summary>
        /// <param name="idFileCompilation">IDFileCompilation.</param>
        /// <returns>Total number of files.</returns>
        public static int GetNumberFiles(int idFileCompilation)
        {
            // Returns the count from the data layer for this compilation.
            return FileCompilationDataAccess.GetNumberFiles(idFileCompilation);
        }

        #endregion
    }
}
