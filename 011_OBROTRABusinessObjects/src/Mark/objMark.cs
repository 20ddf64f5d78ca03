/*
 * Holds one mark record: its ID, name, notes, home page and email.
 */
namespace OBROTRA.BusinessObjects.Mark
{
    public class objMark
    {
        public int MarcaID { get; set; }
        public string Marca { get; set; }
        public string Obs { get; set; }
        public string HomePage {get; set;}
        public string Email { get; set; }
    }
}
