/*
 * Builds a map from file extensions registered under HKEY_CLASSES_ROOT to icon locations, and
 * checks the registry for Acrobat Reader. For each dot-prefixed subkey, the extension's default
 * value names a file type key whose DefaultIcon value becomes the entry. When that value is absent
 * or ends in %1, only text, HTML and PDF extensions get a program path instead. Those paths are
 * found up front, from SearchPath for notepad.exe and from the htmlfile and acrobat open commands,
 * with fixed file names when nothing is found.
 */
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System;
using Microsoft.Win32;
using System.Resources;

namespace OBROTRA.Util
{
    /// <summary>
    /// 文件后缀名和对应的图标集合.
    /// </summary>
    public class RegisteredFileType
    {
        /// <summary>
        /// 创建对象实例.
        /// </summary>
        public RegisteredFileType()
        {
        }

        /// <summary>
        /// 获得文件类型和图标.
        /// </summary>
        /// <returns>Hashtable（Key=文件扩展名,Value=图标位置）.</returns>
        public Hashtable GetFileTypeAndIcon()
        {
            // Keys are lowercased extensions and values are icon or program paths; the table is
            // returned even when only partly filled.
            Hashtable ht = new Hashtable();

            // Any exception in this block is swallowed by the empty catch, so a failure partway
            // through the scan returns the entries added before it.
            try
            {
                // 没有和系统内的软件注册关联的文件后缀名
                List<string> HaveNoRegedSoftExt = new List<string>(new string[] { ".txt", ".ini", ".log", ".dat" });
                // HTML文件后缀名
                List<string> HtmlSoftExt = new List<string>(new string[] { ".htm", ".html", ".mht" });

                // PDF文件后缀名
                const string strOtherIconFile = ".pdf";
                // 接收Notepad的路径
                StringBuilder sbStrFilePath = new StringBuilder(255);
                //获取Notepate文件
                SearchPath(null, "notepad.exe", string.Empty, 255, sbStrFilePath, null);
                // SearchPath writes into the 255-character buffer only when it finds notepad.exe
                // on the search path; an empty buffer means nothing was found, and the bare file
                // name is used instead.
                if (string.IsNullOrEmpty(sbStrFilePath.ToString()))
                    sbStrFilePath.Append("notepad.exe");

                RegistryKey rkRoot = Registry.ClassesRoot;
                ////获得Root下面的节点
                string[] firstFileExt = rkRoot.GetSubKeyNames();

                //获取HTML打开软件默认是IE
                RegistryKey rkHtmlDefaultSoftPath = rkRoot.OpenSubKey(@"htmlfile\shell\open\command");
                // If htmlfile\shell\open\command is missing, rkHtmlDefaultSoftPath is null and
                // the default below is used.
                object Value = rkHtmlDefaultSoftPath != null ? rkHtmlDefaultSoftPath.GetValue("") : null;
                string strHtmlDefaultSoftPath;
                if (Value != null)
                {
                    // The command line is cut down to the program path: quotes and the %1 and *1
                    // placeholders are removed, then everything from the first " -" or " /" is
                    // dropped. For example, "C:\Apps\viewer.exe" -nohome "%1" loses its quotes and
                    // %1, then is cut at " -", leaving C:\Apps\viewer.exe.
                    strHtmlDefaultSoftPath = Value.ToString().Replace("\"", "");
                    strHtmlDefaultSoftPath = strHtmlDefaultSoftPath.Replace("*1", "");
                    strHtmlDefaultSoftPath = strHtmlDefaultSoftPath.Replace("%1", "");
                    if (strHtmlDefaultSoftPath.Contains(" -"))
                    {
                        strHtmlDefaultSoftPath = strHtmlDefaultSoftPath.Substring(
                            0, strHtmlDefaultSoftPath.IndexOf(" -"));
                    }
                    if (strHtmlDefaultSoftPath.Contains(" /"))
                    {
                        strHtmlDefaultSoftPath = strHtmlDefaultSoftPath.Substring(
                            0, strHtmlDefaultSoftPath.IndexOf(" /"));
                    }
                }
                else
                {
                    // Used when the htmlfile open command is missing or has no default value.
                    strHtmlDefaultSoftPath = "iexplore.exe";
                }
                if (rkHtmlDefaultSoftPath != null)
                    rkHtmlDefaultSoftPath.Close();
                rkHtmlDefaultSoftPath = null;

                //Adobe Acrobate Reader的路径
                RegistryKey rkAcrobateReader = rkRoot.OpenSubKey(@"acrobat\shell\open\command");
                object objAcrobate = rkAcrobateReader != null ? rkAcrobateReader.GetValue("") : null;
                string strAcrobateReaderPath;
                if (objAcrobate != null)
                {
                    // Same cleanup as for the HTML command: quotes and placeholders removed, then
                    // the text cut at the first switch.
                    strAcrobateReaderPath = objAcrobate.ToString().Replace("\"", "");
                    strAcrobateReaderPath = strAcrobateReaderPath.Replace("*1", "");
                    strAcrobateReaderPath = strAcrobateReaderPath.Replace("%1", "");
                    if (strAcrobateReaderPath.Contains(" -"))
                    {
                        strAcrobateReaderPath = strAcrobateReaderPath.Substring(
                            0, strAcrobateReaderPath.IndexOf(" -"));
                    }
                    if (strAcrobateReaderPath.Contains(" /"))
                    {
                        strAcrobateReaderPath = strAcrobateReaderPath.Substring(
                            0, strAcrobateReaderPath.IndexOf(" /"));
                    }
                }
                else
                {
                    // Used when the acrobat open command is missing or has no default value.
                    strAcrobateReaderPath = "AcroRd32.exe";
                }
                if (rkAcrobateReader != null)
                    rkAcrobateReader.Close();
                rkAcrobateReader = null;

                // 遍历所有的文件类型.
                foreach (string strTemp in firstFileExt)
                {
                    if (string.IsNullOrEmpty(strTemp))
                        continue;

                    // 点开始的才是有用的文件类型.
                    int intPosition = strTemp.IndexOf(".");

                    // IndexOf returns 0 only when the name starts with a dot, so type names (-1)
                    // and names with a dot further in (greater than 0) are skipped.
                    if (intPosition != 0)
                        continue;

                    RegistryKey rkfileType = rkRoot.OpenSubKey(strTemp);

                    if (rkfileType == null)
                        continue;

                    // The extension key's default value names the file type key whose DefaultIcon
                    // subkey holds the icon; an extension without that value gets no entry at all,
                    // not even a fallback.
                    object objFileType = rkfileType.GetValue("");

                    if (objFileType == null)
                        continue;

                    // 文件类型
                    string strFileType = objFileType.ToString();
                    // 图标
                    string strDefaultIcon = strFileType + "\\DefaultIcon";
                    // rk doubles as a flag: it stays non-null only when a usable DefaultIcon value
                    // was added, and is null whenever the fallback below should be tried.
                    RegistryKey rk = rkRoot.OpenSubKey(strDefaultIcon);
                    if (rk != null)
                    {
                        object objIconPath = rk.GetValue("");
                        rk.Close();
                        if (objIconPath != null)
                        {
                            string strIconPath = objIconPath.ToString().Replace("\"", "");
                            // An icon value ending in %1 is treated like a missing one, so the
                            // extension falls back as if no DefaultIcon existed.
                            if (strIconPath.EndsWith("%1"))
                                rk = null;
                            else
                            {
                                ht.Add(strTemp.ToLower(), strIconPath);
                            }
                        }
                        else
                            rk = null;
                    }

                    // Only the listed extensions get a fallback; the list checks compare the
                    // registry name as written, while the PDF check lowercases it first, so .PDF
                    // matches but .TXT does not.
                    if (rk == null)
                    {
                        if (HaveNoRegedSoftExt.Contains(strTemp))
                        {
                            ht.Add(strTemp.ToLower(), sbStrFilePath.ToString());
                        }
                        else if (HtmlSoftExt.Contains(strTemp))
                        {
                            ht.Add(strTemp.ToLower(), strHtmlDefaultSoftPath);
                        }
                        else if (strOtherIconFile == strTemp.ToLower())
                        {
                            ht.Add(strTemp.ToLower(), strAcrobateReaderPath);
                        }
                    }
                    rkfileType.Close();
                }
                rkRoot.Close();
            }
            catch (Exception ex)
            {
            }

            return ht;
        }
        /// <summary>
        /// 检查机器上是否安装了AcrobatReader
        /// </summary>
        /// <returns></returns>
        public static bool IsAcrobatReaderInstalled()
        {
            // Three checks run in order and any one can set the result; each has its own try, so a
            // failure in one still lets the next run.
            bool IsInstalled = false;
            //检查机器是否支持PDF格式文件
            try
            {
                RegistryKey rkPDFFileExt = Registry.ClassesRoot.OpenSubKey(".pdf");
                // OpenSubKey returns null when .pdf is not registered, and calling ToString on
                // null throws, which the catch turns into no change; an opened key's ToString
                // gives its full name, which is never empty.
                if (!String.IsNullOrEmpty(rkPDFFileExt.ToString()))
                {
                    IsInstalled = true;
                }
            }
            catch { }

            //检查机器是否安装了Acrobat Reader
            try
            {
                RegistryKey rkRoot = Registry.ClassesRoot;
                RegistryKey rkAcrobateReader = rkRoot.OpenSubKey(@"acrobat\shell\open\command");
                if (rkAcrobateReader != null)
                {
                    object objAcrobate = rkAcrobateReader.GetValue("");
                    if (objAcrobate != null)
                    {
                        IsInstalled = true;
                    }
                }
            }
            catch { }

            //通过搜索已安装软件检查机器是否安装了Acrobat Reader
            try
            {
                // The uninstall list is scanned only when neither earlier check succeeded.
                if (!IsInstalled)
                {
                    string RegKeyPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
                    using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(RegKeyPath))
                    {
                        foreach (string skName in rk.GetSubKeyNames())
                        {
                            using (RegistryKey sk = rk.OpenSubKey(skName))
                            {
                                try
                                {
                                    // Only an exact, case-sensitive DisplayName match counts; an
                                    // entry without a DisplayName makes GetValue return null, and
                                    // the exception from ToString is caught so the scan moves on.
                                    if (sk.GetValue("DisplayName").ToString() == "Adobe Acrobat Reader")
                                    {
                                        IsInstalled = true;
                                        break;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
            }
            catch { }

            return IsInstalled;
        }

        /// <summary>
        /// Extracts the icon.
        /// </summary>
        /// <param name="hInst">The h inst.</param>
        /// <param name="lpszExeFileName">Name of the LPSZ exe file.</param>
        /// <param name="nIconIndex">Index of the n icon.</param>
        /// <returns></returns>
        [DllImport("shell32.dll", EntryPoint = "ExtractIconA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern System.IntPtr ExtractIcon(int hInst, string lpszExeFileName, int nIconIndex);
        
        /// <summary>
        /// Searches the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="numBufferChars">The num buffer chars.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="filePart">The file part.</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int SearchPath(
            string path,
            string fileName,
            string extension,
            int numBufferChars,
            System.Text.StringBuilder buffer,
            int[] filePart);
    }
}
