/*
 * Reads descriptive attributes of an assembly into a name-value collection keyed by short names
 * such as Title, Company and FileVersion, and exposes them as read-only string properties. A
 * constructor picks the assembly (either the one passed in, or the entry assembly with the calling
 * assembly as fallback) and builds the collection once. Every property then looks up that cached
 * collection. Extra keys for code base, build date, version and full name come from the assembly
 * object itself. Dispose drops both references, so read the properties before disposing.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.ComponentModel;
using System.IO;

namespace OBROTRA.Util
{
    public class ApplicationInfo : IDisposable
    {
        //Let us read the *IMPORTANT* attributes from the Assembly Information 
        //file (AssemblyInfo.cs). Things like Application name, version and version name
        private Assembly oCurrentAssembly;
        /// <summary>
        /// Built once in a constructor. It stays null for the parameterless constructor or a false
        /// flag, and then every App property throws.
        /// </summary>
        private NameValueCollection oAssemblyAttribs;

        public ApplicationInfo()
        {
        }
        public ApplicationInfo(bool UseDefaultAssembly)
        {
            if (UseDefaultAssembly)
            {
                // The entry assembly is null when no managed entry point started the process, such
                // as when hosted from unmanaged code, so the assembly whose code called this
                // constructor is used instead.
                if (System.Reflection.Assembly.GetEntryAssembly() == null)
                {
                    oCurrentAssembly = Assembly.GetCallingAssembly();
                }
                else
                {
                    oCurrentAssembly = Assembly.GetEntryAssembly();
                }
                oAssemblyAttribs = this.GetAssemblyAttribs(oCurrentAssembly);
            }
        }

        public ApplicationInfo(Assembly AppAssembly)
        {
            oCurrentAssembly = AppAssembly;
            oAssemblyAttribs = this.GetAssemblyAttribs(AppAssembly);
        }

        /// <summary>
        /// Re-reads the stored assembly into a fresh collection instead of returning the cached
        /// one. This throws if no assembly was stored.
        /// </summary>
        public NameValueCollection GetAssemblyAttribs()
        {
            return this.GetAssemblyAttribs(oCurrentAssembly);
        }

        public NameValueCollection GetAssemblyAttribs(Assembly objAssembly)
        {
            object[] attribs;
            string attribType;
            string attribValue;

            NameValueCollection objLocalAttribs = new NameValueCollection();

            attribs = objAssembly.GetCustomAttributes(false);

            //return all attributes which provide information on the application
            foreach (object attrib in attribs)
            {
                // Matching is by full type name. Attribute types not listed here keep an empty
                // value and are dropped below.
                attribType = attrib.GetType().ToString();
                attribValue = "";

                switch (attribType)
                {
                    case "System.Reflection.AssemblyTrademarkAttribute":
                        attribType = "Trademark";
                        attribValue = ((AssemblyTrademarkAttribute)attrib).Trademark.ToString();
                        break;
                    case "System.Reflection.AssemblyProductAttribute":
                        attribType = "Product";
                        attribValue = ((AssemblyProductAttribute)attrib).Product.ToString();
                        break;
                    case "System.Reflection.AssemblyCopyrightAttribute":
                        attribType = "Copyright";
                        attribValue = ((AssemblyCopyrightAttribute)attrib).Copyright.ToString();
                        break;
                    case "System.Reflection.AssemblyCompanyAttribute":
                        attribType = "Company";
                        attribValue = ((AssemblyCompanyAttribute)attrib).Company.ToString();
                        break;
                    case "System.Reflection.AssemblyTitleAttribute":
                        attribType = "Title";
                        attribValue = ((AssemblyTitleAttribute)attrib).Title.ToString();
                        break;
                    case "System.Reflection.AssemblyDescriptionAttribute":
                        attribType = "Description";
                        attribValue = ((AssemblyDescriptionAttribute)attrib).Description.ToString();
                        break;
                    case "System.Reflection.AssemblyInformationalVersionAttribute":
                        attribType = "InformationalVersion";
                        attribValue = ((AssemblyInformationalVersionAttribute)attrib).InformationalVersion.ToString();
                        break;
                    case "System.Reflection.AssemblyFileVersionAttribute":
                        attribType = "FileVersion";
                        attribValue = ((AssemblyFileVersionAttribute)attrib).Version.ToString();
                        break;
                }

                // Empty values are skipped, and when a key repeats only its first value is kept.
                if (attribValue != "")
                {
                    if (objLocalAttribs[attribType] == null)
                    {
                        objLocalAttribs.Add(attribType,
                          attribValue);

                    }
                }
            }


            //return some other info that we can glean from the assembly object
            objLocalAttribs.Add(
              "CodeBase",
              objAssembly.CodeBase.Replace("file:///", ""));

            objLocalAttribs.Add(
              "BuildDate",
              this.AssemblyBuildDate(objAssembly).ToString());

            // This is the assembly identity version, which can differ from FileVersion and
            // InformationalVersion.
            objLocalAttribs.Add(
              "Version",
              objAssembly.GetName().Version.ToString());

            objLocalAttribs.Add(
              "FullName",
              objAssembly.FullName);


            return objLocalAttribs;
        }

        //figure out an assembly's build date
        private DateTime AssemblyBuildDate(Assembly objAssembly)
        {
            //Counting up fragment from January 1st, 2006 
            Version objVersion = objAssembly.GetName().Version;

            DateTime objAssemblyBuild;

            //try the simple approch first
            try
            {
                // Location is the loaded file's path. Its last write time is used whenever it can
                // be read.
                objAssemblyBuild = File.GetLastWriteTime(objAssembly.Location);
            }
            catch
            {
                // If reading fails, the date is rebuilt from the version number: Build counts days
                // after the base date and Revision counts two-second steps. So version
                // 1.0.100.3600 gives the base date plus 100 days and 7200 seconds.
                DateTime objBuild = DateTime.Parse("01/01/2006");
                objBuild = objBuild.AddDays(objVersion.Build);
                objAssemblyBuild = objBuild.AddSeconds(objVersion.Revision * 2);
            }

            return objAssemblyBuild;
        }

        #region " oAssemblyAttribs "
        /// <summary>
        /// Each property returns null when the assembly lacked that attribute.
        /// </summary>
        public string AppTitle
        {
            get { return oAssemblyAttribs["Title"]; }
        }

        public string AppProduct
        {
            get { return oAssemblyAttribs["Product"]; }
        }

        public string AppPath
        {
            get { return oAssemblyAttribs["CodeBase"]; }
        }

        public string AppFullName
        {
            get { return oAssemblyAttribs["FullName"]; }
        }

        public string AppBuildDate
        {
            get { return oAssemblyAttribs["BuildDate"]; }
        }

        public string AppVersion
        {
            get { return oAssemblyAttribs["Version"]; }
        }

        public string AppVersionInfo
        {
            get { return oAssemblyAttribs["InformationalVersion"]; }
        }

        public string AppFileVersion
        {
            get { return oAssemblyAttribs["FileVersion"]; }
        }

        public string AppCompany
        {
            get { return oAssemblyAttribs["Company"]; }
        }
        #endregion

        #region " IDisposable Support "
        public void Dispose()
        {
            Dispose(true);
            // The finalizer is not needed after an explicit dispose.
            GC.SuppressFinalize(this);
        }

        // IDisposable
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit path clears the references. From the finalizer, disposing is false
            // and nothing happens.
            if (disposing)
            {
                oCurrentAssembly = null;
                oAssemblyAttribs = null;
            }
        }

        ~ApplicationInfo()
        {
            Dispose(false);
        }
        #endregion
    }

}
