/*
 * Holds a connection's authentication settings: an ID, user, URL, password, public key,
 * certificate and certificate password, as plain get/set properties with no logic.
 */
using OBROTRA.BusinessObjects;
using OBROTRA.DataAccess;
using OBROTRA.DataAccess.Documento;
using OBROTRA.Util;
using System.Data.Sql;

namespace OBROTRA.BusinessEntities.Documento
{
    public class Autenticacao
    {

        public int AutenticacaoID
        {
            set;
            get;
        }
        public string user
        {
            set;
            get;
        }
        public string url
        {
            set;
            get;
        }
        public string password
        {
            set;
            get;
        }
        public string ChavePublica
        {
            set;
            get;
        }
        public string Certificado
        {
            set;
            get;
        }
        public string PassCertificado
        {
            set;
            get;
        }
    }
}
