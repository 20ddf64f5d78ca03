/*
 * A list of case agreements that also carries DeletedAgreements, an integer list the constructor
 * starts empty.
 */
using System.Collections.Generic;

using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.CaseAgreement
{
    public class CaseAgreementCollection : List<CaseAgreement>
    {
        public List<int> DeletedAgreements;

        public CaseAgreementCollection()
            : base()
        {
            this.DeletedAgreements = new List<int>();
        }

    }
}
