/*
 * Fetches product classifications for the current culture from the KGDW database through a
 * short-lived ProductClassificationDataContext and returns them as a list.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Linq;
using OBROTRA.BusinessObjects.ProductClassification;

namespace OBROTRA.DataAccess.ProductClassification
{
    public class ProductClassificationDataAccess : BaseDataAccess
    {
        /// <summary>
        /// The _db KG
        /// </summary>
        private static Database _dbKG
        {
            get
            {
                // This is evaluated on each access, so every GetAll asks ConnectionManager for the
                // database again.
                return ConnectionManager.GetInstance().GetDatabase(EnumConnection.KGDW);//KGDW
            }
        }

        /// <summary>
        /// /Method to get classificacoes de produto
        /// </summary>
        /// <returns></returns>
        public static List<objProductClassification> GetAll()
        {
            using (ProductClassificationDataContext dba = new ProductClassificationDataContext(_dbKG.ConnectionString))
            {
                var multipleResults = dba.GetAll(ResourcesManager.CurrentCulture.Name);
                // The list is built before the context is disposed; enumerating after the using
                // block would read from a closed connection.
                return multipleResults.GetResult<objProductClassification>().ToList();
            }
        }
    }
}
