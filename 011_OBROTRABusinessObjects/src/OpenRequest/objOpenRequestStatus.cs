/*
 * Plain data object pairing a status ID with its display text and a Key string.
 */
namespace OBROTRA.BusinessObjects.OpenRequest
{
    public class objOpenRequestStatus
    {
        public int IDOpenRequestStatus { get; set; }
        public string OpenRequestStatus { get; set; }
        public string Key { get; set; }
    }
}
