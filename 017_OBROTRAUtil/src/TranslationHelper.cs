/*
 * Machine-translates a text between two cultures through one of two web services and returns the
 * result as a string. TranslateGoogle sends the text in a query string to Google Translate and
 * pulls the span with id result_box out of the returned HTML. TranslateBing gets a bearer token
 * from GetAccessToken and then reads the Microsoft Translator XML reply. Both convert culture
 * names to two-letter codes through InitLanguageMap and catch every exception, returning its
 * message, so a caller cannot tell an error text from a translation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using HtmlAgilityPack;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Xml;

namespace OBROTRA.Util
{
    public class TranslationHelper
    {
        private static string UrlGoogle = "https://translate.google.com/";
        private static string UrlBing = "http://api.microsofttranslator.com/v2/Http.svc/Translate?text=";

        public static string TranslateGoogle(string fromCultureKey,string toCultureKey, string text)
        {
            try
            {
                Dictionary<string, string> dictLanguageMap = new Dictionary<string, string>();
                // The map is built fresh on every call, because filling an existing dictionary a
                // second time would throw on the duplicate keys.
                InitLanguageMap(dictLanguageMap);

                // A culture name missing from the map throws KeyNotFoundException, which the catch
                // turns into the returned message.
                string workingPostData = GetPostData(dictLanguageMap[fromCultureKey], dictLanguageMap[toCultureKey], text);

                string url = UrlGoogle + "?" + workingPostData;

                Uri uriLink = new Uri(url);
                WebClient wb = new WebClient();
                wb.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                wb.UploadStringCompleted += new UploadStringCompletedEventHandler(wc_UploadStringCompleted);
                // Posts an empty body; every parameter travels in the query string built above.
                string ret = wb.UploadString(uriLink, string.Empty);

                HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                // The whole response is HTML-decoded before parsing, so InnerText yields plain
                // characters rather than entities.
                ret = System.Web.HttpUtility.HtmlDecode(ret);
                doc.LoadHtml(ret);
               
                var nodes = doc.DocumentNode.SelectSingleNode("//span[@id='result_box']");

                // A page without the result_box span yields an empty string, not an error.
                string translate=nodes !=null? nodes.InnerText : string.Empty;

                if(translate!=null)
                    return translate.ToString();

                return string.Empty;

            }
            catch (Exception Ex)
            {
                return Ex.Message;
            }
        }
        /// <summary>
        /// Both pt-PT and pt-BR map to "pt", so the services receive no distinction between them.
        /// Culture names outside these eight keys are not supported by either translate method.
        /// </summary>
        private static void InitLanguageMap(Dictionary<string, string> languageMap)
        {
           

            languageMap.Add("pt-PT", "pt");
            languageMap.Add("en-US", "en");
            languageMap.Add("fr-FR", "fr");
            languageMap.Add("es-ES", "es");
            languageMap.Add("de-DE", "de");
            languageMap.Add("zh-MO", "zh");
            languageMap.Add("pt-BR", "pt");
            languageMap.Add("tr-TR", "tr");

        }
        /// <summary>
        /// The content is URL-encoded, while the language codes are inserted as given and joined by
        /// "|" in langpair.
        /// </summary>
        private static string GetPostData(string fromLanguage, string toLanguage, string content)
        {
            string ret = string.Format("hl=en&ie=UTF8&oe=UTF8submit=Translate&langpair={0}|{1}", fromLanguage, toLanguage);

            ret += "&text=" + System.Web.HttpUtility.UrlEncode(content);
            return ret;
        }
        private static void wc_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(e.Result);
                var nodes = doc.DocumentNode.SelectSingleNode("//span[@id='result_box']");
                string translate = nodes != null ? nodes.InnerText : e.Error.Message;

            }
        }

        //Microsoft
        public static string TranslateBing(string fromCultureKey, string toCultureKey, string text)
        {
            try
            {
                Dictionary<string, string> dictLanguageMap = new Dictionary<string, string>();
                InitLanguageMap(dictLanguageMap);

                string url = UrlBing + System.Web.HttpUtility.UrlEncode(text) + "&from=" + dictLanguageMap[fromCultureKey] + "&to=" + dictLanguageMap[toCultureKey];
                WebRequest translationWebRequest = WebRequest.Create(url);
                // A new token is requested for every translation, and any failure there surfaces
                // as TranslateBing's returned message.
                translationWebRequest.Headers.Add("Authorization", GetAccessToken());
                WebResponse response = null;
                response = translationWebRequest.GetResponse();
                System.IO.Stream stream = response.GetResponseStream();


                Encoding enc = Encoding.GetEncoding("utf-8");
                StreamReader strReader = new StreamReader(stream, enc);

                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(strReader.ReadToEnd());

                // The reply is parsed as XML, and the text content of the whole document is
                // returned.
                return xDoc.InnerText;
            }
            catch (Exception Ex)
            {
                return Ex.Message;
            }
        }
        /// <summary>
        /// Performs an OAuth client-credentials POST, deserializes the JSON reply into
        /// AdmAccessToken, and returns its access_token prefixed with "Bearer " for the
        /// Authorization header. Exceptions are not caught here.
        /// </summary>
        private static string GetAccessToken()
        {
            string key = "YOUR_CLIENT_ID";
            string secret = "YOUR_CLIENT_SECRET";

            string oauthUrl = "https://datamarket.accesscontrol.windows.net/v2/OAuth2-13";

            string oauthPostData = string.Format("grant_type=client_credentials&client_id={0}&client_secret={1}&scope=http://api.microsofttranslator.com",
                                                 HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(secret));

            WebRequest oauthWebRequest = WebRequest.Create(oauthUrl);
            oauthWebRequest.ContentType = "application/x-www-form-urlencoded";
            oauthWebRequest.Method = "POST";

            // ASCII is enough because the form values are URL-encoded; ContentLength must match
            // the bytes written below.
            byte[] bytes = Encoding.ASCII.GetBytes(oauthPostData);
            oauthWebRequest.ContentLength = bytes.Length;

            using (Stream outputStream = oauthWebRequest.GetRequestStream())
            {
                outputStream.Write(bytes, 0, bytes.Length);
            }

            WebResponse response = oauthWebRequest.GetResponse();

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(AdmAccessToken));
            AdmAccessToken token = (AdmAccessToken)serializer.ReadObject(response.GetResponseStream());

            string accessToken = "Bearer " + token.access_token;

            return accessToken;
        }
    }
}
