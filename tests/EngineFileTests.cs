/*
 * Save and load round trips through ApplicationEngine. The file extension picks what is written:
 * .mbx everything, .mbr the fractal and region, .mbc the colours, .mbxd the raw dwells and .csv
 * the dwell values, and the old .frr and .frc files still load. Every save and load finishes on
 * its own after the call returns, so each is followed by a wait for Idle, and each test runs
 * inside Ui.Run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Obrilia.Kuler;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.Serialize;
using Xunit;
using Quadrilateral = Obrilia.Mandel.Engine.Quadrilateral;
using UserJulia = Obrilia.Mandel.Engine.UserFractals.Julia;
using UserMandelbrot = Obrilia.Mandel.Engine.UserFractals.Mandelbrot;
using static Obrilia.Tests.EngineTests;

namespace Obrilia.Tests
{
    public class EngineFileTests
    {
        /// <summary>
        /// A colour map with a layer of every type, each over its own dwells
        /// </summary>
        internal static LayeredColourMap EveryLayer()
        {
            var map = new LayeredColourMap();
            // Each layer is given settings that differ from its defaults, so the map comparison
            // after a load shows whether those settings were read back.
            Layer[] layers =
            {
                new SingleColourLayer { UnderlyingColor = Color.Orange },
                new GradedColourLayer { MinColor = Color.Navy, MaxColor = Color.Gold },
                new LegacyGradedColourLayer { MinColor = Color.Green, MaxColor = Color.Pink },
                new BandedColourLayer(),
                new KulerLayer { BandWidths = 7, PercentFeather = 30 },
                new RandomRGBLayer(),
                new RandomHSLLayer(),
                new AdjustHSLLayer { HueAdjust = 70, SaturationAdjust = 20, BrightnessAdjust = 60 },
            };
            ((BandedColourLayer)layers[3]).AddColourBand(Color.Red, 9, 1);
            // Layer i covers dwells 2 + 3i to 4 + 3i. For example, layer 0 covers 2..4, layer 1
            // covers 5..7 and layer 7 covers 23..25, so no two ranges overlap.
            for (int i = 0; i < layers.Length; i++)
            {
                layers[i].MinDwell = new Dwell(false, 2 + 3 * i);
                layers[i].MaxDwell = new Dwell(false, 4 + 3 * i);
                map.AddLayer(layers[i]);
            }
            return map;
        }

        private static ApplicationEngine Drawn(UserFractal fractal, LayeredColourMap map)
        {
            // The fractal and map are only queued by SetNext, and DrawNext applies them. Idle then
            // also asserts that there is no error message, so a failed draw fails here.
            ApplicationEngine engine = Small();
            engine.SetNextFractal(fractal, fractal.getMasterQuad(90));
            engine.SetNextColourMap(map);
            engine.DrawNext();
            Idle(engine);
            return engine;
        }

        private static void Save(ApplicationEngine engine, string file)
        {
            // Saving finishes on its own after the call returns, so the wait comes before the file
            // is checked.
            engine.SaveFile(file, ApplicationState.SavingFile);
            Idle(engine);
            Assert.True(File.Exists(file));
        }

        private static void Load(ApplicationEngine engine, string file, bool parameters, bool colours, bool raw)
        {
            // The three flags choose which parts of the file are applied: parameters, colours and
            // raw dwells. The tests always pass false as the last argument.
            engine.LoadFile(file, parameters, colours, raw, false);
            Idle(engine);
        }

        private static void AssertSameRegion(Quadrilateral expected, Quadrilateral actual)
        {
            Assert.Equal(expected.XRes, actual.XRes);
            Assert.Equal(expected.YRes, actual.YRes);
            // The region is read back as numbers parsed from the file, so positions are compared
            // to 12 decimal places and the step to 15, not exactly.
            Assert.Equal(expected.XMin, actual.XMin, 12);
            Assert.Equal(expected.YMin, actual.YMin, 12);
            Assert.Equal(expected.Step, actual.Step, 15);
        }

        [Fact]
        public void EachSavedTypeLoadsBackItsOwnParts()
        {
            Ui.Run(() =>
            {
                string folder = TempFolder();
                var julia = new UserJulia(-1, 0.1, 300, true);
                ApplicationEngine engine = Drawn(julia, EveryLayer());
                Quadrilateral region = engine.CurrentQuad;
                ColourMap colours = engine.CurrentColourMap;
                // All three files hold the same drawn state, and only the extension decides what
                // each one contains.
                string all = Path.Combine(folder, "all.mbx"), regionFile = Path.Combine(folder, "region.mbr"), colourFile = Path.Combine(folder, "colour.mbc");
                Save(engine, all);
                Save(engine, regionFile);
                Save(engine, colourFile);

                // A different fractal and an empty map are drawn first, so each load below can be
                // seen to change only the parts it is asked for.
                var other = new UserMandelbrot(AutoDwellSettings.Legacy, 2, false);
                engine.SetNextFractal(other, other.getMasterQuad(60));
                engine.SetNextColourMap(new LayeredColourMap());
                engine.DrawNext();
                Idle(engine);

                // Loading with only the colour flag brings back the colours and leaves the
                // Mandelbrot in place.
                Load(engine, colourFile, false, true, false);
                Assert.Equal(colours, engine.CurrentColourMap);
                Assert.Equal(other, engine.CurrentFractal);

                Load(engine, regionFile, true, false, false);
                Assert.Equal(julia, engine.CurrentFractal);
                AssertSameRegion(region, engine.CurrentQuad);

                // The other state is drawn again so that the full file has to restore the fractal,
                // the colours and the region together.
                engine.SetNextFractal(other, other.getMasterQuad(60));
                engine.SetNextColourMap(new LayeredColourMap());
                engine.DrawNext();
                Idle(engine);
                Load(engine, all, true, true, false);
                Assert.Equal(julia, engine.CurrentFractal);
                Assert.Equal(colours, engine.CurrentColourMap);
                AssertSameRegion(region, engine.CurrentQuad);
            });
        }

        [Fact]
        public void RawDataFileBringsBackTheDwellsWithoutCalculating()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(TempFolder(), "raw.mbxd");
                ApplicationEngine engine = Drawn(new UserMandelbrot(150, 1, true), new LayeredColourMap());
                Dwell[,] dwells = engine.CurrentDwellArray;
                Save(engine, file);

                // Zooming in by 4 and drawing changes the dwells, so the later match can only come
                // from the file.
                engine.SetNextQuad(engine.CurrentQuad.FromZoomedMag(4));
                engine.DrawNext();
                Idle(engine);
                Load(engine, file, true, false, true);
                Assert.Equal(dwells.Cast<Dwell>(), engine.CurrentDwellArray.Cast<Dwell>());
                Assert.Equal(new UserMandelbrot(150, 1, true), engine.CurrentFractal);
            });
        }

        [Fact]
        public void CsvExportWritesEachDwellWithInsidePointsNegative()
        {
            Ui.Run(() =>
            {
                string file = Path.Combine(TempFolder(), "dwells.csv");
                ApplicationEngine engine = Small(40);
                Save(engine, file);
                string[] lines = File.ReadAllLines(file);
                Quadrilateral q = engine.CurrentQuad;
                Assert.Equal(8 + q.YRes, lines.Length);
                Assert.Equal(q.XRes + 1, lines[7].Split(';').Length);
                // The point -0.2 + 0i lies inside the Mandelbrot set, so its dwell is written
                // negated.
                Point inside = q.GetCoordsFromLocation(Tuple.Create(-0.2, 0.0));
                Dwell dwell = engine.CurrentDwellArray[inside.X, inside.Y];
                Assert.True(dwell.InFractal);
                Assert.Equal((-dwell.DwellValue).ToString(), lines[8 + inside.Y].Split(';')[1 + inside.X]);
            });
        }

        [Fact]
        public void LegacyRegionAndColourFilesLoad()
        {
            Ui.Run(() =>
            {
                string folder = TempFolder();
                string frr = Path.Combine(folder, "old.frr"), frc = Path.Combine(folder, "old.frc");
                File.WriteAllText(frr, "<MandelbrotQuad><xMin>-2</xMin><xMax>1</xMax><yMin>-1.5</yMin><yMax>1.5</yMax>" +
                    "<res>80</res><blockSize>4</blockSize><isJulia>true</isJulia><juliaX>-1</juliaX><juliaY>0</juliaY></MandelbrotQuad>");
                File.WriteAllText(frc, "<MandelbrotColor><colorBand minDw=\"1\" maxDw=\"20\" minCo=\"FF0000FF\" maxCo=\"FFFF0000\" /></MandelbrotColor>");
                ApplicationEngine engine = Small();

                Load(engine, frr, true, false, false);
                // The isJulia flag with juliaX -1 and juliaY 0 gives a Julia at (-1, 0) with the
                // legacy dwell setting, and res is carried over as 80.
                Assert.Equal(new UserJulia(-1, 0, AutoDwellSettings.Legacy, false), engine.CurrentFractal);
                Assert.Equal(80, engine.CurrentQuad.Res);

                Load(engine, frc, false, true, false);
                // The single colorBand becomes one LegacyGradedColourLayer, whose colours come
                // from minCo and maxCo.
                var layer = (LegacyGradedColourLayer)((LayeredColourMap)engine.CurrentColourMap).GetLayers().Single();
                Assert.Equal(Color.Blue.ToArgb(), layer.MinColor.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), layer.MaxColor.ToArgb());
            });
        }

        [Fact]
        public void WrongTypesAreRefusedAndABrokenFileIsReported()
        {
            Ui.Run(() =>
            {
                string folder = TempFolder();
                ApplicationEngine engine = Small();
                // An unknown extension is refused at once with an exception that names it. A
                // region file asked only for colours and a .txt save are refused the same way, and
                // none of them leaves the engine busy.
                var e = Assert.Throws<SerialisationException>(() => engine.LoadFile(Path.Combine(folder, "a.txt"), true, false, false, false));
                Assert.Contains(".txt", e.Message);
                Assert.Throws<SerialisationException>(() => engine.LoadFile(Path.Combine(folder, "a.mbr"), false, true, false, false));
                Assert.Throws<SerialisationException>(() => engine.SaveFile(Path.Combine(folder, "a.txt"), ApplicationState.SavingFile));
                Assert.Equal(ApplicationState.Idle, engine.State);

                string broken = Path.Combine(folder, "broken.mbx");
                File.WriteAllText(broken, "not a fractal");
                // A broken file of a known type does not throw. The error shows up once the engine
                // is idle again, so the test waits with Ui.Until rather than Idle, because Idle
                // would assert that the message is empty.
                engine.LoadFile(broken, true, true, false, false);
                Ui.Until(() => engine.State == ApplicationState.Idle);
                Assert.StartsWith(SerialisationExceptionCategory.XMLError.Description, engine.LastOperationErrorMsg);
            });
        }
    }
}
