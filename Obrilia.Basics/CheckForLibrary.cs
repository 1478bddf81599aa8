namespace Obrilia.Basics
{
    // This class's purpose is to allow checking to see if the Obrilia.Basics library is included in a solution as an embedded project
    //  or as a DLL.  Checking for the existance of a property is much easier than checking to see if a graph 
    //  object implements an interface.
	public class CheckForLibrary
	{
		public CheckForLibrary() { }

		/// <summary>
		/// Always returns 1; callers only test that the property exists, so the value itself
		/// carries no meaning.
		/// </summary>
		public static int TestExistance
		{
			get
			{
				return 1;
			}
		}
	}
}
