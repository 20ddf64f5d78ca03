// Stand-in for the SharePoint server object model (Microsoft.SharePoint: SPSite, SPWeb, SPList, ...),
// with only the members that 008 OBROTRA.SPSUtil calls. The real model works inside a SharePoint farm
// on the same machine; there is none here, so opening a site fails as it does on a machine outside a
// farm (FileNotFoundException), and the callers' own error handling takes over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Microsoft.SharePoint
{
    public enum SPBaseType { GenericList = 0, DocumentLibrary = 1 }

    public enum SPFieldType { Invalid, Integer, Text, Note, DateTime, Counter, Choice, Lookup, Boolean, Number, Currency, URL, User }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            secureCode();
        }
    }

    public class SPSite : IDisposable
    {
        public SPSite(string requestUrl)
        {
            throw new FileNotFoundException("No SharePoint farm on this machine holds the site " + requestUrl + ".");
        }

        public bool AllowUnsafeUpdates { get; set; }
        public SPWebTemplateCollection GetWebTemplates(uint lcid) { return new SPWebTemplateCollection(); }
        public SPWebTemplateCollection GetCustomWebTemplates(uint lcid) { return new SPWebTemplateCollection(); }
        public SPWeb OpenWeb() { throw new FileNotFoundException(); }
        public SPWeb OpenWeb(string strUrl) { throw new FileNotFoundException(strUrl); }
        public void Dispose() { }
    }

    public class SPWebTemplate
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public bool IsCustomTemplate { get; set; }
    }

    public class SPWebTemplateCollection : List<SPWebTemplate>
    {
        public SPWebTemplate this[string name] { get { return Find(t => t.Name == name); } }
    }

    public class SPWeb : IDisposable
    {
        public int ID { get; set; }
        public string Url { get; set; }
        public bool AllowUnsafeUpdates { get; set; }
        public SPWebCollection Webs { get; } = new SPWebCollection();
        public SPListCollection Lists { get; } = new SPListCollection();
        public SPFileCollection Files { get; } = new SPFileCollection();
        public SPListCollection GetListsOfType(SPBaseType baseType) { return Lists; }
        public SPList GetListFromUrl(string pageUrl) { throw new FileNotFoundException(pageUrl); }
        public SPFolder GetFolder(string strUrl) { throw new FileNotFoundException(strUrl); }
        public SPFile GetFile(string strUrl) { return Files.Find(f => f.Url == strUrl) ?? new SPFile { Url = strUrl }; }
        public void Update() { }
        public void Dispose() { }
    }

    public class SPWebCollection : List<SPWeb>
    {
        public SPWeb Add(string strWebUrl, string strTitle, string strDescription, uint nLCID, string strWebTemplate, bool useUniquePermissions, bool bConvertIfThere)
        {
            SPWeb web = new SPWeb { Url = strWebUrl };
            base.Add(web);
            return web;
        }

        public SPWeb Add(string strWebUrl, string strTitle, string strDescription, uint nLCID, SPWebTemplate webTemplate, bool useUniquePermissions, bool bConvertIfThere)
        {
            return Add(strWebUrl, strTitle, strDescription, nLCID, webTemplate == null ? null : webTemplate.Name, useUniquePermissions, bConvertIfThere);
        }
    }

    public class SPList
    {
        public Guid ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int ItemCount { get { return Items.Count; } }
        public SPListItemCollection Items { get; } = new SPListItemCollection();
        public SPFieldCollection Fields { get; } = new SPFieldCollection();
        public SPView DefaultView { get; set; }
        public void Update() { }
    }

    public class SPDocumentLibrary : SPList
    {
        public SPFolder RootFolder { get; set; }
    }

    public class SPListCollection : List<SPList>
    {
        public SPList this[string strListName] { get { return Find(l => l.Title == strListName); } }
    }

    public class SPListItem
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public int ID { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string DisplayName { get; set; }
        public SPFieldCollection Fields { get; } = new SPFieldCollection();
        public object this[string fieldName]
        {
            get { object v; return values.TryGetValue(fieldName, out v) ? v : null; }
            set { values[fieldName] = value; }
        }
        public void Update() { }
    }

    public class SPListItemCollection : List<SPListItem>
    {
        public DataTable GetDataTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Title");
            foreach (SPListItem item in this) table.Rows.Add(item.ID, item.Title);
            return table;
        }
    }

    public class SPField
    {
        public string InternalName { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool Hidden { get; set; }
        public bool Required { get; set; }
        public bool ShowInEditForm { get; set; }
    }

    public class SPFieldText : SPField
    {
        public int MaxLength { get; set; }
        public bool ReadOnlyField { get; set; }
    }

    public class SPFieldCollection : List<SPField>
    {
        public SPField this[string strDisplayName] { get { return Find(f => f.Title == strDisplayName); } }
        public bool ContainsField(string strName) { return Exists(f => f.InternalName == strName || f.Title == strName); }
        public SPField CreateNewField(string typeName, string displayName)
        {
            SPField field = typeName == SPFieldType.Text.ToString() ? new SPFieldText() : new SPField();
            field.InternalName = field.Title = displayName;
            return field;
        }
        public new string Add(SPField field) { base.Add(field); return field.InternalName; }
    }

    public class SPView
    {
        public SPViewFieldCollection ViewFields { get; } = new SPViewFieldCollection();
        public void Update() { }
    }

    public class SPViewFieldCollection : List<string>
    {
        public bool Exists(string strField) { return Contains(strField); }
        public void Add(SPField field) { base.Add(field.Title); }
    }

    public class SPFolder
    {
        public string Name { get; set; }
        public SPFileCollection Files { get; } = new SPFileCollection();
    }

    public class SPFile
    {
        byte[] content;
        public string Name { get; set; }
        public string Url { get; set; }
        public bool Exists { get { return content != null; } }
        public byte[] OpenBinary() { return content; }
        public void SaveBinary(byte[] file) { content = file; }
        public void Update() { }
        public void Delete() { content = null; }
    }

    public class SPFileCollection : List<SPFile>
    {
        public SPFile Add(string urlOfFile, byte[] file, bool overwrite)
        {
            SPFile spFile = new SPFile { Url = urlOfFile, Name = Path.GetFileName(urlOfFile) };
            spFile.SaveBinary(file);
            base.Add(spFile);
            return spFile;
        }
    }
}
