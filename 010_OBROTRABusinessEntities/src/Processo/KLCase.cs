/*
 * Extends objCase with a public Payments field, which the constructor sets to a new KLPayment so a
 * new case starts with one.
 */
using OBROTRA.BusinessObjects.Case;
using OBROTRA.BusinessEntities.Payment;

namespace OBROTRA.BusinessEntities.Processo
{
    public class KLCase : objCase
    {
        //* propriedades
        public KLPayment Payments;

        public KLCase()
        {
            Payments = new KLPayment();
        }
    }
}
