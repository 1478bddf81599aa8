/*
 * Tests for the Basics library. ImageSave writes a file in the format named by its extension and
 * reports the result through its completion event and LastErrorMessage. HSLColor, ComplexNumber
 * and RoundToSigFigs turn numbers into colours and values, and ImageUtils.Crop scales an image to
 * cover a target size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using Obrilia.Basics;
using Obrilia.Basics.ExtensionMethods;
using Xunit;

namespace Obrilia.Tests
{
    public class BasicsTests
    {
        [Fact]
        public void ImageSaveWritesTheFileInTheFormatOfItsExtension()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            var save = new ImageSave();
            bool completed = false;
            save.ImageSaveComplete += (s, e) => completed = true;
            var image = new Bitmap(30, 20);
            image.SetPixel(3, 4, Color.Red);
            save.SaveImage(image, file);
            // The completion event may arrive after SaveImage returns, so the test polls for up to
            // 100 × 50 ms, five seconds, before it checks the result.
            for (int i = 0; i < 100 && !completed; i++) Thread.Sleep(50);
            Assert.True(completed);
            Assert.Equal("", save.LastErrorMessage);
            Assert.Equal(100, save.ProgressPercent);
            using (var read = new Bitmap(file))
            {
                Assert.Equal(30, read.Width);
                Assert.Equal(Color.Red.ToArgb(), read.GetPixel(3, 4).ToArgb());
            }
            File.Delete(file);
        }

        [Fact]
        public void ImageSaveRefusesAnUnknownExtensionAndReportsAWriteFailure()
        {
            var save = new ImageSave();
            // An unknown extension is refused at once by a throw, before any handler is attached.
            // A missing folder fails only during the write, and that failure shows only in
            // LastErrorMessage once completion fires.
            Assert.Throws<ArgumentException>(() => save.SaveImage(new Bitmap(2, 2), "picture.tif"));
            bool completed = false;
            save.ImageSaveComplete += (s, e) => completed = true;
            save.SaveImage(new Bitmap(2, 2), Path.Combine(Path.GetTempPath(), "no-such-folder-" + Guid.NewGuid(), "a.png"));
            for (int i = 0; i < 100 && !completed; i++) Thread.Sleep(50);
            Assert.True(completed);
            Assert.NotEqual("", save.LastErrorMessage);
        }

        [Fact]
        public void HslColorGivesGreysAndHues()
        {
            Assert.Equal(Color.FromArgb(127, 127, 127), new HSLColor(200, 0, 0.5).getColor());
            Color red = new HSLColor(0, 1, 0.5).getColor();
            Assert.Equal(255, red.R);
            Assert.Equal(0, red.B);
            // Green may come out as 1 rather than 0 through rounding, so the test allows anything
            // below 2.
            Assert.True(red.G < 2);
            Assert.Equal(red, new HSLColor(0, 100, 50).getColor());
        }

        [Fact]
        public void ComplexModulusIsTheMagnitude()
        {
            Assert.Equal(5, new ComplexNumber(3, 4).Modulus);
        }

        [Fact]
        public void RoundToSigFigsKeepsSignAndMagnitude()
        {
            // The third argument is the precision used for the comparison: 123.45 to two figures
            // is 120, and -0.0012345 is -0.0012 with its sign kept.
            Assert.Equal(120, 123.45.RoundToSigFigs(2), 9);
            Assert.Equal(-0.0012, (-0.0012345).RoundToSigFigs(2), 12);
            Assert.Equal(0, 0.0.RoundToSigFigs(3));
        }

        [Fact]
        public void CropCoversTheTargetAndCentresTheOverflow()
        {
            var input = new Bitmap(400, 200);
            using (var g = Graphics.FromImage(input))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 150, 0, 100, 200);
            }
            // The test expects the larger ratio to be used so the target is covered: 100/200 = 0.5
            // rather than 100/400, which makes the image 200 × 100, and the 100 surplus columns
            // are split evenly to each side.
            var cropped = (Bitmap)ImageUtils.Crop(input, 100, 100);
            Assert.Equal(new Size(100, 100), cropped.Size);
            // scaled by 0.5 and drawn at x = -50, the red band 150..250 lands on 25..75
            Assert.Equal(Color.Red.ToArgb(), cropped.GetPixel(50, 50).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), cropped.GetPixel(15, 50).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), cropped.GetPixel(85, 50).ToArgb());
        }
    }
}
