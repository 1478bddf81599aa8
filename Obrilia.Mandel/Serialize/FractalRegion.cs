using System.Xml.Serialization;

namespace Obrilia.Mandel.Serialize
{
    /// <summary>
    /// Defines the region of the [complex] fractal image that was saved.
    /// </summary>
    public class FractalRegion
    {
        public FractalRegion()
        {
        }
        /// <summary>
        /// Either property may be null after a load; DeserialisedFile checks each one separately.
        /// </summary>
        public Fractal Fractal { get; set; }
        public Quadrilateral Quadrilateral { get; set; }
    }
}
