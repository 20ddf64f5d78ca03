/*
 * Persists per-user settings as XML elements in one file under the local application data folder.
 * Each setting is an element named after an EnumBaseElement value, carrying a key attribute plus
 * any other attributes, and stored under the section element chosen by getElemetSection. Every
 * read or write reloads the file through loadSettingDocument, which relies on getSettingFilePath
 * to write a skeleton file when the file is missing or invalid. Writes save the whole document
 * back, and nothing is cached between calls.
 */
using System;
using System.Collections;
using System.Xml;

namespace OBROTRA.Util
{
    public class UserSettingsManager
    {

        #region Enums

        /// <summary>
        /// Member names are written as section element names through ToString, so renaming one
        /// changes the file format.
        /// </summary>
        private enum EnumSettingSection
        {
            userSettings,
            gridSettings,
            possettings,
        }
        /// <summary>
        /// Names double as the element names of stored settings; user and recent share the
        /// userSettings section.
        /// </summary>
        public enum EnumBaseElement
        {
            user, recent, grid,pos
        }
        #endregion

        /// <summary>
        /// Attribute used by the single-value user-setting overloads.
        /// </summary>
        const string DEFAULT_ATTRIBUTE = "value";

        #region Private Methods

        /// <summary>
        /// Returns the parsed settings file, or null when it cannot be made valid or any exception
        /// occurs. If the first check fails, the file is deleted and getSettingFilePath writes a
        /// fresh skeleton; a second failure gives null.
        /// </summary>
        private static XmlDocument loadSettingDocument()
        {
            XmlDocument doc = null;
            try
            {
                string settingFileName = UserSettingsManager.getSettingFilePath();
                
                if (!XmlUtils.IsValidXml(settingFileName))
                {
                    try { System.IO.File.Delete(settingFileName); }catch{}
                    settingFileName = UserSettingsManager.getSettingFilePath();
                }
                if (!XmlUtils.IsValidXml(settingFileName))
                {
                    return null;
                }    
                
                doc = new XmlDocument();
                doc.Load(settingFileName);
                return doc;
             }
            catch (System.IO.FileNotFoundException )
            {
                return null;
            }
            catch (Exception ) 
            {
                return null;
            }
        }

        private static string getSettingFilePath()
        {
            // The file name is fixed, so every use of this class under one user profile shares a
            // single file.
            string configFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\user.config";
            // The file is recreated when it is missing, when FileManager.FileSize reports zero or
            // less, or when XmlUtils.IsValidXml rejects it; any previous content is lost.
            if (!System.IO.File.Exists(configFileName) || FileManager.FileSize(configFileName) <= 0 || !XmlUtils.IsValidXml(configFileName))
            {
                    //create a new
                    try
                    {
                        if (System.IO.File.Exists(configFileName)) System.IO.File.Delete(configFileName);
                    }
                    finally
                    {
                        // StreamWriter overwrites the file, so it is written even if the delete
                        // above failed, though that failure still propagates after this block. The
                        // skeleton has userSettings and gridSettings sections only, and
                        // possettings is created by SaveSetting on first use.
                        using (System.IO.StreamWriter outfile = new System.IO.StreamWriter(configFileName))
                        {
                            outfile.WriteLine("<?xml version=\"1.0\"?>");
                            outfile.WriteLine("<settings>");

                            outfile.WriteLine("<userSettings>");
                            outfile.WriteLine("</userSettings>");
                            
                            outfile.WriteLine("<gridSettings>");
                            outfile.WriteLine("</gridSettings>");

                            outfile.WriteLine("</settings>");
                            outfile.Close();
                        }
                    }
            }

            return configFileName;
        }

        /// <summary>
        /// Maps a setting element to its section name; a value outside the four enum members throws
        /// NotImplementedException.
        /// </summary>
        private static string getElemetSection(EnumBaseElement eElement)
        {
            switch (eElement)
            {
                case EnumBaseElement.grid: return EnumSettingSection.gridSettings.ToString();
                case EnumBaseElement.user:
                case EnumBaseElement.recent: return EnumSettingSection.userSettings.ToString();
                case EnumBaseElement.pos: return EnumSettingSection.possettings.ToString();
                default: throw new NotImplementedException();
            }
        }
       
        #endregion

        #region Public Methods
        
        #region UserSetting
        public static void SaveUserSetting(string key, string sValue)
        {
            SaveSetting(EnumBaseElement.user, key, DEFAULT_ATTRIBUTE, sValue);
        }

        public static void SaveUserSetting(string key, string sAtribute, string sValue)
        {
            SaveSetting(EnumBaseElement.user, key, sAtribute, sValue);
        }
        #endregion

        #region SaveSetting
        /// <summary>
        /// Wraps the key and one attribute into a table. Passing "key" as sAtribute makes
        /// Hashtable.Add throw ArgumentException for the duplicate entry.
        /// </summary>
        public static void SaveSetting(EnumBaseElement eElement, string key, string sAtribute, string sValue)
        {
            Hashtable hValues = new Hashtable();
            hValues.Add("key", key);
            hValues.Add(sAtribute, sValue);
            SaveSetting(eElement, key, hValues);
        }

        /// <summary>
        /// Creates or updates the eElement element with a matching key inside its section, sets
        /// every table entry as an attribute, and saves the whole document. Attributes not in the
        /// table are kept on an existing element.
        /// </summary>
        public static void SaveSetting(EnumBaseElement eElement, string key, Hashtable hValues)
        {
                string sSection = getElemetSection(eElement);
                XmlDocument settings = loadSettingDocument();
                XmlNode sectionNode = settings.SelectSingleNode("//" + sSection);
                if (sectionNode == null)
                {
                    if (String.IsNullOrEmpty(sSection))
                    {
                        throw new InvalidOperationException("Element Settings section not found in config file.");
                    }
                    // A missing section, such as possettings in a new file, is added under the
                    // root element.
                    sectionNode = settings.CreateElement(sSection);
                    settings.DocumentElement.AppendChild(sectionNode);
                }

                try
                {
                    bool appendNew = true;
                    // Because the path starts with //, the element is searched by name and key
                    // across the whole document; this code only ever stores each element name in
                    // its own section.
                    string str = "//" + eElement.ToString() + "[@key='" + key + "']";
                    XmlElement keyElement = (XmlElement)sectionNode.SelectSingleNode(str);
                    if (keyElement == null)
                    {
                        // appendNew stays true for an existing element and turns false for a new
                        // one, which is then appended below.
                        appendNew = false;
                        keyElement = settings.CreateElement(eElement.ToString());
                    }

                    System.Collections.IDictionaryEnumerator sVal = hValues.GetEnumerator();
                    while (sVal.MoveNext())
                    {
                        // Hashtable order is unspecified, so attribute order in the file can vary;
                        // values are stored through ToString.
                        keyElement.SetAttribute(sVal.Key.ToString(), sVal.Value.ToString());
                    }

                    if (!keyElement.HasAttribute("key"))
                    {
                        keyElement.SetAttribute("key", key);
                    }

                    if (!appendNew)
                    {
                        sectionNode.AppendChild(keyElement);
                    }

                    // Exceptions from this try block are swallowed, so the caller gets no sign of
                    // a failed save.
                    settings.Save(getSettingFilePath());
                }
                catch 
                {	
                }
        }
        #endregion

        #region RemoveSetting
        /// <summary>
        /// Deletes the element for the key and saves; when no section or element matches, the file
        /// is not rewritten.
        /// </summary>
        public static void RemoveSetting(EnumBaseElement eElement, string key)
        {
            string sSection = getElemetSection(eElement);
            XmlDocument settings = loadSettingDocument();
            XmlNode sectionNode = settings.SelectSingleNode("//" + sSection);
            if(sectionNode==null){return;}
            try
            {
                string str = "//" + eElement.ToString() + "[@key='" + key + "']";
                XmlElement keyElement = (XmlElement)sectionNode.SelectSingleNode(str);
                if (keyElement != null)
                {
                    keyElement.ParentNode.RemoveChild(keyElement);
                    settings.Save(getSettingFilePath());
                }
             }
            catch 
            {
            }

        }
        #endregion

        #region Get Setting UserSetting / Setting
        public static string GetUserSetting(string key)
        {
            return GetSetting(EnumBaseElement.user, key, DEFAULT_ATTRIBUTE);
        }

        public static string GetUserSetting(string key, string sAtribute)
        {
            return GetSetting(EnumBaseElement.user, key, sAtribute);
        }

        public static string GetSetting(EnumBaseElement eElement, string key, string sAtribute)
        {
            return GetSetting(eElement, key, sAtribute, null);
        }

        /// <summary>
        /// Falls back to sDefaultValue when no element or attribute matches, and the shorter
        /// overloads pass null. Example: GetUserSetting("A") reads the value attribute of the user
        /// element whose key is "A".
        /// </summary>
        public static string GetSetting(EnumBaseElement eElement, string key, string sAtribute, string sDefaultValue)
        {
            Hashtable hValues = GetSetting(eElement, key);
            if (hValues != null && hValues.Contains(sAtribute))
            {
                return hValues[sAtribute].ToString();
            }
            else{return sDefaultValue;}
        }

        /// <summary>
        /// Returns all attributes of the matched element as name/value pairs, including key itself.
        /// A missing file, section or element gives an empty table, never null.
        /// </summary>
        public static Hashtable GetSetting(EnumBaseElement eElement, string key)
        {
            string sSection = getElemetSection(eElement);
            Hashtable hValues = new Hashtable();

            XmlDocument settings = loadSettingDocument();
            if (settings == null) { return hValues; }

            XmlNode sectionNode = settings.SelectSingleNode("//" + sSection);
            if (sectionNode == null){return hValues; }

            try
            {
                string str = "//" + eElement.ToString() + "[@key='" + key + "']";
                XmlElement keyElement = (XmlElement)sectionNode.SelectSingleNode(str);
                if (keyElement != null && keyElement.HasAttributes)
                {
                    foreach (XmlAttribute attr in keyElement.Attributes)
                    {
                        hValues.Add(attr.Name, attr.Value);
                    }
                }
            }
            catch
            {
                // Errors are rethrown unchanged, so unlike SaveSetting and RemoveSetting this read
                // reports them to the caller.
                throw;
            }

            return hValues;
        }

        #endregion

        #endregion
    }
}
