/*
 * Carries no data; raising it only signals that the engine's state changed.
 */
using System;

namespace Obrilia.Mandel.Engine.CalcDraw
{
    class CalcDrawEngineStateChangedEventArgs : EventArgs
    {
        public CalcDrawEngineStateChangedEventArgs()
            : base()
        {
        }
    }
}
