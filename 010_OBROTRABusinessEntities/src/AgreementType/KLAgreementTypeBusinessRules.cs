/*
 * Forwards agreement type queries to the data access layer: a DataSet of all agreement types, and
 * the setup number tied to one agreement type ID.
 */
#region Includes
using System.Data;

using OBROTRA.Util;
using OBROTRA.BusinessObjects;

using OBROTRA.DataAccess.AgreementType;
#endregion

namespace OBROTRA.BusinessEntities.AgreementType
{
    /// <summary>
    /// Summary description for KLAgreementTypeBusinessRules.
    /// </summary>
    public class KLAgreementTypeBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllKLAgreementType()
        {
            return KLAgreementTypeDataAccess.GetAllKLAgreementType();
        }

        public static int GetSetupKLAgreementType(int idKLAgreementType)
        {
            return KLAgreementTypeDataAccess.GetSetupKLAgreementType(idKLAgreementType);
        }
    }
}
