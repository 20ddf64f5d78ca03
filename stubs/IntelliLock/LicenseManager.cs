// Stand-in for the IntelliLock licensing library (commercial, not served by any registry).
// It always refuses: no licence file is ever read as valid and none is ever created, so every
// licence check of the suite stays in force. Only the members that 004's LicenseRules calls.
using System;
using System.Collections;

namespace IntelliLock.LicenseManager
{
    /// <summary>A licence project file: the information a licence would carry.</summary>
    public class ProjectFile
    {
        public ProjectFile(string projectFilePath) { }

        public Hashtable LicenseInformation { get; set; } = new Hashtable();

        /// <summary>Refuses every licence file: none is valid.</summary>
        public ProjectFile ReadLicenseFile(string licenseFilePath)
        {
            throw new InvalidOperationException("Licence file not valid: " + licenseFilePath);
        }
    }

    public static class LicenseGenerator
    {
        /// <summary>Refuses: no licence file is made.</summary>
        public static bool CreateLicenseFile(ProjectFile project, string licenseFilePath)
        {
            return false;
        }
    }
}
