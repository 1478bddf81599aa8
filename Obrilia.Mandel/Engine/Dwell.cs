using System;
using System.Collections;

namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// // ********* DWELL ********
    /// 
    /// A dwell is a Fractal escape count.  This is a struct to help sort the data we store for a point.
    /// There are a few specific values that are worth qualifying
    /// 
    /// 1  It is apparently inside the Fractal; revisit to double-check at higher dwell setting
    /// 0  We don't know anything about this point - usually this indicates someone just forgot to calculate something I reckon
    /// -1 (inFractal) It is in the fractal, we don't know how far out towards infinity we should look, we just know it is not in a second-level finite dwell
    /// -1 (!inFractal) It is out of the fractal, at infinity
    /// 
    /// Note that dwellValues Infinity and NaN may occur, and may not give correct answers to (in)equality tests
    /// I am not confident that they are 'correctly' Infinity or NaN but I am not clear what is the best course of action if this
    /// happens.
    /// 
    /// In particular, Infinity is sometimes Infinity+1 or some such, depending on the fractal function used, which can look strange.
    /// Potential solutions I have considered: Catching these and clearing them, cast to int equal to real infinity =  -2? 
    /// </summary>
    public struct Dwell
    {
        /// <summary>
        /// Interpolate the point where a set of points from 1 to maxDwell should lie  on a linear scale
        /// </summary>
        /// <param name="dwellValue"></param>
        /// <returns></returns>
        internal static double DwellToScale(float dwellValue)
        {
            // Dwells below 1, including the -1 infinite markers and the 0 of Undefined, all map to
            // the bottom of the scale rather than reaching Math.Log with a non-positive value.
            if (dwellValue < 1)
            {
                return 0;
            }
            // y = exp( x/fudge ) or x = fudge *log (y)
            return 40 * Math.Log(dwellValue);
        }

        /// <summary>
        /// Inverse of DwellToScale: a scale value of 40 * ln(100), about 184.2, gives back a dwell
        /// of 100.
        /// </summary>
        internal static float ScaleToDwell(double scaleValue)
        {
            return (float)Math.Exp(scaleValue / 40);
        }

        private bool inFractal;
        private float dwellValue;

        /// <summary>
        /// pseudo-infinite dwell value, using an escape-dwell of dwellValue - 2-byte version 
        /// </summary>
        /// <param name="dwellValue"></param>
        internal Dwell(bool inFractal, float dwellValue)
        {
            this.inFractal = inFractal;
            // Values below 1 are reserved for the infinite markers (-1) and Undefined (0), so a
            // finite dwell must be at least 1; only the private constructor and the default struct
            // can hold those reserved values.
            if (dwellValue < 1f)
            {
                throw new ArgumentException("Dwell must have strictly positive dwell value");
            }
            this.dwellValue = dwellValue;
        }

        /// <summary>
        /// pseudo-infinite dwell value, with no guidance to how far out we must zoom to escape
        /// </summary>
        private Dwell(bool inFractal)
        {
            dwellValue = -1f;
            this.inFractal = inFractal;
        }


        /// <summary>
        /// outside the Fractal, no knowledge of escape
        /// 
        /// Note that this is not equivalent to the input dwell setting or whatever
        /// 
        /// Also note that callers should not discount InFractal being false as equivalent to undefined as it will look the same to , possibly, the uneducated eye.
        /// </summary>
        internal static Dwell InfiniteOutsideFractal { get => new Dwell(false); }

        /// <summary>
        /// inside the Fractal, no knowledge of escape
        /// </summary>
        internal static Dwell InfiniteInsideFractal { get => new Dwell(true); }

        /// <summary>
        /// The default struct has inFractal false and dwellValue 0, which ToString reports as
        /// "Undefined".
        /// </summary>
        internal static Dwell Undefined { get => new Dwell(); }




        /// <summary>
        /// Any in-fractal dwell counts as infinite, even one holding a finite value, while outside
        /// the fractal only the -1 marker counts.
        /// </summary>
        internal bool IsInfinite { get => InFractal || this == InfiniteOutsideFractal; }

        /// <summary>
        /// Map out a new location, linear or non linear, between bounded dwells
        /// </summary>
        /// <param name="minDwell"></param>
        /// <param name="maxDwell"></param>
        /// <param name="value"></param>
        /// <param name="linear"></param>
        /// <returns></returns>
        internal static double GetScalePosition(Dwell minDwell, Dwell maxDwell, Dwell value, bool linear)
        {
            double toReturn;
            double logMin;
            double logValue;

            // catch undefined cases
            if (minDwell > maxDwell || value < minDwell || value > maxDwell)
            {
                throw new ArgumentException("Cannot locate Dwell value " + value + " between " + minDwell + " and " + maxDwell);
            }

            // simple case
            if (minDwell == maxDwell)
            {
                return 0;
            }

            // For the calculation with or without infinities
            bool hitEdge = maxDwell.IsInfinite;
            // When only one end is infinite, the two flags differ and the logarithmic edge
            // branches further down are used.
            bool gotInside = minDwell.IsInfinite;

            // The simple case is min and max are the same extreme - no infinities or same one both
            if (hitEdge == gotInside)
            {
                // in this special case the min will break the DwellToScale because the 
                // stock linear scale starts at dwell 1
                if (maxDwell == Dwell.InfiniteInsideFractal)
                {
                    float startValue = minDwell.DwellValue < 1 ? 1 : minDwell.DwellValue;
                    toReturn = value == maxDwell ? 1 : 1 - (Math.Log10(startValue) / Math.Log10(value.dwellValue));
                }
                else
                {
                    // A min at or below zero is treated as 1 so the log scale starts at
                    // DwellToScale(1) = 0.
                    double minLocation = linear ? (minDwell.DwellValue > 0 ? minDwell.DwellValue : 1) : DwellToScale(minDwell.DwellValue > 0 ? minDwell.DwellValue : 1);
                    double maxLocation = linear ? maxDwell.dwellValue : DwellToScale(maxDwell.dwellValue);
                    double posn = (linear ? value.dwellValue : DwellToScale(value.dwellValue)) - minLocation;
                    double range = maxLocation - minLocation;
                    // range is non-zero here in normal use because min == max already returned 0;
                    // for min 10, max 100, value 50 on a linear scale this gives (50 - 10) / 90,
                    // about 0.44.
                    toReturn = posn / range;

                }
            }
            else if (value.IsInfinite)
            {
                // The min or max is an edge condition, either with a dwell or no dwell (->InFractal/not InFractal)
                toReturn = 1;
            }
            else
            {
                // Only the max is infinite here, so value lies in the open band above min; for min
                // 10 and value 100 this gives 1 - 1/2 = 0.5, nearing 1 as value grows. A value of
                // 1 sits at the bottom of the scale.
                logMin = Math.Log10(minDwell.dwellValue);
                logValue = Math.Log10(value.dwellValue);
                toReturn = logValue == 0 ? 0 : 1 - (logMin / logValue);
            }
            return toReturn;
        }

        internal bool InFractal { get => inFractal; }
        internal float DwellValue { get => dwellValue; }
        internal long DwellIntegralValue { get => (long)Math.Round(dwellValue); }

        /// <summary>
        /// Two dwells are the same only if they are the exact same rational number, or are both non-rational
        /// in the same way
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public override bool Equals(object o)
        {
            // The equality is exact float equality, so dwells differing only by rounding are
            // unequal, and a NaN dwell never equals itself.
            return ((o is Dwell) && (((Dwell)o).inFractal == inFractal) && ((Dwell)o).dwellValue == dwellValue);
        }

        public static Dwell Average(Dwell[] values)
        {
            return Dwell.Average(values, 0f, 0, 0);
        }
        public static Dwell Average(Dwell[] values, int lowerPercent, int higherPercent)
        {
            return Dwell.Average(values, 0f, lowerPercent, higherPercent);
        }

        /// <summary>
        /// New experimental dwell average for ignoring low dwells
        /// </summary>
        public static Dwell Average(Dwell[] values, float centreValue, int lowerPercent, int higherPercent)
        {
            bool hasUndefined = false;
            bool hasInfinite = false;
            bool isInFractal = true;
            // The cut-offs are fractions of centreValue; with centre 100, lower 20 and higher 50
            // the accepted band is 80..150. Each cut-off is held at 1 or more, and the lower one
            // at no more than the centre, so the band never starts below zero.
            float lowerCutOff = (float)(centreValue * lowerPercent / 100);
            float higherCutOff = (float)(centreValue * higherPercent / 100);
            if (higherCutOff < 1)
            {
                higherCutOff = 1f;
            }
            if (lowerCutOff < 1)
            {
                lowerCutOff = 1f;
            }
            if (lowerCutOff > centreValue)
            {
                lowerCutOff = centreValue;
            }
            float[] floatValues = new float[values.Length];
            double sumOfLogs = 0.0;
            ArrayList usedValues = new ArrayList();
            int startPoint;
            int endPoint;

            for (int i = 0; i < values.Length; i++)
            {
                Dwell loopDwell = values[i];
                hasUndefined |= loopDwell == Dwell.Undefined;
                hasInfinite |= loopDwell == Dwell.InfiniteInsideFractal
                    || loopDwell == Dwell.InfiniteOutsideFractal;
                isInFractal &= loopDwell.inFractal;
                floatValues[i] = loopDwell.DwellValue;
                // The band filter applies only in centred mode; in that mode a list where no value
                // falls inside the band leaves usedValues empty, and the average is Undefined.
                if (centreValue > 0 && loopDwell.DwellValue >= (centreValue - lowerCutOff) && loopDwell.DwellValue <= (centreValue + higherCutOff))
                {
                    usedValues.Add(loopDwell.DwellValue);
                }
            }
            // An Undefined entry takes priority over any infinite one, and either ends the average
            // before any logarithm is taken of a dwell of 0 or -1.
            if (hasUndefined)
            {
                return Dwell.Undefined;
            }
            if (hasInfinite)
            {
                if (!isInFractal)
                {
                    return Dwell.InfiniteOutsideFractal;
                }
                return Dwell.InfiniteInsideFractal;
            }

            // The sort is needed only for the trimmed mode, which drops lowerPercent of the lowest
            // and higherPercent of the highest values by position.
            Array.Sort(floatValues);
            // The counts are rounded up, so 10% of 5 values drops one value from each end.
            startPoint = (int)(Math.Ceiling((double)lowerPercent * values.Length / 100));
            endPoint = (int)(Math.Ceiling((double)higherPercent * values.Length / 100));

            if (centreValue > 0)
            {
                if (usedValues.Count == 0)
                {
                    return Dwell.Undefined;
                }
                foreach (float iterateValue in usedValues)
                {
                    sumOfLogs += Math.Log(iterateValue);
                }
                // This is a geometric mean, which sits below the arithmetic mean for long-tailed
                // dwells: the values 10 and 1000 average to 100, not 505.
                return new Dwell(isInFractal, (float)(Math.Exp(sumOfLogs / usedValues.Count)));
            }
            else
            {
                for (int i = startPoint; i < (values.Length - endPoint); i++)
                {
                    sumOfLogs += Math.Log(floatValues[i]);
                }

                // If the trimmed counts cover the whole array, the divisor is zero or negative; an
                // empty array with no trimming also yields Exp(0/0).
                return new Dwell(isInFractal, (float)(Math.Exp(sumOfLogs / (values.Length - startPoint - endPoint))));
            }


        }


        public Obrilia.Mandel.Serialize.SerialisedDwell GetSerialisedForm()
        {
            return new Obrilia.Mandel.Serialize.Dwells.Dwell32 { InFractal = inFractal, DwellValue = dwellValue };
        }

        public override int GetHashCode()
        {
            // Only dwellValue is hashed, which stays consistent with Equals because equal dwells
            // share a value; two dwells differing only in inFractal simply collide.
            return dwellValue.GetHashCode();
        }

        public override string ToString()
        {
            if (!inFractal && dwellValue == 0)
            {
                return "Undefined";
            }
            else if ((false == inFractal) && (-1 == dwellValue))
            {
                return "∞ edge";
            }
            else if ((true == inFractal) && (-1 == dwellValue))
            {
                return "∞ in";
            }
            // Whole numbers print without a decimal; any other value prints one decimal place,
            // e.g. 1234 as "1,234" and 12.34 as "12.3".
            string returnString = (Math.Round(dwellValue, 0) == Math.Round(dwellValue, 1)) ? dwellValue.ToString("#,###") : dwellValue.ToString("#,###.0");
            if (inFractal)
            {
                // The ">" prefix marks a dwell still inside the fractal at that limit, so the real
                // escape count is higher.
                returnString = ">" + returnString;
            }
            return returnString;
        }

        /// <summary>
        /// Overloaded Operators 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator >(Dwell d1, Dwell d2)
        {
            if (d1 == d2)
            {
                return false;
            }
            else if (d1.inFractal != d2.inFractal)
            {
                // Within the ordering, any in-fractal dwell is greater than any out-of-fractal
                // dwell, whatever their numbers.
                return d1.inFractal;
            }
            else
            {
                // The infinite markers rank above every finite dwell on the same side of the
                // fractal.
                if (d1 == InfiniteInsideFractal || d1 == InfiniteOutsideFractal)
                {
                    return true;
                }
                else if (d2 == InfiniteInsideFractal || d2 == InfiniteOutsideFractal)
                {
                    return false;
                }
                else
                {
                    return d1.dwellValue > d2.dwellValue;
                }
            }
        }

        public static bool operator <(Dwell d1, Dwell d2)
        {
            // Every other relational operator is built on > and Equals, so changing either one
            // changes all of them.
            return d2 > d1;
        }

        /// <summary>
        /// Struct case - not referentially safe
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator ==(Dwell d1, Dwell d2)
        {
            return d1.Equals(d2);
        }

        public static bool operator !=(Dwell d1, Dwell d2)
        {
            return !d1.Equals(d2);
        }

        public static bool operator >=(Dwell d1, Dwell d2)
        {
            return d1 == d2 || d1 > d2;
        }

        public static bool operator <=(Dwell d1, Dwell d2)
        {
            return (d1 == d2 || d1 < d2);
        }

        /// <summary>
        /// Avoid returning Dwells to Infinity
        /// </summary>
        public static Dwell operator +(Dwell d, float increment)
        {
            // avoid recalculating infinite dwells
            if (d.dwellValue <= 0)
            {
                return d;
            }
            else
            {
                return new Dwell(d.inFractal, d.dwellValue + increment);
            }
        }
    }
}
