/*
 * A dialog that puts licence files named CERTIFICADO*.dat into the application's base directory,
 * either by downloading one from a server or by copying from a folder. The caller sets
 * ServerBaseURL, with the current company in WinAppContext, before showing the dialog, and reads
 * bSucess and FileLocation after it closes. With the option set on index 0, OK downloads through
 * GetFileFromHTTP. With index 1, OK copies from the path in txtPathFolder, which btnSearch fills.
 * Two designer-hidden buttons start the same two routes directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OBROTRA.Windows.Forms;
using OBROTRA.Util;
using System.IO;

namespace OBROTRA.SAFTPT.Forms
{
    public partial class frmSelectFile : FormBase
    {
        /// <summary>
        /// Read by the caller once the dialog closes. It is true only after a download succeeded or
        /// the copy loop finished, and cancel and failure paths set it to false.
        /// </summary>
        public bool bSucess { get; set; }
        /// <summary>
        /// Set only by the folder route of btnOK_Click, to the folder the files were copied from;
        /// it stays empty otherwise.
        /// </summary>
        public string FileLocation { get; set; }
        public string ClienteNIF { get; set; }
        public string ServerBaseURL { get; set; }

        public frmSelectFile()
        {
            InitializeComponent();
            bSucess = false;
            FileLocation = "";
            // Checking the first item makes OK download by default. The folder text box and browse
            // button stay disabled, as set in the designer, until the second item is picked.
            this.uOptionGetFile.CheckedItem = this.uOptionGetFile.Items[0];
            // Starting folder for the copy route; btnSearch can replace it.
            this.txtPathFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }

        private void btnSeletecFolder_Click(object sender, EventArgs e)
        {           
            this.myFolderBrowserDialog.Description = "Seleccione a pasta onde se encontra o ficheiro de licença:";

            bool bSucessCert = false;

            DialogResult resultado;
            // Reopens the folder browser after an empty folder and its message, until files are
            // found or the user cancels.
            do
            {
                bSucessCert = false;
                resultado = this.myFolderBrowserDialog.ShowDialog();
                if (resultado == DialogResult.OK)
                {
                    // Only files directly in the chosen folder that match CERTIFICADO*.dat are
                    // taken; subfolders are not searched.
                    string[] files = Directory.GetFiles(this.myFolderBrowserDialog.SelectedPath, "CERTIFICADO*.dat");
                    if (files.Length > 0)
                    {
                        bSucessCert = true;
                        try
                        {
                            string fileApp;

                            foreach (string file in files)
                            {
                                // The target is rebuilt for each file: the base directory with a
                                // trailing backslash, plus the source's file name. For example,
                                // D:\Lic\CERTIFICADO12.dat becomes base\CERTIFICADO12.dat.
                                fileApp = AppDomain.CurrentDomain.BaseDirectory;
                                if (!fileApp.EndsWith("\\")) fileApp += "\\";


                                fileApp += file.Substring(file.LastIndexOf('\\') + 1);

                                File.Copy(file, fileApp);

                                this.bSucess = true;
                            }
                        }
                        catch
                        {
                            this.bSucess = false;
                        }
                        // Closes whenever files were found, whether the copies worked or not;
                        // callers tell the two apart through bSucess.
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("Não foi encontrado o ficheiro de licença na pasta seleccionada");
                    }
                }
            } while(!bSucessCert && resultado == DialogResult.OK);
        }

        private void btnFileFromBrowser_Click(object sender, EventArgs e)
        {
            GetFileFromHTTP();           
        }

        /// <summary>
        /// Tries up to three file names built from the trimmed NC of the current company and stops
        /// at the first successful download. Each file is saved in the base directory under the
        /// same name as in the URL.
        /// </summary>
        private void GetFileFromHTTP()
        {
            bool bSucessCert = false;
            string urlFile="";
            string directory = "";
            string licenceName = "";
            try
            {
                if (!ServerBaseURL.StartsWith("http://"))
                {
                    ServerBaseURL = "http://" + ServerBaseURL;
                }

                if (!ServerBaseURL.EndsWith("/"))
                {
                    ServerBaseURL += "/";
                }


                directory = AppDomain.CurrentDomain.BaseDirectory;
                if (!directory.EndsWith("\\"))
                {
                    directory += "\\";
                }
                string baseDirectory = directory;

                // First try uses NC unchanged, so NC "AB 12" gives CERTIFICADOAB 12.dat.
                licenceName = "CERTIFICADO" + WinAppContext.Empresa.NC.Trim()+".dat" ;
                urlFile = ServerBaseURL + licenceName;

                directory += licenceName;

                bSucessCert = OBROTRA.Util.FileManager.FileGetFromHttp(urlFile, directory);

                if (!bSucessCert)
                {
                    // Second try drops the spaces, so "AB 12" gives CERTIFICADOAB12.dat. For an NC
                    // without spaces this repeats the first request.
                    licenceName = "CERTIFICADO" + WinAppContext.Empresa.NC.Trim().Replace(" ", String.Empty) + ".dat";
                    urlFile = ServerBaseURL + licenceName;

                    directory = baseDirectory + licenceName;

                    bSucessCert = OBROTRA.Util.FileManager.FileGetFromHttp(urlFile, directory);
                }

                if (!bSucessCert)
                {
                    // Third try writes spaces as %20 in both the URL and the local name, so "AB
                    // 12" gives CERTIFICADOAB%2012.dat on disk as well.
                    licenceName = "CERTIFICADO" + WinAppContext.Empresa.NC.Trim().Replace(" ", "%20") + ".dat";
                    urlFile = ServerBaseURL + licenceName;
                    directory = baseDirectory + licenceName;

                    bSucessCert = OBROTRA.Util.FileManager.FileGetFromHttp(urlFile, directory);
                }

                if (!bSucessCert)
                {
                    MessageBox.Show(this, "Não foi possível descarregar o ficheiro de licença." 
                                        + Environment.NewLine + Environment.NewLine + 
                                            "Se já adquiriu a licença desta versão da aplicação, volte a tentar novamente mais tarde " +
                                            "ou contacte o suporte da FENSATIA RT para obter ajuda.", "Informação",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
               
            }
            catch (System.Exception err)
            {
                // An exception only shows its message. The success block below still runs only if
                // a download had already returned true.
                MessageBox.Show(this,"Não foi possível descarregar o ficheiro de licença, deu o seguinte erro:" + err.Message , "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // On success the dialog closes. On failure it stays open, so the user can retry or
            // switch to the folder route.
            if (bSucessCert) 
            {                
                MessageBox.Show(this,"Ficheiro de licença descarregado com sucesso!", "Informação", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.bSucess = true;
                this.Close();
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            DialogResult resultado = this.myFolderBrowserDialog.ShowDialog();

            if (resultado == DialogResult.OK)
            {
                this.txtPathFolder.Text=this.myFolderBrowserDialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Index 0 is the download item from the designer. Any other index copies from the
            // folder shown in txtPathFolder.
            if (this.uOptionGetFile.CheckedIndex == 0)
            {
                GetFileFromHTTP();
            }
            else
            {
                string[] files = Directory.GetFiles(this.txtPathFolder.Text, "CERTIFICADO*.dat");
                if (files.Length > 0)
                {
                    FileLocation = this.txtPathFolder.Text;
                    try
                    {
                        string fileApp;
                        foreach(string file in files){
		                    fileApp = AppDomain.CurrentDomain.BaseDirectory;
		                    if (!fileApp.EndsWith("\\")) fileApp += "\\";
		                    fileApp += file.Substring(file.LastIndexOf('\\') + 1);
		                    // Overwrites a file of the same name already in the base directory.
		                    File.Copy(file, fileApp, true);
	                    }
                        // Set after the loop, so one failed copy leaves bSucess false even when
                        // earlier files were copied.
                        this.bSucess = true;
                    }
                    catch (Exception err)
                    {
                        // A copy failure is logged only when debug logging is on and is otherwise
                        // silent; the dialog still closes, with bSucess false.
                        if (OBROTRA.Util.Logger.LogDebug)
                        {
                            OBROTRA.Util.Logger.append(">> Erro ao copiar o(s) ficheiro(s) para a directoria do SAFT." + err.Message, OBROTRA.Util.Logger.INFO);
                        }

                        this.bSucess = false;
                    }
                    this.Close();
                }
                else
                {
                    // When no matching file is found, the dialog stays open for another choice.
                    MessageBox.Show("Não foi encontrado o ficheiro de licença na pasta seleccionada");
                    this.bSucess = false;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.bSucess = false;
            this.Close();
        }

        /// <summary>
        /// Enables the folder text box and its browse button only while the folder option is
        /// selected.
        /// </summary>
        private void uOptionGetFile_ValueChanged(object sender, EventArgs e)
        {
            if (this.uOptionGetFile.CheckedIndex == 0)
            {
                this.txtPathFolder.Enabled = false;
                this.btnSearch.Enabled = false;
            }
            else
            {
                this.txtPathFolder.Enabled = true;
                this.btnSearch.Enabled = true;
            }
        }
    }
}
