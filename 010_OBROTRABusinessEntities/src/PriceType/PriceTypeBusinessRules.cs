/*
 * Exposes every price type as a DataSet taken straight from PriceTypeDataAccess. The class adds no
 * logic of its own, and its constructor is empty.
 */
using System.Data;
using OBROTRA.DataAccess.PriceType;

namespace OBROTRA.BusinessEntities.PriceType
{
	public class PriceTypeBusinessRules : BaseBusinessRules
	{
        #region Obtém Todos os PriceTypes "


        public static DataSet GetAllPriceType()
        {
            return PriceTypeDataAccess.GetAllPriceType();
        }



        #endregion

        #region Constructores, Funções e Gets/Sets

        public PriceTypeBusinessRules()
		{

		}

        #endregion

	}
}
