using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util.Enums.Workflows;
using OBROTRA.Util.Enums;
using OBROTRA.BusinessObjects.CommercialEntities;
using OBROTRA.BusinessObjects.Invoice.Helpers;
using OBROTRA.Util;
using OBROTRA.Util.Logs;
using OBROTRA.Util.Communication.WebServices;
using OBROTRA.DataAccess.Utilities;
using OBROTRA.BusinessObjects.Document.PrimaveraDocuments;
using OBROTRA.Business.PrimaveraWebService;

namespace OBROTRA.BusinessEntities.Empresa
{
    /// <summary>
    /// Company data holder: name, database name and tax number, all strings.
    /// </summary>
    public class EmpresaInfo
    {
        public string NomeEmpresa { set; get; }

        /// <summary>
        /// Kept as a plain string with no check on its content.
        /// </summary>
        public string NomeBaseDados { set; get; }

        public string NumContribuinte { set; get; }
    }
}
