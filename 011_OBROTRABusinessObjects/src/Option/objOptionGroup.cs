/*
 * Describes an option group; IDParentOptionGroup is nullable, so a group may have no parent.
 */
namespace OBROTRA.BusinessObjects.Option
{
    public class objOptionGroup
    {
        #region "Properties"

        public int IDOptionGroup { get; set; }
        public string Description { get; set; }
        public int? IDParentOptionGroup { get; set; }

        #endregion
    }
}
