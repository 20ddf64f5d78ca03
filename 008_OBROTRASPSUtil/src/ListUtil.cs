using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using OBROTRA.Util;
using OBROTRA.SPSUtil.SPSListService;
using OBROTRA.SPSUtil.SPSUsergroupService;
using OBROTRA.SPSUtil.SPSWebsService;
using OBROTRA.SPSUtil.SPSDws;

namespace OBROTRA.SPSUtil
{
    /// <summary>
    /// Stateless apart from the static settings below: each public call builds its own service
    /// proxies, so nothing is cached between calls and each call pays for list lookups again.
    /// </summary>
    public static class ListUtil
    {
        #region Settings
        /// <summary>
        /// Title of the deadline list read by the deadline add, edit, get, delete and attachment
        /// methods. GetDeadlineFromSharepoint returns an empty Hashtable without any network call
        /// while this is null or empty.
        /// </summary>
        public static string SPSDistributionScheduleName { get; set; }

        /// <summary>
        /// Title of the mail list read by every mail method and by the mail attachment methods;
        /// GetListAndView returns null for a title that matches no list, which the callers turn
        /// into "Lista não encontrada".
        /// </summary>
        public static string SPSMailRegistrationName { get; set; }

        /// <summary>
        /// Title of the list read and updated by GetItemsLawfirm, OpeningFormGet,
        /// UpdateItemsLawfirm and OpeningFormStatusUpdate.
        /// </summary>
        public static string SPSFolderLawfirm { get; set; }

        public static string SPSFolderLCID { get; set; }

        /// <summary>
        /// Title of the library read by GetListItems(url), GetFileInfoDocumentLibrary and
        /// UpdateFileCase; GetFileInfoDocumentLibrary returns an empty Hashtable while it is null
        /// or empty.
        /// </summary>
        public static string SPSDocumentLibrary { get; set; }

        public static string UserName { get; set; }

        public static string Password { get; set; }
        #endregion

        #region GetListAndView
        /// <summary>
        /// Turns a list title into the list-and-view node: it scans the site's list collection for
        /// the title, then asks for that list with an empty view name. Callers read ChildNodes[0]
        /// as the list and ChildNodes[1] as the view and take the Name attribute of each. Returns
        /// null when no list has exactly this title.
        /// </summary>
        private static XmlNode GetListAndView(string listTitle, Lists listAuthenticated)
        {
            // Costs one GetListCollection round trip on every call, because no list ID is kept
            // between calls.
            string ListID = GetListIDByTitle(listTitle, listAuthenticated.GetListCollection());
            if (ListID == string.Empty)
                return null;

            // An empty view name is sent, so the view node returned is the list's default view;
            // that view name later goes into each Batch's ViewName attribute.
            return listAuthenticated.GetListAndView(ListID, "");
        }
        #endregion

        #region Webservices
        /// <summary>
        /// With a null url the proxy keeps the Url it was generated with.
        /// </summary>
        private static Lists GetListAuthenticated()
        {
            return GetListAuthenticated(null);
        }

        /// <summary>
        /// Builds a Lists proxy that runs as the process identity. A site url S becomes S +
        /// "/_vti_bin/Lists.asmx", so S must not end with a slash or the path gets a double slash.
        /// Null or empty leaves the proxy's default Url in place.
        /// </summary>
        private static Lists GetListAuthenticated(string url)
        {
            Lists listAuthenticated = new Lists();

            if (url != null && url != string.Empty)
                listAuthenticated.Url = url + "/_vti_bin/Lists.asmx";

            // PreAuthenticate sends credentials on the first request instead of waiting for a 401
            // challenge; UseDefaultCredentials supplies the current Windows identity.
            listAuthenticated.PreAuthenticate = true;
            listAuthenticated.UseDefaultCredentials = true;

            return listAuthenticated;
        }

        /// <summary>
        /// Same as GetListAuthenticated but with an explicit login and password and no domain.
        /// UseDefaultCredentials is left unset, so only the NetworkCredential is offered.
        /// </summary>
        private static Lists GetListWithAuthentication(string login, string pass, string url)
        {
            Lists listAuthenticated = new Lists();

            if (url != null && url != string.Empty)
                listAuthenticated.Url = url + "/_vti_bin/Lists.asmx";

            listAuthenticated.Credentials = new System.Net.NetworkCredential(login, pass);
            listAuthenticated.PreAuthenticate = true;
            
            return listAuthenticated;
        }

        /// <summary>
        /// Domain-qualified variant of GetListWithAuthentication; only OpeningFormGet and
        /// OpeningFormStatusUpdate call it, and only when a user is given.
        /// </summary>
        private static Lists GetListWithAuthentication(string login, string pass, string url, string domain)
        {
            Lists listAuthenticated = new Lists();

            if (url != null && url != string.Empty)
                listAuthenticated.Url = url + "/_vti_bin/Lists.asmx";

            listAuthenticated.Credentials = new System.Net.NetworkCredential(login, pass, domain);
            listAuthenticated.PreAuthenticate = true;

            return listAuthenticated;
        }
        #endregion

        #region Get List IDBy{X}
        /// <summary>
        /// Linear scan of the GetListCollection result. The first child whose Title attribute
        /// equals ListTitle exactly (ordinal, case-sensitive) wins, and its Name attribute is
        /// returned. Returns string.Empty when nothing matches, including for an empty collection.
        /// Each child is expected to carry both Title and Name attributes.
        /// </summary>
        private static string GetListIDByTitle(string ListTitle, XmlNode oListCollection)
        {
            string ListID = string.Empty;
            for (int i = 0; i < oListCollection.ChildNodes.Count; i++)
            {
                if (oListCollection.ChildNodes[i].Attributes["Title"].Value != null
                    && oListCollection.ChildNodes[i].Attributes["Title"].Value == ListTitle)
                {
                    // The Name attribute of a list in the collection is the list's identifier,
                    // which GetListAndView then passes back to the service.
                    ListID = oListCollection.ChildNodes[i].Attributes["Name"].Value;
                    break;
                }
            }
            return ListID;
        }
        #endregion

        #region Publics
        /// <summary>
        /// Metodo para Alteração de titulo de Site Sharepoint.
        /// </summary>
        /// <param name="spsFolderTopSite"></param>
        /// <param name="newTitle"></param>
        /// <returns></returns>
        public static string UpdateSiteTitle(string spsFolderTopSite, string newTitle)
        {
            // Returns string.Empty when the rename succeeded or was not needed; otherwise it
            // returns the service's error text or an exception message followed by its stack
            // trace.
            string returnMessage = string.Empty;
            string dwsResult = string.Empty;

            try
            {
                // Removes one trailing slash so the ".asmx" suffixes below join with a single
                // slash; a url ending in two slashes keeps one of them.
                spsFolderTopSite = spsFolderTopSite.EndsWith("/") ?
                        spsFolderTopSite.Substring(0, spsFolderTopSite.Length - 1) : spsFolderTopSite;

                // Both proxies run as the process identity; this method takes no explicit
                // credentials.
                Webs web = new Webs()
                    {
                        Credentials = System.Net.CredentialCache.DefaultCredentials,
                        PreAuthenticate = true,
                        UseDefaultCredentials = true,
                        Url = spsFolderTopSite + "/_vti_bin/Webs.asmx"
                    };

                // GetWeb is called with the full site url, and its Title attribute is compared
                // with newTitle before anything is changed.
                XmlNode webNode = web.GetWeb(spsFolderTopSite);
                // The rename is skipped when the Title attribute is missing or already equals
                // newTitle (ordinal comparison), so calling again with the same title makes no Dws
                // call and returns an empty string.
                if (webNode != null && webNode.Attributes.Count > 0
                    && webNode.Attributes.GetNamedItem("Title") != null
                    && webNode.Attributes.GetNamedItem("Title").Value.ToString() != newTitle)
                {
                    Dws dws = new Dws()
                        {
                            Credentials = System.Net.CredentialCache.DefaultCredentials,
                            PreAuthenticate = true,
                            UseDefaultCredentials = true,
                            Url = spsFolderTopSite + "/_vti_bin/Dws.asmx"
                        };

                    // RenameDws answers with an XML fragment instead of throwing. Only a fragment
                    // whose first node is an Error element is treated as failure; any other reply
                    // leaves returnMessage empty.
                    dwsResult = dws.RenameDws(newTitle);
                    if (IsDwsErrorResult(dwsResult))
                        returnMessage = ParseDwsSingleResult(dwsResult);
                }
            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                // The SOAP fault type is caught before the general Exception so both produce the
                // same message-plus-stack-trace text; nothing is rethrown.
                returnMessage = sse.Message + "\n" + sse.StackTrace;
            }
            catch (System.Exception e)
            {
                returnMessage = e.Message + "\n" + e.StackTrace;
            }

            return returnMessage;
        }

        /// <summary>
        /// Reads only the first node of the fragment and reports whether it is named "Error".
        /// Leading whitespace or any other node before the element makes the result false.
        /// XmlResolver is set to null so no external DTD or entity is fetched while parsing.
        /// </summary>
        private static bool IsDwsErrorResult(string ResultFragment)
        {
            StringReader stringReader = new StringReader(ResultFragment);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            xmlReader.XmlResolver = null;
            xmlReader.Read();
            if (xmlReader.Name == "Error")
                return true;

            return false;
        }

        /// <summary>
        /// Returns the text of the fragment's first element: after the first Read, ReadString
        /// collects text up to the next markup, so &lt;Error ID="3"&gt;Bad name&lt;/Error&gt;
        /// yields "Bad name". Call it only after IsDwsErrorResult has confirmed an Error element.
        /// </summary>
        private static string ParseDwsSingleResult(string ResultFragment)
        {
            StringReader stringReader = new StringReader(ResultFragment);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            xmlReader.XmlResolver = null;
            xmlReader.Read();
            return xmlReader.ReadString();
        }

        #region Deadlines
        /// <summary>
        /// Runs as the process identity against the proxy's default Url, because user, pass and url
        /// are passed as null.
        /// </summary>
        public static string AddDeadlineToSharepoint(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string UserAssignedTo1Domain, string UserAssignedTo1Username, string UserAssignedTo2Domain, string UserAssignedTo2Username)
        {
            return AddDeadlineToSharepoint(newDeadline, UserAssignedTo1Domain, UserAssignedTo1Username, UserAssignedTo2Domain, UserAssignedTo2Username, null, null, null);
        }

        /// <summary>
        /// Creates a deadline item in two service round trips plus one user lookup per person:
        /// resolve the list and view, map the first assignee, the second assignee and the customer
        /// manager to server user IDs, build a "New" Batch and send it. Returns the text from
        /// GetLawfirmRecordUniqueID on success, or one of the Portuguese messages when the list or
        /// a required user is not found; the caller cannot tell these apart by type.
        /// </summary>
        public static string AddDeadlineToSharepoint(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string UserAssignedTo1Domain, string UserAssignedTo1Username, string UserAssignedTo2Domain, string UserAssignedTo2Username, string user,string pass,string url)
        {
            string UserAssignedSPS1 = string.Empty, CustomerManager = string.Empty, UserAssignedSPS2 = string.Empty;

            try
            {

                // A null or empty user selects the process identity; otherwise user and pass are
                // used with no domain.
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSDistributionScheduleName, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    // Index 0 is the list node and index 1 the view node, which is the layout
                    // GetListAndView returns.
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "Lista não encontrada";

                // The UserGroup proxy uses the same credential choice as the Lists proxy.
                UserGroup UserGroupAuthenticated;
                if (user == null || user == string.Empty)
                    UserGroupAuthenticated = GetUserGroupAuthenticated(url);
                else
                    UserGroupAuthenticated = GetUserGroupWithAuthentication(user, pass, url);
                
                UserAssignedSPS1 = GetServerUserIDByUsername(UserAssignedTo1Domain + "\\" + UserAssignedTo1Username, UserGroupAuthenticated);
                if (UserAssignedSPS1 == string.Empty)
                    return "Utilizador do 1º atribuibuído não encontrado no portal";

                // The second assignee is not checked, so an unknown login produces an empty ID and
                // the field is written empty.
                UserAssignedSPS2 = GetServerUserIDByUsername(UserAssignedTo2Domain + "\\" + UserAssignedTo2Username, UserGroupAuthenticated);

                // The customer manager is looked up only when a login is present and the domain is
                // non-empty; CustomerManagerDomain must be non-null whenever CustomerManagerLogin
                // is set, or Equals throws. When skipped, the field is written with an empty ID.
                if (newDeadline.CustomerManagerLogin != null && !newDeadline.CustomerManagerDomain.Equals(string.Empty))
                {

                    CustomerManager = GetServerUserIDByUsername(newDeadline.CustomerManagerDomain + "\\" + newDeadline.CustomerManagerLogin, UserGroupAuthenticated);
                    if (CustomerManager == string.Empty)
                        return "Utilizador do Gestor do cliente não encontrado no portal";
                }

                //definir todos os campos a alterar |*,*|
                XmlElement updateXmlItems = GetUpdateXmlItems(newDeadline, UserAssignedSPS1, UserAssignedSPS2, "New", sListView, "New", CustomerManager);

                // Before this call, GetUpdateXmlItems gets "New" both as the command and as the ID
                // field value, since a new item has no ID yet.
                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
                // For a reply whose text is exactly "0x00000000" this returns "UniqueID=" plus the
                // row's ows_UniqueId; for any other reply it returns the text after its first ten
                // characters.
                string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

                return UniqueID;
            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                // Only SOAP faults become a returned message; every other exception is rethrown
                // with its stack trace intact. The edit methods instead return e.Message for every
                // exception.
                return sse.Message;
            }
            catch
            {
                throw;
            }


        }

        /// <summary>
        /// Reads the UpdateListItems reply. When the reply's whole InnerText is exactly
        /// "0x00000000", the first ows_UniqueId attribute found on any z:row is returned as
        /// "UniqueID=&lt;value&gt;", or an empty string when no row has one. Any other text has its
        /// first ten characters removed, so "0x1234ABCDlist text" gives "list text". Text shorter
        /// than ten characters makes Remove throw ArgumentOutOfRangeException.
        /// </summary>
        private static string GetLawfirmRecordUniqueID(XmlNode nodeReturn)
        {
            if (nodeReturn.InnerText == "0x00000000")
            {
                // Several prefixes are registered, but the XPath below uses only "z", which maps
                // to "#RowsetSchema".
                XmlNamespaceManager ns = new XmlNamespaceManager(nodeReturn.OwnerDocument.NameTable);
                // add the prefix name to the namespace.               
                ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
                ns.AddNamespace("z", "#RowsetSchema");
                ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
                ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
                ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");
                // the xpath query is now prefixed with the name we added to the manager above.
                XmlNodeList Xrows = nodeReturn.SelectNodes("//z:row", ns);
                foreach (XmlNode oXNode in Xrows)
                {
                    foreach (XmlAttribute s in oXNode.Attributes)
                    {
                        // Attribute names are compared exactly. The loop returns on the first
                        // match, so with several rows only the first row that has the attribute
                        // counts.
                        if (s.Name == "ows_UniqueId")
                        {
                            return "UniqueID=" + s.InnerText;
                        }
                    }
                }

                return string.Empty;
            }

            return nodeReturn.InnerText.Remove(0, 10);

        }


        /// <summary>
        /// Process-identity overload; user, pass and url are all null.
        /// </summary>
        public static string EditDeadlineSharepointItem(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string UserAssignedTo1Domain, string UserAssignedTo1Username, string UserAssignedTo2Domain, string UserAssignedTo2Username)
        {
            return EditDeadlineSharepointItem(newDeadline, UserAssignedTo1Domain, UserAssignedTo1Username, UserAssignedTo2Domain, UserAssignedTo2Username, null, null,null);
        }

        /// <summary>
        /// Editar um agendamento na lista
        /// </summary>
        /// <returns></returns>
        public static string EditDeadlineSharepointItem(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string UserAssignedTo1Domain, string UserAssignedTo1Username, string UserAssignedTo2Domain, string UserAssignedTo2Username, string user, string pass, string url)
        {
            // Edits the item whose ID is the part of newDeadline.IDLawfirmRecord before the first
            // ';'. Unlike the add path, user lookups here always go through
            // GetUserGroupAuthenticated, so they run as the process identity whatever user and
            // pass are. Every exception, not only SOAP faults, comes back as its Message.
            string UserAssignedSPS1 = string.Empty, CustomerManager = string.Empty, UserAssignedSPS2 = string.Empty;
            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSDistributionScheduleName, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "Lista não encontrada";

                UserGroup UserGroupAuthenticated = GetUserGroupAuthenticated(url);

                UserAssignedSPS1 = GetServerUserIDByUsername(UserAssignedTo1Domain + "\\" + UserAssignedTo1Username, UserGroupAuthenticated);

                // Only the first assignee is required, as in the add path, though the message text
                // differs.
                if (UserAssignedSPS1 == string.Empty)
                    return "Utilizador não encontrado";

                UserAssignedSPS2 = GetServerUserIDByUsername(UserAssignedTo2Domain + "\\" + UserAssignedTo2Username, UserGroupAuthenticated);

                if (newDeadline.CustomerManagerLogin != null && !newDeadline.CustomerManagerDomain.Equals(string.Empty))
                {

                    CustomerManager = GetServerUserIDByUsername(newDeadline.CustomerManagerDomain + "\\" + newDeadline.CustomerManagerLogin, UserGroupAuthenticated);
                    if (CustomerManager == string.Empty)
                        return "Utilizador do gestor de cliente não encontrado";
                }

                // Keeps the text before the first ';', so "15;x" gives "15" and a value without
                // ';' is used whole. A null IDLawfirmRecord throws here, and the general catch
                // returns that exception's message.
                string lawfirmRecordId = newDeadline.IDLawfirmRecord.Split(';')[0];

                //definir todos os campos a alterar ´|*,*|
                XmlElement updateXmlItems = GetUpdateXmlItems(newDeadline, UserAssignedSPS1, UserAssignedSPS2, lawfirmRecordId, sListView, "Update", CustomerManager);

                // The same Batch builder as the add path is used, this time with the "Update"
                // command and the numeric ID.
                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
                string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

                return UniqueID;

            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }
            catch (System.Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Builds a one-method Batch that writes every deadline field. Text taken from newDeadline
        /// goes through SecurityElement.Escape, but user IDs, lawfirmRecordID, command and viewName
        /// are inserted as they are. The body is Notes followed by a newline and, when present,
        /// JudicialCaseDetails followed by a newline: Notes "a" and details "b" give "a", newline,
        /// "b", newline.
        /// </summary>
        private static XmlElement GetUpdateXmlItems(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string userID, string userID2, string lawfirmRecordID, string viewName, string command, string customerManagerUserID)
        {
            StringBuilder sbBody = new StringBuilder();


            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");

            // This writes back into the caller's object, so a null Notes on the passed deadline is
            // left as string.Empty after the call.
            if (string.IsNullOrEmpty(newDeadline.Notes))
                newDeadline.Notes = string.Empty;

            sbBody.AppendLine(newDeadline.Notes);

            if (newDeadline.JudicialCaseDetails != null && !newDeadline.JudicialCaseDetails.Equals(string.Empty))
            {
                sbBody.AppendLine(newDeadline.JudicialCaseDetails);
            }

            // OnError "Continue" lets the server carry on past a failed Method; with only Method
            // ID 1 here, it mainly means a failure is reported in the reply rather than as a
            // fault.
            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");


            //STATIC LIST: SPSDistributionScheduleName
            batchElement.SetAttribute("ViewName", viewName);
            StringBuilder sb = new StringBuilder();

            // command is "New" for creation and "Update" for edits; the server takes it as the Cmd
            // attribute value, so it must be one of the Batch commands the service accepts.
            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='ID'>" + lawfirmRecordID + "</Field>");
            sb.Append("         <Field Name='Title'>" + SecurityElement.Escape(newDeadline.Title) + "</Field>");
            // The value is the numeric user ID that GetServerUserIDByUsername produced, not a
            // login; an empty string writes the field empty.
            sb.Append("         <Field Name='AssignedTo'>" + userID + "</Field>");
            sb.Append("         <Field Name='Atribu_x00ed_do_x0020_a_x0020__x'>" + userID2 + "</Field>");
            sb.Append("         <Field Name='Body'>" + SecurityElement.Escape(sbBody.ToString()) + "</Field>");
            // The custom format produces values like "HH:mm:ss" = "14:05:00" with no time-zone
            // conversion. ':' in a custom DateTime format takes the current culture's time
            // separator, so the output depends on the thread culture.
            sb.Append("         <Field Name='DueDate'>" + newDeadline.Date.ToString("yyyy-MM-dd HH:mm:ss") + "</Field>");
            sb.Append("         <Field Name='DueDateEnd'>" + newDeadline.DateEnd.ToString("yyyy-MM-dd HH:mm:ss") + "</Field>");
            sb.Append("         <Field Name='Tipo_x0020_de_x0020_Tarefa_x0020' >" + SecurityElement.Escape(newDeadline.DeadLineType) + "</Field>");
            sb.Append("         <Field Name='Localiza_x00e7__x00e3_o'>" + SecurityElement.Escape(newDeadline.Localization) + "</Field>");
            sb.Append("         <Field Name='Gestor_x0020_de_x0020_Cliente'>" + customerManagerUserID + "</Field>");
            sb.Append("         <Field Name='Status'>" + SecurityElement.Escape(newDeadline.DeadlineStatus) + "</Field>");
            sb.Append("         <Field Name='Dossier'>" + SecurityElement.Escape(newDeadline.Folder) + "</Field>");
            sb.Append("         <Field Name='Processo'>" + SecurityElement.Escape(newDeadline.Case) + "</Field>");
            sb.Append("         <Field Name='Cliente'>" + SecurityElement.Escape(newDeadline.Customer) + "</Field>");
            sb.Append("    </Method>");


            // Because user IDs and the ID are not escaped, a value containing '<' or '&' makes the
            // InnerXml assignment throw XmlException.
            string a = sb.ToString();

            // Assigning InnerXml parses the string as the Batch element's children in
            // xmlDocument's context; the Batch element itself is never added to the document.
            batchElement.InnerXml = a;

            return batchElement;
        }


        /// <summary>
        /// Maps "DOMAIN\login" to the server's numeric user ID. It splits the InnerXml of the
        /// GetUserInfo reply on spaces and takes the first token that starts with ID=, removing
        /// "ID=" and the quotes. For &lt;User ID="15" Sid=... the tokens are "&lt;User",
        /// "ID=\"15\"", and so on, giving "15". Any exception, such as an unknown user or a failed
        /// call, returns string.Empty, which callers treat as "not found".
        /// </summary>
        private static string GetServerUserIDByUsername(string Username, UserGroup SPSUserGroup)
        {
            List<string> _asUserArray;

            string ServerUserID;
            XmlNode XmlInfo;
            string _UserID;

            try
            {
                _asUserArray = new List<string>();

                ServerUserID = string.Empty;

                XmlInfo = SPSUserGroup.GetUserInfo(Username);
                // The parsing is token-based, so it does not depend on attribute order, but a
                // value that contains spaces is cut into several tokens.
                _asUserArray.AddRange(XmlInfo.InnerXml.Split(' '));
                foreach (string _asCusUser in _asUserArray)
                {
                    if (_asCusUser.StartsWith("ID="))
                    {
                        ServerUserID = _asCusUser.Replace("ID=", "").Replace("\"", "");
                        break;
                    }
                }

                _UserID = ServerUserID;
            }
            catch (System.Exception)
            {
                _UserID = string.Empty;
            }

            return _UserID;

        }

        /// <summary>
        /// Same token parsing as GetServerUserIDByUsername, but through GetGroupInfo, so the
        /// Username parameter carries a group name. It returns the group's numeric ID, or
        /// string.Empty on any exception.
        /// </summary>
        private static string GetServerGroupIDByGroupName(string Username, UserGroup SPSUserGroup)
        {
            List<string> _asUserArray;

            string ServerUserID;
            XmlNode XmlInfo;
            string _UserID;

            try
            {
                _asUserArray = new List<string>();
                ServerUserID = string.Empty;

                XmlInfo = SPSUserGroup.GetGroupInfo(Username);
                _asUserArray.AddRange(XmlInfo.InnerXml.Split(' '));
                foreach (string _asCusUser in _asUserArray)
                {
                    if (_asCusUser.StartsWith("ID="))
                    {
                        ServerUserID = _asCusUser.Replace("ID=", "").Replace("\"", "");
                        break;
                    }
                }

                _UserID = ServerUserID;
            }
            catch (System.Exception)
            {
                _UserID = string.Empty;
            }

            return _UserID;

        }
        #endregion

        #region Web-Services
        /// <summary>
        /// UserGroup proxy running as the process identity; a site url S becomes S +
        /// "/_vti_bin/usergroup.asmx", and a null or empty url keeps the generated default Url.
        /// </summary>
        private static UserGroup GetUserGroupAuthenticated(string url)
        {
            UserGroup userGroupAuthenticated = new UserGroup();

            if (url != null && url != string.Empty)
                userGroupAuthenticated.Url = url + "/_vti_bin/usergroup.asmx";

            userGroupAuthenticated.PreAuthenticate = true;
            userGroupAuthenticated.UseDefaultCredentials = true;

            return userGroupAuthenticated;
        }

        /// <summary>
        /// Explicit-login UserGroup proxy. Unlike GetUserGroupAuthenticated it always overwrites
        /// Url, so a null url leaves only the relative "/_vti_bin/usergroup.asmx" path; callers
        /// must pass a site url here.
        /// </summary>
        private static UserGroup GetUserGroupWithAuthentication(string login, string pass, string url)
        {
            UserGroup userGroupAuthenticated = new UserGroup();

            userGroupAuthenticated.Url = url + "/_vti_bin/usergroup.asmx";
            userGroupAuthenticated.Credentials = new System.Net.NetworkCredential(login, pass);
            userGroupAuthenticated.PreAuthenticate = true;

            return userGroupAuthenticated;

        }
        #endregion


        /// <summary>
        /// Process-identity overload against the proxy's default Url.
        /// </summary>
        public static Hashtable GetDeadlineFromSharepoint(string IDLawfirmRecord)
        {
            return GetDeadlineFromSharepoint(IDLawfirmRecord, null, null, null);
        }

        /// <summary>
        /// Recuperar info de um agendamento da Lista a partir do ID
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetDeadlineFromSharepoint(string IDLawfirmRecord, string user, string pass, string url)
        {

            // Returns three kinds of result: an empty table when the list setting is empty or no
            // row matches, null when GetListItems throws, and otherwise one entry per attribute of
            // the returned row, keyed by names such as ows_ID and ows_Title.
            Hashtable properties = new Hashtable();

            if (String.IsNullOrEmpty(SPSDistributionScheduleName)) return properties;

            Lists listAuthenticated;
            if (user != null && user != string.Empty)
                listAuthenticated = GetListWithAuthentication(user, pass, url);
            else
                listAuthenticated = GetListAuthenticated(url);

            XmlNode nodeGetListItem = null;

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", string.Empty);
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            queryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc>";
            // Builds a CAML Where with an equality on ID, using the number before the first ';' of
            // IDLawfirmRecord; the value is concatenated without escaping.
            query.InnerXml = "   <Where>       <Eq>           <FieldRef Name='ID' />           <Value Type='Number'>" + IDLawfirmRecord.Split(';')[0] + "</Value>       </Eq>   </Where>";

            try
            {
                // The configured title is passed straight to GetListItems as the list name, with
                // an empty view name and the default query options, rather than first being
                // resolved through GetListAndView.
                nodeGetListItem = listAuthenticated.GetListItems(SPSDistributionScheduleName,
                                                                    "", query, null, string.Empty, null, null);
            }
            catch { return null; }

            XmlNamespaceManager ns = new XmlNamespaceManager(nodeGetListItem.OwnerDocument.NameTable);
            // add the prefix name to the namespace. 

            ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
            ns.AddNamespace("z", "#RowsetSchema");
            ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
            ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
            ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");
            // the xpath query is now prefixed with the name we added to the manager above.
            XmlNodeList Xrows = nodeGetListItem.SelectNodes("//z:row", ns);
            // Hashtable.Add throws ArgumentException on a repeated key, so a reply with more than
            // one row throws when the second row repeats the first row's attribute names. An ID
            // query normally yields at most one row.
            foreach (XmlNode oXNode in Xrows)
            {
                foreach (XmlAttribute s in oXNode.Attributes)
                {
                    // Values that contain '<' are passed to DBUtils.GetStringFromHTML after
                    // trimming, and the result is trimmed again; other values are stored as-is.
                    if (s.InnerText.Contains("<"))
                    {
                        properties.Add(s.Name, DBUtils.GetStringFromHTML(s.InnerText.Trim()).Trim());
                    }
                    else
                    {
                        properties.Add(s.Name, s.InnerText);
                    }
                }

            }

            // The proxy is disposed only on this success path; the early returns above leave it to
            // the garbage collector.
            listAuthenticated.Dispose();

            return properties;

        }


        /// <summary>
        /// Deletes from the deadline list with the process identity.
        /// </summary>
        public static string DeleteLawfirmItem(Hashtable hashtable)
        {
            return DeleteLawfirmItem(hashtable, SPSDistributionScheduleName);
        }

        /// <summary>
        /// Deletes from the list with the given title, with the process identity and the proxy's
        /// default Url.
        /// </summary>
        public static string DeleteLawfirmItem(Hashtable hashtable, string listTitle)
        {
            return DeleteLawfirmItem(hashtable, null, null, null, listTitle);
        }

        /// <summary>
        /// Deletes from the deadline list with explicit credentials.
        /// </summary>
        public static string DeleteLawfirmItem(Hashtable hashtable, string user, string pass, string url)
        {
            return DeleteLawfirmItem(hashtable, user, pass, url, SPSDistributionScheduleName);
        }
        
        /// <summary>
        /// Deletes the item whose ID is hashtable["ows_ID"], the key GetDeadlineFromSharepoint
        /// produces, so its result can be passed straight in. A missing key becomes null and writes
        /// an empty ID field. There is no try/catch, so service and parsing exceptions reach the
        /// caller; the reply text goes through GetLawfirmRecordUniqueID.
        /// </summary>
        public static string DeleteLawfirmItem(Hashtable hashtable, string user, string pass, string url, string listTitle)
        {
            Lists listAuthenticated;
            if (user == null || user == string.Empty)
                listAuthenticated = GetListAuthenticated(url);
            else
                listAuthenticated = GetListWithAuthentication(user, pass, url);

            XmlNode ndListAndView = GetListAndView(listTitle, listAuthenticated);
            string sListName;
            string sListView;
            if (ndListAndView != null)
            {
                sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
            }
            else
                return "Lista não encontrada";

            //definir todos os campos a alterar ´|*,*|
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");
            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");
            batchElement.SetAttribute("ViewName", sListView);

            StringBuilder sb = new StringBuilder();
            sb.Append("    <Method ID='1' Cmd='Delete'>");
            // The value is inserted as it is, without escaping, so it must be plain digits for the
            // InnerXml parse below to succeed.
            sb.Append("        <Field Name='ID'>" + hashtable["ows_ID"] + "</Field>");
            sb.Append("    </Method>");

            string a = sb.ToString();
            batchElement.InnerXml = a;

            XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, batchElement);
            string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

            return UniqueID;


        }
        #endregion

        /// <summary>
        /// Probes with the process identity against the proxy's default Url.
        /// </summary>
        public static bool ConnectionAvailable()
        {
            return ConnectionAvailable(null, null);
        }
        /// <summary>
        /// Probes with the given login against the proxy's default Url.
        /// </summary>
        public static bool ConnectionAvailable(string login, string passw)
        {
            return ConnectionAvailable(login, passw, null);
        }
        /// <summary>
        /// Returns true only when a GET of the site page answers 200. Unlike the other helpers, url
        /// is used here as the proxy Url as given, with no ".asmx" suffix, and "/default.aspx" is
        /// appended. Without a url the generated default Url is used as the base. Error statuses
        /// make GetResponse throw WebException and return false; other exception types, such as a
        /// malformed address, reach the caller.
        /// </summary>
        public static bool ConnectionAvailable(string login, string passw, string url)
        {
            string serviceAddress = string.Empty;

            try
            {

                Lists listService = new Lists();
                if (url != null && url != string.Empty)
                    listService.Url = url;

                serviceAddress = listService.Url + "/default.aspx";


                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(serviceAddress);

                // An empty login falls back to the process identity; a given login is used without
                // a domain.
                if (login != null && login != string.Empty)
                    req.Credentials = new System.Net.NetworkCredential(login, passw);
                else
                    req.UseDefaultCredentials = true;

                req.PreAuthenticate = true;

                System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();

                // Only status 200 counts. Other success codes give false, and the response is
                // closed on both paths.
                if (System.Net.HttpStatusCode.OK == res.StatusCode)
                {
                    res.Close();
                    return true;
                }

                res.Close();
                return false;

            }
            catch (System.Net.WebException)
            {

                return false;

            }

        }

        #region
        /// <summary>
        /// Reports whether listSiteUrl plus sListFolder points into an existing list on the nearest
        /// web that answers. A url ending in host/site with folder "Docs%20X" becomes the path
        /// "/site/Docs X", which is then compared with each list's RootFolder. Every exception,
        /// including the one thrown when no web is found, is swallowed and gives false.
        /// </summary>
        public static bool ListExists(string listSiteUrl, string sListFolder)
        {
            Lists service = new Lists();
            System.Net.ICredentials credentials = System.Net.CredentialCache.DefaultCredentials;
            service.Credentials = credentials;

            // The trailing slash matters because GetListCollection starts by cutting at the last
            // '/', so its first attempt is the site itself.
            if (!listSiteUrl.EndsWith("/"))
                listSiteUrl += "/";

            try
            {
                // Only "%20" is decoded; other percent escapes stay encoded and will not match a
                // RootFolder that contains the real character.
                sListFolder = sListFolder.Replace("%20", " ");
                // Drops the scheme and host: the text after "//" is joined with the folder, then
                // cut at the first '/' to leave a server-relative path.
                if (listSiteUrl.IndexOf("//") >= 0)
                {
                    sListFolder = listSiteUrl.Substring(listSiteUrl.IndexOf("//") + 2) + sListFolder;
                    if (sListFolder.IndexOf("/") >= 0)
                        sListFolder = sListFolder.Substring(sListFolder.IndexOf("/"));
                }

                // Walks up the url until a web answers; listSiteUrl is updated by ref to the web
                // that answered.
                XmlNode ndLists = GetListCollection(service, ref listSiteUrl);

                if (ndLists == null)
                    throw new Exception("Could not find web.");

                foreach (XmlNode nd in ndLists.ChildNodes)
                {
                    // One GetList call per list on the web, so the cost grows with the number of
                    // lists; the loop stops at the first RootFolder prefix match.
                    ListInfo listInfo = new ListInfo(service.GetList(nd.Attributes["Name"].Value));
                    if (listInfo.IsMatch(sListFolder))
                    {
                        return true;
                    }

                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Cuts webURL at its last '/' and tries that web's Lists service. If the call fails, it
        /// recurses and cuts one more segment. Once no '/' remains, Substring(0, -1) throws, the
        /// outer catch sets webURL to null and returns null. The recursion depth is bounded by the
        /// number of slashes in the url.
        /// </summary>
        private static XmlNode GetListCollection(Lists mylistService, ref string webURL)
        {
            try
            {
                webURL = webURL.Substring(0, webURL.LastIndexOf("/"));
                try
                {
                    mylistService.Url = webURL + "/_vti_bin/Lists.asmx";
                    return mylistService.GetListCollection();
                }
                catch
                {
                    return GetListCollection(mylistService, ref webURL);
                }
            }
            catch
            {
                webURL = null;
                return null;
            }
        }

        /// <summary>
        /// Returns the folders of SPSDocumentLibrary on the site, as running process identity,
        /// keyed by encoded absolute url with the link file name as value. RecursiveAll scope
        /// includes folders nested in other folders. An item counts as a folder when the last
        /// segment of its server url has no extension. Dictionary.Add throws on a repeated key.
        /// </summary>
        public static Dictionary<string, string> GetListItems(string url)
        {
            Lists listService = new Lists();
            if (url != null && url != string.Empty)
                listService.Url = url + "/_vti_bin/Lists.asmx";

            listService.PreAuthenticate = true;
            listService.UseDefaultCredentials = true;

            Dictionary<string, string> folders = new Dictionary<string, string>();

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", "");
            XmlNode viewFields = xmlDocument.CreateNode(XmlNodeType.Element, "ViewFields", "");
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            // IncludeMandatoryColumns TRUE keeps the ows_ServerUrl, ows_EncodedAbsUrl and
            // ows_LinkFilename attributes in the reply even though ViewFields is empty.
            queryOptions.InnerXml = "<IncludeMandatoryColumns>TRUE</IncludeMandatoryColumns>\r\n                          <ViewAttributes Scope='RecursiveAll'/>\r\n                          <DateInUtc>TRUE</DateInUtc>";
            viewFields.InnerXml = "";

            XmlNode nodeGetListItem = listService.GetListItems(SPSDocumentLibrary, null, query, viewFields, null, queryOptions, null);

            // Only the "rs:data" child holds rows; nodes are matched by their prefixed names, so a
            // reply using other prefixes yields an empty dictionary.
            foreach (XmlNode node in nodeGetListItem)
            {
                if (node.Name == "rs:data")
                {
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        if (node.ChildNodes[i].Name == "z:row")
                        {
                            // All three attributes must be present on each row, or the Value
                            // access throws.
                            string serverUrl = node.ChildNodes[i].Attributes["ows_ServerUrl"].Value;
                            string encodedAbsUrl = node.ChildNodes[i].Attributes["ows_EncodedAbsUrl"].Value;
                            string linkFilename = node.ChildNodes[i].Attributes["ows_LinkFilename"].Value;

                            // Takes the last path segment: "/site/Lib/Folder A" gives "Folder A",
                            // which has no extension and is kept. "a.pdf" gives ".pdf" and is
                            // skipped; a file with no extension is kept, and a folder named "v1.2"
                            // is skipped.
                            string extension = serverUrl.Substring(serverUrl.LastIndexOf("/")).Replace("/", "");
                            extension = Path.GetExtension(extension);

                            //only items without extension (folders)
                            if (extension == string.Empty)
                                folders.Add(encodedAbsUrl, linkFilename);
                        }
                    }
                }
            }

            return folders;
        }

        /// <summary>
        /// Holds the fields of one GetList reply that ListExists needs.
        /// </summary>
        public class ListInfo
        {
            public string m_rootFolder;
            public string m_listName;
            public string m_version;

            public string m_webUrl;

            /// <summary>
            /// RootFolder gets a trailing '/' so IsMatch can use a plain prefix comparison without
            /// matching sibling lists whose names share a prefix.
            /// </summary>
            public ListInfo(XmlNode listResponse)
            {
                m_rootFolder = listResponse.Attributes["RootFolder"].Value + "/";
                m_listName = listResponse.Attributes["ID"].Value;
                m_version = listResponse.Attributes["Version"].Value;
            }

            /// <summary>
            /// True when url + "/" starts with m_rootFolder, compared ordinally and
            /// case-sensitively. With root "/s/Docs/", both "/s/Docs" and "/s/Docs/Sub" match, but
            /// "/s/DocsX" does not. A url shorter than the root makes Substring throw, and the
            /// catch turns that into false.
            /// </summary>
            public bool IsMatch(string url)
            {
                try
                {
                    //na eventualidade do url nao ter uma / no final
                    url = url + "/";
                    return url.Substring(0, this.m_rootFolder.Length) == this.m_rootFolder;

                }
                catch
                { }
                return false;
            }
        }
        #endregion

        #region Mails

        /// <summary>
        /// Process-identity overload against the proxy's default Url.
        /// </summary>
        public static string AddMailToSharepoint(OBROTRA.BusinessObjects.Mail.objMail newMail, string userReceiverDomain, string userReceiverLogin)
        {
            return AddMailToSharepoint(newMail, userReceiverDomain, userReceiverLogin, null, null, null);
        }

        /// <summary>
        /// Creates a mail item assigned to one user. The list is resolved, the receiver's domain
        /// login is mapped to a server user ID, a "New" Batch is built from the mail's field map
        /// and sent. The result handling matches AddDeadlineToSharepoint: SOAP faults are returned
        /// as text and other exceptions are rethrown.
        /// </summary>
        public static string AddMailToSharepoint(OBROTRA.BusinessObjects.Mail.objMail newMail, string userReceiverDomain, string userReceiverLogin, string user, string pass, string url)
        {
            string UserAssignedSPS = string.Empty;

            try
            {

                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSMailRegistrationName, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "Lista não encontrada";

                UserGroup UserGroupAuthenticated;
                if (user == null || user == string.Empty)
                    UserGroupAuthenticated = GetUserGroupAuthenticated(url);
                else
                    UserGroupAuthenticated = GetUserGroupWithAuthentication(user, pass, url);


                // The receiver is required: an unknown login stops the method before anything is
                // written.
                UserAssignedSPS = GetServerUserIDByUsername(userReceiverDomain + "\\" + userReceiverLogin, UserGroupAuthenticated);
                if (UserAssignedSPS == string.Empty)
                    return "Utilizador não encontrado no portal";

                //definir todos os campos a alterar ´|*,*|
                XmlElement updateXmlItems = GetUpdateXmlItems(newMail, UserAssignedSPS, "New", sListView, "New");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
                string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

                return UniqueID;
            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }
            catch
            {
                throw;
            }


        }

        /// <summary>
        /// Creates a mail item assigned to a group. userText is looked up with GetGroupInfo, and
        /// the group's numeric ID goes into the same field a user ID would. The "not found" message
        /// is the same as in the user variant.
        /// </summary>
        public static string AddMailToSharepoint(OBROTRA.BusinessObjects.Mail.objMail newMail, string userText, string user, string pass, string url)
        {
            string groupNameId = string.Empty;

            try
            {

                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSMailRegistrationName, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "Lista não encontrada";

                UserGroup UserGroupAuthenticated;
                if (user == null || user == string.Empty)
                    UserGroupAuthenticated = GetUserGroupAuthenticated(url);
                else
                    UserGroupAuthenticated = GetUserGroupWithAuthentication(user, pass, url);


                groupNameId = GetServerGroupIDByGroupName(userText, UserGroupAuthenticated);
                if (groupNameId == string.Empty)
                    return "Utilizador não encontrado no portal";

                //definir todos os campos a alterar ´|*,*|
                XmlElement updateXmlItems = GetUpdateXmlItems(newMail, groupNameId, "New", sListView, "New");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
                string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

                return UniqueID;
            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }
            catch
            {
                throw;
            }


        }


        /// <summary>
        /// Builds the mail Batch. Unlike the deadline builder, the field names come from
        /// newMail.LawfirmFields, looked up by the keys ID, InternalReference, userID, Date,
        /// Sender, FolderReference, CaseReference, MailReceivedBy, MailType and Notes. Every key
        /// must resolve to a field name. Field names, the ID and the user ID are inserted
        /// unescaped; only the mail's text values are escaped.
        /// </summary>
        private static XmlElement GetUpdateXmlItems(OBROTRA.BusinessObjects.Mail.objMail newMail, string userID, string lawfirmRecordID, string viewName, string command)
        {
            StringBuilder sbBody = new StringBuilder();


            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");


            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");


            //STATIC LIST: SPSMailRegistrationName
            batchElement.SetAttribute("ViewName", viewName);
            StringBuilder sb = new StringBuilder();

            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["ID"] + "'>" + lawfirmRecordID + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["InternalReference"] + "'>" + SecurityElement.Escape(newMail.InternalReference) + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["userID"] + "'>" + userID + "</Field>");
            // Date is read through .Value, so a mail without a date throws
            // InvalidOperationException here. The format follows the same culture rule for ':' as
            // the deadline builder.
            sb.Append("         <Field Name='" + newMail.LawfirmFields["Date"] + "'>" + newMail.Date.Value.ToString("yyyy-MM-dd HH:mm:ss") + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["Sender"] + "'>" + SecurityElement.Escape(newMail.Sender) + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["FolderReference"] + "'>" + SecurityElement.Escape(newMail.FolderReference) + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["CaseReference"] + "'>" + SecurityElement.Escape(newMail.CaseReference) + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["MailReceivedBy"] + "'>" + SecurityElement.Escape(newMail.MailReceivedBy) + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["MailType"] + "'>" + SecurityElement.Escape(newMail.MailType) + "</Field>");
            sb.Append("         <Field Name='" + newMail.LawfirmFields["Notes"] + "'>" + SecurityElement.Escape(newMail.Notes) + "</Field>");
            sb.Append("    </Method>");

            string a = sb.ToString();
            batchElement.InnerXml = a;

            return batchElement;
        }


        /// <summary>
        /// Process-identity overload against the proxy's default Url.
        /// </summary>
        public static Hashtable GetMailFromSharepoint(string IDLawfirmRecord)
        {
            return GetMailFromSharepoint(IDLawfirmRecord, null, null, null);
        }


        /// <summary>
        /// Reads one mail item by the ID before the first ';', like GetDeadlineFromSharepoint. Here
        /// the query options are sent, attachment urls are requested, and values are stored without
        /// HTML conversion. Null means GetListItems threw. An empty setting is not checked here, so
        /// the call goes out with an empty list name.
        /// </summary>
        public static Hashtable GetMailFromSharepoint(string IDLawfirmRecord, string user, string pass, string url)
        {
            Hashtable properties = new Hashtable();

            Lists listAuthenticated;
            if (user != null && user != string.Empty)
                listAuthenticated = GetListWithAuthentication(user, pass, url);
            else
                listAuthenticated = GetListAuthenticated(url);

            XmlNode nodeGetListItem = null;

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", string.Empty);
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            queryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc><IncludeAttachmentUrls>TRUE</IncludeAttachmentUrls>";
            query.InnerXml = "   <Where>       <Eq>           <FieldRef Name='ID' />           <Value Type='Number'>" + IDLawfirmRecord.Split(';')[0] + "</Value>       </Eq>   </Where>";

            try
            {
                nodeGetListItem = listAuthenticated.GetListItems(SPSMailRegistrationName, "", query, null, string.Empty, queryOptions, null);
            }
            catch { return null; }

            XmlNamespaceManager ns = new XmlNamespaceManager(nodeGetListItem.OwnerDocument.NameTable);
            // add the prefix name to the namespace. 

            ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
            ns.AddNamespace("z", "#RowsetSchema");
            ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
            ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
            ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");
            // the xpath query is now prefixed with the name we added to the manager above.
            XmlNodeList Xrows = nodeGetListItem.SelectNodes("//z:row", ns);
            foreach (XmlNode oXNode in Xrows)
            {
                foreach (XmlAttribute s in oXNode.Attributes)
                {
                    // The same duplicate-key rule as the deadline reader applies: a second row
                    // with the same attribute names makes Add throw.
                    properties.Add(s.Name, s.InnerText);
                }

            }

            listAuthenticated.Dispose();

            return properties;

        }


        /// <summary>
        /// Process-identity overload; the receiver is looked up as a user.
        /// </summary>
        public static string EditMailSharepointItem(OBROTRA.BusinessObjects.Mail.objMail newMail, string userReceiverDomain, string userReceiverLogin)
        {
            return EditMailSharepointItem(newMail, userReceiverDomain, userReceiverLogin, null, null, null, false);
        }

        /// <summary>
        /// Explicit-credential overload; the receiver is looked up as a user.
        /// </summary>
        public static string EditMailSharepointItem(OBROTRA.BusinessObjects.Mail.objMail newMail, string userReceiverDomain, string userReceiverLogin, string user, string pass, string url)
        {
            return EditMailSharepointItem(newMail, userReceiverDomain, userReceiverLogin, user, pass, url, false);
        }

        /// <summary>
        /// Editar um mail na lista
        /// </summary>
        /// <returns></returns>
        public static string EditMailSharepointItem(OBROTRA.BusinessObjects.Mail.objMail newMail, string userReceiverDomain, string userReceiverLogin, string user, string pass, string url, bool isUserGroup)
        {
            // Updates the mail item whose ID comes before the first ';' of
            // newMail.IDLawfirmRecord. The receiver is looked up as a group when isUserGroup is
            // true and as a user otherwise. Every exception is returned as its Message.
            string UserAssignedSPS = string.Empty;
            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSMailRegistrationName, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "Lista não encontrada";

                UserGroup UserGroupAuthenticated;
                if (user == null || user == string.Empty)
                    UserGroupAuthenticated = GetUserGroupAuthenticated(url);
                else
                    UserGroupAuthenticated = GetUserGroupWithAuthentication(user, pass, url);

                string sUserDomain;
                if (string.IsNullOrEmpty(userReceiverDomain) || string.IsNullOrEmpty(userReceiverLogin))
                    sUserDomain = userReceiverDomain + userReceiverLogin;
                else
                    sUserDomain = userReceiverDomain + "\\" + userReceiverLogin;

                if (isUserGroup)
                    UserAssignedSPS = GetServerGroupIDByGroupName(sUserDomain, UserGroupAuthenticated);
                else
                    UserAssignedSPS = GetServerUserIDByUsername(sUserDomain, UserGroupAuthenticated);
                
                if (UserAssignedSPS == string.Empty)
                    return "Utilizador não encontrado";

                // A null IDLawfirmRecord throws here, and the general catch below returns that
                // exception's message.
                string lawfirmRecordId = newMail.IDLawfirmRecord.Split(';')[0];
                
                XmlElement updateXmlItems = GetUpdateXmlItems(newMail, UserAssignedSPS, lawfirmRecordId, sListView, "Update");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
                string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

                return UniqueID;

            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        #endregion

        #region Attachments
        /// <summary>
        /// Adicionar anexo a um item de um ML
        /// </summary>
        /// <param name="user">utilizador de acesso ao portal</param>
        /// <param name="pass">password de acesso ao portal</param>
        /// <param name="url">url do site</param>
        /// <param name="listItemID">listItemID a que o anexo esta associado</param>
        /// <param name="file">ficheiro a anexar</param>
        /// <returns></returns>
        public static string AddMailAttachmentToList(string user, string pass, string url, string listItemID, OBROTRA.BusinessObjects.File.objFile file)
        {
            // Stays empty unless the list node has attributes; an empty name leads to the
            // "Ficheiro vazio" result below rather than a list error.
            string sListName = string.Empty;
            Lists listAuthenticated;
            string retVal;

            try
            {
                //obter lista
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSMailRegistrationName, listAuthenticated);

                // HasChildNodes guards the ChildNodes[0] access; a list node without attributes
                // falls through with an empty sListName.
                if (ndListAndView != null && ndListAndView.HasChildNodes)
                {
                    if (ndListAndView.ChildNodes[0].Attributes != null && ndListAndView.ChildNodes[0].Attributes.Count > 0)
                    {
                        try
                        {
                            sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                        }
                        catch
                        {
                            return "Lista não encontrada";
                        }
                    }
                }
                else
                    return "Lista não encontrada";

                // Uploads only when a list name was found and the file has content; a missing or
                // zero-length file returns "Ficheiro vazio" without calling the service.
                if (!string.IsNullOrEmpty(sListName) && file != null && file.File != null && file.File.Length > 0) 
                {
                    // The attachment name is Name and Extension joined as they are, so any dot
                    // must already be part of one of them. The service's return value is passed
                    // back unchanged.
                    retVal = listAuthenticated.AddAttachment(sListName, listItemID, file.Name + file.Extension, file.File);

                }
                else
                    retVal = "Ficheiro vazio";
            }
            catch (Exception e)
            {
                // Every exception, including those from building the proxy or resolving the list,
                // becomes "Ocorreu um erro: " plus the message.
                retVal = "Ocorreu um erro: " + e.Message;

            }

            return retVal;

        }
        /// <summary>
        /// Same upload flow as AddMailAttachmentToList, but against the deadline list.
        /// </summary>
        public static string AddDeadlineAttachmentToList(string user, string pass, string url, string listItemID, OBROTRA.BusinessObjects.File.objFile file)
        {
            string sListName = string.Empty;
            Lists listAuthenticated;
            string retVal;

            try
            {
                //obter lista
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSDistributionScheduleName, listAuthenticated);

                if (ndListAndView != null && ndListAndView.HasChildNodes)
                {
                    if (ndListAndView.ChildNodes[0].Attributes != null && ndListAndView.ChildNodes[0].Attributes.Count > 0)
                    {
                        try
                        {
                            sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                        }
                        catch
                        {
                            return "Lista não encontrada";
                        }
                    }
                }
                else
                    return "Lista não encontrada";

                if (!string.IsNullOrEmpty(sListName) && file != null && file.File != null && file.File.Length > 0)
                {
                    retVal = listAuthenticated.AddAttachment(sListName, listItemID, file.Name + file.Extension, file.File);
                }
                else
                    retVal = "Ficheiro vazio";
            }
            catch (Exception e)
            {
                retVal = "Ocorreu um erro: " + e.Message;

            }

            return retVal;

        }

        /// <summary>
        /// Lists the file names attached to one mail item. It returns null when the list is not
        /// found, and lets service exceptions reach the caller. Each attachment url is cut at '/'
        /// and the last segment kept, so ".../Attachments/7/a.pdf" gives "a.pdf".
        /// </summary>
        public static List<string> GetMailItemAttachments(string user, string pass, string url, string listItemID)
        {
            string sListName = string.Empty;
            Lists listAuthenticated;

            //obter lista
            if (user == null || user == string.Empty)
                listAuthenticated = GetListAuthenticated(url);
            else
                listAuthenticated = GetListWithAuthentication(user, pass, url);



            XmlNode ndListAndView = GetListAndView(SPSMailRegistrationName, listAuthenticated);
            string sListView;
            if (ndListAndView != null)
            {
                sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                // Only the list name is used below; the view node is still read, so a reply
                // without a second child throws here.
                sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
            }
            else
                return null;

            XmlNode ndGetAttachmentCollection = listAuthenticated.GetAttachmentCollection(sListName, listItemID);

            List<string> oAttachmentList = new List<string>();

            XmlNodeList nodeList = ndGetAttachmentCollection.ChildNodes;

            string[] fileName;

            foreach (XmlNode node in nodeList)
            {
                fileName = node.InnerText.Split(new char[] { '/' });
                if (fileName != null && fileName.Length > 0)
                    oAttachmentList.Add(fileName[fileName.Length - 1]);
            }

            return oAttachmentList;
        }

        /// <summary>
        /// Same as GetMailItemAttachments, but against the deadline list.
        /// </summary>
        public static List<string> GetDeadlineItemAttachments(string user, string pass, string url, string listItemID)
        {
            string sListName = string.Empty;
            Lists listAuthenticated;

            //obter lista
            if (user == null || user == string.Empty)
                listAuthenticated = GetListAuthenticated(url);
            else
                listAuthenticated = GetListWithAuthentication(user, pass, url);



            XmlNode ndListAndView = GetListAndView(SPSDistributionScheduleName, listAuthenticated);
            string sListView;
            if (ndListAndView != null)
            {
                sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
            }
            else
                return null;

            XmlNode ndGetAttachmentCollection = listAuthenticated.GetAttachmentCollection(sListName, listItemID);

            List<string> oAttachmentList = new List<string>();

            XmlNodeList nodeList = ndGetAttachmentCollection.ChildNodes;

            string[] fileName;

            foreach (XmlNode node in nodeList)
            {
                fileName = node.InnerText.Split(new char[] { '/' });
                if (fileName != null && fileName.Length > 0)
                    oAttachmentList.Add(fileName[fileName.Length - 1]);
            }

            return oAttachmentList;
        }
        #endregion

        #region EDIT ENDDATE
        /// <summary>
        /// Updates only the end date, title and second assignee of an existing deadline. Unlike
        /// EditDeadlineSharepointItem, no user lookup result is checked, so unknown logins give
        /// empty IDs and the update is still sent. User lookups run as the process identity through
        /// GetUserGroupAuthenticated whatever user and pass are, and every exception is returned as
        /// its Message.
        /// </summary>
        public static string EditDeadlineSharepointItemEndDate(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string UserAssignedTo1Domain, string UserAssignedTo1Username, string UserAssignedTo2Domain, string UserAssignedTo2Username, string user, string pass, string url)
        {
            string UserAssignedSPS1 = string.Empty, CustomerManager = string.Empty, UserAssignedSPS2 = string.Empty;
            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSDistributionScheduleName, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "Lista não encontrada";

                UserGroup UserGroupAuthenticated = GetUserGroupAuthenticated(url);

                UserAssignedSPS1 = GetServerUserIDByUsername(UserAssignedTo1Domain + "\\" + UserAssignedTo1Username, UserGroupAuthenticated);

                UserAssignedSPS2 = GetServerUserIDByUsername(UserAssignedTo2Domain + "\\" + UserAssignedTo2Username, UserGroupAuthenticated);
                                
                // The same precondition as the other deadline paths applies: CustomerManagerDomain
                // must be non-null whenever CustomerManagerLogin is set.
                if (newDeadline.CustomerManagerLogin != null && !newDeadline.CustomerManagerDomain.Equals(string.Empty))
                    CustomerManager = GetServerUserIDByUsername(newDeadline.CustomerManagerDomain + "\\" + newDeadline.CustomerManagerLogin, UserGroupAuthenticated);

                string lawfirmRecordId = newDeadline.IDLawfirmRecord.Split(';')[0];

                //definir todos os campos a alterar ´|*,*|
                XmlElement updateXmlItems = GetUpdateXmlItemsDateEnd(newDeadline, UserAssignedSPS1, UserAssignedSPS2, lawfirmRecordId, sListView, "Update", CustomerManager);

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
                string UniqueID = GetLawfirmRecordUniqueID(nodeReturn);

                return UniqueID;

            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// A narrower form of GetUpdateXmlItems whose Method writes only ID, Title, the field that
        /// receives userID2, and DueDateEnd; fields left out of the Batch keep their stored values.
        /// It still replaces a null Notes on the caller's object with string.Empty.
        /// </summary>
        private static XmlElement GetUpdateXmlItemsDateEnd(OBROTRA.BusinessObjects.Deadline.objDeadline newDeadline, string userID, string userID2, string lawfirmRecordID, string viewName, string command, string customerManagerUserID)
        {
            StringBuilder sbBody = new StringBuilder();


            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");

            if (string.IsNullOrEmpty(newDeadline.Notes))
                newDeadline.Notes = string.Empty;

            sbBody.AppendLine(newDeadline.Notes);

            if (newDeadline.JudicialCaseDetails != null && !newDeadline.JudicialCaseDetails.Equals(string.Empty))
            {
                sbBody.AppendLine(newDeadline.JudicialCaseDetails);
            }

            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");


            //STATIC LIST: SPSDistributionScheduleName
            batchElement.SetAttribute("ViewName", viewName);
            StringBuilder sb = new StringBuilder();

            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='ID'>" + lawfirmRecordID + "</Field>");
            sb.Append("         <Field Name='Title'>" + SecurityElement.Escape(newDeadline.Title) + "</Field>");
            sb.Append("         <Field Name='Atribu_x00ed_do_x0020_a_x0020__x'>" + userID2 + "</Field>");
            // The same "yyyy-MM-dd HH:mm:ss" format as the full builder, with no time-zone
            // conversion and the culture's time separator.
            sb.Append("         <Field Name='DueDateEnd'>" + newDeadline.DateEnd.ToString("yyyy-MM-dd HH:mm:ss") + "</Field>");
            sb.Append("    </Method>");


            string a = sb.ToString();

            batchElement.InnerXml = a;

            return batchElement;
        }
        #endregion

        #region Priorities
        /// <summary>
        /// Returns the items of the given list whose DueDate is on or before today (DateTime.Today,
        /// local time) and whose Status is "Pendente", as one DataSet table. Null means
        /// GetListItems threw. The list argument is passed to GetListItems directly, without title
        /// resolution.
        /// </summary>
        public static System.Data.DataSet GetListLawfirm(string user, string pass, string url, string list)
        {
            System.Data.DataTable oDataTable = new System.Data.DataTable();
            Lists listAuthenticated;
            if (user != null && user != string.Empty)
                listAuthenticated = GetListWithAuthentication(user, pass, url);
            else
                listAuthenticated = GetListAuthenticated(url);

            XmlNode nodeGetListItem = null;

            //xml query to get the items due until the given date with status 'Pendente'

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", string.Empty);
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            queryOptions.InnerXml = "<IncludeMandatoryColumns>TRUE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc><IncludeAttachmentUrls>TRUE</IncludeAttachmentUrls>";
            DateTime dt = DateTime.Today;
            string sStatus = "Pendente";

            // IncludeTimeValue FALSE compares only the date part, so an item due later today still
            // matches.
            query.InnerXml = "   <Where>" +
            "   <And><Leq><FieldRef Name='DueDate'/><Value Type='DateTime' IncludeTimeValue='FALSE'>" + dt.ToString("yyyy-MM-dd") + "</Value></Leq>" +
            "       <Eq>" +
            "           <FieldRef Name='Status'/>" +
            "           <Value Type='Choice'>" + sStatus + "</Value>" +
            "       </Eq>" +
            "   </And>" +
            "   </Where>";

            try
            {
                nodeGetListItem = listAuthenticated.GetListItems(list, "", query, null, string.Empty, queryOptions, null);
            }
            catch (Exception) { return null; }

            XmlNamespaceManager ns = new XmlNamespaceManager(nodeGetListItem.OwnerDocument.NameTable);
            // add the prefix name to the namespace. 

            ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
            ns.AddNamespace("z", "#RowsetSchema");
            ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
            ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
            ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");
            // the xpath query is now prefixed with the name we added to the manager above.
            XmlNodeList Xrows = nodeGetListItem.SelectNodes("//z:row", ns);

            listAuthenticated.Dispose();
            return ConvertXmlNodeListToDataTable(Xrows);
        }

        //IDLawfirmRecord
        public static string UpdateListLawfirm(string idLawfirm, string user, string pass, string url, string list)
        {

            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(list, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "List not found";

                //definir todos os campos a alterar
                XmlElement updateXmlItems = UpdateListLawfirm(idLawfirm, sListView, "Update");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);

            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }

            return string.Empty;


        }

        /// <summary>
        /// Builds the one-method Batch for UpdateListLawfirm; idLawfirm is inserted unescaped.
        /// </summary>
        private static XmlElement UpdateListLawfirm(string idLawfirm, string viewName, string command)
        {
            StringBuilder sbBody = new StringBuilder();

            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");

            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");

            batchElement.SetAttribute("ViewName", viewName);
            string statusNewValue = "Concluído";
            StringBuilder sb = new StringBuilder();

            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='ID'>" + idLawfirm + "</Field>");
            sb.Append("         <Field Name='Status'>" + SecurityElement.Escape(statusNewValue) + "</Field>");
            sb.Append("    </Method>");


            string a = sb.ToString();

            batchElement.InnerXml = a;

            return batchElement;
        }
        #endregion


        #region FolderOpening
        /// <summary>
        /// Returns the rows of SPSFolderLawfirm where 'Folder_x0020_Created_x003f_' equals Boolean
        /// 0 and 'Internal_x0020_Reference' is empty, as one DataSet table. Null means GetListItems
        /// threw. The title setting is passed directly as the list name.
        /// </summary>
        public static System.Data.DataSet GetItemsLawfirm(string user, string pass, string url)
        {
            System.Data.DataTable oDataTable = new System.Data.DataTable();
            Lists listAuthenticated;
            if (user != null && user != string.Empty)
                listAuthenticated = GetListWithAuthentication(user, pass, url);
            else
                listAuthenticated = GetListAuthenticated(url);

            XmlNode nodeGetListItem = null;

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", string.Empty);
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            queryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc><IncludeAttachmentUrls>TRUE</IncludeAttachmentUrls>";
             
            query.InnerXml = "<Where>" +
                             "   <And>" +
                             "       <Eq>" +
                             "           <FieldRef Name='Folder_x0020_Created_x003f_'/>" +
                             "           <Value Type='Boolean'>0</Value>" +
                             "       </Eq>" + 
                             "       <IsNull>" +
                             "           <FieldRef Name='Internal_x0020_Reference' />" +
                             "       </IsNull>" +
                             "   </And>" +
                             "</Where>";
  
            try
            {
                
                nodeGetListItem = listAuthenticated.GetListItems(SPSFolderLawfirm, "", query, null, string.Empty, queryOptions, null);
            }
            catch (Exception) { return null; }

            XmlNamespaceManager ns = new XmlNamespaceManager(nodeGetListItem.OwnerDocument.NameTable);
            // add the prefix name to the namespace. 

            ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
            ns.AddNamespace("z", "#RowsetSchema");
            ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
            ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
            ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");
            // the xpath query is now prefixed with the name we added to the manager above.
            XmlNodeList Xrows = nodeGetListItem.SelectNodes("//z:row", ns);

            listAuthenticated.Dispose();
            return ConvertXmlNodeListToDataTable(Xrows);
        }

        /// <summary>
        /// Get Opening Form information from List
        /// </summary>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <param name="url"></param>
        /// <param name="domain"></param>
        /// <param name="status">0 - Pending Approval; 1 - Rejected; 2 - Approved; 3 - Draft</param>
        /// <param name="result">logging of response</param>
        /// <returns></returns>
        public static System.Data.DataSet OpeningFormGet(string user, string pass, string url, string domain, string status, out string result)
        {
            // result is set first so the out parameter is assigned on every path; it stays empty
            // unless the GetListItems call fails.
            System.Data.DataTable oDataTable = new System.Data.DataTable();
            Lists listAuthenticated;
            result = string.Empty;

            if (user != null && user != string.Empty)
                listAuthenticated = GetListWithAuthentication(user, pass, url, domain);
            else
                listAuthenticated = GetListAuthenticated(url);

            XmlNode nodeGetListItem = null;

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", string.Empty);
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            queryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc><IncludeAttachmentUrls>TRUE</IncludeAttachmentUrls>";

            // status is inserted unescaped into the ModStat value.
            query.InnerXml = "<Where>" + 
                            "    <Eq>" +
                            "          <FieldRef Name='_ModerationStatus'/>" +
                            "        <Value Type='ModStat'>" + status + "</Value>" +
                            "     </Eq>" +
                             " </Where>";

            try
            {

                // On failure, null is returned and result carries the message, source and stack
                // trace, each after a tab and ">>" marker.
                nodeGetListItem = listAuthenticated.GetListItems(SPSFolderLawfirm, "", query, null, string.Empty, queryOptions, null);
            }
            catch (Exception e) 
            {
                result = "\t>> OpeningFormGet()...\n";
                result += "\t>> Message: " + e.Message;
                result += "\t>> Source: " + e.Source;
                result += "\t>> StackTrace: " + e.StackTrace;
                return null; 
            }

            XmlNamespaceManager ns = new XmlNamespaceManager(nodeGetListItem.OwnerDocument.NameTable);
            // add the prefix name to the namespace. 

            ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
            ns.AddNamespace("z", "#RowsetSchema");
            ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
            ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
            ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");

            // the xpath query is now prefixed with the name we added to the manager above.
            XmlNodeList xRows = nodeGetListItem.SelectNodes("//z:row", ns);
            listAuthenticated.Dispose();
            return ConvertXmlNodeListToDataTable(xRows);
        }

        // This function convert the XmlNodeList to DataTable 
        private static DataSet ConvertXmlNodeListToDataTable(XmlNodeList xnl)
        {
            // Builds one table named "Table" with object columns added as new attribute names
            // appear. If row 1 has ows_ID and ows_Title and row 2 has ows_ID and ows_Status, the
            // columns are ows_ID, ows_Title and ows_Status; row 1's ows_Status and row 2's
            // ows_Title are DBNull. Values are stored as strings. An empty node list gives a table
            // with no columns and no rows.
            DataSet dt = new DataSet();
            dt.Tables.Add("Table");

            foreach (XmlNode xnode in xnl)
            {
                DataRow newRow = dt.Tables[0].NewRow();

                foreach (XmlAttribute col in xnode.Attributes)
                {
                    DataColumn theCol = new DataColumn(col.Name, typeof(object));
                    if (!dt.Tables[0].Columns.Contains(col.Name))
                        dt.Tables[0].Columns.Add(theCol);
                    newRow[col.Name] = col.InnerText;
                }
                dt.Tables[0].Rows.Add(newRow);
            }

            return dt;
        }

        //IDLawfirmRecord
        public static string UpdateItemsLawfirm(string internalReference, DateTime openingAccountingDate, string idLawfirm, string user, string pass, string url)
        {

            // Writes the internal reference and the opening accounting date to item idLawfirm of
            // SPSFolderLawfirm. It returns string.Empty once the call completes, returns a SOAP
            // fault's message as text, and lets other exceptions through.
            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSFolderLawfirm, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "List not found";

                //definir todos os campos a alterar
                XmlElement updateXmlItems = UpdateItemsLawfirm(internalReference, openingAccountingDate, idLawfirm, sListView, "Update");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);

            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }

            return string.Empty;


        }

        /// <summary>
        /// Builds the Batch for UpdateItemsLawfirm. internalReference is escaped, idLawfirm is
        /// inserted as it is, and the date uses the same culture-dependent "yyyy-MM-dd HH:mm:ss"
        /// format.
        /// </summary>
        private static XmlElement UpdateItemsLawfirm(string internalReference, DateTime openingAccountingDate, string idLawfirm, string viewName, string command)
        {
            StringBuilder sbBody = new StringBuilder();

            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");

            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");

            batchElement.SetAttribute("ViewName", viewName);
            StringBuilder sb = new StringBuilder();

            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='ID'>" + idLawfirm + "</Field>");
            sb.Append("         <Field Name='Internal_x0020_Reference'>" + SecurityElement.Escape(internalReference) + "</Field>");
            sb.Append("         <Field Name='Opening_x0020_Accounting_x0020_D'>" + openingAccountingDate.ToString("yyyy-MM-dd HH:mm:ss") + "</Field>");
            sb.Append("    </Method>");


            string a = sb.ToString();

            batchElement.InnerXml = a;

            return batchElement;
        }

        /// <summary>
        /// Update Moderation Status on List Item using Moderate command
        /// </summary>
        /// <param name="status">0 - Pending Approval; 1 - Rejected; 2 - Approved; 3 - Draft</param>
        /// <param name="comments"></param>
        /// <param name="idLawfirm"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <param name="domain"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string OpeningFormStatusUpdate(string status, string comments, string idLawfirm, string user, string pass, string domain, string url)
        {
            // Sends a "Moderate" Batch to SPSFolderLawfirm, which changes the item's approval
            // status and comments. With a user given, the domain-qualified credential is used. The
            // return contract matches UpdateItemsLawfirm: empty text once the call completes, a
            // SOAP fault's message as text, other exceptions thrown.
            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url, domain);

                XmlNode ndListAndView = GetListAndView(SPSFolderLawfirm, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "List not found";

                //definir todos os campos a alterar
                XmlElement updateXmlItems = OpeningFormStatusUpdate(status, comments, idLawfirm, sListView, "Moderate");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }

            return string.Empty;


        }

        /// <summary>
        /// status goes into _ModerationStatus unescaped, so it must be one of the codes listed
        /// above; comments are escaped.
        /// </summary>
        private static XmlElement OpeningFormStatusUpdate(string status, string comments, string idLawfirm, string viewName, string command)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");

            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");

            batchElement.SetAttribute("ViewName", viewName);
            StringBuilder sb = new StringBuilder();

            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='ID'>" + idLawfirm + "</Field>");
            sb.Append("         <Field Name='_ModerationStatus'>" + status + "</Field>");
            sb.Append("         <Field Name='_ModerationComments'>" + SecurityElement.Escape(comments) + "</Field>");
            sb.Append("    </Method>");


            string a = sb.ToString();

            batchElement.InnerXml = a;

            return batchElement;
        }
        #endregion


        #region Document Library_JudicialCase
        public static Hashtable GetFileInfoDocumentLibrary(string FileName, string url, string user, string pass)
        {

            // Results follow the deadline reader's pattern: an empty table when the library
            // setting is empty or no file matches, null when GetListItems throws, and one entry
            // per attribute otherwise.
            Hashtable properties = new Hashtable();

            if (String.IsNullOrEmpty(SPSDocumentLibrary)) return properties;

            Lists listAuthenticated;
            if (user != null && user != string.Empty)
                listAuthenticated = GetListWithAuthentication(user, pass, url);
            else
                listAuthenticated = GetListAuthenticated(url);

            XmlNode nodeGetListItem = null;

            XmlNode nodeGetList = GetListAndView(SPSDocumentLibrary, listAuthenticated);

            //CAMLQuery
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode query = xmlDocument.CreateNode(XmlNodeType.Element, "Query", string.Empty);
            XmlNode queryOptions = xmlDocument.CreateNode(XmlNodeType.Element, "QueryOptions", "");

            queryOptions.InnerXml = "<IncludeMandatoryColumns>FALSE</IncludeMandatoryColumns><DateInUtc>TRUE</DateInUtc>";
            // Matches on FileLeafRef, the file's name within the library, with the file name
            // escaped for the CAML text.
            query.InnerXml = "   <Where>       <Eq>           <FieldRef Name='FileLeafRef' />           <Value Type='Text'>" + SecurityElement.Escape(FileName) + "</Value>       </Eq>   </Where>";

            try
            {
                // Query options are not sent here, and the library title is passed directly as the
                // list name.
                nodeGetListItem = listAuthenticated.GetListItems(SPSDocumentLibrary, "", query, null, string.Empty, null, null);
            }
            catch { return null; }

            XmlNamespaceManager ns = new XmlNamespaceManager(nodeGetListItem.OwnerDocument.NameTable);
            // add the prefix name to the namespace. 

            ns.AddNamespace("sp", "http://schemas.microsoft.com/sharepoint/soap/");
            ns.AddNamespace("z", "#RowsetSchema");
            ns.AddNamespace("y", "http://schemas.microsoft.com/sharepoint/soap/ois/");
            ns.AddNamespace("w", "http://schemas.microsoft.com/WebPart/v2");
            ns.AddNamespace("d", "http://schemas.microsoft.com/sharepoint/soap/directory/");
            // the xpath query is now prefixed with the name we added to the manager above.
            XmlNodeList Xrows = nodeGetListItem.SelectNodes("//z:row", ns);
            // The same duplicate-key rule applies: two files with the same name in different
            // folders both match, and the second row makes Hashtable.Add throw.
            foreach (XmlNode oXNode in Xrows)
            {
                foreach (XmlAttribute s in oXNode.Attributes)
                {
                    if (s.InnerText.Contains("<"))
                    {
                        properties.Add(s.Name, DBUtils.GetStringFromHTML(s.InnerText.Trim()).Trim());
                    }
                    else
                    {
                        properties.Add(s.Name, s.InnerText);
                    }
                }
            }

            listAuthenticated.Dispose();

            return properties;
        }
        #endregion

        /// <summary>
        /// Writes CaseReference into the 'Processo' field of item idLawfirm in SPSDocumentLibrary.
        /// It returns string.Empty once UpdateListItems returns, returns a SOAP fault's message as
        /// text, and lets other exceptions reach the caller.
        /// </summary>
        public static string UpdateFileCase(string url, string CaseReference, string idLawfirm, string user, string pass)
        {
            try
            {
                Lists listAuthenticated;
                if (user == null || user == string.Empty)
                    listAuthenticated = GetListAuthenticated(url);
                else
                    listAuthenticated = GetListWithAuthentication(user, pass, url);

                XmlNode ndListAndView = GetListAndView(SPSDocumentLibrary, listAuthenticated);
                string sListName;
                string sListView;
                if (ndListAndView != null)
                {
                    sListName = ndListAndView.ChildNodes[0].Attributes["Name"].Value;
                    sListView = ndListAndView.ChildNodes[1].Attributes["Name"].Value;
                }
                else
                    return "List not found";

                //definir todos os campos a alterar
                XmlElement updateXmlItems = UpdateFileCase(CaseReference, idLawfirm, sListView, "Update");

                XmlNode nodeReturn = listAuthenticated.UpdateListItems(sListName, updateXmlItems);
            }
            catch (Microsoft.SharePoint.SoapServer.SoapServerException sse)
            {
                return sse.Message;
            }

            return string.Empty;


        }

        /// <summary>
        /// Builds the Batch for UpdateFileCase; CaseReference is escaped, while idLawfirm is
        /// inserted as it is and must be plain digits.
        /// </summary>
        private static XmlElement UpdateFileCase(string CaseReference, string idLawfirm, string viewName, string command)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement batchElement = xmlDocument.CreateElement("Batch");

            batchElement.SetAttribute("OnError", "Continue");
            batchElement.SetAttribute("ListVersion", "1");

            batchElement.SetAttribute("ViewName", viewName);
            StringBuilder sb = new StringBuilder();

            sb.Append("    <Method ID='1' Cmd='" + command + "'>");
            sb.Append("         <Field Name='ID'>" + idLawfirm + "</Field>");
            sb.Append("         <Field Name='Processo'>" + SecurityElement.Escape(CaseReference) + "</Field>");
            sb.Append("    </Method>");


            string a = sb.ToString();

            batchElement.InnerXml = a;

            return batchElement;
        }

    }
}
