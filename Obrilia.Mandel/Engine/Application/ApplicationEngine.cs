/*
 * Coordinates the fractal calculator and painter with local image saving, FTP and Facebook
 * uploads, file load and save workers, and a background search for new regions to zoom into, and
 * exposes one application state to the user interface. Each public request checks the current
 * ApplicationState, changes it through the State setter or SetStateWithErrorMessage (both raise
 * ApplicationStateChanged), and then starts asynchronous work. The completion handlers for the
 * engine, saver, uploader and workers read the state again to choose the next step. Zoom and
 * random series run as loops across these handlers: when the engine goes idle, a save or a new
 * search starts, and when that finishes, the engine is started again. lockObject guards the state
 * transitions, and the progress and status properties report on whichever component is busy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using System.Drawing;

using Obrilia.Mandel.Engine.CalcDraw;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.UserFractals;
using Obrilia.Mandel.Serialize;

using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.App.Settings;

using Obrilia.Mandel.Properties;


using System.Reflection;
using Obrilia.Basics;

using UploadInfo = Obrilia.Mandel.App.Settings.UploadInfo;

namespace Obrilia.Mandel.Engine.Application
{
    internal class ApplicationEngine
    {
        #region Private Fields

        private String benchmarkFilename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\MandelBench_" + 
            System.IO.Path.GetRandomFileName().Substring(0, 8) + ".txt";

        /// <summary>
        /// Holds the current and next fractal, quadrilateral, colour map, dwell array and bitmap;
        /// every Current* and Next* property below forwards to it.
        /// </summary>
        private CalcDrawEngine engine;
        /// <summary>
        /// Writes images to local files; its progress and completion events drive single saves and
        /// each step of a zoom series.
        /// </summary>
        private ImageSave imageSave;
        /// <summary>
        /// Sends images to the FTP location given in the constructor; its completion handler also
        /// runs the server-side rename step.
        /// </summary>
        private ImageSave imageFTP;
        /// <summary>
        /// Monitor locks are re-entrant, so a method that already holds this lock can still set
        /// State, whose setter locks it again.
        /// </summary>
        private Object lockObject;

        /// <summary>
        /// Backing field for State; writes should go through State or SetStateWithErrorMessage so
        /// the error message, upload list and change event stay in step, while CancelOperation and
        /// the Draw* methods read it directly.
        /// </summary>
        private ApplicationState state;
        private BackgroundWorker oneSecondTimer;
        private BackgroundWorker randomPointLocator;

        private BackgroundWorker fileLoadWorker;
        private BackgroundWorker fileSaveWorker;
        private Obrilia.SocNetLib.Facebook.PostImage imagePoster;

        /// <summary>
        /// Percentage from 0 to 100, written by the locator worker and read by
        /// CurrentOperationProgressPercent.
        /// </summary>
        private int randomPointLocatorProgress;
        /// <summary>
        /// Pixel in the current image where the next image is centred; (-1, -1) means the last
        /// search found no suitable place.
        /// </summary>
        private Point randomCentreOfNextImage;
        /// <summary>
        /// Number of zoom steps still to take towards one chosen target; 0 forces a fresh search on
        /// the next locator run.
        /// </summary>
        private int randomNumberOfZoomsToSearchAtOnce;
        /// <summary>
        /// The chosen target in fractal coordinates, so it still identifies the same point after
        /// each zoom changes the pixel grid.
        /// </summary>
        private Tuple<Double, Double> randomCentreOfTarget;
        private System.Windows.Forms.Label threadAnchorLabel = new Label();

        /// <summary>
        /// Temporary name used for the FTP transfer; it is sent as the "old" name when the upload
        /// is finished or discarded.
        /// </summary>
        private String currentUploadFilename;
        private DateTime randomPointLocatorStartTime;

        // Default Fractal and Quadrilateral. Note the Mandelbrot set at Res = 1 is guaranteed to be Master Quad
        //
        static Mandelbrot DEFAULT_FRACTAL = new Mandelbrot(AutoDwellSettings.Default, 1, true);
        /// <summary>
        /// Static initialisers run once, so this quadrilateral uses the preferred image size at the
        /// moment the type is first used; later changes to that preference do not affect it.
        /// </summary>
        static Quadrilateral DEFAULT_QUAD = DEFAULT_FRACTAL.getMasterQuad(Preferences.Default.DefaultImageSize);
        static ColourMap DEFAULT_COLOUR_SCHEME = new LayeredColourMap();

        #endregion

        # region Constructors

        internal ApplicationEngine()
        {
            // Must exist before anything sets State, because the setter locks on it.
            lockObject = new Object();
            engine = new CalcDrawEngine();
            imageSave = new ImageSave();
            imageSave.ImageSaveComplete += imageSave_ImageSaveComplete;
            imageSave.ImageSaveProgress += imageSave_ImageSaveProgress;
            imageFTP = new ImageSave("ftp://ftp.uploads.example", "upload-user@uploads.example", "FTP_PASSWORD_PLACEHOLDER");
            imageFTP.ImageSaveComplete += imageFTP_ImageSaveComplete;
            imageFTP.ImageSaveProgress += imageFTP_ImageSaveProgress;


            // Empty strings mean no upload yet; an empty LastUploadError means there has been no
            // failure.
            this.LastUploadedFilename = this.LastUploadError = "";
            // Prunes and saves the stored upload history before any upload can be added to it.
            this.trimUploadedFileList();

            this.imagePoster = new Obrilia.SocNetLib.Facebook.PostImage();
            imagePoster.PostImageCompleted += imagePoster_PostImageCompleted;


            engine.CalcDrawEngineProgressUpdated += engine_CalcDrawEngineProgressUpdated;
            engine.CalcDrawEngineStateChanged += engine_CalcDrawEngineStateChanged;
            engine.CalcDrawEngineColourMapChanged += engine_CalcDrawEngineColourMapChanged;

            // The timer starts here and runs for the whole life of the object.
            constructOneSecondTimer();
            constructRandomPointLocator();
            constructFileAccessWorkers();

            LastOperationErrorMsg = "";
            // Stays Empty until one of the Initialise overloads is called.
            State = ApplicationState.Empty;
        }


        /// <summary>
        /// The locator reports progress and accepts cancellation; CancelOperation uses CancelAsync,
        /// and the search checks for it once per image column.
        /// </summary>
        private void constructRandomPointLocator()
        {
            randomPointLocator = new BackgroundWorker();
            randomPointLocator.DoWork += randomPointLocator_DoWork;
            randomPointLocator.WorkerReportsProgress = true;
            randomPointLocator.ProgressChanged += randomPointLocator_ProgressChanged;
            randomPointLocator.RunWorkerCompleted += randomPointLocator_Finished;
            randomPointLocator.WorkerSupportsCancellation = true;
        }


        /// <summary>
        /// The load and save workers report neither progress nor cancellation; their exceptions
        /// arrive through e.Error in the completion handlers.
        /// </summary>
        private void constructFileAccessWorkers()
        {
            fileLoadWorker = new BackgroundWorker();
            fileLoadWorker.DoWork += fileLoadAsync;
            fileLoadWorker.RunWorkerCompleted += fileLoadWorker_RunWorkerCompleted;
            fileSaveWorker = new BackgroundWorker();
            fileSaveWorker.DoWork += fileSaveAsync;
            fileSaveWorker.RunWorkerCompleted += fileSaveWorker_RunWorkerCompleted;

        }

        private void constructOneSecondTimer()
        {
            oneSecondTimer = new BackgroundWorker();
            oneSecondTimer.WorkerReportsProgress = true;
            // The loop never ends. ReportProgress raises ProgressChanged on the synchronization
            // context captured by RunWorkerAsync, so timer_Elapsed runs there and not on the
            // worker thread.
            oneSecondTimer.DoWork += (o, args) =>
            {
                while (true)
                {
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1.0));
                    oneSecondTimer.ReportProgress(0);
                }         
            };

            oneSecondTimer.ProgressChanged += (o, args) => { timer_Elapsed(); };
            oneSecondTimer.RunWorkerAsync();
        }


        /// <summary>
        /// Estimates the total upload time by scaling the elapsed time: for example, 4 s elapsed at
        /// 20% gives 4000 × 100 / 20 = 20 s. The estimate is skipped at 0%, which would divide by
        /// zero, and at 100%.
        /// </summary>
        void imageFTP_ImageSaveProgress(object sender, EventArgs e)
        {
            if (imageFTP.ProgressPercent > 0 && imageFTP.ProgressPercent < 100)
            {
                Double elapsed = (DateTime.Now - this.CurrentOperationProcessStart).TotalMilliseconds;
                this.FtpTimeEstimate = TimeSpan.FromMilliseconds(elapsed * 100.0 / imageFTP.ProgressPercent);
            }
            this.OnOperationProgressUpdated(new OperationProgressUpdatedArgs());

        }

        void imageFTP_ImageSaveComplete(object sender, EventArgs e)
        {
            // An empty LastErrorMessage means the transfer succeeded; the finish URL is then asked
            // to rename the file from its temporary name to a fresh random name.
            if (imageFTP.LastErrorMessage == "")
            {
                String newFilename = this.GetUploadFilename();
                String finishReply = "";

                try
                {
                    // Any exception leaves finishReply empty, and the else branch below reports
                    // that as a Communication Error.
                    finishReply = WebAccessHelper.GetWebPage(
                        Resources.FinishUploadURL + "?old=" + currentUploadFilename + "&new=" + newFilename, false, false);
                }
                catch (Exception)
                {
                }


                // Only the exact reply "All OK" counts as success. The new name is then stored
                // with its time and resolution, the settings are saved, and the list is pruned.
                if (finishReply == "All OK")
                {
                    LastUploadedFilename = newFilename;
                    LastUploadError = "";

                    if (UploadInfo.Default.UploadedImages == null)
                    {
                        UploadInfo.Default.UploadedImages = new System.Collections.ArrayList();
                    }

                    UploadInfo.Default.UploadedImages.Add(
                        new Serialize.UploadInfo(newFilename, DateTime.Now, new Point(CurrentQuad.XRes, CurrentQuad.YRes)));
                    UploadInfo.Default.Save();
                    this.trimUploadedFileList();
                }
                else
                {
                    LastUploadedFilename = "";
                    // Failures of the finish step carry the prefix "2:" and transfer failures
                    // carry "1:", so the two cases can be told apart in LastUploadError.
                    LastUploadError = "2: " + (finishReply == "" ? "Communication Error" : finishReply);
                }
            }
            else
            {
                LastUploadedFilename = "";
                LastUploadError = "1: " + imageFTP.LastErrorMessage;
                string deletionFilename = this.GetUploadFilename();

                try
                {
                    // After a failed transfer the server is asked to rename the partial file with
                    // a del_ prefix; any failure of this request is ignored.
                    WebAccessHelper.GetWebPage(Resources.FinishUploadURL + "?old=" + currentUploadFilename + "&new=del_" + deletionFilename, false, false);
                }
                catch (Exception)
                {
                }
            }
            // Every path through this handler ends here, so an upload always returns to Idle and
            // raises a state change.
            State = ApplicationState.Idle;
        }

        /// <summary>
        /// Drops stored uploads older than KeepUploadedImagesHours; with 48 hours, an image
        /// uploaded 50 hours ago is removed. Because every state change calls this method, the list
        /// is pruned and saved on each transition.
        /// </summary>
        private void trimUploadedFileList()
        {
            if (UploadInfo.Default.UploadedImages == null)
            {
                UploadInfo.Default.UploadedImages = new System.Collections.ArrayList();
            }

            System.Collections.ArrayList dataList = UploadInfo.Default.UploadedImages;

            // Iterates backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = dataList.Count - 1; i >= 0; i--)
            {
                if (((Obrilia.Mandel.Serialize.UploadInfo)dataList[i]).Uploaded < DateTime.Now - TimeSpan.FromHours((Double)Settings.Default.KeepUploadedImagesHours))
                {
                    dataList.RemoveAt(i);
                }
            }

            // ArrayList.Sort uses the default comparer, so the stored entries must be comparable
            // with one another.
            dataList.Sort();
            UploadInfo.Default.Save();
        }


        void imageSave_ImageSaveProgress(object sender, EventArgs e)
        {
            this.OnOperationProgressUpdated(new OperationProgressUpdatedArgs());
        }



        /// <summary>
        /// Handles the end of a local save, either a single save or one image of a zoom series,
        /// depending on the state category.
        /// </summary>
        void imageSave_ImageSaveComplete(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                switch (State.Category)
                {
                    case ApplicationStateCategory.SavingImage:
                        if (imageSave.LastErrorMessage == "")
                        {
                            State = ApplicationState.Idle;

                        }
                        else
                        {
                            this.SetStateWithErrorMessage(ApplicationState.Idle, "Save Failed:\r\n" + imageSave.LastErrorMessage);
                        }
                        break;

                    case ApplicationStateCategory.ZoomSeries:

                        // The image has saved, so the count is incremented...
                        this.ZoomImagesDrawn++;

                        // ...and the process terminates if all images have been saved, or it is cancelled
                        //
                        if (this.ZoomImagesDrawn >= this.NumberZoomImages || State == ApplicationState.CancelZoom)
                        {
                            if (imageSave.LastErrorMessage == "")
                            {
                                State = ApplicationState.Idle;
                            }
                            else
                            {
                                this.SetStateWithErrorMessage(ApplicationState.Idle, "Final Zoom Image Failed to Save:\r\n" + imageSave.LastErrorMessage);
                            }

                            this.OnCurrentContentChanged(new CurrentContentChangedArgs());

                        }

                        // ... otherwise, tell the calc/draw engine to redraw the image
                        else
                        {
                            if (imageSave.LastErrorMessage == "")
                            {
                                // The state moves to ZoomDrawing before the engine starts, so a
                                // cancel during this draw maps to CancelZoom and stops the engine.
                                State = ApplicationState.ZoomDrawing;
                                OnCurrentContentChanged(new CurrentContentChangedArgs());

                                // Adjust the magnification level for the next image in the zoom series
                                //
                                this.SetNextQuadToZoomOut();

                                // Start the worker process
                                //

                                try
                                {
                                    engine.Start();
                                }
                                catch (CalcDrawEngineStateException ex)
                                {
                                    // If the engine refuses to start, the series ends in Idle and
                                    // shows the engine's message.
                                    SetStateWithErrorMessage(ApplicationState.Idle, ex.Message + "\r\nTry a Zoom save with smaller images");
                                }
                            }
                            else
                            {
                                this.SetStateWithErrorMessage(ApplicationState.Idle, "Image Failed to Save During Zoom:\r\n" + imageSave.LastErrorMessage);
                                OnCurrentContentChanged(new CurrentContentChangedArgs());
                            }
                        }
                        break;
                }

            }
        }




        #endregion

        #region Public Interface

        /// <summary>
        /// Starts the engine on the default fractal; the engine's later idle event moves the
        /// Initialising state to Idle.
        /// </summary>
        internal void Initialise()
        {
            engine.Initialise(DEFAULT_FRACTAL, DEFAULT_QUAD, DEFAULT_COLOUR_SCHEME);
            State = ApplicationState.Initialising;
        }

        /// <summary>
        /// Loads a file at startup on the load worker; its completion handler sees LoadFirstFile,
        /// initialises the engine from the file, and falls back to the defaults on any error.
        /// </summary>
        internal void Initialise(String filename)
        {

            FileOpenArgs args = getFileOpenArgsFromFilename(filename);
            State = ApplicationState.LoadFirstFile;
            this.fileLoadWorker.RunWorkerAsync(args);
        }

        /// <summary>
        /// Maps a file extension to content flags. Matching ignores case, and a raw file counts as
        /// both fractal data and raw data. The CSV flag is always false here because CSV is only
        /// written.
        /// </summary>
        internal static FileOpenArgs getFileOpenArgsFromFilename(String filename)
        {
            FileInfo fileInfo = new FileInfo(filename);

            String extension = fileInfo.Extension.ToLower();

            bool fractalDataPresent = extension == Resources.FileExt_AllData || extension == Resources.FileExt_Region
                || extension == Resources.FileExt_LegacyRegion || extension == Resources.FileExt_Raw;

            bool colourDataPresent = extension == Resources.FileExt_AllData || extension == Resources.FileExt_LegacyColour
                || extension == Resources.FileExt_Colour;

            bool rawDataPresent = extension == Resources.FileExt_Raw;

            return new FileOpenArgs(filename, fractalDataPresent, colourDataPresent, rawDataPresent, false);
            
        }



        /// <summary>
        /// The Current* and Next* properties read the engine's values directly each time they are
        /// accessed.
        /// </summary>
        internal Quadrilateral CurrentQuad { get { return this.engine.CurrentQuad; } }
        internal UserFractal CurrentFractal { get { return this.engine.CurrentFractal; } }
        internal Dwell[,] CurrentDwellArray { get { return this.engine.CurrentDwellArray; } }
        internal ColourMap CurrentColourMap { get { return this.engine.CurrentColourMap; } }
        internal Bitmap CurrentImage { get { return this.engine.CurrentImage; } }
        internal TimeSpan CurrentCalculateTime { get { return this.engine.CurrentCalculateTime; } }
        internal TimeSpan CurrentPaintTime { get { return this.engine.CurrentPaintTime; } }
        internal TimeSpan CalculationEstimate { get { return this.engine.CalculationEstimate; } }
        internal TimeSpan PaintingEstimate { get { return this.engine.PaintingEstimate; } }
        /// <summary>
        /// This and the two estimates below are predicted total durations, worked out in the
        /// progress handlers as elapsed time × 100 / percent.
        /// </summary>
        internal TimeSpan SmoothingEstimate { get; private set; }
        internal TimeSpan RandomPointLocatorTimeEstimate { get; private set; }

        internal TimeSpan FtpTimeEstimate { get; private set; }
        internal String LastUploadedFilename { get; private set; }
        internal String LastUploadError { get; private set; }
        /// <summary>
        /// Read from imageFTP just after an upload starts, in UploadToZazzle.
        /// </summary>
        internal Int64 CurrentUploadFileSize { get; private set; }


        internal UserFractal NextFractal { get { return this.engine.NextFractal; } }
        internal bool NextFractalChanged { get { return this.engine.NextFractalChanged; } }
        internal Quadrilateral NextQuad { get { return this.engine.NextQuad; } }
        internal ColourMap NextColourMap { get { return this.engine.NextColourMap; } }
        internal bool NextColourMapChange { get { return this.engine.NextColourMapChanged; } }
        internal String LastOperationErrorMsg { get; private set; }
        /// <summary>
        /// A failure is shown by a non-empty message. The State setter clears it, so only
        /// SetStateWithErrorMessage leaves a failure to report.
        /// </summary>
        internal bool LastOperationFailed { get { return LastOperationErrorMsg != ""; } }


        /// <summary>
        /// Carries out the same steps as the State setter but keeps ErrorMessage: it locks, prunes
        /// the upload list, raises the change event, and runs a full collection when the new state
        /// is Idle.
        /// </summary>
        private void SetStateWithErrorMessage(ApplicationState NewState, String ErrorMessage)
        {
            lock (lockObject)
            {
                state = NewState;

                LastOperationErrorMsg = ErrorMessage;

                this.trimUploadedFileList();

                OnStateChanged(new ApplicationStateChangedArgs());

                // Every transition to Idle runs a full garbage collection on the calling thread
                // before returning.
                if (state == ApplicationState.Idle) { GC.Collect(); }
            }
        }

        internal ApplicationState State
        {
            get { return state; }
            private set
            {
                lock (lockObject)
                {
                    state = value;

                    LastOperationErrorMsg = "";

                    this.trimUploadedFileList();

                    OnStateChanged(new ApplicationStateChangedArgs());

                    if (state == ApplicationState.Idle) { GC.Collect(); }
                }
            }
        }

        /// <summary>
        /// Chooses the status text by priority: the engine first, then the local save, the uploads,
        /// the random search, and the file states. "Idle" is returned only when none of these
        /// applies.
        /// </summary>
        internal String CurrentOperationStatus
        {

            get
            {            
                if (this.engine.State != CalcDrawEngineState.Idle)
                {
                    // An Empty engine is shown as "Not Yet Initialised"; any other busy engine
                    // state is shown by its enum name.
                    return this.engine.State == CalcDrawEngineState.Empty ? "Not Yet Initialised" : this.engine.State.ToString();
                }
                else if (this.imageSave.IsBusy)
                {
                    return "Saving Image";
                }
                else if (this.imageFTP.IsBusy || this.State == ApplicationState.FacebookUpload)
                {
                    return "Uploading";
                }
                else if (this.State == ApplicationState.RandomLocating || this.randomPointLocator.IsBusy)
                {
                    return "Choosing Next";
                }
                else if (this.State == ApplicationState.SavingFile)
                {
                    return "Writing File...";

                }
                else if (this.State == ApplicationState.LoadingOpenFile || this.State == ApplicationState.LoadingDragFile)
                {
                    return "Retrieving File...";

                }
                return "Idle";
            }
        }

        internal DateTime OverallProcessStart { get; private set; }

        /// <summary>
        /// Returns the start time of the busy component, in the same priority order as the progress
        /// property. When nothing is busy it returns DateTime.Now, so an estimate based on it sees
        /// almost no elapsed time.
        /// </summary>
        internal DateTime CurrentOperationProcessStart
        {
            get
            {
                if (engine.State != CalcDrawEngineState.Idle)
                {
                    return this.engine.CurrentOperationStart;

                }
                else if (imageSave.IsBusy)
                {
                    return imageSave.LastSaveStarted;

                }
                else if (imageFTP.IsBusy)
                {
                    return imageFTP.LastSaveStarted;

                }
                else if (randomPointLocator.IsBusy)
                {
                    return randomPointLocatorStartTime;

                }
                return DateTime.Now;
            }
        }



        /// <summary>
        /// Gives the progress of the current step only. Facebook posting returns a fixed 75 because
        /// the poster reports no progress.
        /// </summary>
        internal int CurrentOperationProgressPercent
        {
            get
            {
                if (this.engine.State != CalcDrawEngineState.Idle)
                {
                    return this.engine.ProgressPercent;
                }
                else if (this.imageSave.IsBusy)
                {
                    return this.imageSave.ProgressPercent;

                }
                else if (this.imageFTP.IsBusy)
                {
                    return this.imageFTP.ProgressPercent;

                }
                else if (State == ApplicationState.FacebookUpload)
                {
                    return 75;
                }
                else if (this.randomPointLocator.IsBusy)
                {
                    return this.randomPointLocatorProgress;

                }
                else
                {
                    return 100;
                }

            }
        }

        /// <summary>
        /// Gives the progress of the whole operation, spreading a series over all of its images.
        /// </summary>
        internal int OverallOperationProgressPercent
        {
            get
            {
                switch (this.State.Category)
                {
                    case ApplicationStateCategory.Empty:
                    case ApplicationStateCategory.Idle:
                        return 100;
                    case ApplicationStateCategory.FirstFile:
                    case ApplicationStateCategory.SingleFractal:
                    case ApplicationStateCategory.Initialising:
                        // For a single image, calculating fills 0–50, smoothing holds at 50, and
                        // painting fills 50–100; painting at 60% gives 50 + 30 = 80.
                        if (this.engine.State == CalcDrawEngineState.Calculating) { return this.engine.ProgressPercent / 2; }
                        else if (this.engine.State == CalcDrawEngineState.Smoothing) { return 50; }
                        else if (this.engine.State == CalcDrawEngineState.Painting) { return 50 + this.engine.ProgressPercent / 2; }
                        else { return 100; }

                    case ApplicationStateCategory.ZazzleUpload:
                        return this.imageFTP.ProgressPercent;

                    case ApplicationStateCategory.ZoomSeries:
                        // Each image counts for 100 / N: half for calculating and half for
                        // painting. The image being saved counts as complete. For example, with N
                        // = 10, 3 drawn and painting at 40%: 100·3/10 = 30 (integer arithmetic)
                        // plus (100 + 40)/20 = 7, which gives 37.
                        Double progressFromComplete = 100 * (ZoomImagesDrawn + (State == ApplicationState.ZoomSaving ? 1 : 0)) / NumberZoomImages;
                        Double progressFromDrawing = engine.State == CalcDrawEngineState.Painting ?
                            (100.0 + engine.ProgressPercent) / (2.0 * NumberZoomImages) : 0;
                        Double progressFromSmoothing = engine.State == CalcDrawEngineState.Smoothing ?
                            100.0 / (2.0 * NumberZoomImages) : 0.0;
                        Double progressFromCalculating = engine.State == CalcDrawEngineState.Calculating ?
                            engine.ProgressPercent / (2.0 * NumberZoomImages) : 0.0;
                        return (int)Math.Floor(
                            progressFromComplete + progressFromDrawing + progressFromCalculating + progressFromSmoothing);

                    case ApplicationStateCategory.RandomSeries:
                        // A time-limited run reports the elapsed share of the run, clamped to the
                        // run's length; 2.5 minutes into a 10-minute run gives 25, and any time
                        // after the stop time gives 100.
                        if (StopRandomByTime) // Determine progress based on time remaining
                        {
                            double totalMs = (StopRandomImages - OverallProcessStart).TotalMilliseconds;
                            double msSoFar = (DateTime.Now - OverallProcessStart).TotalMilliseconds;
                            if (msSoFar < 0) { msSoFar = 0; }
                            if (msSoFar > totalMs) { msSoFar = totalMs; }
                            return (int)Math.Floor(100 * msSoFar / totalMs);

                        }
                        else // Determine progress based on images drawn so far
                        {
                            // A count-limited run uses the same split per image as the zoom
                            // series, without the saving term.
                            Double progressFromComplete2 = 100 * RandomImagesDrawn / NumberRandomImages;
                            Double progressFromDrawing2 = engine.State == CalcDrawEngineState.Painting ?
                                (100.0 + engine.ProgressPercent) / (2.0 * NumberRandomImages) : 0;
                            Double progressFromSmoothing2 = engine.State == CalcDrawEngineState.Smoothing ?
                                100.0 / (2.0 * NumberRandomImages) : 0.0;
                            Double progressFromCalculating2 = engine.State == CalcDrawEngineState.Calculating ?
                                engine.ProgressPercent / (2.0 * NumberRandomImages) : 0.0;
                            return (int)Math.Floor(
                                progressFromComplete2 + progressFromDrawing2 + progressFromCalculating2 + progressFromSmoothing2);

                        }

                    default:
                        return 100;

                }

            }
        }

        /// <summary>
        /// DrawRandomSequence sets the settings below; RandomImagesDrawn counts images completed by
        /// the engine during the run.
        /// </summary>
        internal int NumberRandomImages { get; private set; }
        internal Double RandomZoomFactor { get; private set; }
        internal DateTime StopRandomImages { get; private set; }
        internal int RandomImagesDrawn { get; private set; }
        internal bool StopRandomByTime { get; private set; }
        internal bool ForceRandomStop { get; private set; }


        /// <summary>
        /// RunZoomSequence sets these zoom settings. ZoomImagesDrawn is incremented only after each
        /// image has saved, and the file numbering in getCurrentZoomFilename depends on that.
        /// </summary>
        internal int ZoomImagesDrawn { get; private set; }
        internal int NumberZoomImages { get; private set; }
        internal int AddToImageZoomNumbers { get; private set; }
        internal bool ZoomCountDown { get; private set; }
        internal String ZoomFolderName { get; private set; }
        internal String ZoomBaseFilename { get; private set; }
        internal Boolean ZoomSaveDefinitions { get; private set; }


        /// <summary>
        /// These events are raised on whichever thread makes the change, while the lock is held
        /// when the change comes from State or SetStateWithErrorMessage.
        /// </summary>
        internal event ApplicationStateChangedHandler ApplicationStateChanged;

        private void OnStateChanged(ApplicationStateChangedArgs args)
        {
            if (ApplicationStateChanged != null) { ApplicationStateChanged(this, args); }
        }

        internal event CurrentContentChangedHandler CurrentContentChanged;

        private void OnCurrentContentChanged(CurrentContentChangedArgs args)
        {
            if (CurrentContentChanged != null) { CurrentContentChanged(this, args); }
        }



        internal event NextCalcParametersChangedHandler NextCalcParametersChanged;

        private void OnNextCalcParametersChanged(NextCalcParametersChangedArgs args)
        {
            if (NextCalcParametersChanged != null) { NextCalcParametersChanged(this, args); }
        }

        internal event OperationProgressUpdatedHandler OperationProgressUpdated;

        private void OnOperationProgressUpdated(OperationProgressUpdatedArgs args)
        {
            if (OperationProgressUpdated != null) { OperationProgressUpdated(this, args); }
        }

        internal event EventHandler NextColourMapChanged;

        private void OnNextColourMapChanged(EventArgs args)
        {
            if (NextColourMapChanged != null) { NextColourMapChanged(this, args); }
        }




        void engine_CalcDrawEngineColourMapChanged(object sender, EventArgs e)
        {
            OnNextColourMapChanged(e);
        }

        /// <summary>
        /// Drives every series forward: when the engine reports a new state, the application state
        /// category decides what runs next.
        /// </summary>
        void engine_CalcDrawEngineStateChanged(object source, CalcDrawEngineStateChangedEventArgs args)
        {
            lock (lockObject)
            {
                // An engine failure ends any operation with CalcDrawFailed and does not go through
                // the category switch.
                if (engine.State == CalcDrawEngineState.Failed)
                {
                    SetStateWithErrorMessage(ApplicationState.CalcDrawFailed,
                        "An error has occured from which Mandelbrot Explorer will not be able to recover.\r\n" +
                        engine.LastErrorMessage);
                    return;
                }

                switch (this.State.Category)
                {
                    case ApplicationStateCategory.FirstFile:
                    case ApplicationStateCategory.Initialising:
                        // A cancelled first-file draw is dropped, and the engine starts over on
                        // the defaults; Initialise sets the state back to Initialising.
                        if (this.State == ApplicationState.CancelFirstFile)
                        {
                            OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());
                            Initialise();
                        }
                        else if (engine.State == CalcDrawEngineState.Idle)
                        {
                            State = ApplicationState.Idle;
                            OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());
                            OnCurrentContentChanged(new CurrentContentChangedArgs());
                        }
                        break;

                    case ApplicationStateCategory.SingleFractal:
                    case ApplicationStateCategory.SingleFileAccess:
                        // Single draws and file loads finish once the engine is idle, and
                        // listeners are told about the new parameters and image.
                        if (engine.State == CalcDrawEngineState.Idle)
                        {
                            State = ApplicationState.Idle;
                            OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());
                            OnCurrentContentChanged(new CurrentContentChangedArgs());
                        }
                        break;

                    case ApplicationStateCategory.ZoomSeries:
                        if (engine.State == CalcDrawEngineState.Idle)
                        {
                            // A cancel during the zoom draw stops the series at once; otherwise
                            // the finished image is saved, and the save completion starts the next
                            // image.
                            if (this.State == ApplicationState.CancelZoom)
                            {
                                State = ApplicationState.Idle;
                                OnCurrentContentChanged(new CurrentContentChangedArgs());
                            }
                            else
                            {
                                OnCurrentContentChanged(new CurrentContentChangedArgs());
                                saveNextZoomImage();
                            }
                        }

                        break;

                    case ApplicationStateCategory.RandomSeries:
                        if (engine.State == CalcDrawEngineState.Idle)
                        {

                            // Cancel button pressed; start the process of removing the box which defines where the next image would go,
                            // and add this to the display.
                            if (State == ApplicationState.CancelRandom)
                            {
                                // The selection box was drawn straight onto the current bitmap.
                                // Setting next to current and forcing a repaint redraws the image
                                // without it, and RandomTidyAfterCancel marks that redraw so that
                                // its idle event ends the run.
                                this.engine.SetNextQuadrilateral(engine.CurrentQuad);
                                this.engine.SetNextColourMap(engine.CurrentColourMap);
                                this.State = ApplicationState.RandomTidyAfterCancel;
                                try
                                {
                                    engine.StartForceRepaint();
                                }
                                catch (CalcDrawEngineStateException ex)
                                {
                                    SetStateWithErrorMessage(ApplicationState.Idle,
                                        ex.Message + "\r\nThe random exploration has been cancelled, but there was insufficient memory to tidy the display");
                                }
                                
                            }

                            // Last redraw completed after cancel pressed, so tidy-up operation complete
                            else if (State == ApplicationState.RandomTidyAfterCancel)
                            {
                                State = ApplicationState.Idle;
                            }
                            
                            // Regular redraw, so work out whether random sequence shold continue and whether a new location
                            // should be selected to zoom into
                            else
                            {
                                Boolean stop = false;

                                if (!stop)
                                {
                                    // The image just finished is counted before the stop checks.
                                    // The run stops if the next zoom would go above
                                    // MaximumMagnification, if the count is reached in count mode,
                                    // or if the stop time has passed in time mode.
                                    this.RandomImagesDrawn++;
                                    if (CurrentQuad.Magnification * RandomZoomFactor > Obrilia.Mandel.Properties.Settings.Default.MaximumMagnification)
                                    {
                                        stop = true;
                                    }
                                    if (!this.StopRandomByTime && this.RandomImagesDrawn >= this.NumberRandomImages)
                                    {
                                        stop = true;
                                    }
                                    if (this.StopRandomByTime && DateTime.Now > this.StopRandomImages)
                                    {
                                        stop = true;
                                    }
                                }

                                if (!stop)
                                {

                                    // Otherwise the locator searches the new image for the next
                                    // centre; its completion handler starts the next draw.
                                    this.State = ApplicationState.RandomLocating;
                                    randomPointLocator.RunWorkerAsync();
                                }
                                else
                                {
                                    State = ApplicationState.Idle;
                                }
                            }

                            // Raised on every path where the engine is idle in a random series,
                            // including the cancel and tidy-up paths.
                            OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());
                            OnCurrentContentChanged(new CurrentContentChangedArgs());

                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Estimates the total smoothing time in the same way as the FTP estimate, then passes the
        /// progress on to listeners.
        /// </summary>
        void engine_CalcDrawEngineProgressUpdated(object source, CalcDrawEngineProgressUpdatedEventArgs args)
        {            
            if (this.engine.State == CalcDrawEngineState.Smoothing && this.engine.ProgressPercent > 0 && this.engine.ProgressPercent < 100)
            {
                Double elapsed = (DateTime.Now - this.CurrentOperationProcessStart).TotalMilliseconds;
                this.SmoothingEstimate = TimeSpan.FromMilliseconds(elapsed * 100.0 / this.engine.ProgressPercent);
            }

            this.OnOperationProgressUpdated(new OperationProgressUpdatedArgs());
        }

       
        /// <summary>
        /// Runs once a second. It cancels only a time-limited run that was started with
        /// forceTerminate, and only while drawing or locating after the stop time; otherwise the
        /// run ends after the current image finishes.
        /// </summary>
        void timer_Elapsed()
        {
            lock (lockObject)
            {
                if (State == ApplicationState.RandomDrawing ||
                    State == ApplicationState.RandomLocating)
                {
                    if (StopRandomByTime && ForceRandomStop && DateTime.Now > StopRandomImages)
                    {
                        this.CancelOperation();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread and reads the engine's current quadrilateral and dwell array
        /// while it searches.
        /// </summary>
        void randomPointLocator_DoWork(object sender, DoWorkEventArgs e)
        {
            // While zoom steps remain from an earlier search, the search is skipped: the stored
            // target is reused and only the step below is computed.
            if (randomNumberOfZoomsToSearchAtOnce > 1)
            {
                randomNumberOfZoomsToSearchAtOnce--;
            }
            else
            {
                if (StopRandomByTime)
                {
                    // In time mode only one zoom is planned per search, so no target is chosen
                    // that the run might never reach.
                    this.randomNumberOfZoomsToSearchAtOnce = 1; // No point showing a photo which will not be used
                }
                else
                {
                    // For example, at 800×600 the smaller dimension is 600; if the resource gave
                    // 10, the target would be 60 pixels.
                    double currentMinDimension = (CurrentQuad.XRes < CurrentQuad.YRes ? CurrentQuad.XRes : CurrentQuad.YRes);
                    double targetMinDimension = currentMinDimension / int.Parse(Resources.RandomSmallestNextRegion);

                    // The number of whole zoom steps that shrink the image to the target size: 60
                    // pixels with a zoom factor of 2 gives floor(log 60 / log 2) = 5.
                    this.randomNumberOfZoomsToSearchAtOnce = (int)Math.Floor(Math.Log(targetMinDimension) / Math.Log(RandomZoomFactor));

                    // In count mode the steps are capped at the images still to draw: 5 planned
                    // with 3 left becomes 3.
                    if (randomNumberOfZoomsToSearchAtOnce > NumberRandomImages - RandomImagesDrawn)
                    {
                        randomNumberOfZoomsToSearchAtOnce = NumberRandomImages - RandomImagesDrawn;
                    }

                }


                // How much smaller the final target region is than the current image, for example
                // 2^5 = 32.
                double zoomFactor = Math.Pow(this.RandomZoomFactor, (Double)randomNumberOfZoomsToSearchAtOnce);



                this.randomPointLocatorStartTime = DateTime.Now;

                // This is the half-width of the target box in pixels. At 800×600 with a factor of
                // 32: (800/32 − 1)/2 = 12 gives a width of 25, and (600/32 − 1)/2 = 8.875 → 8
                // gives a height of 17, so the area is 425.
                int boxRadiusX = (int)Math.Floor((((Double)this.CurrentQuad.XRes) / zoomFactor - 1) / 2);
                int boxRadiusY = (int)Math.Floor(( ((Double) this.CurrentQuad.YRes) / zoomFactor - 1) / 2); 

                int boxArea = ((boxRadiusX*2 + 1) * (boxRadiusY*2 + 1));
                
                // The percentages of the box area allowed inside the fractal, rounded up: 10% of
                // 425 gives 43 pixels.
                int minTargetAreaInFractal = (int)Math.Ceiling(Preferences.Default.RandomMinPercent * boxArea / 100.0);
                int maxTargetAreaInFractal = (int)Math.Ceiling(Preferences.Default.RandomMaxPercent * boxArea / 100.0);


                this.randomPointLocatorProgress = 0;
                this.randomPointLocator.ReportProgress(this.randomPointLocatorProgress);

                // Establish the list of points that are suitable as centres for the next image: each location must have at least MinPercent and at most
                // MaxPercent of its pixels in the fractal
                //

                List<Point> suitableCentres = new List<Point>();

                // Go through each x value, from an amount which will give us enough pixels to the left of the start point to the same number of pixels
                // to the right of the end point; this will therefore be the leftmost pixel to use for the centre of the box around which we compare pixels
                for (int xpos = boxRadiusX; xpos < CurrentQuad.XRes - boxRadiusX && !this.randomPointLocator.CancellationPending; xpos++)
                {

                    // Loop through the centres of all boxes that fit completely within the rectangle, with the same exclusions as for the x axis
                    for (int ypos = boxRadiusY; ypos < CurrentQuad.YRes - boxRadiusY; ypos++)
                    {
                        // Counts the in-fractal pixels in the box centred on (xpos, ypos). The
                        // whole box is scanned for every centre, so the cost grows with image area
                        // times box area.
                        int area = 0;

                        // Loop over all the pixels that go into one box around the current mid-point: we already know the x value is
                        // from within the image for all pixels in their column, whilst from the iteration in the outer loop we know
                        // the mid point of the box must be within the area in terms of the y-axis; therefore all we need to check is that, for each of
                        // these pixels, they are within the rectangle in terms of the y-axis
                        for (int x = -boxRadiusX; x < boxRadiusX + 1; x++)
                        {
                            for (int y = -boxRadiusY; y < boxRadiusY + 1; y++)
                            {
                
                                if (this.CurrentDwellArray[xpos + x, ypos + y].InFractal) { area++; }
                            
                            }
                        }

                        if (area >= minTargetAreaInFractal && area <= maxTargetAreaInFractal) { suitableCentres.Add(new Point(xpos, ypos)); }

                    }
                    // Progress over the columns that can hold a centre: with a radius of 12 at
                    // width 800 there are 776 such columns, so the first gives 100/776 = 0 and the
                    // last gives 100.
                    this.randomPointLocatorProgress = (100 * (xpos - boxRadiusX + 1)) / (CurrentQuad.XRes - boxRadiusX * 2);
                    // The total expected search time: 3 s elapsed at 25% gives 12 s; 0% gives zero
                    // to avoid dividing by zero.
                    this.RandomPointLocatorTimeEstimate = this.randomPointLocatorProgress == 0 ? 
                        TimeSpan.Zero : 
                        TimeSpan.FromMilliseconds((DateTime.Now - this.randomPointLocatorStartTime).TotalMilliseconds * 100.0 / (double)this.randomPointLocatorProgress);

                    this.randomPointLocator.ReportProgress(this.randomPointLocatorProgress);

                }

                if (suitableCentres.Count == 0)
                {
                    // A sentinel that randomPointLocator_Finished and the step computation below
                    // both check.
                    this.randomCentreOfNextImage = new Point(-1, -1);
                    this.randomCentreOfTarget = new Tuple<double, double>(-1.0, -1.0);
                }
                else
                {
                    // NextDouble is below 1, so the index always lies between 0 and Count − 1.
                    this.randomCentreOfNextImage = suitableCentres[(int)Math.Floor(new Random().NextDouble() * suitableCentres.Count)];
                    // Converts the chosen pixel to fractal coordinates so that later steps can
                    // find the target again after the view has changed.
                    this.randomCentreOfTarget = CurrentQuad[randomCentreOfNextImage.X, randomCentreOfNextImage.Y];
                }
            }

            // While zooms remain before the chosen target, the next image moves one zoom step
            // towards it; the last step lands on the target itself.
            if (randomNumberOfZoomsToSearchAtOnce >= 1 && randomCentreOfNextImage != new Point(-1, -1))
            {
                // The target is mapped back to pixels and framed at its full remaining
                // magnification within a pixel-space quadrilateral. Zooming that frame back
                // towards the whole image by factor^(n−1) gives a region one step in, and its
                // midpoint becomes the next centre.
                Point targetPixel = CurrentQuad.GetCoordsFromLocation(randomCentreOfTarget);
                Quadrilateral pixelQuad = new Quadrilateral(0.0, (Double)engine.CurrentQuad.XRes, 0.0, (Double)engine.CurrentQuad.YRes, engine.CurrentQuad.Res);
                Quadrilateral stepQuad = pixelQuad.FromNewMid(targetPixel.X, targetPixel.Y)
                    .FromNewMag(pixelQuad.Magnification * Math.Pow(RandomZoomFactor, (Double)randomNumberOfZoomsToSearchAtOnce))
                    .ZoomTowardsMaster(pixelQuad, Math.Pow(RandomZoomFactor, (Double)(randomNumberOfZoomsToSearchAtOnce - 1)));
                // The midpoint is truncated to whole pixels.
                this.randomCentreOfNextImage = new Point((int)stepQuad.XMid, (int)stepQuad.YMid);
            }
        }


        void randomPointLocator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.OnOperationProgressUpdated(new OperationProgressUpdatedArgs());
        }

        /// <summary>
        /// Draws a box one zoom factor in size around the next centre: at width 800 with a factor
        /// of 4, the radius is floor((200 − 1)/2) = 99.
        /// </summary>
        private void displayBoxAroundPoint(Point centre)
        {

            int boxRadiusX = (int)Math.Floor((((Double)this.CurrentQuad.XRes) / RandomZoomFactor - 1) / 2);
            int boxRadiusY = (int)Math.Floor((((Double)this.CurrentQuad.YRes) / RandomZoomFactor - 1) / 2);

             displayBoxAroundPoint(centre, boxRadiusX, boxRadiusY);
             OnCurrentContentChanged(new CurrentContentChangedArgs());
        }

        /// <summary>
        /// Draws a two-pixel-thick yellow outline by setting pixels directly on the current bitmap.
        /// </summary>
        private void displayBoxAroundPoint(Point centre, int radiusOutX, int radiusOutY)
        {
            Color c = Color.Yellow;

            for (int x = -radiusOutX; x < radiusOutX; x++)
            {
                highlightPixel(centre.X + x, centre.Y - radiusOutY, c);
                highlightPixel(centre.X + x, centre.Y + radiusOutY, c);
                highlightPixel(centre.X + x, centre.Y - radiusOutY + 1, c);
                highlightPixel(centre.X + x, centre.Y + radiusOutY - 1, c);

            }
            for (int y = -radiusOutY; y < radiusOutY; y++)
            {
                highlightPixel(centre.X - radiusOutX, centre.Y + y, c);
                highlightPixel(centre.X + radiusOutX, centre.Y + y, c);
                highlightPixel(centre.X - radiusOutX + 1, centre.Y + y, c);
                highlightPixel(centre.X + radiusOutX - 1, centre.Y + y, c);

            }

        }

        /// <summary>
        /// Checks, in this order, for a cancel, an expired stop time and a failed search before it
        /// draws. Each of the first three resets the step count, so the next run starts with a
        /// fresh search.
        /// </summary>
        void randomPointLocator_Finished(object sender, RunWorkerCompletedEventArgs e)
        {

            if (State == ApplicationState.CancelRandom)
            {
                randomNumberOfZoomsToSearchAtOnce = 0;
                State = ApplicationState.Idle;
            }
            else if (StopRandomByTime && DateTime.Now > this.StopRandomImages)
            {
                randomNumberOfZoomsToSearchAtOnce = 0;
                State = ApplicationState.Idle;
            }

            else if (randomCentreOfNextImage == new Point(-1, -1))
            {
                randomNumberOfZoomsToSearchAtOnce = 0;
                SetStateWithErrorMessage(ApplicationState.Idle, "Random Exploration Terminated Early:\r\nNo area could be found to magnify within the current picture.");

            }
            else
            {
                // Marks the chosen area, then sets the next region centred on that pixel and
                // magnified by RandomZoomFactor, and starts the engine.
                displayBoxAroundPoint(randomCentreOfNextImage);
                Quadrilateral currentQuad = engine.CurrentQuad;
                Tuple<Double, Double> point = currentQuad[randomCentreOfNextImage.X, randomCentreOfNextImage.Y];
                this.engine.SetNextQuadrilateral(currentQuad.FromNewMid(point.Item1, point.Item2).FromZoomedMag(RandomZoomFactor));
                State = ApplicationState.RandomDrawing;
                try
                {
                    engine.Start();
                }
                catch (CalcDrawEngineStateException ex)
                {
                    SetStateWithErrorMessage(ApplicationState.Idle, ex.Message + "\r\nCould not draw next random region due to lack of memory");
                }
            }

        
        }

        /// <summary>
        /// Coordinates are clamped to the image, so a box edge outside the image paints the nearest
        /// edge pixel and SetPixel never gets an out-of-range point.
        /// </summary>
        private void highlightPixel(int x, int y, Color c)
        {
            lock (lockObject)
            {
                if (x < 0) { x = 0; }
                if (y < 0) { y = 0; }
                if (x >= CurrentQuad.XRes) { x = CurrentQuad.XRes - 1; }
                if (y >= CurrentQuad.YRes) { y = CurrentQuad.YRes - 1; }
                this.CurrentImage.SetPixel(x, y, c);
            }
        }

        #endregion




        #region Single Image Methods


        /// <summary>
        /// Allowed only in the Idle or SingleFileAccess categories. A magnification above
        /// MaximumMagnification is lowered to that limit through FromNewMag before the engine takes
        /// it.
        /// </summary>
        internal void SetNextFractal(UserFractal f, Quadrilateral q)
        {
            lock (lockObject)
            {
                if (this.State.Category != ApplicationStateCategory.Idle && this.State.Category != ApplicationStateCategory.SingleFileAccess)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_NewFractalRequested);

                }

                if (q.Magnification > Obrilia.Mandel.Properties.Settings.Default.MaximumMagnification)
                {
                    q = q.FromNewMag(Obrilia.Mandel.Properties.Settings.Default.MaximumMagnification);
                }
 
               this.engine.SetNextFractal(f, q);
               OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());



            }

        }

        /// <summary>
        /// Follows the same state and magnification rules as SetNextFractal, but changes only the
        /// region.
        /// </summary>
        internal void SetNextQuad(Quadrilateral q)
        {
            lock (lockObject)
            {
                if (this.State.Category != ApplicationStateCategory.Idle && this.State.Category != ApplicationStateCategory.SingleFileAccess)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_NewQuadRequested);

                }

                if (q.Magnification > Obrilia.Mandel.Properties.Settings.Default.MaximumMagnification)
                {
                    q = q.FromNewMag(Obrilia.Mandel.Properties.Settings.Default.MaximumMagnification);
                }


                this.engine.SetNextQuadrilateral(q);
                OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());
            }
        }

        /// <summary>
        /// Follows the same state rule as SetNextFractal; it raises no event itself.
        /// </summary>
        internal void SetNextColourMap(ColourMap map)
        {
            lock (lockObject)
            {
                if (this.State.Category != ApplicationStateCategory.Idle && this.State.Category != ApplicationStateCategory.SingleFileAccess)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_NewColourMapRequested);

                }
                this.engine.SetNextColourMap(map);

            }
        }

        /// <summary>
        /// Starts a draw only when the next fractal or colour map differs from the current one;
        /// otherwise the call does nothing.
        /// </summary>
        internal void DrawNext()
        {
            lock (lockObject)
            {
                if (this.State.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_DrawNextRequested);

                }
                else if (engine.NextFractalChanged || engine.NextColourMapChanged)
                {
                    try
                    {
                        engine.Start();
                        // The start time and state are set only after Start succeeds; if Start
                        // throws, the state goes to Idle with a message.
                        OverallProcessStart = DateTime.Now;
                        State = ApplicationState.Single;
                    }
                    catch (CalcDrawEngineStateException ex)
                    {
                        SetStateWithErrorMessage(ApplicationState.Idle, 
                            ex.Message + "\r\nCould not draw the requested image; it may help to try a smaller image resolution, and then come back to this image");
                    }
                }

            }
        }

        internal void SaveImage(String fileName)
        {
            lock (lockObject)
            {
                if (this.State.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_DrawNextRequested);

                }

                // Gives the saver its own copy, so the engine's bitmap can change while the save
                // runs.
                imageSave.SaveImage((Bitmap)engine.CurrentImage.Clone(), fileName);
                State = ApplicationState.ImageSaveSingle;

            }

        }

        /// <summary>
        /// Checks the extension against each requested kind of content and throws before the state
        /// changes. For example, asking for raw data from a file that is not a raw file is refused.
        /// </summary>
        internal void LoadFile(String filename, bool includeParameters, bool includeColourScheme, bool includeRawData, bool fromDragDrop)
        {
            lock (lockObject)
            {
                if (this.State.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_FileOpenRequested);

                }

                FileInfo fileInfo = new FileInfo(filename);

                String extension = fileInfo.Extension.ToLower();
                if (includeParameters && extension != Resources.FileExt_AllData && extension != Resources.FileExt_Region
                    && extension != Resources.FileExt_LegacyRegion && extension != Resources.FileExt_Raw)
                {
                    throw new SerialisationException(SerialisationExceptionCategory.IllegalFileType,
                        "The selected file has extension " + extension + " which is not a valid file type for loading a Mandelbrot Explorer Fractal Region");

                }
                if (includeColourScheme && extension != Resources.FileExt_AllData && extension != Resources.FileExt_Colour
                    && extension != Resources.FileExt_LegacyColour)
                {
                    throw new SerialisationException(SerialisationExceptionCategory.IllegalFileType,
                        "The selected file has extension " + extension + " which is not a valid file type for loading a Mandelbrot Explorer Colour Scheme");

                }
                if (includeRawData && extension != Resources.FileExt_Raw)
                {
                    throw new SerialisationException(SerialisationExceptionCategory.IllegalFileType,
                        "The selected file has extension " + extension + " which is not a valid file type for loading Mandelbrot Explorer raw data");

                }



                FileOpenArgs args = new FileOpenArgs(filename, includeParameters, includeColourScheme, includeRawData, false);

                // The state records whether the request came from a drag or the open command, and
                // the completion handler uses that to choose the auto-start preference.
                this.State = fromDragDrop ? ApplicationState.LoadingDragFile : ApplicationState.LoadingOpenFile;
                this.fileLoadWorker.RunWorkerAsync(args);


            }
        }

        /// <summary>
        /// The Idle check applies only when stateToUse is SavingFile; callers that pass another
        /// state skip it.
        /// </summary>
        internal void SaveFile(String filename, ApplicationState stateToUse)
        {
            lock (lockObject)
            {
                if (stateToUse == ApplicationState.SavingFile && this.State.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_FileOpenRequested);

                }

                FileInfo fileInfo = new FileInfo(filename);

                String extension = fileInfo.Extension.ToLower();

                // A raw file also saves the fractal data. Legacy extensions are not accepted for
                // saving, and CSV is a separate export.
                bool useFractalData = extension == Resources.FileExt_AllData ||
                                extension == Resources.FileExt_Region ||
                                extension == Resources.FileExt_Raw;

                bool useColourData = extension == Resources.FileExt_AllData ||
                                extension == Resources.FileExt_Colour;

                bool useRawData = extension == Resources.FileExt_Raw;

                bool useCsvData = extension == Resources.FileExt_Csv;

                if (!useFractalData && !useColourData && !useRawData && !useCsvData)
                {
                    throw new SerialisationException(SerialisationExceptionCategory.IllegalFileType,
                        "The file type specified, " + extension + " is not a recognised file type for saving Mandelbrot Explorer data");

                }

                FileOpenArgs args = new FileOpenArgs(filename, useFractalData, useColourData, useRawData, useCsvData);

                this.State = stateToUse;
                this.fileSaveWorker.RunWorkerAsync(args);


            }
        }

        /// <summary>
        /// Exceptions from the load worker are thrown again on this thread, inside the try below,
        /// so they become error messages as the file's own faults do.
        /// </summary>
        void fileLoadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Wrapped in a try statement as the Deserialise file routines can throw a serialisation exception on loading if the file is not of the expected form
            try
            {
                if (e.Error != null) { throw e.Error; }
                // The layout matches what fileLoadAsync stores: index 0 holds the arguments and
                // index 1 holds the file.
                FileOpenArgs fileArgsUsed = (FileOpenArgs)((object[])e.Result)[0];
                DeserialisedFile deserialisedFile = (DeserialisedFile)((object[])e.Result)[1];

                if (State == ApplicationState.LoadFirstFile)
                {

                    // On the first load the engine is initialised directly, with the defaults
                    // filling in whatever the file does not provide.
                    if (fileArgsUsed.IncludeRawData)
                    {
                        // Only valid argument combination is to use the raw data with default fractal and no meaningful colour scheme
                        //
                        engine.Initialise(deserialisedFile.Fractal, deserialisedFile.Quadrilateral, DEFAULT_COLOUR_SCHEME, deserialisedFile.RawData);

                    }
                    else if (fileArgsUsed.IncludeParameters && fileArgsUsed.IncludeColourScheme)
                    {
                        engine.Initialise(deserialisedFile.Fractal, deserialisedFile.Quadrilateral, deserialisedFile.ColourMap);

                    }
                    else if (fileArgsUsed.IncludeParameters && !fileArgsUsed.IncludeColourScheme)
                    {
                        engine.Initialise(deserialisedFile.Fractal, deserialisedFile.Quadrilateral, DEFAULT_COLOUR_SCHEME);

                    }
                    else if (!fileArgsUsed.IncludeParameters && fileArgsUsed.IncludeColourScheme)
                    {
                        engine.Initialise(DEFAULT_FRACTAL, DEFAULT_QUAD, deserialisedFile.ColourMap);

                    }
                    else
                    {
                        throw new SerialisationException(SerialisationExceptionCategory.MissingData,
                            "The file loaded does not appear to expect Mandelbrot Explorer to load any data");

                    }

                    // FirstFile lasts until the engine's idle event sets Idle, and a cancel in the
                    // meantime restarts on the defaults.
                    this.State = ApplicationState.FirstFile;

                }
                else
                {

                    // Later loads go through the same setters as user requests, so their state
                    // checks and magnification limit apply.
                    if (fileArgsUsed.IncludeParameters)
                    {
                        this.SetNextFractal(deserialisedFile.Fractal, deserialisedFile.Quadrilateral);
                    }
                    if (fileArgsUsed.IncludeColourScheme)
                    {
                        this.SetNextColourMap(deserialisedFile.ColourMap);
                    }

                    if (fileArgsUsed.IncludeRawData)
                    {
                        if (deserialisedFile.RawData == null)
                        {
                            throw new SerialisationException(SerialisationExceptionCategory.MissingData,
                                "The specified raw data file did not contain any raw data");

                        }

                        // The raw grid must match the region exactly: an 800×600 region needs an
                        // 800 by 600 dwell array.
                        if (deserialisedFile.RawData.GetLength(0) != deserialisedFile.Quadrilateral.XRes
                                || deserialisedFile.RawData.GetLength(1) != deserialisedFile.Quadrilateral.YRes)
                        {
                            throw new SerialisationException(SerialisationExceptionCategory.InvalidRawDataForm,
                                "Raw data can only be loaded if the raw data has the same dimensions as the region to be drawn.");
                        }

                        // The imported dwells are painted without being recalculated;
                        // PaintingRawFile can be cancelled.
                        this.engine.ImportNewDwellArray(deserialisedFile.RawData);
                        this.State = ApplicationState.PaintingRawFile;

                    }

                    // If the raw data is not being used, the fractal and/or colour scheme may have been re-initialised, and so it is sensible to check here
                    // whether the new parameters should be drawn
                    //
                    else if ((this.engine.NextColourMapChanged || this.engine.NextFractalChanged)
                         && ((State == ApplicationState.LoadingDragFile && Preferences.Default.AutoStartFileDrag)
                        || (State == ApplicationState.LoadingOpenFile && Preferences.Default.AutoStartFileOpen)))
                    {
                        try
                        {
                            engine.Start();
                            this.OverallProcessStart = DateTime.Now;
                            this.State = ApplicationState.Single;
                        }
                        catch (CalcDrawEngineStateException ex)
                        {
                            SetStateWithErrorMessage(ApplicationState.Idle, ex.Message
                                + "\r\nCould not draw the requested image; it may help to try a smaller image resolution, and then come back to this image");
                        }

                    }
                    else { State = ApplicationState.Idle; }

                }
            }
            catch (Obrilia.Mandel.Serialize.SerialisationException loadEx)
            {
                // If the first load fails, the error message is shown and the default fractal is
                // drawn instead.
                if (State == ApplicationState.LoadFirstFile)
                {
                    this.SetStateWithErrorMessage(ApplicationState.Initialising, loadEx.Message);
                    engine.Initialise(DEFAULT_FRACTAL, DEFAULT_QUAD, DEFAULT_COLOUR_SCHEME);
                }
                else
                {
                    this.SetStateWithErrorMessage(ApplicationState.Idle, loadEx.Message);
                }
            }
            catch (Exception)
            {
                if (State == ApplicationState.LoadFirstFile)
                {
                    this.SetStateWithErrorMessage(ApplicationState.Initialising, "An unexpected error occurred whilst opening this file");
                    engine.Initialise(DEFAULT_FRACTAL, DEFAULT_QUAD, DEFAULT_COLOUR_SCHEME);
                }
                else
                {
                    this.SetStateWithErrorMessage(ApplicationState.Idle, "An unexpected error occurred whilst opening this file");
                }
            }

        }


        /// <summary>
        /// Any save error becomes the Idle state with a message; otherwise the state simply returns
        /// to Idle.
        /// </summary>
        void fileSaveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null) { throw e.Error; }
                State = ApplicationState.Idle;
            }
            catch (SerialisationException saveEx)
            {
                SetStateWithErrorMessage(ApplicationState.Idle, saveEx.Message);
            }
            catch (Exception)
            {
                SetStateWithErrorMessage(ApplicationState.Idle, "An unexpected error occurred whilst saving  this file");
            }
        }

        /// <summary>
        /// Chooses a reader by extension. Each legacy format has its own reader and is wrapped as a
        /// DeserialisedFile, and any other extension is read as the current file format. Exceptions
        /// pass to e.Error.
        /// </summary>
        private void fileLoadAsync(Object sender, DoWorkEventArgs args)
        {
            FileOpenArgs fileArgsUsed = (FileOpenArgs)args.Argument;

            FileInfo info = new FileInfo(fileArgsUsed.Filename);

            string extension = info.Extension.ToLower();

            //  **** Legacy File Handling Version 1 -> MEF Version 2

            Serialize.DeserialisedFile dF = extension == Resources.FileExt_LegacyRegion ?
                    new Serialize.Legacy.DeserialisedFRR(Serialize.Legacy.FRRFile.LoadFromFile(fileArgsUsed.Filename)) :
                    extension == Resources.FileExt_LegacyColour ?
                    new Serialize.Legacy.DeserialisedFRC(Serialize.Legacy.FRCFile.LoadFromFile(fileArgsUsed.Filename)) :
                    new Serialize.DeserialisedFile(Serialize.MandelbrotExplorerFile.LoadFromFile(fileArgsUsed.Filename));

            // **** Legacy File Handling Version 1 -> MEF Version 2

            args.Result = new object[] { fileArgsUsed, dF };


        }

        private void fileSaveAsync(Object sender, DoWorkEventArgs args)
        {
            FileOpenArgs fileArgsUsed = (FileOpenArgs)args.Argument;

            // For a 3×2 grid the CSV has a header, then ";x0;x1;x2", then two lines of the form
            // "y;d;d;d". A dwell inside the fractal is written negated, so 500 becomes −500.
            if (fileArgsUsed.SaveCSV)
            {
                // Direct access to fields in calc-draw engine is not ideal; but the fields are wrapped in immutable types
                // and we only use methods of System.IO.StreamWriter which cannot have side effects, so at least it's unlikely that the implementation of
                // this file format can alter anything 
                StreamWriter writer = new StreamWriter(fileArgsUsed.Filename, false);

                Dwell[,] dwells = engine.CurrentDwellArray;

                writer.WriteLine("# Begin header section #");
                writer.WriteLine("# Fractal CSV Data Export: http://www.fractal-explorer.example");
                writer.WriteLine("# ");
                writer.WriteLine("# Fractal exported: " + engine.CurrentFractal.ToString());
                writer.WriteLine("# Region exported: " + engine.CurrentQuad.ToString());
                writer.WriteLine("# Raw Dwell data follows; fields are separated with a semi-colon character (;) for maximum localisation support");
                writer.WriteLine("# End header section #");

                int xLength = dwells.GetLength(0);
                int yLength = dwells.GetLength(1);

                string xCoordsLine = ";";
                for (int x = 0; x < xLength; x++)
                {
                    // X coordinates are taken from row y = 0, and each line's Y coordinate from
                    // column x = 0.
                    xCoordsLine += engine.CurrentQuad[x, 0].Item1 + (x < xLength -1 ? ";" : "");
                }
                writer.WriteLine(xCoordsLine);

                for (int y = 0; y < yLength; y++)
                {
                    string line = engine.CurrentQuad[0, y].Item2 + ";";

                    for (int x = 0; x < xLength; x++)
                    {
                        Dwell dwell = dwells[x, y];
                        line += (dwell.InFractal ? -dwell.DwellValue : dwell.DwellValue) + (x < xLength - 1 ? ";" : "");
                    }
                    writer.WriteLine(line);
                }


                writer.Flush();
                writer.Close();
                writer.Dispose();


            }
            else
            {

                // Every other extension writes a file whose optional sections follow the flags
                // worked out in SaveFile.
                MandelbrotExplorerFile newMand = new MandelbrotExplorerFile();

                newMand.FractalRegion = new FractalRegion();

                if (fileArgsUsed.IncludeParameters)
                {
                    newMand.FractalRegion.Quadrilateral = engine.CurrentQuad.GetSerialisedQuadrilateral();
                    newMand.FractalRegion.Fractal = engine.CurrentFractal.GetSerialisedFractal();

                }

                if (fileArgsUsed.IncludeColourScheme)
                {
                    // The cast needs the current map to be a LayeredColourMap; any other type
                    // throws, and the completion handler reports that as an unexpected error.
                    newMand.ColourScheme = ((LayeredColourMap)engine.CurrentColourMap).GetSerialisedLayerList();
                }

                if (fileArgsUsed.IncludeRawData)
                {
                    // Raw data is tagged with the serialiser's identifier and the running
                    // assembly's version.
                    newMand.RawData = DwellSerialiser.Current.Serialize(engine.CurrentDwellArray);
                    newMand.RawDataFormat = DwellSerialiser.Current.UniqueInstanceIdentifier;
                    newMand.GeneratingVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }

                newMand.SaveToFile(fileArgsUsed.Filename);
            }



            args.Result = new object[] { fileArgsUsed };
        }

        #endregion

        #region DrawRandomSequence

        /// <summary>
        /// Each state that can be cancelled maps to its cancel state; any other state is left
        /// unchanged.
        /// </summary>
        internal void CancelOperation()
        {
            lock (lockObject)
            {
                if (this.state == ApplicationState.Single)
                {

                    State = ApplicationState.CancelSingle;
                    engine.CancelCalculation();
                }
                else if (this.state == ApplicationState.FirstFile)
                {

                    State = ApplicationState.CancelFirstFile;
                    engine.CancelCalculation();
                }
                else if (this.state == ApplicationState.PaintingRawFile)
                {

                    State = ApplicationState.CancelSingle;
                    engine.CancelCalculation();
                }
                else if (this.state == ApplicationState.ZoomDrawing)
                {

                    State = ApplicationState.CancelZoom;
                    engine.CancelCalculation();
                }
                else if (this.state == ApplicationState.ZoomSaving)
                {

                    // A save already in progress is not interrupted; when it completes, the save
                    // handler sees CancelZoom and ends the series.
                    State = ApplicationState.CancelZoom;

                }
                else if (this.state == ApplicationState.RandomDrawing)
                {

                    State = ApplicationState.CancelRandom;
                    engine.CancelCalculation();
                }
                else if (this.state == ApplicationState.RandomLocating)
                {

                    State = ApplicationState.CancelRandom;
                    // The locator stops at the next column check, and its completion handler sees
                    // CancelRandom and returns to Idle.
                    randomPointLocator.CancelAsync();
                }
                else if (this.state == ApplicationState.ZazzleUpload)
                {
                    State = ApplicationState.ZazzleUploadCancel;
                    this.imageFTP.CancelSave();
                }
            }

        }

        /// <summary>
        /// Lists exactly the states that CancelOperation acts on.
        /// </summary>
        internal bool CancelAllowed
        {
            get
            {
                if (State == ApplicationState.PaintingRawFile ||
                    this.State == ApplicationState.FirstFile ||
                    this.State == ApplicationState.Single ||
                    this.State == ApplicationState.ZoomDrawing ||
                    this.State == ApplicationState.ZoomSaving ||
                    this.State == ApplicationState.RandomLocating ||
                    this.State == ApplicationState.RandomDrawing ||
                              this.State == ApplicationState.ZazzleUpload)
                    return true;

                return false;
            }
        }


        /// <summary>
        /// Runs the application in Random Series mode - parameters will be decided for this run
        /// </summary>
        internal void DrawRandomSequence(Double singleZoomFactor, int numberPictures)
        {
            lock (lockObject)
            {

                if (this.state.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_RandomNextAreaRequested);
                }

                this.RandomZoomFactor = singleZoomFactor;
                this.RandomImagesDrawn = 0;
                // A step count of 0 makes the first locator run perform a full search.
                this.randomNumberOfZoomsToSearchAtOnce = 0;
                this.NumberRandomImages = numberPictures;
                this.StopRandomByTime = false;
                OverallProcessStart = DateTime.Now;

                this.State = ApplicationState.RandomLocating;
                this.randomPointLocator.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Runs the application in Random Series mode - parameters will be decided for this run (time based)
        /// </summary>
        internal void DrawRandomSequence(Double singleZoomFactor, DateTime stopTime, bool forceTerminate)
        {
            lock (lockObject)
            {
                if (this.state.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_RandomNextAreaRequested);
                }

                this.RandomZoomFactor = singleZoomFactor;
                this.RandomImagesDrawn = 0;
                this.randomNumberOfZoomsToSearchAtOnce = 0;
                // Time mode ignores NumberRandomImages; the run stops at stopTime, or at the
                // maximum magnification or when no area is found.
                this.StopRandomByTime = true;
                this.StopRandomImages = stopTime;
                this.ForceRandomStop = forceTerminate;
                OverallProcessStart = DateTime.Now;
                this.State = ApplicationState.RandomLocating;
                this.randomPointLocator.RunWorkerAsync();

            }

        }



        #endregion


        #region RunZoomSequence

        internal void RunZoomSequence(int numberImages, bool countDown, int addToImageNumbers, String folderName, String baseFileName, Boolean saveDefinitions)
        {
            lock (lockObject)
            {
                if (this.state.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_ZoomRequested);
                }




                // The temporary-file probe below writes, flushes and deletes a file in the target
                // folder before any image work begins.
                StreamWriter newStream = null;

                try
                {
                    if (!Directory.Exists(folderName)) { Directory.CreateDirectory(folderName); }

                    // Generate a unique temporary filename
                    //
                    String tempFilename = folderName + "\\" + System.IO.Path.GetRandomFileName().Substring(0, 8) + ".txt";

                    // Draws new names until one does not exist, so no existing file is overwritten
                    // or deleted.
                    while (File.Exists(tempFilename))
                    {
                        tempFilename = folderName + "\\" + System.IO.Path.GetRandomFileName().Substring(0, 8) + ".txt";
                    }

                    // This procedure will create a temporary file to write into. This serves 3 purposes:
                    //      (1) Does file creation succeed
                    //      (2) Can we open and write to the file succesfully
                    //      (3) Can we delete the file succesfully
                    //
                    //  If not, it's better to catch this now rather than at the end of doing all the InputOutput

                    newStream = File.CreateText(tempFilename);

                    // ***** Part 2 *****
                    // File create succeeded, so try to manipulate the newly created file
                    //

                    newStream.WriteLine("Testing that file permissions allow creation and deleting");
                    newStream.Flush();
                    newStream.Close();
                    newStream.Dispose();

                    File.Delete(tempFilename);

                }
                catch (UnauthorizedAccessException)
                {
                    SetStateWithErrorMessage(ApplicationState.Idle, "You do not have permission to save files in the requested directory");
                    return;
                }
                catch (IOException ex)
                {
                    SetStateWithErrorMessage(ApplicationState.Idle, "Zoom Save Sequence Could Not Start:\r\n" + ex.Message);
                    return;
                }
                finally
                {
                    // ***** Part 3 *****
                    // Tidy up, whether creating, manipulating or deleting the file succeeded or failed
                    //
                    try
                    {
                        // Assume if this fails, the rest of the clean-up has been successful and so continue anyway

                        newStream.Close();
                        newStream.Dispose();
                    }
                    catch (Exception)
                    {
                    }

                }



                // Opening the series folder and a first image has succeeded (so can at least try a few images)
                //

                ZoomBaseFilename = baseFileName;
                ZoomCountDown = countDown;
                ZoomFolderName = folderName;
                NumberZoomImages = numberImages;
                ZoomImagesDrawn = 0;
                AddToImageZoomNumbers = addToImageNumbers;
                ZoomSaveDefinitions = saveDefinitions;

                // Setting next to current lets StartForceRepaint redraw the current view as the
                // first image; each later image zooms out from it.
                engine.SetNextFractal(engine.CurrentFractal, engine.CurrentQuad);

                State = ApplicationState.ZoomDrawing;
                try
                {
                    engine.StartForceRepaint();
                }
                catch (CalcDrawEngineStateException ex)
                {
                    SetStateWithErrorMessage(ApplicationState.Idle, ex.Message 
                        + "\r\nCould not begin zoom sequence due to a lack of memory; try with a lower resolution");
                }

            }

        }


        private void saveNextZoomImage()
        {
            lock (lockObject)
            {
                // The save state lets CancelOperation mark CancelZoom without stopping the engine.
                State = ApplicationState.ZoomSaving;

                if (ZoomSaveDefinitions)
                {
                    try
                    {
                        Serialize.MandelbrotExplorerFile newMand = new Serialize.MandelbrotExplorerFile();
                        newMand.FractalRegion = new Serialize.FractalRegion();
                        newMand.FractalRegion.Quadrilateral = engine.CurrentQuad.GetSerialisedQuadrilateral();
                        newMand.FractalRegion.Fractal = engine.CurrentFractal.GetSerialisedFractal();
                        newMand.ColourScheme = ((LayeredColourMap)engine.CurrentColourMap).GetSerialisedLayerList();
                        // If the definitions file fails to save, the series stops before the image
                        // save starts.
                        newMand.SaveToFile(getCurrentZoomFilename() + Resources.FileExt_AllData);
                    }
                    catch (Exception ex)
                    {
                        SetStateWithErrorMessage(ApplicationState.Idle, "Definition File failed to save during Zoom Sequence:\r\n" + ex.Message);
                        return;
                    }
                }

                // This uses the same number as the definitions file, because ZoomImagesDrawn
                // changes only when the save completes.
                imageSave.SaveImage((Bitmap)engine.CurrentImage.Clone(),
                    getCurrentZoomFilename() + (new FileInfo(ZoomBaseFilename).Extension));




            }


        }

        String getCurrentZoomFilename()
        {
            // With 10 images, 0 drawn and an offset of 100, counting up gives 101 and counting
            // down gives 110; formatting then makes it "00101" or "00110".
            int thisImageCount = AddToImageZoomNumbers + (ZoomCountDown ? NumberZoomImages - ZoomImagesDrawn : ZoomImagesDrawn + 1);

            FileInfo baseFile = new FileInfo(ZoomFolderName + "\\" + ZoomBaseFilename);
            string baseName = baseFile.Name;
            // Removes the extension so the number goes before it; the extension is added back by
            // the caller.
            baseName = baseName.Substring(0, baseName.Length - baseFile.Extension.Length);


            return ZoomFolderName + "\\" + baseName + thisImageCount.ToString("00000");
        }



        private void SetNextQuadToZoomOut()
        {
            // The following code will get a quadrilateral which has the same total magnification of the fractal itself as that used by the current stage in the
            // zoom-out stage of the current operation, and which has the same aspect ratio as the output image dimensions
            Quadrilateral masterQuad = engine.CurrentFractal.getMasterQuad(engine.CurrentQuad.Res);
            // Gives the whole-fractal region the output's aspect ratio, so the zoom-out ends at a
            // full view of the same shape.
            masterQuad = masterQuad.FromNewAspectRatio(engine.CurrentQuad.XRes, engine.CurrentQuad.YRes);

            // How much further in the current view is than the full view, for example 1,000,000.
            Double overallZoomToMaster = engine.CurrentQuad.Magnification / masterQuad.Magnification;



            int imagesLeftToDraw = this.NumberZoomImages - this.ZoomImagesDrawn;

            // (when finishing, not sure exactly where we'll end up; need to make sure we have enough images to avoid div by zero)
            if (imagesLeftToDraw < 1) { imagesLeftToDraw = 1; }

            // Spreads the remaining zoom evenly over the images left: 1,000,000 over 6 images
            // gives a factor of 10 each. Recomputing after every image absorbs any drift.
            double zoomFactorNextImage = Math.Pow(overallZoomToMaster, 1.0 / (double)imagesLeftToDraw);




            engine.SetNextQuadrilateral(engine.CurrentQuad.ZoomTowardsMaster(masterQuad, zoomFactorNextImage));

            OnNextCalcParametersChanged(new NextCalcParametersChangedArgs());
        }

        #endregion

        #region Zazzle Upload

        internal void UploadToZazzle()
        {

            lock (lockObject)
            {
                if (this.state.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_UploadRequested);
                }

                // The random name is used only for the transfer; the success handler renames the
                // file to a second random name.
                this.currentUploadFilename = this.GetUploadFilename();
                this.State = ApplicationState.ZazzleUpload;
                imageFTP.SaveImage((Bitmap)CurrentImage.Clone(), this.currentUploadFilename + ".png");

                this.CurrentUploadFileSize = imageFTP.CurrentFileSize;
            }

        }

        /// <summary>
        /// Turns 4 random bytes into 8 lowercase hex digits, high nibble first: bytes 0x3F, 0x00,
        /// 0xA1, 0x7C give "3f00a17c".
        /// </summary>
        private String GetUploadFilename()
        {
            String filename = "";
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomBytes);
            }
            for (int i = 0; i < 8; i++)
            {
                filename += ((randomBytes[i / 2] >> (i % 2 == 0 ? 4 : 0)) & 0xF).ToString("x");
            }

            return filename;
        }

        internal void UploadToFacebook(int maxRes, string caption)
        {
            lock (lockObject)
            {
                if (this.state.Category != ApplicationStateCategory.Idle)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotIdle_UploadRequested);
                }

                // Revalidate auth key, as it may have been revoked
                
                String key = Preferences.Default.FacebookAuthKey;
                // A missing key, a failed permissions request and a bad reply all throw before the
                // state changes, so the engine stays Idle.
                if (key == "") { throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotAuth_UploadedRequested); }

                String permissionsReply = "";
                try
                {
                    permissionsReply = WebAccessHelper.GetWebPage(Obrilia.SocNetLib.Facebook.Properties.Settings.Default.GraphUrl + "/v2.8/me/permissions?access_token=" + key, true, true);
                }
                catch (Exception)
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotAuth_PermissionsFailed);
                }

                // The reply is searched as plain text: a reply with that error code counts as
                // revoked, and a declined publish permission counts as no upload permission.
                if (permissionsReply.Contains("\"code\":190"))
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotAuth_Revoked);
                }
                else if (permissionsReply.Contains("\"publish_actions\",\"status\":\"declined\""))
                {
                    throw new ApplicationEngineStateException(ApplicationEngineStateExceptionReason.NotAuth_NoUploadPermission);
                }



                this.State = ApplicationState.FacebookUpload;
                // The poster's completion event sets the final state; progress shows the fixed 75
                // until then.
                imagePoster.PostToWall(key, CurrentImage, maxRes, caption);
            }

        }


        void imagePoster_PostImageCompleted(object sender, EventArgs e)
        {
            // The upload ends in Idle whether it succeeded or not, with the poster's error message
            // only on failure.
            if (this.imagePoster.LastUploadSuccess)
            {
                State = ApplicationState.Idle;
            }
            else
            {
                SetStateWithErrorMessage(ApplicationState.Idle, "Facebook Upload Failed: " + this.imagePoster.LastErrorMessage);
            }
        }




        #endregion
    }
}
