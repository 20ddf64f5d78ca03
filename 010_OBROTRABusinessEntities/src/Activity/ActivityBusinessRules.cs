/*
 * Returns the full activity list as a DataSet by passing straight through to the data access
 * layer, with nothing filtered or translated here.
 */
#region Includes
using System.Data;
using System.Diagnostics;

using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess.Activity;
#endregion

namespace OBROTRA.BusinessEntities.Activity
{
    /// <summary>
    /// Summary description for ActivityBusinessRules.
    /// </summary>
    public class ActivityBusinessRules
    {
        public static DataSet GetAllActivity()
        {
            return ActivityDataAccess.GetAllActivity();
        }
    }
}
