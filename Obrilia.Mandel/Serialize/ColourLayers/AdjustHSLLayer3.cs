/*
 * Saved form of a layer that shifts hue, saturation and brightness within a dwell range.
 */
using System;
using System.Xml.Serialization;
using SysColor = System.Drawing.Color;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;

using Obrilia.Mandel.Engine.ColourMaps.Layers;
using System.Drawing;

namespace Obrilia.Mandel.Serialize.ColourLayers {
    public class AdjustHSLLayer3 : ColourLayer {
        public Int32 Hue { get; set; }
        public Int32 Sat { get; set; }
        public Int32 Bright { get; set; }

        /// <summary>
        /// Copies the dwell bounds and the three adjustments into an engine AdjustHSLLayer, then
        /// calls SetEditingCheckpoint before returning it, as BandedColourLayer3 does.
        /// </summary>
        internal override CMLayer GetLayer() {
            AdjustHSLLayer layer = new AdjustHSLLayer() { MinDwell = getMinDwell(), MaxDwell = getMaxDwell(), HueAdjust = Hue, SaturationAdjust = Sat, BrightnessAdjust = Bright };
            layer.SetEditingCheckpoint();
            return layer;
        }
    }
}
