// Stand-in for the tax authority's e-fatura SOAP service (RegisterInvoice) that 015's FaturaUtil posts to. It checks
// the request it receives: the login (WS-Security UsernameToken "NIF/user") must belong to the issuer's tax number
// (else -4), a Portuguese customer tax number must carry a valid check digit (else 11), an invoice number already
// registered for the issuer answers -3; anything else is registered (0). A malformed request gets a SOAP fault.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Services
{
    public class EFaturaService : SoapStandIn
    {
        static readonly XNamespace Ns = "http://servicos.portaldasfinancas.gov.pt/faturas/";
        readonly HashSet<string> registered = new HashSet<string>();

        public override string Prefix => "/fews/faturas";

        protected override string Answer(XElement op, XElement envelope)
        {
            if (op.Name != Ns + "RegisterInvoiceElem") throw new SoapFault("Unknown operation " + op.Name.LocalName + ".");
            foreach (string part in new[] { "Password", "Nonce", "Created" }) Required(envelope, part);
            string issuer = Required(op, "TaxRegistrationNumber");
            string invoiceNo = Required(op, "InvoiceNo");
            foreach (string part in new[] { "InvoiceDate", "InvoiceType", "InvoiceStatus", "GrossTotal" }) Required(op, part);
            string customer = Value(op, "CustomerTaxID");
            if (customer == null && Value(op, "TaxIDNumber") == null) throw new SoapFault("Missing the customer's tax number.");

            string code, message;
            if (LoginNif(envelope) != issuer)
            { code = "-4"; message = "Entidade emissora não tem permissões para registar documentos com o NIF de emitente indicado."; }
            else if (customer != null && !IsValidNif(customer.Trim()))
            { code = "11"; message = "O NIF do adquirente (" + customer + ") é inválido."; }
            else
            {
                bool added;
                lock (registered) added = registered.Add(issuer + "|" + invoiceNo + "|" + Value(op, "InvoiceStatus"));
                if (added) { code = "0"; message = "Documento " + invoiceNo + " registado com sucesso."; }
                else { code = "-3"; message = "O documento " + invoiceNo + " já se encontra registado."; }
            }
            return "<ns2:RegisterInvoiceResponseElem xmlns:ns2=\"" + Ns.NamespaceName + "\"><ReturnCode>" + code + "</ReturnCode><ReturnMessage>"
                + Escape(message) + "</ReturnMessage></ns2:RegisterInvoiceResponseElem>";
        }
    }
}
