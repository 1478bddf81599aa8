using System;

namespace Obrilia.Mandel.Serialize
{
    /// <summary>
    /// Describes a file to be opened or saved, and which parts of it are to be included.
    /// </summary>
    class FileOpenArgs
    {
        internal String Filename { get; private set; }
        internal bool IncludeParameters { get; private set; }
        internal bool IncludeColourScheme { get; private set; }
        internal bool IncludeRawData { get; private set; }
        /// <summary>
        /// Kept separate from the section flags, since it is another output form rather than a
        /// section.
        /// </summary>
        internal bool SaveCSV { get; private set; }

        internal FileOpenArgs(String filename, bool includeParameters, bool includeColourScheme, bool includeRawData, bool saveCSV)
        {
            Filename = filename;
            IncludeParameters = includeParameters;
            IncludeColourScheme = includeColourScheme;
            IncludeRawData = includeRawData;
            SaveCSV = saveCSV;
        }
    }
}
