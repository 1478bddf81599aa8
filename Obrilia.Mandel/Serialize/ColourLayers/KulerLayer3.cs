/*
 * Holds a theme-based colour layer's serialised settings: the theme id and name, the band widths,
 * the feathering percentage and its colours stored as strings. GetLayer sets the dwell range, then
 * lets the new layer copy everything else from this object through setFromSerialised, and then
 * marks its editing checkpoint.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;

using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.Serialize.ColourLayers {
    public class KulerLayer3 : ColourLayer {
        public String ThemeId { get; set; }
        public String ThemeName { get; set; }
        public Int32 BandWidths { get; set; }
        public Int32 PercentFeathered { get; set; }
        public String[] Colours { get; set; }

        /// <summary>
        /// The theme's colours, read from Colours
        /// </summary>
        [XmlIgnore]
        public Color[] ColourArray {
            // Builds a new array on every read by decoding each string with DeserialiseColour.
            // Because the property is marked XmlIgnore, it is never written out alongside Colours.
            get { return Array.ConvertAll(Colours, DeserialiseColour); }
        }

        internal override CMLayer GetLayer() {
            KulerLayer layer = new KulerLayer() { MinDwell = getMinDwell(), MaxDwell = getMaxDwell() };
            layer.setFromSerialised(this);
            layer.SetEditingCheckpoint();
            return layer;
        }
    }
}
