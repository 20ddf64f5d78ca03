using System.Data.Common;

using OBROTRA.Util;
using OBROTRA.DataAccess.CashRegister;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.CashRegister
{
    public class CashRegisterBusinessRules: BaseBusinessRules
    {

        /// <summary>
        /// Check whether the cash register is open for the given user
        /// </summary>
        /// <param name="IDUser">User</param>
        /// <param name="openIfNot">Whether this function should open the register if it is closed</param>
        /// <param name="reopen">Whether this function should try to reopen yesterday's register</param>
        /// <returns>Whether the cash register is open</returns>
        public static bool IsOpen(int IDUser, bool openIfNot, bool reopen)
        {
            return CashRegisterDataAccess.IsOpen(IDUser, openIfNot, reopen);
        }

        /// <summary>
        /// Log a client action
        /// </summary>
        /// <param name="IDUser"></param>
        /// <param name="IDAction"></param>
        public static void InsertAction(int IDUser, int IDAction)
        {
            CashRegisterDataAccess.InsertAction(IDUser, IDAction);
        }
    }
}
