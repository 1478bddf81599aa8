using System;
using System.IO;

namespace Obrilia.Mandel.Serialize.Legacy {
    /// <summary>
    /// Reads a version 1 file (.frr region or .frc colour scheme) into the current file model,
    /// for MandelbrotExplorerSerializer.
    /// </summary>
    static class LegacySerializer {
        internal static MandelbrotExplorerFile ReadFromFile(String filename) {
            MandelbrotExplorerFile file = new MandelbrotExplorerFile();
            if (String.Compare(Path.GetExtension(filename), Properties.Resources.FileExt_LegacyColour, true) == 0) {
                file.ColourScheme = new DeserialisedFRC(FRCFile.LoadFromFile(filename)).ColourMap.GetSerialisedLayerList();
            }
            else {
                DeserialisedFRR region = new DeserialisedFRR(FRRFile.LoadFromFile(filename));
                file.FractalRegion = new FractalRegion { Fractal = region.Fractal.GetSerialisedFractal(), Quadrilateral = region.Quadrilateral.GetSerialisedQuadrilateral() };
            }
            return file;
        }
    }
}
