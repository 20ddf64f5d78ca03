using System.Data;
using OBROTRA.BusinessObjects.Interest;
using OBROTRA.DataAccess.Interest;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Interest
{
    public class InterestBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Gets all Interest type.
        /// </summary>
        /// <returns>DataSet  with all interest type.</returns>
        public static DataSet GetAllInterestType()
        {
            // The interest types are run through dsDataTranslate on the InterestType table.
            return DBUtils.dsDataTranslate(InterestDataAccess.GetAllInterestType(), "InterestType");
        }

        /// <summary>
        /// Gets all Interest by idinterestype.
        /// </summary>
        /// <returns>DataSet  with all interest type.</returns>
        public static DataSet GetInterestByIDInterestType(int IDInterestType)
        {
            return InterestDataAccess.GetInterestByIDInterestType(IDInterestType);
        }

        #region INTERESTS CALCULATE
        /// <summary>
        /// Returns all Interests that are associated with the process
        /// </summary>
        /// <param name="idKLFolder">Process identifier</param>
        /// <returns>DataSet</returns>
        public static DataSet InterestCalculateGetAll(int idKLFolder)
        {
            // Table 0 holds the calculations; tables 1 and 2 hold its updates and payments. All
            // three need IDKLInterestCalculate.
            DataSet ds = InterestDataAccess.InterestCalculateGetAll(idKLFolder);

            // Define relations
            DataRelation drInterestCalculateInterestUpdate = new DataRelation("DR1_IDKLInterestCalculate", ds.Tables[0].Columns["IDKLInterestCalculate"], ds.Tables[1].Columns["IDKLInterestCalculate"]);
            // The relation names must stay unique in the DataSet; adding a child row with no
            // parent throws here.
            ds.Relations.Add(drInterestCalculateInterestUpdate);
            DataRelation drInterestCalculateInterestPay = new DataRelation("DR2_IDKLInterestCalculate", ds.Tables[0].Columns["IDKLInterestCalculate"], ds.Tables[2].Columns["IDKLInterestCalculate"]);
            ds.Relations.Add(drInterestCalculateInterestPay);

            return ds;
        }

        /// <summary>
        /// Return a InterestCalculate object with all Interests associated
        /// </summary>
        /// <param name="idKLInterestCalculate">Interest Calculate identifier</param>
        /// <returns>KLInterestCalculate instance</returns>
        public static KLInterestCalculate InterestCalculateGet(int idKLInterestCalculate)
        {
            // The object and its interests come back in one data-layer call.
            return InterestDataAccess.InterestCalculateGet(idKLInterestCalculate);
        }


        /// <summary>
        /// Insert a InterestCalculate object with all Interests associated
        /// </summary>
        /// <param name="obj">KLInterestCalculate instance</param>
        public static void InterestCalculateInsert(KLInterestCalculate obj)
        {
            // The calculation and its interests are written in one data-layer call.
            InterestDataAccess.InterestCalculateInsert(obj);
        }

        /// <summary>
        /// Update a InterestCalculate object with all Interests associated
        /// </summary>
        /// <param name="obj">KLInterestCalculate instance</param>
        public static void InterestCalculateUpdate(KLInterestCalculate obj)
        {
            // The calculation and its interests are updated in one data-layer call.
            InterestDataAccess.InterestCalculateUpdate(obj);
        }

        /// <summary>
        /// Delete a InterestCalculate object with all Interests associated
        /// </summary>
        /// <param name="obj">KLInterestCalculate instance</param>
        public static void InterestCalculateDelete(KLInterestCalculate obj)
        {
            // The calculation and its interests are deleted in one data-layer call.
            InterestDataAccess.InterestCalculateDelete(obj);
        }

        #endregion
    }
}
