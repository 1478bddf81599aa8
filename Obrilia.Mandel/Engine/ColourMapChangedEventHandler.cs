using System;
using System.Drawing.Drawing2D;
namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// Delegate for events to be raised when the colour map changed.
    /// </summary>
    delegate void ColourMapChangedEventHandler(Object source, ColourMapChangedEventArgs args);
}
