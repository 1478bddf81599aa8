using System;

namespace Obrilia.Mandel.Engine.Application
{
    /// <summary>
    /// Category of an application state, used to interpret (i.e. ApplicationState) state.
    /// </summary>
    enum ApplicationStateCategory
    {
        /// <summary>
        /// There has been a critical failure in the engine.
        /// </summary>
        CriticalFailure,
        /// <summary>
        /// The engine is empty.
        /// </summary>
        Empty,
        /// <summary>
        /// The engine is idle.
        /// </summary>
        Idle,
        /// <summary>
        /// The engine is initialising with a file.
        /// </summary>
        FirstFile,
        /// <summary>
        /// The engine is initialising.
        /// </summary>
        Initialising,
        /// <summary>
        /// We are processing a single fractal.
        /// </summary>
        SingleFractal,
        /// <summary>
        /// We are saving an image.
        /// </summary>
        SavingImage,
        /// <summary>
        /// We are saving data.
        /// </summary>
        SavingData,
        /// <summary>
        /// We are accessing a single file.
        /// </summary>
        SingleFileAccess,
        /// <summary>
        /// We are automatically zooming in.
        /// </summary>
        ZoomSeries,
        /// <summary>
        /// We are zooming in on arbitrary random points
        /// </summary>
        RandomSeries,
        /// <summary>
        /// We are sending an image to Zazzle (not user-activated)
        /// </summary>
        ZazzleUpload,
        /// <summary>
        /// We are sending an image to a social networking site (not user-activated).
        /// </summary>
        SocNetUpload
    }

    /// <summary>
    /// Exceptions reasons due to unexpected state transitions
    /// </summary>
    enum ApplicationEngineStateExceptionReason
    {
        /// <summary>
        /// New Fractal was requested but engine is not idle.
        /// </summary>
        NotIdle_NewFractalRequested,
        /// <summary>
        /// New Quad was requested but engine is not idle.
        /// </summary>
        NotIdle_NewQuadRequested,
        /// <summary>
        /// New Colourmap was requested but engine is not idle.
        /// </summary>
        NotIdle_NewColourMapRequested,
        /// <summary>
        /// Draw next w/details was requested but engine is not idle.
        /// </summary>
        NotIdle_DrawNextRequested,
        /// <summary>
        /// Random next area was requested but engine is not idle.
        /// </summary>
        NotIdle_RandomNextAreaRequested,
        /// <summary>
        /// Image save was requested but engine is not idle.
        /// </summary>
        NotIdle_ImageSaveRequested,
        /// <summary>
        /// Zoom was requested but engine is not idle
        /// </summary>
        NotIdle_ZoomRequested,
        /// <summary>
        /// Upload was requested but engine is not idle.
        /// </summary>
        NotIdle_UploadRequested,
        /// <summary>
        /// Mandores File open was requested but engine is not idle.
        /// </summary>
        NotIdle_FileOpenRequested,
        /// <summary>
        /// We attempted to start the upload queue but we aren't authorised (i.e. this was not due to user action).
        /// </summary>
        NotAuth_UploadedRequested,
        /// <summary>
        /// We attempted an action (e.g., zazzle or zoom) but permissions have failed.
        /// </summary>
        NotAuth_PermissionsFailed,
        /// <summary>
        /// User has revoked their permissions.
        /// </summary>
        NotAuth_Revoked,
        /// <summary>
        /// We don't have upload permission to a social network and we tried to upload an item.
        /// </summary>
        NotAuth_NoUploadPermission
    }
}
