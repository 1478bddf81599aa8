using System;
using System.IO;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.UserFractals;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using System.Xml.Serialization;

namespace Obrilia.Mandel.Serialize {
    /// <summary>
    /// Models an entire saved file. Includes classes describing the colour scheme and fractal region, plus
    /// dwell iteration data specifying how the saved fractal was drawn. Not all of these elements need to be
    /// present in a valid file.
    /// </summary>
    [Serializable]
    public class MandelbrotExplorerFile {

        /// <summary>
        /// The standard extension for a file being saved by MandelbrotExplorer. This is a normal text (XML) file.
        /// </summary>
        public static String FILE_EXTENSION = ".mbx";

        /// <summary>
        /// The standard extension for a file being saved by MandelbrotExplorer, where the raw dwell iteration data
        /// is encoded rather than being plain ASCII text.
        /// </summary>
        public static String BIN_FILE_EXTENSION = ".mbxd";

        /// <summary>
        /// The required format (i.e. MIME type) of the raw dwell data
        /// </summary>
        [XmlElement]
        public String RawDataFormat;

        /// <summary>
        /// The raw dwell data (in MIME format) used to draw the fractal
        /// </summary>
        [XmlElement]
        public String RawData;

        /// <summary>
        /// [OPTIONAL] Stores the definition of the fractal that was saved
        /// </summary>
        [XmlElement]
        public FractalRegion FractalRegion;

        /// <summary>
        /// [OPTIONAL] Stores the colour scheme that was saved
        /// </summary>
        [XmlElement]
        public ColourLayerList ColourScheme;

        /// <summary>
        /// [OPTIONAL] The version of Mandelbrot Explorer that wrote the raw data
        /// </summary>
        [XmlElement]
        public String GeneratingVersion;

        private static XmlSerializer ser = new XmlSerializer(typeof(MandelbrotExplorerFile));

        /// <summary>
        /// Writes this file as XML, replacing any file of that name
        /// </summary>
        public void SaveToFile(String filename) {
            lock (ser) {
                using (FileStream myFile = new FileStream(filename, FileMode.Create)) {
                    ser.Serialize(myFile, this);
                }
            }
        }

        /// <summary>
        /// Reads a file written by SaveToFile; a file that is not of that form gives a
        /// SerialisationException, as the legacy readers do.
        /// </summary>
        public static MandelbrotExplorerFile LoadFromFile(String filename) {
            lock (ser) {
                using (FileStream myFile = new FileStream(filename, FileMode.Open)) {
                    try {
                        return (MandelbrotExplorerFile)ser.Deserialize(myFile);
                    }
                    catch (InvalidOperationException e) {
                        throw new SerialisationException(SerialisationExceptionCategory.XMLError, e.Message + " More precisely the following error was returned whilst loading the XML\r\n\r\n\t\t" + (e.InnerException == null ? "" : e.InnerException.Message));
                    }
                }
            }
        }
    }

    /// <summary>
    /// The XML serialiser of MandelbrotExplorerFile, for MandelbrotExplorerSerializer
    /// </summary>
    class MandelbrotExplorerFile_XML : MandelbrotExplorerSerializer {
        public override void Save(String filename, MandelbrotExplorerFile fileToWrite) {
            fileToWrite.SaveToFile(filename);
        }

        public static new MandelbrotExplorerFile ReadFromFile(String filename) {
            return MandelbrotExplorerFile.LoadFromFile(filename);
        }
    }
}
