namespace OBROTRA.BusinessEntities.Payment
{
    /// <summary>
    /// Entidade do Processo de Pagamento onde se guardam as várias prestações
    /// </summary>
    public class KLPaymentDetail : OBROTRA.BusinessObjects.Payment.objPaymentDetail
    {

        /// <summary>
        /// The copy is shallow: reference-type fields stay shared with the original.
        /// </summary>
        public KLPaymentDetail Clone()
        {
            return (KLPaymentDetail)this.MemberwiseClone();
        }

    }
}
