using System.Xml.Serialization;
using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.Serialize
{
    /// <summary>
    /// Defines the quadrilateral region in the complex plane that was saved.
    /// </summary>
    [XmlType("Region")]
    public class Quadrilateral
    {
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        /// <summary>
        /// BlockSize is stored but GetQuadrilateral does not pass it on, so it has no effect when a
        /// region is restored.
        /// </summary>
        public int BlockSize { get; set; }
        public int Res { get; set; }

        internal Engine.Quadrilateral GetQuadrilateral()
        {
            // The engine takes the bounds in the order xMin, xMax, yMin, yMax, followed by the
            // resolution.
            return new Engine.Quadrilateral(XMin, XMax, YMin, YMax, Res);
        }
    }
}
