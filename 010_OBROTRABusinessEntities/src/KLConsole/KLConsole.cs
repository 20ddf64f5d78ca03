/*
 * Holds one console's id, profile, title, HTML and tag collection. The constructor creates an
 * empty collection, so Tags is not null on a new instance.
 */
using OBROTRA.Util.Enums;

namespace OBROTRA.BusinessEntities.KLConsole
{
    public class KLConsole
    {
        public int IDCenConsole { get; set; }
        public EnumUserProfile enumUserProfile { get; set; }
        public string Title { get; set; }
        public string Html { get; set; }

        public KLConsoleTagCollection Tags { get; set; }

        public KLConsole()
        {
            Tags = new KLConsoleTagCollection();
        }
    }
}
