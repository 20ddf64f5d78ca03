/*
 * Reads and writes hourly rates per entity through stored procedures. EntityHourlyRateDataAccess
 * is the static entry point, and EntityHourlyRateDataContext holds the procedure mappings. Each
 * public method opens its own context on the OBROTRA connection and disposes it before returning.
 * Save reconciles a full list for one entity against what the database holds. It loads the stored
 * rows once, then splits the incoming list by IDEntityHourlyRate into rows to insert, update and
 * delete, and runs each write in a separate context.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using OBROTRA.BusinessObjects.Entity;
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.DataAccess.Entidade
{
    public class EntityHourlyRateDataAccess
    {
        #region _dbOBROTRA

        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().GetDatabase(EnumConnection.OBROTRA); }
        }

        #endregion

        #region Obter dados

        #region GetAll()
        public static List<objEntityHourlyRate> GetAll()
        {
            using (var dc = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
            {
                var rs = dc.GetAll();
                // ToList reads the whole result set inside the using block; returning the
                // GetResult sequence itself would leave it to be read after the context is
                // disposed.
                return rs.GetResult<objEntityHourlyRate>().ToList();
            }
        }
        #endregion

        #region GetByIDEntity(int idEntity)
        public static List<objEntityHourlyRate> GetByIDEntity(int idEntity)
        {
            using (var dc = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
            {
                var rs = dc.GetByIDEntity(idEntity);
                return rs.GetResult<objEntityHourlyRate>().ToList();
            }
        }
        #endregion

        #endregion

        #region CRUD classe

        #region Insert
        public static void Insert(objEntityHourlyRate entityHourlyRate, int createdByUser)
        {
            using (var dc = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
            {
                // Runs spEntityHourlyRateInsert; the new row's ID is not returned, so a caller
                // needing it must read the entity's rates again.
                dc.Insert(entityHourlyRate, createdByUser);
            }
        }
        #endregion

        #region Update
        public static void Update(objEntityHourlyRate entityHourlyRate, int modifiedByUser)
        {
            using (var dc = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
            {
                dc.Update(entityHourlyRate, modifiedByUser);
            }
        }
        #endregion

        #region Delete
        public static void Delete(int idVATExemptionReason)
        {
            using (var dc = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
            {
                // The value is passed on as the IDEntityHourlyRate to delete; the procedure's
                // return code from dc.Delete is dropped.
                dc.Delete(idVATExemptionReason);
            }
        }
        #endregion

        #region Save
        public static void Save(List<objEntityHourlyRate> lstEntityHourlyRate, int idEntity, int idUser)
        {
            // This one snapshot of the stored rows drives all three comparisons below; rows
            // written during this method are not read again.
            var lstDatabase = GetByIDEntity(idEntity);

            // Inserts, updates and deletes each open their own context, so nothing in this method
            // groups them into one transaction.
            var lstInsert = InsertedGet(lstDatabase, lstEntityHourlyRate);
            if (lstInsert.Count > 0)
                lstInsert.ForEach(item =>
                {
                    using (var db = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
                    {
                        db.Insert(item, idUser);
                    }
                });

            var lstUpdate = UpdatedGet(lstDatabase, lstEntityHourlyRate);
            if (lstUpdate.Count > 0)
                lstUpdate.ForEach(item =>
                {
                    using (var db = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
                    {
                        db.Update(item, idUser);
                    }
                });

            var lstDelete = DeletedGet(lstDatabase, lstEntityHourlyRate);
            if (lstDelete.Count > 0)
                lstDelete.ForEach(item =>
                {
                    using (var db = new EntityHourlyRateDataContext(_dbOBROTRA.ConnectionString))
                    {
                        db.Delete(item.IDEntityHourlyRate);
                    }
                });
        }

        private static List<objEntityHourlyRate> InsertedGet(List<objEntityHourlyRate> lstDatabase, List<objEntityHourlyRate> lstEntityHourlyRate)
        {
            // An incoming item is new when no stored row has its ID. For example, stored IDs {5,
            // 7} and incoming IDs {5, 0} yield only the item with ID 0. Two incoming items sharing
            // an unknown ID are both inserted.
            return lstEntityHourlyRate.Where(d => !lstDatabase.Select(s => s).Any(item => item.IDEntityHourlyRate == d.IDEntityHourlyRate)).ToList();
        }

        private static List<objEntityHourlyRate> UpdatedGet(List<objEntityHourlyRate> lstDatabase, List<objEntityHourlyRate> lstEntityHourlyRate)
        {
            // An incoming item is updated when the stored row with its ID differs in entity,
            // currency or rate. If stored row 5 has rate 10, an incoming row 5 at rate 12 is
            // updated and an identical one is skipped. An ID absent from the store is never picked
            // here.
            return lstEntityHourlyRate.Where(d => lstDatabase.Where(s => !(s.IDEntity == d.IDEntity &&
                                                                           s.IDCurrency == d.IDCurrency) ||
                                                                         s.Rate != d.Rate)
                                                             .Any(item => item.IDEntityHourlyRate == d.IDEntityHourlyRate)).ToList();
        }

        private static List<objEntityHourlyRate> DeletedGet(List<objEntityHourlyRate> lstDatabase, List<objEntityHourlyRate> lstEntityHourlyRate)
        {
            // A stored row is deleted when its ID is missing from the incoming list. With the
            // example above, row 7 is removed; an empty incoming list deletes every stored rate of
            // the entity.
            return lstDatabase.Where(s => !lstEntityHourlyRate.Select(d => d)
                                                         .Any(item => item.IDEntityHourlyRate == s.IDEntityHourlyRate)).ToList();
        }
        #endregion

        #endregion
    }

    public class EntityHourlyRateDataContext : DataContext
    {
        #region Construtor

        public EntityHourlyRateDataContext(string connectionString)
            : base(connectionString)
        {
        }

        #endregion

        [Function(Name = "dbo.spEntityHourlyRateGetAll")]
        [ResultType(typeof(objEntityHourlyRate))]
        public IMultipleResults GetAll()
        {
            // GetCurrentMethod lets ExecuteMethodCall find the Function and ResultType attributes,
            // which name the procedure and map its rows to objEntityHourlyRate.
            var result = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod());
            return (IMultipleResults)result.ReturnValue;
        }

        [Function(Name = "dbo.spEntityHourlyRateGetByIDEntity")]
        [ResultType(typeof(objEntityHourlyRate))]
        public IMultipleResults GetByIDEntity([Parameter(DbType = "Int null")]int idEntity)
        {
            var result = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idEntity);
            return (IMultipleResults)result.ReturnValue;
        }

        public void Insert(objEntityHourlyRate entityHourlyRate, int createdByUser)
        {
            // Arguments go by position and must follow the procedure's parameter order; no
            // IDEntityHourlyRate is sent for a new row.
            ExtensionMethods.ExecCommand(this, "exec spEntityHourlyRateInsert", entityHourlyRate.IDEntity, entityHourlyRate.IDCurrency,
                                        entityHourlyRate.Rate, createdByUser);
        }

        public void Update(objEntityHourlyRate entityHourlyRate, int modifiedByUser)
        {
            // Same order as Insert, with IDEntityHourlyRate added first to select the row and
            // modifiedByUser last.
            ExtensionMethods.ExecCommand(this, "exec spEntityHourlyRateUpdate", entityHourlyRate.IDEntityHourlyRate, entityHourlyRate.IDEntity, entityHourlyRate.IDCurrency,
                                        entityHourlyRate.Rate, modifiedByUser);
        }

        [Function(Name = "dbo.spEntityHourlyRateDelete")]
        public int Delete([Parameter(DbType = "Int null")]int idEntityHourlyRate)
        {
            var result = this.ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), idEntityHourlyRate);
            // ReturnValue is the procedure's RETURN value; both Save and the static Delete ignore
            // it.
            return ((int)(result.ReturnValue));
        }
    }
}
