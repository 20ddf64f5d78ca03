/*
 * Thin pass-through that returns the DataSet from EFaturaDataAccess.GetAll unchanged; nothing from
 * BaseBusinessRules is used here.
 */
using System.Data;
using OBROTRA.DataAccess.EFatura;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.EFatura
{
    public class EFaturaBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAll()
        {
            return EFaturaDataAccess.GetAll();
        }

    }
}
