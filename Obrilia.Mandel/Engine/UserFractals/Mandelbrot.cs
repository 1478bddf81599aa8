/*
 * Wraps the engine's Mandelbrot set as a user fractal, adding a despeckle grid on top of the
 * automatic or manual dwell that AutoDwellFractal handles. Both constructors pass the grid size
 * through setAntiAlias, which rejects values below 1. GetFractal asks for the dwell at the area's
 * magnification and wraps the engine fractal in AntiAliasFractal when the grid is larger than 1.
 * The time estimate, the saved form and Equals all take the grid size into account.
 */
using System;
using Obrilia.Mandel.Engine.Fractals;


namespace Obrilia.Mandel.Engine.UserFractals
{
    internal class Mandelbrot : AutoDwellFractal
    {
        int antiAlias;

        internal Mandelbrot(Obrilia.Mandel.App.Enum.AutoDwellSettings autoDwellSettings, int antiAlias, bool smoothing)
            : base(autoDwellSettings, smoothing)
        {
            setAntiAlias(antiAlias);
        }

        internal Mandelbrot(long maxDwell, int antiAlias, bool smoothing)
            : base(maxDwell, smoothing)
        {
            setAntiAlias(antiAlias);
        }

        private void setAntiAlias(int antiAlias)
        {
            // Each pixel is sampled on an antiAlias × antiAlias grid, so it must be at least 1.
            if (antiAlias < 1)
            {
                throw new ArgumentOutOfRangeException("antiAlias", "The despeckle dimension must be at least 1, not " + antiAlias);
            }
            this.antiAlias = antiAlias;
        }

        /// <summary>
        /// Side of the grid of points averaged into each pixel; 1 means no despeckling.
        /// </summary>
        internal int AntiAliasDimension { get => antiAlias; }

        internal override Fractal GetFractal(Quadrilateral q)
        {
            Fractal fractal = new Obrilia.Mandel.Engine.Fractals.Mandelbrot(GetSpecificMaximumDwell(q.Magnification), smoothing);
            // A grid of 1 samples each pixel once, so the engine fractal is returned without a
            // wrapper.
            return antiAlias == 1 ? fractal : new AntiAliasFractal(fractal, q.Step, antiAlias);
        }

        internal override Quadrilateral getMasterQuad(int res)
        {
            // The whole set lies within this region.
            return new Quadrilateral(-2.5, 1.0, -1.25, 1.25, res);
        }

        internal override double EstimatedTimePerPixel(Quadrilateral q)
        {
            // Each pixel costs antiAlias squared samples; a grid of 3 makes nine times the base
            // estimate.
            return base.EstimatedTimePerPixel(q) * antiAlias * antiAlias;
        }

        internal override bool IsSimilar(UserFractal toCompare)
        {
            // There is only one Mandelbrot set; dwell, despeckle and smoothing settings are
            // ignored here, unlike Equals.
            return toCompare is Mandelbrot;
        }

        internal override Obrilia.Mandel.Serialize.Fractal GetSerialisedFractal()
        {
            // MaxDwell holds the manual dwell even when automatic settings are chosen, so it is
            // kept if the user switches back to manual.
            return new Obrilia.Mandel.Serialize.Fractals.MandelbrotSet3
            {
                AutoDwellSettings = AutoDwellSettings.SystemName,
                MaxDwell = ManualMaximumDwell,
                AntiAlias = antiAlias,
                Smoothing = smoothing
            };
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Mandelbrot))
            {
                return false;
            }
            Mandelbrot m = (Mandelbrot)obj;
            return (AutoDwellSettings == m.AutoDwellSettings) && (ManualMaximumDwell == m.ManualMaximumDwell)
                && antiAlias == m.antiAlias && smoothing == m.smoothing;
        }

        public override int GetHashCode()
        {
            // Equal objects always share antiAlias, so this agrees with Equals; sets that differ
            // only in dwell or smoothing share a hash.
            return antiAlias;
        }

        public override string ToString()
        {
            return "Mandelbrot Set";
        }
    }
}
