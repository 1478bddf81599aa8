using System;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class MathExtension
	{
		/// <summary>
		/// Round a value to a certain number of significant figures
		/// </summary>
		/// <param name="value">the value to round</param>
		/// <param name="sigdigits">the number of sig figs to round to</param>
		/// <returns>a rounded value, like 123.45 rounded to 2 sig figs is 120</returns>
		public static double RoundToSigFigs(this double value, int sigdigits)
		{
			if (value == 0)
				return value; // can't round zero, works in all cases
			
			bool isNegative = (value < 0);
			// Works on the absolute value because Log10 of a negative number is NaN.
			if (isNegative) value = -value;

			// Order of magnitude of the value; |value| < 1 gives a negative magnitude
			double mag = Math.Log10(value);

			// Shift the needed digits next to the decimal point, round, and shift back
			double factor = Math.Pow(10, Math.Floor(mag) - sigdigits + 1);
			// E.g. 123.45 to 2 figures: mag is 2.09, factor is 10^(2-2+1) = 10, and 12.345 rounds
			// to 12, giving 120.
			double roundedValue = Math.Round(value / factor) * factor;

			if (isNegative) {
				roundedValue = -roundedValue;
			}
			return roundedValue;
		}
	}
}
