/*
 * Provides the permanent bottom layer of a layered colour map, painting every point that reaches
 * it white outside the fractal and black inside. It has no settings, so cloning makes a fresh
 * instance, the editing checkpoint calls do nothing and it never reports a change. It refuses
 * serialisation, and all base layers compare equal.
 */
using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    class BaseLayer : ColourLayer
    {

        internal BaseLayer()
        {
            // Together with MinDwell, this spans from dwell 1 outside the fractal to the infinite
            // inside value.
            this.MaxDwell = Dwell.InfiniteInsideFractal;
            this.MinDwell = new Dwell(false,1);
        }
       

        internal override Layer Clone()
        {
            return new Layers.BaseLayer();
        }

        internal override void SetEditingCheckpoint()
        {
        }

        internal override void RestoreEditingCheckpoint()
        {
        }

        internal override bool ChangedSinceCheckpoint
        {
            get
            {
                // There is nothing to edit, so nothing can change.
                return false;
            }
        }

        internal override Color GetColour(Dwell d)
        {
            if (!d.InFractal)
            {
                return Color.White;
            }
            else
            {
                return Color.Black;
            }
        }

        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap returnValue = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // A flat BlueViolet swatch identifies the base layer, since it has no colours
                    // of its own to preview.
                    returnValue.SetPixel(i, j, Color.BlueViolet);
                }
            }
            return returnValue;
        }

        internal override Serialize.ColourLayer GetSerialisedLayer()
        {
            // LayeredColourMap serialises only the layers before this one, so this is not reached
            // from there.
            throw new NotSupportedException("The base layer is not serialised");
        }

        public override bool Equals(object obj)
        {
            return obj is BaseLayer;
        }

        public override int GetHashCode()
        {
            // A constant hash matches Equals, which treats every base layer as equal.
            return 123;
        }
    }
}
