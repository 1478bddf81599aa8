/*
 * Contract for serialised data that can give back a Dwell through GetDwell.
 */
using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.Serialize {
  public partial interface SerialisedDwell {
    Dwell GetDwell();
  }
}
