/*
 * A list of option groups that can be looked up by description, returning null when none matches.
 */
using System.Collections.Generic;

namespace OBROTRA.BusinessEntities.Option
{
    public class OptionGroupCollection : List<OptionGroup>
    {
        public new OptionGroup this[string Name]
        {
            get { return this.Find(myGroup => myGroup.Description == Name); }
        }
    }
}
