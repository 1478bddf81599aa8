using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    //Summary
    //-------
    //Produces a gradient, which is relatively low on storage requirements [just two colours needed] and
    //can range across wide dwell-scales - from a depth of 256 near the centre to above a million at the
    //far end. It produces a gradient which starts off fairly linear, but just reasons out near the higher
    //dwells . This is because as the dwell gets very high, the amount of extra scale range available
    //available is ridiculously large, but we still want the first hundred or so to be fairly distinguishable. 
    //
    //Therefore at low dwells [say 0-256] it is effectively linear. At the far end [say 400k+] it is logarithmic
    //scale, with a gradual sweep inbetween.
    internal class GradedColourLayer : ColourLayer
    {
        private Color minColor = Color.Blue;
        private Color maxColor = Color.Red;
        private object lockObject = new object();

        public GradedColourLayer()
        {
            // The diffs are filled in here so that the default blue-to-red gradient works before
            // either colour is set.
            setupDiffValues();
        }

        /// <summary>
        /// Above MaxDwell the maximum colour is returned; otherwise the position comes from the
        /// current scale (false passed to GetScalePosition).
        /// </summary>
        internal override Color GetColour(Dwell d)
        {
            if (d > MaxDwell) return MaxColor;

            double dScale = Dwell.GetScalePosition(MinDwell, MaxDwell, d, false);
            // With blue to red and dScale 0.25, red = 63.75, which becomes 63, and blue = 255 -
            // 63.75 = 191.25, which becomes 191. Truncation, not rounding.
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
                // The lock keeps a colour change and its diff recalculation together with respect
                // to Clone and the checkpoint methods.
                lock (lockObject)
                {
                    minColor = value;
                    // The diffs must be updated before Changed is raised, so a redraw uses the new
                    // gradient.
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
        /// <summary>
        /// These are cached per-channel differences, max minus min, and they may be negative. Blue
        /// to red gives rDiff 255, gDiff 0 and bDiff -255.
        /// </summary>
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
                // The colours are copied through the setters, so the clone gets matching diffs and
                // raises its own Changed events.
                GradedColourLayer gcl = new GradedColourLayer();
                gcl.MinDwell = MinDwell;
                gcl.MaxDwell = MaxDwell;
                gcl.MinColor = MinColor;
                gcl.MaxColor = MaxColor;
                return gcl;
            }
        }

        private Color lastSetMinColor;
        private Color lastSetMaxColor;
        /// <summary>
        /// Records the current colours as the undo point and clears the dirty flag.
        /// </summary>
        internal override void SetEditingCheckpoint()
        {
            lock (lockObject)
            {
                lastSetMinColor = MinColor;
                lastSetMaxColor = MaxColor;
                isDirty = false;
            }
        }
        /// <summary>
        /// The setters mark the layer dirty and fire Changed; the flag is reset last so a restored
        /// layer reports no change since the checkpoint.
        /// </summary>
        internal override void RestoreEditingCheckpoint()
        {
            lock (lockObject)
            {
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

        /// <summary>
        /// The thumbnail is linear across its width. With width 100, column 50 sits halfway, and
        /// the last column stops at 99/100 of the way to the maximum colour.
        /// </summary>
        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap toReturn = new Bitmap(width, height);

            for (int i = 0; i < width; i++)
            {
                int red = (int)((double)minColor.R + rDiff * (double)i / (double)width);
                int green = (int)((double)minColor.G + gDiff * (double)i / (double)width);
                int blue = (int)((double)minColor.B + bDiff * (double)i / (double)width);
                Color toBeDrawn = Color.FromArgb(red, green, blue);
                for (Int32 j = 0; j < height; j++)
                {
                    toReturn.SetPixel(i, j, toBeDrawn);
                }
            }
            return toReturn;
        }

        internal override Obrilia.Mandel.Serialize.ColourLayer GetSerialisedLayer()
        {
            // Saved in the GradedColourLayer3 form, which keeps it distinct from the legacy
            // layer's GradedColourLayer2.
            Obrilia.Mandel.Serialize.ColourLayers.GradedColourLayer3 toReturn = new Obrilia.Mandel.Serialize.ColourLayers.GradedColourLayer3();
            toReturn.SetMinMaxDwell(this);
            toReturn.MinColour = Obrilia.Mandel.Serialize.ColourLayer.SerialiseColour(MinColor);
            toReturn.MaxColour = Obrilia.Mandel.Serialize.ColourLayer.SerialiseColour(MaxColor);
            return toReturn;
        }

        public override bool Equals(object obj)
        {
            // Colours are compared by ARGB value. GetHashCode uses only the colours, which stays
            // consistent with this.
            if (!(obj is GradedColourLayer)) return false;
            GradedColourLayer toLook = (GradedColourLayer)obj;
            if (toLook.MinDwell != MinDwell) return false;
            if (toLook.MaxDwell != MaxDwell) return false;
            if (toLook.MinColor.ToArgb() != MinColor.ToArgb()) return false;
            if (toLook.MaxColor.ToArgb() != MaxColor.ToArgb()) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return MinColor.ToArgb() + MaxColor.ToArgb();
        }
    }
}
