/*
 * Forwards opening-form reads to OpeningFormDataAccess: the list of form fields, the form data of
 * one open request, and all form data. Each returns the data layer's result unchanged.
 */
using System.Data;
using OBROTRA.DataAccess.OpeningForm;
using OBROTRA.BusinessObjects.OpeningForm;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.OpeningForm
{
    public class OpeningFormBusinessRules
    {
        public static List<objKLFolderLawfirm> OpeningFormFieldsGetAll()
        {
            return OpeningFormDataAccess.OpeningFormFieldsGetAll();
        }

        /// <summary>
        /// Keyed by open request ID, so the opening form is fetched through its request.
        /// </summary>
        public static DataSet OpeningFormGetByIDOpenRequest(int idOpenRequest)
        {
            return OpeningFormDataAccess.OpeningFormGetByIDOpenRequest(idOpenRequest);
        }

        public static DataSet OpeningFormDataGetAll()
        {
            return OpeningFormDataAccess.OpeningFormDataGetAll();
        }
    }
}
