/*
 * Colours dwells by cycling through a palette of colours, giving each one a band of equal width on
 * the dwell scale. Within a band the colour is held solid and then, over the feathered fraction,
 * blended toward the next colour, with the last colour blending into the first. The palette, theme
 * name and ID come from a ColourTheme, an object initialiser in Clone, or a serialised
 * KulerLayer3. The setters for width, feather and theme rebuild the per-colour deltas through
 * prepareForUse and raise Changed. The checkpoint methods snapshot all five settings so edits can
 * be undone, and isDirty reports edits made since.
 */
using System;

using System.Drawing;
using Obrilia.Mandel.Serialize.ColourLayers;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    class KulerLayer : ColourLayer
    {
        // This colour map layer is based on a Kuler colour theme
        
        int bandWidths = 12;
        /// <summary>
        /// Percentage of each band, from the end, that blends into the next colour.
        /// </summary>
        int percentFeather = 0;

        // This will be the colours as given by the kuler API, i.e. no gaps
        Color[] colours = { Color.FromArgb(115, 55, 2), Color.FromArgb(115, 65, 36), Color.FromArgb(217, 180, 167), Color.FromArgb(191, 104, 96), Color.FromArgb(166, 23, 23) };

        // we also need the differences, precomputed for performance
        int[] rDiffs;
        /// <summary>
        /// Null until prepareForUse first runs. GetColour tests rDiffs for null to build them
        /// lazily.
        /// </summary>
        int[] gDiffs;
        int[] bDiffs;

        string themeName = "Mandelbrot Explorer";
        string themeId = "817197";

        /// <summary>
        /// Settings saved by SetEditingCheckpoint for RestoreEditingCheckpoint.
        /// </summary>
        int lastBandWidths;
        int lastPercentFeather;
        Color[] lastColours;
        string lastThemeName;
        string lastThemeId;

        /// <summary>
        /// Here this means changed since the checkpoint, not stale tables. The tables are rebuilt
        /// eagerly by every setter.
        /// </summary>
        bool isDirty = false;

        /// <summary>
        /// bandWidths is the divisor when a place is split into bands, and one cycle is bandWidths
        /// × colour count.
        /// </summary>
        internal int BandWidths
        {
            get
            {
                return bandWidths;
            }
            set
            {
                bandWidths = value;
                this.isDirty = true;
                prepareForUse();
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }

        internal int PercentFeather
        {
            get
            {
                return percentFeather;
            }
            set
            {
                percentFeather = value;
                this.isDirty = true;
                prepareForUse();
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }

        /// <summary>
        /// Fills a new array instead of overwriting the old one, so an array saved by a checkpoint
        /// or shared with a clone keeps its old colours.
        /// </summary>
        internal Obrilia.Kuler.ColourTheme Theme
        {
            set
            {
                colours = new Color[value.Swatches.Length];
                for (int i = 0; i < value.Swatches.Length; i++)
                {
                    colours[i] = value.Swatches[i].Colour;
                }
                themeName = value.Name;
                themeId = value.ID;
                isDirty = true;
                prepareForUse();
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }

        /// <summary>
        /// Returns the layer's own array, so a change made to its elements reaches the layer
        /// without raising Changed.
        /// </summary>
        internal Color[] Colours
        {
            get
            {
                return colours;
            }
        }

        internal string ThemeName
        {
            get
            {
                return themeName;
            }
        }

        internal string ThemeID
        {
            get
            {
                return themeId;
            }
        }

        /// <summary>
        /// Example: width 12 and 5 colours give a cycle of 60. An offset of 130 on the scale
        /// becomes 130 % 60 = 10, which falls in band 0 at 10 / 12 ≈ 0.83 through.
        /// </summary>
        internal override Color GetColour(Dwell d)
        {
            if (rDiffs == null)
            {
                prepareForUse();
            }

            // One cycle gives each colour a band of bandWidths. Example: 12 × 5 colours = 60.
            int cycleWidth = bandWidths * colours.Length;

            double min = Dwell.DwellToScale(this.MinDwell.DwellValue);
            double placeInFirstCycle = (Dwell.DwellToScale(d.DwellValue) - min) % cycleWidth;
            return convertPlaceInCycleToColor(placeInFirstCycle);
        }

        /// <summary>
        /// Example: with a feather of 25, percentToUse is 0.75. A band position of 0.83 passes it,
        /// so it blends at (0.83 − 0.75) / 0.25 ≈ 0.33 toward the next colour.
        /// </summary>
        private Color convertPlaceInCycleToColor(double placeInThisCycle)
        {
            // The band index equals the colour index, because one cycle has exactly one band per
            // colour.
            int bandToUse = (int)Math.Floor(placeInThisCycle / bandWidths);
            double placeThroughBand = (placeInThisCycle - (bandToUse * bandWidths)) / bandWidths;
            // Each band holds its solid colour for the first (100 − feather)% of its width and
            // blends into the next colour over the rest. With a feather of 0, it never blends.
            double percentToUse = 1 - (((double)percentFeather) / 100);
            if (placeThroughBand < percentToUse)
            {
                return colours[bandToUse];
            }
            else
            {
                // Rescales the feathered tail to run from 0 to 1. Example: a feather of 25 maps a
                // position of 0.875 to 0.5.
                double placeThroughFeather = (placeThroughBand - percentToUse) / (1 - percentToUse);
                return getFeatheredColour(bandToUse, placeThroughFeather);
            }
        }

        /// <summary>
        /// At placeThroughFeather 1 each channel reaches the next colour's value. Math.Floor rounds
        /// down before the cast.
        /// </summary>
        private Color getFeatheredColour(int colourId, double placeThroughFeather)
        {
            Color thisColour = colours[colourId];

            int newR = (int)(Math.Floor(thisColour.R + (rDiffs[colourId] * placeThroughFeather)));
            int newG = (int)(Math.Floor(thisColour.G + (gDiffs[colourId] * placeThroughFeather)));
            int newB = (int)(Math.Floor(thisColour.B + (bDiffs[colourId] * placeThroughFeather)));

            return Color.FromArgb(newR, newG, newB);
        }

        /// <summary>
        /// Recomputes the deltas from the current colours. It is called by every setter, Clone,
        /// RestoreEditingCheckpoint and setFromSerialised.
        /// </summary>
        private void prepareForUse()
        {
            rDiffs = new int[colours.Length];
            gDiffs = new int[colours.Length];
            bDiffs = new int[colours.Length];
            for (int i = 0; i < colours.Length; i++)
            {
                Color current = colours[i];
                // The last colour blends back into the first, so the cycle has no seam.
                Color next = colours[(i + 1) % colours.Length];
                rDiffs[i] = next.R - current.R;
                gDiffs[i] = next.G - current.G;
                bDiffs[i] = next.B - current.B;
            }
        }

        /// <summary>
        /// The object initialiser sets the fields directly, bypassing the setters, so no Changed is
        /// raised. The clone shares this layer's colour array object.
        /// </summary>
        internal override Layer Clone()
        {
            KulerLayer newLayer = new KulerLayer
            {
                bandWidths = this.bandWidths,
                colours = this.colours,
                percentFeather = this.percentFeather,
                themeId = this.themeId,
                themeName = this.themeName,
                MinDwell = this.MinDwell,
                MaxDwell = this.MaxDwell
            };
            // Builds the clone's deltas here, since the initialiser did not run any setter.
            newLayer.prepareForUse();
            return newLayer;
        }

        /// <summary>
        /// Saves all five settings and clears isDirty.
        /// </summary>
        internal override void SetEditingCheckpoint()
        {
            lastBandWidths = this.bandWidths;
            // Saves a reference to the array. Theme changes replace the array rather than altering
            // it, so the saved array keeps the old values.
            lastColours = this.colours;
            lastPercentFeather = this.percentFeather;
            lastThemeId = this.themeId;
            lastThemeName = this.themeName;
            isDirty = false;
        }

        /// <summary>
        /// Puts back all five settings saved by the last SetEditingCheckpoint.
        /// </summary>
        internal override void RestoreEditingCheckpoint()
        {
            this.bandWidths = lastBandWidths;
            this.colours = lastColours;
            this.percentFeather = lastPercentFeather;
            this.themeId = lastThemeId;
            this.themeName = lastThemeName;
            // The diff tables must be rebuilt after colours are restored, or blends would use the
            // wrong colours. No Changed event is raised here.
            prepareForUse();
            this.isDirty = false;
        }

        internal override bool ChangedSinceCheckpoint
        {
            get
            {
                return isDirty;
            }
        }

        /// <summary>
        /// Twice one cycle for an open-ended layer, and 0 when MaxDwell is finite.
        /// </summary>
        internal override int CycleLength
        {
            get
            {
                if (!MaxDwell.IsInfinite)
                {
                    return 0;
                }
                return bandWidths * colours.Length * 2;
            }
        }

        /// <summary>
        /// Spreads one cycle across the width. Example: width 120 with a cycle of 60 samples pixel
        /// i at place i / 2.
        /// </summary>
        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap returnValue = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
            {
                double placeInFirstCycle = ((double)i) * bandWidths * colours.Length / width;

                Color thisColour = convertPlaceInCycleToColor(placeInFirstCycle);
                for (int j = 0; j < height; j++)
                {
                    returnValue.SetPixel(i, j, thisColour);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Equal only if the dwell bounds, every colour by ARGB value, the feather, the theme ID
        /// and name, and the band width all match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is KulerLayer))
                return false;
            KulerLayer other = (KulerLayer)obj;
            if (this.MinDwell != other.MinDwell || this.MaxDwell != other.MaxDwell)
                return false;
            if (this.colours.Length != other.colours.Length)
                return false;
            for (int i = 0; i < this.colours.Length; i++)
            {
                if (this.colours[i].ToArgb() != other.colours[i].ToArgb())
                    return false;
            }
            return this.percentFeather == other.percentFeather && this.themeId == other.themeId && this.themeName == other.themeName && this.bandWidths == other.bandWidths;
        }

        public override int GetHashCode()
        {
            // Uses only the first colour, which layers equal under Equals always share.
            return colours[0].ToArgb();
        }

        /// <summary>
        /// Writes the theme, the width, the feather and one colour string per palette entry, along
        /// with the dwell bounds.
        /// </summary>
        internal override Serialize.ColourLayer GetSerialisedLayer()
        {
            KulerLayer3 returnValue = new KulerLayer3();
            returnValue.SetMinMaxDwell(this);
            returnValue.ThemeId = this.ThemeID;
            returnValue.ThemeName = this.ThemeName;
            returnValue.BandWidths = this.BandWidths;
            returnValue.PercentFeathered = this.PercentFeather;
            returnValue.Colours = new string[this.colours.Length];
            for (int i = 0; i < this.colours.Length; i++)
            {
                returnValue.Colours[i] = Serialize.ColourLayer.SerialiseColour(colours[i]);
            }
            return returnValue;
        }

        /// <summary>
        /// Theme ID and name are assigned directly, without raising Changed.
        /// </summary>
        internal void setFromSerialised(KulerLayer3 kulerLayer3)
        {
            themeId = kulerLayer3.ThemeId;
            themeName = kulerLayer3.ThemeName;
            // These setters rebuild the tables and raise Changed using the old colours, before the
            // line below swaps the colour array in.
            this.BandWidths = kulerLayer3.BandWidths;
            this.PercentFeather = kulerLayer3.PercentFeathered;
            colours = kulerLayer3.ColourArray;
            // Rebuilds the deltas for the swapped-in colours. No Changed is raised after the swap.
            prepareForUse();
        }
    }
}
