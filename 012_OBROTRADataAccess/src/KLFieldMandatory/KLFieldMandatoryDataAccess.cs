using System.Collections.Generic;
using System.Linq;

using OBROTRA.Util;
using OBROTRA.Util.Enums;

using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.BusinessObjects.KLFieldMandatory;

namespace OBROTRA.DataAccess.KLFieldMandatory
{
    /// <summary>
    /// Unlike the other data access classes here, this one does not derive from BaseDataAccess.
    /// Every call opens a KLFieldMandatoryDataContext on the shared database's connection string
    /// and disposes it on return.
    /// </summary>
    public class KLFieldMandatoryDataAccess
    {
        private static Database _dbOBROTRA
        {
            get { return ConnectionManager.GetInstance().DBKSIInstance(); }
        }

        /// <summary>
        /// Get all field mandatory from the databse
        /// </summary>
        /// <returns> list of field mandatory </returns>
        public static List<objKLFieldMandatory> GetAll()
        {
            using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
            {
                System.Data.Linq.IMultipleResults result = db.GetAll(ResourcesManager.CurrentCulture.Name);
                // ToList reads every row while the context is still open. Returning the lazy
                // sequence instead would leave it to be read from a disposed context.
                return result.GetResult<objKLFieldMandatory>().ToList();
            }
        }

        /// <summary>
        /// Insert new key line field mandatory
        /// </summary>
        /// <param name="fieldMandatory">field mandatory data</param>
        /// <param name="createdByUser">user is creating the field mandatory</param>        
        public static void Insert(objKLFieldMandatory fieldMandatory, int createdByUser)
        {
            using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
            {
                db.Insert(fieldMandatory, createdByUser);
            }
        }

        /// <summary>
        /// Update key line field mandatory
        /// </summary>        
        /// <param name="fieldMandatory">field mandatory data</param>
        /// <param name="modifiedByUser">user is updating the field mandatory</param>
        public static void Update(objKLFieldMandatory fieldMandatory, int modifiedByUser)
        {
            using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
            {
                db.Update(fieldMandatory, modifiedByUser);
            }
        }
        /// <summary>
        /// Delete fiel mandatory from database
        /// </summary>
        /// <param name="idKLFieldMandatory">ID key line in database</param>
        public static void Delete(int idKLFieldMandatory)
        {
            using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
            {
                db.Delete(idKLFieldMandatory);
            }
        }

        /// <summary>
        /// Guarda los campos obligatorios: inserta los nuevos, actualiza los modificados y elimina los que ya no están.
        /// </summary>
        /// <param name="lstFieldMandatory"> Colección de objetos objKLFieldMandatory a guardar</param>
        /// <param name="idUser"> Identificador del usuario que modifica</param>
        public static void Save(List<objKLFieldMandatory> lstFieldMandatory, int idUser)
        {
            //lista de campos obligatorios guardados en Base de datos            
            List<objKLFieldMandatory> lstDatabase = GetAll();

            //lista de los campos obligatorios a insertar
            List<objKLFieldMandatory> lstInserted = InsertedGet(lstDatabase, lstFieldMandatory);

            //si existen campos obligatorios a insertar
            if (lstInserted.Count > 0)
            {
                // All three lists are computed against lstDatabase, the snapshot read above, and
                // are applied in the order insert, update, delete. Each item uses its own context
                // with no shared transaction, so an exception stops the save with the earlier
                // items already written.
                lstInserted.ForEach(item =>
                {
                    using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
                    {
                        db.Insert(item, idUser);
                    }
                });
            }
            //lista de campos obligatorios a actualizar
            List<objKLFieldMandatory> lstUpdated = UpdatedGet(lstDatabase, lstFieldMandatory);

            //si existen campos obligatorios a actualizar
            if (lstUpdated.Count > 0)
            {
                lstUpdated.ForEach(item =>
                {
                    using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
                    {
                        db.Update(item, idUser);
                    }
                });
            }
            //lista de los campos obligatorios a eliminar
            List<objKLFieldMandatory> lstDeleted = DeletedGet(lstDatabase, lstFieldMandatory);

            if (lstDeleted.Count > 0)
            {
                lstDeleted.ForEach(item =>
                {
                    using (KLFieldMandatoryDataContext db = new KLFieldMandatoryDataContext(_dbOBROTRA.ConnectionString))
                    {
                        db.Delete(item.IDKLFieldMandatory.ToInt());
                    }
                });
            }
        }


        /// <summary>
        /// Comparar coleccion de field mandatory para obtener los fieldmandatory a insertar        
        /// </summary>
        /// <param name="lstDatabase">lista de fieldmandatory guardadas en Base de datos</param>
        /// <param name="lstExchange">lista de fieldmandatory a guardar</param>
        /// <returns>lista de objKLFieldMandatory filtrados</returns>
        private static List<objKLFieldMandatory> InsertedGet(List<objKLFieldMandatory> lstDatabase, List<objKLFieldMandatory> lstExchange)
        {
            // An item is new when its IDKLFieldMandatory matches no stored row. For example, with
            // stored ids 1 and 2 and incoming ids 2 and 0, the item with id 0 is inserted. Two
            // incoming items that both carry an unmatched id are both inserted.
            return lstExchange.Where(d => !(lstDatabase.Select(s => s).Any(item => item.IDKLFieldMandatory == d.IDKLFieldMandatory))).ToList();
        }

        /// <summary>
        /// Comparar coleccion de field mandatory para obtener los fieldmandatory  a actualizar       
        /// </summary>
        /// <param name="lstDatabase"> lista de fieldmandatory guardadas en Base de datos</param>
        /// <param name="lstFieldMandatory">lista de objKLFieldMandatory a guardar</param>
        /// <returns> lista de objKLFieldMandatory filtrados </returns>
        private static List<objKLFieldMandatory> UpdatedGet(List<objKLFieldMandatory> lstDatabase, List<objKLFieldMandatory> lstFieldMandatory)
        {
            // An item is updated only when a stored row has the same IDKLFieldMandatory and
            // differs in IDWClass, KLFieldMandatory or IsFieldMandatory. A change to IDSetup alone
            // does not make it an update.
            return lstFieldMandatory.Where(d => lstDatabase.Where(s =>
                                        (s.IDWClass != d.IDWClass
                                        || s.KLFieldMandatory != d.KLFieldMandatory
                                        || s.IsFieldMandatory != d.IsFieldMandatory
                                        )).Any(item => item.IDKLFieldMandatory == d.IDKLFieldMandatory)).ToList();
        }

        /// <summary>
        /// Comparar coleccion de fieldmandatory para obtener los fieldmandatory a eliminar        
        /// </summary>
        /// <param name="lstDatabase">lista de fieldmandatory guardadas en Base de datos</param>
        /// <param name="lstFieldMandatory">lista de fieldmandatory a guardar</param>
        /// <returns> lista de objKLFieldMandatory filtrados</returns>
        private static List<objKLFieldMandatory> DeletedGet(List<objKLFieldMandatory> lstDatabase, List<objKLFieldMandatory> lstFieldMandatory)
        {
            // Every stored row whose id is absent from the incoming list is deleted, so an empty
            // incoming list deletes every stored row.
            return lstDatabase.Where(s => !(lstFieldMandatory.Select(d => d).Any(item => item.IDKLFieldMandatory == s.IDKLFieldMandatory))).ToList();
        }

    }//KLFieldMandatoryDataAccess
}//OBROTRA.DataAccess.KLFieldMandatory
