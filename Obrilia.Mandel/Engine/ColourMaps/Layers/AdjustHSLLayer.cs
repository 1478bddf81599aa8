/*
 * Recolours whatever the layers beneath it produce: it converts the colour to hue, saturation and
 * brightness, shifts each by its own setting, and converts back through HSLColor. Each setter
 * takes lockObject, stores the value, marks the layer dirty and raises Changed. GetColour, Clone
 * and the checkpoint methods take the same lock. SetEditingCheckpoint saves the three settings and
 * RestoreEditingCheckpoint puts them back, and isDirty reports whether any setter ran in between.
 */
using Obrilia.Basics;
using System.Drawing;
using Obrilia.Mandel.Serialize.ColourLayers;
using Obrilia.Mandel.Serialize;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    /// <summary>
    /// Layer that adjust the hue, saturation and brightness of other layers below it.
    /// </summary>
    class AdjustHSLLayer : EffectLayer
    {
        /// <summary>
        /// Each adjust runs from 0 to 100, and 50 means no change.
        /// </summary>
        int brightnessAdjust = 50;
        int saturationAdjust = 50;
        int hueAdjust = 50;

        /// <summary>
        /// Values saved by SetEditingCheckpoint. They start at 0, so a restore before any
        /// checkpoint sets all three adjusts to 0.
        /// </summary>
        int lastSetBrightnessAdjust;
        int lastSetSaturationAdjust;
        int lastSetHueAdjust;

        /// <summary>
        /// Guards the three adjusts and isDirty, so a colour is computed from values that no setter
        /// is changing at that moment.
        /// </summary>
        object lockObject = new object();

        /// <summary>
        /// Set by every setter and cleared by both checkpoint methods. Read through
        /// ChangedSinceCheckpoint.
        /// </summary>
        bool isDirty = false;

        internal int HueAdjust
        {
            get { return hueAdjust; }
            // OnChanged is raised while the lock is still held, so handlers run inside it.
            set
            {
                lock (lockObject)
                {
                    hueAdjust = value;
                    isDirty = true;
                    OnChanged(new LayerChangedEventArgs( LayerChangedReason.DetailChanged));
                }
            }
        }

        internal int SaturationAdjust
        {
            get { return saturationAdjust; }
            set
            {
                lock (lockObject)
                {
                    saturationAdjust = value;
                    isDirty = true;
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
                }
            }
        }

        internal int BrightnessAdjust
        {
            get { return brightnessAdjust; }
            set
            {
                lock (lockObject)
                {
                    brightnessAdjust = value;
                    isDirty = true;
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
                }
            }
        }

        /// <summary>
        /// The hue shift is worked out in integer arithmetic before it becomes a float, so it moves
        /// in whole degrees: an adjust of 51 gives 1 × 180 / 50 = 3, not 3.6.
        /// </summary>
        internal override Color GetColour(Color baseColor)
        {
            lock (lockObject)
            {
                // GetHue gives degrees from 0 to 360, and GetSaturation and GetBrightness give
                // values from 0 to 1.
                float h = baseColor.GetHue();
                float s = baseColor.GetSaturation();
                float l = baseColor.GetBrightness();
                // Hue shifts by up to ±180 degrees. Example: 75 gives +90.
                float newH = h + (hueAdjust - 50) * 180 / 50;
                float newS = s;
                // Below 50 the saturation shrinks toward 0 in proportion; above 50 it moves that
                // fraction of the way toward 1. Example: s = 0.4 with 75 gives 0.4 + 0.5 × 0.6 =
                // 0.7, and with 25 gives 0.4 − 0.5 × 0.4 = 0.2. The ends, 0 and 100, give exactly
                // 0 and 1.
                if (saturationAdjust < 50)
                    newS = newS - ((50 - saturationAdjust) / 50F) * s;
                else
                    newS = newS + ((saturationAdjust - 50) / 50F) * (1 - s);
                float newL = l;
                // Brightness follows the same rule as saturation, so 0 gives brightness 0 and 100
                // gives brightness 1, whatever the input.
                if (brightnessAdjust < 50)
                    newL = (float)(newL - ((50 - brightnessAdjust) / 50F) * l);
                else
                    newL = newL + ((brightnessAdjust - 50) / 50F) * (1 - l);
                // newH is not wrapped, so it can fall below 0 or rise above 360 here. For example,
                // 300 + 180 = 480.
                return new HSLColor(newH, newS, newL).getColor();
            }
        }



        /// <summary>
        /// Copies only the settings and dwell bounds. The clone's checkpoint values start at 0 and
        /// its isDirty at false.
        /// </summary>
        internal override Layer Clone()
        {
            lock (lockObject)
            {
                return new AdjustHSLLayer
                {
                    brightnessAdjust = this.brightnessAdjust,
                    saturationAdjust = this.saturationAdjust,
                    hueAdjust = this.hueAdjust,
                    MinDwell = this.MinDwell,
                    MaxDwell = this.MaxDwell
                };
            }
        }

        /// <summary>
        /// Snapshots the current adjusts as the state that RestoreEditingCheckpoint returns to.
        /// </summary>
        internal override void SetEditingCheckpoint()
        {
            lock (lockObject)
            {
                lastSetBrightnessAdjust = this.brightnessAdjust;
                lastSetHueAdjust = this.hueAdjust;
                lastSetSaturationAdjust = this.saturationAdjust;
                isDirty = false;
            }
        }

        internal override void RestoreEditingCheckpoint()
        {
            lock (lockObject)
            {
                // Restoring skips OnChanged, so listeners are not told that the values reverted.
                this.brightnessAdjust = lastSetBrightnessAdjust;
                this.hueAdjust = lastSetHueAdjust;
                this.saturationAdjust = lastSetSaturationAdjust;
                isDirty = false;
            }
        }

        internal override bool ChangedSinceCheckpoint
        {
            get { return isDirty; }
        }

        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap returnValue = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
            {
                // Integer division gives whole-degree hues. With a width of 100, column 1 gets hue
                // 3 and column 2 gets hue 7.
                Color normalColour = new HSLColor(i * 360 / width, .5, .5).getColor();
                Color adjustedColour = this.GetColour(normalColour);
                // The top half of the thumbnail shows the unadjusted hue sweep and the bottom half
                // shows the adjusted one. With an odd height, the last row is left blank.
                for (int j = 0; j < (height - 1) / 2; j++)
                {
                    returnValue.SetPixel(i, j, normalColour);
                    // Example: a height of 11 puts the unadjusted colour in rows 0 to 4, leaves
                    // row 5 empty, and puts the adjusted colour in rows 6 to 10.
                    returnValue.SetPixel(i, ((height - 1) / 2) + j + 1, adjustedColour);
                }
            }
            return returnValue;
           
        }

        /// <summary>
        /// Reads the adjusts through the properties, outside the lock, and stores them with the
        /// dwell bounds in an AdjustHSLLayer3.
        /// </summary>
        internal override Serialize.ColourLayer GetSerialisedLayer()
        {
            AdjustHSLLayer3 returnValue = new AdjustHSLLayer3();
            returnValue.SetMinMaxDwell(this);
            returnValue.Hue = this.HueAdjust;
            returnValue.Sat = this.SaturationAdjust;
            returnValue.Bright = this.BrightnessAdjust;
            return returnValue;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is AdjustHSLLayer))
                return false;
            AdjustHSLLayer other = (AdjustHSLLayer)obj;
            return this.MinDwell == other.MinDwell && this.MaxDwell == other.MaxDwell && this.brightnessAdjust == other.brightnessAdjust && this.hueAdjust == other.hueAdjust && this.saturationAdjust == other.saturationAdjust;
        }

        public override int GetHashCode()
        {
            // A plain sum, so layers equal under Equals always share a hash. Different settings
            // can still collide, such as 40, 50, 60 and 60, 50, 40.
            return brightnessAdjust + hueAdjust + saturationAdjust;
        }
    }
}
