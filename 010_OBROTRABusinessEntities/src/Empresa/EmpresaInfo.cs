/*
 * Plain holder for three strings, NomeEmpresa, NomeBaseDados and NumContribuinte, with no logic
 * and no defaults.
 */
using OBROTRA.BusinessObjects.Document;
using OBROTRA.Util.Enums;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Empresa
{
    public class EmpresaInfo
    {
        public string NomeEmpresa { set; get; }

        public string NomeBaseDados { set; get; }

        public string NumContribuinte { set; get; }
    }
}
