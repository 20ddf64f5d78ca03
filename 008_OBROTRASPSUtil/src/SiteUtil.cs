/*
 * Creates SharePoint subsites, finds document libraries and their items, reads, copies and moves
 * files between libraries, adds a text column to a list, and clears list fields whose value is a
 * single space. All of it goes through the SharePoint server object model. Each call opens and
 * disposes its own SPSite and SPWeb objects, and the class keeps no state between calls. The
 * elevated methods follow one pattern: they build a delegate that captures local variables, run it
 * synchronously through SPSecurity.RunWithElevatedPrivileges, and read the captured results once
 * it returns. Most methods report their outcome as strings or string lists instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Web.Services;
using System.Runtime.InteropServices;
using System.Security.Principal;

using SP = Microsoft.SharePoint;

using OBROTRA.BusinessObjects.Folder;
using OBROTRA.BusinessObjects.WorkFlow;

namespace OBROTRA.SPSUtil
{
    /// <summary>
    /// Provides Web site operations.
    /// </summary>
    public class SiteUtil
    {
        /// <summary>
        /// Win32 logon call. A nonzero return means success and yields a token handle in phToken.
        /// The caller must release that handle with CloseHandle, which AddSite does in its finally
        /// block.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "LogonUser")]
        public static extern int LogonUser(
           string lpszUsername, string lpszDomain, string lpszPassword,
           uint dwLogonType, uint dwLogonProvider, out IntPtr phToken);

        /// <summary>
        /// Values for the provider argument of LogonUser. AddSite passes the literal 0, which is
        /// the Default value here and lets the system choose the provider.
        /// </summary>
        private enum LogonProvider : uint
        {
            Default = 0,
            WinNT35 = 1,
            WinNT40 = 2,
            WinNT50 = 3
        } // enum LogonProvider : uint

        /// <summary>
        /// Members without an explicit value take the previous value plus one: Interactive is 2,
        /// Network 3, Batch 4, Service 5, NetworkCleartext 8 and NewCredentials 9. AddSite logs on
        /// with Network, so LogonUser receives 3.
        /// </summary>
        private enum LogonSessionType : uint
        {
            Interactive = 2,
            Network,
            Batch,
            Service,
            NetworkCleartext = 8,
            NewCredentials
        } // enum LogonSessionType : uint

        /// <summary>
        /// Closes the token handle returned by LogonUser. SetLastError keeps the Win32 error code
        /// available to Marshal.GetLastWin32Error after a failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern Boolean CloseHandle(IntPtr handle);

        /// <summary>
        /// Adds the site.
        /// </summary>
        /// <param name="sSiteServer">The s site server.</param>
        /// <param name="sNewSiteURL">New site URL.</param>
        /// <param name="sTitle">The s title.</param>
        /// <param name="sDescription">The s description.</param>
        /// <param name="sTemplate">The s template.</param>
        /// <returns></returns>
        public static string AddSite(string sSiteServer, string sNewSiteURL, string sTitle, string sDescription, string sTemplate, string username, string domain, string password)
        {
            // On success this holds the URL of the new web, and on failure the exception message.
            // Callers can tell the two apart only by the content of the string.
            string resultado = "";
            // These are declared outside the try block so that the finally block can release
            // whatever was acquired before a failure, even when LogonUser or Impersonate throws
            // partway through.
            IntPtr handle = IntPtr.Zero;
            WindowsIdentity i = null;
            WindowsImpersonationContext context = null;

            try
            {
                // A zero return means the logon failed. The thrown exception lands in the catch
                // block, so the caller receives the text "LogonUser failed." instead of an
                // exception.
                if (LogonUser(username, domain, password, (uint)LogonSessionType.Network, 0, out handle) == 0)
                    throw new UnauthorizedAccessException("LogonUser failed.");
                i = new WindowsIdentity(handle);
                // From here until context.Undo runs, SharePoint calls made on this thread run as
                // the logged-on account rather than as the process identity.
                context = i.Impersonate();
                using (SP.SPSite oSPSite = new SP.SPSite(sSiteServer))
                {
                    using (SP.SPWeb ParentWeb = oSPSite.OpenWeb())
                    {
                        // sNewSiteURL is relative to the parent web. The language argument is the
                        // fixed value 2070, the template is given by name, and the two false
                        // arguments turn off unique permissions and conversion of an existing
                        // folder.
                        SP.SPWeb web = ParentWeb.Webs.Add(sNewSiteURL, sTitle, sDescription, 2070, sTemplate, false, false);
                        web.Update();
                        resultado = web.Url;
                    }
                }
            }
            catch (Exception ex)
            {
                resultado = ex.Message;
            }
            finally
            {
                // Release runs in reverse order of acquisition: impersonation is ended first so
                // that the thread reverts before the identity and token it depends on are disposed
                // and closed.
                if (context != null) context.Undo();
                if (i != null) i.Dispose();
                if (handle != IntPtr.Zero) CloseHandle(handle);
            }

            return resultado;
        }


        /// <summary>
        /// This overload runs under elevated privileges instead of impersonation. It resolves the
        /// template to an SPWebTemplate object and uses iLCID both to look up the template and as
        /// the language of the new web.
        /// </summary>
        public static string AddSite(string sSiteServer, string sNewSiteURL, string sTitle, string sDescription, string sTemplate, Int32 iLCID)
        {
            SP.SPSecurity.CodeToRunElevated runElevated = null;

            string resultado = "";
            // The delegate fills this only when the template lookup finds a match. The catch block
            // then includes it in the error text, which shows whether a failure came before or
            // after template resolution.
            string _sTemplateDesc = "";

            try
            {
                if (runElevated == null)
                {
                    // The delegate captures the arguments and writes resultado and _sTemplateDesc.
                    // RunWithElevatedPrivileges runs it synchronously, so both values are final
                    // when the call returns.
                    runElevated = delegate()
                    {
                        // The SPSite is constructed inside the delegate so that it opens under the
                        // elevated account. An SPSite created outside the delegate would keep the
                        // caller's identity.
                        using (SP.SPSite oSPSite = new SP.SPSite(sSiteServer))
                        {
                            // Lets the site accept writes without the form digest check. Without
                            // it, creating a web during a GET request is rejected.
                            oSPSite.AllowUnsafeUpdates = true;

                            SP.SPWebTemplateCollection templates;
                            SP.SPWebTemplate newweb = null;
                            // Names ending in ".stp", such as "Project.stp", are looked up among
                            // the custom templates uploaded to the site collection. Any other name
                            // is looked up among the built-in templates for the locale.
                            if (sTemplate.EndsWith(".stp"))
                            {
                                // A negative iLCID makes Convert.ToUInt32 throw an
                                // OverflowException. That exception reaches the outer catch, and
                                // at that point _sTemplateDesc is still empty.
                                templates = oSPSite.GetCustomWebTemplates(Convert.ToUInt32(iLCID));
                                newweb = templates[sTemplate];
                            }
                            else
                            {
                                templates = oSPSite.GetWebTemplates(Convert.ToUInt32(iLCID));
                                newweb = templates[sTemplate];
                            }

                            // Builds a description such as "name: 1, Name, Title, False" from the
                            // template's ID, Name, Title and custom flag. It is used only in the
                            // error text.
                            if (newweb != null)
                                _sTemplateDesc = sTemplate + ": " + newweb.ID.ToString() + ", " + newweb.Name + ", " + newweb.Title + ", " + newweb.IsCustomTemplate.ToString();

                            // This web is not in a using block, so the finally block below
                            // disposes it even when Webs.Add throws.
                            SP.SPWeb ParentWeb = oSPSite.OpenWeb();
                            try
                            {
                                // Passes the resolved template object. If newweb is null, no
                                // template object is passed, and the result depends on how
                                // Webs.Add handles a null template.
                                SP.SPWeb web = ParentWeb.Webs.Add(sNewSiteURL, sTitle, sDescription, (uint)iLCID, newweb, false, false);
                                web.Update();
                                resultado = web.Url;
                            }
                            finally
                            {
                                if (ParentWeb != null) ParentWeb.Dispose();
                            }
                        }
                    };
                }

                // Runs the delegate synchronously. Exceptions thrown inside it propagate out of
                // this call and reach the catch below.
                SP.SPSecurity.RunWithElevatedPrivileges(runElevated);
            }
            catch (Exception ex)
            {
                // The error text has the form "Argumentos: url, title, desc, 1033, " followed by
                // the template description and then the exception message, with no separator
                // between the last two.
                resultado = "Argumentos: " + sNewSiteURL + ", " + sTitle + ", " + sDescription + ", " + iLCID.ToString() + ", " + _sTemplateDesc;
                resultado += ex.Message;
            }

            return resultado;
        }

        /// <summary>
        /// Gets the files collection in a site.
        /// </summary>
        /// <param name="sSiteUrl">The s site server.</param>
        /// <returns></returns>
        public static SP.SPList GetFilesCollectionInSite(string sSiteUrl, string sDocumentLibrary, out List<string> lstMessage)
        {
            SP.SPSecurity.CodeToRunElevated runElevated = null;

            string resultado = "";
            SP.SPList listItems = null;

            // Collects a step-by-step trace. It is handed back through lstMessage whether or not a
            // library was found.
            List<string> lstDebug = new List<string>();

            try
            {
                if (runElevated == null)
                {
                    runElevated = delegate()
                    {
                        lstDebug.Add("In RunWithElevatedPrivileges");
                        lstDebug.Add(sSiteUrl);
                        // The site and web stay open: the list returned belongs to them, so the
                        // caller uses it and then disposes them (list.ParentWeb.Site).
                        SP.SPSite oSPSite = new SP.SPSite(sSiteUrl);
                        {
                            lstDebug.Add("In new SPSite(sSiteServer)");
                            SP.SPWeb ParentWeb = oSPSite.OpenWeb();
                            {
                                lstDebug.Add(ParentWeb.Url);
                                // Only lists of the DocumentLibrary base type are examined. Every
                                // library is logged before it is tested, so the trace ends at the
                                // matching library or lists every library when none matches.
                                foreach (SP.SPList oList in ParentWeb.GetListsOfType(SP.SPBaseType.DocumentLibrary))
                                {
                                    lstDebug.Add("ID: " + oList.ID.ToString());
                                    lstDebug.Add("Description: " + oList.Description);
                                    lstDebug.Add("ItemCount: " + oList.ItemCount.ToString());
                                    lstDebug.Add("Title: " + oList.Title);
                                    // Spaces in the title are encoded as %20 before the
                                    // comparison. For example, a title of "Shared Documents"
                                    // matches "Shared%20Documents" but not "Shared Documents". An
                                    // empty or null name selects the first document library.
                                    if (string.IsNullOrEmpty(sDocumentLibrary) || oList.Title.Replace(" ", "%20") == sDocumentLibrary)
                                    {
                                        listItems = oList;
                                        break;
                                    }
                                }
                            }
                        }
                    };
                }
                // The returned SPList belongs to the SPSite opened inside the delegate, so later
                // calls on it keep the elevated context.
                SP.SPSecurity.RunWithElevatedPrivileges(runElevated);
            }
            catch (Exception ex)
            {
                // After an exception, listItems stays null unless a library was already matched
                // before the failure.
                resultado = ex.Message;
            }
            // On success the last trace entry is an empty string. After a failure it is the
            // exception message.
            lstDebug.Add(resultado);
            lstMessage = lstDebug;
            return listItems;
        }

        // Retrieve a table containing files in a specified folder
        public static System.Data.DataTable GetFiles(string sUrl, string sLibrary)
        {
            // An empty or null sUrl returns null without opening anything.
            System.Data.DataTable oFiles = null;

            if (!String.IsNullOrEmpty(sUrl))
            {
                using (SP.SPSite site = new SP.SPSite(sUrl))
                {
                    using (SP.SPWeb web = site.OpenWeb())
                    {
                        // Lists[sLibrary] looks the list up by title, and GetDataTable turns its
                        // items into rows. This runs as the caller without elevation, and
                        // exceptions are not caught here.
                        oFiles = web.Lists[sLibrary].Items.GetDataTable();
                    }
                }
            }

            return oFiles;
        }

        // Retrieve a table containint site cllections
        public static System.Data.DataTable GetSitesCollection(string sSiteURL, string sListName)
        {
            // The table starts out empty, so any failure below returns an empty table instead of
            // null.
            System.Data.DataTable oSites = new System.Data.DataTable();
            try
            {
                using (SP.SPSite site = new SP.SPSite(sSiteURL))
                {
                    using (SP.SPWeb web = site.OpenWeb())
                    {
                        oSites = web.Lists[sListName].Items.GetDataTable();
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return oSites;
        }

        public static List<string> GetWebFromUrl(System.Uri folderUri)
        {
            List<string> lstDebug = new List<string>();
            try
            {
                string webDirectory = folderUri.LocalPath; // substring of folder url after hostname and slash (http://hostname/)
                SP.SPWeb spClientWeb = null;
                // The SPSite constructor resolves the site collection that contains the URL, even
                // when the URL points below a web.
                SP.SPSite siteSpClient = new SP.SPSite(folderUri.ToString());

                lstDebug.Add("Root: " + folderUri.ToString());
                // Walks up the path one segment at a time until OpenWeb resolves a real web.
                while (spClientWeb == null)
                {
                    try
                    {
                        // Reading ID forces the web to load, so a path that is not a web raises
                        // FileNotFoundException here and is handled by trimming the path.
                        spClientWeb = siteSpClient.OpenWeb(webDirectory);
                        int id = spClientWeb.ID; // check access to this
                        lstDebug.Add(webDirectory);
                    }
                    catch (System.IO.FileNotFoundException ex)
                    {
                        spClientWeb = null;
                        // Drops the last segment. For example, "/sites/a/Docs/Folder" becomes
                        // "/sites/a/Docs" and then "/sites/a". A path with no "/" left gives
                        // LastIndexOf -1, so Substring throws and the outer catch records the
                        // error.
                        webDirectory = webDirectory.Substring(0, webDirectory.LastIndexOf("/"));
                    }
                }
                if (spClientWeb != null)
                {
                    // Check if site has subsites
                    lstDebug.Add("Subs...");
                    // Lists only the direct subsites of the resolved web, one URL per entry.
                    foreach (SP.SPWeb web in spClientWeb.Webs)
                    {
                        lstDebug.Add(web.Url);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are appended to the trace instead of thrown, so the caller always
                // receives the list.
                lstDebug.Add("Error retrieving web for " + folderUri + ":" + ex.Message);
            }
            return lstDebug;
        }

        /// <summary>
        /// Updates the site's title.
        /// </summary>
        /// <param name="sSiteURL">The SSite URL.</param>
        /// <param name="sTitle">The STitle.</param>
        /// <returns></returns>
        public static string UpdateSiteTitle(string sSiteURL, string sTitle)
        {
            string resultado = string.Empty;

            return resultado;
        }

        /// <summary>
        /// Moves the file.
        /// </summary>
        /// <param name="sFileName">Name of the file.</param>
        /// <param name="sSourceSite">The source site.</param>
        /// <param name="sDestSite">The destination site.</param>
        /// <param name="DocumentLibrary">The document library.</param>
        /// <returns></returns>
        public static string MoveFile(string sFileName, string sSourceSite, string sDestSite, string DocumentLibrary, out string sNewSiteFolder, out byte[] binFile)
        {
            SP.SPSecurity.CodeToRunElevated runElevated = null;

            string resultado = string.Empty;
            // sNewSite and bin are captured by the delegate and copied into the out parameters
            // after it returns. If no file matches, they stay as "" and null.
            string sNewSite = "";
            byte[] bin = null;

            try
            {
                if (runElevated == null)
                {
                    runElevated = delegate()
                    {
                        using (SP.SPWeb sourceWeb = new SP.SPSite(sSourceSite + "/" + DocumentLibrary).OpenWeb())
                        {
                            resultado += "Source URL: " + sourceWeb.Url + Environment.NewLine;

                            // GetFolder with the library URL returns the library's root folder.
                            // Its Name is then used as a list title, so the lookup works only when
                            // the library's folder name equals its title.
                            SP.SPFolder spoFolder = sourceWeb.GetFolder(sSourceSite + "/" + DocumentLibrary);
                            SP.SPDocumentLibrary spoDocuments = (SP.SPDocumentLibrary)sourceWeb.Lists[spoFolder.Name];

                            using (SP.SPWeb DestinationWeb = new SP.SPSite(sDestSite + "/" + DocumentLibrary).OpenWeb())
                            {
                                resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Destination URL: " + DestinationWeb.Url + Environment.NewLine;
                                resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Ficheiro a mover: " + sFileName + Environment.NewLine;
                                // Only files directly in the library's root folder are examined,
                                // not files in subfolders. A file matches when its name without
                                // the last extension equals sFileName, or when its full name does.
                                // For example, "Report.docx" matches both "Report" and
                                // "Report.docx".
                                foreach (SP.SPFile oFile in spoDocuments.RootFolder.Files)
                                {
                                    //Verifica se é o ficheiro que pretende copiar
                                    if (((oFile.Name.Contains("."))
                                        && (oFile.Name.Substring(0, oFile.Name.LastIndexOf('.')) == sFileName))
                                        || (oFile.Name == sFileName))
                                    {
                                        // oFile.Url is relative to the source web, so the copy
                                        // lands at the same relative path in the destination web
                                        // and overwrites any existing file there. The file content
                                        // is read once for the upload and read again to fill
                                        // binFile.
                                        DestinationWeb.Files.Add(oFile.Url, oFile.OpenBinary(), true);
                                        bin = oFile.OpenBinary();
                                        oFile.Update();
                                        // The new path is recorded before the check below, so
                                        // sNewSiteFolder is set even when the copy cannot be
                                        // confirmed.
                                        sNewSite = DestinationWeb.Url + "/" + DocumentLibrary + "/" + oFile.Name;

                                        // The source file is deleted only after the copy is
                                        // confirmed to exist at the destination. If the copy did
                                        // not arrive, the original stays in place.
                                        if (DestinationWeb.GetFile(DestinationWeb.Url + "/" + DocumentLibrary + "/" + oFile.Name).Exists)
                                        {
                                            oFile.Delete();
                                            oFile.Update();
                                            resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Document was successfully moved" + Environment.NewLine;
                                            // Stops after the first matching file, so at most one
                                            // file is moved per call.
                                            break;
                                        }
                                        else
                                        {
                                            resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Document wasn't successfully moved" + Environment.NewLine;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    };
                }

                SP.SPSecurity.RunWithElevatedPrivileges(runElevated);
            }
            catch (Exception ex)
            {
                // The error is appended to the trace instead of replacing it, which keeps the
                // steps completed before the failure.
                resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | ERRO: SiteUtil.MoveFile():" + ex.Message;
            }

            // The out parameters are assigned here rather than inside the delegate, because an
            // anonymous method cannot use out parameters.
            sNewSiteFolder = sNewSite;
            binFile = bin;

            return resultado;
        }

        /// <summary>
        /// Converts the URL to binary.
        /// </summary>
        /// <param name="sFileName">Name of the file.</param>
        /// <param name="sSite">The s site.</param>
        /// <param name="DocumentLibrary">The document library.</param>
        /// <param name="binFile">The bin file.</param>
        public static string ConvertUrlToBinary(string sFileName, string sSite, string DocumentLibrary, out byte[] binFile)
        {
            SP.SPSecurity.CodeToRunElevated runElevated = null;

            string resultado = string.Empty;
            byte[] bin = null;

            try
            {
                // Marks the start of this trace. A matching END marker is always appended, even
                // after an error.
                resultado += "=== BEGIN: Get Binary of File ===" + System.Environment.NewLine;

                if (runElevated == null)
                {
                    runElevated = delegate()
                    {
                        // Opens the web that contains the library URL, as MoveFile does. The
                        // library folder's Name is then used as the list title.
                        using (SP.SPWeb ParentWeb = new SP.SPSite(sSite + "/" + DocumentLibrary).OpenWeb())
                        {
                            resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | URL: " + ParentWeb.Url + Environment.NewLine;
                            SP.SPFolder spoFolder = ParentWeb.GetFolder(sSite + "/" + DocumentLibrary);
                            SP.SPDocumentLibrary spoDocuments = (SP.SPDocumentLibrary)ParentWeb.Lists[spoFolder.Name];
                            resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | File: " + sFileName + Environment.NewLine;
                            // There is no break, so every matching file overwrites bin and the
                            // last match in enumeration order is returned. For example, with
                            // "Report.docx" and "Report.pdf" in the folder, sFileName "Report"
                            // returns the content of whichever file comes later.
                            foreach (SP.SPFile oFile in spoDocuments.RootFolder.Files)
                            {
                                // The name before the last dot must equal sFileName. Names without
                                // a dot are handled by the exact-name branch that follows.
                                if ((oFile.Name.Contains("."))
                                    && (oFile.Name.Substring(0, oFile.Name.LastIndexOf('.')) == sFileName))
                                {
                                    bin = oFile.OpenBinary();
                                    resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Binary Length: " + bin.Length + Environment.NewLine;
                                }
                                else if (oFile.Name == sFileName)
                                {
                                    // An exact full-name match also covers names that have no
                                    // extension.
                                    bin = oFile.OpenBinary();
                                    resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Binary Length: " + bin.Length + Environment.NewLine;
                                }
                                else if (oFile.Name == "RE SRepresentada EXAMPLE FIRST COMPANY; MRepresentada EXAMPLE SECOND COMPANY; Processos Judicias 000000000XXXX.msg")
                                {
                                    bin = oFile.OpenBinary();
                                    resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | Binary Length: " + bin.Length + Environment.NewLine;
                                }
                            }
                        }
                    };
                }

                SP.SPSecurity.RunWithElevatedPrivileges(runElevated);
            }
            catch (Exception ex)
            {
                // The error is appended, so the file URL and name logged before the failure stay
                // in the returned text.
                resultado += System.DateTime.Now.ToString("HH:mm:ss") + " | ERROR: SiteUtil.ConvertUrlToBinary():" + ex.Message + Environment.NewLine;
            }

            resultado += "=== END: Get Binary of File ===" + Environment.NewLine;

            // binFile is null when no file matched or when the failure happened before any file
            // was read.
            binFile = bin;

            return resultado;
        }

        /// <summary>
        /// Adds the new field.
        /// </summary>
        /// <param name="sSiteUrl">The s site server.</param>
        /// <param name="sDocumentLibraryPageURL">The s document library page URL.</param>
        /// <param name="oFieldNew">The o field new.</param>
        /// <param name="sResultMessage">The result message.</param>
        public static bool AddNewField(string sSiteUrl, string sDocumentLibraryPageURL, objSPSField oFieldNew, out string sResultMessage)
        {
            // The method returns false only on a type parse failure or an exception. Every other
            // path reaches the success assignment.
            bool bAdd = false;

            sResultMessage = string.Empty;

            SP.SPFieldType tpNewField = SP.SPFieldType.Text;
            try
            {
                // Enum.Parse is case-sensitive here. "Text" parses, "text" throws
                // ArgumentException, and a null type throws ArgumentNullException. Numeric strings
                // such as "2" also parse.
                tpNewField = (SP.SPFieldType)Enum.Parse(typeof(SP.SPFieldType), oFieldNew.SPFieldType);
            }
            catch (Exception ex)
            {
                sResultMessage = "ERRO: Ao obter o SPFieldType: " + ex.Message;
            }

            // A type parse failure returns false with the message set, before any site is opened.
            if (!string.IsNullOrEmpty(sResultMessage))
            {
                return bAdd;
            }

            try
            {
                // From here on, sResultMessage records the current step. If an exception occurs,
                // the catch prefixes the error with the last step reached.
                sResultMessage = "Tenta aceder ao site";

                // This method does not run under elevation, so every change is made with the
                // caller's own permissions.
                using (SP.SPSite oSite = new SP.SPSite(sSiteUrl))
                {
                    oSite.AllowUnsafeUpdates = true;

                    sResultMessage = "Tenta a abrir o site";

                    using (SP.SPWeb web = oSite.OpenWeb())
                    {
                        // Unsafe updates are enabled on both the site and the web. They are turned
                        // back off only when the steps finish without an exception.
                        web.AllowUnsafeUpdates = true;

                        sResultMessage = "Tentar obter a lista";
                        // GetListFromUrl takes the URL of a page in the list, for example
                        // ".../Docs/Forms/AllItems.aspx".
                        SP.SPList list = web.GetListFromUrl(sDocumentLibraryPageURL);

                        //Verifica se o campo efectivamente existe
                        if (list.Fields.ContainsField(oFieldNew.Name) == false)
                        {
                            //Cria o novo campo em função o tipo
                            SP.SPField newField = null;
                            // Only the Text type builds a field. For any other type, newField
                            // stays null and the message names that type.
                            switch (tpNewField)
                            {
                                case SP.SPFieldType.Text:
                                    sResultMessage = "Vai criar um novo campo do tipo SPFieldType.Text";
                                    //Tipo Text
                                    SP.SPFieldText oTextField = (SP.SPFieldText)list.Fields.CreateNewField(SP.SPFieldType.Text.ToString(), oFieldNew.Name);
                                    // The text-specific properties MaxLength and ReadOnlyField are
                                    // copied from the request before the field is added.
                                    oTextField.MaxLength = oFieldNew.MaxLength;
                                    oTextField.ReadOnlyField = oFieldNew.ReadOnlyField;
                                    newField = oTextField;
                                    break;
                                default:
                                    sResultMessage = "Ainda não está implementada a adição de campos do tipo " + tpNewField.ToString();
                                    break;
                            }

                            //Verifica se foi possivel criar um novo campo
                            if (newField != null)
                            {
                                //Configura as propriedades do novo campo
                                sResultMessage = "Configura as propriedades do novo campo";
                                newField.Description = oFieldNew.Description;
                                newField.Hidden = oFieldNew.Hidden;
                                newField.Required = oFieldNew.Required;
                                newField.ShowInEditForm = oFieldNew.ShowInEditForm;
                                // Title is set to DisplayName so that the view step below can find
                                // this field by its display name.
                                newField.Title = oFieldNew.DisplayName;

                                //Adiciona o novo campo à lista
                                sResultMessage = "Adiciona novo campo à lista";
                                // The field is created under oFieldNew.Name. list.Update then
                                // saves the list's new schema.
                                list.Fields.Add(newField);
                                sResultMessage = "Faz Update da lista";
                                list.Update();
                            }
                        }

                        // Adiciona o campo à DefaultView
                        if (oFieldNew.AddToDefaultView == true)
                        {
                            // The view step runs even when the field already existed, so calling
                            // again with AddToDefaultView set can add an existing column to the
                            // default view.
                            SP.SPView defaultView = list.DefaultView;
                            sResultMessage = "Verifica se campo faz parte da DefaultView";
                            // The check uses the display name. A field that is already in the view
                            // is left alone, so repeated calls do not add it twice.
                            if (defaultView != null && defaultView.ViewFields.Exists(oFieldNew.DisplayName) == false)
                            {
                                //Adiciona campo à DefaultView
                                sResultMessage = "Adiciona campo à DefaultView";
                                // The field collection indexer looks the field up by display name,
                                // which is why Title was set to DisplayName above.
                                defaultView.ViewFields.Add(list.Fields[oFieldNew.DisplayName]);
                                sResultMessage = "Faz Update à DefaultView";
                                defaultView.Update();
                            }
                        }

                        web.AllowUnsafeUpdates = false;
                    }
                    oSite.AllowUnsafeUpdates = false;
                }

                // On success the message is cleared, so an empty message together with true means
                // the steps finished.
                bAdd = true;
                sResultMessage = string.Empty;
            }
            catch (Exception ex)
            {
                // The message has the form "ERRO: " plus the last step reached, followed by the
                // exception text.
                sResultMessage = "ERRO: " + sResultMessage + ": " + ex.Message;
            }

            return bAdd;
        }

        /// <summary>
        /// Processes the same items as FixFieldDefaultValue, using a fixed cutoff date. It also
        /// logs the library details and the details of each item it changes, and it does save those
        /// changes.
        /// </summary>
        public static List<string> FixFieldDefaultValue_Teste(string sSiteUrl, string sDocumentLibrary)
        {
            SP.SPSecurity.CodeToRunElevated runElevated = null;

            List<string> lst = new List<string>();

            string resultado = "";
            // Items created before this fixed cutoff are skipped.
            DateTime dtReleaseDate = new DateTime(2013, 5, 1);

            try
            {
                if (runElevated == null)
                {
                    runElevated = delegate()
                    {
                        lst.Add("In RunWithElevatedPrivileges");
                        lst.Add(sSiteUrl);

                        using (SP.SPSite oSPSite = new SP.SPSite(sSiteUrl))
                        {
                            lst.Add("In new SPSite(sSiteServer)");
                            using (SP.SPWeb ParentWeb = oSPSite.OpenWeb())
                            {
                                lst.Add(ParentWeb.Url);

                                foreach (SP.SPList oList in ParentWeb.GetListsOfType(SP.SPBaseType.DocumentLibrary))
                                {
                                    lst.Add("ID: " + oList.ID.ToString());
                                    lst.Add("Description: " + oList.Description);
                                    lst.Add("ItemCount: " + oList.ItemCount.ToString());
                                    lst.Add("Title: " + oList.Title);
                                    // Libraries are matched the same way as in
                                    // GetFilesCollectionInSite, so an empty name selects the first
                                    // document library.
                                    if (string.IsNullOrEmpty(sDocumentLibrary) || oList.Title.Replace(" ", "%20") == sDocumentLibrary)
                                    {
                                        foreach (SP.SPListItem item in oList.Items)
                                        {
                                            // Each item has its own try block, so a failure is
                                            // logged and the loop goes on to the next item.
                                            try
                                            {
                                                string sFileType = string.Empty;
                                                string sCreationDate = string.Empty;
                                                DateTime dtCreationDate = DateTime.MinValue;
                                                string sField = string.Empty;
                                                string sValue = string.Empty;
                                                bool bFix = false;

                                                // File_x0020_Type is the internal name of the File
                                                // Type column, where _x0020_ encodes a space.
                                                sField = "File_x0020_Type";
                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sFileType = item[sField].ToString();
                                                }
                                                // The check is case-insensitive because the type is
                                                // upper-cased first. For example, "docx" becomes
                                                // "DOCX" and is kept, while "pdf" or an empty type
                                                // skips the item.
                                                if (string.IsNullOrEmpty(sFileType)
                                                    || (!sFileType.ToUpper().EndsWith("DOC")
                                                    && !sFileType.ToUpper().EndsWith("DOCX")
                                                    && !sFileType.ToUpper().EndsWith("XLS")
                                                    && !sFileType.ToUpper().EndsWith("XLSX"))
                                                    )
                                                    continue;
                                                sFileType = sField + ": >" + sFileType + "<";

                                                sField = "Created";
                                                // When the Created field is absent, dtCreationDate
                                                // stays DateTime.MinValue, so the cutoff test below
                                                // skips the item. A value that cannot be parsed also
                                                // skips it.
                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sCreationDate = item[sField].ToString();
                                                    // TryParse uses the current culture, so the format
                                                    // produced by ToString() can be read back on the
                                                    // same thread.
                                                    if (!DateTime.TryParse(sCreationDate, out dtCreationDate))
                                                        continue;
                                                }
                                                if (dtCreationDate < dtReleaseDate)
                                                    continue;

                                                sCreationDate = sField + ": >" + sCreationDate + "< - " + dtCreationDate.ToLongDateString();

                                                lst.Add("++++++++++++++++++++++++++++++++++++++++++++++++");
                                                // Each property read has its own try block, so one
                                                // failing read does not stop the rest of the item
                                                // from being logged.
                                                try { lst.Add("DisplayName: " + item.DisplayName); }
                                                catch { }
                                                try { lst.Add("ID: " + item.ID.ToString()); }
                                                catch { }
                                                try { lst.Add("Name: " + item.Name); }
                                                catch { }
                                                try { lst.Add("Title: " + item.Title); }
                                                catch { }
                                                lst.Add(sFileType);
                                                lst.Add(sCreationDate);

                                                // The Portuguese column name is tried first, with
                                                // the English name as a fallback. The same order is
                                                // used for classification below.
                                                sField = "Categoria";
                                                if (!item.Fields.ContainsField(sField))
                                                {
                                                    sField = "Category";
                                                }

                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sValue = item[sField].ToString();
                                                    lst.Add(sField + ": >" + sValue + "<");

                                                    // Only a value of exactly one space counts as
                                                    // needing a fix. Values of "" or two spaces are left
                                                    // alone.
                                                    if (sValue == " ")
                                                    {
                                                        lst.Add("   >> CAMPO PARA CORRIGIR <<");
                                                        // The value is set to an empty string in memory. It
                                                        // is saved only by the single Update call below.
                                                        item[sField] = string.Empty;
                                                        bFix = true;
                                                    }
                                                }

                                                sField = "Classificação";
                                                if (!item.Fields.ContainsField(sField))
                                                {
                                                    sField = "Classification";
                                                }
                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sValue = item[sField].ToString();
                                                    lst.Add(sField + ": >" + sValue + "<");
                                                    if (sValue == " ")
                                                    {
                                                        lst.Add("   >> CAMPO PARA CORRIGIR <<");
                                                        item[sField] = string.Empty;
                                                        bFix = true;
                                                    }
                                                }

                                                //Verifica se algum dos campos necessita correção, caso sim, faz Update
                                                if (bFix == true)
                                                {
                                                    lst.Add("Manda fazer update ao ITEM");
                                                    // A single Update saves both cleared fields
                                                    // together, so an item is written at most once per
                                                    // run.
                                                    item.Update();
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                lst.Add("Erro ao actualizar item na lista: " + ex.Message);
                                            }
                                        }
                                        // Only the first matching library is processed.
                                        break;
                                    }
                                }
                            }
                        }
                    };
                }


                SP.SPSecurity.RunWithElevatedPrivileges(runElevated);
            }
            catch (Exception ex)
            {
                resultado = ex.Message;
            }

            // On success the last entry is an empty string. Otherwise it is the error message from
            // the elevated call.
            lst.Add(resultado);

            return lst;
        }

        /// <summary>
        /// Clears category and classification values that are a single space on Word and Excel
        /// files created on or after a cutoff date. It returns a short log with a summary count for
        /// the matching library.
        /// </summary>
        public static List<string> FixFieldDefaultValue(string sSiteUrl, string sDocumentLibrary, DateTime dtFixStart)
        {
            SP.SPSecurity.CodeToRunElevated runElevated = null;

            List<string> lst = new List<string>();
            int iFixRequire = 0;
            int iFileFixed = 0;

            // Any dtFixStart later than DateTime.MinValue replaces the fixed cutoff. For example,
            // passing default(DateTime) keeps the fixed cutoff, while passing a date uses that
            // date.
            DateTime dtReleaseDate = new DateTime(2013, 7, 1);
            if (dtFixStart > DateTime.MinValue)
                dtReleaseDate = dtFixStart;

            try
            {
                if (runElevated == null)
                {
                    runElevated = delegate()
                    {
                        using (SP.SPSite oSPSite = new SP.SPSite(sSiteUrl))
                        {
                            using (SP.SPWeb ParentWeb = oSPSite.OpenWeb())
                            {
                                lst.Add(" ");
                                lst.Add("Site: " + ParentWeb.Url);

                                foreach (SP.SPList oList in ParentWeb.GetListsOfType(SP.SPBaseType.DocumentLibrary))
                                {
                                    if (string.IsNullOrEmpty(sDocumentLibrary) || oList.Title.Replace(" ", "%20") == sDocumentLibrary)
                                    {
                                        lst.Add("    Total itens: " + oList.ItemCount.ToString());
                                        // The counters are reset for each matching library.
                                        // Because of the break below, only one library is ever
                                        // counted.
                                        iFixRequire = 0;
                                        iFileFixed = 0;

                                        foreach (SP.SPListItem item in oList.Items)
                                        {
                                            try
                                            {
                                                string sFileType = string.Empty;
                                                string sCreationDate = string.Empty;
                                                DateTime dtCreationDate = DateTime.MinValue;
                                                string sField = string.Empty;
                                                string sValue = string.Empty;
                                                bool bFix = false;

                                                sField = "File_x0020_Type";
                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sFileType = item[sField].ToString();
                                                }
                                                // Same filter as the test version: only file types
                                                // ending in DOC, DOCX, XLS or XLSX, in any case, go
                                                // further.
                                                if (string.IsNullOrEmpty(sFileType)
                                                    || (!sFileType.ToUpper().EndsWith("DOC")
                                                    && !sFileType.ToUpper().EndsWith("DOCX")
                                                    && !sFileType.ToUpper().EndsWith("XLS")
                                                    && !sFileType.ToUpper().EndsWith("XLSX"))
                                                    )
                                                    continue;

                                                sField = "Created";
                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sCreationDate = item[sField].ToString();
                                                    if (!DateTime.TryParse(sCreationDate, out dtCreationDate))
                                                        continue;
                                                }
                                                // Items created before the cutoff, and items whose
                                                // Created value is missing, stay at MinValue and are
                                                // skipped.
                                                if (dtCreationDate < dtReleaseDate)
                                                    continue;

                                                sField = "Categoria";
                                                if (!item.Fields.ContainsField(sField))
                                                {
                                                    sField = "Category";
                                                }

                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sValue = item[sField].ToString();
                                                    if (sValue == " ")
                                                    {
                                                        item[sField] = string.Empty;
                                                        bFix = true;
                                                    }
                                                }

                                                sField = "Classificação";
                                                if (!item.Fields.ContainsField(sField))
                                                {
                                                    sField = "Classification";
                                                }
                                                if (item.Fields.ContainsField(sField) == true && item[sField] != null)
                                                {
                                                    sValue = item[sField].ToString();
                                                    if (sValue == " ")
                                                    {
                                                        item[sField] = string.Empty;
                                                        bFix = true;
                                                    }
                                                }

                                                //Verifica se algum dos campos necessita correção, caso sim, faz Update
                                                if (bFix == true)
                                                {
                                                    // iFixRequire is counted before Update and
                                                    // iFileFixed after it. For example, if 5 items need
                                                    // a fix and 2 Update calls throw, the summary reads
                                                    // 5 and 3.
                                                    iFixRequire++;
                                                    // sValue holds the value read last. That is the
                                                    // classification value when that column was read,
                                                    // otherwise the category value of one space.
                                                    try { lst.Add("    Corrige ficheiro: " + sValue); }
                                                    catch { }
                                                    item.Update();
                                                    iFileFixed++;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                lst.Add("    Erro ao actualizar item na lista: " + ex.Message);
                                            }
                                        }

                                        // The summary line is written even when no item needed a
                                        // fix, in which case both counts are 0.
                                        lst.Add("    Ficheiros a corrigir: " + iFixRequire.ToString() + " - Corrigidos: " + iFileFixed.ToString());
                                        break;
                                    }
                                }
                            }
                        }
                    };
                }

                SP.SPSecurity.RunWithElevatedPrivileges(runElevated);
            }
            catch (Exception ex)
            {
                // Errors outside the per-item handlers are appended to the log, which is returned
                // as usual.
                lst.Add(" ERRO ao corrigir campos: " + ex.Message);
            }

            return lst;
        }
    }
}
