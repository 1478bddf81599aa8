using System;

namespace Obrilia.Mandel.Engine.Application
{
    /// <summary>
    /// Thrown when the application engine is asked for something that its state does not allow.
    /// </summary>
    class ApplicationEngineStateException : ApplicationException
    {
        /// <summary>
        /// Lets callers react by cause instead of parsing the message.
        /// </summary>
        internal ApplicationEngineStateExceptionReason Reason { get; private set; }

        internal ApplicationEngineStateException(ApplicationEngineStateExceptionReason reason)
            : base("The request cannot be carried out now: " + reason)
        {
            this.Reason = reason;
        }
    }
}
