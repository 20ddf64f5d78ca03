using System.Drawing;
using System.Resources;

namespace OBROTRA.Windows.Properties
{
    /// <summary>
    /// Images of the library, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("OBROTRA.Windows.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        internal static Bitmap search { get { return (Bitmap)ResourceManager.GetObject("search"); } }
        internal static Bitmap search1 { get { return (Bitmap)ResourceManager.GetObject("search1"); } }
        internal static Bitmap InfoMetro16 { get { return (Bitmap)ResourceManager.GetObject("InfoMetro16"); } }
    }
}
