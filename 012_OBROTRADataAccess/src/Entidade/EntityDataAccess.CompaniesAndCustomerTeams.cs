/*
 * Wraps the stored procedures and LINQ to SQL queries for entities, companies, mail lists,
 * languages, suppliers and customer teams in static calls. Most operations come in pairs: one
 * overload passes the shared _dbOBROTRA database, and a Database overload builds the command, adds
 * its parameters and runs it. The supplier list instead takes its database from ConnectionManager
 * for the SupplierKG connection. Company and customer-team writes accept an optional DbTransaction
 * so callers can group several writes; when it is null each command runs on its own.
 * KLCustomerTeamSave loads a customer's stored team rows, splits the incoming list into insert,
 * update and delete sets by IDKLCustomerTeam, and applies each set through a fresh DataContext
 * bound to the same transaction.
 */
namespace OBROTRA.DataAccess.Entidade
{
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;

    using OBROTRA.Util;

    using OBROTRA.Util.Enums;
    using OBROTRA.BusinessObjects.Entity;
    using System;
    using System.Linq;

    using System.Collections.Generic;
    using System.Data.Linq;

    /// <summary>
    /// Classe de Acesso a dados da tabela Entity
    /// </summary>
    public partial class EntityDataAccess : BaseDataAccess
    {
        #region [ OBROTRA Database ]

        /// <summary>
        /// Only a Database overload exists here, so callers choose the database. The caller owns
        /// the returned reader and must read and dispose it.
        /// </summary>
        public static IDataReader CanDeleteEntityHCC(Database db, int iIDEntity)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityHCCCanDelete");
            db.AddInParameter(dbcCommand, "@IDEntity", DbType.Int32, iIDEntity);

            return db.ExecuteReader(dbcCommand);
        }

        public static DataSet GetAllEntityToCaseAgreement(int idKLfolder, int iIDKLCase)
        {
            return GetAllEntityToCaseAgreement(_dbOBROTRA, idKLfolder, iIDKLCase);
        }

        public static DataSet GetAllEntityToCaseAgreement(Database db, int idKLfolder, int iIDKLCase)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityGetAllToCaseAgreement");

            // Both ids go to the procedure unchanged, and any filtering by folder or case happens
            // there.
            SPAddInParameter(db, dbcCommand, "@IDKLFolder", idKLfolder);
            SPAddInParameter(db, dbcCommand, "@IDKLCase", iIDKLCase);

            return SQLExecuteDataSet(db, dbcCommand);
        }

        public static DataSet GetProprietaryData()
        {
            return GetProprietaryData(_dbOBROTRA);
        }

        public static DataSet GetProprietaryData(Database db)
        {
            // The licence report procedure takes no parameters, so every call returns the same
            // result set.
            DbCommand dbcCommand = db.GetStoredProcCommand("spReportLicence");
            return SQLExecuteDataSet(db, dbcCommand);
        }

        public static DataSet GetCustomerData(int iIDEntity)
        {
            return GetCustomerData(_dbOBROTRA, iIDEntity);
        }

        public static DataSet GetCustomerData(Database db, int iIDEntity)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spReportCustomerData");
            db.AddInParameter(dbcCommand, "@IDEntity", DbType.Int32, iIDEntity);
            return SQLExecuteDataSet(db, dbcCommand);
        }

        public static IDataReader GetMailOfEntityWithPermissionToApproveMailTemplate()
        {
            return GetMailOfEntityWithPermissionToApproveMailTemplate(_dbOBROTRA);
        }

        public static IDataReader GetMailOfEntityWithPermissionToApproveMailTemplate(Database db)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityMailGetAllWithPermissionToApproveMailTemplate");
            // The reader comes from SQLExecuteReader and stays open until the caller disposes it.
            // The word-template variant below follows the same pattern.
            return SQLExecuteReader(db, dbcCommand);
        }


        public static IDataReader GetMailOfEntityWithPermissionToApproveWordTemplate()
        {
            return GetMailOfEntityWithPermissionToApproveWordTemplate(_dbOBROTRA);
        }

        public static IDataReader GetMailOfEntityWithPermissionToApproveWordTemplate(Database db)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityMailGetAllWithPermissionToApproveWordTemplate");
            return SQLExecuteReader(db, dbcCommand);
        }



        public static IDataReader GetMailOfEntityTeam()
        {
            return GetMailOfEntityTeam(_dbOBROTRA);
        }

        public static IDataReader GetMailOfEntityTeam(Database db)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityMailGetAllOfTeam");
            return SQLExecuteReader(db, dbcCommand);
        }

        /// <summary>
        /// Retorna o primeiro Id do cadastro de Setup.
        /// </summary>
        /// <returns>Retona o id da Entity para ser setada como CreatedByUser do imported Case</returns>
        public static int getFirtsSetupUser()
        {
            // The cast throws when no setup user exists, because ExecuteScalar then returns null.
            // The query names the OBROTRA01 database explicitly, so it does not follow the
            // database in the connection string.
            return (int)_dbOBROTRA.ExecuteScalar(System.Data.CommandType.Text, "SELECT TOP 1 u.[IDEntity] FROM [OBROTRA01].[dbo].[User] u WHERE u.Setup=1");
        }

        /// <summary>
        /// Pesquisa conflito de interesse de entidades clientes
        /// </summary>
        /// <param name="search">Filtro referente a pesquisa</param>
        /// <returns>Entidades com filtros parecidos</returns>
        public static DataSet GetEntityCustomerInterestConflict(string search)
        {
            return GetEntityCustomerInterestConflict(_dbOBROTRA, search);
        }

        /// <summary>
        /// Pesquisa conflito de interesse de entidades clientes
        /// </summary>
        /// <param name="search">Filtro referente a pesquisa</param>
        /// <returns>Entidades com filtros parecidos</returns>
        public static DataSet GetEntityCustomerInterestConflict(Database db, string search)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spGetEntityCustomerInterestConflict");

            // The search text is passed through as it is, so the procedure alone decides how
            // entities are matched.
            SPAddInParameter(db, dbcCommand, "@search", search);

            return SQLExecuteDataSet(db, dbcCommand);
        }

        public static decimal GetClientPlafond(int idEntity)
        {
            return GetClientPlafond(_dbOBROTRA, idEntity);
        }

        public static decimal GetClientPlafond(Database db, int idEntity)
        {
            // The query reads the NotBilledCredit column for one entity. SQLExecuteDecimal turns
            // the scalar into a decimal, so what a missing row yields depends on that helper.
            string sql = "select NotBilledCredit from AttributeCustomer where [IDEntity] = " + idEntity;

            return SQLExecuteDecimal(db, sql);
        }

        #endregion [ OBROTRA Database ]

        #region [ Company ]

        public static DataSet GetAllCompanyDS()
        {
            return GetAllCompanyDS(_dbOBROTRA);
        }
        public static DataSet GetAllCompanyDS(Database db)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityListCompanyAll");
            return SQLExecuteDataSet(db, dbcCommand);
        }

        public static IDataReader GetAllCompanyDR(int idUser)
        {
            return GetAllCompanyDR(_dbOBROTRA, idUser);
        }
        public static IDataReader GetAllCompanyDR(Database db, int idUser)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityListCompanyAll");
            SPAddInParameter(db, dbcCommand, "@IDUser", idUser);
            return SQLExecuteReader(db, dbcCommand);
        }

        public static int InsertCompany(EntityCompany entityCompany)
        {
            return InsertCompany(_dbOBROTRA, null, entityCompany);
        }
        public static int InsertCompany(Database db, DbTransaction dbTransaction, EntityCompany entityCompany)
        {
            // The key starts at 0 and is replaced by the scalar the insert procedure returns,
            // converted by Converter.ToInt.
            int pk = 0;

            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityCompanyInsert");
            SPAddInParameter(db, dbcCommand, "@IDEntity", entityCompany.IDEntity);
            SPAddInParameter(db, dbcCommand, "@AcronymBilling", entityCompany.AcronymBilling);
            SPAddInParameter(db, dbcCommand, "@LogoBillingPath", entityCompany.LogoBillingPath);
            SPAddInParameter(db, dbcCommand, "@IDTemplateBilling", entityCompany.IDTemplateBilling);
            SPAddInParameter(db, dbcCommand, "@CreatedByUser", entityCompany.CreatedByUser);
            SPAddInParameter(db, dbcCommand, "@IDCompanyParent", entityCompany.IDCompanyParent);
            SPAddInParameter(db, dbcCommand, "@Billing", entityCompany.Billing);
            // A null LogoBilling means the command carries no @LogoBilling parameter at all.
            // DbType.Binary is set explicitly because the value is a byte array.
            if (entityCompany.LogoBilling != null)
            {
                db.AddInParameter(dbcCommand, "@LogoBilling", DbType.Binary, entityCompany.LogoBilling);
            }
            // With a transaction, the insert joins the caller's connection and commits or rolls
            // back with it. Without one, Enterprise Library runs the command on its own
            // connection.
            if (dbTransaction != null)
            {
                pk = Converter.ToInt(db.ExecuteScalar(dbcCommand, dbTransaction));
            }
            else
            {
                pk = Converter.ToInt(db.ExecuteScalar(dbcCommand));
            }


            return pk;
        }

        public static void UpdateCompany(EntityCompany entityCompany)
        {
            UpdateCompany(_dbOBROTRA, null, entityCompany);
        }
        public static void UpdateCompany(Database db, DbTransaction dbTransaction, EntityCompany entityCompany)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityCompanyUpdate");
            SPAddInParameter(db, dbcCommand, "@IDCompany", entityCompany.IDCompany);
            SPAddInParameter(db, dbcCommand, "@IDEntity", entityCompany.IDEntity);
            SPAddInParameter(db, dbcCommand, "@AcronymBilling", entityCompany.AcronymBilling);
            SPAddInParameter(db, dbcCommand, "@LogoBillingPath", entityCompany.LogoBillingPath);
            SPAddInParameter(db, dbcCommand, "@IDTemplateBilling", entityCompany.IDTemplateBilling);
            SPAddInParameter(db, dbcCommand, "@ModifiedByUser", entityCompany.ModifiedByUser);
            SPAddInParameter(db, dbcCommand, "@IDCompanyParent", entityCompany.IDCompanyParent);
            SPAddInParameter(db, dbcCommand, "@Billing", entityCompany.Billing);
            // When LogoBilling is null the parameter is left off, so an update without a logo
            // sends no logo value to the procedure.
            if (entityCompany.LogoBilling != null)
            {
                db.AddInParameter(dbcCommand, "@LogoBilling", DbType.Binary, entityCompany.LogoBilling);
            }
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbcCommand, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbcCommand);
            }

        }

        public static void DeleteCompany(int iIDCompany)
        {
            DeleteCompany(_dbOBROTRA, null, iIDCompany);
        }
        public static void DeleteCompany(Database db, DbTransaction dbTransaction, int iIDCompany)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityCompanyDelete");
            SPAddInParameter(db, dbcCommand, "@IDCompany", iIDCompany);

            // This is the same transaction choice as in InsertCompany: join the caller's
            // transaction when one is given, otherwise run alone.
            if (dbTransaction != null)
            {
                db.ExecuteNonQuery(dbcCommand, dbTransaction);
            }
            else
            {
                db.ExecuteNonQuery(dbcCommand);
            }
        }

        public static bool CompanyHaveDocuments(int iIDCompany)
        {
            return CompanyHaveDocuments(_dbOBROTRA, null, iIDCompany);
        }
        public static bool CompanyHaveDocuments(Database db, DbTransaction dbTransaction, int iIDCompany)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityCompanyHaveDocuments");
            SPAddInParameter(db, dbcCommand, "@IDCompany", iIDCompany);
            object result;

            if (dbTransaction != null)
            {
                result = db.ExecuteScalar(dbcCommand, dbTransaction);
            }
            else
            {
                result = db.ExecuteScalar(dbcCommand);
            }

            // A null scalar, meaning no row came back, counts as false. Otherwise
            // Convert.ToBoolean decides, so a numeric 0 gives false and 1 gives true.
            return (result != null ? Convert.ToBoolean(result) : false);
        }

        #endregion [ Company ]

        public static int GetEntityLanguage(int idEntity)
        {
            return GetEntityLanguage(_dbOBROTRA, idEntity);
        }

        public static int GetEntityLanguage(Database db, int idEntity)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityLanguageGet");
            SPAddInParameter(db, dbcCommand, "@IDEntity", idEntity);

            // This read ignores any transaction and runs on its own connection.
            object result = db.ExecuteScalar(dbcCommand);

            // DBNull.ToString() returns an empty string, so both a missing row and a NULL language
            // fall through to -1. A value of 2 returns 2.
            if (result != null && !string.IsNullOrEmpty(result.ToString()))
            {
                return Convert.ToInt32(result);
            }

            return -1;
        }

        public static void UpdateEntityLanguage(int idEntity, int idLanguage, int idUser)
        {
            UpdateEntityLanguage(_dbOBROTRA, idEntity, idLanguage, idUser);
        }

        public static void UpdateEntityLanguage(Database db, int idEntity, int idLanguage, int idUser)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityLanguageUpdate");
            SPAddInParameter(db, dbcCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbcCommand, "@IDLanguage", idLanguage);
            SPAddInParameter(db, dbcCommand, "@IDUser", idUser);

            SQLExecuteNonQuery(db, dbcCommand);
        }

        public static void EntityDeactivate(int idEntity, int idUser)
        {
            EntityDeactivate(_dbOBROTRA, idEntity, idUser);
        }

        public static void EntityDeactivate(Database db, int idEntity, int idUser)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spEntityDeactivate");
            SPAddInParameter(db, dbcCommand, "@IDEntity", idEntity);
            SPAddInParameter(db, dbcCommand, "@ModifiedByUser", idUser);

            SQLExecuteNonQuery(db, dbcCommand);
        }

        #region [ Supplier KG ]

        public static DataSet SupplierGetAllKG()
        {
            // Suppliers live behind a separate connection, so this overload asks ConnectionManager
            // for the SupplierKG database instead of using _dbOBROTRA.
            return SupplierGetAllKG(ConnectionManager.GetInstance().GetDatabase(EnumConnection.SupplierKG));
        }

        public static DataSet SupplierGetAllKG(Database db)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spFornecedorGetAll");

            DataSet dsSupplier = SQLExecuteDataSet(db, dbcCommand);
            
            return dsSupplier;

        }

        #endregion [ Supplier KG ]

        #region [ NFSe ]

        public static string GetEmail(int idEntity)
        {
            return GetEmail(_dbOBROTRA, idEntity);
        }

        public static string GetEmail(Database db, int idEntity)
        {
            // A LINQ to SQL DataContext is opened from the connection string just to run the
            // procedure and map its first column to string.
            DataContext dataContext = new DataContext(db.ConnectionString);

            // ExecuteQuery turns {0} into a command parameter, so idEntity is not formatted into
            // the SQL text. The query runs when the sequence is enumerated.
            IEnumerable<string> mail = dataContext.ExecuteQuery<string>("exec spEmailByIDEntityGet {0}", idEntity);

            // With no rows, FirstOrDefault yields null, and that null is what ToStr receives.
            return mail.FirstOrDefault().ToStr(); 
        }

        #endregion

        #region [ FiscalSource ]

        public static DataSet FiscalSourceGet()
        {
            return FiscalSourceGet(_dbOBROTRA);
        }

        public static DataSet FiscalSourceGet(Database db)
        {
            DbCommand dbcCommand = db.GetStoredProcCommand("spFiscalSourceGet");

            DataSet dsSupplier = SQLExecuteDataSet(db, dbcCommand);

            return dsSupplier;
        }

        #endregion
        
        #region [ ClientBankAccountGet ]

        public static int ClientBankAccountGet(int idEntity)
        {
            return ClientBankAccountGet(_dbOBROTRA, idEntity);
        }

        public static int ClientBankAccountGet(Database db, int idEntity)
        {
            DataContext dataContext = new DataContext(db.ConnectionString);

            // The procedure's first column is mapped to int, and the query runs when
            // FirstOrDefault enumerates it.
            IEnumerable<int> idBankAccount = dataContext.ExecuteQuery<int>("exec spClientBankAccountGet {0}", idEntity);

            // FirstOrDefault on an int sequence returns 0 when no row comes back, so a customer
            // without a bank account yields 0.
            return idBankAccount.FirstOrDefault().ToInt();            
        }

        #endregion
        public static DataSet EntityRoleTeamGet()
        {
            DataSet dsEntityRoleTeam = EntityRoleTeamGet(_dbOBROTRA);
            return dsEntityRoleTeam;
        }

        /// <summary>
        /// This calls db.ExecuteDataSet directly rather than the SQLExecuteDataSet helper used
        /// elsewhere in this class.
        /// </summary>
        private static DataSet EntityRoleTeamGet(Database db)
        {
                DbCommand dbcCommand = db.GetStoredProcCommand("spEntityRoleTeamGet");

                DataSet dsEntityRoleTeam = db.ExecuteDataSet(dbcCommand);
                

                return dsEntityRoleTeam;
        }

        public static List<KLCustomerTeam> KLCustomerTeamGet(int idEntityCustomer)
        {
            return KLCustomerTeamGet(_dbOBROTRA, null, idEntityCustomer);
        }

        private static List<KLCustomerTeam> KLCustomerTeamGet(Database db, DbTransaction dbTransaction, int idEntityCustomer)
        {
            DataContext Ctx = null;

            // With a transaction, the context reuses its connection and joins it, so reads see
            // rows already written in that transaction. Without one, the context opens its own
            // connection.
            if (dbTransaction != null)
            {
                Ctx = new DataContext(dbTransaction.Connection);
                Ctx.Transaction = dbTransaction;
            }
            else
            {
                Ctx = new DataContext(db.ConnectionString);
            }

            IQueryable<KLCustomerTeam> iqListCustomerTeam =
                from customerTeam
                    in Ctx.GetTable<KLCustomerTeam>()
                where
                        customerTeam.IDEntityCustomer == idEntityCustomer
                select customerTeam;

            // ToList runs the translated query at once, so the rows are loaded before the context
            // goes out of scope.
            return iqListCustomerTeam.ToList();
        }

        public static void KLCustomerTeamSave(Database db, DbTransaction dbTransaction, int idEntityCustomer, List<KLCustomerTeam> lstCustomerTeam, int idUser)
        {
            // The stored rows are read once, and all three change sets below are computed against
            // this snapshot.
            List<KLCustomerTeam> lstDatabase = KLCustomerTeamGet(db, dbTransaction, idEntityCustomer);

            // New items are those whose IDKLCustomerTeam matches no stored row.
            List<KLCustomerTeam> lstToInsert = KLCustomerTeamInsertedGet(lstDatabase, lstCustomerTeam);
            if (lstToInsert.Count > 0) lstToInsert.ForEach(item => {
                // New items with IDEntity of 0 or less are skipped, so no row is created for them.
                // The rest get the customer id and creating user before insertion.
                if (item.IDEntity > 0)
                {
                    item.IDEntityCustomer = idEntityCustomer;
                    item.CreatedByUser = idUser;
                    KLCustomerTeamInsert(db, dbTransaction, item);
                }
            }
            );

            // Changed items match a stored row by IDKLCustomerTeam and differ from it in IDEntity,
            // StartDate, EndDate, Cost or IDCurrency. For example, stored row 7 with Cost 100 and
            // incoming row 7 with Cost 120 is updated, while an identical row 7 is left alone.
            List<KLCustomerTeam> lstToUpdate = KLCustomerTeamUpdatedGet(lstDatabase, lstCustomerTeam);
            if (lstToUpdate.Count > 0)
                lstToUpdate.ForEach(item => {
                    if (item.IDEntity > 0)
                    {
                        item.IDEntityCustomer = idEntityCustomer;
                        item.ModifiedByUser = idUser;
                        KLCustomerTeamUpdate(db, dbTransaction, item);
                    }
                    else
                    {
                        // An existing row whose incoming IDEntity is 0 or less is deleted instead
                        // of updated, so clearing the entity removes the team member.
                        KLCustomerTeamDelete(db, dbTransaction, item);
                    }
                }
            );

            // Stored rows whose IDKLCustomerTeam is absent from the incoming list are deleted, so
            // the saved set ends up matching the incoming list.
            List<KLCustomerTeam> lstToDelete = KLCustomerTeamDeletedGet(lstDatabase, lstCustomerTeam);
            if (lstToDelete.Count > 0)
                lstToDelete.ForEach(item => {
                    KLCustomerTeamDelete(db, dbTransaction, item);
                }
            );
        }

        /// <summary>
        /// Each insert uses its own DataContext, bound to the caller's transaction when one is
        /// given, so the save's writes commit together.
        /// </summary>
        private static void KLCustomerTeamInsert(Database db, DbTransaction dbTransaction, KLCustomerTeam customerTeam)
        {
            DataContext Ctx = null;

            if (dbTransaction != null)
            {
                Ctx = new DataContext(dbTransaction.Connection);
                Ctx.Transaction = dbTransaction;
            }
            else
            {
                Ctx = new DataContext(db.ConnectionString);
            }

            // This is the caller's object, not a copy, so setting CreateDate also changes the item
            // in the list passed to KLCustomerTeamSave.
            KLCustomerTeam NewCustomerTeam = customerTeam;
            NewCustomerTeam.CreateDate = DateTime.Now;

            Ctx.GetTable<KLCustomerTeam>().InsertOnSubmit(NewCustomerTeam);
            Ctx.SubmitChanges();
        }

        private static void KLCustomerTeamUpdate(Database db, DbTransaction dbTransaction, KLCustomerTeam customerTeam)
        {
            DataContext Ctx = null;

            if (dbTransaction != null)
            {
                Ctx = new DataContext(dbTransaction.Connection);
                Ctx.Transaction = dbTransaction;
            }
            else
            {
                Ctx = new DataContext(db.ConnectionString);
            }

            // The row is re-read in this context so its changes are tracked. Single throws if no
            // row, or more than one, has this IDKLCustomerTeam.
            KLCustomerTeam oldCustomerTeam =
                Ctx.GetTable<KLCustomerTeam>().Single(oform => oform.IDKLCustomerTeam == customerTeam.IDKLCustomerTeam);

            // ConvertCollection.PropertiesCopy gets the incoming item and the tracked row, and
            // SubmitChanges writes whatever changes it leaves on the tracked row.
            ConvertCollection.PropertiesCopy(customerTeam, oldCustomerTeam);
            // ModifyDate is set after the copy, so any ModifyDate the copy brought over is
            // replaced by the current time.
            oldCustomerTeam.ModifyDate = DateTime.Now;

            Ctx.SubmitChanges();
        }

        private static void KLCustomerTeamDelete(Database db, DbTransaction dbTransaction, KLCustomerTeam customerTeam)
        {
            DataContext Ctx = null;

            if (dbTransaction != null)
            {
                Ctx = new DataContext(dbTransaction.Connection);
                Ctx.Transaction = dbTransaction;
            }
            else
            {
                Ctx = new DataContext(db.ConnectionString);
            }

            // DeleteOnSubmit needs an entity attached to this context, so the row is fetched here
            // rather than using the incoming object. Single throws if the row is gone.
            KLCustomerTeam oldCustomerTeam =
                Ctx.GetTable<KLCustomerTeam>().Single(oform => oform.IDKLCustomerTeam == customerTeam.IDKLCustomerTeam);

            Ctx.GetTable<KLCustomerTeam>().DeleteOnSubmit(oldCustomerTeam);
            Ctx.SubmitChanges();
        }

        /// <summary>
        /// Any compares against each stored row, so the cost grows with the product of the two list
        /// sizes. An empty stored list makes every incoming item new.
        /// </summary>
        private static List<KLCustomerTeam> KLCustomerTeamInsertedGet(List<KLCustomerTeam> lstDatabase, List<KLCustomerTeam> lstCustomerTeam)
        {
            return (
                        lstCustomerTeam.Where(d => !lstDatabase.Select(s => (s)).Any(item => item.IDKLCustomerTeam == d.IDKLCustomerTeam))
                        ).ToList();
        }

        /// <summary>
        /// Only stored rows that differ in a compared field survive the inner Where. An incoming
        /// item is kept when one of them has its IDKLCustomerTeam; fields outside the five compared
        /// ones do not trigger an update.
        /// </summary>
        private static List<KLCustomerTeam> KLCustomerTeamUpdatedGet(List<KLCustomerTeam> lstDatabase, List<KLCustomerTeam> lstCustomerTeam)
        {
            return (
                        lstCustomerTeam.Where(d => lstDatabase.Where(s => !(s.IDEntity == d.IDEntity && s.StartDate == d.StartDate && s.EndDate == d.EndDate && s.Cost == d.Cost && s.IDCurrency == d.IDCurrency)).Any(item => item.IDKLCustomerTeam == d.IDKLCustomerTeam))
                        ).ToList();
        }

        /// <summary>
        /// This is the mirror of KLCustomerTeamInsertedGet: stored rows are kept when no incoming
        /// item has their IDKLCustomerTeam. An empty incoming list therefore marks every stored row
        /// for deletion.
        /// </summary>
        private static List<KLCustomerTeam> KLCustomerTeamDeletedGet(List<KLCustomerTeam> lstDatabase, List<KLCustomerTeam> lstCustomerTeam)
        {
            return (
                        lstDatabase.Where(s => !lstCustomerTeam.Select(d => (d)).Any(item => item.IDKLCustomerTeam == s.IDKLCustomerTeam))
                        ).ToList();
        }
    }
}
