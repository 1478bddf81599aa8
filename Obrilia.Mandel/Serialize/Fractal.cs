#define ALLOW_BIN

#region using


using System.Xml.Serialization;

using Obrilia.Mandel.Serialize.ColourLayers;
using Obrilia.Mandel.Serialize.Dwells;
using Obrilia.Mandel.Serialize.Fractals;

using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.UserFractals;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.Engine.ColourMaps;

using Obrilia.Mandel.App;
using Obrilia.Mandel.App.Enum;

#endregion


namespace Obrilia.Mandel.Serialize
{
    /// <summary>
    /// Defines the region of the [complex] fractal image that was saved. This class is polymorphic, allowing
    /// Julia and Mandelbrot sets to be saved.
    /// </summary>
    [XmlInclude(typeof(Fractals.MandelbrotSet3))]
    [XmlInclude(typeof(Fractals.JuliaSet3))]
    public abstract class Fractal
    {
        /// <summary>
        /// Whether smoothing (anti-banding) has been enabled for this fractal
        /// </summary>
        public bool Smoothing;


        /// <summary>
        /// Converts the stored settings into the engine's fractal object.
        /// </summary>
        internal abstract UserFractal GetFractal();
    }
}
