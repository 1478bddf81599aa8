using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Quadrilateral = Obrilia.Mandel.Engine.Quadrilateral;
using Xunit;
using UserJulia = Obrilia.Mandel.Engine.UserFractals.Julia;
using UserMandelbrot = Obrilia.Mandel.Engine.UserFractals.Mandelbrot;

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
            engine.SetNextQuad(engine.CurrentQuad.FromNewRes(res));
            engine.DrawNext();
            Idle(engine);
            return engine;
        }

        private static int Argb(ApplicationEngine engine, double x, double y)
        {
            Point p = engine.CurrentQuad.GetCoordsFromLocation(Tuple.Create(x, y));
            return engine.CurrentImage.GetPixel(p.X, p.Y).ToArgb();
        }

        [Fact]
        public void InitialiseDrawsTheDefaultMandelbrot()
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Started();
                Assert.IsType<UserMandelbrot>(engine.CurrentFractal);
                Quadrilateral q = engine.CurrentQuad;
                Assert.Equal(new Size(q.XRes, q.YRes), engine.CurrentImage.Size);
                Assert.Equal(Color.Black.ToArgb(), Argb(engine, -0.2, 0));
                Assert.Equal(Color.White.ToArgb(), engine.CurrentImage.GetPixel(2, 2).ToArgb());
            });
        }

        [Fact]
        public void NextQuadDrawsTheZoomedArea()
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Small();
                Quadrilateral zoomed = engine.CurrentQuad.FromNewMid(-1.75, 0).FromZoomedMag(8);
                engine.SetNextQuad(zoomed);
                Assert.True(engine.NextFractalChanged);
                engine.DrawNext();
                Idle(engine);
                Assert.Equal(zoomed, engine.CurrentQuad);
                Assert.Equal(engine.CurrentQuad.Magnification, zoomed.Magnification);
                Assert.False(engine.NextFractalChanged);
            });
        }

        [Fact]
        public void NextFractalDrawsAJuliaSet()
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Small();
                var julia = new UserJulia(-1, 0, AutoDwellSettings.Default, false);
                engine.SetNextFractal(julia, julia.getMasterQuad(100));
                engine.DrawNext();
                Idle(engine);
                Assert.Equal(julia, engine.CurrentFractal);
                // 0.6 lies in this Julia set but escapes from the Mandelbrot set
                Assert.Equal(Color.Black.ToArgb(), Argb(engine, 0.6, 0));
                Assert.Equal(Color.White.ToArgb(), Argb(engine, 1.4, 0.5));
            });
        }

        [Fact]
        public void ALayerAddedToTheNextMapRepaintsInItsColour()
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Small();
                var layer = new SingleColourLayer { MinDwell = new Dwell(false, 1), MaxDwell = Dwell.InfiniteOutsideFractal, UnderlyingColor = Color.Orange };
                ((LayeredColourMap)engine.NextColourMap).AddLayer(layer);
                Assert.True(engine.NextColourMapChange);
                engine.DrawNext();
                Idle(engine);
                Assert.Equal(Color.Orange.ToArgb(), engine.CurrentImage.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), Argb(engine, -0.2, 0));
            });
        }

        [Fact]
        public void CancelOperationReturnsToIdle()
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Small();
                engine.SetNextFractal(new UserMandelbrot(200000, 1, false), engine.CurrentQuad.FromNewRes(600));
                engine.DrawNext();
                Assert.True(engine.CancelAllowed);
                engine.CancelOperation();
                Assert.Equal(ApplicationState.CancelSingle, engine.State);
                Idle(engine);
                Assert.Equal(120, engine.CurrentQuad.Res);
            });
        }
    }
}
