#region Using_Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Episode;

using Microsoft.Practices.EnterpriseLibrary.Data;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

#endregion

namespace OBROTRA.DataAccess.Episode
{
    /// <summary>
    /// Saves episodes and keeps their patient and responsible person links in step. The connection
    /// is fixed at type initialization.
    /// </summary>
    public class KLEpisodeDataAccess : BaseDataAccess
    {
        /// <summary>
        /// Attribute with database OBROTRA connection.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region Save
        /// <summary>
        /// Inserts  or updates a KLEpisode in the database.
        /// </summary>
        /// <param name="klEpisodeProps">The object to insert</param>
        public static objKLEpisode Save(objKLEpisode klEpisodeProps, int idUser)
        {
            return Save(_dbOBROTRA, klEpisodeProps, idUser);
        }

        /// <summary>
        /// Inserts  or updates a KLEpisode in the database.
        /// </summary>
        /// <param name="klEpisodeProps">The object to insert</param>
        public static objKLEpisode Save(Database db, objKLEpisode klEpisodeProps, int idUser)
        {
            DbCommand cmd;
            // An id of zero or less means the episode is new and gets inserted. Any positive id
            // updates the existing row.
            if (klEpisodeProps.IDKLEpisode > 0)
            {
                cmd = db.GetStoredProcCommand("spKLEpisodeUpdate");
            }
            else
            {
                cmd = db.GetStoredProcCommand("spKLEpisodeInsert");
            }

            // The id is sent on insert too, where it is zero or negative. Both procedures take the
            // same parameter list.
            SPAddInParameter(db, cmd, "@IDKLEpisode", klEpisodeProps.IDKLEpisode);
            SPAddInParameter(db, cmd, "@EndDate", klEpisodeProps.EndDate);
            SPAddInParameter(db, cmd, "@Reason", klEpisodeProps.Reason);
            SPAddInParameter(db, cmd, "@StartDate", klEpisodeProps.StartDate);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            
            // On insert, the scalar is expected to carry the new id. A null result leaves the
            // object unchanged.
            int? savedIDKLEpisode = SQLExecuteScalarOrNull(db, cmd);
            if (savedIDKLEpisode.HasValue)
            {
                // Only a positive id replaces the current one. For example, a result of 0 keeps an
                // insert's id at 0, and the object stays marked as new.
                if (savedIDKLEpisode.HasValue && savedIDKLEpisode.Value > 0)
                {
                    klEpisodeProps.IDKLEpisode = savedIDKLEpisode.Value;
                }
            }
            
            // The same instance that was passed in is returned, possibly with its id updated.
            return klEpisodeProps;
        }
        #endregion

        #region Entity
        /// <summary>
        /// Removes all entities with relation to KLEpisode, except the ids passed.
        /// </summary>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseIDEntityToNotRemove">In clause with ids of the entities to not remove.</param>
        public static void RemoveEntityPatient(int idKLEpisode, string inClauseIDEntityToNotRemove, int idUser)
        {
            RemoveEntityPatient(_dbOBROTRA, idKLEpisode, inClauseIDEntityToNotRemove, idUser);
        }

        /// <summary>
        /// Removes all entities with relation to KLEpisode, except the ids passed.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseIDEntityToNotRemove">In clause with ids of the entities to not remove.</param>
        public static void RemoveEntityPatient(Database db, int idKLEpisode, string inClauseIDEntityToNotRemove, int idUser)
        {
            // Keeps only the listed patient entities linked to the episode. The string is a
            // parenthesized id list, and it must not be null because Trim is called on it.
            DbCommand cmd = db.GetStoredProcCommand("spKLEpisodePatientAssociateEntityInClause");
            SPAddInParameter(db, cmd, "@IDKLEpisode", idKLEpisode);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            // "()" counts as an empty list. The parameter is then left off so the procedure's own
            // default applies, rather than sending an empty IN clause.
            if (!inClauseIDEntityToNotRemove.Trim().Equals("()"))
            {
                SPAddInParameter(db, cmd, "@InClauseIDEntityToAssociate", inClauseIDEntityToNotRemove);
            }

            SQLExecuteNonQuery(db, cmd);
        }

        /// <summary>
        /// Removes all entities with relation to KLEpisode, except the ids passed.
        /// </summary>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseIDEntityToNotRemove">In clause with ids of the entities to not remove.</param>
        public static void RemoveEntityResponsible(int idKLEpisode, string inClauseIDEntityToNotRemove, int idUser)
        {
            RemoveEntityResponsible(_dbOBROTRA, idKLEpisode, inClauseIDEntityToNotRemove, idUser);
        }

        /// <summary>
        /// Removes all entities with relation to KLEpisode, except the ids passed.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseIDEntityToNotRemove">In clause with ids of the entities to not remove.</param>
        public static void RemoveEntityResponsible(Database db, int idKLEpisode, string inClauseIDEntityToNotRemove, int idUser)
        {
            // Same contract as RemoveEntityPatient, applied to responsible entities through their
            // own procedure.
            DbCommand cmd = db.GetStoredProcCommand("spKLEpisodeResponsibleAssociateEntityInClause");
            SPAddInParameter(db, cmd, "@IDKLEpisode", idKLEpisode);
            SPAddInParameter(db, cmd, "@IDUser", idUser);
            // Same rule as for patients: "()" leaves the parameter off entirely.
            if (!inClauseIDEntityToNotRemove.Trim().Equals("()"))
            {
                SPAddInParameter(db, cmd, "@InClauseIDEntityToAssociate", inClauseIDEntityToNotRemove);
            }

            SQLExecuteNonQuery(db, cmd);
        }

        /// <summary>
        /// Add all entities to KLEpisodePerson by Filter.
        /// </summary>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseNames">In clause with Names.</param>
        public static void AddNewEntityPatient(int idKLEpisode, string inClauseNames, int idUser)
        {
            AddNewEntityPatient(_dbOBROTRA, idKLEpisode, inClauseNames, idUser);
        }

        /// <summary>
        /// Add all entities to KLEpisodePerson by Filter.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseNames">In clause with Names.</param>
        public static void AddNewEntityPatient(Database db, int idKLEpisode, string inClauseNames, int idUser)
        {
            // Adds patients that match the name list. The string goes to the procedure as is, with
            // no empty-list check.
            DbCommand cmd = db.GetStoredProcCommand("spKLEpisodeAddPatient");
            SPAddInParameter(db, cmd, "@IDKLEpisode", idKLEpisode);
            SPAddInParameter(db, cmd, "@InClauseNames", inClauseNames);
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            SQLExecuteNonQuery(db, cmd);
        }

        /// <summary>
        /// Add all entities to KLEpisodePerson by Filter.
        /// </summary>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseNames">In clause with Names.</param>
        public static void AddNewEntityResponsible(int idKLEpisode, string inClauseNames, int idUser)
        {
            AddNewEntityResponsible(_dbOBROTRA, idKLEpisode, inClauseNames, idUser);
        }

        /// <summary>
        /// Add all entities to KLEpisodePerson by Filter.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        /// <param name="inClauseNames">In clause with Names.</param>
        public static void AddNewEntityResponsible(Database db, int idKLEpisode, string inClauseNames, int idUser)
        {
            // Same as AddNewEntityPatient, but for responsible persons.
            DbCommand cmd = db.GetStoredProcCommand("spKLEpisodeAddResponsible");
            SPAddInParameter(db, cmd, "@IDKLEpisode", idKLEpisode);
            SPAddInParameter(db, cmd, "@InClauseNames", inClauseNames);
            SPAddInParameter(db, cmd, "@IDUser", idUser);

            SQLExecuteNonQuery(db, cmd);
        }

        /// <summary>
        /// Get all Entities in specified KLEpisode.
        /// </summary>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        public static IDataReader GetEntitiesByIDKLEpisode(int idKLEpisode)
        {
            return GetEntitiesByIDKLEpisode(_dbOBROTRA, idKLEpisode);
        }

        /// <summary>
        /// Get all Entities in specified KLEpisode.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        public static IDataReader GetEntitiesByIDKLEpisode(Database db, int idKLEpisode)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLCaseEpisodeEntityGetByIDKLEpisode");

            SPAddInParameter(db, cmd, "@IDKLEpisode", idKLEpisode);

            // The caller must dispose the returned reader.
            return SQLExecuteReader(db, cmd);
        }
        #endregion

        #region Get
        /// <summary>
        /// Get a KLEpisode by the IDKLEpisode specified.
        /// </summary>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        public static IDataReader GetKLEpisode(int idKLEpisode)
        {
            return GetKLEpisode(_dbOBROTRA, idKLEpisode);
        }

        /// <summary>
        /// Get a KLEpisode by the IDKLEpisode specified.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        /// <param name="idKLEpisode">Contains IDKLEpisode.</param>
        public static IDataReader GetKLEpisode(Database db, int idKLEpisode)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLEpisodeGetByID");

            SPAddInParameter(db, cmd, "@IDKLEpisode", idKLEpisode);

            // The caller must dispose the returned reader. An unknown id gives an empty reader
            // rather than null.
            return SQLExecuteReader(db, cmd);
        }
        #endregion
        #region Reasons

        /// <summary>
        /// Get all EpisodeReason information.
        /// </summary>
        public static DataSet GetAllEpisodeReason()
        {
            return GetAllEpisodeReason(_dbOBROTRA);
        }

        /// <summary>
        /// Get all EpisodeReason information.
        /// </summary>
        /// <param name="db">
        /// Specifies the database manager.
        /// </param>
        public static DataSet GetAllEpisodeReason(Database db)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLEpisodeReasonGetAll");

            // Reads the full lookup of episode reasons into a disconnected DataSet.
            return SQLExecuteDataSet(db, cmd);
        }
        #endregion
    }// end KLEpisodeDataAccess
}// end OBROTRA.DataAccess.Episode
