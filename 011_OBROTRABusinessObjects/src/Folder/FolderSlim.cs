/*
 * Holds a folder's id, internal reference and description, with an enum naming those three
 * properties.
 */
namespace OBROTRA.BusinessObjects.Folder
{
    public class FolderSlim
    {
        public int IDKLFolder { get; set; }
        public string InternalReference { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The three members match the three properties by name and order, so a rename has to
        /// happen in both places.
        /// </summary>
        public enum PropName
        {
            IDKLFolder, InternalReference, Description
        }
    }
}
