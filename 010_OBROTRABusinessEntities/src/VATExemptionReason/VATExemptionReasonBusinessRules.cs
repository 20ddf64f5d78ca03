/*
 * Passes VAT exemption reason operations straight through to VATExemptionReasonDataAccess, with no
 * checks of its own. GetAll returns the data layer's list as it comes. Save, Insert and Update
 * also forward the acting user's ID, while Delete takes only the reason's ID.
 */
using OBROTRA.BusinessObjects.VATExemptionReason;
using OBROTRA.DataAccess.VATExemptionReason;
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.VATExemptionReason
{
    public class VATExemptionReasonBusinessRules
    {
        public static List<objVATExemptionReason> GetAll()
        {
            return VATExemptionReasonDataAccess.GetAll();
        }

        public static void Save(List<objVATExemptionReason> lstExemptionReason, int idUser)
        {
            VATExemptionReasonDataAccess.Save(lstExemptionReason, idUser);
        }

        public static void Insert(objVATExemptionReason exemptionReason, int idUser)
        {
            VATExemptionReasonDataAccess.Insert(exemptionReason, idUser);
        }

        public static void Update(objVATExemptionReason exemptionReason, int idUser)
        {
            VATExemptionReasonDataAccess.Update(exemptionReason, idUser);
        }

        public static void Delete(int idExemptionReason)
        {
            VATExemptionReasonDataAccess.Delete(idExemptionReason);
        }
    }
}
