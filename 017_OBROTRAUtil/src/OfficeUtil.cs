/*
 * Reports whether an Office application is registered by looking up its COM ProgID, such as
 * "Excel.Application", as a subkey of HKEY_CLASSES_ROOT. A present key counts as installed, a
 * missing one as not.
 */
using System.Runtime;
using System.Windows.Forms;

namespace OBROTRA.Util
{
    public class OfficeUtil
    {
        public static bool IsInstalled(MSOfficeApplications app)
        {
            string appLibrary = string.Empty;
            switch (app)
            {
                case MSOfficeApplications.PowerPoint:
                    appLibrary = "PowerPoint.Application";
                    break;
                case MSOfficeApplications.Excel:
                    appLibrary = "Excel.Application";
                    break;
                case MSOfficeApplications.Word:
                    appLibrary = "Word.Application";
                    break;
            }

            // The key is only tested for existence; none of its values are read.
            Microsoft.Win32.RegistryKey classesRoot = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey officeKey = classesRoot.OpenSubKey(appLibrary);
            return (officeKey != null);
        }

        /// <summary>
        /// Selects which ProgID IsInstalled looks up.
        /// </summary>
        public enum MSOfficeApplications
        {
            PowerPoint,
            Excel,
            Word
        }
    }
}
