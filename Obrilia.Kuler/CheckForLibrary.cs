/*
 * Exposes a static property that always returns 1.
 */
namespace Obrilia.Kuler
{
	public class CheckForLibrary
	{
		public static int TestExistance
        {
            get { return 1; }
        }
	}

}
