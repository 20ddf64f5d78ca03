using System.Data;
using OBROTRA.DataAccess.Job;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Job
{
    public class JobBusinessRules : BaseBusinessRules
    {
        #region METHODS

        /// <summary>
        /// Gets all jobs.
        /// </summary>
        /// <returns>Dataset with all results.</returns>
        public static DataSet GetAllJobs()
        {
            // Returns the data-layer DataSet unchanged.
            return JobDataAccess.GetAllJobs();
        }

        #endregion
    }
}
