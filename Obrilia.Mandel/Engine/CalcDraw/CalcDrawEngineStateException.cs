/*
 * Error raised by the CalcDraw engine, pairing its message with a reason value that callers can
 * test instead of parsing text.
 */
using System;

namespace Obrilia.Mandel.Engine.CalcDraw
{
    class CalcDrawEngineStateException : ApplicationException
    {
        internal CalcDrawEngineStateExceptionReason Reason { get; private set; }

        internal CalcDrawEngineStateException(string s, CalcDrawEngineStateExceptionReason reason)
            : base(s)
        {
            this.Reason = reason;
        }
    }
}
