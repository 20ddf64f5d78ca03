/*
 * Reads and writes charging-control records and their invoice rows. The overdue-invoice list and
 * the invoice listing call stored procedures through the Enterprise Library `Database` and return
 * DataSets. Single-record reads, inserts, updates and deletes each build a fresh LINQ to SQL
 * `DataContext` from that database's connection string. Every public static method forwards to a
 * private overload that takes the `Database` from `_dbOBROTRA`. `ChargingControlInvoiceSave`
 * reconciles a caller's invoice list against the stored rows and writes each changed row with its
 * own `DataContext` and `SubmitChanges` call; nothing here groups those writes into one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using OBROTRA.BusinessObjects.ChargingControl;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using OBROTRA.Util;
using System.Data.Linq;

namespace OBROTRA.DataAccess.ChargingControl
{
    public class ChargingControlDataAccess : BaseDataAccess
    {

        #region DataContextObject

        /// <summary>
        /// The property stores nothing itself. Each access asks `ConnectionManager` again for the
        /// `Database`, and every method below reads it once per public call.
        /// </summary>
        private static Database _dbOBROTRA
        {
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }

        #endregion

        #region ChargingControlAllGet

        /// <summary>
        /// Método que llama al procedimiento almacenado, el cual se encargar de traer todos los clientes deudores.
        /// </summary>
        public static DataSet ChargingControlAllGet(string cultureKey, int idUser)
        {
            return ChargingControlAllGet(_dbOBROTRA, cultureKey, idUser);
        }

        /// <summary>
        /// Parameter names must match those the stored procedure declares. `ExecuteDataSet` returns
        /// every result set the procedure produces, one table each, in the returned DataSet.
        /// </summary>
        private static DataSet ChargingControlAllGet(Database db,string cultureKey,int idUser) 
        { 
            DbCommand dbCommand = db.GetStoredProcCommand("spListInvoiceOverdue"); 
            SPAddInParameter(db, dbCommand, "@CultureKey",cultureKey); 
            SPAddInParameter(db, dbCommand, "@IDUser", idUser); 
            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region ChargingControlInvoiceAllGet

        /// <summary>
        /// Método que llama al procedimiento almacenado, el cual se encargar de traer todas las facturas
        /// del ChargingControl seleccionado.
        /// </summary>
        public static DataSet InvoiceAllGet(int idChargingControl)
        {
            return InvoiceAllGet(_dbOBROTRA, idChargingControl);
        }

        /// <summary>
        /// Same pattern as the overdue list, keyed only by the charging-control id.
        /// </summary>
        private static DataSet InvoiceAllGet(Database db, int idChargingControl)
        { 
            DbCommand dbCommand = db.GetStoredProcCommand("spChargingControlInvoiceGet"); 
            SPAddInParameter(db, dbCommand, "@IDChargingControl", idChargingControl); 
            return db.ExecuteDataSet(dbCommand);
        }

        #endregion

        #region ChargingControlAlertGet

        /// <summary>
        /// Método que se encarga de obtener la alerta asociada al ChargingControl
        /// </summary>
        /// <param name="idChargingControl">Id ChargingControl</param>
        /// <returns></returns>
        public static int ChargingControlAlertGet(int idChargingControl)
        {
            return ChargingControlAlertGet(_dbOBROTRA, idChargingControl);
        }

        /// <summary>
        /// Only the `IDAlert` column is selected. When no row has this id, `FirstOrDefault` yields
        /// the default of `IDAlert`'s type, and `Converter.ToInt` decides which int comes back.
        /// </summary>
        private static int ChargingControlAlertGet(Database db, int idChargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            var queryAlert = from chargingControl in dcOBROTRA.GetTable<OBROTRA.BusinessObjects.ChargingControl.ChargingControl>() where chargingControl.IDChargingControl == idChargingControl select chargingControl.IDAlert; 
            return Converter.ToInt(queryAlert.FirstOrDefault());
        }
        #endregion

        #region ChargingControlGet

        /// <summary>
        /// Gets an instance of OBROTRA.BusinessObjects.ChargingControl.ChargingControl 
        /// </summary>
        /// <param name="idChargingControl">Unique identifier of only one OBROTRA.BusinessObjects.ChargingControl.ChargingControl </param>
        public static OBROTRA.BusinessObjects.ChargingControl.ChargingControl ChargingControlGet(int idChargingControl)
        {
            return ChargingControlGet(_dbOBROTRA,idChargingControl);
        }

        /// <summary>
        /// Returns null when no row has this id, since LINQ to SQL entities are classes. The
        /// returned entity is tracked by a context that is dropped on return, so edits to it are
        /// saved only by passing it to `ChargingControlUpdate`.
        /// </summary>
        private static OBROTRA.BusinessObjects.ChargingControl.ChargingControl ChargingControlGet(Database db, int idChargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            var queryChargingControl = from chargingControl in dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>() where (chargingControl.IDChargingControl == idChargingControl) select chargingControl; 
            return queryChargingControl.FirstOrDefault();
        }
        #endregion

        #region ChargingControlInsert
        /// <summary>
        /// Inserta un ChargingControl en la base de datos.
        /// </summary>
        /// <param name="chargingControl">ChargingControl a insertar.</param>
        public static void ChargingControlInsert(OBROTRA.BusinessObjects.ChargingControl.ChargingControl chargingControl)
        {
            ChargingControlInsert(_dbOBROTRA,chargingControl);
        }

        /// <summary>
        /// `insertChargingControl` is the same object as the argument, so setting `CreateDate`
        /// changes the caller's instance too. `DateTime.Now` is local server time.
        /// </summary>
        private static void ChargingControlInsert(Database db, OBROTRA.BusinessObjects.ChargingControl.ChargingControl chargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            BusinessObjects.ChargingControl.ChargingControl insertChargingControl = chargingControl; 
            chargingControl.CreateDate = DateTime.Now; 
            dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>().InsertOnSubmit(insertChargingControl); 
            dcOBROTRA.SubmitChanges();
        }
        #endregion

        #region ChargingControlUpdate

        /// <summary>
        /// Actualiza un ChargingControl en la base de datos.
        /// </summary>
        /// <param name="chargingControl">ChargingControl con los datos a actualizar.</param>
        public static void ChargingControlUpdate(OBROTRA.BusinessObjects.ChargingControl.ChargingControl chargingControl)
        {
            ChargingControlUpdate(_dbOBROTRA,chargingControl);
        }

        /// <summary>
        /// `Single` throws if no row, or more than one row, has the argument's id. Values are
        /// copied from the argument onto the tracked entity so that LINQ to SQL sees them as
        /// changes. `ModifyDate` is set after the copy, so it holds this call's time whatever the
        /// copy wrote into it; the argument's own `ModifyDate` is left untouched.
        /// </summary>
        private static void ChargingControlUpdate(Database db, OBROTRA.BusinessObjects.ChargingControl.ChargingControl chargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            BusinessObjects.ChargingControl.ChargingControl updateChargingControl = dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>().Single(oform => oform.IDChargingControl == chargingControl.IDChargingControl); 
            ConvertCollection.PropertiesCopy(chargingControl, updateChargingControl); 
            updateChargingControl.ModifyDate = DateTime.Now; 
            dcOBROTRA.SubmitChanges();
        }

        #endregion

        #region ChargingControlDelete

        public static void ChargingControlDelete(OBROTRA.BusinessObjects.ChargingControl.ChargingControl chargingControl)
        {
            ChargingControlDelete(_dbOBROTRA,chargingControl);
        }

        /// <summary>
        /// Only the argument's `IDChargingControl` is used. The row is reloaded by that id and
        /// deleted, and `Single` throws if it no longer exists.
        /// </summary>
        private static void ChargingControlDelete(Database db, OBROTRA.BusinessObjects.ChargingControl.ChargingControl chargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            BusinessObjects.ChargingControl.ChargingControl deleteChargingControl = dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>().Single(oform => oform.IDChargingControl == chargingControl.IDChargingControl); 
            dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>().DeleteOnSubmit(deleteChargingControl); 
            dcOBROTRA.SubmitChanges();
        }

        #endregion

        #region ChargingControlDelete

        public static void ChargingControlDelete(int idChargingControl)
        {
            ChargingControlDelete(_dbOBROTRA,idChargingControl);
        }

        /// <summary>
        /// Removes only the charging-control row. Invoice rows with the same id are removed
        /// separately, by `ChargingControlInvoiceDelete(int)`.
        /// </summary>
        private static void ChargingControlDelete(Database db, int idChargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            BusinessObjects.ChargingControl.ChargingControl deleteChargingControl = dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>().Single(oform => oform.IDChargingControl == idChargingControl); 
            dcOBROTRA.GetTable<BusinessObjects.ChargingControl.ChargingControl>().DeleteOnSubmit(deleteChargingControl); 
            dcOBROTRA.SubmitChanges();
        }

        #endregion

        #region ChargingControlInvoiceGet

        /// <summary>
        /// Obtiene todos los objetos ChargingControlInvoice a partir de un id de ChargingControl
        /// </summary>
        /// <param name="idChargingControl">Id Unico de Chargingcontrol</param> 
        public static List<ChargingControlInvoice> ChargingControlInvoiceGet(int idChargingControl)
        {
            return ChargingControlInvoiceGet(_dbOBROTRA,idChargingControl);
        }

        /// <summary>
        /// Returns an empty list, not null, when the control has no invoice rows.
        /// </summary>
        private static List<ChargingControlInvoice> ChargingControlInvoiceGet(Database db, int idChargingControl)
        {
            DataContext dcOBROTRA = new DataContext(db.ConnectionString);
            var queryChargingControlInvoice = from chargingControlInvoice in dcOBROTRA.GetTable<ChargingControlInvoice>() where (chargingControlInvoice.IDChargingControl == idChargingControl) select chargingControlInvoice; 
            return queryChargingControlInvoice.ToList();
        }
        #endregion

        #region ChargingControlInvoiceSave

        /// <summary>
        /// One snapshot of the stored rows is read before any write, and the insert, update and
        /// delete sets are all measured against it. Example: stored rows 5 (Balance 100) and 6
        /// (Balance 50); incoming rows 0 (new) and 5 (Balance 80). Row 0 matches no stored id and
        /// is inserted, row 5 differs in Balance and is updated, and row 6 is absent from the
        /// incoming list and is deleted.
        /// </summary>
        public static void ChargingControlInvoiceSave(int idChargingControl, List<ChargingControlInvoice> lstChargingControlInvoice, int idUser)
        { 
            List<ChargingControlInvoice> lstDatabase = ChargingControlInvoiceGet(_dbOBROTRA, idChargingControl); 
            List<ChargingControlInvoice> lstChargingControlInvoiceInserted = ChargingControlInvoiceInsertedGet(lstDatabase, lstChargingControlInvoice); 
            //Insert section 
            if (lstChargingControlInvoiceInserted.Count > 0)
            { 
                lstChargingControlInvoiceInserted.ForEach(item =>
                { 
                    // These assignments change the caller's objects, stamping each new row with
                    // the owning control and the creating user.
                    item.IDChargingControl = idChargingControl; 
                    item.CreatedByUser = idUser; 
                    ChargingControlInvoiceInsert(_dbOBROTRA, item);
                });
            }

            // Computed after the inserts but against the earlier snapshot, so rows inserted in
            // this call never match and are not updated again.
            List<ChargingControlInvoice> lstChargingControlInvoiceUpdated = ChargingControlInvoiceUpdatedGet(lstDatabase, lstChargingControlInvoice);
            //Update section
            if (lstChargingControlInvoiceUpdated.Count > 0)
            { 
                lstChargingControlInvoiceUpdated.ForEach(item =>
                { 
                    // An incoming row whose `IDChargingControl` differed from the stored one
                    // counted as changed. Here it is reassigned to this control before the update
                    // writes it back.
                    item.IDChargingControl = idChargingControl; 
                    item.ModifiedByUser = idUser; 
                    ChargingControlInvoiceUpdate(_dbOBROTRA, item);
                }); 
            }

            List<ChargingControlInvoice> lstChargingControlInvoiceDeleted = ChargingControlInvoiceDeletedGet(lstDatabase, lstChargingControlInvoice);
            //Delete section
            if (lstChargingControlInvoiceDeleted.Count > 0)
            { 
                // Deletes use the snapshot objects, so only their `IDChargingControlInvoice`
                // matters; each row is reloaded by that id in a fresh context.
                lstChargingControlInvoiceDeleted.ForEach(item => ChargingControlInvoiceDelete(_dbOBROTRA, item)); 
            }
        }

        private static void ChargingControlInvoiceInsert(Database db, ChargingControlInvoice chargingControlInvoice)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            // This is an alias of the argument, not a copy, so `CreateDate` is also set on the
            // caller's object.
            ChargingControlInvoice insertChargingControlInvoice = chargingControlInvoice; 
            insertChargingControlInvoice.CreateDate = DateTime.Now; 
            dcOBROTRA.GetTable<ChargingControlInvoice>().InsertOnSubmit(insertChargingControlInvoice); 
            dcOBROTRA.SubmitChanges();
        }

        private static void ChargingControlInvoiceUpdate(Database db, ChargingControlInvoice chargingControlInvoice)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            // Throws if the row was removed after the snapshot was taken, which stops the rest of
            // the save loop.
            ChargingControlInvoice updateChargingControlInvoice = dcOBROTRA.GetTable<ChargingControlInvoice>().Single(oform => oform.IDChargingControlInvoice == chargingControlInvoice.IDChargingControlInvoice);
            // The copy runs before `ModifyDate` is set, so the stored timestamp is always this
            // call's time.
            ConvertCollection.PropertiesCopy(chargingControlInvoice, updateChargingControlInvoice);
            updateChargingControlInvoice.ModifyDate = DateTime.Now;
            dcOBROTRA.SubmitChanges();
        }

        private static void ChargingControlInvoiceDelete(Database db, ChargingControlInvoice chargingControlInvoice)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            ChargingControlInvoice deleteChargingControlInvoice = dcOBROTRA.GetTable<ChargingControlInvoice>().Single(oform => oform.IDChargingControlInvoice == chargingControlInvoice.IDChargingControlInvoice); 
            dcOBROTRA.GetTable<ChargingControlInvoice>().DeleteOnSubmit(deleteChargingControlInvoice); 
            dcOBROTRA.SubmitChanges();
        }

        public static void ChargingControlInvoiceDelete(int idChargingControl)
        {
            ChargingControlInvoiceDelete(_dbOBROTRA,idChargingControl);
        }

        /// <summary>
        /// Removes every invoice row of the control in one `SubmitChanges` call. With no matching
        /// rows the list is empty and nothing is deleted.
        /// </summary>
        private static void ChargingControlInvoiceDelete(Database db, int idChargingControl)
        { 
            DataContext dcOBROTRA = new DataContext(db.ConnectionString); 
            List<ChargingControlInvoice> deleteChargingControlInvoices = dcOBROTRA.GetTable<ChargingControlInvoice>().Where(oform => oform.IDChargingControl == idChargingControl).ToList(); 
            dcOBROTRA.GetTable<ChargingControlInvoice>().DeleteAllOnSubmit(deleteChargingControlInvoices); 
            dcOBROTRA.SubmitChanges();
        }
        #endregion

        #region Helper Get Collection List<ChargingControlInvoice>

        /// <summary>
        /// Returns incoming rows whose `IDChargingControlInvoice` equals no stored row's id; each
        /// incoming row is checked against the whole stored list. Duplicates are kept: two incoming
        /// rows sharing an id that matches no stored row are both returned and both inserted.
        /// </summary>
        private static List<ChargingControlInvoice> ChargingControlInvoiceInsertedGet(List<OBROTRA.BusinessObjects.ChargingControl.ChargingControlInvoice> lstDatabase, List<OBROTRA.BusinessObjects.ChargingControl.ChargingControlInvoice> lstChargingControlInvoice)
        { 
            List<ChargingControlInvoice> lstInserted = (from d in lstChargingControlInvoice 
                                               where !(from s in lstDatabase select s).Any(item => item.IDChargingControlInvoice == d.IDChargingControlInvoice) 
                                               select d).ToList();
            return lstInserted;
        }

        /// <summary>
        /// Returns incoming rows that match a stored row by `IDChargingControlInvoice` where that
        /// stored row differs in `IDChargingControl`, `IDDocument` or `Balance`. A change confined
        /// to other fields does not mark the row as updated, so it is not written. Example: stored
        /// row 5 with Balance 100, incoming row 5 with Balance 100 and the same document and
        /// control, so it is skipped.
        /// </summary>
        private static List<ChargingControlInvoice> ChargingControlInvoiceUpdatedGet(List<OBROTRA.BusinessObjects.ChargingControl.ChargingControlInvoice> lstDatabase, List<OBROTRA.BusinessObjects.ChargingControl.ChargingControlInvoice> lstChargingControlInvoice)
        { 
            List<ChargingControlInvoice> lstUpdated = (from d in lstChargingControlInvoice 
                                              where (from s in lstDatabase where s.IDChargingControl != d.IDChargingControl || s.IDDocument != d.IDDocument || s.Balance != d.Balance select s).Any(item => item.IDChargingControlInvoice == d.IDChargingControlInvoice) select d).ToList();
            return lstUpdated;
        }


        /// <summary>
        /// Returns stored rows whose id appears in no incoming row. An empty incoming list
        /// therefore returns, and leads to the deletion of, every stored invoice row of the
        /// control.
        /// </summary>
        private static List<ChargingControlInvoice> ChargingControlInvoiceDeletedGet(List<OBROTRA.BusinessObjects.ChargingControl.ChargingControlInvoice> lstDatabase, List<OBROTRA.BusinessObjects.ChargingControl.ChargingControlInvoice> lstChargingControlInvoice)
        { 
            List<ChargingControlInvoice> lstDeleted = (from s in lstDatabase 
                                                       where !(from d in lstChargingControlInvoice select d).Any(item => item.IDChargingControlInvoice == s.IDChargingControlInvoice) 
                                                       select s).ToList();
            return lstDeleted;
        }

        #endregion

    }
}
