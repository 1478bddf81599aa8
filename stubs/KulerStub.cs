// Stand-in for the Kuler RSS service (get.cfm and search.cfm). It answers from the themes in
// kuler-themes.txt, filtering and ordering them as each request asks, in the RSS form that
// Obrilia.Kuler.Serialize reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;

namespace Obrilia.Stubs
{
    public class KulerStub : StubServer
    {
        private class Theme
        {
            internal string Id, Title;
            internal DateTime Created;
            internal long Downloads;
            internal int Rating;
            internal string[] Tags, Swatches;
        }

        private List<Theme> themes = new List<Theme>();
        private Random random = new Random();

        public KulerStub(int port, string themesFile = "kuler-themes.txt") : base(port)
        {
            foreach (string line in DataLines(themesFile))
            {
                string[] f = line.Split('|');
                themes.Add(new Theme
                {
                    Id = f[0], Title = f[1], Created = DateTime.Today.AddDays(-int.Parse(f[2])),
                    Downloads = long.Parse(f[3]), Rating = int.Parse(f[4]),
                    Tags = f[5].Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries), Swatches = f[6].Split(' ')
                });
            }
        }

        /// <summary>
        /// get.cfm?listtype=rating|popular|recent|random&timespan=days (0 for all time);
        /// search.cfm?searchQuery=tag:|title:|themeID:|hex: followed by the term
        /// </summary>
        protected override void Handle(HttpListenerContext context)
        {
            string page = context.Request.Url.AbsolutePath;
            var query = context.Request.QueryString;
            // Any non-empty key is accepted, whereas Kuler refuses a key it has not issued.
            if (string.IsNullOrEmpty(query["key"]))
            {
                Reply(context, 403, "text/plain", "An API key is required");
                return;
            }
            IEnumerable<Theme> found;
            if (page.EndsWith("/get.cfm"))
            {
                int days = int.Parse(query["timespan"] ?? "0");
                found = themes.Where(t => days == 0 || t.Created >= DateTime.Today.AddDays(-days));
                switch (query["listtype"])
                {
                    case "rating": found = found.OrderByDescending(t => t.Rating).ThenByDescending(t => t.Downloads); break;
                    case "popular": found = found.OrderByDescending(t => t.Downloads); break;
                    case "recent": found = found.OrderByDescending(t => t.Created); break;
                    case "random": found = found.OrderBy(t => random.Next()); break;
                    default: Reply(context, 400, "text/plain", "Unknown list type"); return;
                }
            }
            else if (page.EndsWith("/search.cfm"))
            {
                string search = query["searchQuery"] ?? "";
                int colon = search.IndexOf(':');
                string term = search.Substring(colon + 1).Trim();
                switch (colon < 0 ? "" : search.Substring(0, colon))
                {
                    case "tag": found = themes.Where(t => t.Tags.Contains(term, StringComparer.OrdinalIgnoreCase)); break;
                    case "title": found = themes.Where(t => t.Title.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0); break;
                    case "themeID": found = themes.Where(t => t.Id == term); break;
                    case "hex": found = themes.Where(t => t.Swatches.Contains(term, StringComparer.OrdinalIgnoreCase)); break;
                    default: found = themes.Where(t => (t.Title + " " + string.Join(" ", t.Tags)).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0); break;
                }
            }
            else
            {
                Reply(context, 404, "text/plain", "Not found");
                return;
            }
            Reply(context, 200, "application/rss+xml", rss(found.ToList()));
        }

        private static string rss(List<Theme> found)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<rss version=\"2.0\" xmlns:kuler=\"http://kuler.adobe.com/kuler/API/rss/\"><channel>");
            xml.Append("<recordCount>").Append(found.Count).Append("</recordCount>");
            // At most the first 20 themes are written, and startIndex and itemsPerPage are
            // ignored, where Kuler pages its results by them.
            foreach (Theme t in found.Take(20))
            {
                xml.Append("<item><title>").Append(SecurityElement.Escape(t.Title)).Append("</title><kuler:themeItem>");
                xml.Append("<kuler:themeID>").Append(t.Id).Append("</kuler:themeID>");
                xml.Append("<kuler:themeTitle>").Append(SecurityElement.Escape(t.Title)).Append("</kuler:themeTitle>");
                xml.Append("<kuler:themeDownloadCount>").Append(t.Downloads).Append("</kuler:themeDownloadCount>");
                xml.Append("<kuler:themeCreatedAt>").Append(t.Created.ToString("yyyyMMdd")).Append("</kuler:themeCreatedAt>");
                xml.Append("<kuler:themeRating>").Append(t.Rating).Append("</kuler:themeRating>");
                xml.Append("<kuler:themeTags>").Append(SecurityElement.Escape(string.Join(", ", t.Tags))).Append("</kuler:themeTags>");
                xml.Append("<kuler:themeSwatches>");
                for (int i = 0; i < t.Swatches.Length; i++)
                {
                    xml.Append("<kuler:swatch><kuler:swatchHexColor>").Append(t.Swatches[i]).Append("</kuler:swatchHexColor>");
                    xml.Append("<kuler:swatchIndex>").Append(i).Append("</kuler:swatchIndex></kuler:swatch>");
                }
                xml.Append("</kuler:themeSwatches></kuler:themeItem></item>");
            }
            return xml.Append("</channel></rss>").ToString();
        }
    }
}
