/*
 * Shapes the feed XML for XmlSerializer: an rss root, a channel with a record count and items, and
 * each item holding one theme with its swatches. The theme element and everything inside it use
 * the kuler namespace, while channel, recordCount and item stay unqualified.
 */
using System.Xml.Serialization;

namespace Obrilia.Kuler.Serialize
{
    [XmlRoot("rss")]
    public class RssFileMain
    {
        public Channel channel;

        public SearchResults GetSearchResults()
        {
            return new SearchResults(this);
        }
    }
    
    public class Channel
    {
        public int recordCount;
        /// <summary>
        /// Each repeated item element becomes one array entry directly, with no wrapper element.
        /// </summary>
        [XmlElement]
        public Item [] item;
    }
    
    public class Item
    {
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public ThemeItem themeItem;
    }
    
    public class ThemeItem
    {
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public string themeID;
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public string themeTitle;
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public long themeDownloadCount;
        /// <summary>
        /// Kept as text; ColourTheme reads its first eight characters as year, month and day, so
        /// 20080115 becomes 15 January 2008.
        /// </summary>
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public string themeCreatedAt;
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public int themeRating;
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public string themeTags;
        /// <summary>
        /// Swatches sit inside one themeSwatches wrapper element, with one swatch element per array
        /// entry.
        /// </summary>
        [XmlArray("themeSwatches", Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        [XmlArrayItem("swatch", Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public ThemeSwatch [] swatch;
    }
    
    public class ThemeSwatch
    {
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public string swatchHexColor;
        [XmlElement(Namespace="http://kuler.adobe.com/kuler/API/rss/")]
        public int swatchIndex;
    }
}
