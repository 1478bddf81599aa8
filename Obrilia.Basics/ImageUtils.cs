using System.Drawing;
using System.Drawing.Drawing2D;

namespace Obrilia.Basics
{
	public class ImageUtils
	{
		/// <summary>
		/// Take a passed in image and crop it to match the entirety of the passed-in size
		/// </summary>
		/// <param name="input"></param>
		/// <param name="Width"></param>
		/// <param name="Height"></param>
		/// <returns></returns>
		public static Image Crop(Image input, int Width, int Height)
		{
			int cropX = 0;
			int cropY = 0;
			// The larger ratio scales the image to cover the whole target. The other axis
			// overflows and is centred by a negative offset. E.g. 400x200 into 100x100 gives
			// ratios 0.25 and 0.5, scale 0.5, drawn 200x100 at x = -50.
			float aspectRatioImage = (float)Width / (float)input.Width;
			float aspectRatioMap = (float)Height / (float)input.Height;
			float scaleFactor = 0.0f;
			if (aspectRatioMap < aspectRatioImage)
			{
				scaleFactor = aspectRatioImage;
				cropY = (int)((Height - input.Height * scaleFactor) / 2);
			}
			else
			{
				scaleFactor = aspectRatioMap;
				cropX = (int)((Width - input.Width * scaleFactor) / 2);
			}

			Bitmap newImg = new Bitmap(Width, Height);
			Graphics g = Graphics.FromImage(newImg);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.DrawImage(input, new Rectangle(cropX, cropY, 
				(int)(input.Width * scaleFactor),
				(int)(input.Height * scaleFactor)),
				new Rectangle(0,0,input.Width,input.Height),GraphicsUnit.Pixel);
			g.Dispose();
			return newImg;
		}
	}
}
