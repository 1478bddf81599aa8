/*
 * Lifecycle states an iterator can report, from Empty through Processing to Cancelled or Failed.
 */
namespace Obrilia.Mandel.Engine.Iterator {
  enum IteratorState { Empty, Initialised, Processing, Finished, Cancelled, CancellationPending, Failed }
}
