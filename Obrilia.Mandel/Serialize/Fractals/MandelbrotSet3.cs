/*
 * Saved Mandelbrot set: an auto-dwell setting stored by name, a manual maximum dwell, and an
 * anti-alias level. GetFractal builds an engine Mandelbrot, using Smoothing from the base class.
 */
using System;

using System.Xml.Serialization;

using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.UserFractals;


namespace Obrilia.Mandel.Serialize.Fractals {
    public class MandelbrotSet3 : Fractal {
        public MandelbrotSet3() { }

        public String AutoDwellSettings { get; set; }
        public long MaxDwell { get; set; }
        /// <summary>
        /// A file without this element leaves the default 0, which GetFractal treats as 1.
        /// </summary>
        public int AntiAlias { get; set; }

        internal override UserFractal GetFractal()
        {
            try {
                App.Enum.AutoDwellSettings s = App.Enum.AutoDwellSettings.GetFromName(AutoDwellSettings);
                if (s == App.Enum.AutoDwellSettings.Manual) {
                    // An AntiAlias of 0 is passed as 1, while any other value, such as 4, is
                    // passed unchanged.
                    return new Obrilia.Mandel.Engine.UserFractals.Mandelbrot(MaxDwell, AntiAlias == 0 ? 1 : AntiAlias, Smoothing);
                }
                else {
                    return new Obrilia.Mandel.Engine.UserFractals.Mandelbrot(s, AntiAlias == 0 ? 1 : AntiAlias, Smoothing);
                }
            }
            catch (ArgumentOutOfRangeException e) {
                // The engine's ArgumentOutOfRangeException is rethrown with the InvalidData
                // category, whose description the exception's Message places before this text.
                throw new SerialisationException(SerialisationExceptionCategory.InvalidData, "The data contained in the file was not valid. " + e.Message);
            }
        }
    }
}
