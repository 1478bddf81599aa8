/*
 * Holds the serialised parameters shared by the two random colour layers. For each of three
 * parameters it keeps a min, max, cycle and start value, plus lowest and highest bounds, and it
 * also keeps a cycle-sync flag and bounds for the cycle. The subclasses only choose which engine
 * layer to create. getLayer then sets the dwell range and hands this object and the layer to
 * RandomLayerBase.FromSerialisedFormInner, which copies the rest across.
 */
using System;
using CMLayer = Obrilia.Mandel.Engine.ColourMaps.Layer;

using Obrilia.Mandel.Engine.ColourMaps.Layers;

namespace Obrilia.Mandel.Serialize.ColourLayers {
    /// <summary>
    /// The random values and user bounds of a random layer (RandomLayerBase), parameter by
    /// parameter.
    /// </summary>
    public abstract class RandomLayer3Base : ColourLayer {
        public Double P1Min { get; set; }
        public Double P1Max { get; set; }
        public Double P1Cycle { get; set; }
        public Double P1Start { get; set; }
        public Double P2Min { get; set; }
        public Double P2Max { get; set; }
        public Double P2Cycle { get; set; }
        public Double P2Start { get; set; }
        public Double P3Min { get; set; }
        public Double P3Max { get; set; }
        public Double P3Cycle { get; set; }
        public Double P3Start { get; set; }
        public Boolean CycleSync { get; set; }
        public Double P1Lowest { get; set; }
        public Double P1Highest { get; set; }
        public Double P2Lowest { get; set; }
        public Double P2Highest { get; set; }
        public Double P3Lowest { get; set; }
        public Double P3Highest { get; set; }
        public Double CycLowest { get; set; }
        public Double CycHighest { get; set; }

        /// <summary>
        /// Being private protected, this method can be called only by subclasses in the same
        /// assembly. It returns the same layer object it was given, typed as the engine's base
        /// Layer.
        /// </summary>
        private protected CMLayer getLayer(RandomLayerBase layer) {
            layer.MinDwell = getMinDwell();
            layer.MaxDwell = getMaxDwell();
            RandomLayerBase.FromSerialisedFormInner(this, layer);
            return layer;
        }
    }

    public class RandomRGBLayer3 : RandomLayer3Base {
        internal override CMLayer GetLayer() {
            // The RGB and HSL forms differ only in which engine class is created here.
            return getLayer(new RandomRGBLayer());
        }
    }

    public class RandomHSLLayer3 : RandomLayer3Base {
        internal override CMLayer GetLayer() {
            return getLayer(new RandomHSLLayer());
        }
    }
}
