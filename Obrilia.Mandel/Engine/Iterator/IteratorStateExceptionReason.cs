/*
 * Codes for refused iterator requests, each pairing the requested action with its unmet
 * precondition, plus one for an illegal quadrilateral.
 */
using System.Windows.Forms;

namespace Obrilia.Mandel.Engine.Iterator {
  enum IteratorStateExceptionReason {
    RequestReady_NotCurrentlyStopped,
    RequestReady_QuadrilateralNotSet,
    RequestStart_NotCurrentlyReady,
    RequestCancel_NotCurrentlyRunning,
    RequestResult_NotCurrentlyFinished,
    RequestInit_NotCurrentlyStopped,
    IllegalQuadrilateralSupplied
  }
}
