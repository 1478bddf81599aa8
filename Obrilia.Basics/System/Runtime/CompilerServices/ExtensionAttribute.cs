using System;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// This class because .net 2.0 doesn't have an extension attribute but .net 3.5 expects one
	/// obsolete: http://stackoverflow.com/questions/2942399/cant-find-system-runtime-compilerservices-namespace-on-mac-mono-development-magi
	/// </summary>
	class ExtensionAttribute : Attribute
	{
		/// <summary>
		/// The compiler applies this attribute to extension methods with no arguments, so only a
		/// parameterless constructor is needed.
		/// </summary>
		public ExtensionAttribute()
		{
		}
	}
}
