/*
 * Checks that a Kuler RSS document, read by XmlSerializer into RssFileMain, is turned by
 * GetSearchResults into search results. The first test checks the record count and each theme's
 * ID, title, creation date, tags and swatch colours. The second checks that a channel with no item
 * elements gives an empty theme list rather than failing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Obrilia.Kuler;
using Obrilia.Kuler.Serialize;
using Xunit;

namespace Obrilia.Tests
{
    public class KulerTests
    {
        /// <summary>
        /// A one-item feed chosen to test parsing: the date is written as yyyyMMdd, the tag list
        /// ends in a comma and space, and the two hex colours differ in letter case.
        /// </summary>
        internal const string Rss =
            "<rss xmlns:kuler=\"http://kuler.adobe.com/kuler/API/rss/\"><channel><recordCount>7</recordCount>" +
            "<item><kuler:themeItem><kuler:themeID>42</kuler:themeID><kuler:themeTitle>Sea</kuler:themeTitle>" +
            "<kuler:themeDownloadCount>12</kuler:themeDownloadCount><kuler:themeCreatedAt>20120315</kuler:themeCreatedAt>" +
            "<kuler:themeRating>4</kuler:themeRating><kuler:themeTags>blue, sea, </kuler:themeTags><kuler:themeSwatches>" +
            "<kuler:swatch><kuler:swatchHexColor>FF8800</kuler:swatchHexColor><kuler:swatchIndex>0</kuler:swatchIndex></kuler:swatch>" +
            "<kuler:swatch><kuler:swatchHexColor>0000ff</kuler:swatchHexColor><kuler:swatchIndex>1</kuler:swatchIndex></kuler:swatch>" +
            "</kuler:themeSwatches></kuler:themeItem></item></channel></rss>";

        [Fact]
        public void RssTextBecomesThemesWithDatesTagsAndColours()
        {
            var file = (RssFileMain)new XmlSerializer(typeof(RssFileMain)).Deserialize(new StringReader(Rss));
            SearchResults results = file.GetSearchResults();
            Assert.Equal(7, results.RecordCount);
            ColourTheme theme = Assert.Single(results.Themes);
            Assert.Equal("Sea", theme.Name);
            Assert.Equal("42", theme.ID);
            Assert.Equal(new DateTime(2012, 3, 15), theme.Created);
            // The text "blue, sea, " gives only two tags, so each entry must be trimmed and the
            // empty last one dropped.
            Assert.Equal(new[] { "blue", "sea" }, theme.Tags);
            // FF8800 and 0000ff both come out with alpha 255, since the swatch text gives only
            // red, green and blue, and upper- and lower-case hex both parse.
            Assert.Equal(Color.FromArgb(255, 0xFF, 0x88, 0), theme.Swatches[0].Colour);
            Assert.Equal(Color.FromArgb(255, 0, 0, 0xFF), theme.Swatches[1].Colour);
        }

        [Fact]
        public void AChannelWithoutItemsGivesNoThemes()
        {
            var file = (RssFileMain)new XmlSerializer(typeof(RssFileMain)).Deserialize(
                new StringReader("<rss><channel><recordCount>0</recordCount></channel></rss>"));
            Assert.Empty(file.GetSearchResults().Themes);
        }
    }
}
