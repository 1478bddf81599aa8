using Obrilia.Mandel.App.Enum;

namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// User Fractal is a sealed class that encloses a Fractal object that is pretty well defined 
    /// to be calculated according to a specified Fractal use case
    /// </summary>
    internal abstract class UserFractal
    {
        internal bool smoothing { get; private set; }
        internal UserFractal(bool smoothing)
        {
            this.smoothing = smoothing;
        }
        /// <summary>
        /// The fractal is built for each quad because the dwell limit can depend on its
        /// magnification.
        /// </summary>
        internal abstract Fractal GetFractal(Quadrilateral q);
        internal abstract Quadrilateral getMasterQuad(int res);
        internal abstract bool IsSimilar(UserFractal toCompare);

        internal abstract Obrilia.Mandel.Serialize.Fractal GetSerialisedFractal();

        internal abstract double EstimatedTimePerPixel(Quadrilateral q);
    }
}
