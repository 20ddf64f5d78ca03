/*
 * Extends the option-group business object with the options it holds.
 */
namespace OBROTRA.BusinessEntities.Option
{
    public class OptionGroup : OBROTRA.BusinessObjects.Option.objOptionGroup
    {
        public OptionCollection myOptions { get; set; }
    }
}
