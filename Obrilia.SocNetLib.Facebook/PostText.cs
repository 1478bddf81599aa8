using System;
using System.IO;
using System.Net;
using Obrilia.Basics;

namespace Obrilia.SocNetLib.Facebook
{
    public class PostText
    {
        /// <summary>
        /// Returns "" on success. A failure once the request is sent, such as an HTTP error
        /// status, returns "Error" (WebPostRequest.GetResponse's answer). Otherwise it returns the
        /// WebExceptionStatus name. Optional arguments that are "" are not sent, while authToken
        /// and url always are.
        /// </summary>
        public static string PostLink (string authToken, string url, string thumbPictureUrl, string name, string caption, string description, string message)
        {
            // message to be posted will look something like https://graph.facebook.com/me/feed?link=
            //  <url>&picture=test&name=test&caption=test&description=test

            try
            {
                WebPostRequest wpr = new WebPostRequest (Properties.Settings.Default.GraphUrl + "/me/feed");    // Post Action   
                wpr.Add ("access_token", authToken);
                wpr.Add ("link", url);
                if (thumbPictureUrl != "") wpr.Add ("picture", thumbPictureUrl);
                if (name != "") wpr.Add ("name", name);
                if (caption != "") wpr.Add ("caption", caption);
                if (description != "") wpr.Add ("description", description);
                if (message != "") wpr.Add ("message", message);
                if (wpr.GetResponse () == "Error") return "Error";
                return "";                                                  // If successful
            }
            catch (WebException ex)
            {
                 if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader (ex.Response.GetResponseStream ());
                        string responseText = sr.ReadToEnd ();
                        ex.Response.Close ();
                        sr.Close ();
                        return responseText; // If Facebook returned a problem e.g. bad authorisation
                    }
                    catch (Exception)
                    {
                        return ex.Message;
                    }
                    finally
                    {
                        if (sr != null) {sr.Close ();sr.Dispose();}
                    }
                }
                // Covers failures with no HTTP response, such as "NameResolutionFailure" or
                // "Timeout".
                return ex.Status.ToString();                                   // If the request couldn't be made
            }
        }
    }
}
