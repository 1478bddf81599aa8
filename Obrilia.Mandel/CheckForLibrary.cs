namespace Obrilia.Mandel
{
	/// <summary>
	/// Test for the presence of Obrilia.Basics.dll
	/// </summary>
	/// <remarks>
	/// We do this here because the target app will throw an exception on startup if Obrilia.Basics isn't present.
	/// We don't want that. We want to check on the fly and handle elegantly.
	/// </remarks>
	public class CheckForLibrary
	{
		/// <summary>
		/// Reading this property touches Basics, so it fails here, not at startup, when the library
		/// is absent.
		/// </summary>
		public static int TestExistance
		{
			// The int comes straight from Basics.CheckForLibrary unchanged.
			get { return Basics.CheckForLibrary.TestExistance; }
		}
	}
}
