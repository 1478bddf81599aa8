using System;

namespace Obrilia.Basics
{
	/// <summary>
	/// The stored settings that ManageVersionCheck reads and writes; the program using the library
	///		hands in its own implementation (usually its user settings)
	/// </summary>
	public interface IVersionCheckSettings
	{
		string UserId { get; set; }
		string VersionCheckURL { get; }
		DateTime LastSuccessfulCheck { get; set; }
		string LastVersionString { get; set; }
	}
}
