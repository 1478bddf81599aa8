/*
 * Carries one lookup result to RetrievedUUID handlers: the requested filename, the UUID found, and
 * the reason it failed.
 */
using System;

namespace Obrilia.Mandel.App.Enum
{
    class UUIDEventArgs: EventArgs
    {
        internal string filename { get; private set; }
        internal string UUID { get; private set; }
        /// <summary>
        /// Empty exactly when UUID is non-empty; otherwise a message for the user.
        /// </summary>
        internal string failureReason { get; private set; }
        internal UUIDEventArgs(string filename, string UUID, string failureReason)
        {
            this.filename = filename;
            this.UUID = UUID;
            this.failureReason = failureReason;
        }
    }
}
