using Obrilia.Basics.ExtensionMethods;
using Obrilia.Basics;
using System;
using System.Drawing;

namespace Obrilia.Mandel.Engine
{
    /// <summary>
    /// Allow safe backtracking around the Fractal creation.  This class contains
    /// - what was used to make the image, and where, so we can recreate it (at least, recreate it to save us re-executing the Fractal).
    /// - A thumbnail of how it looked
    /// </summary>
    internal class FractalRegionUndoEntry : Obrilia.Basics.UndoEntryDescriptor
    {
        internal UserFractal Fractal { get; private set; }
        internal Quadrilateral Quad { get; private set; }
        private Image ImageThumbnail { get; set; }
        internal DateTime CreatedTime { get; private set; }

        internal FractalRegionUndoEntry(UserFractal fractal, Quadrilateral quad, Image masterImage)
        {
            Fractal = fractal;
            Quad = quad;
            CreatedTime = DateTime.Now;
            // Only a 14x14 crop is kept, so the entry holds no reference to the full-size image.
            ImageThumbnail = Crop(masterImage, 14, 14);
        }

        private bool getThumImageAbortDelegate()
        {
            return false;
        }

        private static Image Crop(Image input, int Width, int Height)
        {
            return ImageUtils.Crop(input, Width, Height);
        }

        public override string ToString()
        {
            // The magnification is rounded to three significant figures for the undo list label.
            return Fractal.ToString() + " (" + Quad.Magnification.RoundToSigFigs(3).ToString("#,###") + ")";
        }


        internal bool IsTheSameAs(UserFractal fractal, Quadrilateral quad)
        {
            // This uses Equals, not IsSimilar, so two entries for the same Julia base but
            // different dwell settings are distinct.
            return fractal.Equals(Fractal) && quad.Equals(Quad);
        }

        public string TextDescription => ToString();

        public Image IconDescription => ImageThumbnail;
    }
}
