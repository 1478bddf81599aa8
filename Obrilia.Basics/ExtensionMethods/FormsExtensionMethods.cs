/*
 * Hides the image and check margins of a menu item's drop-down menu, and offers a plain static
 * wrapper that does the same for callers not using extension-method syntax.
 */
using System.Windows.Forms;

namespace Obrilia.Basics.ExtensionMethods
{
	public static class FormsExtensionMethods
	{
		public static void HideMenuMargin(this ToolStripMenuItem menuItem)
		{
			// http://www.codeproject.com/KB/cpp/ExampleMenu.aspx?msg=2894848
			((ToolStripDropDownMenu)menuItem.DropDown).ShowImageMargin = false;
			((ToolStripDropDownMenu)menuItem.DropDown).ShowCheckMargin = false;
		}

		public static void HideMenuMargin_nonExtended(ToolStripMenuItem menuItem)
		{
			menuItem.HideMenuMargin();
		}
	}
}
