using System;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;

namespace Obrilia.Mandel.Serialize {
    #region Serialization Classes

    #region Boringness - Exception and (De)serialiser classes

    /// <summary>
    /// Any member of this class is able to act as a serialiser of a MandelbrotExplorerObject.
    /// </summary>
    abstract class MandelbrotExplorerSerializer {

        /// <summary>
        /// Writes out the specified MandelbrotExplorerObject to the file specified.
        /// </summary>
        /// <param name="filename">The name of the file (including the full path) to be saved.</param>
        /// <param name="fileToWrite">The MandelbrotExplorerObject to be saved.</param>
        public abstract void Save(String filename, MandelbrotExplorerFile fileToWrite);

        /// <summary>
        /// Reads the specified file into a MandelbrotExplorerObject and returns it
        /// </summary>
        /// <param name="filename">The filename (including the full path) of the file to read</param>
        /// <returns>A new MandelbrotExplorerObject, constructed from the data read in from the file</returns>
        public static MandelbrotExplorerFile ReadFromFile(String filename) {
            MandelbrotExplorerFile outputFile = null;
            // The extension is compared without regard to case, so ".MBX" and ".mbx" both select
            // the XML reader.
            if (String.Compare(Path.GetExtension(filename), MandelbrotExplorerFile.FILE_EXTENSION, true) == 0) {
                outputFile = MandelbrotExplorerFile_XML.ReadFromFile(filename);
            }
            else if (String.Compare(Path.GetExtension(filename), Properties.Resources.FileExt_LegacyRegion, true) == 0 || String.Compare(Path.GetExtension(filename), Properties.Resources.FileExt_LegacyColour, true) == 0) {
                outputFile = Obrilia.Mandel.Serialize.Legacy.LegacySerializer.ReadFromFile(filename);
            }
            else {
                throw new ArgumentException("File type not recognised");
            }
            return outputFile;
        }
    }


    /// <summary>
    /// Message puts the category description in front of the detail text, so callers can show
    /// Message as it stands.
    /// </summary>
    public class SerialisationException : Exception {
        private SerialisationExceptionCategory category;

        public SerialisationException(SerialisationExceptionCategory category, String description) : base(description) {
            this.category = category;
        }

        public override String Message {
            // For example, the InvalidData category with "bad value" gives "The file contains
            // invalid data.  bad value". The description already ends in a space, so a double
            // space results.
            get { return category.Description + " " + base.Message; }
        }
    }

    /// <summary>
    /// Categories are fixed instances compared by reference; the protected constructor keeps other
    /// code in this assembly from creating new ones.
    /// </summary>
    public class SerialisationExceptionCategory {
        public static readonly SerialisationExceptionCategory
            XMLError = new SerialisationExceptionCategory("An XML error occurred. "),
            FileFormatUnknown = new SerialisationExceptionCategory("Unknown file type. "),
            UnknownFractal = new SerialisationExceptionCategory("Unknown fractal type. "),
            InvalidData = new SerialisationExceptionCategory("The file contains invalid data. "),
            FileIOProblem = new SerialisationExceptionCategory("A File IO error occurred. "),
            MissingData = new SerialisationExceptionCategory(""),
            IncorrectVersion = new SerialisationExceptionCategory("The file was written by an incompatible version of Mandelbrot Explorer. "),
            IllegalFileType = new SerialisationExceptionCategory(""),
            NotImplementedYet = new SerialisationExceptionCategory("This is not implemented yet. "),
            InvalidRawDataForm = new SerialisationExceptionCategory("The raw data cannot be used. ");

        public readonly String Description;

        protected SerialisationExceptionCategory(String description) {
            Description = description;
        }
    }

    #endregion

    #region Object Model - class definitions

    /// <summary>
    /// Models the dwell iteration count returned by a single iteration of a single point when testing whther it forms part of a given fractal. This
    /// is a polymorphic class to allow improvements in dwell data resolution over successive versions of Mandelbrot Explorer. Note to OTHER
    /// PROGRAMMERS - if you create your own Dwell model, these should be small (4 bytes) - consider using an integral iteration count with a fraction-
    /// alised amount if you need better resolution
    /// </summary>
    [XmlInclude(typeof(Dwells.Dwell32))]
    public partial interface SerialisedDwell {
    }
    #endregion

    /// <summary>
    /// Contains objects deserialised from an XML .mbx file, representing the stored data.
    /// </summary>
    class DeserialisedFile {
        protected DeserialisedFile() { }

        /// <summary>
        /// Every section is optional and a null section is skipped. Raw data is the exception: when
        /// it is present, its format marker must be present too.
        /// </summary>
        internal DeserialisedFile(MandelbrotExplorerFile incomingFile) {
            if (incomingFile.FractalRegion != null) {
                if (incomingFile.FractalRegion.Fractal != null) {
                    Fractal = incomingFile.FractalRegion.Fractal.GetFractal();
                }
                if (incomingFile.FractalRegion.Quadrilateral != null) {
                    Quadrilateral = incomingFile.FractalRegion.Quadrilateral.GetQuadrilateral();
                }
            }

            if (incomingFile.ColourScheme != null) {
                ColourMap = incomingFile.ColourScheme.GetColourMap();
            }

            if (incomingFile.RawData != null) {
                String format = incomingFile.RawDataFormat;
                if (format == null) {
                    throw new SerialisationException(SerialisationExceptionCategory.MissingData, "The specified raw data file did not contain a marker to identify the format of the raw data");
                }
                // The format name picks the decoder, so the marker has to match a name that
                // DwellSerialiser knows.
                DwellSerialiser serialiser = DwellSerialiser.GetSerialiserByName(format);
                RawData = serialiser.Deserialize(incomingFile.RawData);
            }
        }


        protected internal Obrilia.Mandel.Engine.UserFractal Fractal { get; protected set; }
        protected internal Obrilia.Mandel.Engine.Quadrilateral Quadrilateral { get; protected set; }
        protected internal Obrilia.Mandel.Engine.ColourMaps.LayeredColourMap ColourMap { get; protected set; }
        protected internal Obrilia.Mandel.Engine.Dwell[,] RawData { get; protected set; }

        /// <summary>
        /// Either part alone counts as a defined region; callers cannot assume both are set.
        /// </summary>
        internal bool FractalRegionDefined { get { return (Fractal != null || Quadrilateral != null); } }
        internal bool ColourMapDefined { get { return ColourMap != null; } }

    }

    #endregion
}
