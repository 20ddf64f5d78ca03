/*
 * Reads the "my work" menu definitions, a profile's menu entries, a built menu for a profile and a
 * report list for an application and user, all through stored procedures. Two Database instances
 * are cached in static fields when the class is first used. The DBKSIInstance connection serves
 * the menu queries, and the DBConfigInstance connection serves the report query. Each
 * parameterless overload forwards to the overload that takes an explicit Database.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Profile
{
    public class ProfileMenuMyWorkDataAccess : BaseDataAccess
    {
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();
        private static Database _dbConfig = ConnectionManager.GetInstance().DBConfigInstance();

        public static IDataReader GetMenuMyWork()
        {
            return GetMenuMyWork(_dbOBROTRA);
        }
        public static IDataReader GetMenuMyWork(Database db)
        {
            DbCommand c = db.GetStoredProcCommand("spMenuMyWorkGet");
            return db.ExecuteReader(c);
        }

        public static IDataReader GetProfileMenuMyWork(int? idProfile)
        {
            return GetProfileMenuMyWork(_dbOBROTRA, idProfile);
        }
        /// <summary>
        /// The nullable idProfile is handed to SPAddInParameter unchanged. The caller owns and must
        /// dispose the returned reader.
        /// </summary>
        public static IDataReader GetProfileMenuMyWork(Database db, int? idProfile)
        {
            DbCommand c = db.GetStoredProcCommand("spProfileMenuMyWorkGet");
            SPAddInParameter(db, c, "@IDProfile", idProfile);
            return db.ExecuteReader(c);
        }

        public static DataSet BuildProfileMenuMyWork(int? idProfile)
        {
            return BuildProfileMenuMyWork(_dbOBROTRA, idProfile);
        }
        /// <summary>
        /// Unlike the two reader-returning queries above, this buffers the procedure's results in a
        /// DataSet, so no connection stays tied to the result.
        /// </summary>
        public static DataSet BuildProfileMenuMyWork(Database db, int? idProfile)
        {
            DbCommand c = db.GetStoredProcCommand("spProfileMenuMyWorkBuild");
            SPAddInParameter(db, c, "@IDProfile", idProfile);
            return db.ExecuteDataSet(c);
        }

        public static DataSet MenuReportGetLastYear(EnumAplication eAplicacao, int idUser, string cultureKey)
        {
            return MenuReportGetLastYear(_dbConfig, eAplicacao, idUser, cultureKey);
        }
        public static DataSet MenuReportGetLastYear(Database db, EnumAplication eAplicacao, int idUser, string cultureKey)
        {
            DbCommand c = db.GetStoredProcCommand("spMapaDisponivelByAplicacao");
            SPAddInParameter(db, c, "@IDAplicacao", eAplicacao.GetHashCode());
            SPAddInParameter(db, c, "@IDUser", idUser);
            SPAddInParameter(db, c, "@CultureKey", cultureKey);
            
            return db.ExecuteDataSet(c);
        }
    }
}
