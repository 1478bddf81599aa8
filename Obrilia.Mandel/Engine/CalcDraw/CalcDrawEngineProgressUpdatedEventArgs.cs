using System;

namespace Obrilia.Mandel.Engine.CalcDraw
{
    /// <summary>
    /// Handlers receive the engine as source.
    /// </summary>
    delegate void CalcDrawEngineProgressUpdatedHandler(Object source, CalcDrawEngineProgressUpdatedEventArgs args);

    /// <summary>
    /// Carries no data; listeners read the engine's ProgressPercent.
    /// </summary>
    class CalcDrawEngineProgressUpdatedEventArgs : EventArgs
    {
    }
}
