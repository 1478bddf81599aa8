/*
 * Saved Julia set: an auto-dwell setting stored by name, a manual maximum dwell, and the Julia
 * constant as Definition_X and Definition_Y. GetFractal turns these, together with the base
 * class's Smoothing flag, into an engine Julia fractal.
 */
using System;

using System.Xml.Serialization;

using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.UserFractals;


namespace Obrilia.Mandel.Serialize.Fractals {
    public class JuliaSet3 : Fractal {
        public JuliaSet3() {
        }

        public String AutoDwellSettings {
            get;
            set;
        }
        public long MaxDwell {
            get;
            set;
        }
        public double Definition_X {
            get;
            set;
        }
        public double Definition_Y {
            get;
            set;
        }

        internal override UserFractal GetFractal()
        {
            // MaxDwell is used only when the name resolves to Manual; any other setting is passed
            // on and MaxDwell is ignored. Unlike MandelbrotSet3, no exception is wrapped here, so
            // errors from these calls propagate unchanged.
            App.Enum.AutoDwellSettings s = App.Enum.AutoDwellSettings.GetFromName(AutoDwellSettings);
            if (s == App.Enum.AutoDwellSettings.Manual) {
                return new Obrilia.Mandel.Engine.UserFractals.Julia(Definition_X, Definition_Y, MaxDwell, Smoothing);
            }
            else {
                return new Obrilia.Mandel.Engine.UserFractals.Julia(Definition_X, Definition_Y, s, Smoothing);
            }
        }
    }
}
