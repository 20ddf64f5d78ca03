/*
 * Reads and writes the application's .NET configuration: appSettings keys and connection strings,
 * either in the running executable's config file or in another file opened through an
 * ExeConfigurationFileMap. Most methods open a fresh Configuration object, edit it, save only what
 * changed, and then call ConfigurationManager.RefreshSection so later reads through the static
 * ConfigurationManager see the change. Most failures are swallowed, so writers report false and
 * readers return an empty string or an empty table. Higher-level helpers chain these calls:
 * GetDBNameConnection reads a key, rewrites it and clones a connection string, and
 * GetConfigFileLocation searches install folders when the executable's folder lacks the file.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Configuration;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;

namespace OBROTRA.Util
{
    /// <summary>
    /// All members are static and share no fields; each call works on its own Configuration or
    /// XmlDocument instance, so one call only sees another's edits after they are saved.
    /// </summary>
    public class AppConfigManager
    {
        //Get AppConfigKey 
        public static string GetConfigIfExists(string sParameter)
        {
            return GetConfigIfExists("", sParameter);
        }
        public static string GetConfigIfExists(string sValue, string sParameter)
        {
            return GetConfigIfExists(sValue, sParameter, false);
        }
        /// <summary>
        /// Returns the appSettings value for sParameter when it is non-empty, otherwise sValue;
        /// with bForcaNova true, an existing empty value also replaces sValue. A missing key makes
        /// the indexer return null, so ToString throws and the catch returns sValue. Example: with
        /// the key absent and sValue "x", the result is "x"; with the key present as "", the result
        /// is "x", or "" when bForcaNova is true.
        /// </summary>
        public static string GetConfigIfExists(string sValue, string sParameter, bool bForcaNova)
        {
            try
            {
                string sRes = "";
                sRes = System.Configuration.ConfigurationManager.AppSettings[sParameter].ToString();
                if (sRes.Length > 0 ||  bForcaNova )
                    sValue = sRes;
                return sValue;
            }
            catch (Exception)
            {
                return sValue;
            }
        }

        /// <summary>
        /// Adds or modifies the App config settings.
        /// </summary>
        /// <param name="sKey">Key to add.</param>
        /// <param name="sValue">Value to add.</param>
        /// <returns>True on success.</returns>
        public static bool AddAppConfigSettings(string sKey, string sValue)
        {
            return AddAppConfigSettings(sKey, sValue, true);
        }

        /// <summary>
        /// Adds or modifies the App config settings.
        /// </summary>
        /// <param name="sKey">Key to add.</param>
        /// <param name="sValue">Value to add.</param>
        /// <param name="bOverride">If True, override existing values.</param>
        /// <returns>True on success.</returns>
        public static bool AddAppConfigSettings(string sKey, string sValue, bool bOverride)
        {
            Configuration oConfig;
            bool bRes = false;

            try
            {
                oConfig =
                    ConfigurationManager.OpenExeConfiguration(
                    ConfigurationUserLevel.None);

                // With bOverride false, an existing key is left untouched and the method returns
                // false before anything is saved; with true, this scan is skipped.
                if (!bOverride)
                {
                    // Value was not found so add it.
                    IEnumerator enu = oConfig.AppSettings.Settings.AllKeys.GetEnumerator();

                    while (enu.MoveNext())
                    {
                        if (enu.Current.ToString() == sKey)
                        {
                            return false;
                        }
                    }
                }

                // Removing the key first means the following Add leaves sKey holding just sValue
                // instead of adding to an existing entry.
                oConfig.AppSettings.Settings.Remove(sKey);
                oConfig.AppSettings.Settings.Add(sKey, sValue);
                // Modified mode writes only the changed settings back to the executable's config
                // file; RefreshSection then drops the cached appSettings, so
                // ConfigurationManager.AppSettings and GetConfigIfExists return the new value.
                oConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                bRes = true;
            }
            catch
            {
                // Ignore errors, return false.
            }
            return bRes;
        }

        /// <summary>
        /// Update an App config setting.
        /// </summary>
        /// <param name="sKey">Key to add.</param>
        /// <param name="sValue">Value to add.</param>
        /// <returns>True on success.</returns>
        public static bool UpdateAppSettings(string sKey, string sValue)
        {
            Configuration oConfig;
            bool bRes = false;

            try
            {
                oConfig =
                    ConfigurationManager.OpenExeConfiguration(
                    ConfigurationUserLevel.None);

                // A missing key makes the indexer return null, so the assignment throws and the
                // catch falls back to AddAppConfigSettings with override, which creates the key;
                // any other failure here takes the same path.
                oConfig.AppSettings.Settings[sKey].Value = sValue;
                oConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                bRes = true;
            }
            catch
            {
                bRes = AddAppConfigSettings(sKey, sValue);
            }
            return bRes;
        }

        /// <summary>
        /// Add / Update an Connection string
        /// </summary>
        /// <param name="sConnName">Connection name.</param>
        /// <param name="sConnString">Connection string.</param>
        /// <returns>True on success.</returns>
        public static bool AddAppConnStrings(string sConnName,
            string sConnString)
        {
            Configuration oConfig;
            ConnectionStringSettings NewCs;
            bool bRes = false;

            try
            {
                // Open the configuration file.
                oConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                NewCs = new ConnectionStringSettings(sConnName, sConnString);
                // Every entry written here is tagged with the SqlClient provider name, whatever
                // the connection string itself holds.
                NewCs.ProviderName = "System.Data.SqlClient";

                if (oConfig.ConnectionStrings.ConnectionStrings.IndexOf(NewCs) > 0)
                {
                    oConfig.ConnectionStrings.ConnectionStrings.Remove(sConnName);
                }

                if (!(oConfig.ConnectionStrings.ConnectionStrings.IndexOf(NewCs) > 0))
                {
                    oConfig.ConnectionStrings.ConnectionStrings.Add(NewCs);
                }

                // Saving and then refreshing the connectionStrings section lets
                // ConfigurationManager.ConnectionStrings reflect the edit within this process.
                oConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("connectionStrings");
                bRes = true;
            }
            catch { }
            return bRes;
        }

        /// <summary>
        /// Update a App Connection string.
        /// </summary>
        /// <param name="sConnName">Connection name.</param>
        /// <param name="sConnString">Connection string.</param>
        /// <returns>True on success.</returns>
        public static bool UpdateAppConnStrings(string sConnName,
            string sConnString)
        {

            Configuration oConfig;
            bool bRes = false;

            try
            {
                //Open the configuration file.
                oConfig =
                    ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Only an existing entry can be updated: an unknown sConnName makes the indexer
                // return null, the assignment throws, and the method returns false without adding
                // anything. No RefreshSection follows the save, so reads through
                // ConfigurationManager.ConnectionStrings in this process may keep the earlier
                // value, while GetConnStrings reopens the file.
                oConfig.ConnectionStrings.ConnectionStrings[sConnName].ConnectionString = sConnString;

                oConfig.Save(ConfigurationSaveMode.Modified);
                bRes = true;
            }
            catch { }
            return bRes;
        }

        /// <summary>
        /// Read an external App Connection string.
        /// </summary>
        /// <param name="sFileName">External file name with path.</param>
        /// <returns>List with Key and Connection string.</returns>
        public static Hashtable GetExternalAppConnStrings(string sFileName)
        {
            Hashtable htRes = new Hashtable();
            ExeConfigurationFileMap ConfigMap = new ExeConfigurationFileMap();
            try
            {
                ConfigMap.ExeConfigFilename = sFileName;

                System.Configuration.Configuration oConfig =
                    System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                        ConfigMap, ConfigurationUserLevel.None);

                // Copies every connection string of the mapped file into name-to-string pairs, and
                // on a repeated name the first one wins. An error partway through returns the
                // pairs gathered so far.
                for (int i = 0; i <= oConfig.ConnectionStrings.ConnectionStrings.Count - 1; i++)
                {
                    if (!htRes.ContainsKey(oConfig.ConnectionStrings.ConnectionStrings[i].Name))
                    {
                        htRes.Add(oConfig.ConnectionStrings.ConnectionStrings[i].Name,
                            oConfig.ConnectionStrings.ConnectionStrings[i].ConnectionString.ToString());
                    }
                }
            }
            catch { }
            return htRes;
        }

        /// <summary>
        /// Read an external App Connection string from another App config file.
        /// </summary>
        /// <param name="sFileName">External file name with path.</param>
        /// <param name="sConnName">Connection string name.</param>
        /// <returns>string.</returns>
        public static string GetExternalAppConnString(string sFileName, string sConnName)
        {
            string sRes = "";
            ExeConfigurationFileMap ConfigMap = new ExeConfigurationFileMap();
            try
            {
                ConfigMap.ExeConfigFilename = sFileName;

                System.Configuration.Configuration oConfig =
                    System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                        ConfigMap, ConfigurationUserLevel.None);

                // An unknown name makes the indexer return null, so this line throws and the
                // method returns the empty string; CopyConnectionString treats that empty result
                // as not found.
                sRes = oConfig.ConnectionStrings.ConnectionStrings[sConnName].ConnectionString.ToString();
            }
            catch { }
            return sRes;
        }

        /// <summary>
        /// Read an external App Setting string.
        /// </summary>
        /// <param name="sFileName">External file name with path.</param>
        /// <param name="sSettingName">Setting name.</param>
        /// <returns>string</returns>
        public static string GetExternalAppSettingString(string sFileName, string sSettingName)
        {
            string sRes = "";
            ExeConfigurationFileMap ConfigMap = new ExeConfigurationFileMap();
            try
            {
                ConfigMap.ExeConfigFilename = sFileName;

                System.Configuration.Configuration oConfig =
                    System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
                        ConfigMap, ConfigurationUserLevel.None);

                // Settings returns null for an unknown key, which throws here and yields the empty
                // string, so an empty result does not tell a missing key from an empty value.
                sRes = oConfig.AppSettings.Settings[sSettingName].Value;
            }
            catch { }
            return sRes;
        }

        /// <summary>
        /// Add a App config setting in an external App config file.
        /// </summary>
        /// <param name="sFileName">External file name with path.</param>
        /// <param name="sKey">Key to add.</param>
        /// <param name="sValue">Value to add.</param>
        /// <returns>True on success.</returns>
        public static bool AddExternalAppConfigSettings(string sFileName, string sKey, string sValue)
        {
            Configuration oConfig;
            bool bRes = false;
            ExeConfigurationFileMap fm = new ExeConfigurationFileMap();

            try
            {
                fm.ExeConfigFilename = sFileName;
                oConfig =
                    ConfigurationManager.OpenMappedExeConfiguration(
                    fm, ConfigurationUserLevel.None);
                // This is a plain Add with no Remove before it, so unlike AddAppConfigSettings
                // there is no replace step for an existing key. The RefreshSection call acts on
                // the running application's appSettings, not on sFileName.
                oConfig.AppSettings.Settings.Add(sKey, sValue);
                oConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                bRes = true;
            }
            catch
            {

            }
            return bRes;
        }

        /// <summary>
        /// Add a App Connection string in an external App config file.
        /// </summary>
        /// <param name="sFileName">External file name with path.</param>
        /// <param name="sConnName">Connection string name.</param>
        /// <param name="sConnString">Connecion string.</param>
        /// <returns>True on success.</returns>
        public static bool AddExternalAppConnStrings(string sFileName,
            string sConnName, string sConnString)
        {
            Configuration oConfig;
            ConnectionStringSettings NewCs;
            bool bRes = false;
            ExeConfigurationFileMap fm = new ExeConfigurationFileMap();

            try
            {
                fm.ExeConfigFilename = sFileName;

                // Open the configuration file.
                oConfig = ConfigurationManager.OpenMappedExeConfiguration(fm, ConfigurationUserLevel.None);

                NewCs = new ConnectionStringSettings(sConnName, sConnString);
                NewCs.ProviderName = "System.Data.SqlClient";
                // The entry is added without looking for an existing one of the same name; any
                // exception from the Add or the Save is swallowed and the method returns false.
                oConfig.ConnectionStrings.ConnectionStrings.Add(NewCs);

                oConfig.Save(ConfigurationSaveMode.Modified);
                bRes = true;
            }
            catch { }
            return bRes;
        }

        /// <summary>
        /// Get Connection string with given name.
        /// </summary>
        /// <param name="sConnName">Connection string name.</param>
        /// <returns>Connection string.</returns>
        public static string GetConnStrings(string sConnName)
        {
            Configuration oConfig;
            string sRes = "";
            try
            {
                oConfig =
                    ConfigurationManager.OpenExeConfiguration(
                    ConfigurationUserLevel.None);

                // Reads from a freshly opened copy of the executable's config file rather than the
                // cached ConfigurationManager.ConnectionStrings; an unknown name returns the empty
                // string.
                sRes = oConfig.ConnectionStrings.ConnectionStrings[sConnName].ConnectionString;
            }
            catch { }
            return sRes;
        }

        /// <summary>
        /// Refresh configuration settings.
        /// </summary>
        public static void RefreshConfig()
        {
            try
            {
                System.Configuration.Configuration oConfig =
                System.Configuration.ConfigurationManager.OpenExeConfiguration(
                System.Configuration.ConfigurationUserLevel.None);

                // Full mode writes every property of the loaded configuration back to the file,
                // after which both sections are refreshed so cached reads through
                // ConfigurationManager reload from disk.
                oConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("connectionStrings");
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch { }
        }

        /// <summary>
        /// Sets the configuration file of the current application domain.
        /// </summary>
        /// <returns>Returns an empty string.</returns>
        public static string GetExternalConfigFile(string sFileName)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();

            try
            {
                // Stores the path under the APP_CONFIG_FILE key of the current AppDomain's data;
                // the method returns the empty string whether or not this succeeds.
                AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", sFileName);
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Get daabase connection string.
        /// </summary>
        /// <param name="sAppConfigKeyDB"></param>
        /// <param name="sAppConfigDefaultValue"></param>
        /// <param name="bCreateIfNotExists"></param>
        /// <param name="sCopyFromDBConn"></param>
        /// <returns></returns>
        public static string GetDBNameConnection(string sAppConfigKeyDB, string sAppConfigDefaultValue,
            bool bCreateIfNotExists, string sCopyFromDBConn)
        {
            bool bRes = false;
            string sDB;

            // Passing true for bForcaNova makes an existing but empty key come back empty rather
            // than as a fallback, and a missing key also yields the empty string.
            string sTempDB = GetConfigIfExists(string.Empty, sAppConfigKeyDB, true);

            // The default is written when the key is empty and creation is allowed, or when the
            // stored value contains a comma. Example: the key holds "A,B" and the default is "B1",
            // so sTempDB becomes "B1" and the key is rewritten to "B1". With an empty key and
            // bCreateIfNotExists false, nothing is written and the empty string is returned.
            if ((string.IsNullOrEmpty(sTempDB) && bCreateIfNotExists) || sTempDB.Contains(","))
            {
                sTempDB = sAppConfigDefaultValue;
                bRes = AddAppConfigSettings(sAppConfigKeyDB, sAppConfigDefaultValue);
                if (!bRes)
                {
                    // AddAppConfigSettings already overrides by default, so UpdateAppSettings is
                    // tried only when that write failed.
                    bRes = UpdateAppSettings(sAppConfigKeyDB, sAppConfigDefaultValue);
                }
                // Copy the connection string of Original default database
                if (bRes)
                {
                    // Clones the connection string named sCopyFromDBConn, replacing every
                    // case-sensitive occurrence of that name with the default name, and saves it
                    // under the default name; the result of that save is not checked. Example:
                    // source "Main" holding "...;DataBase=Main;..." with default "Main2" gives an
                    // entry "Main2" holding "DataBase=Main2".
                    sDB = GetConnStrings(sCopyFromDBConn);
                    sDB = sDB.Replace(sCopyFromDBConn, sAppConfigDefaultValue);
                    AddAppConnStrings(sAppConfigDefaultValue, sDB);
                }
                else
                {
                    // When neither write succeeded, the caller gets the empty string, not the
                    // default.
                    sTempDB = string.Empty;

                }
            }
            return sTempDB;
        }

        /// <summary>
        /// This method writes a group connection strings in a given configuration file.
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="hDBParameters"></param>
        /// <param name="dbPrefixName"></param>
        /// <returns></returns>
        public static bool WriteConnStringsGroup(string sFileName, Hashtable hDBParameters, string dbPrefixName)
        {
            bool bRes = false;
            string sConn;
            XmlDocument Doc = new XmlDocument();
            try
            {
                Doc.Load(sFileName);
                XPathNavigator Nav = Doc.CreateNavigator();
                // Edits the file as raw XML rather than through the Configuration API, so every
                // change stays in memory until the single Save after the loop. An exception
                // anywhere, such as a missing USER, PASSWORD or DATA SOURCE entry, leaves the file
                // unchanged and returns false.
                foreach (XPathNavigator nav in Nav.Select("/configuration/connectionStrings/add"))
                {
                    // Relies on attribute order: the first attribute of each add element is taken
                    // as its name, and the next one as the connection string to overwrite.
                    nav.MoveToFirstAttribute();
                    if (nav.Value.StartsWith(dbPrefixName))
                    {
                        // Hashtable keys are compared exactly, so the parameter names must be
                        // upper case as written here. Example: DATA SOURCE "srv", USER "u",
                        // PASSWORD "p" and no INTEGRATED SECURITY, for an entry named "AppDB1",
                        // build "data source=srv;Integrated
                        // Security=false;DataBase=AppDB1;User=u;password=p;".
                        if (hDBParameters.ContainsKey("INTEGRATED SECURITY"))
                        {
                            sConn = ";Integrated Security=" + hDBParameters["INTEGRATED SECURITY"].ToString() + ";DataBase=" + nav.Value;
                        }
                        else
                        {
                            sConn = ";Integrated Security=false;DataBase=" + nav.Value;
                        }
                        sConn = sConn + ";User=" + hDBParameters["USER"].ToString();
                        sConn = sConn + ";password=" + hDBParameters["PASSWORD"].ToString() + ";";
                        sConn = "data source=" + hDBParameters["DATA SOURCE"].ToString() + sConn;

                        nav.MoveToNextAttribute();
                        nav.SetValue(sConn);
                        nav.MoveToRoot();
                    }
                }
                Doc.Save(sFileName);
                bRes = true;
            }
            catch { }
            // RefreshConfig runs only after a successful save; it re-saves the executable's own
            // config and reloads its cached sections.
            if (bRes) RefreshConfig();
            return bRes;
        }

        /// <summary>
        /// Remove obsolete keys.
        /// </summary>
        public static void RemoveObsoleteKeys()
        {
            string sRes, sFileMain;

            // Opening the executable's configuration happens outside the try, so a failure there
            // reaches the caller; every later failure is swallowed and leaves the file unsaved.
            System.Configuration.Configuration oConfig =
                System.Configuration.ConfigurationManager.OpenExeConfiguration(
                System.Configuration.ConfigurationUserLevel.None);

            sFileMain = oConfig.FilePath;

            XmlDocument Doc = new XmlDocument();
            try
            {
                Doc.Load(sFileMain);
                XPathNavigator Nav = Doc.CreateNavigator();
                // Matches use a substring search on each element's serialized XML, so an element
                // is found only when the text holds the attribute name, equals sign and
                // double-quoted value exactly as written here.
                foreach (XPathNavigator nav in Nav.Select("configuration/configSections/section"))
                {
                    if (nav.OuterXml.Contains("name=\"dataConfiguration\"")) nav.DeleteSelf();
                }
                foreach (XPathNavigator nav in Nav.Select("configuration/dataConfiguration"))
                {
                    nav.DeleteSelf();
                }
                foreach (XPathNavigator nav in Nav.Select("configuration/connectionStrings/add"))
                {
                    if (nav.OuterXml.Contains("name=\"FensatiaLei\"")) nav.DeleteSelf();
                }
                // Three appSettings keys are deleted outright, and continue skips the value checks
                // for a node already removed.
                foreach (XPathNavigator nav in Nav.Select("configuration/appSettings/add"))
                {
                    if (nav.OuterXml.Contains("key=\"CustomersSync\"") ||
                        nav.OuterXml.Contains("key=\"CustomersSyncAll\"") ||
                        nav.OuterXml.Contains("key=\"FolderSync\"")
                        ) { nav.DeleteSelf(); continue; }
                    // The three support entries keep their key, but their value attribute is
                    // overwritten with fixed text, and only when it differs from that text.
                    if (nav.OuterXml.Contains("key=\"SuportAddress\""))
                    {
                        nav.MoveToAttribute("value", "");
                        if (nav.Value != "Rua Exemplo, N.º 1 - Centro - 0000-000 Localidade")
                            nav.SetValue("Rua Exemplo, N.º 1 - Centro - 0000-000 Localidade");
                    }
                    if (nav.OuterXml.Contains("key=\"SuportPhone\""))
                    {
                        nav.MoveToAttribute("value", "");
                        if (nav.Value != "Telefone: 200 000 000")
                            nav.SetValue("Telefone: 200 000 000");
                    }
                    if (nav.OuterXml.Contains("key=\"SuportFax\""))
                    {
                        nav.MoveToAttribute("value", "");
                        if (nav.Value != "Fax: 200 000 001")
                            nav.SetValue("Fax: 200 000 001");
                    }
                }


                // All deletions and edits go back to disk in one Save of the main config file.
                Doc.Save(sFileMain);
                ConfigurationManager.RefreshSection("configuration");
            }
            catch { }
        }

        /// <summary>
        /// Add connection string to external configuration file.
        /// </summary>
        /// <param name="FileLocation"></param>
        /// <param name="sConnName"></param>
        /// <param name="sConnString"></param>
        /// <returns></returns>
        public static bool AddConnStringsToConfigFile(string FileLocation,
            string sConnName, string sConnString)
        {
            Configuration oConfig;
            bool bRes = false;
            ConnectionStringSettings NewCs;
            ExeConfigurationFileMap fm = new ExeConfigurationFileMap();
            try
            {
                // Follows the same replace-or-add steps as AddAppConnStrings, applied to the file
                // at FileLocation; the RefreshSection afterwards reloads only the running
                // application's cached connectionStrings section.
                fm.ExeConfigFilename = FileLocation;
                oConfig =
                    ConfigurationManager.OpenMappedExeConfiguration(
                    fm, ConfigurationUserLevel.None);

                NewCs = new ConnectionStringSettings(sConnName, sConnString);
                NewCs.ProviderName = "System.Data.SqlClient";

                if (oConfig.ConnectionStrings.ConnectionStrings.IndexOf(NewCs) > 0)
                {
                    oConfig.ConnectionStrings.ConnectionStrings.Remove(sConnName);
                }

                if (!(oConfig.ConnectionStrings.ConnectionStrings.IndexOf(NewCs) > 0))
                {
                    oConfig.ConnectionStrings.ConnectionStrings.Add(NewCs);
                }

                oConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("connectionStrings");
                bRes = true;
            }
            catch
            {
            }

            return bRes;
        }

        /// <summary>
        /// Refresh configuration properties.
        /// </summary>
        /// <param name="FileLocation"></param>
        public static void RefreshConfig(string FileLocation)
        {
            Configuration oConfig;
            ExeConfigurationFileMap fm = new ExeConfigurationFileMap();
            fm.ExeConfigFilename = FileLocation;

            try
            {
                oConfig =
                    ConfigurationManager.OpenMappedExeConfiguration(
                    fm, ConfigurationUserLevel.None);

                // Re-saves the mapped file with every property written; errors from opening or
                // saving are ignored.
                oConfig.Save(ConfigurationSaveMode.Full);
                ConfigurationManager.RefreshSection("connectionStrings");
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Get the location of 'obrotra.exe.config' file.
        /// </summary>
        /// <returns>Config file location.</returns>
        public static string GetConfigFileLocation()
        {
            return GetConfigFileLocation("obrotra.exe.config");
        }

        /// <summary>
        /// Get the location of the given config file.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>Config file location.</returns>
        public static string GetConfigFileLocation(string fileName)
        {
            string fileLocation;
            List<string> directories;
            // The executable's own folder is checked first, and only when the file is absent there
            // does the search move to the install folders.
            fileLocation = AppConfigManager.GetCurrentWorkingConfigFileLocation(fileName);
            if (!string.IsNullOrEmpty(fileLocation))
            {
                if (File.Exists(fileLocation))
                    return fileLocation;
            }
            // The fallback root is a fixed subfolder of the folder returned by
            // DBUtils.GetProgramFilesx86Folder; if that subfolder does not exist, the method
            // returns null.
            string mainBasePath = System.IO.Path.Combine(DBUtils.GetProgramFilesx86Folder(), "FENSATIA");
            string resultLocation = null;

            if (Directory.Exists(mainBasePath))
            {
                // Subfolders are tried in three groups, one regex each, matched case-insensitively
                // against the full directory path and needing a digit after the name; the first
                // group that yields a file wins. In the later two patterns, the dot before the
                // digit accepts any character.
                Regex reg = new Regex(@"(?i)FensatiaLei\d");

                directories = Directory.GetDirectories(mainBasePath).Where(p => reg.IsMatch(p)).ToList();
                // GetDirectories returns full paths, so Path.Combine with an already rooted
                // newPath returns newPath itself. Every match overwrites resultLocation, so within
                // one group the last matching folder in enumeration order wins.
                directories.ForEach(delegate(String n)
                {
                    string newPath = n + @"\" + fileName;
                    string combinedPath = Path.Combine(mainBasePath, newPath);
                    if (File.Exists(combinedPath)) resultLocation = combinedPath;
                }
                );
                if (resultLocation != null) return resultLocation;

                reg = new Regex(@"(?i)Time & Doc Bar Outlook.\d");

                directories = Directory.GetDirectories(mainBasePath).Where(p => reg.IsMatch(p)).ToList();
                directories.ForEach(delegate(String n)
                {
                    string newPath = n + @"\" + fileName;
                    string combinedPath = Path.Combine(mainBasePath, newPath);
                    if (File.Exists(combinedPath)) resultLocation = combinedPath;
                }
                );
                if (resultLocation != null) return resultLocation;

                reg = new Regex(@"(?i)Time & Doc Bar Word.\d");

                directories = Directory.GetDirectories(mainBasePath).Where(p => reg.IsMatch(p)).ToList();
                directories.ForEach(delegate(String n)
                {
                    string newPath = n + @"\" + fileName;
                    string combinedPath = Path.Combine(mainBasePath, newPath);
                    if (File.Exists(combinedPath)) resultLocation = combinedPath;
                }
                );
                if (resultLocation != null) return resultLocation;
            }

            // Null means no candidate file was found in any searched folder.
            return null;
        }

        /// <summary>
        /// This method ensures that connection string of a given key should be copied to another configuration file.
        /// </summary>
        /// <param name="sourceConfigFile"></param>
        /// <param name="destinationConfigFile"></param>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public static bool CopyConnectionString(string sourceConfigFile,string destinationConfigFile, string KeyName)
        {
            // Both files must already exist; otherwise nothing is copied and false is returned.
            if(!System.IO.File.Exists(sourceConfigFile) || !System.IO.File.Exists(destinationConfigFile))
                return false;

            string connectString = AppConfigManager.GetExternalAppConnString(sourceConfigFile, KeyName);
            // An empty result means the name is missing in the source or the read failed, and the
            // method returns false.
            if (!string.IsNullOrEmpty(connectString))
            {
                // The string is written to the destination file and to the running executable's
                // config, but the outcome of either write is ignored, so true only means the
                // source entry was found.
                AppConfigManager.AddConnStringsToConfigFile(destinationConfigFile, KeyName, connectString);
                AppConfigManager.AddAppConnStrings(KeyName, connectString); 
                
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Get the location of the config file in the same folder as the executable.
        /// </summary>
        /// <returns>Config file location.</returns>
        public static string GetCurrentWorkingConfigFileLocation()
        {
            return GetCurrentWorkingConfigFileLocation("obrotra.exe.config");
        }

        /// <summary>
        /// Get the location of the given config file in the same folder as the executable.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>Config file location.</returns>
        public static string GetCurrentWorkingConfigFileLocation(string fileName)
        {
            // BaseDirectory is the application's base folder, not Environment.CurrentDirectory;
            // null signals the file is absent.
            string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (File.Exists(path)) return path;
            else return null;
        }
    }
}
