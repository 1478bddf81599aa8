/*
 * Holds the serialised form of two gradient colour layers, with their end colours stored as
 * strings, and builds the matching engine layer in GetLayer. Both classes follow the same order of
 * steps. They set the dwell range and the colours decoded by DeserialiseColour, and then call
 * SetEditingCheckpoint on the new layer before returning it.
 */
using System;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;

using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.Serialize.ColourLayers {
    /// <summary>
    /// The current gradient (GradedColourLayer).
    /// </summary>
    public class GradedColourLayer3 : ColourLayer {
        public String MinColour { get; set; }
        public String MaxColour { get; set; }

        internal override CMLayer GetLayer() {
            GradedColourLayer layer = new GradedColourLayer() { MinDwell = getMinDwell(), MaxDwell = getMaxDwell(), MinColor = DeserialiseColour(MinColour), MaxColor = DeserialiseColour(MaxColour) };
            layer.SetEditingCheckpoint();
            return layer;
        }
    }

    /// <summary>
    /// The gradient of the first version (LegacyGradedColourLayer).
    /// </summary>
    public class GradedColourLayer2 : ColourLayer {
        public String MinColour { get; set; }
        public String MaxColour { get; set; }

        internal override CMLayer GetLayer() {
            // This takes the same steps as GradedColourLayer3 but creates the legacy layer class,
            // so each saved form loads into its own engine type.
            LegacyGradedColourLayer layer = new LegacyGradedColourLayer() { MinDwell = getMinDwell(), MaxDwell = getMaxDwell(), MinColor = DeserialiseColour(MinColour), MaxColor = DeserialiseColour(MaxColour) };
            layer.SetEditingCheckpoint();
            return layer;
        }
    }
}
