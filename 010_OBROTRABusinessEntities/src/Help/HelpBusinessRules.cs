using OBROTRA.DataAccess.Help;
using OBROTRA.Util;

namespace OBROTRA.BusinessEntities.Help
{
    public class HelpBusinessRules : BaseBusinessRules
    {
        /// <summary>
        /// Gets the img.
        /// </summary>        
        /// <param name="helpKey">Page key.</param>
        /// <returns>The image.</returns>
        public static byte[] ImageGet(string helpKey)
        {
            // Returns the stored bytes for this page key, whatever the data layer gives.
            return HelpDataAccess.ImageGet(helpKey);
        }
    }
}
