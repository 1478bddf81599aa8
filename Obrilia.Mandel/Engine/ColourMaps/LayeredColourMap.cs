/*
 * Composes a stack of layers into one colour map, where each dwell is handed down the list from
 * index 0 until a layer claims it. Layers are added, removed and moved under a lock on the list,
 * and every structural change raises the map's Changed event. Layer Changed events are forwarded
 * the same way. A base layer sits permanently at the end of the list, and every count, copy,
 * comparison and serialisation skips it. The map can also be cloned, serialised and compared, and
 * it can draw a thumbnail strip that samples colours across the scale range found from its layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Obrilia.Mandel.Serialize;

namespace Obrilia.Mandel.Engine.ColourMaps
{
    /// <summary>
    /// Keeps the base layer last: inserts must land before it, and removes and moves only accept
    /// indices below layers.Count - 1.
    /// </summary>
    class LayeredColourMap : ColourMap
    {

        /// <summary>
        /// All the layers, in the reverse order to what's displayed in the UI, i.e. last thing here is applied first. There is always a base colour on here.
        /// </summary>
        private List<Layer> layers;
              
        internal LayeredColourMap()
        {
            this.layers = new List<Layer>();
            // The base layer is never subscribed to Changed and can never be removed, so colour
            // lookups always have a final fallback.
            this.layers.Add(new Layers.BaseLayer());
        }

        /// <summary>
        /// Returns the number of layers on this layered colour map
        /// </summary>
        internal int LayerCount
        {
            get
            {
                // Excludes the base layer, so a fresh map reports 0.
                return layers.Count - 1;
            }
        }

        internal void AddLayer(Layer newLayer, int position)
        {
            lock (layers)
            {
                // Position may equal layers.Count - 1, which inserts just above the base layer; a
                // negative position is rejected by List.Insert itself.
                if (position >= layers.Count)
                    throw new IndexOutOfRangeException("Cannot add a new layer to the Layered Colour Map with index " + position + ", because there are only " + layers.Count + " layers already in place");
                layers.Insert(position, newLayer);
                newLayer.Changed += new LayerChangedHandler(singleLayer_Changed);
                this.OnChanged(new ColourMapChangedEventArgs());
            }
        }

        /// <summary>
        /// Puts the new layer at index 0, so it is applied before every existing layer.
        /// </summary>
        internal void AddLayer(Layer newLayer)
        {
            lock (layers)
            {
                // The nested lock on the same list is re-entrant, so this does not block.
                AddLayer(newLayer, 0);
            }
        }

        internal void RemoveLayer(int indexToRemove)
        {
            lock (layers)
            {
                if (indexToRemove < 0 || indexToRemove >= layers.Count - 1)
                    throw new IndexOutOfRangeException("Cannot remove the layer at position" + indexToRemove);
                Layer removedLayer = layers[indexToRemove];
                layers.RemoveAt(indexToRemove);
                // Unsubscribing stops a removed layer from still raising this map's Changed event.
                removedLayer.Changed -= singleLayer_Changed;
                this.OnChanged(new ColourMapChangedEventArgs());
            }
        }

        internal void MoveLayer(int indexToMove, int newPosition)
        {
            lock (layers)
            {
                if (indexToMove < 0 || indexToMove >= layers.Count - 1)
                    throw new IndexOutOfRangeException("Cannot move the layer at position " + indexToMove + " because a value between 0 and " + (layers.Count - 1) + " is required");
                if (newPosition < 0 || newPosition >= layers.Count - 1)
                    throw new IndexOutOfRangeException("Cannot move the layer to position " + newPosition + " because a value between 0 and " + (layers.Count - 1) + " is required");
                Layer layerToMove = layers[indexToMove];
                layers.RemoveAt(indexToMove);
                // The layer stays subscribed, since only its position changes. For example, moving
                // index 0 to 2 in [A,B,C,Base] gives [B,C,A,Base].
                layers.Insert(newPosition, layerToMove);
                this.OnChanged(new ColourMapChangedEventArgs());
            }
        }

        void singleLayer_Changed(object source, LayerChangedEventArgs args)
        {
            
            // Passes the layer's own event args on, so listeners can see which layer changed.
            OnChanged(args);
        }

        

        internal override Color GetColour(Dwell d)
        {
            lock (layers)
            {
                return GetColour(d, 0);
            }
        }

        /// <summary>
        /// Walks the list recursively. For example, with [Effect, Colour, Base], a dwell the effect
        /// accepts takes its colour from the colour layer if that layer accepts it, or else from
        /// the base layer, and the effect then transforms that colour.
        /// </summary>
        private Color GetColour(Dwell d, int layerIndex)
        {
            lock (layers)
            {
                if (layers[layerIndex]==null)
                    throw new InvalidOperationException("All layers in a Layered Colour Map need to be a layer, and this has failed");
                Layer thisLayer = layers[layerIndex];

                if (!thisLayer.checkDwell(d))
                {
                    // Falling past the last layer means no layer accepted the dwell.
                    if (layerIndex + 1 >= layers.Count)
                        throw new DwellNotHandledException();

                    return GetColour(d, layerIndex + 1);
                }

                if (thisLayer is ColourLayer)
                    return ((ColourLayer)thisLayer).GetColour(d);
                else if (thisLayer is EffectLayer)
                {
                    if (layerIndex + 1 >= layers.Count)
                        throw new DwellNotHandledException();
                    // An effect layer only alters a colour, so it needs the result of the layers
                    // below it.
                    return ((EffectLayer)thisLayer).GetColour(GetColour(d, layerIndex + 1));
                }
                else
                {
                    throw new InvalidOperationException("All layers in a Layered Colour Map need to be a colour layer or an effect layer, and this has failed");
                }
            }
        }




        internal override ColourMap Clone()
        {
            LayeredColourMap newMap = new LayeredColourMap();
            lock (layers)
            {
                // Walks from the last user layer up to index 0, and each clone is inserted at
                // position 0, so order is kept: [A,B,Base] becomes [B,Base] and then [A,B,Base].
                for (int i = 0; i < this.layers.Count - 1; i++)
                {
                    newMap.AddLayer(this.layers[(layers.Count - 2) - i].Clone());
                }
            }
            return newMap;
        }

        internal ColourLayerList GetSerialisedLayerList()
        {
            lock (layers)
            {
                ColourLayerList thisList = new ColourLayerList();
                thisList.AllLayers = new Serialize.ColourLayer[LayerCount];
                for (int i = 0; i < LayerCount; i++)
                {
                    // Index 0 is the layer applied first; the base layer is left out because it
                    // cannot be serialised.
                    thisList.AllLayers[i] = layers[i].GetSerialisedLayer();
                }
                return thisList;
            }
        }
               
        /// <summary>
        /// Compares only the user layers, index by index, so the same layers in a different order
        /// are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is LayeredColourMap))
                return false;
            LayeredColourMap other = (LayeredColourMap)obj;
            if (other.LayerCount != this.LayerCount)
                return false;
            for (int i = 0; i < LayerCount; i++)
            {
                if (!other.layers[i].Equals(this.layers[i]))
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Equal maps always have equal counts, so this stays consistent with Equals.
            return LayerCount;
        }

        internal Bitmap GetThumbnail(int width, int height)
        {
            Bitmap returnValue = new Bitmap(width, height);

            double max = this.GetMaximumInterestingScale();
            double min = this.GetMinimumInterestingScale();

            // Leave a gap and then three black lines, then a gap
            int gapWidth = (int)Math.Ceiling(width / 10.0);
            // For example, width 120 gives gapWidth 12, lineWidth 2 and colourWidth 102.
            int lineWidth = (int)Math.Ceiling(width / 60.0);
            int colourWidth = width - gapWidth - lineWidth * 3;
            for (int i = 0; i < colourWidth; i++)
            {
                // Samples outside-fractal scales linearly from min up to, but not including, max.
                Color thisColour = GetColour(new Dwell(false, Dwell.ScaleToDwell((i * (max - min) / (colourWidth)) + min)));
                for (int j = 0; j < height; j++)
                {
                    returnValue.SetPixel(i, j, thisColour);
                }
            }
            for (int i = 0; i < lineWidth; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    returnValue.SetPixel(colourWidth+i, j, Color.Black);
                    returnValue.SetPixel(colourWidth+lineWidth + i, j, Color.Yellow);
                    returnValue.SetPixel(colourWidth+lineWidth * 2 + i, j, Color.Black);
                }
            }
            for (int i = 0; i < gapWidth; i++)
            {
                // The right-hand gap shows in-fractal colours. Integer division gives scales from
                // 100 up to just under 500, e.g. 100, 133 and 166 when gapWidth is 12.
                Color thisColour = GetColour(new Dwell(true, Dwell.ScaleToDwell((i*400/gapWidth) + 100)));
                for (int j = 0; j < height; j++)
                {
                    returnValue.SetPixel(colourWidth+lineWidth*3 + i, j, thisColour);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the some approximation of minimum dwell that actually changes the way this colour-map is displayed. Anything that does this with a tolerance of 1 (in internal dwells)
        /// gets discounted as i may be random.
        /// </summary>
        /// <returns></returns>
        internal double GetMinimumInterestingScale()
        {
            // Takes the smallest finite MinDwell of any non-base layer.
            float min = float.MaxValue;
            for (int i = 0; i < layers.Count; i++)
            {
                Layer thisLayer = layers[i];
                if (!(thisLayer is Layers.BaseLayer))
                {
                    if (!thisLayer.MinDwell.IsInfinite)
                    {
                        if (thisLayer.MinDwell.DwellValue < min)
                            min = thisLayer.MinDwell.DwellValue;
                    }
                }
            }
            // A minimum that does not lie below the maximum interesting scale carries no
            // information, so 0 is returned instead.
            if (min < Dwell.ScaleToDwell(GetMaximumInterestingScale()))
                return Dwell.DwellToScale(min);
            else
                return 0;
        }

        /// <summary>
        /// Returns a scale, such that anything beyond this value produces the same effect as anything below.
        /// </summary>
        internal double GetMaximumInterestingScale()
        {
            // Starts at 1 and 0, so a map with no user layers still gives a defined result. For
            // example, dwells of 50 and 200 with cycle lengths 10 and 30 give DwellToScale(200) +
            // 30.
            long max = 1;
            long cycleLength = 0;
            for (int i = 0; i < LayerCount; i++)
            {
                long dwell = layers[i].MaximumInterestingDwell;
                long thisCycleLength = layers[i].CycleLength;
                if (dwell > max)
                    max = dwell;
                if (thisCycleLength > cycleLength)
                    cycleLength = thisCycleLength;
            }
            // The longest cycle is added in scale units, past the furthest point any layer
            // responds to.
            return Dwell.DwellToScale(max) + cycleLength;
        }

        internal Layer[] GetLayers()
        {
            Layer[] returnValue = new Layer[LayerCount];
            // Gives a new array of the user layers in list order, so changing the array does not
            // change the map's own list.
            layers.CopyTo(0, returnValue, 0, LayerCount);
            return returnValue;

        }
    }
}
