using System;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Class representing how the maximum dwell of a fractal is chosen: automatically from the
    /// magnification, by the current or the legacy rule, or manually.
    /// </summary>
    internal class AutoDwellSettings
    {
        /// <summary>
        /// The current rule: 200 × (1 + log10 magnification)^1.5, e.g. 200 at magnification 1 and
        /// about 1,600 at magnification 1,000.
        /// </summary>
        internal static readonly AutoDwellSettings Default = new AutoDwellSettings("Default", "Automatic",
            magn => (Int64)Math.Round(200 * Math.Pow(1 + Math.Max(0, Math.Log10(magn)), 1.5)));

        /// <summary>
        /// The rule of the first version, whose files saved no dwell: 100 per decade of
        /// magnification.
        /// </summary>
        internal static readonly AutoDwellSettings Legacy = new AutoDwellSettings("Legacy", "Automatic (Legacy)",
            magn => (Int64)Math.Round(100 * (1 + Math.Max(0, Math.Log10(magn)))));

        /// <summary>
        /// The fractal holds its own maximum dwell.
        /// </summary>
        internal static readonly AutoDwellSettings Manual = new AutoDwellSettings("Manual", "Manual", null);

        internal static AutoDwellSettings[] AllSettings
        {
            get { return new AutoDwellSettings[] { Default, Legacy, Manual }; }
        }

        private MagnToDwell magnToDwell;

        private AutoDwellSettings(string systemName, string displayName, MagnToDwell magnToDwell)
        {
            SystemName = systemName;
            DisplayName = displayName;
            this.magnToDwell = magnToDwell;
        }

        /// <summary>
        /// The name stored in files
        /// </summary>
        internal string SystemName { get; private set; }

        internal string DisplayName { get; private set; }

        internal static AutoDwellSettings GetFromName(string systemName)
        {
            foreach (AutoDwellSettings settings in AllSettings)
            {
                if (settings.SystemName == systemName) return settings;
            }
            throw new ArgumentOutOfRangeException("systemName", "There are no automatic dwell settings called " + systemName);
        }

        internal Int64 ConvertToDwell(double magnification)
        {
            if (magnToDwell == null)
            {
                throw new InvalidOperationException("Manual dwell settings give no dwell from a magnification");
            }
            return magnToDwell(magnification);
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
