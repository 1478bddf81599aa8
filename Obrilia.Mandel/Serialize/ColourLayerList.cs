/*
 * Holds the saved colour layers and rebuilds an engine LayeredColourMap from them.
 */
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.Serialize {
    public class ColourLayerList {

        public ColourLayer[] AllLayers {
            get;
            set;
        }

        internal LayeredColourMap GetColourMap() {
            LayeredColourMap _map = new LayeredColourMap();
            // Layers are added in reverse array order; with three entries, the map receives [2],
            // then [1], then [0].
            for (int i = 0; i < AllLayers.Length; i++) {
                _map.AddLayer(AllLayers[AllLayers.Length - i - 1].GetLayer());
            }

            return _map;
        }

    }
}
