using OBROTRA.Util;

namespace OBROTRA.Windows
{
    /// <summary>
    /// User messages in the user's language.
    /// </summary>
    public static class TranslateMessage
    {
        /// <summary>
        /// The resource text for sKey, or sDefault when there is none.
        /// </summary>
        public static string GetMessage(string sKey, string sDefault)
        {
            return DBUtils.GetResourceString(sKey, sDefault);
        }
    }
}
