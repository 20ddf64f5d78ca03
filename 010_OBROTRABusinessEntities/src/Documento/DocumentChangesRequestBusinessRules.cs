/*
 * Reads, saves, deletes, lists and counts document change requests, passing calls to
 * DocumentChangesRequestDataAccess. The public single-record readers share one private overload
 * and pass -1 for the arguments they do not use: a request ID alone, or a document plus user pair.
 * The list readers share another private overload in the same way. The reader always returns an
 * object, filled from the returned rows with the reader helpers. Saving returns the data layer's
 * integer result, and deleting also passes the acting user's ID.
 */
using System.Data;
using System.Data.Sql;

using OBROTRA.BusinessObjects;
using OBROTRA.BusinessObjects.Document;
using OBROTRA.DataAccess;
using OBROTRA.DataAccess.Documento;
using OBROTRA.Util;
using System.Data.SqlTypes;

namespace OBROTRA.BusinessEntities.Documento
{
    public class DocumentChangesRequestBusinessRules : BaseBusinessRules
    {
        #region objDocumentChangesRequest

        public static objDocumentChangesRequest GetByRequestID(int idDocumentChangesRequest, string cultureKey)
        {
            return GetByRequestID(idDocumentChangesRequest, -1, -1, cultureKey);
        }

        /// <summary>
        /// Sends -1 as the request ID, so the lookup goes by document and user only.
        /// </summary>
        public static objDocumentChangesRequest GetLastByUserAndDoc(int idDocument, int idUser, string cultureKey)
        {
            return GetByRequestID(-1, idDocument, idUser, cultureKey);
        }

        /// <summary>
        /// The object is created before any row is read, so a lookup with no rows returns defaults,
        /// not null. When several rows come back, each one overwrites the last, so the final row's
        /// values remain.
        /// </summary>
        private static objDocumentChangesRequest GetByRequestID(int idDocumentChangesRequest, int idDocument, int idUser, string cultureKey)
        {
            objDocumentChangesRequest myDocumentChangesRequest = null;

            using (IDataReader dr = DocumentChangesRequestDataAccess.GetByRequestID(idDocumentChangesRequest, idDocument, idUser, cultureKey))
            {
                myDocumentChangesRequest = new objDocumentChangesRequest();

                while (dr.Read())
                {
                    myDocumentChangesRequest.IDDocumentChangesRequest = GetDRInt32(dr, "IDDocumentChangesRequest");
                    myDocumentChangesRequest.IDDocument = GetDRInt32(dr, "IDDocument");
                    myDocumentChangesRequest.ChangesRequest = GetDRString(dr, "ChangesRequest");
                    myDocumentChangesRequest.Resolved = GetDRBoolean(dr, "Resolved");

                    myDocumentChangesRequest.CreatedByUser = GetDRInt32(dr, "CreatedByUser");
                    myDocumentChangesRequest.CreateDate = GetDRDate(dr, "CreateDate");
                    myDocumentChangesRequest.ModifiedByUser = GetDRInt32(dr, "ModifiedByUser");

                    // Company, customer, document and issue details are joined-in columns that are
                    // only read here. Nothing in this class writes them back.
                    myDocumentChangesRequest.Company = GetDRString(dr, "Company");
                    myDocumentChangesRequest.CustomerName = GetDRString(dr, "CustomerName");
                    myDocumentChangesRequest.Document = GetDRString(dr, "Document");
                    myDocumentChangesRequest.IssueNumber = GetDRString(dr, "IssueNumber");
                    myDocumentChangesRequest.IssueDate = GetDRDate(dr, "IssueDate");

                    myDocumentChangesRequest.UserName = GetDRString(dr, "UserName"); //de último modificador!!
                }
            }

            return myDocumentChangesRequest;
        }

        public static int Save(objDocumentChangesRequest oDocumentChangesRequest)
        {
            return DocumentChangesRequestDataAccess.Save(oDocumentChangesRequest);
        }

        public static void Delete(int idDocumentChangesRequest, int idUser)
        {
            DocumentChangesRequestDataAccess.Delete(idDocumentChangesRequest, idUser);
        }

        /// <summary>
        /// Lists a user's requests across all documents, with the resolved-state flag false.
        /// </summary>
        public static DataSet GetAllByUser(int idUser, string cultureKey)
        {
            return GetAll(-1, idUser, false, cultureKey);
        }

        /// <summary>
        /// Covers every document and user. The flag goes in as the private overload's
        /// onlyUnResolved argument.
        /// </summary>
        public static DataSet GetAll(bool onlyResolved, string cultureKey)
        {
            return GetAll(-1, -1, onlyResolved, cultureKey);
        }

        public static int CountUnResolved()
        {
            return DocumentChangesRequestDataAccess.CountUnResolved();
        }

        private static DataSet GetAll(int idDocument, int idUser, bool onlyUnResolved, string cultureKey)
        {
            return DocumentChangesRequestDataAccess.GetAll(idDocument, idUser, onlyUnResolved, cultureKey);
        }

        #endregion
    }
}
