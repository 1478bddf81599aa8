/*
 * Joins the ToString forms of an ArrayList's items into one comma-separated string.
 */
using System.Collections;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class CollectionsExtensionMethods 
	{
		public static string GetCSV(this ArrayList al)
		{
			string returnValue = "";
			foreach (object o in al)
			{
				// An empty list yields an empty string.
				if (returnValue != "") returnValue += ", ";
				returnValue += o.ToString();
			}
			return returnValue;
		}
	}
}
