using System.Drawing;

namespace Obrilia.Basics
{
	public class HSLColor
	{
		#region Fields

		private double hue;
		private double sat;
		private double lum;

		private double red;
		private double green;
		private double blue;

		#endregion

		#region Constructor and setup

		/// <summary>
		/// Constructor takes Hue, Saturation and Luminance values, after correcting them such that
		///		the hue wrapps at 360, and the other values are fractions between 0 and 1.  The
		///		underlying implementation is described at:
		///		http://en.wikipedia.org/wiki/HSL_and_HSV
		/// </summary>
		/// <param name="hue"></param>
		/// <param name="sat"></param>
		/// <param name="lum"></param>
		public HSLColor(double hue, double sat, double lum)
		{
			this.hue = (360.0-hue) / 360.0;			
			if (sat > 1.0) sat /= 100.0;
			if (lum > 1.0) lum /= 100.0;
			this.sat = sat;
			this.lum = lum;
			setup();
		}

		private void setup()
		{
			// Zero saturation is a grey: all three channels are lum scaled to 0..255, e.g. lum 0.5
			// gives 127.5.
			if (sat == 0.0)
			{
				red = lum * 255.0;
				green = lum * 255.0;
				blue = lum * 255.0;
				return;
			}
			
			double var_1;
			
			if (lum < 0.5)
				var_1 = lum * (1 + sat);
			else
				var_1 = ( lum + sat ) - ( sat * lum );
			
			double var_2 = 2 * lum - var_1;
			// Red, blue and green sample the hue at offsets of +1/3, 0 and -1/3 of a turn.
			red = 255.0 * ( Hue_2_RGB( var_2, var_1, hue + ( 1.0/3.0) ) );
			blue = 255.0 * ( Hue_2_RGB( var_2, var_1, hue ) );
			green = 255.0 * ( Hue_2_RGB( var_2, var_1, hue - ( 1.0/3.0) ) );
		}

		private double Hue_2_RGB( double v1, double v2, double vH )
		{
			// Wraps vH into 0..1 once only; a value more than one turn outside that range stays
			// outside it.
			if ( vH < 0.0 ) vH += 1.0;
			if ( vH > 1.0 ) vH -= 1.0;
			if ( ( 6.0 * vH ) < 1.0 ) return ( v1 + ( v2 - v1 ) * 6.0 * vH );
			if ( ( 2.0 * vH ) < 1.0 ) return ( v2 );
			if ( ( 3.0 * vH ) < 2.0 ) return ( v1 + ( v2 - v1 ) * ( (2.0/3.0) - vH ) * 6.0 );
			return ( v1 );
		}

		#endregion

		#region Properties
		public double Red
		{
			get
			{
				return this.red;
			}
		}

		public double Green
		{
			get
			{
				return this.green;
			}
		}

		public double Blue
		{
			get
			{
				return this.blue;
			}
		}
		#endregion

		#region Utility Functions

		public Color getColor()
		{
			// The casts truncate, so 127.5 becomes 127; FromArgb throws if a channel falls outside
			// 0..255.
			return Color.FromArgb((int)Red, (int)Green, (int)Blue);
		}
		#endregion

	}
}
