// Stand-in for the Facebook Graph calls the program makes: me?fields=, me/picture, me/photos
// and v2.8/me/permissions, and me/feed, which the Facebook library's PostText.PostLink posts to.
// It knows the users in facebook-users.txt by their access tokens, keeps what is posted to it,
// and answers an unknown token with Graph's error form.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace Obrilia.Stubs
{
    public class GraphStub : StubServer
    {
        private class User
        {
            internal string Id, Email;
            internal Color Picture;
            internal string[] Granted, Declined;
        }

        /// <summary>
        /// A photo posted to me/photos
        /// </summary>
        public class Photo
        {
            public string UserId, Message;
            public byte[] Image;
        }

        private Dictionary<string, User> users = new Dictionary<string, User>();

        public List<Photo> Photos { get; private set; }
        public List<NameValueCollection> FeedPosts { get; private set; }

        public GraphStub(int port, string usersFile = "facebook-users.txt") : base(port)
        {
            Photos = new List<Photo>();
            FeedPosts = new List<NameValueCollection>();
            foreach (string line in DataLines(usersFile))
            {
                string[] f = line.Split('|');
                users[f[0]] = new User
                {
                    Id = f[1], Email = f[2], Picture = ColorTranslator.FromHtml("#" + f[3]),
                    Granted = f[4].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
                    Declined = f[5].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                };
            }
        }

        protected override void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (path.StartsWith("/pictures/"))
            {
                sendPicture(context, path.Substring("/pictures/".Length));
                return;
            }
            // For a POST, the fields, access_token included, are read only from the body. A token
            // sent in the query string of a POST is therefore not found, whereas Graph also
            // accepts it there.
            NameValueCollection fields = context.Request.HttpMethod == "POST" ? readForm(context.Request) : context.Request.QueryString;
            User user;
            if (!users.TryGetValue(fields["access_token"] ?? "", out user))
            {
                Reply(context, 400, "application/json", "{\"error\":{\"message\":\"Invalid OAuth access token.\",\"type\":\"OAuthException\",\"code\":190}}");
                return;
            }
            switch (context.Request.HttpMethod + " " + path)
            {
                case "GET /me":
                    List<string> values = new List<string> { "\"id\":\"" + user.Id + "\"" };
                    // Only id and, when asked for, email are ever returned. Any other requested
                    // field is left out, where Graph returns each field it has for the user.
                    if ((fields["fields"] ?? "").Split(',').Contains("email"))
                    {
                        values.Add("\"email\":\"" + string.Concat(user.Email.Select(c => c > 126 || c == '@' ? "\\u" + ((int)c).ToString("x4") : HttpUtility.JavaScriptStringEncode(c.ToString()))) + "\"");
                    }
                    Reply(context, 200, "application/json", "{" + string.Join(",", values.ToArray()) + "}");
                    break;
                case "GET /me/picture":
                    // Graph redirects to the image on its own host. This stub redirects to its own
                    // /pictures/ path, which draws a plain 50 × 50 square in the user's colour.
                    context.Response.Redirect(Url + "/pictures/" + user.Id);
                    context.Response.Close();
                    break;
                case "GET /v2.8/me/permissions":
                    IEnumerable<string> permissions = user.Granted.Select(p => "{\"permission\":\"" + p + "\",\"status\":\"granted\"}")
                        .Concat(user.Declined.Select(p => "{\"permission\":\"" + p + "\",\"status\":\"declined\"}"));
                    Reply(context, 200, "application/json", "{\"data\":[" + string.Join(",", permissions.ToArray()) + "]}");
                    break;
                case "POST /me/photos":
                    if (!user.Granted.Contains("publish_actions"))
                    {
                        Reply(context, 403, "application/json", "{\"error\":{\"message\":\"(#200) Requires publish_actions permission\",\"type\":\"OAuthException\",\"code\":200}}");
                        return;
                    }
                    Photos.Add(new Photo { UserId = user.Id, Message = fields["message"], Image = Convert.FromBase64String(fields["source"] ?? "") });
                    Reply(context, 200, "application/json", "{\"id\":\"" + Photos.Count + "\",\"post_id\":\"" + user.Id + "_" + Photos.Count + "\"}");
                    break;
                // The post is kept without any permission check, unlike me/photos above and unlike
                // Graph, which refuses a feed post from a token without publish_actions.
                case "POST /me/feed":
                    FeedPosts.Add(fields);
                    Reply(context, 200, "application/json", "{\"id\":\"" + user.Id + "_" + FeedPosts.Count + "\"}");
                    break;
                default:
                    Reply(context, 404, "application/json", "{\"error\":{\"message\":\"Unknown path components: " + path + "\",\"type\":\"OAuthException\",\"code\":2500}}");
                    break;
            }
        }

        private void sendPicture(HttpListenerContext context, string userId)
        {
            User user = users.Values.First(u => u.Id == userId);
            using (Bitmap picture = new Bitmap(50, 50))
            using (MemoryStream png = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(picture)) g.Clear(user.Picture);
                picture.Save(png, ImageFormat.Png);
                Reply(context, 200, "image/png", png.ToArray());
            }
        }

        /// <summary>
        /// The fields of a form post, url-encoded or multipart; a file's bytes are given in base 64
        /// </summary>
        private static NameValueCollection readForm(HttpListenerRequest request)
        {
            byte[] body;
            using (MemoryStream copy = new MemoryStream())
            {
                request.InputStream.CopyTo(copy);
                body = copy.ToArray();
            }
            string type = request.ContentType ?? "";
            if (!type.StartsWith("multipart/form-data"))
            {
                return HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
            }
            NameValueCollection fields = new NameValueCollection();
            byte[] boundary = Encoding.ASCII.GetBytes("--" + type.Substring(type.IndexOf("boundary=") + "boundary=".Length));
            int start = indexOf(body, boundary, 0);
            while (start >= 0)
            {
                int headersStart = start + boundary.Length + 2;
                int next = indexOf(body, boundary, headersStart);
                int headersEnd = indexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headersStart);
                if (next < 0 || headersEnd < 0 || headersEnd > next) break;
                string headers = Encoding.ASCII.GetString(body, headersStart, headersEnd - headersStart);
                int nameAt = headers.IndexOf("name=\"") + "name=\"".Length;
                string name = headers.Substring(nameAt, headers.IndexOf('"', nameAt) - nameAt);
                int contentStart = headersEnd + 4;
                // Each part ends with CRLF before the next boundary
                byte[] content = new byte[Math.Max(0, next - 2 - contentStart)];
                Array.Copy(body, contentStart, content, 0, content.Length);
                fields[name] = headers.Contains("filename=") ? Convert.ToBase64String(content) : Encoding.UTF8.GetString(content);
                start = next;
            }
            return fields;
        }

        private static int indexOf(byte[] data, byte[] find, int from)
        {
            for (int i = from; i <= data.Length - find.Length; i++)
            {
                int j = 0;
                while (j < find.Length && data[i + j] == find[j]) j++;
                if (j == find.Length) return i;
            }
            return -1;
        }
    }
}
