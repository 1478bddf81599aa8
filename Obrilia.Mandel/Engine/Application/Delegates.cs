using System;

namespace Obrilia.Mandel.Engine.Application
{
    /// <summary>
    /// Delegate for handling events when an operation progresses.
    /// </summary>
    delegate void OperationProgressUpdatedHandler(Object source, OperationProgressUpdatedArgs args);

    /// <summary>
    /// Delegate for events raised when state changes.
    /// </summary>
    delegate void ApplicationStateChangedHandler(Object source, ApplicationStateChangedArgs args);

    /// <summary>
    /// Delegate for events relating to a new quad being ready to process.
    /// </summary>
    delegate void NextCalcParametersChangedHandler(Object source, NextCalcParametersChangedArgs args);

    /// <summary>
    /// Delegate for event that the dwells content has changed.
    /// </summary>
    delegate void CurrentContentChangedHandler(Object source, CurrentContentChangedArgs args);
}
