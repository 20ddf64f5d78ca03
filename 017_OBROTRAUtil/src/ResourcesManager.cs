using System.Globalization;
using System.Resources;

namespace OBROTRA.Util
{
    /// <summary>
    /// The suite's translated strings (Resources/Strings.resx and its culture files), read for CurrentCulture.
    /// A key that no resource holds gives null, so callers fall back to their own text.
    /// </summary>
    public sealed class ResourcesManager
    {
        static ResourcesManager instance;
        static readonly object padlock = new object();
        readonly ResourceManager resources = new ResourceManager("OBROTRA.Util.Resources.Strings", typeof(ResourcesManager).Assembly);

        ResourcesManager() { }

        public static ResourcesManager Instance
        {
            get { lock (padlock) return instance ?? (instance = new ResourcesManager()); }
        }

        /// <summary>Portuguese (Portugal), the suite's own language.</summary>
        public static CultureInfo getPTCulture
        {
            get { return CultureInfo.GetCultureInfo("pt-PT"); }
        }

        public static CultureInfo CurrentCulture
        {
            get { return currentCulture; }
            set { currentCulture = value; }
        }

        static CultureInfo currentCulture = getPTCulture;

        /// <summary>Drops the loaded resource sets; the next lookup reads them again.</summary>
        public static void ReleaseResources()
        {
            lock (padlock)
            {
                if (instance != null) instance.resources.ReleaseAllResources();
                instance = null;
            }
        }

        public string GetString(string key)
        {
            return GetString(key, CurrentCulture);
        }

        public string GetString(string key, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(key)) return null;
            try { return resources.GetString(key, culture); }
            catch (MissingManifestResourceException) { return null; }
        }

        /// <summary>The resource for key, or defaultValue when there is none.</summary>
        public string GetLawfirmString(string key, string defaultValue)
        {
            string value = GetString(key);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
