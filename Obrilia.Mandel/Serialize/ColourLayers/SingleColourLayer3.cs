/*
 * Stores a single colour as a string, and in GetLayer builds a single-colour engine layer with the
 * saved dwell range and that decoded colour. It then marks the layer's editing checkpoint before
 * returning it.
 */
using System;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;

using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.Serialize.ColourLayers {
    public class SingleColourLayer3 : ColourLayer {
        public String Colour { get; set; }

        internal override CMLayer GetLayer() {
            SingleColourLayer layer = new SingleColourLayer() { MinDwell = getMinDwell(), MaxDwell = getMaxDwell(), UnderlyingColor = DeserialiseColour(Colour) };
            layer.SetEditingCheckpoint();
            return layer;
        }
    }
}
