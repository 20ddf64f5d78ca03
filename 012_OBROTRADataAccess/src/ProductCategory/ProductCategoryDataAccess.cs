/*
 * Loads product categories for the current culture from the KGDW database. It opens a
 * ProductCategoryDataContext on that database's connection string and turns the single result set
 * into a list of objProductCategory.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Linq;
using OBROTRA.BusinessObjects.ProductCategory;
using OBROTRA.DataAccess.ProductCategory;

namespace OBROTRA.DataAccess.ProductCategory
{
    public class ProductCategoryDataAccess : BaseDataAccess
    {
        /// <summary>
        /// The _db KG
        /// </summary>
        private static Database _dbKG
        {
            get
            {
                return ConnectionManager.GetInstance().GetDatabase(EnumConnection.KGDW);//KGDW
            }
        }


        public static List<objProductCategory> GetAll()
        {
            using (ProductCategoryDataContext dba = new ProductCategoryDataContext(_dbKG.ConnectionString))
            {
                var multipleResults = dba.GetAll(ResourcesManager.CurrentCulture.Name);
                // ToList runs inside the using block because the rows are read lazily and the
                // reader closes when the context is disposed.
                return multipleResults.GetResult<objProductCategory>().ToList();
            }
        }
    }
}
