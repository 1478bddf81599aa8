using System;
using Obrilia.Mandel.Engine.Application;
namespace Obrilia.Mandel.Engine.ColourMaps
{
    /// <summary>
    /// Delegate for event that the layers have changed.
    /// </summary>
    delegate void LayerChangedHandler(Object source, LayerChangedEventArgs args);
}
