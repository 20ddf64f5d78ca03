/*
 * Uploads byte content into a web document library through the Copy web service and attaches text
 * metadata fields to each item. Callers first fill the shared field list with AddDefaultMetaData
 * or AddFieldInformation, and can then edit an entry with UpdateFieldInformation. UploadFile or
 * CopyFile then rewrites SiteWeb so it sits under SiteServer, builds one destination URL and sends
 * the bytes with those fields. Both return the destination URL on success or an empty string
 * otherwise, with details left in Message. GetCopyService builds the service proxy with either
 * explicit or default credentials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using OBROTRA.SPSUtil.SPSCopyService;
using OBROTRA.Util;

namespace OBROTRA.SPSUtil
{
  public class FileUtil : IDisposable
  {
    public enum EnumSPSFields
    {
      Customer,
      Folder,
      Case,
      FileCategory,
      Classification
    };

    private string sSiteServer = "http://lawfirm";
    private string sSiteWeb = "";
    /// <summary>
    /// Stored URL-encoded (%20 for a space) because it is inserted verbatim into destination URLs.
    /// </summary>
    private string sDocumentLibrary = "Documentos%20Partilhados";

    /// <summary>
    /// Column names that AddDefaultMetaData uses for customer, folder and case; public so callers
    /// can match them to the site's columns.
    /// </summary>
    public string FieldCustomerName = "Cliente";
    public string FieldFolderName = "Dossier";
    public string FieldCaseName = "Processo";

    public string User = string.Empty;
    public string Password = string.Empty;
    public string Domain = string.Empty;

    string sMessage;
    /// <summary>
    /// Metadata sent with every upload; filled by the Add methods, edited by
    /// UpdateFieldInformation, and kept between uploads until replaced.
    /// </summary>
    List<FieldInformation> fieldsInformation;

    public string SiteServer
    {
      get { return sSiteServer; }
      set { sSiteServer = value; }
    }

    public string SiteWeb
    {
      get { return sSiteWeb; }
      set
      {
        sSiteWeb = value;
        // Strips one trailing slash so later joins with "/" don't double it, e.g. "/sites/a/"
        // becomes "/sites/a"; a lone "/" is kept because of the length check.
        if (sSiteWeb.Length > 1 && sSiteWeb.EndsWith(@"/"))
        {
          sSiteWeb = sSiteWeb.Substring(0, sSiteWeb.Length - 1);
        }
      }
    }

    public string DocumentLibrary
    {
      get { return sDocumentLibrary; }
      set { sDocumentLibrary = value; }
    }

    public string Message
    {
      get { return sMessage; }
    }

    /// <summary>
    /// Discards the success flag; an empty title leaves the field list unchanged.
    /// </summary>
    public void AddDefaultMetaData(string sTitulo)
    {
      AddDefaultMetaData(sTitulo, "", "", "");
    }

    /// <summary>
    /// Replaces the whole field list: it clears earlier fields, adds Title, then adds each
    /// non-empty customer, folder or case value under the configurable names; on a missing title it
    /// only sets Message and returns false.
    /// </summary>
    public bool AddDefaultMetaData(string sTitulo, string sCustomer, string sFolder, string sCase)
    {
      bool bRes = false;

      if (sTitulo == null || sTitulo.Length == 0)
      {
        sMessage = "Tem que ter Title";
        bRes = false;
      }
      else
      {
        if (fieldsInformation == null) { fieldsInformation = new List<FieldInformation>(); }
        else { fieldsInformation.Clear(); }

        AddFieldInformation("Title", sTitulo);

        if (sCustomer != null && sCustomer.Length > 0) AddFieldInformation(FieldCustomerName, sCustomer);
        if (sFolder != null && sFolder.Length > 0) AddFieldInformation(FieldFolderName, sFolder);
        if (sCase != null && sCase.Length > 0) AddFieldInformation(FieldCaseName, sCase);

        bRes = true;
      }
      return bRes;
    }

    public void AddFieldInformation(string fieldName, string fieldValue)
    {      
      AddFieldInformation(fieldName, fieldName, fieldValue);
    }

    public void AddFieldInformation(string fieldName, string fieldDisplayName, string fieldValue)
    {      
      // An empty name or value is silently skipped, so empty metadata never reaches the service.
      if (string.IsNullOrEmpty(fieldName) || string.IsNullOrEmpty(fieldValue)) return;

      FieldInformation fiTmp = new FieldInformation();
      fiTmp.Value = fieldValue;
      // Looks up the display name by the key "SPSField_" plus the field name, passing
      // fieldDisplayName as the second argument.
      fiTmp.DisplayName = ResourcesManager.Instance.GetLawfirmString("SPSField_" + fieldName, fieldDisplayName);
      fiTmp.Type = FieldType.Text;
      fiTmp.InternalName = fieldName;

      if (fieldsInformation == null) {
        fieldsInformation = new List<FieldInformation>();       
      }

      fieldsInformation.Add(fiTmp);
    }

    public void UpdateFieldInformation(string fieldName, string fieldValue)
    {
      // The field must already have been added, because Find returns null when no internal name
      // matches and the assignment below would then throw.
      FieldInformation fiTmp = fieldsInformation.Find(
          delegate(FieldInformation ufield)
          {
              return ufield.InternalName == fieldName;
          });
      fiTmp.Value = fieldValue;
    }

    // retorna o url do ficheiro
    public String UploadFile(byte[] fileBytes, string fileName)
    {
      // Only the first failing check is reported, and the result stays empty.
      sMessage = "";
      string sRet = "";
      
      if (fieldsInformation == null || fieldsInformation.Count == 0) {
        sMessage = "Tem que indicar o Título do ficheiro.";
      }
      else if (fileName == null || fileName.Length == 0) {
        sMessage = "Tem que indicar o Nome do ficheiro.";
      }
      else if (fileBytes.Length == 0) {
        sMessage = "O ficheiro esta vazio.";
      }
      else
      {
        string[] copyUrls; string sourceUrl;
        CopyResult[] results;

        Copy copyService = this.GetCopyService();
        
        try
        {
          //caso o ficheiro seja msg, retira os pontos que estejam no nome do ficheiro antes da extensão
          if(fileName.Contains("\\")){
            // Keeps only the part after the last backslash, dropping any Windows directory path.
            fileName = fileName.Substring(fileName.LastIndexOf("\\")+1);
          }
          // For ".msg" names, one dot left just before the extension is removed: "mail..msg" gives
          // the base "mail." whose last dot is at index 4 and whose length is 5, so the name
          // becomes "mail.msg".
          if (fileName.LastIndexOf(".") >= 0 && fileName.Substring(fileName.LastIndexOf(".")) == ".msg")
          {
            string fileNameWithoutExtension = fileName.Substring(0, fileName.LastIndexOf(".msg"));
            int lastPointPosition = fileNameWithoutExtension.LastIndexOf(".");
            if (fileNameWithoutExtension.Length == lastPointPosition + 1)
            {
              fileName = fileNameWithoutExtension.Substring(0, lastPointPosition);
              fileName += ".msg";
            }
          }

          //se o nome do ficheiro for maior que 128, corta-o para 128 mantendo os últimos 4 caracteres
          if (fileName.Length > 128)
          {
            // Removes the surplus characters just before the last four, e.g. a 130-character name
            // loses the 2 characters at index 124, leaving 128 with the extension kept.
            fileName = fileName.Remove(fileName.Length-4 - (fileName.Length-128),fileName.Length-128);
          }

          // Rewrites the sSiteWeb field itself, so the change persists for later calls.
          if (!sSiteWeb.Contains(sSiteServer))
          {
            if (sSiteWeb.StartsWith("http://"))
            {
              int iTmp = 0;
              string stmp = sSiteWeb.Substring(sSiteWeb.IndexOf("http://") + 7);
              if (stmp.IndexOf(".") > 0 && stmp.IndexOf(@"/") > 0 && stmp.IndexOf(".") < stmp.IndexOf(@"/"))
              {
                stmp = stmp.Substring(0, stmp.IndexOf("."));
                if(Int32.TryParse(stmp, out iTmp))
                {
                  // remove o ip
                  sSiteWeb = sSiteWeb.Substring(sSiteWeb.IndexOf("http://") + 7);
                  sSiteWeb = sSiteWeb.Substring(sSiteWeb.IndexOf("/") + 1);
                }
              }
            }
            // Relative paths get SiteServer as a prefix with exactly one slash between them, and
            // trailing slashes are trimmed.
            if (!sSiteWeb.StartsWith("http://"))
            {
              if (sSiteWeb.StartsWith("/"))
              {
                sSiteWeb = (sSiteServer + sSiteWeb).TrimEnd('/');
              }
              else
              {
                sSiteWeb = (sSiteServer + "/" + sSiteWeb).TrimEnd('/');
              }
            }
          }

          // The library is appended only when it is not already a substring of SiteWeb.
          if (string.IsNullOrEmpty(sDocumentLibrary)) {
            copyUrls = new string[] { String.Format("{0}/{1}", sSiteWeb, fileName) };
          }
          else if (sSiteWeb.Contains(sDocumentLibrary)) {
            copyUrls = new string[] { String.Format("{0}/{1}", sSiteWeb, fileName) };
          }
          else {
            copyUrls = new string[] { String.Format("{0}/{1}/{2}", sSiteWeb, sDocumentLibrary, fileName) };
          }

          // A single space is passed as the source URL, so the service receives only the raw
          // bytes.
          sourceUrl = " ";

          // Message holds the target URL first, so an error text follows it; on success it is
          // cleared.
          sMessage = "";
          foreach (string p in copyUrls)
          {
            sMessage += p + " ";
          }

          copyService.CopyIntoItems(sourceUrl, copyUrls, fieldsInformation.ToArray(), fileBytes, out results);                    

          // Only the first result is checked because exactly one destination was sent.
          if (results[0].ErrorCode != CopyErrorCode.Success)
          {
            sMessage += results[0].ErrorMessage;
          }
          else
          {
            sMessage = "";
            sRet = copyUrls[0].ToString();
          }
        }
        catch (Exception ex)
        {
          // The exception text is appended after the URL, and the method still returns "".
          sMessage += ex.Message;
        }
      }
      return sRet;
    }

    private Copy GetCopyService()
    {
      Copy copyService = new Copy();
      // The endpoint is always built from SiteServer, not SiteWeb.
      copyService.Url = sSiteServer + "/_vti_bin/Copy.asmx";

      // Support prior logon code using Default Credentials as a default:
      if (!string.IsNullOrEmpty(this.User))
      {
        #region try to detect domain from user login
        if (string.IsNullOrEmpty(this.Domain) && this.User.Contains("\\"))
        {
          try
          {
            this.Domain = this.User.Split('\\')[0].ToString();
            this.User = User.Split('\\')[1].ToString();
          }
          catch { }
        }
        #endregion

        if (!string.IsNullOrEmpty(this.Domain))
          copyService.Credentials = new System.Net.NetworkCredential(this.User, this.Password, this.Domain);
        else
          copyService.Credentials = new System.Net.NetworkCredential(this.User, this.Password);
      }
      else
      {
        copyService.PreAuthenticate = true;
        copyService.UseDefaultCredentials = true;
      }

      // 600000 ms, which is ten minutes, for large uploads.
      copyService.Timeout = 600000;

      return copyService;
    }

    /// <summary>
    /// Uses the same SiteWeb rewrite and URL building as UploadFile but does no validation or name
    /// cleanup; it passes the caller's source URL and replaces Message instead of appending to it.
    /// The field list must already exist.
    /// </summary>
    public String CopyFile(string sourceFileURL, byte[] fileBytes, string fileName)
    {
      string sRet = "";
      string[] copyUrls;
      CopyResult[] results;

      Copy copyService = this.GetCopyService();

      try
      {
        if(!sSiteWeb.Contains(sSiteServer))
        {
            if (sSiteWeb.StartsWith("http://"))
            {
              int iTmp = 0;
              string stmp = sSiteWeb.Substring(sSiteWeb.IndexOf("http://") + 7);
              if (stmp.IndexOf(".") > 0 && stmp.IndexOf(@"/") > 0 && stmp.IndexOf(".") < stmp.IndexOf(@"/"))
              {
                stmp = stmp.Substring(0, stmp.IndexOf("."));
                if (Int32.TryParse(stmp, out iTmp))
                {
                  // remove o ip
                  sSiteWeb = sSiteWeb.Substring(sSiteWeb.IndexOf("http://") + 7);
                  sSiteWeb = sSiteWeb.Substring(sSiteWeb.IndexOf("/") + 1);
                }
              }
            }
            if (!sSiteWeb.StartsWith("http://"))
            {
              if (sSiteWeb.StartsWith("/"))
              {
                sSiteWeb = (sSiteServer + sSiteWeb).TrimEnd('/');
              }
              else
              {
                sSiteWeb = (sSiteServer + "/" + sSiteWeb).TrimEnd('/');
              }
            }
        }

        if (string.IsNullOrEmpty(sDocumentLibrary)) {
          copyUrls = new string[] { String.Format("{0}/{1}", sSiteWeb, fileName) };
        }
        else if (sSiteWeb.Contains(sDocumentLibrary)) {
          copyUrls = new string[] { String.Format("{0}/{1}", sSiteWeb, fileName) };
        }
        else {
          copyUrls = new string[] { String.Format("{0}/{1}/{2}", sSiteWeb, sDocumentLibrary, fileName) };
        }
        copyService.CopyIntoItems(sourceFileURL, copyUrls, fieldsInformation.ToArray(), fileBytes, out results);

        if (results[0].ErrorCode != CopyErrorCode.Success)
        {
          sMessage = results[0].ErrorMessage;
        }
        else
        {
          sMessage = "";
          sRet = copyUrls[0].ToString();
        }
      }
      catch (Exception ex)
      {
        sMessage = ex.Message;       
      }
      return sRet;
    }

    public static byte[] ReadFile(string filePath)
    {
      byte[] buffer;
      // The stream is closed in the finally block even if reading throws.
      FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
      
      try
      {
        // The file length is cast to int, and the loop repeats because Read may return fewer bytes
        // than asked for, each time reading into the buffer at offset sum.
        int length = (int)fileStream.Length;  // get file length
        buffer = new byte[length];            // create buffer
        int count;                            // actual number of bytes read
        int sum = 0;                          // total number of bytes read

        // read until Read method returns 0 (end of the stream has been reached)
        while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
          sum += count;  // sum is a buffer offset for next reading
      }
      finally
      {
        fileStream.Close();
      }

      return buffer;
    }

    #region IDisposable

    /// <summary>
    /// Dispose(bool) has an empty body, so disposal only suppresses the finalizer, which itself
    /// calls Dispose(false).
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {

    }

    ~FileUtil()
    {
      Dispose(false);
    }

    #endregion

  }
}
