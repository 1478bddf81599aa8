/*
 * Returns one stored colour for every dwell, ignoring the dwell value. Editing checkpoints save
 * and restore that colour, the UnderlyingColor setter marks the layer dirty and raises a change
 * event, and the thumbnail is a solid fill of the colour.
 */
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    internal class SingleColourLayer : ColourLayer
    {
        private Color color = Color.Purple;

        public SingleColourLayer()
        {
        }

        internal override Color GetColour(Dwell d)
        {
            // Dwells outside MinDwell to MaxDwell get the same colour too.
            return color;
        }

        internal override Layer Clone()
        {
            SingleColourLayer newLayer = new SingleColourLayer();
            // The field is copied directly, so the clone starts clean and raises no change event.
            newLayer.color = color;
            newLayer.MinDwell = MinDwell;
            newLayer.MaxDwell = MaxDwell;
            return newLayer;
        }

        private Color lastFixedColor;
        internal override void SetEditingCheckpoint()
        {
            lastFixedColor = color;
            isDirty = false;
        }
        internal override void RestoreEditingCheckpoint()
        {
            // Writing the field rather than going through UnderlyingColor restores the colour
            // without raising a change event.
            color = lastFixedColor;
            isDirty = false;
        }
        private bool isDirty;
        internal override bool ChangedSinceCheckpoint
        {
            get { return isDirty; }
        }

        internal Color UnderlyingColor
        {
            get { return color; }
            set
            {
                color = value;
                isDirty = true;
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }

        internal override Obrilia.Mandel.Serialize.ColourLayer GetSerialisedLayer()
        {
            Obrilia.Mandel.Serialize.ColourLayers.SingleColourLayer3 toReturn = new Obrilia.Mandel.Serialize.ColourLayers.SingleColourLayer3();
            toReturn.SetMinMaxDwell(this);
            toReturn.Colour = Obrilia.Mandel.Serialize.ColourLayer.SerialiseColour(UnderlyingColor);
            return toReturn;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is SingleColourLayer)) return false;
            SingleColourLayer toLook = (SingleColourLayer)obj;
            if (MinDwell != toLook.MinDwell) return false;
            if (MaxDwell != toLook.MaxDwell) return false;
            // Comparing ARGB values makes named and unnamed colours with the same channels equal.
            if (color.ToArgb() != toLook.color.ToArgb()) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Equal layers share the colour's ARGB value and so the same hash.
            return color.ToArgb();
        }

        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap toReturn = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
                for (int j = 0; j < height; j++)
                    toReturn.SetPixel(i, j, color);
            return toReturn;
        }
    }
}
