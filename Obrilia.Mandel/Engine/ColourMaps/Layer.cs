/*
 * Holds what every colour or effect layer shares: a dwell range, change notification and a cache
 * of thumbnails per size. The constructor subscribes a handler that empties the thumbnail cache.
 * Any change event therefore drops the stale thumbnails, and subclasses only need to call
 * OnChanged. One lock object guards the bounds, the range check and the cache. Setters raise
 * events while holding it, which works because the cache handler re-enters the same lock on the
 * same thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Obrilia.Mandel.Serialize;

namespace Obrilia.Mandel.Engine.ColourMaps
{
    internal abstract class Layer
    {
        // Copy this map
        internal abstract Layer Clone();

        // Editing a colour map for UI purposes can use checkpoints that can be reverted to
        internal abstract void SetEditingCheckpoint();
        internal abstract void RestoreEditingCheckpoint();
        internal abstract Boolean ChangedSinceCheckpoint { get; }

        // Support saving of colour maps
        internal abstract Obrilia.Mandel.Serialize.ColourLayer GetSerialisedLayer(); // Return an object that can be serialized

        // Define min and max dwell intervals that the map is valid for
        Dwell minDwell;
        /// <summary>
        /// The setters below keep minDwell below maxDwell by swapping the two when a new value
        /// would cross the other bound.
        /// </summary>
        Dwell maxDwell;

        // Mutation events
        internal event LayerChangedHandler Changed;
        /// <summary>
        /// This is raised from inside the setters' lock, so subscribers run while lockObject is
        /// held.
        /// </summary>
        protected void OnChanged(LayerChangedEventArgs args)
        {
            if (Changed != null)
            {
                Changed(this, args);
            }
        }

        object lockObject = new object();

        internal Layer()
        {
            // This is subscribed in the base constructor, so it runs before any handler that is
            // added later.
            this.Changed += new LayerChangedHandler(
                (o, args) => 
                {
                    lock(lockObject)
                    {
                        thumbnailCache.Clear(); 
                    }
                } 
            );
        }


        internal Dwell MinDwell
        {
            get { return minDwell; }
            set
            {
                lock(lockObject)
                {
                    if(minDwell == value)
                    {
                        // No change, just exit
                        return;               
                    }
                    // If the new minimum is at or above the maximum, the bounds swap and both
                    // events fire. For example, with max 50, setting min to 80 gives min 50 and
                    // max 80. Setting min equal to max leaves both at that value.
                    if(maxDwell == Dwell.Undefined || value < maxDwell)
                    {
                        minDwell = value;
                    }
                    else
                    {
                        minDwell = maxDwell;
                        maxDwell = value;
                        OnChanged(new LayerChangedEventArgs(LayerChangedReason.MaxDwellChanged));
                    }
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.MinDwellChanged));
                }
            }
        }

        internal Dwell MaxDwell
        {
            get { return maxDwell; }
            set
            {
                lock(lockObject)
                {
                    if(maxDwell == value)
                    {
                        // No change, just exit
                        return;              
                    }
                    // This mirrors MinDwell. With min 30, setting max to 10 gives min 10 and max
                    // 30, and both events fire.
                    if(minDwell==Dwell.Undefined || value > minDwell)
                    {
                        maxDwell = value;
                    }
                    else
                    {
                        maxDwell = minDwell;
                        minDwell = value;
                        OnChanged(new LayerChangedEventArgs(LayerChangedReason.MinDwellChanged));
                    }
                    OnChanged(new LayerChangedEventArgs(LayerChangedReason.MaxDwellChanged));
                }
            }
        }

        internal Boolean checkDwell(Dwell d)
        {
            lock(lockObject)
            {
                // The upper test is exclusive at MaxDwell+1, so fractional dwells just above the
                // maximum still count. With Min 10 and Max 20, 20.5 passes but 21 does not.
                if(d<MinDwell || d>=MaxDwell+1)
                    return false;

                return true;
            }
        }

        internal Int64 MaximumInterestingDwell
        {
            get
            {
                // An infinite minimum gives 1. An infinite maximum falls back to the rounded-up
                // minimum. Otherwise the result is the rounded-up maximum, so a MaxDwell of 20.3
                // gives 21.
                if(MinDwell.IsInfinite)
                    return 1;

                if (MaxDwell.IsInfinite)
                    return (Int64)Math.Ceiling(MinDwell.DwellValue);

                return (Int64)Math.Ceiling(MaxDwell.DwellValue);
            }
        }

        /// <summary>
        /// Subclasses with repeating colours override this. The base reports 0.
        /// </summary>
        internal virtual int CycleLength
        {
            get { return 0; }
        }


        // Provide a thumbnail that represents colours in this map
        private Dictionary<Point, Bitmap> thumbnailCache = new Dictionary<Point,Bitmap>();
        internal Bitmap GetThumbnail(int width, int height)
        {
            lock(lockObject)
            {
                Bitmap cached;
                // The cache is keyed by width and height, so each size is rendered once until the
                // next change event clears the cache.
                if(thumbnailCache.TryGetValue(new Point(width, height), out cached))
                {
                    return cached;
                }
                else
                {
                    Bitmap newBitmap = GetThumbnailInner(width, height);
                    thumbnailCache[new Point(width, height)] = newBitmap;
                    return newBitmap;
                }
            }
        }
        /// <summary>
        /// This is called while lockObject is held and only on a cache miss.
        /// </summary>
        internal abstract Bitmap GetThumbnailInner(int width, int height);
    }
}
