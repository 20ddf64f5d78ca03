using System;
using System.IO;

namespace OBROTRA.UserProcess
{
    /// <summary>
    /// Manages the location of the user-specific configuration file.
    /// </summary>
    public class UserConfigManager : IDisposable
    {
        /// <summary>
        /// Return true if the configuration file exists; otherwise false
        /// </summary>
        public static bool ConfigurationExiste()
        {
            bool result = false;

            try
            {
                if (FicheiroConfiguracaoExiste() == true)
                {
                    result = true;
                }
                else
                {
                    PastaConfiguracaoExiste();
                    result = false;
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception with the same message, so they cannot catch by
                // the original exception type.
                throw new Exception(ex.Message);
            }
            return result;
        }

        public static bool FicheiroConfiguracaoExiste()
        {
            bool result = false;

            try
            {
                // Combines the fields directly rather than reading FullPathFileName, so the check
                // works before either property has been set.
                result = OBROTRA.Util.FileManager.FicheiroExiste(Path.Combine(m_FilePath, m_FileName));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }

        public static bool PastaConfiguracaoExiste()
        {
            bool result = false;

            try
            {
                result = OBROTRA.Util.FileManager.PastaExiste(m_FilePath);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// The location of the configuration file.
        /// </summary>
        private static string m_FilePath = Environment.CurrentDirectory;
        public static string FilePath
        {
            get { return UserConfigManager.m_FilePath; }
            set 
            {  
                // The value must not be null, since EndsWith would throw.
                if (!value.EndsWith("\\"))
                    value += "\\";
                m_FilePath = value; 
                SetFullPathFileName();
            }
        }

        /// <summary>
        /// The configuration file name.
        /// </summary>
        private static string m_FileName = "MyConfiguration.config";
        public static string FileName
        {
            get { return UserConfigManager.m_FileName; }
            set 
            { 
                m_FileName = value;
                SetFullPathFileName();
            }
        }

        /// <summary>
        /// Stays null until FilePath or FileName is assigned, because the static initializers set
        /// the fields directly and never call SetFullPathFileName.
        /// </summary>
        private static string m_FullPathFileName;
        public static string FullPathFileName
        {
            get { return UserConfigManager.m_FullPathFileName; }
            set { UserConfigManager.m_FullPathFileName = value; }
        }
        public static void SetFullPathFileName()
        {
            FullPathFileName = FilePath + "\\" + FileName;
        }

        /// <summary>
        /// Returns a new configuration object.
        /// </summary>
        /// <returns>The configuration object.</returns>
        public static Configuration DeserializeConfig()
        {
            Configuration obj = null;

            try
            {
                // Always a fresh object with default state, and nothing is read from
                // FullPathFileName.
                obj = new Configuration();
            }
            catch (Exception)
            {
                obj = new Configuration();
            }
            return obj;
        }

        /// <summary>
        /// Placeholder for saving the configuration object; currently does nothing.
        /// </summary>
        /// <param name="obj">The configuration object.</param>
        public static void SerializeConfig(Configuration obj)
        {
        }

        /// <summary>
        /// Releases the resources associated with the object by calling
        /// the virtual Dispose method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already run, so the finalizer is suppressed to keep Dispose(false)
            // from running afterwards.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When overridden by a derived class, disposes of the resources 
        /// associated with the object. This base class method is where you
        /// write code that is common across all derived classes.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Finalizer - calls Dispose(false) to dispose unmanaged resources.
        /// </summary>
        ~UserConfigManager()
        {
            Dispose(false);
        }
    }
}
