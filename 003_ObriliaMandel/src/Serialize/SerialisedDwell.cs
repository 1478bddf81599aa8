using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.Serialize {
  /// <summary>
  /// Implemented by serialised forms that can rebuild a Dwell from stored data.
  /// </summary>
  public interface SerialisedDwell {
    Dwell GetDwell();
  }
}
