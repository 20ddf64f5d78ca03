/*
 * Holds one metadata record that attaches a register and a class id to a file.
 */
namespace OBROTRA.BusinessObjects.File
{
    public class objFileMetaData
    {
        /// <summary>
        /// The ids default to 0 and the strings default to null when they are not set.
        /// </summary>
        public int IDFileMetaData { get; set; }
        public int IDFile { get; set; }
        public int IDRegister { get; set; }
        public int IDWClass { get; set; }
        public string RegisterDescription { get; set; }
        public string RegisterType { get; set; }
    }
}
