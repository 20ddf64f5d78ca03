/*
 * Returns all payment method types as a DataSet taken unchanged from PaymentMethodTypeDataAccess.
 */
using System.Xml.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Data;

using OBROTRA.DataAccess.PaymentMethodType;
using OBROTRA.Util;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.PaymentMethodtype
{
	public class PaymentMethodTypeBusinessRules
	{   
        public static DataSet GetAllPaymentMethodType()
        {
            return PaymentMethodTypeDataAccess.GetAllPaymentMethodType();
        }
	}

}
