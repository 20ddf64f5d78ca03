/// <summary>
/// Description of InvoiceBusiness.
/// </summary>
namespace OBROTRA.BusinessObjects.Invoice
{
	/// <summary>
	/// Description of InvoiceBusiness.
	/// </summary>
	class InvoiceBusiness
	{
		/// <summary>
		/// Has no body.
		/// </summary>
		public void checkPendingInvoice()
		{
		}
	}
}
