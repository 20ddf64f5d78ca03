/*
 * Wraps OpenRequestDataAccess for open requests and adds ID guards on writes. An insert reaches
 * the data layer only for an object without a positive ID, and updates only for a positive ID. A
 * request can be found by its own ID or by the opening form it is linked to.
 * OpenRequestUpdateOpeningFormID sets that link afterwards.
 */
using System.Collections.Generic;
using System.Data;
using OBROTRA.BusinessObjects.OpenRequest;
using OBROTRA.DataAccess.OpenRequest;

namespace OBROTRA.BusinessEntities.OpenRequest
{
    public class OpenRequestBusinessRules
    {
        public static objOpenRequest OpenRequestGet(int idOpenRequest)
        {
            return OpenRequestDataAccess.OpenRequestGet(idOpenRequest);
        }

        public static objOpenRequest OpenRequestGetByIDOpeningForm(int idOpeningForm)
        {
            return OpenRequestDataAccess.OpenRequestGetByIDOpeningForm(idOpeningForm);
        }

        /// <summary>
        /// Returns the DataSet from the data layer unchanged; no relations are added here.
        /// </summary>
        public static DataSet OpenRequestGetAll(string cultureKey)
        {
            DataSet dsOpenRequest = OpenRequestDataAccess.OpenRequestGetAll(cultureKey);
            return dsOpenRequest;
        }

        public static List<objOpenRequestStatus> OpenRequestStatusGetAll(string cultureKey)
        {
            return OpenRequestDataAccess.OpenRequestStatusGetAll(cultureKey);
        }
        
        /// <summary>
        /// Inserts only when IDOpenRequest is zero or below, then stores the new ID on the object
        /// that was passed in. An object with a positive ID is left untouched, and its own ID is
        /// returned. Example: ID 0 and data layer returns 42 gives an object holding 42 and a
        /// return of 42; ID 15 means no insert and a return of 15.
        /// </summary>
        public static int OpenRequestInsert(objOpenRequest openRequest, int createdByUser)
        {
            if (openRequest.IDOpenRequest <= 0)
            {
                openRequest.IDOpenRequest = OpenRequestDataAccess.OpenRequestInsert(openRequest, createdByUser);
            }

            return openRequest.IDOpenRequest;
        }

        /// <summary>
        /// Does nothing for an object with ID zero or below, and no error reports the skip.
        /// </summary>
        public static void OpenRequestUpdate(objOpenRequest openRequest, int modifiedByUser)
        {
            if (openRequest.IDOpenRequest > 0)
            {
                OpenRequestDataAccess.OpenRequestUpdate(openRequest, modifiedByUser);
            }
        }

        /// <summary>
        /// Same guard as the update: an idOpenRequest of zero or below is ignored. idOpeningForm is
        /// passed on without any check.
        /// </summary>
        public static void OpenRequestUpdateOpeningFormID(int idOpenRequest, int idOpeningForm, int modifiedByUser)
        {
            if (idOpenRequest > 0)
            {
                OpenRequestDataAccess.OpenRequestUpdateOpeningFormID(idOpenRequest, idOpeningForm, modifiedByUser);
            }
        }
                
        /// <summary>
        /// Unlike the other writes, Delete has no ID guard and passes any value through.
        /// </summary>
        public static void OpenRequestDelete(int idOpenRequest)
        {
            OpenRequestDataAccess.OpenRequestDelete(idOpenRequest);
        }                
    }
}
