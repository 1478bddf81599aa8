/*
 * Turns a deserialized feed into a record count and a themes array, with one theme per feed item,
 * in feed order.
 */
using System.Xml.Serialization;
using Obrilia.Kuler.Serialize;

namespace Obrilia.Kuler
{
    public class SearchResults
    {
        internal SearchResults(RssFileMain rssFile)
        {
            RecordCount = rssFile.channel.recordCount;
            // When the item array is null, Themes becomes an empty array instead of null, so
            // callers can loop without a check.
            Themes = new ColourTheme[(rssFile.channel.item == null ? 0 : rssFile.channel.item.Length)];
            for (int loop = 0; loop < Themes.Length; loop++)
            {
                Themes[loop] = new ColourTheme(rssFile.channel.item[loop].themeItem);
            }
        }

        public int RecordCount { get; private set; }

        public ColourTheme[] Themes { get; private set; }
    }
}
