/*
 * Abstract XML-serialisable base for saved colour layers; the XmlInclude attributes name the eight
 * concrete types the serialiser accepts in their place. Each layer stores its minimum and maximum
 * dwell as an in-fractal flag plus an integer. SetMinMaxDwell fills these from an engine layer,
 * and getMinDwell and getMaxDwell rebuild engine Dwell values for subclasses' GetLayer. Colours
 * are stored as hexadecimal ARGB text.
 */
using System;
using System.Xml.Serialization;
using SysColor = System.Drawing.Color;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;
using Obrilia.Mandel.Serialize.ColourLayers;


namespace Obrilia.Mandel.Serialize
{
    [XmlInclude(typeof(SingleColourLayer3))]
    [XmlInclude(typeof(GradedColourLayer3))]
    [XmlInclude(typeof(GradedColourLayer2))]
    [XmlInclude(typeof(AdjustHSLLayer3))]
    [XmlInclude(typeof(BandedColourLayer3))]
    [XmlInclude(typeof(RandomRGBLayer3))]
    [XmlInclude(typeof(RandomHSLLayer3))]
    [XmlInclude(typeof(KulerLayer3))]
    public abstract class ColourLayer
    {
        public Boolean MinDwellIn { get; set; }
        public Int64 MinDwellValue { get; set; }

        public Boolean MaxDwellIn { get; set; }
        public Int64 MaxDwellValue { get; set; }

        internal void SetMinMaxDwell(CMLayer layer)
        {
            this.MinDwellIn = layer.MinDwell.InFractal;
            this.MinDwellValue = layer.MinDwell.DwellIntegralValue;
            this.MaxDwellIn = layer.MaxDwell.InFractal;
            this.MaxDwellValue = layer.MaxDwell.DwellIntegralValue;
        }

        protected Obrilia.Mandel.Engine.Dwell getMinDwell()
        {
            return getDwell(this.MinDwellIn, this.MinDwellValue);
        }

        protected Obrilia.Mandel.Engine.Dwell getMaxDwell()
        {
            return getDwell(this.MaxDwellIn, this.MaxDwellValue);
        }

        /// <summary>
        /// A positive value gives a finite dwell, and -1 gives an infinite dwell whose flag selects
        /// inside or outside the fractal. Zero or any other negative throws ArgumentException.
        /// </summary>
        private Obrilia.Mandel.Engine.Dwell getDwell(Boolean inFractal, Int64 value)
        {
            if (value > 0)
            {
                return new Obrilia.Mandel.Engine.Dwell(inFractal, value);
            }
            else if (value == -1)
            {
                if (!inFractal) return Obrilia.Mandel.Engine.Dwell.InfiniteOutsideFractal;
                else return Obrilia.Mandel.Engine.Dwell.InfiniteInsideFractal;
            }
            else
            {
                throw new ArgumentException("Cannot construct a dwell with value " + value);
            }
        }

        internal abstract CMLayer GetLayer();

        /// <summary>
        /// HexNumber parsing into Int32 reads eight digits as two's complement, so "FFFF0000" gives
        /// -65536, which FromArgb turns into opaque red.
        /// </summary>
        protected static System.Drawing.Color DeserialiseColour(String s)
        {
            return SysColor.FromArgb(Int32.Parse(s, System.Globalization.NumberStyles.HexNumber));
        }

        /// <summary>
        /// Inverse of DeserialiseColour; opaque red gives "FFFF0000", and leading zeros are not
        /// padded, so transparent black gives "0".
        /// </summary>
        internal static String SerialiseColour(SysColor c)
        {
            return c.ToArgb().ToString("X");
        }
    }
}
