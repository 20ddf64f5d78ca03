using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace OBROTRA.Util
{
    /// <summary>Checks of e-mails, Portuguese postal codes and plates, and clean-up of names for files, SharePoint and worksheets.</summary>
    public static class OBROTRAValidator
    {
        public static bool isValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email.Trim(), @"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");
        }

        /// <summary>Portuguese postal code: 4 digits, hyphen, 3 digits (e.g. 1000-001).</summary>
        public static bool isValidPostalCode(string postalCode)
        {
            return !string.IsNullOrEmpty(postalCode) && Regex.IsMatch(postalCode, @"^\d{4}-\d{3}$");
        }

        /// <summary>Portuguese plate: three pairs of two letters or two digits, with at least one of each, e.g. AA-00-00, 00-AA-00, AA-00-AA.</summary>
        public static bool isValidVehicleID(string vehicleID)
        {
            return !string.IsNullOrEmpty(vehicleID) && Regex.IsMatch(vehicleID, @"^([A-Z]{2}|\d{2})-([A-Z]{2}|\d{2})-([A-Z]{2}|\d{2})$")
                && Regex.IsMatch(vehicleID, @"\d") && Regex.IsMatch(vehicleID, "[A-Z]");
        }

        /// <summary>The name without the characters a file name cannot hold.</summary>
        public static string GetValidFileName(string name)
        {
            return new string((name ?? string.Empty).Where(c => !Path.GetInvalidFileNameChars().Contains(c) && "\\/:*?\"<>|".IndexOf(c) < 0).ToArray()).Trim();
        }

        /// <summary>A file name SharePoint accepts: without ~ # % &amp; * { } \ : &lt; &gt; ? / + | " and without leading/trailing dots.</summary>
        public static string GetValidSPSFileName(string name)
        {
            return Regex.Replace(GetValidFileName(name), "[~#%&*{}+]", string.Empty).Trim('.', ' ');
        }

        /// <summary>A SharePoint site name: the file name rules, and no spaces or dots.</summary>
        public static string GetValidSPSSiteName(string name)
        {
            return Regex.Replace(GetValidSPSFileName(name), @"[\s.]", string.Empty);
        }

        /// <summary>An Excel worksheet name: without : \ / ? * [ ] and at most 31 characters.</summary>
        public static string GetValidWorksheetName(string name)
        {
            string valid = Regex.Replace(name ?? string.Empty, @"[:\\/?*\[\]]", string.Empty).Trim();
            if (valid.Length == 0) valid = "Sheet1";
            return valid.Length > 31 ? valid.Substring(0, 31) : valid;
        }
    }
}
