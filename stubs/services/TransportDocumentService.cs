// Stand-in for the tax authority's transport-document SOAP service that 013's EdocumentoUtil posts to. The login
// (WS-Security "NIF/user") must belong to the issuer's tax number (else -4), the MovementType must be a transport
// document's, GT, GR, GA, GC or GD (else -6, no AT code); a communicated document gets an AT document code (kept per
// issuer and document number, so a resend answers the same code). Malformed: SOAP fault.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Services
{
    public class TransportDocumentService : SoapStandIn
    {
        static readonly XNamespace Ns = "https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/";
        readonly Dictionary<string, string> codes = new Dictionary<string, string>();

        public override string Prefix => "/sgdtws/documentosTransporte";

        protected override string Answer(XElement op, XElement envelope)
        {
            if (op.Name != Ns + "envioDocumentoTransporteRequestElem") throw new SoapFault("Unknown operation " + op.Name.LocalName + ".");
            foreach (string part in new[] { "Password", "Nonce", "Created" }) Required(envelope, part);
            string issuer = Required(op, "TaxRegistrationNumber");
            string number = Required(op, "DocumentNumber");
            foreach (string part in new[] { "MovementStatus", "MovementDate", "MovementStartTime", "Line" }) Required(op, part);
            string type = Required(op, "MovementType");

            string code = "0", message, atCode = "";
            if (LoginNif(envelope) != issuer)
            { code = "-4"; message = "Entidade emissora não tem permissões para comunicar documentos com o NIF de emitente indicado."; }
            else if (Array.IndexOf(new[] { "GT", "GR", "GA", "GC", "GD" }, type) < 0)
            { code = "-6"; message = "O tipo de documento (MovementType " + type + ") não é um documento de transporte (GT, GR, GA, GC ou GD)."; }
            else
            {
                lock (codes)
                    if (!codes.TryGetValue(issuer + "|" + number, out atCode))
                        codes[issuer + "|" + number] = atCode = (100000000 + codes.Count + 1).ToString();
                message = "Documento " + number + " comunicado com sucesso.";
            }
            return "<ns2:envioDocumentoTransporteResponseElem xmlns:ns2=\"" + Ns.NamespaceName + "\"><ResponseStatus><ReturnCode>" + code
                + "</ReturnCode><ReturnMessage>" + Escape(message) + "</ReturnMessage></ResponseStatus><DocumentNumber>" + Escape(number)
                + "</DocumentNumber><ATDocCodeID>" + atCode + "</ATDocCodeID></ns2:envioDocumentoTransporteResponseElem>";
        }
    }
}
