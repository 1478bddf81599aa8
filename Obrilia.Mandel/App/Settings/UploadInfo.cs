/*
 * Keeps a list of uploaded images in the user's application settings, binary-serialised so it
 * survives between runs. The list is reached through one shared instance, and that instance is
 * wrapped by Synchronized so callers on different threads share a single lock.
 */
using System.Collections;
using System.Configuration;

namespace Obrilia.Mandel.App.Settings
{
    /// <summary>
    /// The record of uploaded images (Serialize.UploadInfo entries), kept between runs.
    /// </summary>
    internal sealed class UploadInfo : ApplicationSettingsBase
    {
        private static UploadInfo defaultInstance = (UploadInfo)Synchronized(new UploadInfo());

        internal static UploadInfo Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Binary serialisation lets the ArrayList hold any serialisable entry objects, not only
        /// types that the XML or string settings formats can write.
        /// </summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.Binary)]
        public ArrayList UploadedImages
        {
            get { return (ArrayList)this["UploadedImages"]; }
            set { this["UploadedImages"] = value; }
        }
    }
}
