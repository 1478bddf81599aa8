/*
 * Maps a dwell to a colour by blending two end colours channel by channel, using the position that
 * Dwell.GetScalePosition gives when its last argument is true. The three per-channel differences
 * are cached in fields and recomputed by every colour setter, so GetColour and the thumbnail only
 * add a scaled difference to the start colour. The colour setters, Clone and the checkpoint
 * methods share one lock object, and each setter marks the layer dirty and raises a change event.
 */
using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    //Summary
    //-------
    //This colour layer uses the original gradient formula. This produces gradients squashed about
    //the far end of the range, in a sort of quasi-Logarithmic way. It also restricts the maximum
    //dwell at which the gradient can end, which restricts how widely colour schemes can
    //vary between shallow and deep zooms.
    //
    //You should rarely need to use this, but need it for backward compatability with some older formats.
    //
    //See GradedColourLayer for a version that overcomes these weaknesses.
    internal class LegacyGradedColourLayer : ColourLayer
    {
        private Color minColor = Color.Blue;
        private Color maxColor = Color.Red;
        private object lockObject = new object();

        public LegacyGradedColourLayer()
        {
            // Field initialisers set the colours without going through the setters, so the
            // differences must be computed here. For the default blue to red they are 255 for red,
            // 0 for green and -255 for blue.
            setupDiffValues();
        }

        internal override Color GetColour(Dwell d)
        {
            // Dwells beyond MaxDwell skip the scaling and take the end colour directly.
            if (d > MaxDwell) return MaxColor;

            double dScale = Dwell.GetScalePosition(MinDwell, MaxDwell, d, true);
            // Each channel is start plus difference times position. From blue to red at position
            // 0.5, red is 0 + 255 × 0.5 = 127.5 and blue is 255 − 255 × 0.5 = 127.5, and both are
            // cut down to 127. Color.FromArgb accepts only 0 to 255, which these sums meet while
            // the position stays between 0 and 1.
            double red = (double)minColor.R + rDiff * dScale;
            double blue = (double)minColor.B + bDiff * dScale;
            double green = (double)minColor.G + gDiff * dScale;

            return Color.FromArgb(
                (int)red,
                (int)green,
                (int)blue);
        }

        internal Color MinColor
        {
            get { return minColor; }
            set
            {
                lock (lockObject)
                {
                    minColor = value;
                    // Recomputing the differences here keeps GetColour in step with the new end
                    // colour.
                    setupDiffValues();
                    isDirty = true;
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
                }
            }
        }
        internal Color MaxColor
        {
            get { return maxColor; }
            set
            {
                lock (lockObject)
                {
                    maxColor = value;
                    setupDiffValues();
                    isDirty = true;
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
                }
            }
        }
        private double rDiff;
        private double gDiff;
        private double bDiff;
        private void setupDiffValues()
        {
            rDiff = (double)maxColor.R - (double)minColor.R;
            bDiff = (double)maxColor.B - (double)minColor.B;
            gDiff = (double)maxColor.G - (double)minColor.G;
        }

        internal override Layer Clone()
        {
            lock (lockObject)
            {
                LegacyGradedColourLayer lgcl = new LegacyGradedColourLayer();
                lgcl.MinDwell = MinDwell;
                lgcl.MaxDwell = MaxDwell;
                // Setting the colours through the setters on the new layer also rebuilds its
                // differences and marks it dirty. The lock held here belongs to the source layer,
                // not the clone.
                lgcl.MinColor = MinColor;
                lgcl.MaxColor = MaxColor;
                return lgcl;
            }
        }

        private Color lastSetMinColor;
        private Color lastSetMaxColor;
        internal override void SetEditingCheckpoint()
        {
            lock (lockObject)
            {
                lastSetMinColor = MinColor;
                lastSetMaxColor = MaxColor;
                isDirty = false;
            }
        }
        internal override void RestoreEditingCheckpoint()
        {
            lock (lockObject)
            {
                // The setters take the same lock again, which Monitor allows from the same thread.
                // Each setter raises its own change event and sets isDirty, so the reset to false
                // has to come after them.
                MinColor = lastSetMinColor;
                MaxColor = lastSetMaxColor;
                isDirty = false;
            }
        }
        private bool isDirty;
        internal override bool ChangedSinceCheckpoint
        {
            get { return isDirty; }
        }

        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap toReturn = new Bitmap(width, height);
            // Each column i is turned into a dwell from scale i × 4 and divided by the dwell for
            // scale width × 4. The ratio would reach exactly 1 only at the column just past the
            // right edge.
            double maxDwell = Dwell.ScaleToDwell(width * 4);
            for (int i = 0; i < width; i++)
            {
                double d = Dwell.ScaleToDwell(i * 4);
                double red = (double)minColor.R + rDiff * d / maxDwell;
                int green = (int)((double)minColor.G + gDiff * d / maxDwell);
                int blue = (int)((double)minColor.B + bDiff * d / maxDwell);
                Color toBeDrawn = Color.FromArgb((int)red, green, blue);
                for (Int32 j = 0; j < height; j++)
                {
                    toReturn.SetPixel(i, j, toBeDrawn);
                }
            }
            return toReturn;
        }

        internal override Obrilia.Mandel.Serialize.ColourLayer GetSerialisedLayer()
        {
            // Saved as GradedColourLayer2, not the GradedColourLayer3 form written by
            // GradedColourLayer, so the two kinds of gradient keep different saved forms.
            Obrilia.Mandel.Serialize.ColourLayers.GradedColourLayer2 toReturn = new Obrilia.Mandel.Serialize.ColourLayers.GradedColourLayer2();
            toReturn.SetMinMaxDwell(this);
            toReturn.MinColour = Obrilia.Mandel.Serialize.ColourLayer.SerialiseColour(MinColor);
            toReturn.MaxColour = Obrilia.Mandel.Serialize.ColourLayer.SerialiseColour(MaxColor);
            return toReturn;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is LegacyGradedColourLayer)) return false;
            LegacyGradedColourLayer toLook = (LegacyGradedColourLayer)obj;
            if (toLook.MinDwell != MinDwell) return false;
            if (toLook.MaxDwell != MaxDwell) return false;
            // Colours are compared by ARGB value, so a named colour and an unnamed one with the
            // same channels count as equal.
            if (toLook.MinColor.ToArgb() != MinColor.ToArgb()) return false;
            if (toLook.MaxColor.ToArgb() != MaxColor.ToArgb()) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Equal layers have equal colours and so equal sums. Dwells are left out, which only
            // makes unequal layers share hashes more often.
            return MinColor.ToArgb() + MaxColor.ToArgb();
        }
    }
}
