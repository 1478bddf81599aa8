/*
 * Callback signature for iterator events, taking a sender object and IteratorEventArgs.
 */
namespace Obrilia.Mandel.Engine.Iterator {
  delegate void IteratorEventHandler(object o, IteratorEventArgs a);
}
