using System;
using System.IO;

namespace OBROTRA.Util
{
    /// <summary>
    /// Metodos necessários para criar Logs do Sistema sempre de forma
    /// que seja configurável e faz uso de Appender por diferentes niveis
    /// de informação. 
    /// </summary>
    public class LoggerManager
    {
        /// <summary>
        /// Instancia o nivel de log 100 ALL
        /// </summary>
        private int _ALL = 100;

        /// <summary>
        /// Instancia o nivel de Log 75 INFO
        /// </summary>
        private int _INFO = 75;

        /// <summary>
        /// Instancia o nivel de Log 50 ERROR
        /// </summary>
        private int _ERROR = 50;

        /// <summary>
        /// Instancia o nivel de Log 0 OFF
        /// </summary>
        private int _OFF = 0;

        // pasta onde escrever o logging
        private string logDirectory = string.Empty;

        /// <summary>
        /// Nome da Extensão do Log File
        /// </summary>
        private string logFile = string.Empty;

        /// <summary>
        /// Nivel de Log Debug por defeito é True
        /// </summary>
        private bool bLogDebug = true;

        /// <summary>
        /// Instancia a propriedade para guardar a pasta totalmente qualificada onde se grava
        /// </summary>
        private string fullLogDirectory=string.Empty;

        /// <summary>
        /// This is set on the first write and then kept, so the date in the file name stays the
        /// start date for as long as this instance lives.
        /// </summary>
        private string fullFilePath = string.Empty;

        public bool LogToUserFolder = false;

        /// <summary>
        /// Método Construtor inicial
        /// </summary>
        public LoggerManager()
        { }

        /// <summary>
        /// Método Construtor com nome de ficheiro inicial
        /// </summary>
        public LoggerManager(string sLogFile)
        {
            this.logFile = sLogFile;
            // This constructor writes under the user's documents folder, and the others write
            // under the application base directory.
            this.LogToUserFolder = true;
            this.logDirectory = "KamaeLeiLogs";
        }

        /// <summary>
        /// Método Construtor com nome de ficheiro para pasta inicial
        /// </summary>
        public LoggerManager(string sLogFile, string sLogDirectory)
        {
            this.logFile = sLogFile;
            this.logDirectory = sLogDirectory;
        }

        #region Propriedades

        /// <summary>
        /// Caminho de Logging,
        /// Se nada for explicitado é AppDomain.CurrentDomain.BaseDirectory
        /// Se for explicitado então é AppDomain.CurrentDomain.BaseDirectory + "Value"
        /// Se for explicitado como "\Logfiles" então é AppDomain.CurrentDomain.BaseDirectory + "Logfiles"
        /// </summary>
        public string LogDirectory
        {
            set { logDirectory = value; }
            get { return logDirectory; }
        }

        public string LogFileFullName
        { 
            get
            {
                return this.fullFilePath; 
            }
        }

        /// <summary>
        /// Caminho de Logging,
        /// Se nada for explicitado é AppDomain.CurrentDomain.BaseDirectory
        /// Se for explicitado então é AppDomain.CurrentDomain.BaseDirectory + "Value"
        /// Se for explicitado como "\Logfiles" então é AppDomain.CurrentDomain.BaseDirectory + "Logfiles"
        /// </summary>
        public string FullLogDirectory
        {
            set { fullLogDirectory = value; }
            get { return fullLogDirectory; }
        }

        /// <summary>
        /// Caminho de Logging,
        /// Se nada for explicitado é Logs
        /// Se for explicitado então o Nome que queremos para o Log
        /// </summary>
        public string LogFile
        {
            set { logFile = value; }
            get { return logFile; }
        }

        /// <summary>
        /// Define Nivel de Log Para ALL = 100
        /// </summary>
        public int ALL
        {
            get { return this._ALL; }
        }

        /// <summary>
        /// Define Nivel de Log Para ERROR = 50
        /// </summary>
        public int ERROR
        {
            get { return this._ERROR; }
        }

        /// <summary>
        /// Define Nivel de Log Para INFO = 75
        /// </summary>
        public int INFO
        {
            get { return this._INFO; }
        }

        /// <summary>
        /// Define Nivel de Log Para OFF = 0
        /// </summary>
        public int OFF
        {
            get { return this._OFF; }
        }

        /// <summary>
        /// Define Logging se quero Debug ou não
        /// </summary>
        public bool LogDebug
        {
            get { return this.bLogDebug; }
            set { this.bLogDebug = value; }
        }

        #endregion

        /// <summary>
        /// Escreve em Loging a informação 
        /// por defeito Level = ALL 
        /// </summary>
        /// <param name="message">String Message</param>
        public void Append(string message)
        {
            Append(message, this._ALL);
        }

        /// <summary>
        /// Escreve em Loging a informação 
        /// </summary>
        /// <param name="message">String Message</param>
        /// <param name="level">int level por defeito Level = ALL</param>
        public void Append(string message, int level)
        {
            // Any level above OFF (0) is written, so ALL, INFO and ERROR are all logged and only
            // OFF or a negative level is skipped.
            int nivelActual = this._OFF;

            // An empty name falls back to "Logs", which gives a file such as "Logs31122024.log".
            if (this.logFile == string.Empty)
            {
                this.logFile = "Logs";
            }

            // Tenta criar caminho do File Log e se não conseguir aborta
            try
            {
                // The directory is worked out only once, and setting FullLogDirectory skips both
                // this step and the creation of the folder.
                if (string.IsNullOrEmpty(fullLogDirectory))
                {
                    if (LogToUserFolder)
                    {
                        fullLogDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + this.logDirectory ;
                    }
                    else
                    { 
                        fullLogDirectory = AppDomain.CurrentDomain.BaseDirectory + this.logDirectory;
                    }
                    if (!(Directory.Exists(fullLogDirectory)))
	                {
                        Directory.CreateDirectory(fullLogDirectory);
	                }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("Error creating directory");
                Console.WriteLine("Error: {0}", ex.Message);
                // The path is cleared so the next call tries again, and this message is not
                // logged.
                fullLogDirectory = String.Empty;
                return;
            }            

            // Se nivel for superior à configuração então grava em log
            if (level > nivelActual)
            {
                DateTime dtDate = DateTime.Now;
                if (string.IsNullOrEmpty(fullFilePath))
                {
                    // The date is written as ddMMyyyy with no separator between the file name and
                    // the date.
                    if (fullLogDirectory.EndsWith(@"\"))
                        fullFilePath = fullLogDirectory + this.logFile + dtDate.ToString("ddMMyyyy") + ".log";
                    else
                        fullFilePath = fullLogDirectory + @"\" + this.logFile + dtDate.ToString("ddMMyyyy") + ".log";        
                }

                // Cria o Ficheiro por segurança
                if (!File.Exists(fullFilePath))
                {
                    // Creating the file here and then closing it releases the handle before
                    // AppendText opens the file again.
                    FileStream fsCriador = System.IO.File.Create(fullFilePath);
                    fsCriador.Close();
                }

                // Escreve no ficheiro de forma segura tratando Exceptions
                try
                {
                    StreamWriter sw2 = System.IO.File.AppendText(fullFilePath);
                    sw2.WriteLine(dtDate.ToLongTimeString() + " | " + message);
                    sw2.Flush();
                    sw2.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message.ToString());
                }
            }
        }
    }
}
