using System;
using System.Data;
using System.Data.SqlClient;
using OBROTRA.BusinessObjects.TSA;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using OBROTRA.DataAccess;

namespace OBROTRA.BusinessEntities.TSA
{
    /// <summary>
    /// This class holds the rules for agreement periods, including the check for overlapping dates
    /// within one entity.
    /// </summary>
    public class TSABusinessRules : BaseBusinessRules
    {

        /// <summary>
        /// Returns a list of records of the tsa table.
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAll()
        {
            return OBROTRA.DataAccess.TSA.TSADataAccess.GetAll();            
        }

        /// <summary>
        /// Get all data by the idTSA param
        /// </summary>
        /// <param name="idTSA">id objTSA</param>
        /// <returns>ObjTSA object</returns>
        public static objTSA GetByID(int idTSA)
        {
            // A new, empty object is returned when the id is not found, so callers cannot test for
            // null.
            objTSA singleTSA = new objTSA();
            using (IDataReader dr = OBROTRA.DataAccess.TSA.TSADataAccess.GetByID(idTSA))
            {
                // Only the last row read is kept, because every row writes to the same object.
                while (dr.Read())
                {
                    singleTSA.IDTSA = BaseBusinessRules.GetDRInt32(dr, "IDTSA");
                    singleTSA.IDEntity = BaseBusinessRules.GetDRInt32(dr, "IDEntity");
                    singleTSA.Title = BaseBusinessRules.GetDRString(dr, "Title");
                    singleTSA.DateStart = BaseBusinessRules.GetDRDate(dr, "DateStart");
                    singleTSA.DateEnd = BaseBusinessRules.GetDRDate(dr, "DateEnd");
                    singleTSA.AmountMinClaim = BaseBusinessRules.GetDRDecimal(dr, "AmountMinClaim");
                    singleTSA.AmountMaxAnnual = BaseBusinessRules.GetDRDecimal(dr, "AmountMaxAnnual");
                    singleTSA.TSATotal = BaseBusinessRules.GetDRDecimal(dr, "TSATotal");
                }
            }
            return singleTSA;
        }

        /// <summary>
        /// Insert into database
        /// </summary>
        /// <param name="obj">ObjTSA object</param>
        /// <returns>int</returns>
        public static int Insert(objTSA obj)
        {
            // This returns the value given by the data layer, which callers can use as the new
            // record's identifier.
            return OBROTRA.DataAccess.TSA.TSADataAccess.Insert(obj);
        }

        /// <summary>
        /// Update all info of the  obj
        /// </summary>
        /// <param name="obj">objTSA obj</param>
        public static void Update(objTSA obj)
        {
            OBROTRA.DataAccess.TSA.TSADataAccess.Update(obj);
        }

        /// <summary>
        /// Delete the record of table tsa
        /// </summary>
        public static void Delete(int idTSA)
        {
            OBROTRA.DataAccess.TSA.TSADataAccess.Delete(idTSA);
        }

        /// <summary>
        /// Returns 0 if the entity hasnt another tsa period on the dates otherwise 
        /// </summary>
        /// <returns>The conflicted period or 0</returns>
        public static int CheckExists(int idEntity, DateTime dateStart, DateTime dateEnd)
        {
            // This overload checks only for overlapping dates; the amount check is left off.
            return CheckExists(idEntity, dateStart, dateEnd, false);
        }
        /// <summary>
        /// Returns 0 if the entity hasnt another tsa period on the dates otherwise 
        /// </summary>
        /// <param name="checkAmount">if true => check if pay or request is being done</param>
        /// <returns>The conflicted period or 0</returns>
        public static int CheckExists(int idEntity, DateTime dateStart, DateTime dateEnd, bool checkAmount)
        {
            // A return of 0 means no conflict. Any other value identifies the period that clashes
            // with the given dates.
            return OBROTRA.DataAccess.TSA.TSADataAccess.CheckExists(idEntity, dateStart, dateEnd, checkAmount);
        }
    }
}
