using System;

namespace Obrilia.Mandel.Engine.CalcDraw
{
    /// <summary>
    /// The states that the engine can be in
    /// </summary>
    enum CalcDrawEngineState
    {
        /// <summary>
        /// First time through nothing has been set, more or less.
        /// </summary>
        Empty,
        /// <summary>
        /// Not calculating, predictor is ready to go.
        /// </summary>
        Idle,
        /// <summary>
        /// Busy calculating.
        /// </summary>
        Calculating,
        /// <summary>
        /// Busy smoothing.
        /// </summary>
        Smoothing,
        /// <summary>
        /// Not calculating any more, painting.
        /// </summary>
        Painting,
        /// <summary>
        /// The most recent calculation/smoothing failed, e.g. due to running
        /// out of memory.
        /// </summary>
        Failed
    }

    /// <summary>
    /// Delegate for events to be raised when the state of the engine has changed.
    /// </summary>
    delegate void CalcDrawEngineStateChangedHandler(Object source, CalcDrawEngineStateChangedEventArgs args);

    /// <summary>
    /// Exceptions reasons due to unexpected state transitions
    /// </summary>
    enum CalcDrawEngineStateExceptionReason
    {
        /// <summary>
        /// The calculation finished but we weren't recorded as updating.
        /// </summary>
        CalculationFinished_NotCalculating,
        /// <summary>
        /// The calculation finished but the iterator had not finished.
        /// </summary>
        CalculationFinished_CalcIteratorNotFinished,
        /// <summary>
        /// An Iterator indicated it had finished, but we don't know what it is.
        /// </summary>
        UnknownIteratorFinished,
        /// <summary>
        /// An Iterator has finished painting, but we're not painting.
        /// </summary>
        PaintingFinished_NotPainting,
        /// <summary>
        /// An Iterator has finished painting, but the painting iterator is not finished.
        /// </summary>
        PaintingFinished_PaintIteratorNotFinished,
        /// <summary>
        /// Cancellation was requested but the engine is not running.
        /// </summary>
        CancelationRequested_NotRunning,
        /// <summary>
        /// A change to the colour map was request but the engine is not idle.
        /// </summary>
        NewColourMapRequested_NotIdle,
        /// <summary>
        /// Reset to initial state for colour map was requested but engine is not idle.
        /// </summary>
        ColourMapResetRequested_NotIdle,
        /// <summary>
        /// New colourmap applied but we're not idle.
        /// </summary>
        ColourMapChanged_NotIdle,
        /// <summary>
        /// New quad was requested but engine is not idle.
        /// </summary>
        NewQuadRequested_NotIdle,
        /// <summary>
        /// Change fractal was requested but engine is not idle
        /// </summary>
        NewFractalRequested_NotIdle,
        /// <summary>
        /// Calculation was requested but the engine is not idle.
        /// </summary>
        StartWorkRequested_NotIdle,
        /// <summary>
        /// Calculations were requested and the engine thinks it's ready but the quad hasn't changed.
        /// </summary>
        StartWorkRequested_ReadyUnchanged,
        /// <summary>
        /// Calculations were requested but caused an unexpected state.
        /// </summary>
        StartWorkRequested_UnexpectedState,
        /// <summary>
        /// A calculation or painting exception triggered an Out of Memory exception, but 
        /// we had appeared to have enough memory for the calculation.
        /// </summary>
        OutOfMemory,
        /// <summary>
        /// Importing of a dwells collection was requested but engine was not idle.
        /// </summary>
        ImportDwellsRequested_NotIdle,
        /// <summary>
        /// Importing of the dwells collection failed because it had the wrong dimensions.
        /// </summary>
        ImportDwellsRequested_WrongDimensions
    }
}
