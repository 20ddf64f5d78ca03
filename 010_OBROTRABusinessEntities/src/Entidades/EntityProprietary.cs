/*
 * Holds the data of a proprietary entity: two logos as byte arrays, each with a path string,
 * commercial register details, social capital, a letterhead flag and SaasURL. The class declares
 * no constructor, so its ints start at 0, strings and arrays at null, the decimal at zero,
 * LetterHead at false and ComercialRegisterDate at DateTime.MinValue. Callers must fill these or
 * check them for null.
 */
using System;

namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntityProprietary
    {
        public int IDAttributeProprietary
        {
            get;
            set;
        }

        public int IDEntity
        {
            get;
            set;
        }

        public byte[] Logo
        {
            get;
            set;
        }

        public byte[] LogoBilling
        {
            get;
            set;
        }

        public string LogoPath
        {
            get;
            set;
        }

        public string LogoBillingPath
        {
            get;
            set;
        }

        public decimal SocialCapital
        {
            get;
            set;
        }

        public string ComercialName
        {
            get;
            set;
        }

        public string ComercialRegisterNumber
        {
            get;
            set;
        }

        public DateTime ComercialRegisterDate
        {
            get;
            set;
        }

        public string ComercialRegisterLocal
        {
            get;
            set;
        }

        public bool LetterHead
        {
            get;
            set;
        }

        public int IDEntityProprietary
        {
            get;
            set;
        }

        public string SaasURL
        {
            get;
            set;
        }
    }
}
