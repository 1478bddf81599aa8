using System;
using System.IO;
using System.Xml.Serialization;
using Obrilia.Mandel.Serialize;
using Obrilia.Mandel.Engine;

using Obrilia.Mandel.Serialize.Fractals;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine.UserFractals;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.Engine.ColourMaps;

namespace Obrilia.Mandel.Serialize.Legacy {
    /// <summary>
    /// An FRC file holds only a colour scheme, so the fractal, region and raw data stay null.
    /// </summary>
    class DeserialisedFRC : DeserialisedFile {
        internal DeserialisedFRC(FRCFile file) {
            ColourMap = file.GetColourMap();
        }
    }
    // Fractal taken from a pre-saved file - just enough information to allow relatively accurate recalculation
    // of a fractal has been saved. Such reconstructions are likely to be close, but not identical.
    class DeserialisedFRR : DeserialisedFile {
        /// <summary>
        /// The legacy format saved no dwell settings, so Legacy auto-dwell, an anti-alias of 1 and
        /// no smoothing are assumed. This is why rebuilt images may differ slightly from the
        /// originals.
        /// </summary>
        internal DeserialisedFRR(FRRFile file) {
            UserFractal fractal;
            if (!file.isJulia) {
                fractal = new Mandelbrot(AutoDwellSettings.Legacy, 1, false);
            }
            else {
                fractal = new Julia(file.juliaX, file.juliaY, AutoDwellSettings.Legacy, false);
            }
            Fractal = fractal;
            // blockSize is read from the file but dropped here.
            Quadrilateral = new Obrilia.Mandel.Engine.Quadrilateral(file.xMin, file.xMax, file.yMin, file.yMax, file.res);
        }
    }

    /// <summary>
    /// Models the FRR (fractal region container) XML file saved by MandelbrotExplorer v.1.0; adapted from the FRRFile class.
    /// </summary>
    [Serializable()]
    [XmlRoot("MandelbrotQuad")]
    public class FRRFile {
        [XmlElement]
        public double xMin;
        [XmlElement]
        public double xMax;
        [XmlElement]
        public double yMin;
        [XmlElement]
        public double yMax;
        [XmlElement]
        public int res;
        [XmlElement]
        public int blockSize;
        [XmlElement]
        public bool isJulia;
        [XmlElement]
        public double juliaX;
        [XmlElement]
        public double juliaY;

        /// <summary>
        /// One XmlSerializer per type, since building one is costly. Access is locked because loads
        /// may run on several threads.
        /// </summary>
        private static XmlSerializer ser = new XmlSerializer(typeof(FRRFile));

        /// <summary>
        /// Loads an instance of the object from the disk-based file with a given filename
        /// </summary>
        /// <param name="filename">The full path of the filename to be read</param>
        /// <returns>The populated MandelbrotQuad object</returns>
        static public FRRFile LoadFromFile(string filename) {
            FRRFile output;
            lock (ser) {
                // FileMode.Open throws FileNotFoundException or IOException, which are not wrapped
                // and pass straight to the caller.
                FileStream myFile = new FileStream(filename, System.IO.FileMode.Open);
                try {
                    output = (FRRFile)ser.Deserialize(myFile);
                }
                catch (System.InvalidOperationException e) {
                    // The XmlSerializer places the parse detail in InnerException, so it is added
                    // to the message.
                    throw new SerialisationException(SerialisationExceptionCategory.XMLError, e.Message + " More precisely the following error was returned whilst loading the XML\r\n\r\n\t\t" + e.InnerException.Message);
                }
                finally {
                    myFile.Close(); myFile.Dispose();
                }
            }
            return output;
        }

    }

    [XmlRoot("ColorBand")]
    public class FRCColorBand {
        /// <summary>
        /// Attribute names must match the legacy XML exactly, including the abbreviations.
        /// </summary>
        [XmlAttribute("minDw")]
        public int MinDwell;

        [XmlAttribute("maxDw")]
        public int MaxDwell;

        /// <summary>
        /// Colours are hexadecimal ARGB strings, parsed later with Int32.Parse.
        /// </summary>
        [XmlAttribute("minCo")]
        public string MinColour;

        [XmlAttribute("maxCo")]
        public string MaxColour;
    }

    /// <summary>
    /// Models the FRC (colour scheme) XML file saved by MandelbrotExplorer v.1.0; adapted from the FRCFile class.
    /// </summary>    
    [XmlRoot("MandelbrotColor")]
    public class FRCFile {
        [XmlElement("colorBand")]
        public FRCColorBand[] ColorBands;

        /// <summary>
        /// Shared across both load paths and guarded by the same lock.
        /// </summary>
        private static XmlSerializer ser = new XmlSerializer(typeof(FRCFile));


        /// <summary>
        /// Creates a valid FRCFile class from a raw XML file specification (as a byte array)
        /// </summary>
        /// <param name="resourceFile">The raw XML file, read as bytes</param>
        /// <returns>A new instance of the FRCFile class which is populated with the supplied data</returns>
        static public FRCFile LoadFromResource(Byte[] resourceFile) {
            FRCFile output;
            lock (ser) {
                MemoryStream mem = new MemoryStream(resourceFile);
                try {
                    output = (FRCFile)ser.Deserialize(mem);
                }
                catch (System.InvalidOperationException e) {
                    throw new SerialisationException(SerialisationExceptionCategory.XMLError, e.Message + " More precisely the following error was returned whilst loading the XML\r\n\r\n\t\t" + e.InnerException.Message);
                }
                finally { mem.Close(); mem.Dispose(); }
            }
            return output;
        }

        /// <summary>
        /// Loads an instance of the object from the disk-based file with a given filename
        /// </summary>
        /// <param name="filename">The full path of the filename to be read</param>
        /// <returns>The populated FRCFile object</returns>
        static public FRCFile LoadFromFile(string filename) {
            FRCFile output;
            lock (ser) {
                FileStream myFile = new FileStream(filename, System.IO.FileMode.Open);
                try {
                    output = (FRCFile)ser.Deserialize(myFile);
                }
                catch (System.InvalidOperationException e) {
                    throw new SerialisationException(SerialisationExceptionCategory.XMLError, e.Message + " More precisely the following error was returned whilst loading the XML\r\n\r\n\t\t" + e.InnerException.Message);
                }
                finally {
                    myFile.Close(); myFile.Dispose();
                }
            }
            return output;
        }

        /// <summary>
        /// Converts the serialised form of this object to the Engine representation, suitable for
        /// input to the engine.
        /// </summary>
        /// <returns>An instance of the LayeredColourMap class populated with coloring data</returns>
        internal LayeredColourMap GetColourMap() {
            LayeredColourMap _map = new LayeredColourMap();
            // Bands are added in reverse order of the file, so the last band in the file becomes
            // the first layer added. A file with no colorBand elements leaves ColorBands null and
            // gives a map with no layers.
            for (int i = 0; ColorBands != null && i < ColorBands.Length; i++) {
                FRCColorBand band = ColorBands[ColorBands.Length - i - 1];
                LegacyGradedColourLayer layer = new LegacyGradedColourLayer();
                layer.MinDwell = new Obrilia.Mandel.Engine.Dwell(false, band.MinDwell);
                layer.MaxDwell = new Obrilia.Mandel.Engine.Dwell(false, band.MaxDwell);
                // Hex text is parsed into a signed Int32, so "FF000000" overflows. Only values up
                // to 7FFFFFFF parse, which means alpha up to 7F.
                layer.MinColor = System.Drawing.Color.FromArgb(Int32.Parse(band.MinColour, System.Globalization.NumberStyles.HexNumber));
                layer.MaxColor = System.Drawing.Color.FromArgb(Int32.Parse(band.MaxColour, System.Globalization.NumberStyles.HexNumber));
                // Marks the loaded state as the baseline for later editing.
                layer.SetEditingCheckpoint();

                _map.AddLayer(layer);
            }

            return _map;
        }


    }
}
