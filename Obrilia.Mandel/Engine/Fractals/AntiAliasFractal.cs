using System.Linq;

namespace Obrilia.Mandel.Engine.Fractals
{
    /// <summary>
    /// Supersamples each pixel. An n-by-n grid of base-fractal values is averaged into one Dwell.
    /// </summary>
    internal class AntiAliasFractal : Fractal
    {
        Fractal baseFractal;
        double stepSize;
        int sizeOfGrid;

        internal AntiAliasFractal(Fractal baseFractal, double stepSize, int sizeOfGrid)
        {
            this.baseFractal = baseFractal;
            this.stepSize = stepSize;
            this.sizeOfGrid = sizeOfGrid;
        }


        internal override Dwell CalculateValue(double x, double y)
        {
            // Compute each point with a corner on (x,y) with a step size of (stepSize/sizeOfGrid). Average the result.

            // Compute the points
            double smallStep = stepSize/sizeOfGrid;

            double xStart = x-stepSize/2+(smallStep)/2;
            double yStart = y-stepSize/2+(smallStep)/2;

            Dwell[] result = new Dwell[sizeOfGrid*sizeOfGrid];
            int count = 0;

            for (int xOffset=0; xOffset<sizeOfGrid; xOffset++)
            {
                for (int yOffset=0; yOffset<sizeOfGrid; yOffset++)
                {
                    // Apply the base fractal on each new tiny step
                    result[count] = baseFractal.CalculateValue(xStart+xOffset*smallStep, yStart+yOffset*smallStep);
                    count++;
                }
            }

            return Dwell.Average(result, 10, 10);
        }

        internal override bool UsesBlocksToCalculate { get {return baseFractal.UsesBlocksToCalculate;} }
        internal override Dwell DefaultInSetValue { get {return baseFractal.DefaultInSetValue; } }

    }
}
