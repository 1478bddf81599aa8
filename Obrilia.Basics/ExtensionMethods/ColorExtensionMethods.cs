/*
 * Builds a Color from a known color name through Color.FromName.
 */
using System.Drawing;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class ColorExtensionMethods
	{
		public static Color FromString(string colorName)
		{
			return Color.FromName(colorName);
		}
	}
}
