/*
 * Looks up a customer number by e-mail, which can come back null, and tells whether a customer
 * number has a contract, passing both to ClienteDataAccess.
 */
using System;
using OBROTRA.BusinessObjects;
using OBROTRA.Util;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.DataAccess.Cliente;

namespace OBROTRA.BusinessEntities.Cliente
{
    ///<summary>
    ///BU_cliente.
    ///</summary>
    public class ClienteKGBusinessRules 
    { 
        /// <summary>
        /// Set once by the static initializer from ConnectionManager.GetInstance().DBKSIInstance().
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        public ClienteKGBusinessRules()
        {}

        public static int? GetCustomerNumber(string sEmail)
        {
            return ClienteDataAccess.GetCustomerNumber(sEmail);
        }

        public static Boolean CustomerHaveContract(int iNumberCustomer)
        {
            return ClienteDataAccess.CustomerHaveContract(iNumberCustomer);
        }
    }
}
