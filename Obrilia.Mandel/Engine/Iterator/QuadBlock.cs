/*
 * Describes one rectangle of pixels inside the full image. The iterator records progress and
 * timing on it. Its edges are also stored as fractions of the full image size. FindOverlaps uses
 * those fractions to compare it against a grid cut into a different number of blocks. The result
 * pairs each overlapping block with the share of that block's area that this one covers.
 */
using System;
using System.Collections.Generic;

namespace Obrilia.Mandel.Engine.Iterator
{
    // Container class to hold a defined section of quadrilateral to operate on
    internal class QuadBlock
    {
        /// <summary>
        /// The fractions make grids with different block counts over the same image comparable. For
        /// example, xStart 100, xRes 100 and totalXRes 400 span 0.25 to 0.5.
        /// </summary>
        internal QuadBlock(int xStart, int yStart, int xRes, int yRes, int totalXRes, int totalYRes)
        {
            this.XStart = xStart;
            this.YStart = yStart;
            this.XRes = xRes;
            this.YRes = yRes;
            this.TotalXRes = totalXRes;
            this.TotalYRes = totalYRes;

            // Calculate overlap parameters
            startXProportion = xStart/(float)totalXRes;
            startYProportion = yStart/(float)totalYRes;
            endXProportion = (xStart+xRes)/(float)totalXRes;
            endYProportion = (yStart+yRes)/(float)totalYRes;

            // NotifyProgress averages ProportionDone weighted by this factor, so 1 gives every
            // block equal weight.
            this.TimeAdjustmentFactor = 1;
        }

        // Properties
        internal int XRes { get; private set; }
        internal int YRes { get; private set; }
        internal int XStart { get; private set; }
        internal int YStart { get; private set; }
        internal int TotalXRes { get; private set; }
        internal int TotalYRes { get; private set; }

        /// <summary>
        /// The multithreaded run orders blocks by this value in descending order, so blocks
        /// expected to be slow start first.
        /// </summary>
        internal TimeSpan EstimatedTime { get; set; }

        internal float TimeAdjustmentFactor { get; set; }

        /// <summary>
        /// executeBlock sets this to the elapsed DateTime ticks once the block completes.
        /// </summary>
        internal long TicksTaken { get; set; }

        /// <summary>
        /// This runs from 0 to 1. executeBlock raises it pass by pass and forces it to 1 at the
        /// end.
        /// </summary>
        internal float ProportionDone { get; set; }

        // Algorithms
        private float startXProportion;
        private float endXProportion;
        private float startYProportion;
        private float endYProportion;

        // Find all overlapping quad blocks and the proportion they are covered by this quad block
        internal List<Tuple<QuadBlock, float>> FindOverlaps(QuadBlockList alternateGrid)
        {
            List<Tuple<QuadBlock, float>> result = new List<Tuple<QuadBlock, float>>();

            // Calculate the search area
            int startX = alternateGrid.XBlockCount;
            // The start is set past the last index and the end to 0, so the first overlapping
            // index sets both. If nothing overlaps, startX stays above endX and the search loop
            // below never runs.
            int endX = 0;
            int startY = alternateGrid.YBlockCount;
            int endY = 0;

            for(int i=0; i<alternateGrid.XBlockCount; i++)
            {
                // Only the first row and column are scanned. QuadBlockList gives every block in a
                // column the same x extent and every block in a row the same y extent.
                QuadBlock comparison = alternateGrid[i,0];
                float overlapStart = (comparison.startXProportion > this.startXProportion) ? comparison.startXProportion : this.startXProportion;
                float overlapEnd = (comparison.endXProportion < this.endXProportion) ? comparison.endXProportion : this.endXProportion;
                // The comparison is strict, so blocks that only share an edge are not counted.
                if (overlapStart<overlapEnd) // reversed order because of x-up, y-down coords on image
                {
                    if(i < startX)
                        startX = i;
                    if(i > endX)
                         endX = i;
                }
            }
            for(int j=0; j<alternateGrid.YBlockCount; j++)
            {
                QuadBlock comparison = alternateGrid[0,j];
                float overlapStart = (comparison.startYProportion > this.startYProportion) ? comparison.startYProportion : this.startYProportion;
                float overlapEnd = (comparison.endYProportion < this.endYProportion) ? comparison.endYProportion : this.endYProportion;
                if (overlapStart<overlapEnd) // reversed order because of x-up, y-down coords on image
                {
                    if(j < startY)
                        startY = j;
                    if(j > endY)
                        endY = j;
                }
            }

            // Search the area for overlaps in a loop
            for (int i = startX; i <= endX; i++)
            {
                for (int j = startY; j <= endY; j++)
                {
                    // Calc the overlap proportion
                    QuadBlock comparison = alternateGrid[i,j];
                    float overlapStartX = (comparison.startXProportion > this.startXProportion) ? comparison.startXProportion : this.startXProportion;
                    float overlapEndX = (comparison.endXProportion < this.endXProportion) ? comparison.endXProportion : this.endXProportion;
                    float overlapStartY = (comparison.startYProportion > this.startYProportion) ? comparison.startYProportion : this.startYProportion;
                    float overlapEndY = (comparison.endYProportion < this.endYProportion) ? comparison.endYProportion : this.endYProportion;

                    // Clamping makes a missing overlap zero width. Without it, two negative widths
                    // would multiply into a positive area.
                    if (overlapStartX > overlapEndX) 
                        overlapStartX = overlapEndX; 
                    if (overlapStartY > overlapEndY) 
                        overlapStartY = overlapEndY; 

                    // The overlap is divided by the comparison block's area, not this block's.
                    // Take this block at x 0.25 to 0.5 and y 0 to 0.5, and a comparison at 0 to
                    // 0.5 on both axes. That gives 0.25*0.5/0.25 = 0.5.
                    float compareProportion = (overlapEndX-overlapStartX)*(overlapEndY-overlapStartY)
                                                    /((comparison.endXProportion-comparison.startXProportion)*(comparison.endYProportion-comparison.startYProportion));

                    // Zero-area overlaps, which are edge contacts after clamping, are dropped.
                    if (compareProportion > 0)
                    {
                        result.Add(new Tuple<QuadBlock, float>(comparison, compareProportion));
                    }
                }
            }
            return result;
        }
    }
}
