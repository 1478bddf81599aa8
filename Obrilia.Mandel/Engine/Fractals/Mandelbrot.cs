/*
 * Computes a Mandelbrot value for one point. It passes the point first and zeros as the second
 * pair to the shared routine. Results at or above maxDwell count as in the set, and other results
 * are clamped to at least 1.
 */
using System;

namespace Obrilia.Mandel.Engine.Fractals
{
    // Define the fractal type
    internal class Mandelbrot : Fractal
    {
        long maxDwell;
        bool    smooth;

        internal Mandelbrot(long maxDwell, bool smooth)
        {
            this.maxDwell = maxDwell;
            this.smooth = smooth;
        }

        // Calculate point for loaded fractal
        internal override Dwell CalculateValue(Double cR, Double cI)
        {
            float dwell = (float)MandelbrotFamilyFractalFromDll(cR, cI, 0, 0, maxDwell, smooth);

		    // Bump the count for development-mode stats
		    lock(CallCountLock)
		    {
			    // The counter is static and shared across threads, hence the lock. worker_DoWork
			    // resets it before each calculating run.
			    CallCount++;
		    }
 
            if(dwell >= maxDwell)
                return new Dwell(true, (float)maxDwell);


            return new Dwell(false, (dwell<1f)?1f:dwell);
        }

        /// <summary>
        /// This is true, so executeBlock can fill a block's interior with DefaultInSetValue when
        /// its whole border is in the set.
        /// </summary>
        internal override bool UsesBlocksToCalculate { get {return true;} }

        internal override Dwell DefaultInSetValue
        {
            get { return new Dwell(true, (float)maxDwell); }
        }

	    private static object CallCountLock = new object();
	    public static int CallCount = 0;

    }
}
