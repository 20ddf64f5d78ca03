/*
 * Runs the stored procedures for notes tied to a folder and case: list, insert, update, get by ID,
 * delete, history, and notes per user. Each operation has an overload that uses the shared
 * _dbOBROTRA instance and one that takes an explicit Database. Insert reads the new note's ID from
 * the row the procedure returns. Update and delete do not catch exceptions, so database errors
 * reach the caller.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Note;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Note
{
    public class KLNoteDataAccess : BaseDataAccess
    {
        // Instance of DBKSI: DataBase OBROTRA
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #region Methods

        #region GetAllKLNoteByIDKLFolder

        public static DataSet GetAllKLNoteByIDKLFolder(int IDKLFolder, int IDKLCase)
        {
            return GetAllKLNoteByIDKLFolder(_dbOBROTRA, IDKLFolder, IDKLCase);
        }

        /// <summary>
        /// Both the folder and the case ID are sent, so the procedure receives both filters
        /// together.
        /// </summary>
        public static DataSet GetAllKLNoteByIDKLFolder(Database db, int IDKLFolder, int IDKLCase)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLNoteGetAllByIDKLFolder");
            SPAddInParameter(db, cmd, "@IDKLFolder", IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", IDKLCase);
            return SQLExecuteDataSet(db, cmd);
        }

        #endregion GetAllKLNoteByIDKLFolder

        #region Insert

        public static int Insert(objKLNote objKLNote, int IDUser)
        {
            return Insert(_dbOBROTRA, objKLNote, IDUser);
        }

        public static int Insert(Database db, objKLNote objKLNote, int IDUser)
        {
            // Returned unchanged when the procedure produces no row, so -1 means no ID was read.
            int IDNote = -1;

            DbCommand cmd = db.GetStoredProcCommand("spKLNoteInsert");
            SPAddInParameter(db, cmd, "@IDEntity", objKLNote.IDEntity);
            SPAddInParameter(db, cmd, "@IDKLFolder", objKLNote.IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", objKLNote.IDKLCase);
            SPAddInParameter(db, cmd, "@Date", objKLNote.Date);
            SPAddInParameter(db, cmd, "@Notes", objKLNote.Notes);
            // The object's IDKLQualification property feeds the @IDKLNoteQualification parameter.
            SPAddInParameter(db, cmd, "@IDKLNoteQualification", objKLNote.IDKLQualification);
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            // Calls the library's ExecuteReader directly inside a using block, so the reader is
            // disposed as soon as the ID has been read.
            using (IDataReader dr = db.ExecuteReader(cmd))
            {
                if (dr.Read())
                    IDNote =  int.Parse(dr["IDKLNOTE"].ToString());
            }
            return IDNote;          
        }

        #endregion Insert

        #region Update

        public static Boolean Update(objKLNote objKLNote, int IDUser)
        {
            return Update(_dbOBROTRA, objKLNote, IDUser);
        }

        public static Boolean Update(Database db, objKLNote objKLNote, int IDUser)
        {        
            DbCommand cmd = db.GetStoredProcCommand("spKLNoteUpdate");
            // The note to change is selected by IDKLNote, and the acting user is sent with the new
            // values.
            SPAddInParameter(db, cmd, "@IDKLNote", objKLNote.IDKLNote);
            SPAddInParameter(db, cmd, "@IDEntity", objKLNote.IDEntity);
            SPAddInParameter(db, cmd, "@IDKLFolder", objKLNote.IDKLFolder);
            SPAddInParameter(db, cmd, "@IDKLCase", objKLNote.IDKLCase);
            SPAddInParameter(db, cmd, "@Date", objKLNote.Date);
            SPAddInParameter(db, cmd, "@Notes", objKLNote.Notes);
            SPAddInParameter(db, cmd, "@IDKLNoteQualification", objKLNote.IDKLQualification);
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            SQLExecuteNonQuery(db, cmd);          
            // Always true once the command has run. Errors surface as exceptions, and the
            // affected-row count is not checked.
            return true;
        }

        #endregion Update

        #region GetByID

        /// <summary>
        /// Gets a note by its ID
        /// </summary>
        /// <param name="IDKLNote"></param>
        /// <returns></returns>
        public static IDataReader GetKLNoteByID(int IDKLNote)
        {
            return GetKLNoteByID(_dbOBROTRA, IDKLNote);
        }

        /// <summary>
        /// Gets a note by its ID
        /// </summary>
        /// <param name="IDKLNote"></param>
        /// <returns></returns>
        public static IDataReader GetKLNoteByID(Database db, int IDKLNote)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLNoteGetByID");
            SPAddInParameter(db, cmd, "@IDKLNote", IDKLNote);
            // The returned reader is still open, so the caller must close or dispose it.
            return SQLExecuteReader(db, cmd);
        }

        #endregion GetByID

        #region DeleteByID

        /// <summary>
        /// Delete a note by its ID.
        /// </summary>
        /// <param name="IDKLNote"></param>
        /// <returns></returns>
        public static Boolean Delete(int IDKLNote)
        {
            return Delete(_dbOBROTRA, IDKLNote);
        }


        public static Boolean Delete(Database db, int IDKLNote)
        {
            DbCommand cmd = db.GetStoredProcCommand("spKLNoteDeleteByID");
            SPAddInParameter(db, cmd, "@IDKLNote", IDKLNote);
            // The result comes from SQLExecuteBoolean. Unlike the mail delete, exceptions are not
            // caught here.
            return SQLExecuteBoolean(db, cmd);          
        }

        #endregion DeleteByID

        #region GetKLNoteHistoricByID

        public static DataSet GetKLNoteHistoricByID(int IDKLNote)
        {
            return GetKLNoteHistoricByID(_dbOBROTRA, IDKLNote);
        }

        public static DataSet GetKLNoteHistoricByID(Database db, int IDKLNote)
        {
            // Returns the history rows recorded for one note as a DataSet.
            DbCommand cmd = db.GetStoredProcCommand("spKLNoteHistGetByIDKLNote");
            SPAddInParameter(db, cmd, "@IDKLNote", IDKLNote);
            return SQLExecuteDataSet(db, cmd);
        }

        #endregion GetKLNoteHistoricByID

        #endregion Methods

        #region GetNoteByIDUser

        public static DataSet GetNoteByIDUser(int IDUser)
        {
            return GetNoteByIDUser(_dbOBROTRA, IDUser);
        }

        public static DataSet GetNoteByIDUser(Database db, int IDUser)
        {
            // Lists notes by user through spAddinNoteGetAllByIDUser rather than by folder and
            // case.
            DbCommand cmd = db.GetStoredProcCommand("spAddinNoteGetAllByIDUser");
            SPAddInParameter(db, cmd, "@IDUser", IDUser);
            return SQLExecuteDataSet(db, cmd);
        }

        #endregion

    }
}
