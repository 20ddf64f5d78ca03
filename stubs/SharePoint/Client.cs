// Stand-in for the SharePoint client object model (Microsoft.SharePoint.Client), with only the members
// that 008 OBROTRA.SPSUtil.SharePointClient calls. Requests are queued until ExecuteQuery, which the
// real model sends to a SharePoint server; there is none here, so ExecuteQuery fails and the caller's
// own error handling takes over.
using System;
using System.Collections.Generic;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext : IDisposable
    {
        public ClientContext(string webFullUrl)
        {
            Url = webFullUrl;
            Web = new Web();
        }

        public string Url { get; }
        public Web Web { get; }

        public void ExecuteQuery()
        {
            throw new InvalidOperationException("No SharePoint server answers at " + Url + ".");
        }

        public void Dispose() { }
    }

    public class Web
    {
        public WebCollection Webs { get; } = new WebCollection();
    }

    public class WebCollection
    {
        public List<WebCreationInformation> Pending { get; } = new List<WebCreationInformation>();

        public Web Add(WebCreationInformation parameters)
        {
            Pending.Add(parameters);
            return new Web();
        }
    }

    public class WebCreationInformation
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public int Language { get; set; }
        public string Url { get; set; }
        public bool UseSamePermissionsAsParentSite { get; set; }
        public string WebTemplate { get; set; }
    }
}
