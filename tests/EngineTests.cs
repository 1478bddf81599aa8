/*
 * Helpers shared by the other engine test classes through using static: a new temp folder, waiting
 * for the engine to become Idle, starting an engine, drawing a small image and reading a pixel at
 * a complex point. Also a test of Dwell scale positions and averages.
 */
using System;
using System.Drawing;
using System.IO;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Xunit;

namespace Obrilia.Tests
{
    public class EngineTests
    {
        internal static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "obrilia-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Besides waiting, this asserts that the last operation left no error, so tests that
        /// expect an error wait with Ui.Until instead.
        /// </summary>
        internal static void Idle(ApplicationEngine engine)
        {
            Ui.Until(() => engine.State == ApplicationState.Idle);
            Assert.Equal("", engine.LastOperationErrorMsg);
        }

        internal static ApplicationEngine Started()
        {
            var engine = new ApplicationEngine();
            engine.Initialise();
            Idle(engine);
            return engine;
        }

        /// <summary>
        /// A started engine that has drawn a small image, so that tests stay quick
        /// </summary>
        internal static ApplicationEngine Small(int res = 120)
        {
            ApplicationEngine engine = Started();
            // Lowering the resolution before the first explicit draw keeps each test's drawing
            // short.
            engine.SetNextQuad(engine.CurrentQuad.FromNewRes(res));
            engine.DrawNext();
            Idle(engine);
            return engine;
        }

        internal static int Argb(ApplicationEngine engine, double x, double y)
        {
            // Converts the complex point to the pixel it falls on and returns that pixel's colour
            // as an ARGB integer.
            Point p = engine.CurrentQuad.GetCoordsFromLocation(Tuple.Create(x, y));
            return engine.CurrentImage.GetPixel(p.X, p.Y).ToArgb();
        }

        [Fact]
        public void ScalePositionsReachTheirEndsAndAnEmptyCentredAverageIsUndefined()
        {
            // A dwell measured against two infinite bounds of its own side sits at the top of the
            // scale. A finite dwell equal to the upper bound, 1 between infinity and 1, sits at 0.
            Assert.Equal(1, Dwell.GetScalePosition(new Dwell(true, 10), Dwell.InfiniteInsideFractal, Dwell.InfiniteInsideFractal, false));
            Assert.Equal(1, Dwell.GetScalePosition(new Dwell(false, 10), Dwell.InfiniteOutsideFractal, Dwell.InfiniteOutsideFractal, false));
            Assert.Equal(0, Dwell.GetScalePosition(new Dwell(false, 1), Dwell.InfiniteOutsideFractal, new Dwell(false, 1), false));
            // Averaging a single dwell with these arguments gives Undefined rather than that
            // dwell's own value.
            Assert.Equal(Dwell.Undefined, Dwell.Average(new[] { new Dwell(false, 5) }, 100f, 10, 10));
        }
    }
}
