using System.Drawing;
using System.Drawing.Imaging;

namespace Obrilia.Mandel.Engine.ColourMaps
{
    /// <summary>
    /// Changes a colour that has already been worked out.
    /// </summary>
    internal abstract class EffectLayer : Layer
    {
        // Apply the colour map to a point in a fractal to get the required colour
        internal abstract Color GetColour(Color baseColor);
    }
}
