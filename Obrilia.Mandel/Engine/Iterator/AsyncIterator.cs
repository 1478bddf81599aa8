using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.Fractals;
using System;
using System.ComponentModel;
using System.Linq;

namespace Obrilia.Mandel.Engine.Iterator
{
    // AsyncIterator and its associated event types are declared as internal for their module only.
    // Public iterators have methods and event types declared to access their internal counterparts.

    abstract internal class AsyncIterator
    {
        // Construction and standard iterator properties

        internal AsyncIterator()
        {
            // Set member vars
            this.State              = IteratorState.Empty;
            // Progress runs 0 to 99 while processing and becomes 100 only when the run completes
            // normally.
            this.PercentDone        = 0;
            this.LockObject         = new Object();

            // Create and setup thread
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress         = true;
            worker.WorkerSupportsCancellation    = true;
            worker.DoWork             += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_Completed);
            worker.ProgressChanged    += new ProgressChangedEventHandler(worker_ProgressChanged);
        }

        /// <summary>
        /// Estimators always run on a single thread. See RunMultiThreaded.
        /// </summary>
        internal bool IsEstimator {get; set;}                       // Is this iterator an estimator?

        /// <summary>
        /// Multi-threading needs all three: the subclass must allow it, this must not be an
        /// estimator, and the user preference must be on.
        /// </summary>
        internal bool RunMultiThreaded { get { return AllowsMultiThreading && !IsEstimator && Obrilia.Mandel.App.Settings.Preferences.Default.MultiProc_On; } }

        protected object LockObject {get; private set;}             // Allows specific sections a class to lock their operations as appropriate. Used for state handling.

        // Block structure
        private QuadBlockList allBlocks;
        internal QuadBlockList QuadBlockList {get {return allBlocks;} }

        private BackgroundWorker worker;                            
        internal IteratorState State {get; private set; }        // State of this iterator
        internal string LastErrorMessage {get; private set; }    // will be non-empty if a serious error occurred

        DateTime timeOfLastNotify;

        private Quadrilateral quad;                              // Quadrilateral providing the range and resolution for this iterator
                                                                 // Should be set by any derived class
        public Quadrilateral Quad 
        {
            get { return quad; }
            protected set 
            { 
                quad = value;
                allBlocks = new QuadBlockList(value.XRes, value.YRes, value.NumXBlocks, value.NumYBlocks);
            }
        }

        public int PercentDone {get; private set; }              // progress towards completion
        private object lockPixelsDoneCounter = new object();     // because updates to the counter and then to the progress bar need to be done together
       

        // Iterator interface methods

        // Set Ready state
        protected void SetStateReady()
        {
            lock (this.LockObject)
            {
                if (this.State != IteratorState.Empty && this.State != IteratorState.Finished && this.State != IteratorState.Cancelled && this.State != IteratorState.Initialised)
                {
                    throw new IteratorStateException("Cannot set iterator to Ready state unless currently Empty, Finished, Cancelled or Initialised", IteratorStateExceptionReason.RequestReady_NotCurrentlyStopped);
                }

                if (this.Quad == null)
                {
                    throw new IteratorStateException("Cannot set iterator to Ready state when associated Quadrilateral is null", IteratorStateExceptionReason.RequestReady_QuadrilateralNotSet);
                }

                this.State = IteratorState.Initialised;
                this.PercentDone     = 0;
            }
        }

        // Request start
        internal void Start()
        {
            lock (this.LockObject)
            {
                // Check state
                if (this.State != IteratorState.Initialised)
                {
                    throw new IteratorStateException("Cannot start iterator unless in Ready state. Current state is " + this.State.ToString(), IteratorStateExceptionReason.RequestStart_NotCurrentlyReady);
                }

                // Start the background thread
                this.worker.RunWorkerAsync(this);

                this.State = IteratorState.Processing;
            }

        }

        // Request cancellation
        internal void Cancel()
        {
            lock (this.LockObject)
            {
                // Check state
                if (this.State != IteratorState.Processing)
                {
                    throw new IteratorStateException("Cannot cancel iterator unless in Processing state. Current state is " + this.State.ToString(), IteratorStateExceptionReason.RequestCancel_NotCurrentlyRunning);
                }

                // Request cancellation of the background thread
                this.worker.CancelAsync();
                this.State = IteratorState.CancellationPending;
            }

        }

        // Get result - error if not finished
        internal object GetResult()
        {
            lock (this.LockObject)
            {
                if (this.State != IteratorState.Finished)
                {
                    throw new IteratorStateException("Cannot read result from iterator unless it has finished executing", IteratorStateExceptionReason.RequestResult_NotCurrentlyFinished);
                }
                return this.GetResultInner();
            }
        }

        // Notify interested parties
        internal event IteratorEventHandler Finished;
        private void OnFinished(IteratorEventArgs args)
        {
            if (Finished != null)
                Finished(this, args);
        }

        internal event IteratorEventHandler ProgressUpdated;
        private void OnProgressUpdated(IteratorEventArgs args)
        {
            if (ProgressUpdated != null)
                ProgressUpdated(this, args);
        }


        // Methods to be implemented by derived classes

        internal abstract bool UsesBlocksToCalculate {get;}

        // Get the result on completion. Called from GetResult(), which will have validated the iterator state first
        protected abstract object GetResultInner();

        // Process (not just calculate) a given pixel, and return whether it is in the fractal
        protected abstract bool ProcessPoint(Int32 i, Int32 j, bool setToSucceeded);

        // Get which mode this iterator supports
        protected abstract bool AllowsMultiThreading { get;}

        // Background iterator processing
        private void worker_DoWork(Object o, DoWorkEventArgs args)
        {
            // Reset call count for developer stats
            if (this is CalculatingIterator)
            {
                Mandelbrot.CallCount = 0;
            }


            // Initialise
            LastErrorMessage = "";
            // Backdating the last notify time by a minute makes the first NotifyProgressIfTime
            // call report at once.
            timeOfLastNotify = DateTime.Now - TimeSpan.FromMinutes(1);
            NotifyProgress();

            try
            {
                if (this.RunMultiThreaded)
                {
                    // Process bits of the image on all available threads
                    int maxThreads = Obrilia.Mandel.App.Settings.Preferences.Default.MultiProc_Max;
                    if (maxThreads == 0) // 0 = unlimited
                    {
                        // The longest estimated blocks are scheduled first, so a slow block is
                        // less likely to be left running alone at the end. The empty foreach is
                        // needed because Select is lazy: only enumerating it runs executeBlock.
                        foreach (bool result in this.allBlocks.OrderByDescending(qb => qb.EstimatedTime).AsParallel().Select(qb => executeBlock(qb))) { }
                    }
                    else
                    {
                        foreach (bool result in this.allBlocks.OrderByDescending(qb => qb.EstimatedTime).AsParallel().WithDegreeOfParallelism(maxThreads).Select(qb => executeBlock(qb))) { }
                    }
                }
                else
                {
                    // Process bits of the image in order on this thread
                    foreach (bool result in this.allBlocks.Select(qb => executeBlock(qb))) { }
                }

                // Flag cancellation so that the completion handler can see it
                if (worker.CancellationPending)
                {
                    args.Cancel = true;
                }
            }
            catch(Exception e)
            {
                LastErrorMessage = e.Message;
            }
        }

        /// <summary>
        /// Works from the border inwards. Always returns true; the value only exists so the block
        /// can be used inside Select.
        /// </summary>
        private bool executeBlock(QuadBlock block)
        {
            // Early exit if there's a request to cancel
            if(worker.CancellationPending)
            {
                return true;     // exiting, but we don't know whether the block was processed completely
            }

            // Track time to process
            long ticksAtStart = DateTime.Now.Ticks;

            // Execute the two main loops to extend from the outside into the middle
            int xStart = block.XStart;
            int yStart = block.YStart;
            int pixelsDone = 0;
            int pixelsThisPass = 0;
            // Starts false for fractals that don't use blocks, so their interiors are always fully
            // calculated.
            bool isInSet = UsesBlocksToCalculate;

            // 1. Process the first and last rows and columns
            for(int i=0; i<block.XRes-1; i++)
            {
                isInSet &= ProcessPoint(xStart+i, yStart, false);                           // row at top
                isInSet &= ProcessPoint(xStart+i+1, yStart+block.YRes-1, false);            // row at bottom
            }
            for(int j=0; j<block.YRes-1; j++)
            {
                isInSet &= ProcessPoint(xStart+block.XRes-1, yStart+j, false);              // column at right
                isInSet &= ProcessPoint(xStart, yStart+1+j, false);                         // column at left
            }
            // Border pixel count. For example, a 10x8 block has 2*(10+8)-4 = 32.
            pixelsThisPass = 2*(block.XRes+block.YRes) - 4;
            pixelsDone = pixelsThisPass;
            block.ProportionDone = ((float)pixelsDone)/(block.XRes*block.YRes);
            NotifyProgressIfTime();

            // 2. Process the block on that entire row and column pass in, if the block is definitely in the fractal, otherwise successively step back
            if(isInSet)
            {
                for (int x = 1; x < block.XRes - 1; x++) 
                {
                    for (int y = 1; y < block.YRes - 1; y++) 
                    {
                        ProcessPoint(xStart + x, yStart + y, true);     // don't use results - we know it's in
                    }
                }
                // Interior count. For a 10x8 block this is 8*6 = 48, so 32+48 = 80 = 10*8.
                pixelsThisPass = (block.YRes-2)*(block.XRes-2);
                pixelsDone = pixelsDone + pixelsThisPass;
                block.ProportionDone = ((float)pixelsDone)/(block.XRes*block.YRes);
                NotifyProgressIfTime();
            }
            else
            {
                // Goes one column at a time and stops early on cancellation. ProportionDone then
                // stays partial until the line below forces it to 1.
                for (int i = 1; i < block.XRes-1 && !worker.CancellationPending; i++) 
                {
                    for (int j = 1; j < block.YRes-1 && !worker.CancellationPending; j++) 
                    {
                        ProcessPoint(xStart + i, yStart + j, false);
                    }

                    pixelsThisPass = block.YRes - 2;
                    pixelsDone = pixelsDone + pixelsThisPass;
                    block.ProportionDone = ((float)pixelsDone)/(block.XRes*block.YRes);
                    NotifyProgressIfTime();
                }
            }

            // All done - force counter to full to handle any edge cases
            block.ProportionDone = 1;
            NotifyProgressIfTime();

            // Store time taken in ticks for future estimations
            block.TicksTaken = DateTime.Now.Ticks - ticksAtStart;

            return true;
        }

        private void NotifyProgressIfTime()
        {
            // Several PLINQ threads call this at once. The lock keeps the time check, the report
            // and the timestamp update together, so at most one report is sent every 200 ms.
            lock(lockPixelsDoneCounter)
            {
                if(DateTime.Now > timeOfLastNotify + TimeSpan.FromMilliseconds(200))
                {
                    NotifyProgress();
                    timeOfLastNotify = DateTime.Now;
                }
            }
        }
        
        /// <summary>
        /// The result is the mean of the per-block proportions weighted by TimeAdjustmentFactor.
        /// For example, two blocks at 1.0 and 0.5 with factor 1 give 75%.
        /// </summary>
        private void NotifyProgress()
        {
            // Find the percent of the quad that is complete using the completion of the quad blocks
            float percentDone = allBlocks.Average(qb => qb.ProportionDone * qb.TimeAdjustmentFactor);
            PercentDone = (int)Math.Floor(percentDone*100);

            // Cap percent at 99 before the iterator sets it to 100 on completion
            if(PercentDone > 99)
            {
                PercentDone = 99;
            }
            timeOfLastNotify = DateTime.Now;
            // ReportProgress raises worker_ProgressChanged through BackgroundWorker, where
            // PercentDone is set again and listeners are told.
            worker.ReportProgress(PercentDone);
        }

        // Background iterator completed - handle state change
        private void worker_Completed(Object o, System.ComponentModel.RunWorkerCompletedEventArgs args)
        {
            lock (LockObject)
            {
                if (args.Cancelled)
                {
                    State = IteratorState.Cancelled;
                }
                else if (LastErrorMessage != "")
                {
                    State = IteratorState.Failed;
                }
                else
                {
                    // Completed normally
                    State = IteratorState.Finished;
                    PercentDone = 100;
                }
            }

            // Update the chain with a final update message
            OnProgressUpdated(new IteratorEventArgs());

            // send a finished notification
            OnFinished(new IteratorEventArgs());
        }

        // Background iterator update %-done status for updating UI components
        private void worker_ProgressChanged(Object o, ProgressChangedEventArgs args)
        {
            // Forward to interested parties
            PercentDone = args.ProgressPercentage;
            OnProgressUpdated(new IteratorEventArgs());
        }
    }

 
    /// <summary>
    /// Computes a Dwell for every pixel of the Quad. This is the only iterator that can run on
    /// several threads.
    /// </summary>
    internal class CalculatingIterator : AsyncIterator
    {
        public CalculatingIterator() 
        { 
        }

        // Attach to a fractal and quadrilateral
        internal void Init(Fractal f, Quadrilateral q)
        {
            lock(this.LockObject)
            {
                // Check state
                if (State != IteratorState.Empty && State != IteratorState.Finished && State != IteratorState.Cancelled && State != IteratorState.Initialised)
                {
                    throw new IteratorStateException("Cannot initialise iterator unless currently Empty, Finished, Cancelled or Initialised", IteratorStateExceptionReason.RequestInit_NotCurrentlyStopped);
                }

                this.fractal = f;
                this.Quad = q;

                this.calculationResult = new Dwell[this.Quad.XRes, this.Quad.YRes];

                this.SetStateReady();
            }
        }


        // Implement the abstract methods
        internal override bool UsesBlocksToCalculate { get { return fractal.UsesBlocksToCalculate;}}
        protected override bool AllowsMultiThreading { get { return true; } } //Calculating can use multiple threads

        /// <summary>
        /// When setToSucceeded is true, the fractal is not called and the point is taken to be in
        /// the set.
        /// </summary>
        protected override bool ProcessPoint(Int32 i, Int32 j, Boolean setToSucceeded) 
        {
            // Coordinates are pixel indices within the whole Quad, not within a block.
            if (i<0 || i>=Quad.XRes || j<0 || j>=Quad.YRes)
            {
                throw new System.ArgumentException("Cannot calculate a value for the point with co-ordinates (" + i + ", " + j + ")");
            }

            if(setToSucceeded)
            {
                // We know it's in the set
                calculationResult[i,j] = fractal.DefaultInSetValue;
            }
            else
            {
                calculationResult[i,j] = fractal.CalculateValue(Quad[i,j].Item1, Quad[i,j].Item2);
            }

            return calculationResult[i,j].InFractal;
        }

        protected override object GetResultInner()
        {
            return this.calculationResult;
        }

        // Data
        Fractal fractal;
        Dwell[,] calculationResult;

    }   // end class CalculatingIterator


    internal class IteratorEventArgs : EventArgs
    {
        public IteratorEventArgs()
            : base()
        {          
        }
    }


    internal class IteratorStateException : ApplicationException
    {
        internal IteratorStateException(string s, IteratorStateExceptionReason reason)
            : base(s)
        {
            Reason = reason;
        }

        internal IteratorStateExceptionReason Reason {get; private set;}
    }

   
    /// <summary>
    /// Turns a finished Dwell array into a Bitmap using a ColourMap.
    /// </summary>
    internal class PaintingIterator : AsyncIterator
    {
        public PaintingIterator()
            : base()
        {
        }
        // Attach to a fractal boundary and Quad boundary
        internal void Init(Dwell[,] calcResult, ColourMap map, Quadrilateral q)
        {
            lock(this.LockObject)
            {
                // Check state
                if (State != IteratorState.Empty && State != IteratorState.Finished && State != IteratorState.Cancelled && State != IteratorState.Initialised)
                {
                    throw new IteratorStateException("Cannot initialise iterator unless currently Empty, Finished, Cancelled or Initialised", IteratorStateExceptionReason.RequestInit_NotCurrentlyStopped);
                }

                // Check compatibility of inputs
                if (calcResult.GetUpperBound(0)!=q.XRes-1 || calcResult.GetUpperBound(1)!=q.YRes-1)
                {
                    throw new ArgumentException("Painting Iterator needs to be given a quadrilateral and a fractal result of the same dimensions");
                }

                this.map = map;
                this.calculationResult = calcResult;
                this.Quad = q;               
                this.paintingResult = new System.Drawing.Bitmap(this.Quad.XRes, this.Quad.YRes);

                this.SetStateReady();
            }
        }

        // Implement the abstract methods
        internal override bool UsesBlocksToCalculate { get { return false; } }
        /// <summary>
        /// Each pixel is written with Bitmap.SetPixel from a single thread, and the map may keep
        /// state between calls (see CancelledMap).
        /// </summary>
        protected override bool AllowsMultiThreading { get { return false; } } //Helping to paint isn't thread-safe

        protected override bool ProcessPoint(Int32 i, Int32 j, Boolean ignored) 
        {
            if (i<0 || i>=Quad.XRes || j<0 || j>=Quad.YRes)
            {
                throw new System.ArgumentException("Cannot paint a pixel with co-ordinates (" + i + ", " + j + ")");
            }

            // Apply the map
            System.Drawing.Color newColour = map.GetColour(calculationResult[i,j]);
            paintingResult.SetPixel(i, j, newColour);

            return calculationResult[i,j].InFractal;            
        }

        protected override object GetResultInner()
        {
            return this.paintingResult;
        }

        // Data
        private ColourMap map;
        private Dwell[,] calculationResult;
        private System.Drawing.Bitmap paintingResult;
    }

}
