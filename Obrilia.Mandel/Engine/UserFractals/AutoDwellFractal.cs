using Obrilia.Mandel.App.Enum;
using System;


namespace Obrilia.Mandel.Engine.UserFractals
{
    internal abstract class AutoDwellFractal : UserFractal
    {
        private AutoDwellSettings autoDwellSettings;

        internal long ManualMaximumDwell { get; private set; }

        protected AutoDwellFractal(AutoDwellSettings autoSettings, bool smoothing) : base(smoothing)
        {
            autoDwellSettings = autoSettings;
            // A zero manual maximum marks an auto-dwell fractal; GetSpecificMaximumDwell ignores
            // it while the settings are automatic.
            ManualMaximumDwell = 0;
        }

        protected AutoDwellFractal(long maximumDwell, bool smoothing) : base(smoothing)
        {
            autoDwellSettings = AutoDwellSettings.Manual;
            ManualMaximumDwell = maximumDwell;
        }

        protected long GetSpecificMaximumDwell(double magn)
        {
            // In manual mode the limit is fixed; otherwise it comes from the magnification through
            // the settings.
            if (!UsesAutoDwell)
            {
                return ManualMaximumDwell;
            }
            else
            {
                return AutoDwellSettings.ConvertToDwell(magn);
            }
        }

        protected bool UsesAutoDwell
        {
            get
            {
                return (autoDwellSettings != AutoDwellSettings.Manual);
            }
        }

        internal AutoDwellSettings AutoDwellSettings { get => autoDwellSettings; }

        /// <summary>
        /// generic estimation based on observations that need to be redone
        /// Not right anyway.  A good indication might be to just use the paint walker to count a few pixels and divide that up by distance travelled.
        /// Will be wrong, but in the good sense of being conservative (wrong because the dwell will almost certainly be un-even over the region).
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        internal override double EstimatedTimePerPixel (Quadrilateral q)
        {
            // The time per pixel grows almost linearly in the dwell limit; a limit of 1,000,000
            // gives about 0.0036.
            return Math.Pow((double)GetSpecificMaximumDwell (q.Magnification), 0.982196) / 229649800;          
        }
    }
}
