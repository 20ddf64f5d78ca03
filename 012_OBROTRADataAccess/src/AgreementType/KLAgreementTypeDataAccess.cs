/*
 * Reads agreement types: GetAllKLAgreementType returns spKLAgreementTypeGetAll as a DataSet, and
 * GetSetupKLAgreementType looks up one type's IDSetup through LINQ to SQL. Each public method
 * forwards the class-wide _dbOBROTRA, set once when the type initializes, to an overload taking a
 * Database. The LINQ overload is private.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Linq;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using OBROTRA.Util;
using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Agreement;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.AgreementType
{
    public class KLAgreementTypeDataAccess : BaseDataAccess
    {
        #region Static Fields
        /// <value>Database access with <see cref="OBROTRA.Util.ConnectionManager.DBKSIInstance()"/></value>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        #endregion Static Fields

        #region Shared Methods

        #region GetAllKLAgreementType
        /// <summary>
        /// Retrieves all KLAgreementType rows from KLAgreementType table.
        /// </summary>
        /// <returns>A DataSet object</returns>
        public static DataSet GetAllKLAgreementType()
        {
            return KLAgreementTypeDataAccess.GetAllKLAgreementType(_dbOBROTRA);
        }

        /// <summary>
        /// Retrieves all KLAgreementType rows from KLAgreementType table.
        /// </summary>
        /// <param name="db">The managed Database</param>
        /// <returns>A DataSet object</returns>
        public static DataSet GetAllKLAgreementType(Database db)
        {
            DbCommand dbCommand = db.GetStoredProcCommand("spKLAgreementTypeGetAll");
            // The procedure takes no parameters, and every row is buffered into the DataSet.
            return KLAgreementTypeDataAccess.SQLExecuteDataSet(db, dbCommand);
        }
        #endregion GetAllKLAgreementType

        #region GetSetupKLAgreementType

        public static int GetSetupKLAgreementType(int idKLAgreementType)
        {
            return KLAgreementTypeDataAccess.GetSetupKLAgreementType(_dbOBROTRA, idKLAgreementType);
        }

        /// <summary>
        /// Private, so only the shared-connection overload reaches it, and GetTable needs
        /// objKLAgreementType to be mapped.
        /// </summary>
        private static int GetSetupKLAgreementType(Database db, int idKLAgreementType)
        {
            #region Linq
            DataContext dataContext = new DataContext(db.ConnectionString);

            // Projects only IDSetup, so the query selects that single column for the matching
            // IDKLAgreementType.
            var tAgreementType =
                from agreeType in dataContext.GetTable<objKLAgreementType>()
                where agreeType.IDKLAgreementType == idKLAgreementType
                select agreeType.IDSetup;

            // FirstOrDefault runs the query, and with no matching type it yields the default of
            // IDSetup's type, which Converter.ToInt turns into the returned int.
            return Converter.ToInt(tAgreementType.FirstOrDefault());
            #endregion Linq
        }
        #endregion GetSetupKLAgreementType
        #endregion Shared Methods
    }
}
