/*
 * Handler signature for colour band change notifications, taking a sender and
 * ColourBandChangedEventArgs.
 */
using Obrilia.Mandel.Engine.ColourMaps;

namespace Obrilia.Mandel.GUI.Controls.Layers {
  internal delegate void ColourBandChangedEventHandler(object o, ColourBandChangedEventArgs args);
}
