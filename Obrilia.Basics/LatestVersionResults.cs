namespace Obrilia.Basics
{
	/// <summary>
	/// Outcome of comparing a version against the latest version list (see LatestVersion)
	/// </summary>
	public enum LatestVersionResults
	{
		/// <summary>
		/// The listed version is newer than the one compared
		/// </summary>
		Greater,
		/// <summary>
		/// The listed version is older than the one compared
		/// </summary>
		Less,
		Equal,
		/// <summary>
		/// The list holds no line for the application
		/// </summary>
		NotFound,
		/// <summary>
		/// The version compared could not be read
		/// </summary>
		NotParsed
	}
}
