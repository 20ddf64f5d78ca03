/*
 * Fetches the invoice types available to an agreement and runs DBUtils.DSTranslate over the
 * KLInvoiceType table's Description column before returning the DataSet.
 */
using System.Data;
using OBROTRA.DataAccess.Invoicetype;

namespace OBROTRA.BusinessEntities.InvoiceType
{
    public class KLInvoiceTypeBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllAvailableToAgreement()
        {
            var results = KLInvoiceTypeDataAccess.GetAllAvailableToAgreement();

            Util.DBUtils.DSTranslate(results, "KLInvoiceType", "Description");

            return results;
        }
    }
}
