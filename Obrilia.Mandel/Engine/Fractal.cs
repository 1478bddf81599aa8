using System;
using System.Linq;

namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// The Fractal class describes a function that can be evaluated at a point on a plane to return 
    /// 
    /// The Fractal is T ->  Dwell, T  Real *Real for 2Dimensioanl Fractals
    /// 
    /// It may help to think about what this class does as 
    /// a) decouple the functions-over-the-plane from the generic routine for drawing it.
    /// b) Intentionally allow a different Fractal to be chosen and drawn without (too much) pain
    /// 
    /// All I'm really doing is having the Fractal class as a kind of base class for any function that is
    /// needed to be executed over an argument space
    /// </summary>
    internal abstract class Fractal
    {
        /// <summary>
        /// This flag is set but never read.
        /// </summary>
        private static bool UseCLR;

        static Fractal()
        {
        }

        /// <summary>
        /// This imports a native entry point using the same argument layout as the managed loop,
        /// with the dwell limit as uint.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("MX31Calc.dll")]
        internal static extern double MandelbrotFamilyFractal(double a, double b, double c, double d, uint e, bool smooth);

        protected double MandelbrotFamilyFractalFromDll(double a, double b, double c, double d, long e, bool smooth)
        {
            try
            {
                // The managed version runs here, so the native-load catches below are reached only
                // if that path throws them.
                return MandelbrotFamilyFractalFromCLR(a, b, c, d, e, smooth);
            }
            // This would happen if the dll wasn't there, should this occur
            catch (DllNotFoundException)
            {
                throw new ApplicationException("MX31Calc.dll could not be found");
            }
            // If the DLL is not updated correctly, this exception will be thrown
            catch (EntryPointNotFoundException)
            {
                throw new ApplicationException("MX31Calc.dll is not the required version");
            }
            catch (BadImageFormatException)
            {
                // A BadImageFormatException from a native image with the wrong bitness falls back
                // to the managed loop.
                UseCLR = true;
                return MandelbrotFamilyFractalFromCLR(a, b, c, d, e, smooth);
            }

        }

        /// <summary>
        /// This iterates z -&gt; z² + (a + bi), starting from z = c + di, until |z|² reaches 4 or
        /// the dwell reaches e; Mandelbrot and Julia differ only in which pair is the pixel and
        /// which is the constant.
        /// </summary>
        private double MandelbrotFamilyFractalFromCLR(double a, double b, double c, double d, long e, bool smooth)
        {

            long dwell = 0;
            double cl = c;
            double dl = d;

            // D starts below the escape bound of 4 so the loop always runs at least once when e is
            // positive.
            double D = 1;
            double DL = 1;

            while (D < 4 && dwell < e)
            {
                dwell++;
                double newC = cl * cl - dl * dl + a;
                dl = 2 * cl * dl + b;
                cl = newC;
                DL = D;
                D = cl * cl + dl * dl;
            }

            if (dwell >= e)
            {
                // Reaching the limit returns e exactly and skips smoothing, so non-escaping points
                // get no fractional part.
                return e;
            }

            if (smooth)
            {
                // This interpolates linearly where |z|² crossed 4 between the last two steps; with
                // DL 3 and D 7, the result is dwell + 0.25. The fraction is in (0, 1] because DL <
                // 4 <= D.
                return (dwell + ((4 - DL) / (D - DL)));
            }

            // This is the normal return
            return dwell;
        }

        /// <summary>
        /// Get the dwell value at a certain point in the Fractal
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        abstract internal Dwell CalculateValue(double x, double y);

        /// <summary>
        /// Does this Fractal evaluation Algorithm support evaluating multiple points in one call?
        /// </summary>
        abstract internal bool UsesBlocksToCalculate { get; }

        /// <summary>
        /// This is the Dwell this fractal type reports for a point taken to be inside the set.
        /// </summary>
        abstract internal Dwell DefaultInSetValue { get; }
    }
}
