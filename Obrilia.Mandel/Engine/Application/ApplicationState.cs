/*
 * Defines a closed set of named engine states, each tagged with the category of the operation it
 * belongs to. The constructor is private, so the static fields here are the only instances there
 * can ever be. This is what lets callers identify a state by reference, and it also lets them test
 * a whole operation by its category instead of listing every state in it. ToString gives the
 * display name used for status text.
 */
namespace Obrilia.Mandel.Engine.Application
{
    /// <summary>
    /// The states of the application engine. Each state is a single instance, so states are
    /// compared with ==, and each belongs to the category (ApplicationStateCategory) of the
    /// operation that it is part of.
    /// </summary>
    internal class ApplicationState
    {
        /// <summary>
        /// Several states share one category. ZoomSeries, for example, covers drawing, saving and
        /// cancelling, so a test on Category (as ZoomPlugin.showProgress does) holds through every
        /// step of the zoom. CalcDrawFailed is the only state under CriticalFailure, and Empty and
        /// Idle each have a category of their own.
        /// </summary>
        internal static readonly ApplicationState
            Empty = new ApplicationState("Empty", ApplicationStateCategory.Empty),
            Idle = new ApplicationState("Idle", ApplicationStateCategory.Idle),
            CalcDrawFailed = new ApplicationState("Calculation Failed", ApplicationStateCategory.CriticalFailure),
            Initialising = new ApplicationState("Initialising", ApplicationStateCategory.Initialising),
            LoadFirstFile = new ApplicationState("Loading First File", ApplicationStateCategory.FirstFile),
            FirstFile = new ApplicationState("Drawing First File", ApplicationStateCategory.FirstFile),
            CancelFirstFile = new ApplicationState("Cancelling First File", ApplicationStateCategory.FirstFile),
            Single = new ApplicationState("Drawing", ApplicationStateCategory.SingleFractal),
            CancelSingle = new ApplicationState("Cancelling", ApplicationStateCategory.SingleFractal),
            PaintingRawFile = new ApplicationState("Painting Raw File", ApplicationStateCategory.SingleFractal),
            ImageSaveSingle = new ApplicationState("Saving Image", ApplicationStateCategory.SavingImage),
            SavingFile = new ApplicationState("Saving File", ApplicationStateCategory.SavingData),
            LoadingOpenFile = new ApplicationState("Opening File", ApplicationStateCategory.SingleFileAccess),
            LoadingDragFile = new ApplicationState("Opening Dropped File", ApplicationStateCategory.SingleFileAccess),
            ZoomDrawing = new ApplicationState("Zoom Drawing", ApplicationStateCategory.ZoomSeries),
            ZoomSaving = new ApplicationState("Zoom Saving", ApplicationStateCategory.ZoomSeries),
            CancelZoom = new ApplicationState("Cancelling Zoom", ApplicationStateCategory.ZoomSeries),
            RandomLocating = new ApplicationState("Random Locating", ApplicationStateCategory.RandomSeries),
            RandomDrawing = new ApplicationState("Random Drawing", ApplicationStateCategory.RandomSeries),
            CancelRandom = new ApplicationState("Cancelling Random", ApplicationStateCategory.RandomSeries),
            RandomTidyAfterCancel = new ApplicationState("Tidying Random", ApplicationStateCategory.RandomSeries),
            ZazzleUpload = new ApplicationState("Uploading", ApplicationStateCategory.ZazzleUpload),
            ZazzleUploadCancel = new ApplicationState("Cancelling Upload", ApplicationStateCategory.ZazzleUpload),
            FacebookUpload = new ApplicationState("Uploading to Facebook", ApplicationStateCategory.SocNetUpload);

        /// <summary>
        /// This is the label shown to the user and returned by ToString. It plays no part in
        /// equality, since states are compared by reference.
        /// </summary>
        private string name;

        /// <summary>
        /// The constructor is private so that no code outside this class can create a state.
        /// Without that, two objects with the same name could exist and comparing them by reference
        /// would fail.
        /// </summary>
        private ApplicationState(string name, ApplicationStateCategory category)
        {
            this.name = name;
            this.Category = category;
        }

        /// <summary>
        /// The category is set once, by the constructor. Its setter is private and nothing else in
        /// this class calls it, so a state's category never changes.
        /// </summary>
        internal ApplicationStateCategory Category { get; private set; }

        public override string ToString()
        {
            return name;
        }
    }
}
