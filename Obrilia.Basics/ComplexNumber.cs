/*
 * Represents a complex number as two doubles that only the constructor sets, with addition,
 * multiplication, modulus, formatting and exact equality built on those two parts.
 */
using System;

namespace Obrilia.Basics
{
	public struct ComplexNumber
	{
		#region Fields and Constructors

		private double real;
		private double imaginary;

		public ComplexNumber(double real, double imaginary)
		{
			this.real = real;
			this.imaginary = imaginary;
		}
				
		#endregion

		#region Operators
		public static ComplexNumber operator +(ComplexNumber c1, ComplexNumber c2)
		{
			return new ComplexNumber(c1.real + c2.real, c1.imaginary + c2.imaginary);
		}

		/// <summary>
		/// (a+bi)(c+di) = (ac-bd) + (ad+bc)i; e.g. (1+2i)(3+4i) gives -5+10i.
		/// </summary>
		public static ComplexNumber operator *(ComplexNumber c1, ComplexNumber c2)
		{
			return new ComplexNumber(
				(c1.real * c2.real) - (c1.imaginary * c2.imaginary),
				(c1.real * c2.imaginary) + (c2.real * c1.imaginary)
				);
		}

		#endregion

		#region Static Properties

		/// <summary>
		/// Builds a new value on each call, equal to default(ComplexNumber).
		/// </summary>
		public static ComplexNumber Zero
		{
			get
			{
				return new ComplexNumber(0.0,0.0);
			}
		}

		#endregion

		#region Properties
		
		public double Real
		{
			get
			{
				return real;
			}
		}

		public double Imaginary
		{
			get
			{
				return imaginary;
			}
		}

		public double Modulus
		{
			get
			{
				// For example, 3+4i gives 5; very large parts can overflow when squared.
				return Math.Sqrt(real*real+imaginary*imaginary);
			}
		}

		#endregion

		#region ToString Overloads

		public override string ToString()
		{
			// The sign is written apart from the magnitude, so 3 and -2 print as "3 - 2i" rather
			// than "3 + -2i".
			return string.Format("{0} {2}{1}i", real, Math.Abs(imaginary),
				(Math.Sign(imaginary) < 0 ? "- " : "+ "));
		}

		/// <summary>
		/// i is the count of decimal places; Math.Round throws outside 0..15 and rounds halves to
		/// even, so 2.5 with 0 places prints 2.
		/// </summary>
		public string ToString(int i)
		{
			return string.Format("{0} {2}{1}i", Math.Round(real,i), Math.Round(Math.Abs(imaginary),i),
				(Math.Sign(imaginary) < 0 ? "- " : "+ "));
		}

		#endregion

		#region Object Overloads

		public override bool Equals(object o)
		{
			// Exact double comparison; values that differ only by rounding are not equal.
			return (o is ComplexNumber) && (((ComplexNumber) o).real==real) && (((ComplexNumber) o).imaginary == imaginary);
		}

		/// <summary>
		/// Truncates the product of the parts, so 2+3i and 3+2i both hash to 6, and any value with
		/// a zero part hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			return (int) (real * imaginary);
		}

		#endregion

	}
}
