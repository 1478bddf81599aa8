using System.Windows.Forms;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// The cursors of the four cursor modes, idle and busy. The program's own cursor art is not
    /// part of this source: each stands in with the system cursor nearest to its purpose.
    /// </summary>
    internal static class ApplicationCursors
    {
        internal static Cursor ZoomIn { get { return Cursors.Cross; } }
        internal static Cursor ZoomInBusy { get { return Cursors.AppStarting; } }
        internal static Cursor ZoomOut { get { return Cursors.SizeAll; } }
        internal static Cursor ZoomOutBusy { get { return Cursors.AppStarting; } }
        internal static Cursor Pointer { get { return Cursors.Default; } }
        internal static Cursor Busy { get { return Cursors.WaitCursor; } }
        internal static Cursor CrossHair { get { return Cursors.Cross; } }
        internal static Cursor CrossHairBusy { get { return Cursors.AppStarting; } }
    }
}
