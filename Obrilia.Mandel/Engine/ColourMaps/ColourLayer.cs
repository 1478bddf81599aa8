using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps
{
    /// <summary>
    /// Maps a fractal Dwell to a colour.
    /// </summary>
    internal abstract class ColourLayer : Layer
    {
        // Apply the colour map to a point in a fractal to get the required colour
        internal abstract Color GetColour(Dwell d);
    }
}
