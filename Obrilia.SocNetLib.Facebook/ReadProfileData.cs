/*
 * Reads data about the signed-in user from the Graph API "/me" endpoints. GetProfileField pulls
 * one field out of the JSON text with regular expressions, and GetProfilePicture retrieves the
 * profile image. Both catch every exception and return a success flag with either the value or an
 * error message.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using Obrilia.Basics;

namespace Obrilia.SocNetLib.Facebook
{
    public class ReadProfileData
    {
        // returns success, field value or error message
        public static Tuple<bool, string> GetProfileField (string authKey, string field)
        {
            string graphApiUrl = Properties.Settings.Default.GraphUrl + "/me?access_token=" + authKey + "&fields=" + field;
            try
            {
                string page = WebAccessHelper.GetWebPage (graphApiUrl, true, true);
                
                // A quoted value runs to the first quote that is not escaped; its escapes are
                // decoded.
                string quotedValue = "\"((?:[^\"\\\\]|\\\\.)*)\"";
                // Matches "field":"value" and captures the string contents, escapes included. For
                // the text {"x":"a\"b"} and field x, the capture is a\"b, which Regex.Unescape
                // turns into a"b.
                Regex value = new Regex ("\"" + field + "\":" + quotedValue);
                Regex errorMessage = new Regex ("\"error\":{[\\s\\S]*?\"message\":" + quotedValue);
                // The error check comes first, so an error body is reported even if it also
                // contains the field name.
                Match wordMatch = errorMessage.Match (page);
                if (wordMatch.Success) return new Tuple<bool, string> (false, "Facebook error: " + Regex.Unescape (wordMatch.Groups [1].Value));  

                wordMatch = value.Match (page);
                if (wordMatch.Success) return new Tuple<bool, string> (true, Regex.Unescape (wordMatch.Groups [1].Value));

                // A successful fetch without the field is reported as missing permission.
                return new Tuple<bool, string> (false, "Not authorised to retrieve " + field);

            }
            catch (Exception ex)
            {
                return new Tuple<bool, string> (false, ex.Message);
            }
        }
        /// <summary>
        /// On failure the Image is null and the third item holds the exception message.
        /// </summary>
        public static Tuple<bool, Image, string> GetProfilePicture (string authKey)
        {
             string graphApiUrl = Properties.Settings.Default.GraphUrl + "/me/picture?access_token=" + authKey;
            try
            {
                // facebook graph api redirects to real picture
                Image image = WebAccessHelper.RetrieveImage (graphApiUrl);
                return new Tuple<bool, Image, string> (true, image, "");
            }
            catch (Exception ex)
            {
                return new Tuple<bool, Image, string> (false, null, ex.Message);
            }
        }
    }
}
