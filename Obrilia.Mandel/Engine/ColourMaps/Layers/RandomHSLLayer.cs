using System;
using System.Drawing;

using Obrilia.Basics;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    //Summary
    //-------
    //This colour layer generates colours randomly but with a varying calculation of what the tint paramater
    //actually is. 

    //Normal random hue is great for escape regions, but terrible for extended set colouration, as there
    //is visible banding on the boundray between the set and escape region. This therefore means that the layer
    //is next-to-useless for anything you'd like to export. This was the reason that the export colour layer idea
    //was dropped - effectively the export would display only once on-screen, and then the colours would change.

    //Logically, this shouldn't happen - because only parts of the programme that browse the dwell, and not next
    //those that calculate it call the Colour layer. However, HSL as a colour space isn't the ideal in our case,
    //as far as I can gather.

    //The different varying functions of min/max/sawtooth/sine in this version are somewhat unsatisfactory.
    //However, it isn't easy to make a better one. For a start, we do not know where the end of the set lies,
    //and this is really the difficulty. Many zooms have the entire set included, and often round here on screen.

    //Idea: Maybe you need a gradient between the colour to be used as a substite in the set [pure black?]
    //and then at a certain range in from the set boundary, to start laying the colour outline to the layer.
    internal class RandomHSLLayer : RandomLayerBase
    {
        public RandomHSLLayer() { }
        /// <summary>
        /// True means the full default range 0..100 of each parameter has its minimum drawn from
        /// the lower half.
        /// </summary>
        protected override bool SplitWholeRangeInHalf
        {
            get { return true; }
        }

        internal override Layer Clone()
        {
            RandomHSLLayer rhl = new RandomHSLLayer();
            CloneInner(rhl);
            return rhl;
        }

        internal override Obrilia.Mandel.Serialize.ColourLayer GetSerialisedLayer()
        {
            Obrilia.Mandel.Serialize.ColourLayers.RandomHSLLayer3 toReturn = new Obrilia.Mandel.Serialize.ColourLayers.RandomHSLLayer3();
            GetSerialisedLayerInner(toReturn);
            return toReturn;
        }

        protected override Color DeriveColourFromParameters(double param1, double param2, double param3)
        {
            // Hue takes parameter 0..100 to 0..720 degrees, so it wraps twice. For example, 60
            // gives 432 % 360 = 72.
            double hue = (param1 * 7.2) % 360;
            // Saturation and luminosity map 0 to 0.5, 25 to 0, 75 to 1 and 100 back to 0.5 through
            // the sawtooth.
            double sat = sawtooth((param2 / 50) - 0.5);
            double lum = sawtooth((param3 / 50) - 0.5);
            return new HSLColor(hue, sat, lum).getColor();
        }

        /// <summary>
        /// Folds any value into 0..1 as a triangle wave: 1.3 gives 0.7, -0.4 gives 0.4 and 2.2
        /// gives 0.2.
        /// </summary>
        private double sawtooth(double x)
        {
            x = Math.Abs(x);
            x %= 2;
            if (x > 1) x = 2 - x;
            return x;
        }

        internal override string Param1_Name
        {
            get { return "Hue"; }
        }
        internal override string Param2_Name
        {
            get { return "Sat"; }
        }
        internal override string Param3_Name
        {
            get { return "Lum"; }
        }
        /// <summary>
        /// These are the fixed values for the other two parameters when one is previewed. The base
        /// class reads them in a per-parameter order.
        /// </summary>
        protected override double[] Param1_OtherParametersToShowRange
        {
            get { return new double[] { 75, 50 }; }
        }
        protected override double[] Param2_OtherParametersToShowRange
        {
            get { return new double[] { 50, 33.333 }; }
        }
        protected override double[] Param3_OtherParametersToShowRange
        {
            get { return new double[] { 33.333, 25 }; }
        }

        internal override Color Param1_Mask
        {
            get { return Color.Black; }
        }
        internal override Color Param2_Mask
        {
            get { return Color.Black; }
        }
        internal override Color Param3_Mask
        {
            get { return Color.Red; }
        }

    }
}
