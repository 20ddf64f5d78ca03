/*
 * Extends objOption with a Control property typed as object, which the constructor leaves null.
 */
using OBROTRA.BusinessObjects.Option;

namespace OBROTRA.BusinessEntities.Option
{
    public class Option : objOption
    {
        public object Control { get; set; }

        public Option()
            : base()
        {

        }


    }
}
