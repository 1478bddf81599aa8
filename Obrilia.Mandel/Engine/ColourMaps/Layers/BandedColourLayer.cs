/*
 * Colours dwells from an ordered list of colours and a parallel list of band widths, laid end to
 * end on the dwell scale and repeated. Every edit changes both lists under lockObject and raises
 * Changed. The handler registered in the constructor marks the derived tables stale and records a
 * change since the checkpoint. prepareForUse then rebuilds band start and end points, per-band
 * colour deltas and the total cycle size on the next GetColour, CycleLength, thumbnail or
 * EndOfFirstCycle call. GetColour folds a dwell's offset from MinDwell into one cycle, and
 * convertPlaceInCycleToColor blends within the matching band. The checkpoint methods keep copies
 * of both lists so edits can be reverted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using Obrilia.Mandel.Serialize;
using Obrilia.Mandel.Serialize.ColourLayers;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    /// <summary>
    /// A sequence of coloured bands, each of which blends linearly into the next. The last band
    /// blends back into the first, so the cycle repeats without a seam.
    /// </summary>
    class BandedColourLayer : ColourLayer
    {
        /// <summary>
        /// Set by the Changed handler and cleared by both checkpoint methods.
        /// </summary>
        bool changedSinceCheckpoint = false;
        /// <summary>
        /// colors[i] and bandSizes[i] together describe band i. Every edit inserts or removes at
        /// the same index in both lists to keep them aligned.
        /// </summary>
        List<Color> colors = new List<Color>();
        List<int> bandSizes = new List<int>();

        /// <summary>
        /// Sum of all band widths, which is the length of one cycle on the scale. It is current
        /// only after prepareForUse.
        /// </summary>
        int totalLayerSize = 0;

        private object lockObject = new object();

        /// <summary>
        /// For each band, the channel difference from its colour to the next band's colour. These
        /// are used to interpolate across the band.
        /// </summary>
        List<int> rDiffs = new List<int>();
        List<int> gDiffs = new List<int>();
        List<int> bDiffs = new List<int>();

        /// <summary>
        /// Copies taken by SetEditingCheckpoint. Both start empty, so a restore before any
        /// checkpoint leaves the layer with no bands.
        /// </summary>
        List<Color> lastKnownColors = new List<Color>();
        List<int> lastKnownBandSizes = new List<int>();

        /// <summary>
        /// Starts true so the tables are built on first use.
        /// </summary>
        bool isDirty = true;


        /// <summary>
        /// A new layer has one Wheat band of width 5.
        /// </summary>
        public BandedColourLayer()
        {
            colors.Add(Color.Wheat);
            bandSizes.Add(5);
            isDirty = true;
            // Any change marks the precomputed band tables as stale. They are rebuilt lazily on
            // the next use.
            this.Changed += delegate(object o, LayerChangedEventArgs args)
            {
                isDirty = true;
                changedSinceCheckpoint = true;
            };
        }

        internal int BandCount
        {
            get
            {
                // The count is the shorter of the two lists, in case they ever differ in length.
                if (colors.Count >= bandSizes.Count)
                    return bandSizes.Count;
                return colors.Count;
            }
        }

        /// <summary>
        /// Reads the list without taking the lock.
        /// </summary>
        internal Color GetBandColor(int i)
        {
            if (i >= BandCount)
                throw new IndexOutOfRangeException("Cannot get the colour with index " + i + " when there are only " + BandCount + " bands");
            return colors[i];
        }

        internal int GetBandWidth(int i)
        {
            if (i >= BandCount)
                throw new IndexOutOfRangeException("Cannot get the band-width with index " + i + " when there are only " + BandCount + " bands");
            return bandSizes[i];
        }

        /// <summary>
        /// position may equal BandCount, which appends. With 3 bands, positions 0 to 3 are
        /// accepted.
        /// </summary>
        internal void AddColourBand(Color c, int bandSize, int position)
        {
            lock (lockObject)
            {

                if (position < 0 || position > BandCount)
                    throw new ArgumentException("Cannot insert a colour band at position " + position + "; there are currently " + BandCount + " bands");
                colors.Insert(position, c);
                bandSizes.Insert(position, bandSize);
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }

       
        /// <summary>
        /// Replaces the band by removing it and inserting the new values at the same index, so both
        /// lists stay aligned and one Changed is raised.
        /// </summary>
        internal void EditColourBand(Color c, int bandSize, int position )
        {
            lock (lockObject)
            {

                if (position < 0 || position >= BandCount)
                    throw new ArgumentException("Cannot edit a colour band at position " + position + "; there are currently " + BandCount + " bands");
                colors.RemoveAt(position);
                bandSizes.RemoveAt(position);

                colors.Insert(position, c);
                bandSizes.Insert(position, bandSize);
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }

        /// <summary>
        /// NewPosition is checked against the count before the removal, and the insert then goes
        /// into the shorter list. With 3 bands, moving band 0 to 2 removes it, leaving 2 bands, and
        /// inserts it at index 2, which is the end. The nested lock in AddColourBand succeeds
        /// because C# locks are re-entrant on the same thread.
        /// </summary>
        internal void MoveColourBand(int BandToMove, int NewPosition)
        {
            lock (lockObject)
            {
                if (NewPosition < 0 || NewPosition >= BandCount)
                    throw new ArgumentException("Cannot move a colour band to position " + NewPosition + "; there are currently " + BandCount + " bands");
                if (BandToMove < 0 || BandToMove >= BandCount)
                    throw new ArgumentException("Cannot move a colour band from position " + BandToMove + "; there are currently " + BandCount + " bands");
                Color c = colors[BandToMove];
                int bandSize = bandSizes[BandToMove];
                colors.RemoveAt(BandToMove);
                bandSizes.RemoveAt(BandToMove);
                // AddColourBand raises Changed, so moving a band also fires exactly one
                // notification.
                this.AddColourBand(c, bandSize, NewPosition);
            }
        }

        /// <summary>
        /// Deleting the last remaining band is allowed. Colour lookups then return Transparent.
        /// </summary>
        internal void DeleteColourBand(int position)
        {
            lock (lockObject)
            {
                if (position < 0 || position >= BandCount)
                    throw new ArgumentException("Cannot delete the colour band at position " + position + "; there are currently " + BandCount + " bands");
                colors.RemoveAt(position);
                bandSizes.RemoveAt(position);
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
            }
        }
               
        
        /// <summary>
        /// Builds the tables from the current lists. Example: widths 5 and 10 give start and end
        /// points (0, 5) and (5, 15) and a total of 15.
        /// </summary>
        private void prepareForUse()
        {
            lock (lockObject)
            {
                // This method fills in all the lists
                bandStartFinish.Clear();
                rDiffs.Clear();
                gDiffs.Clear();
                bDiffs.Clear();

                totalLayerSize = 0;

                for (int i = 0; i < this.BandCount; i++)
                {
                    int startPoint = totalLayerSize;
                    int endPoint = totalLayerSize + bandSizes[i];
                    bandStartFinish.Add(new Point(startPoint, endPoint));
                    totalLayerSize = endPoint;

                    Color current = colors[i];
                    // The last band's blend target wraps around to colour 0.
                    Color next = colors[i == BandCount - 1 ? 0 : i + 1];
                    // Differences can be negative, from −255 to 255, so they are held as ints
                    // instead of channel bytes.
                    rDiffs.Add(next.R - current.R);
                    bDiffs.Add(next.B - current.B);
                    gDiffs.Add(next.G - current.G);
                }
                // A total size of 0 would make the modulo in GetColour produce NaN. The first band,
                // where there is one, is forced to width 1 and the tables are rebuilt.
                if (totalLayerSize == 0 && BandCount > 0)
                {
                    // The recursive call rebuilds the tables with the new width. It does not
                    // recurse again, because the total is then at least 1.
                    bandSizes[0] = 1;
                    this.prepareForUse();
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
                }
                // Cleared last, after the OnChanged above has set it back to true through the
                // constructor's handler, so the rebuilt tables count as current.
                isDirty = false;
            }
        }
       
        internal override Color GetColour(Dwell d)
        {


            if (isDirty)
            {
                prepareForUse();
            }


            // If the dwell lies below MinDwell, the offset is negative, % keeps that sign, and no
            // band matches it.
            double min = Dwell.DwellToScale(this.MinDwell.DwellValue);
            // Example: bands of 5 and 10 with a minimum of 0 give a dwell on scale 22 a position
            // of 7, which lands in the second band.
            double placeInFirstCycle = (Dwell.DwellToScale(d.DwellValue) - min) % totalLayerSize;
            return convertPlaceInCycleToColor(placeInFirstCycle);
        }

        /// <summary>
        /// Copies the lists element by element, so later edits to the clone do not reach this
        /// layer. The clone's own constructor registers its own Changed handler.
        /// </summary>
        internal override Layer Clone()
        {
            lock (lockObject)
            {
                BandedColourLayer newLayer = new BandedColourLayer();

                newLayer.MinDwell = this.MinDwell;
                newLayer.MaxDwell = this.MaxDwell;

                newLayer.colors = new List<Color>();
                foreach (Color c in this.colors)
                {
                    newLayer.colors.Add(c);
                }
                newLayer.bandSizes = new List<int>();
                foreach (int i in this.bandSizes)
                {
                    newLayer.bandSizes.Add(i);
                }

                newLayer.isDirty = true;


                // Makes the clone's checkpoint equal to its starting state, so a restore returns
                // it to these copied bands.
                newLayer.SetEditingCheckpoint();


                return newLayer;
            }
        }

        internal override int CycleLength
        {
            get
            {
                lock (lockObject)
                {
                    if (isDirty)
                    {
                        prepareForUse();
                    }

                    // Only an open-ended layer repeats. Twice the cycle length leaves room for two
                    // full periods.
                    return MaxDwell.IsInfinite ? totalLayerSize*2 : 0;
                }
            }
        }

        /// <summary>
        /// Copies the lists, not just their references, so later edits cannot alter the saved
        /// state.
        /// </summary>
        internal override void SetEditingCheckpoint()
        {
            lock (lockObject)
            {

                lastKnownColors = new List<Color>();
                foreach (Color c in colors)
                {
                    lastKnownColors.Add(c);
                }

                lastKnownBandSizes = new List<int>();
                foreach (int i in bandSizes)
                {
                    lastKnownBandSizes.Add(i);
                }
                // Marks the tables stale so they are recomputed from the copied lists.
                isDirty = true;
                changedSinceCheckpoint = false;
            }
        }

        /// <summary>
        /// Builds fresh copies from the checkpoint, so the checkpoint itself survives further edits
        /// and restores.
        /// </summary>
        internal override void RestoreEditingCheckpoint()
        {
            lock (lockObject)
            {
                colors = new List<Color>();
                foreach (Color c in lastKnownColors)
                {
                    colors.Add(c);
                }
                bandSizes = new List<int>();
                foreach (int i in lastKnownBandSizes)
                {
                    bandSizes.Add(i);
                }
                OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
                // Must follow OnChanged, because the Changed handler sets this flag to true.
                changedSinceCheckpoint = false;
            }
        }

        /// <summary>
        /// Spreads exactly one cycle across the width. Pixel i samples i × total / width, which
        /// never reaches the total. Example: width 30 and total 15 put pixel 2 at place 1.0.
        /// </summary>
        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            lock (lockObject)
            {
                if (isDirty)
                {
                    prepareForUse();
                }
                Bitmap returnValue = new Bitmap(width, height);
                for (int i = 0; i < width; i++)
                {
                    double placeInFirstCycle = ((double)i) * totalLayerSize / width;

                    Color thisColour = convertPlaceInCycleToColor(placeInFirstCycle);
                    for (int j = 0; j < height; j++)
                    {
                        returnValue.SetPixel(i, j, thisColour);
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Scans bands in order for the one containing the place, then moves each channel linearly
        /// toward the next colour. Example: bands of 5 and 10 with place 7 pick band 1 at 2 / 10 =
        /// 0.2 through, so each channel becomes start + diff × 0.2, truncated.
        /// </summary>
        private Color convertPlaceInCycleToColor(double howFarThrough)
        {
            for (int i = 0; i < this.BandCount; i++)
            {
                Point startFinishPoint = bandStartFinish[i];
                // Band edges are inclusive, so a shared boundary goes to the earlier band.
                // Zero-width bands are skipped because they would divide by zero.
                if (howFarThrough >= startFinishPoint.X && howFarThrough <= startFinishPoint.Y && bandSizes[i] != 0)
                {
                    double placeThroughBand = (howFarThrough - startFinishPoint.X) / bandSizes[i];
                    Color thisColour = colors[i];
                    int r = (int)(thisColour.R + (rDiffs[i] * placeThroughBand));
                    int b = (int)(thisColour.B + (bDiffs[i] * placeThroughBand));
                    int g = (int)(thisColour.G + (gDiffs[i] * placeThroughBand));
                    // The three-argument form gives a fully opaque colour. Each channel stays
                    // between the two band colours, so it remains within 0 to 255.
                    return Color.FromArgb(r, g, b);
                }
                   
            }
            // A layer whose bands have all been deleted colours nothing.
            if (BandCount == 0) return Color.Transparent;
            // Reached only if the position is at or beyond the total cycle size, or the tables are
            // out of step with the lists.
            throw new ApplicationException("The end of the colour-band cycle has been reached, but the dwell is still not large enough");
        }


        /// <summary>
        /// True after any Changed since the last checkpoint set or restore.
        /// </summary>
        internal override bool ChangedSinceCheckpoint
        {
            get
            {
                return changedSinceCheckpoint;
            }
        }

        /// <summary>
        /// Example: a minimum at scale 10 with a total of 15 gives scale 25, converted back to a
        /// dwell.
        /// </summary>
        internal Dwell EndOfFirstCycle
        {
            get
            {
                lock (lockObject)
                {
                    if (isDirty)
                        prepareForUse();

                    Dwell minDwell = MinDwell;
                    double endScale = Dwell.DwellToScale(minDwell.DwellValue) + totalLayerSize;
                    // The end of the first cycle is the layer's minimum plus one full cycle on the
                    // scale.
                    return new Dwell(this.MinDwell.InFractal || this.MinDwell.IsInfinite, Dwell.ScaleToDwell(endScale));
                }
            }
        }
        /// <summary>
        /// Each Point holds one band's start in X and its end in Y on the scale.
        /// </summary>
        List<Point> bandStartFinish = new List<Point>();


        /// <summary>
        /// Writes one width and one colour string per band, in band order, along with the dwell
        /// bounds.
        /// </summary>
        internal override Serialize.ColourLayer GetSerialisedLayer()
        {
            BandedColourLayer3 returnValue = new BandedColourLayer3();
            returnValue.SetMinMaxDwell(this);
            returnValue.BandWidths = new int[this.BandCount];
            returnValue.BandColours = new string[this.BandCount];
            for (int i = 0; i < this.BandCount; i++)
            {
                returnValue.BandWidths[i] = bandSizes[i];
                returnValue.BandColours[i] = Serialize.ColourLayer.SerialiseColour(colors[i]);
            }
            return returnValue;
        }

        /// <summary>
        /// Colours are compared through ToArgb, so a named colour and an unnamed one with the same
        /// channels count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is BandedColourLayer))
                return false;
            BandedColourLayer other = (BandedColourLayer)obj;
            if (this.BandCount != other.BandCount)
                return false;
            for (int i = 0; i < this.BandCount; i++)
            {
                if (colors[i].ToArgb() != other.colors[i].ToArgb())
                    return false;
                if (bandSizes[i] != other.bandSizes[i])
                    return false;
            }
            return this.MinDwell == other.MinDwell && this.MaxDwell == other.MaxDwell;
        }

        /// <summary>
        /// Uses only the band count, so layers equal under Equals always share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return BandCount;
        }
    }
}
