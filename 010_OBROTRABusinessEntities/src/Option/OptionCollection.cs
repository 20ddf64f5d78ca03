/*
 * A list of options that can be looked up by key string or by EnumOption. Each lookup returns the
 * first match, or null when no option matches.
 */
using System.Collections.Generic;
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.Option
{
    public class OptionCollection : List<Option>
    {
        public new Option this[string Name]
        {
            get { return this.Find(myOption => myOption.Key == Name); }
        }
        public Option this[EnumOption option]
        {
            get
            {
                return this.Find(myOption => myOption.Option == option);

            }
        }
        public bool Exists(EnumOption option)
        {
            return this.Exists(myOption => myOption.Option == option);
        }
    }
}
