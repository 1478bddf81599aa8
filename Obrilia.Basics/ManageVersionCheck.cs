using System;

namespace Obrilia.Basics
{
	/// <summary>
	/// This class is responsible for managing the version checking for a program.  In concert with
	///		LatestVersion.cs, it checks to see if there's a new version of the program, subject to
	///		the user's instructions on how frequently to check.  It has access to the most recent
	///		version number in the program settings, so it can compare to make sure it doesn't tell
	///		the user about a version update if she's already been notified of it
	/// </summary>
	public class ManageVersionCheck
	{
		IVersionCheckSettings settings;
		string checkUrl;
		LatestVersion latestVersion;

		public ManageVersionCheck(IVersionCheckSettings settings)
		{
			this.settings = settings;
			// Makes sure an id is stored before any check; the return value is not needed here.
			GetUserId(settings);
			this.checkUrl = settings.VersionCheckURL;
		}
		
		/// <summary>
		/// Returns a stored user ID, which may be stored as a user setting; if no user ID exists, generates a new
		///		one
		/// </summary>
		/// <param name="applicationSettings"></param>
		/// <returns></returns>
		public static string GetUserId(IVersionCheckSettings applicationSettings)
		{
			if (applicationSettings.UserId == "")
			{
				applicationSettings.UserId = GenerateUserId(20);
			}
			return applicationSettings.UserId;
		}
		
		/// <summary>
		/// If there isn't a UserID saved locally, then the check for the latest version generates a new
		///		unique user ID and stores it as an anonymous setting.  The user ID is a random string
		///		of 20 characters
		/// </summary>
		/// <param name="numChars"></param>
		/// <returns></returns>
		private static string GenerateUserId(int numChars)
		{
		    string str = ""; 
			Random random = new Random();            
		    for (int i = 0; i < numChars; i++)
		    {
				// Each character is a capital letter from A to Y: the floor of a value below 25,
				// plus 65.
				str += Char.ConvertFromUtf32((int)Math.Floor(random.NextDouble() * 25) + 65);                                               
            }
		    return str;
		}
				
		/// <summary>
		/// Top level public function indicates whether there's a newer version the user hasn't been told about.
		///		The check is only done if the last successful check is older than the passed-in maximum age.
		/// </summary>
		/// <param name="maximumAge"></param>
		/// <returns></returns>
		public bool CheckIfNecessary(TimeSpan maximumAge)
		{
			// Checks only when the last successful check is older than maximumAge. A failed check
			// leaves the time unchanged, so the next call tries again.
			if (settings.LastSuccessfulCheck < DateTime.Now - maximumAge)
			{
				// The download happens once per instance; later calls reuse the fetched data.
				if (latestVersion == null) latestVersion = new LatestVersion(checkUrl, settings.UserId);
				LatestVersionResults result = latestVersion.CompareVersions();
				if (result == LatestVersionResults.Greater || result == LatestVersionResults.Less ||
					result == LatestVersionResults.Equal)
				{
					// Any of these results indicates that we've done a successful check,
					//		no reason it has to have been a new version, as long as we did a successful
					//		comparison.
					settings.LastSuccessfulCheck = DateTime.Now;
				}
				// True only for a newer listed version the user has not already been told about
				// through SuppressFurtherChecks.
				return (result == LatestVersionResults.Greater) && (latestVersion.GetLiveVersion() != settings.LastVersionString);
			}
			return false;
		}

		/// <summary>
		/// Simple public function to get the status message
		/// </summary>
		/// <returns></returns>
		public string GetStatusMessage()
		{
			// Needs an earlier CheckIfNecessary call that fetched the data; until then
			// latestVersion is null.
			return latestVersion.GetStatus();
		}

		/// <summary>
		/// Stores the most recent version of the program with which the user has been notified for future
		///		comparison.  This might be used both as a tactic to avoid annoying the user with repeated
		///		notificatoin windows while running the old version, as well as a timeout for the next notification
		///		if the user explicitly says "don't remind me until the next version."
		/// </summary>
		public void SuppressFurtherChecks()
		{
			settings.LastVersionString = latestVersion.GetLiveVersion();
		}
	}
}
