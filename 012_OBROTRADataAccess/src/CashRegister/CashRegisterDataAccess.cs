using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using System.Data.Common;
using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.CashRegister
{
        /// <summary>
        /// Uses the BDBrisator10 connection, not the DBKSI instance the other data-access classes
        /// share.
        /// </summary>
        public class CashRegisterDataAccess : BaseDataAccess
        {
            static Database _dbKG = ConnectionManager.GetInstance().GetDatabase(EnumConnection.BDBrisator10);
            
            /// <summary>
            /// Determine if user cash register is open.
            /// </summary>
            /// <param name="IDUser">User id.</param>
            /// <param name="openIfNot">Whether if is not open then open it.</param>
            /// <param name="reopen">Whether to reopen it.</param>
            /// <returns>Returns whether user cash register is open.</returns>
            public static bool IsOpen(int IDUser, bool openIfNot, bool reopen)
            {
                return IsOpen(_dbKG, IDUser, openIfNot, reopen);
            }
            /// <summary>
            /// Determine if user cash register is open (especify database).
            /// </summary>
            /// <param name="db">Database object.</param>
            /// <param name="IDUser">User id.</param>
            /// <param name="openIfNot">Whether if is not open then open it.</param>
            /// <param name="reopen">Whether to reopen it.</param>
            /// <returns>Returns whether user cash register is open.</returns>
            public static bool IsOpen(Database db, int IDUser, bool openIfNot, bool reopen)
            {
                // One call both checks and may change state: with openIfNot or reopen set, the
                // procedure can open the register before answering.
                DbCommand cmd = db.GetStoredProcCommand("spCashRegisterIsOpen");
                SPAddInParameter(db, cmd, "@IDUser", IDUser);
                SPAddInParameter(db, cmd, "@OpenIfNot", openIfNot);
                SPAddInParameter(db, cmd, "@Reopen", reopen);
                // The result reflects the register state as returned by the procedure after any
                // open or reopen it performed.
                return SQLExecuteBoolean(db, cmd);
            }
            /// <summary>
            /// Inserts action using just user id.
            /// </summary>
            /// <param name="IDUser">User id.</param>
            /// <param name="IDAction">Action id.</param>
            public static void InsertAction(int IDUser, int IDAction)
            {
                InsertAction(_dbKG, IDUser, IDAction);
            }
            /// <summary>
            /// Inserts action using database and user id.
            /// </summary>
            /// <param name="db">Database object.</param>
            /// <param name="IDUser">User id.</param>
            /// <param name="IDAction">Action id.</param>
            public static void InsertAction(Database db, int IDUser, int IDAction)
            {
                // Logs an action for the user against the register; the action IDs are defined by
                // the database.
                DbCommand cmd = db.GetStoredProcCommand("spCashRegisterInsert");
                SPAddInParameter(db, cmd, "@IDUser", IDUser);
                SPAddInParameter(db, cmd, "@IDAction", IDAction);
                SQLExecuteNonQuery(db, cmd);
            }
        }
}
