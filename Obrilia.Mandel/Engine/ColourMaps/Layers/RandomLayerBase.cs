/*
 * Colours dwells with three parameters, each following its own cosine wave along the dwell scale
 * between a random minimum and maximum, with a random cycle length and starting phase. GetColour
 * measures the scale distance from MinDwell, evaluates the three waves and hands the results to
 * the subclass's DeriveColourFromParameters, which alone decides the colour space. The allowed
 * ranges, cycle-length bounds and sync flag only bound the random draw: changing any of them calls
 * GenerateRandomValues, which redraws every parameter and raises one change event. CloneInner,
 * FromSerialisedFormInner, GetSerialisedLayerInner and Equals each handle the same set of fields,
 * so a new field has to be added to all four.
 */
using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine.ColourMaps.Layers
{
    internal abstract class RandomLayerBase : ColourLayer
    {
        public RandomLayerBase()
        {
            // The generator must exist before GenerateRandomValues runs. That call also reads the
            // abstract SplitWholeRangeInHalf, which runs the subclass override before the subclass
            // constructor body has run; the overrides in this document return constants, so they
            // give the right answer this early.
            random = new Random();
            GenerateRandomValues();
        }

        internal override Color GetColour(Dwell d)
        {
            // Subtracting the MinDwell position makes the waves start at MinDwell. A dwell equal
            // to MinDwell sits at distance 0 and takes each parameter's starting-phase value.
            double minScale = Dwell.DwellToScale(MinDwell.DwellValue);
            double dwellScalePos = Dwell.DwellToScale(d.DwellValue) - minScale;
            return DeriveColourFromParameters(
                getCycledValue(dwellScalePos, param1_CycleLength, param1_StartCycle, param1_Min, param1_Max),
                getCycledValue(dwellScalePos, param2_CycleLength, param2_StartCycle, param2_Min, param2_Max),
                getCycledValue(dwellScalePos, param3_CycleLength, param3_StartCycle, param3_Min, param3_Max));
        }

        internal Color ShowCaseParameterValue(Int32 parameterNumber, double value)
        {
            // The two other parameters are held at values the subclass supplies, so a colour can
            // show one parameter alone. The array order differs per parameter: for parameter 2,
            // element 1 feeds parameter 1 and element 0 feeds parameter 3. RandomHSLLayer's {50,
            // 33.333} therefore shows saturation with hue 33.333 and luminance 50.
            if (parameterNumber == 1)
                return DeriveColourFromParameters(
                    value,
                    Param1_OtherParametersToShowRange[0],
                    Param1_OtherParametersToShowRange[1]);
            if (parameterNumber == 2)
                return DeriveColourFromParameters(
                    Param2_OtherParametersToShowRange[1],
                    value,
                    Param2_OtherParametersToShowRange[0]);
            if (parameterNumber == 3)
                return DeriveColourFromParameters(
                    Param3_OtherParametersToShowRange[0],
                    Param3_OtherParametersToShowRange[1],
                    value);

            // Any number other than 1, 2 or 3 gives transparent rather than an error.
            return Color.Transparent;
        }

        ///This method really calculates the parameter [hsl, rgb etc] that's to be used
        ///to calculate the colour at the point.
        private double getCycledValue(double scaleFromMin, double cycleLength, double distanceAtStart, double minimumValue, double maximumValue)
        {
            // The raised cosine runs from 0 to 1, so the result stays between minimum and maximum,
            // with a period of cycleLength scale units and distanceAtStart as the phase in whole
            // cycles. With minimum 20, maximum 60 and length 40: distance 0 and phase 0 give 20;
            // distance 20 gives cos(π) = −1 and so 60; phase 0.25 at distance 0 gives 40.
            return (1 - Math.Cos(2 * Math.PI * (scaleFromMin / cycleLength + distanceAtStart))) * 0.5 * (maximumValue - minimumValue) + minimumValue;
        }

        /// <summary>
        /// When this is true and a parameter's allowed range is exactly the default 0 to 100,
        /// GenerateRandomValues draws that parameter's minimum and maximum in the half-range mode
        /// of generateMaxMin.
        /// </summary>
        protected abstract Boolean SplitWholeRangeInHalf { get; }
        #region Parameters that each random layer defines
        internal abstract string Param1_Name { get; }
        internal abstract string Param2_Name { get; }
        internal abstract string Param3_Name { get; }
        protected abstract double[] Param1_OtherParametersToShowRange { get; }
        protected abstract double[] Param2_OtherParametersToShowRange { get; }
        protected abstract double[] Param3_OtherParametersToShowRange { get; }
        internal abstract Color Param1_Mask { get; }
        internal abstract Color Param2_Mask { get; }
        internal abstract Color Param3_Mask { get; }

        //This method encodes the general sense of the arangement. 
        protected abstract Color DeriveColourFromParameters(double param1, double param2, double param3);
        #endregion

        #region Original Random Colour Layers
        #region Properties and such
        //If true then it stipilates that the a colours hsl varies in exactly the same way as the hsl
        //else they randomly vary independently of each other. I used a lot of double properties
        //to lessen the amount of memory that would be taken up. 

        //These properties correspond to the colours hue, saturation and luminocity values
        private Double param1_Min;//0..100
        /// <summary>
        /// The minimum and maximum are drawn within the matching LowestAllowed and HighestAllowed
        /// bounds, with the minimum never above the maximum.
        /// </summary>
        private Double param1_Max;//0..100
        private Double param1_CycleLength;//5..255
        /// <summary>
        /// Starting phase in cycles, drawn from [0, 1).
        /// </summary>
        private Double param1_StartCycle;//0..1
        private Double param2_Min;//0..100
        private Double param2_Max;//0..100
        private Double param2_CycleLength;//5..255
        private Double param2_StartCycle;//0..1
        private Double param3_Min;//0..100
        private Double param3_Max;//0..100
        private Double param3_CycleLength;//5..255
        private Double param3_StartCycle;//0..1

        /// <summary>
        /// When this is set, GenerateRandomValues copies only the cycle length from parameter 1;
        /// each start point is still drawn on its own.
        /// </summary>
        private Boolean keepCyclesInSync = false;//if true then hue, sat, and lum. will have the same cycle values and start points
        #endregion

        #endregion

        #region further properties

        internal Boolean KeepCyclesInSync
        {
            get { return keepCyclesInSync; }
            set
            {
                // Any assignment, even of the same value, redraws all parameters, not just the
                // cycle lengths.
                keepCyclesInSync = value;
                GenerateRandomValues();
            }
        }

        private double param1_LowestAllowed = 0;
        private double param1_HighestAllowed = 100;
        internal Double Param1_LowestAllowed
        {
            get { return param1_LowestAllowed; }
        }
        internal Double Param1_HighestAllowed
        {
            get { return param1_HighestAllowed; }
        }
        internal void SetParam1Values(Double lowest, Double highest)
        {
            // Reversed bounds are swapped, so (80, 20) is stored as 20 to 80. Setting the range
            // then redraws all three parameters and all cycle lengths, not only parameter 1.
            if (lowest > highest)
            {
                Double temp = lowest;
                lowest = highest;
                highest = temp;
            }
            param1_LowestAllowed = lowest;
            param1_HighestAllowed = highest;
            GenerateRandomValues();
        }
        internal void ResetParam1ToDefault()
        {
            // Going back to exactly 0 to 100 re-enables the half-range draw for subclasses that
            // ask for it.
            param1_LowestAllowed = 0;
            param1_HighestAllowed = 100;
            GenerateRandomValues();
        }

        private double param2_LowestAllowed = 0;
        private double param2_HighestAllowed = 100;
        internal Double Param2_LowestAllowed
        {
            get { return param2_LowestAllowed; }
        }
        internal Double Param2_HighestAllowed
        {
            get { return param2_HighestAllowed; }
        }
        internal void SetParam2Values(Double lowest, Double highest)
        {
            // Same swap and full redraw as for parameter 1.
            if (lowest > highest)
            {
                Double temp = lowest;
                lowest = highest;
                highest = temp;
            }
            param2_LowestAllowed = lowest;
            param2_HighestAllowed = highest;
            GenerateRandomValues();
        }
        internal void ResetParam2ToDefault()
        {
            param2_LowestAllowed = 0;
            param2_HighestAllowed = 100;
            GenerateRandomValues();
        }

        private double param3_LowestAllowed = 0;
        private double param3_HighestAllowed = 100;
        internal Double Param3_LowestAllowed
        {
            get { return param3_LowestAllowed; }
        }
        internal Double Param3_HighestAllowed
        {
            get { return param3_HighestAllowed; }
        }
        internal void SetParam3Values(Double lowest, Double highest)
        {
            // Same swap and full redraw as for parameter 1.
            if (lowest > highest)
            {
                Double temp = lowest;
                lowest = highest;
                highest = temp;
            }
            param3_LowestAllowed = lowest;
            param3_HighestAllowed = highest;
            GenerateRandomValues();
        }
        internal void ResetParam3ToDefault()
        {
            param3_LowestAllowed = 0;
            param3_HighestAllowed = 100;
            GenerateRandomValues();
        }

        private Double minCycleLength = 5;
        private Double maxCycleLength = 255;
        internal Double MinCycleLength
        {
            get { return minCycleLength; }
        }
        internal Double MaxCycleLength
        {
            get { return maxCycleLength; }
        }
        internal void SetCycleLengths(Double lowest, Double highest)
        {
            // The bounds feed generateCycleLength, so every cycle length redrawn below falls
            // between them.
            if (lowest > highest)
            {
                Double temp = lowest;
                lowest = highest;
                highest = temp;
            }
            minCycleLength = lowest;
            maxCycleLength = highest;
            GenerateRandomValues();
        }
        internal void ResetCycleLengths()
        {
            minCycleLength = 5;
            maxCycleLength = 255;
            GenerateRandomValues();
        }

        #endregion

        #region unnerving random variables
        //Random object to give us either our random numbers or our completely durid numbers
        private Random random;
        #endregion

        #region private methods for setting stuff up, using the above two vars

        /// <summary>
        /// Generates two random doubles in a range and returns them as an array,
        /// larger then smaller in the [1] element
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        /// <param name="minInFirstHalf">Only makes a difference if the range taken is the entire</param>
        /// <returns></returns>
        private Double[] generateMaxMin(Double minimum, Double maximum, Boolean minInFirstHalf)
        {
            Double range = maximum - minimum;
            Double[] toReturn = new Double[2];


            if (minInFirstHalf)
            {
                //if we take whole range and want min in first half
                toReturn[0] = random.NextDouble() * range / 2 + minimum;
                // The minimum comes from the lower half, and the maximum from a half-range span
                // above it, so the maximum never passes the upper bound. Over 0 to 100, a minimum
                // of 30 gives a maximum between 30 and 80.
                toReturn[1] = random.NextDouble() * range / 2 + toReturn[0];
            }
            else
            {
                // Both ends are drawn from the whole range independently and then sorted. When
                // lowest equals highest the range is zero and both ends equal it.
                toReturn[0] = random.NextDouble() * range + minimum;
                toReturn[1] = random.NextDouble() * range + minimum;

                //move these into orer so in [0] there's the smaller, in [1] the larger
                if (toReturn[0] > toReturn[1])
                {
                    Double temp = toReturn[0];
                    toReturn[0] = toReturn[1];
                    toReturn[1] = temp;
                }
            }

            return toReturn;
        }

        private double generateCycleLength()
        {
            // Uniform between the bounds, with the upper bound excluded. With the defaults 5 and
            // 255, a draw of 0.5 gives 130.
            return random.NextDouble() * (maxCycleLength - minCycleLength) + minCycleLength;
        }
        #endregion

        #region public methods
        internal void GenerateRandomValues()
        {
            // The draws go in this order: starts, then cycle lengths, then minimum and maximum
            // pairs. Changing the order changes which values a given generator sequence produces.
            param1_StartCycle = random.NextDouble();
            param2_StartCycle = random.NextDouble();
            param3_StartCycle = random.NextDouble();

            param1_CycleLength = generateCycleLength();
            if (keepCyclesInSync)
            {
                param2_CycleLength = param1_CycleLength;
                param3_CycleLength = param1_CycleLength;
            }
            else
            {
                param2_CycleLength = generateCycleLength();
                param3_CycleLength = generateCycleLength();
            }

            Double[] minMaxArray;

            // The half-range draw applies only when the allowed range is exactly 0 to 100 and the
            // subclass returns true. Any narrowed range draws both ends across it.
            minMaxArray = generateMaxMin(Param1_LowestAllowed, Param1_HighestAllowed, Param1_LowestAllowed == 0 && Param1_HighestAllowed == 100 && SplitWholeRangeInHalf);
            param1_Min = minMaxArray[0];
            param1_Max = minMaxArray[1];

            minMaxArray = generateMaxMin(Param2_LowestAllowed, Param2_HighestAllowed, Param2_LowestAllowed == 0 && Param2_HighestAllowed == 100 && SplitWholeRangeInHalf);
            param2_Min = minMaxArray[0];
            param2_Max = minMaxArray[1];

            minMaxArray = generateMaxMin(Param3_LowestAllowed, Param3_HighestAllowed, Param3_LowestAllowed == 0 && Param3_HighestAllowed == 100 && SplitWholeRangeInHalf);
            param3_Min = minMaxArray[0];
            param3_Max = minMaxArray[1];

            // Raised once, after every value has been drawn.
            OnChanged(new LayerChangedEventArgs(LayerChangedReason.DetailChanged));
        }
        #endregion

        protected void CloneInner(RandomLayerBase rlb)
        {
            // Fields are copied straight in rather than through the setters, so the clone keeps
            // this layer's drawn values instead of redrawing. Its own generator, made by its
            // constructor, is not copied, so later redraws on the two layers differ.
            rlb.MinDwell = MinDwell;
            rlb.MaxDwell = MaxDwell;
            rlb.param1_Min = param1_Min;
            rlb.param1_Max = param1_Max;
            rlb.param1_CycleLength = param1_CycleLength;
            rlb.param1_StartCycle = param1_StartCycle;
            rlb.param2_Min = param2_Min;
            rlb.param2_Max = param2_Max;
            rlb.param2_CycleLength = param2_CycleLength;
            rlb.param2_StartCycle = param2_StartCycle;
            rlb.param3_Min = param3_Min;
            rlb.param3_Max = param3_Max;
            rlb.param3_CycleLength = param3_CycleLength;
            rlb.param3_StartCycle = param3_StartCycle;
            rlb.keepCyclesInSync = keepCyclesInSync;
            rlb.param1_LowestAllowed = param1_LowestAllowed;
            rlb.param1_HighestAllowed = param1_HighestAllowed;
            rlb.param2_LowestAllowed = param2_LowestAllowed;
            rlb.param2_HighestAllowed = param2_HighestAllowed;
            rlb.param3_LowestAllowed = param3_LowestAllowed;
            rlb.param3_HighestAllowed = param3_HighestAllowed;
            rlb.minCycleLength = minCycleLength;
            rlb.maxCycleLength = maxCycleLength;
        }

        internal static void FromSerialisedFormInner(Obrilia.Mandel.Serialize.ColourLayers.RandomLayer3Base ser, RandomLayerBase rlb)
        {
            // The target's fields are overwritten directly, with no redraw and no change event, so
            // the values loaded here are kept exactly.
            rlb.param1_Min = ser.P1Min;
            rlb.param1_Max = ser.P1Max;
            rlb.param1_CycleLength = ser.P1Cycle;
            rlb.param1_StartCycle = ser.P1Start;
            rlb.param2_Min = ser.P2Min;
            rlb.param2_Max = ser.P2Max;
            rlb.param2_CycleLength = ser.P2Cycle;
            rlb.param2_StartCycle = ser.P2Start;
            rlb.param3_Min = ser.P3Min;
            rlb.param3_Max = ser.P3Max;
            rlb.param3_CycleLength = ser.P3Cycle;
            rlb.param3_StartCycle = ser.P3Start;
            rlb.keepCyclesInSync = ser.CycleSync;
            rlb.param1_LowestAllowed = ser.P1Lowest;
            rlb.param1_HighestAllowed = ser.P1Highest;
            rlb.param2_LowestAllowed = ser.P2Lowest;
            rlb.param2_HighestAllowed = ser.P2Highest;
            rlb.param3_LowestAllowed = ser.P3Lowest;
            rlb.param3_HighestAllowed = ser.P3Highest;
            rlb.minCycleLength = ser.CycLowest;
            rlb.maxCycleLength = ser.CycHighest;
        }

        /// <summary>
        /// Random layers keep no checkpoint. Saving and restoring do nothing, and
        /// ChangedSinceCheckpoint is always false.
        /// </summary>
        internal override void SetEditingCheckpoint()
        {
        }
        internal override void RestoreEditingCheckpoint()
        {
        }
        internal override bool ChangedSinceCheckpoint
        {
            get { return false; }
        }

        protected void GetSerialisedLayerInner(Obrilia.Mandel.Serialize.ColourLayers.RandomLayer3Base serialisedBase)
        {
            // Writes the same fields that FromSerialisedFormInner reads back, one for one.
            serialisedBase.SetMinMaxDwell(this);
            serialisedBase.P1Min = param1_Min;
            serialisedBase.P1Max = param1_Max;
            serialisedBase.P1Cycle = param1_CycleLength;
            serialisedBase.P1Start = param1_StartCycle;
            serialisedBase.P2Min = param2_Min;
            serialisedBase.P2Max = param2_Max;
            serialisedBase.P2Cycle = param2_CycleLength;
            serialisedBase.P2Start = param2_StartCycle;
            serialisedBase.P3Min = param3_Min;
            serialisedBase.P3Max = param3_Max;
            serialisedBase.P3Cycle = param3_CycleLength;
            serialisedBase.P3Start = param3_StartCycle;
            serialisedBase.CycleSync = keepCyclesInSync;
            serialisedBase.P1Lowest = param1_LowestAllowed;
            serialisedBase.P1Highest = param1_HighestAllowed;
            serialisedBase.P2Lowest = param2_LowestAllowed;
            serialisedBase.P2Highest = param2_HighestAllowed;
            serialisedBase.P3Lowest = param3_LowestAllowed;
            serialisedBase.P3Highest = param3_HighestAllowed;
            serialisedBase.CycLowest = minCycleLength;
            serialisedBase.CycHighest = maxCycleLength;
        }

        internal override Bitmap GetThumbnailInner(int width, int height)
        {
            Bitmap toReturn = new Bitmap(width, height);
            for (int i = 0; i < width; i++)
            {
                // Column i sits at i × 120 / width scale units past MinDwell, so the strip always
                // spans 120 units whatever its width. At width 60, each column moves 2 units.
                Dwell d = new Dwell(false, Dwell.ScaleToDwell(Dwell.DwellToScale(MinDwell.DwellIntegralValue) + i * 120d / width));
                Color toDraw = GetColour(d);
                for (int j = 0; j < height; j++)
                {
                    toReturn.SetPixel(i, j, toDraw);
                }
            }

            //Draw xes over it;
            Graphics g = Graphics.FromImage(toReturn);
            // The text is drawn twice at the origin, first in half-transparent white and then in
            // half-transparent black, in a bold font of em size height × 2 / 3 in integer
            // division. The brushes, fonts and graphics are disposed here because they hold GDI
            // handles.
            Brush b = new SolidBrush(Color.FromArgb(128, Color.White));
            Font regular = new Font(FontFamily.GenericSansSerif, height * 2 / 3);
            Font font = new Font(regular, FontStyle.Bold);
            g.DrawString("???????????????????????????????????????????", font, b, 0, 0);
            b.Dispose();
            b = new SolidBrush(Color.FromArgb(128, Color.Black));
            g.DrawString("???????????????????????????????????????????", font, b, 0, 0);
            b.Dispose();
            font.Dispose();
            regular.Dispose();
            g.Dispose();
            return toReturn;
        }

        internal override Int32 CycleLength
        {
            get
            {
                // The longest of the three cycle lengths, rounded up: 12.3, 40.1 and 7 give 41.
                double maxOfFirstTwo = param1_CycleLength > param2_CycleLength ? param1_CycleLength : param2_CycleLength;
                return (int)Math.Ceiling(param3_CycleLength > maxOfFirstTwo ? param3_CycleLength : maxOfFirstTwo);
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RandomLayerBase)) return false;
            RandomLayerBase rlbToCompare = (RandomLayerBase)obj;

            // Doubles are compared exactly, so a layer made by CloneInner equals its source, while
            // layers whose values were drawn separately almost never match.
            if (rlbToCompare.MinDwell != MinDwell) return false;
            if (rlbToCompare.MaxDwell != MaxDwell) return false;
            if (rlbToCompare.param1_Min != param1_Min) return false;
            if (rlbToCompare.param1_Max != param1_Max) return false;
            if (rlbToCompare.param1_CycleLength != param1_CycleLength) return false;
            if (rlbToCompare.param1_StartCycle != param1_StartCycle) return false;
            if (rlbToCompare.param2_Min != param2_Min) return false;
            if (rlbToCompare.param2_Max != param2_Max) return false;
            if (rlbToCompare.param2_CycleLength != param2_CycleLength) return false;
            if (rlbToCompare.param2_StartCycle != param2_StartCycle) return false;
            if (rlbToCompare.param3_Min != param3_Min) return false;
            if (rlbToCompare.param3_Max != param3_Max) return false;
            if (rlbToCompare.param3_CycleLength != param3_CycleLength) return false;
            if (rlbToCompare.param3_StartCycle != param3_StartCycle) return false;
            if (rlbToCompare.keepCyclesInSync != keepCyclesInSync) return false;
            if (rlbToCompare.param1_LowestAllowed != param1_LowestAllowed) return false;
            if (rlbToCompare.param1_HighestAllowed != param1_HighestAllowed) return false;
            if (rlbToCompare.param2_LowestAllowed != param2_LowestAllowed) return false;
            if (rlbToCompare.param2_HighestAllowed != param2_HighestAllowed) return false;
            if (rlbToCompare.param3_LowestAllowed != param3_LowestAllowed) return false;
            if (rlbToCompare.param3_HighestAllowed != param3_HighestAllowed) return false;
            if (rlbToCompare.minCycleLength != minCycleLength) return false;
            if (rlbToCompare.maxCycleLength != maxCycleLength) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Equal layers share cycle lengths and so the same rounded sum; for example 12.3 +
            // 40.1 + 7 = 59.4, giving 60.
            return (int)Math.Ceiling(this.param3_CycleLength + this.param1_CycleLength + this.param2_CycleLength);
        }

        public override string ToString()
        {
            // Every subclass that does not override this returns the same text.
            return "Random HSL Layer";
        }
    }
}
