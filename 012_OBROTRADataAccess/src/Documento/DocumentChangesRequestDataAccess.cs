/*
 * Persists two kinds of records tied to a document, change requests and litigation entries, each
 * through stored procedures on the DBKSIInstance connection. Both Save methods pick an update or
 * an insert procedure by whether the record's id is greater than zero. They return the existing id
 * after an update or the insert's scalar result after an insert. Reads return an unread reader for
 * one record or a DataSet listing a document's change requests, and deletes send the acting user's
 * id along with the record id. The change-request class asks ConnectionManager for its default
 * connection on every access, while the litigation class reads it once per type.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Linq;

using Microsoft.Practices.EnterpriseLibrary.Data;

using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util;

namespace OBROTRA.DataAccess.Documento
{
    public class DocumentChangesRequestDataAccess : BaseDataAccess
    {
        #region Vars
        /// <summary>
        /// A property, not a field, so each parameterless overload uses whatever DBKSIInstance
        /// returns at the moment of the call.
        /// </summary>
        private static Database _dbOBROTRA
        { 
            get
            {
                return ConnectionManager.GetInstance().DBKSIInstance();
            }
        }
        #endregion

        #region Get
        public static IDataReader GetByRequestID(int idDocumentChangesRequest, int idDocument, int idUser, string cultureKey)
        {
            return GetByRequestID(_dbOBROTRA, idDocumentChangesRequest, idDocument, idUser, cultureKey);
        }
        public static IDataReader GetByRequestID(Database db, int idDocumentChangesRequest, int idDocument, int idUser, string cultureKey)
        {
            // The request id, document id, user id and CultureKey are all sent, and the reader
            // from SQLExecuteReader is passed back unread.
            DbCommand oDbCommand = db.GetStoredProcCommand("spDocumentChangesRequestGetByRequestID");

            SPAddInParameter(db, oDbCommand, "@IDDocumentChangesRequest", idDocumentChangesRequest);
            SPAddInParameter(db, oDbCommand, "@IDDocument", idDocument);
            SPAddInParameter(db, oDbCommand, "@IDUser", idUser);
            SPAddInParameter(db, oDbCommand, "@CultureKey", cultureKey);

            return SQLExecuteReader(db, oDbCommand);
        }
        #endregion

        #region Save
        public static int Save(objDocumentChangesRequest oDocumentChangesRequest)
        {
            return Save(_dbOBROTRA, oDocumentChangesRequest);
        }
        public static int Save(Database db, objDocumentChangesRequest oDocumentChangesRequest)
        {
            DbCommand oDbCommand = null;

            // An IDDocumentChangesRequest above zero selects the update procedure, with the
            // modifying user, the Resolved flag and the text. Zero or a negative id selects the
            // insert procedure, with the document, the text and the creating user.
            if (oDocumentChangesRequest.IDDocumentChangesRequest > 0)
            {
                oDbCommand = db.GetStoredProcCommand("spDocumentChangesRequestUpdate");
                SPAddInParameter(db, oDbCommand, "@IDDocumentChangesRequest", oDocumentChangesRequest.IDDocumentChangesRequest);
                SPAddInParameter(db, oDbCommand, "@ModifyByUser", oDocumentChangesRequest.ModifiedByUser);
                SPAddInParameter(db, oDbCommand, "@Resolved", oDocumentChangesRequest.Resolved);
                SPAddInParameter(db, oDbCommand, "@ChangesRequest", oDocumentChangesRequest.ChangesRequest);
            }
            else
            {
                oDbCommand = db.GetStoredProcCommand("spDocumentChangesRequestInsert");
                SPAddInParameter(db, oDbCommand, "@IDDocument", oDocumentChangesRequest.IDDocument);
                SPAddInParameter(db, oDbCommand, "@ChangesRequest", oDocumentChangesRequest.ChangesRequest);
                SPAddInParameter(db, oDbCommand, "@CreatedByUser", oDocumentChangesRequest.CreatedByUser);
            }

            // The same test picks how the command runs: the update returns nothing, while the
            // insert's scalar result is written back into the object. For example, an object with
            // id 0 whose insert yields 57 now holds 57 and returns 57, so saving it again updates
            // instead of inserting a second row.
            if (oDocumentChangesRequest.IDDocumentChangesRequest > 0)
            {
                SQLExecuteNonQuery(db, oDbCommand);
            }
            else
            {
                oDocumentChangesRequest.IDDocumentChangesRequest = SQLExecuteScalar(db, oDbCommand);
            }

            return oDocumentChangesRequest.IDDocumentChangesRequest;
        }
        #endregion

        #region Delete
        public static void Delete(int idDocumentChangesRequest, int idUser)
        {
            Delete(_dbOBROTRA, idDocumentChangesRequest, idUser);
        }
        public static void Delete(Database db, int idDocumentChangesRequest, int idUser)
        {
            // The acting user is sent as @DeletedByUser along with the request id.
            DbCommand oDbCommand = db.GetStoredProcCommand("spDocumentChangesRequestDelete");
            SPAddInParameter(db, oDbCommand, "@IDDocumentChangesRequest", idDocumentChangesRequest);
            SPAddInParameter(db, oDbCommand, "@DeletedByUser", idUser);

            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion

        #region GetAll
        public static DataSet GetAll(int idDocument, int idUser, bool onlyUnResolved, string cultureKey)
        {
            return GetAll(_dbOBROTRA, idDocument, idUser, onlyUnResolved, cultureKey);
        }
        public static DataSet GetAll(Database db, int idDocument, int idUser, bool onlyUnResolved, string cultureKey)
        {
            // idUser is sent as @CreatedByUser, and onlyUnResolved is passed to the procedure as a
            // flag.
            DbCommand oDbCommand = db.GetStoredProcCommand("spDocumentChangesRequestGetAll");

            SPAddInParameter(db, oDbCommand, "@IDDocument", idDocument);
            SPAddInParameter(db, oDbCommand, "@CreatedByUser", idUser);
            SPAddInParameter(db, oDbCommand, "@OnlyUnResolved", onlyUnResolved);
            SPAddInParameter(db, oDbCommand, "@CultureKey", cultureKey);

            return SQLExecuteDataSet(db, oDbCommand);
        }
        #endregion

        #region Auxiliar
        public static int CountUnResolved()
        {
            return CountUnResolved(_dbOBROTRA);
        }
        /// <summary>
        /// Private, so outside callers can count only through the parameterless overload on the
        /// default connection; the procedure's scalar result is returned as the count.
        /// </summary>
        private static int CountUnResolved(Database db)
        {
            DbCommand oDbCommand = db.GetStoredProcCommand("spDocumentChangesRequestCounUnResolved");

            return SQLExecuteScalar(db, oDbCommand);
        }
        #endregion
    }

    public class DocumentLitigationDataAccess : BaseDataAccess
    {
        #region Vars
        /// <summary>
        /// Unlike the property in DocumentChangesRequestDataAccess, this is read once, when the
        /// type is first used, and then shared.
        /// </summary>
        private static Database _dbOBROTRA = ConnectionManager.GetInstance().DBKSIInstance();

        #endregion

        #region Get

        public static IDataReader GetByDocumentID(int idDocument)
        {
            return GetByDocumentID(_dbOBROTRA, idDocument);
        }

        public static IDataReader GetByDocumentID(Database db, int idDocument)
        {
            // The document id is bound under the name @DocumentoID.
            DbCommand oDbCommand = db.GetStoredProcCommand("spKGLitigationDocumentGet");

            SPAddInParameter(db, oDbCommand, "@DocumentoID", idDocument);

            return (SQLExecuteReader(db, oDbCommand));
        }

        #endregion

        #region Save

        public static int Save(objDocumentLitigation oDocumentLitigation)
        {
            return Save(_dbOBROTRA, oDocumentLitigation);
        }

        public static int Save(Database db, objDocumentLitigation oDocumentLitigation)
        {
            DbCommand oDbCommand = null;
            // The id is copied into a local before branching, and the insert result updates only
            // that local. The object's IDLitigationDocument stays as it was, so the caller gets a
            // new id only from the return value. For example, an object with id 0 whose insert
            // yields 12 returns 12 while still holding 0.
            int idLitigationDocument  =oDocumentLitigation.IDLitigationDocument;

            if (idLitigationDocument > 0)
            {
                oDbCommand = db.GetStoredProcCommand("spKGLitigationDocumentUpdate");
                SPAddInParameter(db, oDbCommand, "@IDLitigationDocument", oDocumentLitigation.IDLitigationDocument);
                // UtilizadorID is sent as the modifying user on update and as the creating user on
                // insert.
                SPAddInParameter(db, oDbCommand, "@ModifiedByUser", oDocumentLitigation.UtilizadorID);
            }
            else
            {
                oDbCommand = db.GetStoredProcCommand("spKGLitigationDocumentInsert");
                SPAddInParameter(db, oDbCommand, "@CreatedByUser", oDocumentLitigation.UtilizadorID);
            }

            // These five parameters are bound for both procedures, after the branch-specific ones.
            SPAddInParameter(db, oDbCommand, "@IDDocument", oDocumentLitigation.DocumentoID);
            SPAddInParameter(db, oDbCommand, "@LitigationData", oDocumentLitigation.LitigationDate);
            SPAddInParameter(db, oDbCommand, "@IDLitigationReason", oDocumentLitigation.IDLitigationReason);
            SPAddInParameter(db, oDbCommand, "@IDLitigationStatus", oDocumentLitigation.IDLitigationStatus);
            SPAddInParameter(db, oDbCommand, "@Note", oDocumentLitigation.Note);


            if (idLitigationDocument > 0)
            {
                SQLExecuteNonQuery(db, oDbCommand);
            }
            else
            {
                idLitigationDocument =SQLExecuteScalar(db, oDbCommand);
            }

            return idLitigationDocument;
        }

        #endregion

        #region Delete

        public static void Delete(int idLitigationDocument,int idUtilizador)
        {
             Delete(_dbOBROTRA, idLitigationDocument, idUtilizador);

        }

        public static void Delete(Database db, int idLitigationDocument, int idUtilizador)
        {

            // Same shape as the change-request Delete: the record id plus the acting user as
            // @DeletedByUser.
            DbCommand oDbCommand = db.GetStoredProcCommand("spKGLitigationDocumentDelete");
            SPAddInParameter(db, oDbCommand, "@IDLitigationDocument", idLitigationDocument);
            SPAddInParameter(db, oDbCommand, "@DeletedByUser", idUtilizador);
            SQLExecuteNonQuery(db, oDbCommand);
        }
        #endregion
    }
}
