using System;
using System.IO;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Serialize.Dwells;

namespace Obrilia.Mandel.Serialize
{
    /// <summary>
    /// Turns a whole array of dwells into the text stored as a file's RawData, and back. The
    /// format is named in the file's RawDataFormat (UniqueInstanceIdentifier), so each serialiser
    /// can still read the files it wrote after a newer one becomes Current.
    /// </summary>
    abstract class DwellSerialiser
    {
        private static DwellSerialiser[] all = { new Dwell32Serialiser() };

        /// <summary>
        /// The serialiser used for new files
        /// </summary>
        internal static DwellSerialiser Current { get { return all[0]; } }

        internal static DwellSerialiser GetSerialiserByName(String name)
        {
            foreach (DwellSerialiser serialiser in all)
            {
                if (serialiser.UniqueInstanceIdentifier == name) return serialiser;
            }
            throw new SerialisationException(SerialisationExceptionCategory.InvalidRawDataForm, "The raw data is in a format (" + name + ") that this version cannot read");
        }

        internal abstract String UniqueInstanceIdentifier { get; }
        internal abstract String Serialize(Dwell[,] dwells);
        internal abstract Dwell[,] Deserialize(String data);
    }

    /// <summary>
    /// Base64 of the width and height, then each dwell column by column as its Dwell32 form: a
    /// single-precision value and a byte that is 1 inside the fractal.
    /// </summary>
    class Dwell32Serialiser : DwellSerialiser
    {
        internal override String UniqueInstanceIdentifier { get { return "application/x-dwell32;base64"; } }

        internal override String Serialize(Dwell[,] dwells)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(dwells.GetLength(0));
            writer.Write(dwells.GetLength(1));
            foreach (Dwell dwell in dwells)
            {
                Dwell32 serialised = (Dwell32)dwell.GetSerialisedForm();
                writer.Write(serialised.DwellValue);
                writer.Write(serialised.InFractal);
            }
            writer.Flush();
            return Convert.ToBase64String(stream.ToArray());
        }

        internal override Dwell[,] Deserialize(String data)
        {
            try
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(Convert.FromBase64String(data)));
                Dwell[,] dwells = new Dwell[reader.ReadInt32(), reader.ReadInt32()];
                for (int x = 0; x < dwells.GetLength(0); x++)
                {
                    for (int y = 0; y < dwells.GetLength(1); y++)
                    {
                        dwells[x, y] = new Dwell32 { DwellValue = reader.ReadSingle(), InFractal = reader.ReadBoolean() }.GetDwell();
                    }
                }
                return dwells;
            }
            catch (Exception e) when (e is FormatException || e is IOException || e is ArgumentOutOfRangeException || e is OverflowException)
            {
                throw new SerialisationException(SerialisationExceptionCategory.InvalidRawDataForm, "The raw data could not be read: " + e.Message);
            }
        }
    }
}
