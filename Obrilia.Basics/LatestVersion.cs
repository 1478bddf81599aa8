using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Obrilia.Basics
{
	/// <summary>
	/// This class takes as input the URL to a check-for-latest-version text file.  It provides methods to compare its 
	///		current version against the most recent version in the text file.  This class doesn't store any
	///		information persistently; for that, use the Obrilia.Basics.ManageVersionCheck class
	/// </summary>
	public class LatestVersion
	{
		private string[] versionData;

		/// <summary>
		/// The constructor retrieves the latest version information from the check-for-latest-version text file
		///		and constructs the relevant objects from it.  The format of the check-for-latest-version file is
		///		a line for each program that might be compared (almost always, one line) followed by an equal sign, 
		///		and then the version string, like:
		///		Random DLL Project=1.5.0.3
		///	The list of passed-in queries is assigned all at once at the time, so running CompareVersions 
		///		subsequently does nothing but analyze the stored information
		/// </summary>
		/// <param name="url"></param>
		/// <param name="userId"></param>
		public LatestVersion(string url, string userId)
		{
			// Spaces are removed from the product name before it goes into the query; the id and
			// version are appended as they are.
			string fullQuery = url + "?uid=" + userId + "&pid=" + this.CurrentAssemblyName.Replace(" ", "") + "&vid=" + this.CurrentAssemblyVersion;
			try
			{
				string webPageText = WebAccessHelper.GetWebPage(fullQuery, true, false);
				// Empty lines are dropped. Any failure leaves an empty list, so later lookups
				// return NotFound or an empty string.
				versionData = webPageText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			}
			catch (Exception)
			{
				versionData = new string[0];
			}
		}

		/// <summary>
		/// Group 1 is greedy, so it takes everything up to the last '=' that is followed by four
		/// dotted numbers.
		/// </summary>
		private Regex getVersionData = new Regex(@"([\s\S]*)=(\d*)\.(\d*)\.(\d*)\.(\d*)");


		/// <summary>
		/// Method checks to see if the passed-in version string is the same or older than the most
		///		recent version in the text file.  If there isn't a record for the passed-in application,
		///		it returns LatestVersionResults.NotFound
		/// </summary>
		/// <param name="application"></param>
		/// <param name="major"></param>
		/// <param name="minor"></param>
		/// <param name="build"></param>
		/// <param name="revision"></param>
		/// <returns>LatestVersionResults.Equal if the passed-in version matches the returned version</returns>
		/// <returns>LatestVersionResults.Greater if the passed-in version is newer than the returned version</returns>
		/// <returns>LatestVersionResults.Less if the passed-in version is older than the returned version</returns>
		/// <returns>LatestVersionResults.NotFound if there is no version information about the passed-in application</returns>
		public LatestVersionResults CompareVersions(string application, int major, int minor, int build, int revision)
		{
			foreach (string s in versionData)
			{
				// Only the first line whose name matches exactly, case-sensitively, is used.
				Match m = getVersionData.Match(s);
				if (m.Success && m.Groups[1].Value == application)
				{
					int M = int.Parse(m.Groups[2].Value);
					int m2 = int.Parse(m.Groups[3].Value);
					int b = int.Parse(m.Groups[4].Value);
					int r = int.Parse(m.Groups[5].Value);
					if (M > major) return LatestVersionResults.Greater;
					if (M < major) return LatestVersionResults.Less;
					if (m2 > minor) return LatestVersionResults.Greater;
					if (m2 < minor) return LatestVersionResults.Less;
					if (b > build) return LatestVersionResults.Greater;
					if (b < build) return LatestVersionResults.Less;
					if (r > revision) return LatestVersionResults.Greater;
					if (r < revision) return LatestVersionResults.Less;
					return LatestVersionResults.Equal;
				}
			}
			return LatestVersionResults.NotFound;
		}

		/// <summary>
		/// Returns a descriptive string explaining the current status as regards known version information
		/// </summary>
		/// <returns></returns>
		public string GetStatus()
		{
			string appName = CurrentAssemblyName;
			string liveVersion = GetLiveVersion();
			// With no matching line, the status is an empty string rather than a message.
			if (liveVersion == "") return "";
			return "Most recent version of " + appName + " is " + liveVersion + "\r\n\t(You are currently running " + CurrentAssemblyVersion + ")";
		}

		public string GetLiveVersion()
		{
			string appName = CurrentAssemblyName;
			foreach (string s in versionData)
			{
				Match m = getVersionData.Match(s);
				if (m.Success && m.Groups[1].Value == appName)
				{
					return m.Groups[2].Value + "." + m.Groups[3].Value + "." + m.Groups[4].Value + "." + m.Groups[5].Value;
				}
			}
			return "";
		}

		/// <summary>
		/// Top level method for comparing version information
		/// </summary>
		/// <param name="application"></param>
		/// <param name="versionString"></param>
		/// <returns></returns>
		public LatestVersionResults CompareVersions(string application, string versionString)
		{
			// The pattern is unanchored, so text around the four numbers is ignored.
			Regex testVersionString = new Regex(@"(\d*)\.(\d*)\.(\d*)\.(\d*)");
			Match m = testVersionString.Match(versionString);
			if (!m.Success) return LatestVersionResults.NotParsed;
			return CompareVersions(application, int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value));
		}		

		/// <summary>
		/// Top level method for testing against the current data
		/// </summary>
		/// <returns></returns>
		public LatestVersionResults CompareVersions()
		{
			// Without a product attribute the name is empty, and no comparison is tried.
			if (CurrentAssemblyName == "") return LatestVersionResults.NotParsed;
			return CompareVersions(CurrentAssemblyName, CurrentAssemblyVersion);
		}

		#region Utility Functions

		// Returns the product name of the entry assembly
		private string CurrentAssemblyName
		{
			// Reads the entry assembly, so the result names the host program, not this library.
			get 
			{
				string exeName = "";
				// Get all Product attributes on this assembly
				object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				// If there is at least one Product attribute
				if (attributes.Length > 0)
				{
					// Select the first one
					AssemblyProductAttribute titleAttribute = (AssemblyProductAttribute)attributes[0];
					// If it is not an empty string, return it
					if (titleAttribute.Product != "")
						exeName = titleAttribute.Product;
				}			
				return exeName;
			}
		}

		/// <summary>
		/// Gets the version of the running assembly
		/// </summary>
		public string CurrentAssemblyVersion
		{
			get
			{
				return Assembly.GetEntryAssembly().GetName().Version.ToString();
			}
		}
		#endregion
	}
}
