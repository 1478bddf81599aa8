using System;
using System.Xml.Serialization;
using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.Serialize.Dwells
{
    /// <summary>
    /// A Dwell is the iteration count required before a complex number is found not to belong to a 
    /// particular fractal set.
    /// For Mandelbrot and Julia sets, each escape value is calculated as a 4-byte single precision float
    /// (effectively giving a maximum resolution Dwell of 16777216). A special value of -1 is used to 
    /// denote a dwell that is infinite (i.e. which belongs to a fractal).
    /// </summary>
    [Serializable()]
    public class Dwell32 : SerialisedDwell
    {
        public float DwellValue;
        public bool InFractal;

        public Obrilia.Mandel.Engine.Dwell GetDwell()
        {
            // Valid values are -1 or at least 1. For example, 0.5 and -2 throw, while -1 and 1.0
            // pass.
            if ((DwellValue < 1.0 && DwellValue != -1.0))
            {
                throw new ArgumentOutOfRangeException("Cannot deserialise a Dwell from version 3.2 that has a value " + DwellValue);
            }
            // After the check above, only -1 gets through, and it stands for an infinite dwell on
            // the side given by InFractal.
            if (DwellValue < 1.0)
            {
                if (InFractal) return Obrilia.Mandel.Engine.Dwell.InfiniteInsideFractal;
                else return Obrilia.Mandel.Engine.Dwell.InfiniteOutsideFractal;
            }
            return new Obrilia.Mandel.Engine.Dwell(InFractal, DwellValue);
        }
    }
}
