/*
 * Creates a child web under the site at sSiteServer through the SharePoint client object model. It
 * fills a WebCreationInformation, queues it on the parent's web collection and sends it with one
 * ExecuteQuery. On success it returns the server and relative URL joined together. On any
 * exception it returns the arguments except the template, followed by the exception message, so
 * callers must read the text to tell success from failure.
 */
using System;
using System.Security;
using Microsoft.SharePoint.Client;
using CsWeb = Microsoft.SharePoint.Client.Web;

namespace OBROTRA.SPSUtil
{
  public static class SharePointClient
  {
    /// <summary>
    /// Generar nuevo sitio en SharePoint Foundation (sin CAML Queries)
    /// </summary>
    public static string AddSite(string sSiteServer, string sNewSiteURL, string sTitle, string sDescription, string sTemplate, int iLCID)
    {
      string sFullUrl = string.Empty;
      try
      {
        ClientContext oSiteClientContext = new ClientContext(sSiteServer);
        WebCollection oSiteWebs = oSiteClientContext.Web.Webs;
        WebCreationInformation oWebCreationInfo = new WebCreationInformation();           //sub site
        oWebCreationInfo.Title = sTitle;                                                  //titulo
        oWebCreationInfo.Description = sDescription;                                      //descipcion
        oWebCreationInfo.Language = iLCID;                                                //idioma 1053 = sueco, 1033 = ingles
        oWebCreationInfo.Url = sNewSiteURL;                                               //URL del sitio
        oWebCreationInfo.UseSamePermissionsAsParentSite = true;                           //True = Habilitar acceso heredado
        oWebCreationInfo.WebTemplate = sTemplate;                                         //ver definicion de template disponibles
       
        // Add only queues the creation; nothing reaches the server until ExecuteQuery runs on the
        // next line.
        oSiteWebs.Add(oWebCreationInfo);
        oSiteClientContext.ExecuteQuery();
        // No separator is inserted, so the result is a well-formed address only when sSiteServer
        // ends with a slash or sNewSiteURL starts with one.
        sFullUrl = sSiteServer + sNewSiteURL;
      }
      catch (Exception e)
      {
        sFullUrl = "Argumentos: " + sNewSiteURL + ", " + sTitle + ", " + sDescription + ", " + iLCID.ToString();
        sFullUrl += e.Message;
      }
      return sFullUrl;
    }
  }
}
