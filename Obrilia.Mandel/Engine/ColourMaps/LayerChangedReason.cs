/*
 * Names which layer setting changed: minimum dwell, maximum dwell or detail.
 */
namespace Obrilia.Mandel.Engine.ColourMaps {
  enum LayerChangedReason {
    MinDwellChanged,
    MaxDwellChanged,
    DetailChanged
  }
}
