using System;
using Obrilia.Kuler.Serialize;

namespace Obrilia.Kuler
{
	public class ColourTheme
	{
        internal ColourTheme(ThemeItem theme)
        {
            this.Name = theme.themeTitle;
            this.ID = theme.themeID;
            this.Rating = theme.themeRating;
            this.DownloadCount = theme.themeDownloadCount;
            // Creation date is read as yyyyMMdd from its first eight characters, so "20120315"
            // gives 15 March 2012; shorter text throws.
            this.Created = new DateTime(int.Parse(theme.themeCreatedAt.Substring(0,4)), int.Parse(theme.themeCreatedAt.Substring(4,2)), int.Parse(theme.themeCreatedAt.Substring(6,2)));
            // Tags arrive as one comma-space separated string; empty pieces are dropped, so an
            // empty string gives an empty array.
            this.Tags = theme.themeTags.Split(new string[]{", "}, StringSplitOptions.RemoveEmptyEntries);

            // Swatches keep feed order; a theme without a swatch list throws here, since the array
            // would be null.
            this.Swatches = new ColourSwatch[theme.swatch.Length];
            for(int loop=0; loop<theme.swatch.Length; loop++)
            {
                this.Swatches[loop] = new ColourSwatch(theme.swatch[loop]);
            }
        }
        
        /// <summary>
        /// Gets the name of the theme.
        /// </summary>
        public string Name{ get; private set; }
        /// <summary>
        /// Gets the ID of the theme.
        /// </summary>
        public string ID { get; private set; }
        /// <summary>
        /// Gets the creation date of the theme
        /// </summary>
        public DateTime Created { get; private set; }
        /// <summary>
        /// Gets the number of downloads of this theme
        /// </summary>
        public long DownloadCount { get; private set; }
        /// <summary>
        /// Gets the Star Rating of the theme.
        /// </summary>
        public int Rating { get; private set; }
        /// <summary>
        /// Gets the Tags associated with the theme.
        /// </summary>
        public string[] Tags { get; private set; }
        /// <summary>
        /// Gets the individual colours that make up the theme
        /// </summary>
        public ColourSwatch[] Swatches { get; private set; }
	}
}
