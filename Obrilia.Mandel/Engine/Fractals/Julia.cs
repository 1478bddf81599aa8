/*
 * Computes a Julia set value for one point with a fixed base. It passes the base as the first pair
 * to the shared routine and the point as the second. A result at or above maxDwell marks the point
 * as in the set. Any other result is kept out of the set and clamped to at least 1.
 */
namespace Obrilia.Mandel.Engine.Fractals
{
    internal class Julia : Fractal
    {
        double juliaBaseX;
        double juliaBaseY;

        long maxDwell;
        bool    smooth;

        internal Julia(double juliaBaseX, double juliaBaseY, long maxDwell, bool smooth)
        {
            this.juliaBaseX = juliaBaseX; 
            this.juliaBaseY = juliaBaseY;
            this.maxDwell = maxDwell;
            this.smooth = smooth;
        }

        /// <summary>
        /// This is false, so executeBlock never fills block interiors from an all-in-set border for
        /// this fractal.
        /// </summary>
        internal override bool UsesBlocksToCalculate {get {return false;}}

        internal override Dwell CalculateValue(double cR, double cY)
        {
            float dwell = (float)MandelbrotFamilyFractalFromDll(juliaBaseX, juliaBaseY, cR, cY, maxDwell, smooth);
 
            if(dwell >= maxDwell)
                return new Dwell(true, (float)maxDwell);

            return new Dwell(false, (dwell<1f)?1f:dwell);
        }

        internal override Dwell DefaultInSetValue
        {
            get { return new Dwell(true, (float)maxDwell); }
        }
    }
}
