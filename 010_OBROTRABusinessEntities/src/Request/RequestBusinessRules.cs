/*
 * Reads a case's judicial requests and their increase or decrease entries into lists, and saves or
 * deletes them per case. The save methods insert when the ID is zero or negative and store the new
 * ID on the object; otherwise they update. The DeleteAll...ButThese methods forward an ID list
 * string, the case and the user to the matching data access delete call.
 */
using System.Collections.Generic;
using OBROTRA.DataAccess.Request;
using System.Data;
using OBROTRA.BusinessObjects.Request;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace OBROTRA.BusinessEntities.Request
{
    public class RequestBusinessRules : BaseBusinessRules
    {
        public static List<Request> GetByIDKLCase(int idKLCase)
        {
            List<Request> result = new List<Request>();
            Request item;

            using (IDataReader dr = RequestDataAccess.GetByIDKLcase(idKLCase))
            {
                while (dr.Read())
                {
                    item = new Request();
                    // The request ID comes from the IDKLCaseJudicialRequest column.
                    item.IDKLRequest = BaseBusinessRules.GetDRInt32(dr, "IDKLCaseJudicialRequest");
                    item.IDKLCase = BaseBusinessRules.GetDRInt32(dr, "IDKLCase");
                    item.Description = BaseBusinessRules.GetDRString(dr, "Description");
                    item.IDEntity = BaseBusinessRules.GetDRInt32(dr, "IDEntity");
                    // Entity holds the same IDEntity value as text, so 42 becomes "42". The
                    // entity's name goes to EntityName.
                    item.Entity = BaseBusinessRules.GetDRInt32(dr, "IDEntity").ToString();
                    item.Ammount = BaseBusinessRules.GetDRDecimal(dr, "Ammount");
                    item.EntityName = BaseBusinessRules.GetDRString(dr, "Name");
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the same fields as GetByIDKLCase plus Date, and takes the ID from
        /// IDKLCaseJudicialRequestIncDec.
        /// </summary>
        public static List<RequestIncreaseDecrease> GetRequestIncDecByIDKLCase(int idKLCase)
        {
            List<RequestIncreaseDecrease> result = new List<RequestIncreaseDecrease>();
            RequestIncreaseDecrease item;

            using (IDataReader dr = RequestDataAccess.GetRequestIncDecByIDKLCase(idKLCase))
            {
                while (dr.Read())
                {
                    item = new RequestIncreaseDecrease();
                    item.IDKLRequestIncreaseDecrease = BaseBusinessRules.GetDRInt32(dr, "IDKLCaseJudicialRequestIncDec");
                    item.IDKLCase = BaseBusinessRules.GetDRInt32(dr, "IDKLCase");
                    item.Description = BaseBusinessRules.GetDRString(dr, "Description");
                    item.IDEntity = BaseBusinessRules.GetDRInt32(dr, "IDEntity");
                    item.Entity = BaseBusinessRules.GetDRInt32(dr, "IDEntity").ToString();
                    item.Ammount = BaseBusinessRules.GetDRDecimal(dr, "Ammount");
                    item.Date = BaseBusinessRules.GetDRDate(dr, "Date");
                    item.EntityName = BaseBusinessRules.GetDRString(dr, "Name");
                    result.Add(item);
                }
            }

            return result;
        }

        public static void SaveRequest(Request request, int idUser)
        {
            // An ID of 0 or below means a new request. The ID returned by InsertRequest is written
            // back, so saving the same object again updates it instead of inserting a duplicate.
            if (request.IDKLRequest <= 0)
                request.IDKLRequest = RequestDataAccess.InsertRequest(request, idUser);
            else
                RequestDataAccess.UpdateRequest(request, idUser);
        }

        public static void SaveRequestIncDec(RequestIncreaseDecrease requestIncDec, int idUser)
        {
            // Uses the same insert-or-update rule as SaveRequest, keyed on
            // IDKLRequestIncreaseDecrease.
            if (requestIncDec.IDKLRequestIncreaseDecrease <= 0)
                requestIncDec.IDKLRequestIncreaseDecrease = RequestDataAccess.InsertRequestIncDec(requestIncDec, idUser);
            else
                RequestDataAccess.UpdateRequestIncDec(requestIncDec, idUser);
        }

        public static void DeleteAllRequestByIDKLCaseButThese(string inClauseRequestIDs, int idKLCase, int idUser)
        {
            // The ID list string is passed unchanged, together with the case and the user, to the
            // data access call.
            RequestDataAccess.DeleteAllRequestByIDKLCaseButThese(inClauseRequestIDs, idKLCase, idUser);
        }

        public static void DeleteAllRequestIncDecByIDKLCaseButThese(string inClauseRequestIncDecIDs, int idKLCase, int idUser)
        {
            RequestDataAccess.DeleteAllRequestIncDecByIDKLCaseButThese(inClauseRequestIncDecIDs, idKLCase, idUser);
        }
    }
}
