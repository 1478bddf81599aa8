using System;
using System.Configuration;

namespace Obrilia.Mandel.Serialize
{
    /// <summary>
    /// Saved in binary form through application settings; renaming or removing properties can break
    /// settings that are already stored.
    /// </summary>
    [Serializable]
    [SettingsSerializeAs(SettingsSerializeAs.Binary)]
    public class UploadInfo : IComparable
    {
        public UploadInfo(String Filename, DateTime Uploaded, System.Drawing.Point Size)
        {
            this.Filename = Filename;
            this.Uploaded = Uploaded;

            this.XRes = Size.X;
            this.YRes = Size.Y;
        }

        /// <summary>
        /// Gets or sets the unqualified Filename of the upload
        /// </summary>
        public String Filename { get; set; }

        /// <summary>
        /// Gets or sets the Date and Time when the picture was uploaded
        /// </summary>
        public DateTime Uploaded { get; set; }

        public int XRes { get; set; }
        public int YRes { get; set; }

        #region IComparable Members

        /// <summary>
        /// Ordering goes by Filename alone, using the culture-sensitive string comparison. Any
        /// object that is not an UploadInfo always sorts first.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (!(obj is UploadInfo)) { return -1; }

            // A null Filename on this instance throws here.
            return this.Filename.CompareTo(((UploadInfo)obj).Filename);
        }

        #endregion
    }
}
