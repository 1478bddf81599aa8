using System;
using System.Linq;
using System.Drawing;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.Iterator;
using Obrilia.Mandel.App.Settings;

namespace Obrilia.Mandel.Engine.CalcDraw
{
    ///<summary>
    ///The class used for operating the different calculation and painting threads
    ///</summary>
    internal class CalcDrawEngine
    {
        /// <summary>
        /// Ratio of full-size pixels to thumbnail pixels from the last calculation estimate, e.g.
        /// 900x500 full against 36x20 thumbnail gives 450000 / 720 = 625.
        /// </summary>
        private double estimateScaleFactor;

        private ColourMap nextColourMap;

        private CalculatingIterator calcIterator;
        private PaintingIterator paintIterator;

        private CalculatingIterator calcTimeEstimator;
        private PaintingIterator paintTimeEstimator;

        /// <summary>
        /// Every public entry point, iterator callback and internal transition takes this lock, so
        /// state, the Next/Current values and events change as one step; the monitor is re-entrant,
        /// so nested helpers may lock it again.
        /// </summary>
        private object lockObject;

        #region Current Values - very careful with these - don't allow them to be changed by the user at any time

        /// <summary>
        /// The last quadrilateral painted by the CalcDraw Engine, or null if there isn't one.
        /// </summary>
        internal Quadrilateral CurrentQuad { get; private set; }

        /// <summary>
        /// The last fractal painted by the CalcDraw Engine, or null if there isn't one.
        /// </summary>
        internal UserFractal CurrentFractal { get; private set; }

        /// <summary>
        /// The dwells behind CurrentImage; null until a first paint finishes, and the engine is
        /// Empty while it is null.
        /// </summary>
        internal Dwell[,] CurrentDwellArray { get; private set; }

        /// <summary>
        /// The last colourmap painted by the CalcDraw Engine.
        /// </summary>
        internal ColourMap CurrentColourMap { get; private set; }

        /// <summary>
        /// The last image painted by the CalcDraw Engine, or null if there isn't one.
        /// </summary>
        internal Bitmap CurrentImage { get; private set; }

        #endregion

        #region Next Values - very careful with these - don't allow them to be changed by the user at any time

        /// <summary>
        /// The next quadrilateral the CalcDraw Engine will paint.
        /// </summary>
        internal Quadrilateral NextQuad { get; private set; }

        /// <summary>
        /// A low res copy of NextQuad, so that the estimation iterator can get an estimate of how long it would take to calculate Mandelbrot set for it.
        /// </summary>
        private Quadrilateral GetThumbnailQuad(Quadrilateral q)
        {
            /* We want the lower res version to estimate on around 300 pixels. The average time per pixel * NextQuad.XRes * NextQuad.YRes tells us how 
             * long the actual rendering is expected to take on average. Thus the answer to 300 = (s * 0.04)^2 * average time gives us the value
             * for s we are after. */
            var timeWholePic = NextFractal.EstimatedTimePerPixel(NextQuad) * NextQuad.XRes * NextQuad.YRes;
            // Solving 300 = (s^2 * whole-picture time) gives s; a slow picture gets a small s, and
            // the clamps below keep it between 0.04 and 0.1.
            var scaleFactor = Math.Sqrt(300.0 / timeWholePic);
            
            //don't scale down if this is just a tiny picture
            if (scaleFactor > 0.1) scaleFactor = 0.1;
            
            //don't let it get too detailed. 0.04 makes a reasonable estimate for a 900x500 display
            if (scaleFactor < 0.04) scaleFactor = 0.04;
            
            //calculate a low res quad
            int newRes = (int)Math.Floor(NextQuad.Res * scaleFactor);
            // The thumbnail resolution is derived from NextQuad, not from q, so callers always
            // pass NextQuad.
            return q.FromNewRes(newRes);
        }

        /// <summary>
        /// The next fractal that the CalcDraw Engine will paint.
        /// </summary>
        internal UserFractal NextFractal { get; private set; }

        /// <summary>
        /// The dwells that the CalcDraw Engine will paint next.
        /// </summary>
        internal Dwell[,] NextDwellArray { get; private set; }

        #endregion

        #region Information about the Current Operation - read only externally

        /// <summary>
        /// The time that the current calculation or draw operation started.
        /// </summary>
        internal DateTime CurrentOperationStart { get; private set; }

        /// <summary>
        /// Whether the CalcDraw Engine is currently working out an estimate of how long the current iterator will take to
        /// perform its job.  This will only be true if the resolution of the thing being worked out is above 40.
        /// If less than that, no estimate is worked out.
        /// </summary>
        internal bool IsEstimatingTime { get; private set; }

        #endregion

        #region Time Taken information, all read only

        /// <summary>
        /// Calculation time of the dwells waiting to be painted; it only becomes
        /// CurrentCalculateTime once a paint finishes, so a cancelled paint leaves the shown time
        /// alone.
        /// </summary>
        private TimeSpan NextCalculateTime { get; set; }

        ///<summary>
        ///The time that was taken to calculate the last Mandlebrot set
        ///</summary>
        internal TimeSpan CurrentCalculateTime { get; private set; }
        
        ///<summary>
        ///The time that was taken to draw the bitmap from the last calculated Mandlebrot set
        ///</summary>
        internal TimeSpan CurrentPaintTime { get; private set; } 

        /// <summary>
        /// Zero until the calculation estimator finishes; then refined on each progress update as
        /// elapsed time plus the remaining estimated time of every block.
        /// </summary>
        internal TimeSpan CalculationEstimate { get; private set; }
        /// <summary>
        /// Stays zero when no estimate was made (resolution 40 or less), which switches off the
        /// running refinement in iterator_ProgressUpdated.
        /// </summary>
        private TimeSpan CalculationEstimateAtStart { get; set; }

        /// <summary>
        /// Zero until the painting estimator finishes; never refined afterwards.
        /// </summary>
        internal TimeSpan PaintingEstimate { get; private set; }
        
        #endregion

        #region Functions and Storage relating to the colour map for the next image

        internal event EventHandler CalcDrawEngineColourMapChanged;

        private void OnCalcDrawEngineColourMapChanged(EventArgs args)
        {
            if (CalcDrawEngineColourMapChanged != null)
            {
                CalcDrawEngineColourMapChanged(this, args);
            }
        }


        /// <summary>
        /// The colourmap to be used for the next picture to be generated
        /// </summary>
        internal ColourMap NextColourMap
        {
            get { return nextColourMap; }
            // The new map must not be null: its Changed event is subscribed without a check. The
            // old map is unsubscribed first so edits to a replaced map no longer reach this
            // engine.
            private set
            {
                if (NextColourMap != null)
                {
                    NextColourMap.Changed -= new ColourMapChangedEventHandler(nextColourMap_Changed);
                }

                nextColourMap = value;
                nextColourMap.Changed += new ColourMapChangedEventHandler(nextColourMap_Changed);
                // Raised on every assignment, including the clone made after each completed paint.
                OnCalcDrawEngineColourMapChanged(new EventArgs());
            }
        }
        #endregion

        #region Storage and events for state changes




        /// <summary>
        /// This event is fired whenever the State of Calculating or Drawing Engine changes, OR when work ahs completed put
        /// the engine back into it's starting position of being ready.  It is also fired when progress is made with the
        /// starting position (not ready) work (calculating or painting)</summary>
        internal event CalcDrawEngineStateChangedHandler CalcDrawEngineStateChanged;


        private void OnStateChanged(CalcDrawEngineStateChangedEventArgs args)
        {
            if (CalcDrawEngineStateChanged != null)
            {
                CalcDrawEngineStateChanged(this, args);
            }
            

            // Every state change is also reported as progress, so progress listeners see state
            // changes without subscribing to both events.
            OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());
        }

        /// <summary>
        /// This event is fired whenever progress is made with the current Calculating, Drawing or Dll Importing operation (including
        /// when such an operation is finished, or has failed).
        ///</summary>
        internal event CalcDrawEngineProgressUpdatedHandler CalcDrawEngineProgressUpdated;

        private void OnProgressUpdated(CalcDrawEngineProgressUpdatedEventArgs args)
        {
            if (CalcDrawEngineProgressUpdated != null)
            {
                CalcDrawEngineProgressUpdated(this, args);
            }
        }

        #endregion

        /// <summary>
        /// Resolutions at or below this skip the thumbnail estimator and start the real iterator at
        /// once.
        /// </summary>
        private const int ESTIMATE_TO_RES = 40;

        #region Properties that are only of use to the Controller

        /// <summary>
        /// The state that the engine is in, 
        /// </summary>
        internal CalcDrawEngineState State { get; private set; }
        /// <summary>
        /// The last error message, or null if there is no last error
        /// </summary>
        internal string LastErrorMessage { get; private set; }

        /// <summary>
        /// Percent complete of the current Iterator process.
        /// </summary>
        internal int ProgressPercent { get; private set; }

        /// <summary>
        /// Whether the next fractal or quad is different to the current fractal/quad that is being displayed
        /// </summary>
        internal bool NextFractalChanged { get; private set; }

        /// <summary>
        /// Whether the next colour map is different to the current colourmap being displayed on the window
        /// </summary>
        internal bool NextColourMapChanged { get; private set; }

        /// <summary>
        /// Whether the current fractal is different to the last fractal that we painted
        /// </summary>
        internal bool CurrentFractalChanged { get; private set; }

        /// <summary>
        /// Whether the current colour map is different to the last painted colour map
        /// </summary>
        internal bool CurrentColourMapChanged { get; private set; }

        /// <summary>
        /// Whether the current process is a cancel method being painted
        /// </summary>
        internal bool DrawingCancelledMap { get; private set; }

        #endregion

        #region Creation / Destruction

        ///<summary>
        ///A class that controlls the relationship between the different calculation and paint threads.
        ///</summary>
        internal CalcDrawEngine()
        {
            lockObject = new object();

            calcIterator = new CalculatingIterator();
            // Both real iterators share one progress handler; the estimators are given none, so
            // progress only moves during the real work.
            calcIterator.ProgressUpdated += iterator_ProgressUpdated;
            calcIterator.Finished += calcIterator_Finished;

            paintIterator = new PaintingIterator();
            paintIterator.ProgressUpdated += iterator_ProgressUpdated;
            paintIterator.Finished += paintIterator_Finished;


            calcTimeEstimator = new CalculatingIterator();
            // The estimators run on a thumbnail quad first; their Finished handlers start the
            // matching real iterator.
            calcTimeEstimator.IsEstimator = true;
            calcTimeEstimator.Finished += calcTimeEstimator_Finished;

            paintTimeEstimator = new PaintingIterator();
            paintTimeEstimator.IsEstimator = true;
            paintTimeEstimator.Finished += new IteratorEventHandler(paintTimeEstimator_Finished);

            // Empty means no dwells have been computed yet; cancelling a first calculation returns
            // here rather than to Idle.
            State = CalcDrawEngineState.Empty;
        }

        #endregion

        #region Functions to start things going initially

        ///<summary>
        ///Initialise the Calculating and Drawing Engine with with the class of fractal to be used,
        ///the specific quadrilateral to be calculated, and the mechanism for converting the calculation results
        ///into a bitmap
        ///</summary>
        internal void Initialise(UserFractal startFractal, Quadrilateral startQuad, ColourMap startColourMap)
        {
            lock (lockObject)
            {
                // Values must be in place before startCalculating, which reads NextFractal,
                // NextQuad and the thumbnail size.
                initialiseValues(startFractal, startQuad, startColourMap);
                startCalculating();
            }
        }

        private void initialiseValues(UserFractal startFractal, Quadrilateral startQuad, ColourMap startColourMap)
        {
            NextFractal = startFractal;
            NextQuad = startQuad;
            NextColourMap = startColourMap;

            NextFractalChanged = false;
            NextColourMapChanged = false;
            CurrentColourMapChanged = false;
            CurrentFractalChanged = false;
            DrawingCancelledMap = false;
        }

        ///<summary>
        ///Initialise the Calculating and Drawing Engine with a fractal to draw, an initial rectangle, and the dwells
        ///already calculated for that rectangle (so that it simply redraws).
        ///</summary>
        internal void Initialise(UserFractal startFractal, Quadrilateral startQuad, ColourMap startColourMap, Dwell[,] startData)
        {
            lock (lockObject)
            {
                initialiseValues(startFractal, startQuad, startColourMap);
                // Skips calculation and paints the supplied dwells; they must match NextQuad's
                // resolution.
                ImportNewDwellArray(startData);
            }
        }

        #endregion

        #region Functions to start an operation of an iterator up

        private void startCalculating()
        {
            try
            {
                calcIterator.Init(NextFractal.GetFractal(NextQuad), NextQuad);
                // The estimator gets the same fractal but the thumbnail quad, so its timings scale
                // up to the full quad.
                calcTimeEstimator.Init(NextFractal.GetFractal(NextQuad), GetThumbnailQuad(NextQuad));
                // Both the estimate and the real calculation are timed from here, so the
                // estimator's own run counts towards NextCalculateTime.
                CurrentOperationStart = DateTime.Now;

                NextCalculateTime = TimeSpan.Zero; CalculationEstimate = TimeSpan.Zero; CalculationEstimateAtStart = TimeSpan.Zero;
                State = CalcDrawEngineState.Calculating;
                ProgressPercent = 0;


                OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());

                if (NextQuad.Res > ESTIMATE_TO_RES)
                {
                    //first we need to take a copy of the current dwell array, before we start over-writing it with
                    //the low-res estimates.
                    PreviousEstDwellArray = NextEstDwellArray;
                    // Only the estimator starts here; calcTimeEstimator_Finished starts
                    // calcIterator once the estimate is known.
                    calcTimeEstimator.Start();
                    IsEstimatingTime = true;
                }
                else
                {
                    calcIterator.Start();
                    IsEstimatingTime = false;
                }
            }
            catch (OutOfMemoryException)
            {
                //we could get an out of memory exception if we are really zoomed in... deal with this scenario by
                //reporting
                throw new CalcDrawEngineStateException("Out of Memory when Initialising a Calculation for a Region with Dimensions " 
                    + NextQuad.XRes + " x " + NextQuad.YRes, CalcDrawEngineStateExceptionReason.OutOfMemory);
            }
        }

        private void startPainting()
        {
            paintIterator.Init(NextDwellArray, NextColourMap, NextQuad);
            CurrentOperationStart = DateTime.Now;
            ProgressPercent = 0;
            PaintingEstimate = TimeSpan.Zero;
            State = CalcDrawEngineState.Painting;
            // Reset because a fresh paint is a normal paint, even if the last one drew the
            // cancelled map.
            DrawingCancelledMap = false;
            
            OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());

            if (NextQuad.Res > ESTIMATE_TO_RES)
            {
                // Paints the thumbnail dwells kept from the last estimated calculation or import;
                // this relies on NextEstDwellArray matching the current thumbnail size.
                paintTimeEstimator.Init(NextEstDwellArray, NextColourMap, GetThumbnailQuad(NextQuad));
                paintTimeEstimator.Start();
                IsEstimatingTime = true;
            }
            else
            {
                paintIterator.Start();
                IsEstimatingTime = false;
            }
        }

        #endregion

        #region Listeners to the end of Iterator processes

        void paintTimeEstimator_Finished(object o, IteratorEventArgs a)
        {
            lock (lockObject)
            {
                if (State != CalcDrawEngineState.Painting)
                {
                    // Estimator callbacks are only valid while the engine is in the matching
                    // state; anything else is a broken sequence and is thrown.
                    throw new CalcDrawEngineStateException("A painting estimator has finished, but the engine was not in a painting State at the time", CalcDrawEngineStateExceptionReason.PaintingFinished_NotPainting);
                }

                if (paintTimeEstimator.State == IteratorState.Cancelled)
                {
                    paintCancelled();
                    IsEstimatingTime = false;
                }
                else if (paintTimeEstimator.State == IteratorState.Finished)
                {
                    // Started before the estimate is computed; the elapsed time below then covers
                    // only the estimator run.
                    paintIterator.Start();

                    Quadrilateral estimateQuad = paintTimeEstimator.Quad;
                    TimeSpan estimateTimeSpan = DateTime.Now - CurrentOperationStart;

                    // Elapsed thumbnail time scaled by the pixel ratio: 450000 / 720 gives 625,
                    // and 1000 / 300 gives 3.33.
                    PaintingEstimate = TimeSpan.FromMilliseconds(estimateTimeSpan.TotalMilliseconds * (NextQuad.XRes * NextQuad.YRes / (double)(estimateQuad.XRes * estimateQuad.YRes)));

                    OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());

                    IsEstimatingTime = false;
                }
                else if (paintTimeEstimator.State == IteratorState.Failed)
                {
                    SetToFailed(paintTimeEstimator);
                }
                else
                {
                    throw new CalcDrawEngineStateException("The Painting Estimator reported that it was finished, but it was in the State " + paintTimeEstimator.State.ToString(), CalcDrawEngineStateExceptionReason.PaintingFinished_PaintIteratorNotFinished);
                }

            }
        }


        private Dwell[,] PreviousEstDwellArray { get; set; }
        private Dwell[,] NextEstDwellArray { get; set; }

        private void calcTimeEstimator_Finished(object o, IteratorEventArgs a)
        {
            lock (lockObject)
            {
                if (State != CalcDrawEngineState.Calculating)
                {
                    throw new CalcDrawEngineStateException("A calculating estimator has finished, but the engine was not in a calculating State at the time", CalcDrawEngineStateExceptionReason.CalculationFinished_NotCalculating);
                }

                if (calcTimeEstimator.State == IteratorState.Cancelled)
                {
                    calculationCancelled();
                    IsEstimatingTime = false;
                }
                else if (calcTimeEstimator.State == IteratorState.Finished)
                {
                    // Saved so a later paint, or a cancelled calculation, can reuse the thumbnail
                    // dwells for painting estimates.
                    NextEstDwellArray = (Dwell[,])calcTimeEstimator.GetResult();

                    Quadrilateral estimateQuad = calcTimeEstimator.Quad;
                    TimeSpan estimateTimeSpan = DateTime.Now - CurrentOperationStart;

                    /* the following code is to work out a rough time, because all we have is an estimate of how long the thumbnail
                     * view took to draw. We will refine it later as we get more information, but we just want the user to have
                     * something to wait on probably. */
                    estimateScaleFactor = (float)(NextQuad.XRes * NextQuad.YRes) / (float)(estimateQuad.XRes * estimateQuad.YRes);
                    // Ratio of full-quad blocks to thumbnail blocks, used to scale the summed
                    // per-block weights below to full-quad blocks.
                    float blocksPerEstimateBlock = (float)(NextQuad.NumXBlocks * NextQuad.NumYBlocks) / (float)(estimateQuad.NumXBlocks * estimateQuad.NumYBlocks);
                    var time = estimateTimeSpan.TotalMilliseconds * estimateScaleFactor;

                    if (calcIterator.RunMultiThreaded)
                    {
                        int processors = Environment.ProcessorCount;
                        var max = Preferences.Default.MultiProc_Max;
                        // A preference of zero or less means no cap, so all processors count.
                        if (processors > max && max > 0) processors = max;
                        // Assumes work splits evenly across processors, e.g. 8000 ms on 4 cores
                        // gives 2000 ms.
                        time /= processors;
                    }

                    CalculationEstimate = TimeSpan.FromMilliseconds(time);
                    CalculationEstimateAtStart = CalculationEstimate;

                    // Each thumbnail block is weighted by its time relative to the average, so a
                    // block of 1.0 is average cost; an average of zero becomes 1 to avoid dividing
                    // by zero.
                    var avg = (float)calcTimeEstimator.QuadBlockList.Average(qb => qb.TicksTaken);
                    if (avg == 0) avg = 1;
                    foreach (var qb in calcTimeEstimator.QuadBlockList)
                    {
                        qb.TimeAdjustmentFactor = qb.TicksTaken / avg;
                    }

                    foreach (var qb in calcIterator.QuadBlockList)
                    {
                        // Each full block takes the overlap-weighted sum of the thumbnail blocks
                        // it covers, then the block ratio scales that to full-quad blocks.
                        qb.TimeAdjustmentFactor = qb.FindOverlaps(calcTimeEstimator.QuadBlockList)
                            .Sum(qb_est => qb_est.Item1.TimeAdjustmentFactor * qb_est.Item2) * blocksPerEstimateBlock;
                        // The block's share of the total is an even split of the total time,
                        // scaled by its weight.
                        qb.EstimatedTime = TimeSpan.FromMilliseconds(
                            time / (calcIterator.Quad.NumXBlocks * calcIterator.Quad.NumYBlocks) * qb.TimeAdjustmentFactor);
                    }

                    // Started only after every block has an EstimatedTime, which the progress
                    // handler sums to refine the estimate.
                    calcIterator.Start();
                    OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());

                    IsEstimatingTime = false;
                }
                else if (calcTimeEstimator.State == IteratorState.Failed)
                {
                    SetToFailed(calcTimeEstimator);
                }
                else
                {
                    throw new CalcDrawEngineStateException("The Calculation Estimator reported that it was finished, but it was in the State " + calcTimeEstimator.State.ToString(), CalcDrawEngineStateExceptionReason.CalculationFinished_CalcIteratorNotFinished);
                }

            }
        }

        private void calcIterator_Finished(object o, IteratorEventArgs a)
        {
            lock (lockObject)
            {
                if (State != CalcDrawEngineState.Calculating)
                {
                    throw new CalcDrawEngineStateException("A calculating iterator has finished, but the engine was not in a calculating State at the time", CalcDrawEngineStateExceptionReason.CalculationFinished_NotCalculating);
                }

                if (calcIterator.State == IteratorState.Cancelled)
                {
                    // The cancelled run may have left the estimator's new thumbnail in place;
                    // restoring the previous one keeps it matched to CurrentDwellArray.
                    NextEstDwellArray = PreviousEstDwellArray;
                    calculationCancelled();
                }
                else if (calcIterator.State == IteratorState.Finished)
                {
                    calculateFinishedStartPainting();
                }
                else if (calcIterator.State == IteratorState.Failed)
                {
                    SetToFailed(calcIterator);
                }
                else
                {
                    throw new CalcDrawEngineStateException("The Calculation Iterator reported that it was finished, but it was in the State " + calcIterator.State.ToString(), CalcDrawEngineStateExceptionReason.CalculationFinished_CalcIteratorNotFinished);
                }
            }
        }

        #endregion

        #region Functions

        #region Reseting the dwells imported from an external source

        ///<summary>
        /// Provide the CalcDraw with an array of dwells to immediately start re-drawing with the current, or provisional
        /// colour map.
        /// These dwells could have been loaded from Dll for example.</summary>
        internal void ImportNewDwellArray(Dwell[,] newValues)
        {
            lock (lockObject)
            {
                if (State != CalcDrawEngineState.Idle && State != CalcDrawEngineState.Empty)
                {
                    throw new CalcDrawEngineStateException("The calculating engine was asked to load data from a previous calculation, but was not idle at the time", CalcDrawEngineStateExceptionReason.ImportDwellsRequested_NotIdle);
                }

                // The first dimension is X and the second is Y, as every dwell array here is
                // indexed [x, y].
                if (newValues.GetLength(0) != NextQuad.XRes || newValues.GetLength(1) != NextQuad.YRes)
                {
                    throw new CalcDrawEngineStateException("The calculating engine was asked to load data from a previous calculation, but the dimensions of the imported data did not match the expected dimensions for the next region", CalcDrawEngineStateExceptionReason.ImportDwellsRequested_WrongDimensions);
                }

                NextDwellArray = newValues;
                if (NextQuad.Res > ESTIMATE_TO_RES)
                {
                    var thumbnailQuad = GetThumbnailQuad(NextQuad);
                    var estimate = new Dwell[thumbnailQuad.XRes, thumbnailQuad.YRes];
                    for (int x = 0; x < thumbnailQuad.XRes; x++)
                        for (int y = 0; y < thumbnailQuad.YRes; y++)
                        {
                            // Copies the top-left corner of the full array rather than sampling
                            // it, so it is only a rough source for the painting time estimate.
                            estimate[x, y] = newValues[x, y];
                        }
                    NextEstDwellArray = estimate;
                }

                // No calculation happened, so the next completed paint reports zero calculation
                // time.
                NextCalculateTime = TimeSpan.Zero;
                startPainting();
                OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
            }
        }


        #endregion


        private void paintIterator_Finished(object o, IteratorEventArgs a)
        {
            lock (lockObject)
            {
                if (paintIterator.State == IteratorState.Cancelled)
                {
                    paintCancelled();
                }
                else if (paintIterator.State == IteratorState.Finished)
                {
                    // The calculation time only replaces the shown one when new dwells were
                    // painted.
                    if (NextFractalChanged || CurrentQuad == null)
                        CurrentCalculateTime = NextCalculateTime;

                    // A cancelled-map paint keeps the new dwells but leaves the colour map marked
                    // as changed, so the next Start repaints them with the real map.
                    if (DrawingCancelledMap)
                    {
                        CurrentPaintTime = TimeSpan.Zero;
                        paintCancelMapDrawn();
                    }
                    else
                    {
                        CurrentPaintTime = DateTime.Now - CurrentOperationStart;
                        paintComplete();
                    }

                    ProgressPercent = 100;
                    // Set before the state event so listeners see the new image.
                    CurrentImage = (Bitmap)paintIterator.GetResult();

                    OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
                }
                else if (paintIterator.State == IteratorState.Failed)
                {
                    SetToFailed(paintIterator);
                }
                else
                {
                    throw new CalcDrawEngineStateException("The Painting Iterator reported that it was finished, but it was in the State " + paintIterator.State.ToString(), CalcDrawEngineStateExceptionReason.PaintingFinished_PaintIteratorNotFinished);
                }
            }
        }

        private void SetToFailed(AsyncIterator iterator)
        {
            lock (lockObject)
            {
                State = CalcDrawEngineState.Failed;
                LastErrorMessage = iterator.LastErrorMessage;
                OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
            }
        }

        private void calculateFinishedStartPainting()
        {
            lock (lockObject)
            {
                NextDwellArray = (Dwell[,])calcIterator.GetResult();
                // Timed from CurrentOperationStart, so any estimator run is included.
                NextCalculateTime = DateTime.Now - CurrentOperationStart;

                startPainting();
                OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
            }
        }


        /// <summary>
        /// The calculation of a new mandelbrot view has been cancelled. Now the Mandel Engine will work out whether it
        /// returns to idle, or starts a new calculation.
        /// </summary>
        private void calculationCancelled()
        {
            lock (lockObject)
            {
                ProgressPercent = 100;
                OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());

                if (CurrentDwellArray == null)
                    State = CalcDrawEngineState.Empty;
                else
                    State = CalcDrawEngineState.Idle;

                OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
            }
        }

        private void paintComplete()
        {
            lock (lockObject)
            {
                CurrentColourMap = NextColourMap;
                // Next gets its own clone, so editing it does not alter the map that was just
                // painted.
                NextColourMap = NextColourMap.Clone();
                NextColourMapChanged = false;
                State = CalcDrawEngineState.Idle;

                // Current values only move forward when the dwells actually came from a new
                // fractal or quad.
                if (NextFractalChanged || CurrentFractal == null)
                {
                    CurrentFractal = NextFractal;
                    CurrentQuad = NextQuad;
                    CurrentDwellArray = NextDwellArray;
                    NextFractalChanged = false;
                }
            }
        }

        private void paintCancelMapDrawn()
        {
            lock (lockObject)
            {
                State = CalcDrawEngineState.Idle;

                if (NextFractalChanged || CurrentFractal == null)
                {
                    CurrentFractal = NextFractal;
                    CurrentQuad = NextQuad;
                    CurrentDwellArray = NextDwellArray;
                    NextFractalChanged = false;
                }

                // The image shows the cancelled map, not NextColourMap, so a real repaint is still
                // needed.
                NextColourMapChanged = true;
            }
        }

        private void paintCancelled()
        {
            lock (lockObject)
            {
                // Unchanged dwells keep the current image. New dwells have already replaced
                // nothing, so they are painted with the cancelled map to keep image and dwells in
                // step.
                if (!NextFractalChanged)
                {
                    //this changes the state to Idle and triggers the State changed event, which doesn't happen elsewhere
                    State = CalcDrawEngineState.Idle;
                    OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
                }
                else
                {
                    State = CalcDrawEngineState.Painting;
                    DrawingCancelledMap = true;
                    // This direct start skips the estimator, so IsEstimatingTime must be false for
                    // a later cancel to reach paintIterator.
                    paintIterator.Init(NextDwellArray, new CancelledMap(), NextQuad);
                    paintIterator.Start();
                    OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
                }
            }
        }

        #endregion



        void iterator_ProgressUpdated(object o, IteratorEventArgs a)
        {
            lock (lockObject)
            {
                // Progress is hidden while the cancelled map is painting, so the bar stays at its
                // cancelled state.
                if (State != CalcDrawEngineState.Painting || !DrawingCancelledMap)
                {
                    ProgressPercent = ((AsyncIterator)o).PercentDone;

                    if (o is CalculatingIterator && CalculationEstimateAtStart > TimeSpan.Zero)
                    {
                        // Elapsed time plus each block's unfinished share of its estimated time.
                        CalculationEstimate = DateTime.Now - CurrentOperationStart +
                            TimeSpan.FromMilliseconds(((CalculatingIterator)o).QuadBlockList.Sum(qb => (1 - qb.ProportionDone) * qb.EstimatedTime.TotalMilliseconds));
                    }

                    OnProgressUpdated(new CalcDrawEngineProgressUpdatedEventArgs());
                }
            }
        }

        
        #region Request functions to start and end individual iterator processes (called externally)

        ///<summary>
        ///An external request to cancel the work of the Calculation and Drawing engine.
        ///If in a Calculating state, it will return to an Idle or Empty state.
        ///If in a Painting state, it will change the drawing to the Cancelled map if the fractal has changed
        ///</summary>
        internal void CancelCalculation()
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating)
                {
                    // Only the iterator that is running is cancelled; its Finished handler does
                    // the state change.
                    if (IsEstimatingTime)
                        calcTimeEstimator.Cancel();
                    else
                        calcIterator.Cancel();
                }
                else if (State == CalcDrawEngineState.Painting)
                {
                    if (IsEstimatingTime)
                        paintTimeEstimator.Cancel();
                    else
                        paintIterator.Cancel();
                }
                else
                {
                    // Cancelling while Idle, Empty or Failed is treated as a caller error.
                    throw new CalcDrawEngineStateException("A request was received to cancel the work of the Calculation and Drawing Engine, but the Engine was in a state of " + State.ToString() + " from which it cannot be cancelled", CalcDrawEngineStateExceptionReason.CancelationRequested_NotRunning);
                }
            }
        }

        ///<summary>
        ///An external request to change the colour map to a specified new one
        ///</summary>
        internal void SetNextColourMap(ColourMap newMap)
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a new colour map, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.NewColourMapRequested_NotIdle);
                }

                NextColourMap = newMap;
                // Equality rather than reference test, so re-setting an identical map does not
                // force a repaint.
                NextColourMapChanged = !NextColourMap.Equals(CurrentColourMap);
                OnCalcDrawEngineColourMapChanged(new EventArgs());
            }
        }

        ///<summary>
        ///An external request to set the nextColourMap to be a clone of CurrentColourMap</summary>
        internal void ResetColourMap()
        {
            lock (lockObject)
            {

                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a request to reset the next colour map to be the same as the current one, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.ColourMapResetRequested_NotIdle);
                }

                // Needs a painted map: CurrentColourMap is only set by a completed paint or a
                // clone of it.
                NextColourMap = CurrentColourMap.Clone();
                NextColourMapChanged = false;
                OnCalcDrawEngineColourMapChanged(new EventArgs());
            }
        }

        private void nextColourMap_Changed(object source, ColourMapChangedEventArgs args)
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    // Edits to the next map during work are refused by throwing back into whoever
                    // raised the Changed event.
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine has just been told that the next colour map has been altered, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.ColourMapChanged_NotIdle);
                }

                NextColourMapChanged = !NextColourMap.Equals(CurrentColourMap);
                OnCalcDrawEngineColourMapChanged(new EventArgs());
            }
        }

        ///<summary>
        ///An external request to change the quadrilateral in the picture
        ///</summary>
        internal void SetNextQuadrilateral(Quadrilateral q)
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a new rectangle to compute, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.NewQuadRequested_NotIdle);
                }

                NextQuad = q;
                // Setting the quad back to the current one clears the flag, so Start may find
                // nothing to do.
                NextFractalChanged = !NextFractal.Equals(CurrentFractal) || !NextQuad.Equals(CurrentQuad);
            }
        }

        ///<summary>
        ///An external request to change the fractal being drawn AND the relevant quadrilateral in the image
        ///</summary>
        internal void SetNextFractal(UserFractal f, Quadrilateral q)
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a new fractal to compute, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.NewFractalRequested_NotIdle);
                }

                NextFractal = f;
                NextQuad = q;
                NextFractalChanged = !NextFractal.Equals(CurrentFractal) || !NextQuad.Equals(CurrentQuad);
            }
        }

        /// <summary>
        /// An external request to start the painting routine forcibly, even if nothing has changed.  Only used for scenarios where something has
        /// changed outside the ability of the calcdraw engine to detect easily (normally by altering things in the settings that affect the image
        /// but just don't change it).
        /// </summary>
        internal void StartForceRepaint()
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a request to start work, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.StartWorkRequested_NotIdle);
                }
                // Forces the painting branch of Start when the fractal and quad are unchanged.
                NextColourMapChanged = true;
                Start();
            }
        }

        ///<summary>
        ///An external request to start the painting routine
        ///</summary>
        internal void Start()
        {
            lock (lockObject)
            {
                if (State == CalcDrawEngineState.Calculating || State == CalcDrawEngineState.Painting)
                {
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a request to start work, but this is only allowed when the Engine is idle, not when it is " + State.ToString() + ".", CalcDrawEngineStateExceptionReason.StartWorkRequested_NotIdle);
                }

                if (NextFractalChanged)
                {
                    // A changed fractal always recalculates and then repaints with whatever the
                    // next colour map is.
                    startCalculating();
                    OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
                }
                else if (NextColourMapChanged)
                {
                    // Repainting reuses the shown dwells, so no calculation is needed.
                    NextDwellArray = CurrentDwellArray;
                    startPainting();
                    OnStateChanged(new CalcDrawEngineStateChangedEventArgs());
                }
                else
                {
                    // With nothing changed, Start throws instead of doing nothing.
                    throw new CalcDrawEngineStateException("The Calculating and Drawing Engine was sent a request to start work, but there is nothing to do", CalcDrawEngineStateExceptionReason.StartWorkRequested_ReadyUnchanged);
                }
            }
        }
        #endregion



    }
}
