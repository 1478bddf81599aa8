using System;

namespace Obrilia.Mandel.Engine.Application
{
    // The engine's events carry no data; listeners read the engine's properties.

    class ApplicationStateChangedArgs : EventArgs
    {
    }

    class NextCalcParametersChangedArgs : EventArgs
    {
    }

    class CurrentContentChangedArgs : EventArgs
    {
    }

    class OperationProgressUpdatedArgs : EventArgs
    {
    }
}
