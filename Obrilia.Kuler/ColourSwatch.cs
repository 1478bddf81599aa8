/*
 * Turns one deserialized swatch into an index and a fully opaque colour.
 */
using System;
using System.Drawing;
using Obrilia.Kuler.Serialize;

namespace Obrilia.Kuler
{
	public class ColourSwatch
	{
        internal ColourSwatch(ThemeSwatch swatch)
        {
            this.Index = swatch.swatchIndex;
            // Parsing the hex text "FF8000" gives 0x00FF8000, whose alpha byte is zero, so the
            // outer call sets alpha to 255.
            this.Colour = Color.FromArgb (255, Color.FromArgb (int.Parse (swatch.swatchHexColor, System.Globalization.NumberStyles.HexNumber)));
        }

        public int Index
        {
            get; private set;
        }

        public Color Colour
        {
            get; private set;
        }
	}
}
