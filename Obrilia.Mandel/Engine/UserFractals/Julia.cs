/*
 * Julia holds a fixed base point plus the dwell policy and smoothing flag inherited from
 * AutoDwellFractal. GetFractal turns these into an engine-level Julia for a given quadrilateral,
 * choosing the maximum dwell from that quad's magnification. Equals compares every setting, while
 * IsSimilar compares only the base point. So two instances that differ only in dwell or smoothing
 * are similar but not equal.
 */
using System;
using Obrilia.Mandel.Engine.Fractals;


namespace Obrilia.Mandel.Engine.UserFractals
{
    internal class Julia : AutoDwellFractal
    {
        double juliaBaseX;
        double juliaBaseY;

        internal Julia(double juliaBaseX, double juliaBaseY, Obrilia.Mandel.App.Enum.AutoDwellSettings autoDwellSettings, bool smoothing)
                    : base(autoDwellSettings, smoothing)
        {
            setJuliaBase(juliaBaseX, juliaBaseY);
        }

        private void setJuliaBase(double juliaBaseX, double juliaBaseY)
        {
            this.juliaBaseX = juliaBaseX;
            this.juliaBaseY = juliaBaseY;
        }

        internal Julia(double juliaBaseX, double juliaBaseY, long maxDwell, bool smoothing)
            : base(maxDwell, smoothing)
        {
            this.juliaBaseX = juliaBaseX;
            this.juliaBaseY = juliaBaseY;
        }

        internal Tuple<double, double> JuliaBase { get => new Tuple<double, double>(juliaBaseX, juliaBaseY) ; }

        #region IFractal Members
        internal override Fractal GetFractal(Quadrilateral q)
        {
            // With auto dwell the maximum comes from q.Magnification, so zooming in changes it;
            // with a manual setting it stays fixed.
            return new Obrilia.Mandel.Engine.Fractals.Julia(juliaBaseX, juliaBaseY, GetSpecificMaximumDwell(q.Magnification), smoothing);
                }

        internal override Quadrilateral getMasterQuad(int res)
        {
            // Both spans are 3 wide, so the constructor takes its else branch: Step is 3/res and
            // XRes is ceiling(res - 0.005), which is res, giving a square grid.
            return new Quadrilateral(-1.5, 1.5, -1.5, 1.5, res);
        }
        #endregion

        internal override bool IsSimilar(UserFractal toCompare)
        {
            if (!(toCompare is Julia))
            {
                return false;
            }
            Julia j = (Julia)toCompare;
            return ((j.juliaBaseX == juliaBaseX) && (j.juliaBaseY == juliaBaseY));
        }

        internal override Obrilia.Mandel.Serialize.Fractal GetSerialisedFractal()
        {
            // MaxDwell takes ManualMaximumDwell, which the auto-dwell constructor leaves at 0.
            return new Obrilia.Mandel.Serialize.Fractals.JuliaSet3
            {
                AutoDwellSettings = AutoDwellSettings.SystemName,
                MaxDwell = ManualMaximumDwell,
                Definition_X = JuliaBase.Item1,
                Definition_Y = JuliaBase.Item2,

                Smoothing = smoothing
            };
        }
        public override bool Equals(object obj)
        {
            if (!(obj is Julia))
            {
                return false;
            }
            Julia j = (Julia)obj;
            return (AutoDwellSettings == j.AutoDwellSettings) && (ManualMaximumDwell == j.ManualMaximumDwell)
               && (juliaBaseX == j.juliaBaseX && juliaBaseY == j.juliaBaseY) && smoothing == j.smoothing;

        }

        public override int GetHashCode()
        {
            // A constant hash still gives every pair of equal instances the same hash, whichever
            // fields Equals compares.
            return 1;
        }

        public override string ToString()
        {
            return "Julia Set ~(" + juliaBaseX.ToString("0.000") + "," + juliaBaseY.ToString("0.000") + ")";
        }
    }
}
