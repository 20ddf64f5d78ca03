/*
 * Returns the product types for the current culture, read from the KGDW database through
 * ProductTypeDataContext and copied into a list before the context closes.
 */
using OBROTRA.Util;
using OBROTRA.Util.Enums;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Linq;
using OBROTRA.BusinessObjects.ProductType;

namespace OBROTRA.DataAccess.ProductType
{
    public class ProductTypeDataAccess : BaseDataAccess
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

        /// <summary>
        /// /Method to get product type
        /// </summary>
        /// <returns></returns>
        public static List<objProductType> GetAll()
        {
            using (ProductTypeDataContext dba = new ProductTypeDataContext(_dbKG.ConnectionString))
            {
                // CurrentCulture.Name is a culture name such as en-US, and it is passed as the
                // procedure's culture key. ToList on the next line must stay inside this using
                // block.
                var multipleResults = dba.GetAll(ResourcesManager.CurrentCulture.Name);
                return multipleResults.GetResult<objProductType>().ToList();
            }
        }
    }
}
