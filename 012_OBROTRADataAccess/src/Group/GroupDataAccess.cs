/*
 * Runs group and group membership stored procedures through Enterprise Library Database commands,
 * adding parameters with SPAddInParameter from BaseDataAccess. Most operations come in pairs. A
 * short overload uses the shared _dbOBROTRA database with no transaction. A fuller overload takes
 * the Database, and for writes also a DbTransaction, so callers can group several writes in one
 * transaction. Writes run ExecuteNonQuery, lookups return a DataSet or an open IDataReader, and
 * GroupInsert returns the scalar the procedure yields. GetAll reads from the KB connection instead
 * of _dbOBROTRA.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using OBROTRA.BusinessObjects.Entity;
using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using Enums = OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Group
{
    public class GroupDataAccess: BaseDataAccess
    {
        /// <summary>
        /// The database is resolved once, when the class is first used, and shared by every short
        /// overload.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region GroupEntity

        /// <summary>
        /// Each item is inserted with its own call and no shared transaction, with CreatedByUser
        /// converted through Converter.ToInt; an empty list does nothing.
        /// </summary>
        public static void GroupEntityInsert(List<objGroupEntity> lst)
        {
            if (lst.Count > 0)
            {
                lst.ForEach(item => 
                {
                    GroupEntityInsert(_dbOBROTRA, null, item.IDGroup, item.IDEntity, Converter.ToInt(item.CreatedByUser));
                });
            }

        }

        public static void GroupEntityInsert(int IDGroup, int IDEntity, int IDUser)
        {
            GroupEntityInsert(_dbOBROTRA, null, IDGroup, IDEntity, IDUser);
        }

        /// <summary>
        /// When a transaction is given, the command joins it and the caller decides whether to
        /// commit or roll back; when it is null, the command runs on its own.
        /// </summary>
        public static void GroupEntityInsert(Database db, DbTransaction trans, int IDGroup, int IDEntity, int IDUser)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupEntityInsert"))
            {
                SPAddInParameter(db, dbCommand, "@IDGroup", IDGroup);
                SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
                SPAddInParameter(db, dbCommand, "@IDUser", IDUser);
                if (trans != null)
                {
                    db.ExecuteNonQuery(dbCommand, trans);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
            }
        }

        public static void GroupEntityDeleteByEntity(int IDEntity)
        {
            GroupEntityDeleteByEntity(_dbOBROTRA, null, IDEntity);
        }

        /// <summary>
        /// Follows the same null-or-transaction choice as GroupEntityInsert.
        /// </summary>
        public static void GroupEntityDeleteByEntity(Database db, DbTransaction trans, int IDEntity)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupEntityDeleteByEntity"))
            {
                SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
                if (trans != null)
                {
                    db.ExecuteNonQuery(dbCommand, trans);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
            }
        }

        public static DataSet GroupEntityGetByEntity(int IDEntity)
        {
            return GroupEntityGetByEntity(_dbOBROTRA, IDEntity);
        }

        public static DataSet GroupEntityGetByEntity(Database db, int IDEntity)
        {
            // This runs spGroupEntityGetByEntity and returns its result set.
            using (var dbCommand = db.GetStoredProcCommand("spGroupEntityGetByEntity"))
            {
                SPAddInParameter(db, dbCommand, "@IDEntity", IDEntity);
                return db.ExecuteDataSet(dbCommand);
            }

        }
        #endregion


        #region Group

        public static void GroupDelete(int IDGroup)
        {
            GroupDelete(_dbOBROTRA, null, IDGroup);
        }

        /// <summary>
        /// Callers that also remove the group's entity links can pass the same transaction here and
        /// to the GroupEntity deletes, so the changes commit together.
        /// </summary>
        public static void GroupDelete(Database db, DbTransaction trans, int IDGroup)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupDelete"))
            {
                SPAddInParameter(db, dbCommand, "@IDGroup", IDGroup);
                if (trans != null)
                {
                    db.ExecuteNonQuery(dbCommand, trans);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
            }
        }

        public static DataSet GroupGetCurrentAccount(int IDGroup)
        {
            return GroupGetCurrentAccount(_dbOBROTRA, IDGroup);
        }

        public static DataSet GroupGetCurrentAccount(Database db, int IDGroup)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupGetCurrentAccount"))
            {
                SPAddInParameter(db, dbCommand, "@IDGroup", IDGroup);
                // ExecuteDataSet loads every row before returning, so no connection stays open
                // once the command is disposed.
                return db.ExecuteDataSet(dbCommand);
            }

        }

        #endregion

        public static IDataReader GroupEntityGetByIDGroup(int IDGroup)
        {
            return GroupEntityGetByIDGroup(_dbOBROTRA, IDGroup);
        }

        /// <summary>
        /// The command is disposed on return but the reader stays open, so the caller owns the
        /// reader and must close it.
        /// </summary>
        public static IDataReader GroupEntityGetByIDGroup(Database db, int IDGroup)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupEntityGetByIDGroup"))
            {
                SPAddInParameter(db, dbCommand, "@IDGroup", IDGroup);
                return db.ExecuteReader(dbCommand);
            }

        }

        public static void GroupEntityDelete(int IDGroupEntity)
        {
            GroupEntityDelete(_dbOBROTRA, null, IDGroupEntity);
        }

        /// <summary>
        /// Removes one link by its own IDGroupEntity, unlike GroupEntityDeleteByEntity, which works
        /// from the entity ID.
        /// </summary>
        public static void GroupEntityDelete(Database db, DbTransaction trans, int IDGroupEntity)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupEntityDelete"))
            {
                SPAddInParameter(db, dbCommand, "@IDGroupEntity", IDGroupEntity);
                if (trans != null)
                {
                    db.ExecuteNonQuery(dbCommand, trans);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
            }
        }

        public static DataSet GroupEntityGetEntityToAdd(int IDGroup)
        {
            return GroupEntityGetEntityToAdd(_dbOBROTRA, IDGroup);
        }

        public static DataSet GroupEntityGetEntityToAdd(Database db, int IDGroup)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupEntityGetEntityToAdd"))
            {
                SPAddInParameter(db, dbCommand, "@IDGroup", IDGroup);
                // Returns whatever spGroupEntityGetEntityToAdd yields for the group, fully loaded
                // into a DataSet.
                return db.ExecuteDataSet(dbCommand);
            }

        }

        public static int GroupInsert(string name, int idUser)
        {
            return GroupInsert(_dbOBROTRA, name, idUser);
        }

        /// <summary>
        /// ExecuteScalar yields the first column of the first row, which Converter.ToInt turns into
        /// the returned int; this overload is private, so outside code reaches it only through
        /// GroupInsert(name, idUser).
        /// </summary>
        private static int GroupInsert(Database db, string name, int idUser)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupInsert"))
            {
                SPAddInParameter(db, dbCommand, "@Name", name);
                SPAddInParameter(db, dbCommand, "@CreatedByUser", idUser);
                return Converter.ToInt(db.ExecuteScalar(dbCommand));
            }
        }

        #region GetAll

        public static DataSet GetAll()
        {
            // Unlike the other short overloads, this one targets the KB database rather than
            // _dbOBROTRA.
            return GetAll(ConnectionManager.GetInstance().GetDatabase(Enums.EnumConnection.KB));
        }

        public static DataSet GetAll(Database db)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupGet"))
            {
                return db.ExecuteDataSet(dbCommand);
            }
        }



        public static DataSet GetAllGroup()
        {
            return GetAllGroup(_dbOBROTRA);
        }

        /// <summary>
        /// Runs spGroupGetAll, which is a different procedure from GetAll's spGroupGet.
        /// </summary>
        public static DataSet GetAllGroup(Database db)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupGetAll"))
            {
                return db.ExecuteDataSet(dbCommand);
            }
        }

        public static IDataReader GetAllGroupDR()
        {
            return GetAllGroupDR(_dbOBROTRA);
        }

        /// <summary>
        /// Uses the same procedure as GetAllGroup, but returns an open reader that the caller must
        /// close.
        /// </summary>
        public static IDataReader GetAllGroupDR(Database db)
        {
            using (var dbCommand = db.GetStoredProcCommand("spGroupGetAll"))
            {
                return db.ExecuteReader(dbCommand);
            }
        }
        #endregion
    }
}
