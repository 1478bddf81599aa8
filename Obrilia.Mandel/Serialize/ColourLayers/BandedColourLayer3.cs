/*
 * Saved form of a banded colour layer, holding band colours as hex ARGB strings and band widths in
 * parallel arrays; GetLayer rebuilds the engine BandedColourLayer.
 */
using System;
using System.Xml.Serialization;
using SysColor = System.Drawing.Color;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;

using Obrilia.Mandel.Engine.ColourMaps.Layers;
using System.Drawing;

namespace Obrilia.Mandel.Serialize.ColourLayers
{
    public class BandedColourLayer3: ColourLayer
    {
        public String[] BandColours { get; set; }
        public Int32[] BandWidths { get; set; }

        internal override CMLayer GetLayer()
        {
            BandedColourLayer layer = new BandedColourLayer();
            layer.MinDwell = getMinDwell();
            layer.MaxDwell = getMaxDwell();
            // Entries are paired by index and the loop stops at the shorter array, so three
            // colours with two widths give two bands. Band i is inserted at position i + 1.
            for (int i = 0; i < BandColours.Length && i < BandWidths.Length; i++) {
                layer.AddColourBand(DeserialiseColour(BandColours[i]), BandWidths[i], i + 1);
            }
            // This deletion of index 0 runs only after the loop has placed the loaded bands from
            // index 1 upward.
            layer.DeleteColourBand(0);
            layer.SetEditingCheckpoint();
            return layer;
        }
    }
}
