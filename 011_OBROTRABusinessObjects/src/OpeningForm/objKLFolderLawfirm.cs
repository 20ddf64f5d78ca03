/*
 * Plain data object pairing a KeyLawfirm with a KeyKL, plus InternalName, a DataType string and a
 * nullable IsActive flag.
 */
namespace OBROTRA.BusinessObjects.OpeningForm
{
    public class objKLFolderLawfirm
    {
        public int IDKLFolderLawfirm { get; set; }
        public string KeyLawfirm { get; set; }
        public string KeyKL { get; set; }
        public string InternalName { get; set; }
        public string DataType { get; set; }
        public bool? IsActive { get; set; }
    }
}
