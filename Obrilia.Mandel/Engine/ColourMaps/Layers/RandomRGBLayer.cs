using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{//Summary
    //-------
    //A random number produced in this way alters all three pieces of the orginal script - it places everything into a RGB 
    //colour space. Hsl does seem more natural for our purposes, as sat and lum provide a much nicer way to get really feint greys,
    //so if you are generous with your pen-lift-offs you can get really nice luminocity contours.

    internal class RandomRGBLayer : RandomLayerBase
    {
        /// <summary>
        /// The minimum and maximum are drawn independently over the whole range.
        /// </summary>
        protected override bool SplitWholeRangeInHalf
        {
            get { return false; }
        }

        internal override string Param1_Name
        {
            get { return "Red"; }
        }
        internal override string Param2_Name
        {
            get { return "Green"; }
        }
        internal override string Param3_Name
        {
            get { return "Blue"; }
        }
        /// <summary>
        /// The other channels are held at zero, so each preview shows the pure channel alone.
        /// </summary>
        protected override double[] Param1_OtherParametersToShowRange
        {
            get { return new double[]{0,0}; }
        }
        protected override double[] Param2_OtherParametersToShowRange
        {
            get { return new double[] { 0, 0 }; }
        }
        protected override double[] Param3_OtherParametersToShowRange
        {
            get { return new double[] { 0, 0 }; }
        }

        /// <summary>
        /// Each parameter 0..100 maps to a 0..255 channel. For example, 50 gives 127.5, which
        /// Math.Round's banker's rounding makes 128.
        /// </summary>
        protected override Color DeriveColourFromParameters(double param1, double param2, double param3)
        {
            return Color.FromArgb(
                (int)Math.Round(param1 * 2.55, 0),
                (int)Math.Round(param2 * 2.55, 0),
                (int)Math.Round(param3 * 2.55, 0));
        }

        internal override Layer Clone()
        {
            RandomRGBLayer rrl = new RandomRGBLayer();
            CloneInner(rrl);
            return rrl;
        }

        internal override Obrilia.Mandel.Serialize.ColourLayer GetSerialisedLayer()
        {
            Obrilia.Mandel.Serialize.ColourLayers.RandomRGBLayer3 toReturn = new Obrilia.Mandel.Serialize.ColourLayers.RandomRGBLayer3();
            GetSerialisedLayerInner(toReturn);
            return toReturn;
        }

        /// <summary>
        /// Each mask has its own channel at zero and the other two full. Param1 gives cyan, Param2
        /// magenta and Param3 yellow.
        /// </summary>
        internal override Color Param1_Mask
        {
            get { return DeriveColourFromParameters(0, 100, 100); }
        }
        internal override Color Param2_Mask
        {
            get { return DeriveColourFromParameters(100, 0, 100); }
        }
        internal override Color Param3_Mask
        {
            get { return DeriveColourFromParameters(100, 100, 0); }
        }
    }
}
