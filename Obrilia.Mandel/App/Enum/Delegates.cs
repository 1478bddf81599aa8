using System;
namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Delegate declaration representing function that will take a magnification and return a dwell time estimate.
    /// </summary>
    delegate Int64 MagnToDwell(Double magn);

    /// <summary>
    /// Raised from the browser's completion event, and so on the thread that started the lookup.
    /// </summary>
    delegate void UUIDEventHandler(Object o, UUIDEventArgs args);
}
