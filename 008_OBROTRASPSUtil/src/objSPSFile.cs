/*
 * Holds one document item's fields as read from a SharePoint list, with PropNames naming the field
 * keys. UserName, FileName and FileExtension are derived from Author, Editor, FileLeafRef and
 * Title on first read and cached in backing fields. Changing those source properties later has no
 * effect on a value already cached unless the matching setter is used to clear or replace it.
 */
using System;

namespace OBROTRA.SPSUtil
{

  public class objSPSFile
  {
    public enum PropNames
    {
      ID,
      ContentType,
      Created,
      Author,
      Modified,
      Editor,
      CheckoutUser,
      FileLeafRef,
      LinkFilenameNoMenu,
      LinkFilename,
      DocIcon,
      FileSizeDisplay,
      Title
    }

    public int ID { get; set; }
    public string ContentType { get; set; }
    public DateTime Created { get; set; }
    public string Author { get; set; }
    public DateTime Modified { get; set; }
    public string Editor { get; set; }
    public string CheckoutUser { get; set; }
    public string FileLeafRef { get; set; }
    public string FileSizeDisplay { get; set; }
    public string Title { get; set; }
    public string DocIcon { get; set; }

    private string userName = string.Empty;
    public string UserName
    {
      get
      {
        // Takes the text after the first '#', e.g. Author "5;#user1" gives "user1". A '#' at the
        // end yields an empty string, so the Editor check below still runs.
        if (string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(Author) && Author.Contains("#") && Author.Length > Author.IndexOf('#'))
        {
          userName = Author.Substring(Author.IndexOf('#') + 1);
        }
        if (string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(Editor) && Editor.Contains("#") && Editor.Length > Editor.IndexOf('#'))
        {
          userName = Editor.Substring(Editor.IndexOf('#') + 1);
        }
        return userName;
      }
      set { userName = value; }
    }

    private string fileName = string.Empty;
    public string FileName
    {
      get
      {
        // Base name is the text before the first dot, e.g. "informe.v2.docx" gives "informe". A
        // leading dot (IndexOf 0) or no dot skips this step.
        if (string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(FileLeafRef) && FileLeafRef.Contains(".") && FileLeafRef.IndexOf('.') > 0)
        {
          fileName = FileLeafRef.Substring(0, FileLeafRef.IndexOf('.'));
        }
        // Falls back to Title, which may be null, so this getter can return null.
        if (string.IsNullOrEmpty(fileName))
        {
          fileName = Title;
        }
        return fileName;
      }
      set { fileName = value; }
    }

    private string fileExtension = string.Empty;
    public string FileExtension
    {
      get
      {
        // The extension is everything after the first dot, so "informe.v2.docx" gives "v2.docx". A
        // trailing dot gives an empty string, which is computed again on every read.
        if (string.IsNullOrEmpty(fileExtension) && !string.IsNullOrEmpty(FileLeafRef) && FileLeafRef.Contains(".") && FileLeafRef.Length > FileLeafRef.IndexOf('.'))
        {
          fileExtension = FileLeafRef.Substring(FileLeafRef.IndexOf('.') + 1);
        }
        return fileExtension;
      }
      set { fileExtension = value; }
    }

    public objSPSFile()
    {
      //Constructor
    }
  }
}
