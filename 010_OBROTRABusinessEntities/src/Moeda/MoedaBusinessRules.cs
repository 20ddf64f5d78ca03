/*
 * Forwards to MoedaDataAccess.GetAllCoins; the Obsolete attribute with error set to true makes any
 * use of the class a compile error.
 */
using OBROTRA.DataAccess.Moeda;
using System;
using System.Data;

namespace OBROTRA.BusinessEntities.Moeda
{
    [Obsolete("Use class CurrencyBusinessRules (JD: 2010-02-19)", true)]
    public class MoedaBusinessRules : BaseBusinessRules
    {
        public static DataSet GetAllCoins()
        {
            return MoedaDataAccess.GetAllCoins();
        }
    }
}
