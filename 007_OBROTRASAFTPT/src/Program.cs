/*
 * Entry point that reads the command line and picks one of two runs. When the fourth argument is
 * KDASH, it starts frmKDash with named parameters. Otherwise it opens the frmMain wizard for a
 * company and extract type. Debug logging is set up first from the LogDebug setting, so later
 * steps can log. Main reads args[1] as the company id, args[2] as a type compared in upper case,
 * and args[3] as the extract type name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OBROTRA.Util;
using System.Collections;
using OBROTRA.SAFTPT.Forms;
using System.Text;

namespace OBROTRA.SAFTPT
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Defaults used when arguments are missing: no type, company 0 and the Integral
            // extract type.
            string sType = "";
            int empresaId = 0;
            string sMoeda = "Integral";

            // A missing LogDebug key yields "false". A value that is not a boolean makes
            // Boolean.Parse throw before anything else runs.
            Logger.LogDebug = Boolean.Parse(AppConfigManager.GetConfigIfExists("false", "LogDebug"));
            if (Logger.LogDebug)
            {
                Logger.LogDirectory = "LogFolder";
                Logger.LogFile = "LogFile";

                Logger.append(">> Inicia Processamento ", Logger.INFO);
            }

            /// Recebe no primeiro args o valor da empresa
            if (args.Length >= 3)
            {
                // A non-numeric company argument leaves empresaId at 0, because TryParse sets it
                // to 0 on failure.
                int.TryParse(args[1].ToString(), out empresaId);
                sType = args[2].ToString().ToUpper();

                if (args.Length >= 4)
                {
                    sMoeda = args[3].ToString();
                    // An empty fourth argument falls back to Integral.
                    if (String.IsNullOrEmpty(sMoeda))
                        sMoeda = "Integral";
                }
            }

            // Compared case-sensitively here, unlike the later enum parse.
            if (sMoeda == "KDASH")
            {
                SendApplicationStart(empresaId, args);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmMain mainForm = new frmMain();

            // The KL3 start is honoured only when the config file one folder up exists. In that
            // case a company id of zero or less becomes 9.
            if (sType == "KL3" && ExistKL3Files())
            {
                if (empresaId <= 0) empresaId = 9;

                mainForm.bStartedFromKL3 = true;
            }

            mainForm.EmpresaID = empresaId;
            // Parses the name case-insensitively, so "periodic" gives Periodic. A value matching
            // no member throws ArgumentException before the form is shown.
            mainForm.ExtractType =
                (frmMain.EnumExtractType)(frmMain.EnumExtractType.Parse(typeof(frmMain.EnumExtractType), sMoeda, true));

            Application.Run(mainForm);
        }

        static void ValidaEmpresaLicensa(int iEmpresaID)
        {
        }

        static bool ExistKL3Files()
        {
            // Uses the process working directory, not the executable's folder, so the result
            // depends on where the program is started from.
            string sPath = Environment.CurrentDirectory;
            // Goes one directory up, e.g. C:\App\SAFT gives C:\App\OBROTRA.exe.config.
            sPath = sPath.Substring(0, sPath.LastIndexOf("\\"));
            sPath = sPath + "\\OBROTRA.exe.config";
            return FileManager.FicheiroExiste(sPath);
        }

        /// <summary>
        /// Enviar a mensgem para o KDash.
        /// </summary>
        private static void SendApplicationStart(int empresaId, string[] args)
        {
            // The parameters reach the form only after StartConnections succeeds for the company;
            // otherwise the method returns without running a form.
            Hashtable hParameters = GetDataFromParameters(args);

            if (hParameters.Count > 0)
            {
                frmKDash frmDash = new frmKDash();
                if (frmDash.StartConnections(empresaId))
                {
                    frmDash.hParameters = hParameters;
                    Application.EnableVisualStyles();
                    frmDash.Hide();
                    frmDash.Visible = false;
                    Application.Run(frmDash);
                }
            }
        }

        /// <summary>
        /// Obter informação dos parametros da aplicação.
        /// </summary>
        private static Hashtable GetDataFromParameters(string[] args)
        {
            // Scans every argument for the switches AP, TY, VE, ID and CL, in any case and with or
            // without a leading slash, and takes the following argument as the value. For example,
            // /ap KG /id 3 gives AppName KG and IDUser 3 before the defaults are applied.
            string arg;
            StringBuilder parametrosDebug = new StringBuilder();
            Hashtable hParameters = new Hashtable();
            if (args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    arg = args[i];
                    parametrosDebug.Append(arg);
                    parametrosDebug.Append(" ");
                    if (arg.StartsWith("/")) arg = arg.Remove(0, 1);
                    switch (arg.ToUpper())
                    {
                        case "AP":
                        {
                            if (args.Length > i + 1)
                            {
                                // Hashtable.Add throws on a key already present, so the same
                                // switch given twice throws ArgumentException.
                                hParameters.Add("AppName", args[i + 1]);
                            }
                            break;
                        }
                        case "TY":
                        {
                            if (args.Length > i + 1)
                            {
                                hParameters.Add("AppType", args[i + 1]);
                            }
                            break;
                        }
                        case "VE":
                        {
                            if (args.Length > i + 1)
                            {
                                hParameters.Add("AppVersion", args[i + 1]);
                            }
                            break;
                        }
                        case "ID":
                        {
                            if (args.Length > i + 1)
                            {
                                hParameters.Add("IDUser", args[i + 1]);
                            }
                            break;
                        }
                        case "CL":
                        {
                            if (args.Length > i + 1)
                            {
                                hParameters.Add("Client", args[i + 1]);
                            }
                            break;
                        }
                    } //fim do switch
                }
            }

            // Missing keys get defaults, so all five keys are always present. An AppName of KG is
            // replaced by the same default name.
            if (!hParameters.ContainsKey("AppName"))
            {
                hParameters.Add("AppName", "FensatiaGest");
            }
            else
            {
                if ((string)hParameters["AppName"] == "KG") { hParameters["AppName"] = "FensatiaGest"; }
            }

            if (!hParameters.ContainsKey("AppType"))
            {
                hParameters.Add("AppType", string.Empty);
            }


            if (!hParameters.ContainsKey("AppVersion"))
            {
                hParameters.Add("AppVersion", string.Empty);
            }

            if (!hParameters.ContainsKey("IDUser"))
            {
                // IDUser defaults to "1", while AppType, AppVersion and Client default to empty
                // strings.
                hParameters.Add("IDUser", "1");
            }

            if (!hParameters.ContainsKey("Client"))
            {
                hParameters.Add("Client", string.Empty);
            }
            return hParameters;
        }
    }
}
