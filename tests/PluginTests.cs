/*
 * Exercises each control panel plugin against a small engine. Run builds the engine and a panel
 * and always closes the panel's form afterwards. Choose switches the active plugin by its display
 * name. Each test then sets the plugin's private controls by field name, clicks its buttons and
 * checks the engine's next and current fractal, area and colour map. Draws finish later, as the
 * state checks right after DrawNext show, so each draw is followed by Idle before results are
 * read. Dialogs opened by a click are answered in advance through Modal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obrilia.Basics.Controls;
using Obrilia.Mandel.App;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.ColourMaps.Layers;
using Obrilia.Mandel.GUI;
using Obrilia.Mandel.GUI.Controls;
using Obrilia.Mandel.GUI.Controls.Layers;
using Obrilia.Mandel.GUI.Controls.UserFractals;
using Obrilia.Mandel.GUI.Plugins;
using Obrilia.Mandel.Serialize;
using Xunit;
using Quadrilateral = Obrilia.Mandel.Engine.Quadrilateral;
using static Obrilia.Tests.EngineTests;
using static Obrilia.Tests.Peek;
using UserJulia = Obrilia.Mandel.Engine.UserFractals.Julia;
using UserMandelbrot = Obrilia.Mandel.Engine.UserFractals.Mandelbrot;

namespace Obrilia.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// DoEvents runs pending window messages, so the panel has made the switch before
        /// ActivePlugin is read.
        /// </summary>
        private static ControlPanelPlugin Choose(ControlPanel panel, string name)
        {
            panel.CurrentPluginDisplayName = name;
            Application.DoEvents();
            return panel.ActivePlugin;
        }

        /// <summary>
        /// The engine comes from EngineTests.Small and the panel from ControlPanelTests.Panel. The
        /// form is closed in finally so that a failing test leaves no window behind.
        /// </summary>
        private static void Run(Action<ApplicationEngine, ControlPanel> test)
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Small();
                ControlPanel panel = ControlPanelTests.Panel(engine);
                try { test(engine, panel); }
                finally { panel.FindForm().Close(); }
            });
        }

        [Fact]
        public void NextAreaEditsUndoesRedoesAppliesAndDraws()
        {
            Run((engine, panel) =>
            {
                ControlPanelPlugin plugin = Choose(panel, "Next Area to Draw");
                var quad = Get<QuadrilateralControl>(plugin, "quadrilateralControl1");
                var magnification = Get<NumericTextBox>(quad, "tbxMagn");
                // After Start Edit each value entered becomes an undo step: 10 then 40, so Undo
                // gives back 10 and Redo 40.
                Click(quad, "btnStartEdit");
                magnification.NumericValue = 10;
                magnification.NumericValue = 40;
                Click(quad, "btnUndo");
                Assert.Equal(10, magnification.NumericValue);
                Click(quad, "btnRedo");
                Assert.Equal(40, magnification.NumericValue);
                // The resolution dialog is answered with 90 before the button that opens it is
                // clicked.
                Modal.Answer(DialogResult.OK, form => form.Controls.OfType<NumericTextBox>().Single().NumericValue = 90);
                Click(quad, "btnEditRes");
                // The edits stay in the control until Apply, so the engine's next area still
                // equals the current one.
                Assert.Equal(engine.CurrentQuad, engine.NextQuad);
                Click(quad, "btnApply");
                // Apply keeps the area while the resolution drops from 120 to 90, so magnification
                // 40 scales with it: 40 × 90 / 120 = 30.
                Assert.Equal(90, engine.NextQuad.Res);
                // The same area on fewer pixels
                Assert.Equal(40 * 90 / 120.0, engine.NextQuad.Magnification, 6);

                Click(plugin, "btnDrawNext");
                Idle(engine);
                Assert.Equal(90, engine.CurrentQuad.Res);
                // Zoom All Out sets the next area to the master area at the resolution now in use,
                // 90 after the draw. Set To Current then copies the current area back.
                Click(plugin, "cmdZoomAllOut");
                Assert.Equal(engine.CurrentFractal.getMasterQuad(90), engine.NextQuad);
                Click(plugin, "cmdSetToCurrent");
                Assert.Equal(engine.CurrentQuad, engine.NextQuad);
            });
        }

        [Fact]
        public void ChangeFractalAppliesAJuliaAndADespeckledMandelbrot()
        {
            Run((engine, panel) =>
            {
                ControlPanelPlugin plugin = Choose(panel, "Change Fractal");
                var select = Get<SelectFractalControl>(plugin, "selectFractalControl1");
                Click(plugin, "cmdStartEdit");
                // Choosing the type by its text shows the Julia page, whose fields are then set: x
                // = -1, a manual dwell of 321 and smoothing on.
                Get<ComboBox>(select, "cboFractalType").Text = "Julia Set";
                var julia = Get<JuliaControl>(select, "juliaControl");
                Get<NumericTextBox>(julia, "tbxX").NumericValue = -1;
                var dwell = Get<SelectMaxDwell>(julia, "selectMaxDwell1");
                // With Manual selected, the typed dwell of 321 is the one that reaches the
                // fractal.
                Get<ComboBox>(dwell, "cboSettings").SelectedItem = AutoDwellSettings.Manual;
                Get<NumericTextBox>(dwell, "ntbxDwell").NumericValue = 321;
                Get<ComboBox>(julia, "cboSmoothing").Text = "On";
                Click(plugin, "btnApply");
                var expected = new UserJulia(-1, 0, 321, true);
                Assert.Equal(expected, engine.NextFractal);
                // Changing the fractal also resets the next area to the new fractal's master area
                // at resolution 120, the resolution of this engine.
                Assert.Equal(expected.getMasterQuad(120), engine.NextQuad);
                Click(plugin, "btnDrawNext");
                Idle(engine);
                Assert.Equal(expected, engine.CurrentFractal);
                // 0.6 lies in this Julia set but escapes from the Mandelbrot set
                Assert.Equal(Color.Black.ToArgb(), Argb(engine, 0.6, 0));
                // 1.4 + 0.5i escapes under z² - 1 within three steps, so it lies outside this
                // Julia set and is drawn white.
                Assert.Equal(Color.White.ToArgb(), Argb(engine, 1.4, 0.5));

                Click(plugin, "cmdStartEdit");
                Get<ComboBox>(select, "cboFractalType").Text = "Mandelbrot Set";
                var mandelbrot = Get<MandelbrotControl>(select, "mandelbrotControl");
                // The text "3" selects anti-alias 3, which appears as the second argument of the
                // expected Mandelbrot.
                Get<ComboBox>(mandelbrot, "cboAntiAlias").Text = "3";
                Click(plugin, "btnApply");
                // The Mandelbrot page keeps the rest of the default it last showed, smoothing on
                Assert.Equal(new UserMandelbrot(AutoDwellSettings.Default, 3, true), engine.NextFractal);
            });
        }

        [Fact]
        public void AddColourLayerAddsEveryTypeAndRedraws()
        {
            Run((engine, panel) =>
            {
                ControlPanelPlugin plugin = Choose(panel, "Add Colour Layer");
                var kinds = Get<ComboBox>(plugin, "cboChooseLayerType");
                LayerInformation[] all = LayerInformation.AllLayers;
                // The combo lists the layer types in the order of LayerInformation.AllLayers, so
                // index i adds the type all[i].
                Assert.Equal(all.Length, kinds.Items.Count);
                // The minimum dwell is set once and must reach every layer added, checked as 20 on
                // each.
                Get<DwellEditor>(plugin, "minDwellEditor").Dwell = new Dwell(false, 20);
                for (int i = 0; i < all.Length; i++)
                {
                    kinds.SelectedIndex = i;
                    Click(plugin, "cmdAdd");
                    Layer[] layers = ((LayeredColourMap)engine.NextColourMap).GetLayers();
                    Assert.Equal(i + 1, layers.Length);
                    // Each new layer goes first, so layers[0] is always the one just added and the
                    // count grows by one per click.
                    Assert.Equal(all[i].LayerClass, layers[0].GetType().FullName);
                    Assert.Equal(new Dwell(false, 20), layers[0].MinDwell);
                }
                Click(plugin, "cmdAddDraw");
                Idle(engine);
                // Add and Draw adds one more layer and then draws, so the current map holds one
                // layer per type plus that one.
                Assert.Equal(all.Length + 1, ((LayeredColourMap)engine.CurrentColourMap).LayerCount);
                Bitmap image = engine.CurrentImage;
                // Every pixel is scanned in row order. At least one colour that is neither black
                // nor white shows that the layers reached the picture.
                Assert.Contains(Enumerable.Range(0, image.Width * image.Height).Select(i => image.GetPixel(i % image.Width, i / image.Width)),
                    c => c.ToArgb() != Color.Black.ToArgb() && c.ToArgb() != Color.White.ToArgb());
            });
        }

        [Fact]
        public void EditColourLayersMovesEditsDeletesAndResets()
        {
            Run((engine, panel) =>
            {
                // Three layers with dwell ranges that meet end to end. New layers go first, so
                // after adding graded, banded and single the map reads single, banded, graded.
                var single = new SingleColourLayer { MinDwell = new Dwell(false, 2), MaxDwell = new Dwell(false, 5) };
                var banded = new BandedColourLayer { MinDwell = new Dwell(false, 5), MaxDwell = new Dwell(false, 9) };
                var graded = new GradedColourLayer { MinDwell = new Dwell(false, 9), MaxDwell = new Dwell(false, 30) };
                var map = (LayeredColourMap)engine.NextColourMap;
                map.AddLayer(graded);
                map.AddLayer(banded);
                map.AddLayer(single);
                ControlPanelPlugin plugin = Choose(panel, "Edit Colour Layers");
                Func<ViewColourLayer[]> rows = () => Get<ViewColourLayer[]>(plugin, "layerControls");

                // Row 0 is single, and moving it down swaps it with banded. Row 2 is then graded,
                // which moves up past single.
                Click(rows()[0], "tsmMoveDown");
                Assert.Equal(new Layer[] { banded, single, graded }, map.GetLayers());
                Click(rows()[2], "tsmMoveUp");
                Assert.Equal(new Layer[] { banded, graded, single }, map.GetLayers());

                // The test expects the edited dwell, 77 in place of 5, to remain on the layer even
                // though the dialog is answered with Cancel.
                Modal.Answer(DialogResult.Cancel, form => Get<DwellEditor>(form, "maxDwellEditor").Dwell = new Dwell(false, 77));
                Click(rows()[2], "tsmEdit");
                Assert.Equal(new Dwell(false, 77), single.MaxDwell);

                Modal.Answer(DialogResult.Cancel, form =>
                {
                    // The banded editor sits in the detail panel. Band slot 1 is the one after the
                    // layer's single band, where Add creates a second band, here teal with width
                    // 9.
                    var editor = Get<Panel>(form, "layerDetailPanel").Controls.OfType<BandedColourLayerControl>().Single();
                    ColourBandControl addSlot = Get<ColourBandControl[]>(editor, "bandControls")[1];
                    Click(addSlot, "btnAdd");
                    Get<ColorPanel>(addSlot, "colourPanel").ColorValue = Color.Teal;
                    Get<NumericTextBox>(addSlot, "ntbxWidth").NumericValue = 9;
                    Click(addSlot, "btnOK");
                });
                // After the moves, row 0 shows banded.
                Click(rows()[0], "tsmEdit");
                Assert.Equal(2, banded.BandCount);
                Assert.Equal(Color.Teal, banded.GetBandColor(1));
                Assert.Equal(9, banded.GetBandWidth(1));

                // Deleting row 0 removes banded from the map and rebuilds the rows, leaving two.
                Click(rows()[0], "tsmDelete");
                Assert.Equal(new Layer[] { graded, single }, map.GetLayers());
                Assert.Equal(2, rows().Length);

                // The edits are drawn by Next Area's Draw Next, which is then left with nothing to draw
                ControlPanelPlugin next = Choose(panel, "Next Area to Draw");
                Click(next, "btnDrawNext");
                Idle(engine);
                // The current map holds the same layer objects as the edited next map, in the same
                // order.
                Assert.Equal(new Layer[] { graded, single }, ((LayeredColourMap)engine.CurrentColourMap).GetLayers());
                Assert.False(Get<Button>(next, "btnDrawNext").Enabled);

                plugin = Choose(panel, "Edit Colour Layers");
                // Reset after this delete returns the next map to the current one's two layers.
                Click(rows()[0], "tsmDelete");
                Click(plugin, "btnReset");
                Assert.Equal(2, ((LayeredColourMap)engine.NextColourMap).LayerCount);
            });
        }

        [Fact]
        public void RandomExplorerStopsByCountByTargetAndIsCancelled()
        {
            Run((engine, panel) =>
            {
                ControlPanelPlugin plugin = Choose(panel, "Random Explorer");
                var mode = Get<ComboBox>(plugin, "cboStopMode");
                var count = Get<NumericTextBox>(plugin, "tbxNumber_ImageCount");
                Quadrilateral master = engine.CurrentFractal.getMasterQuad(120);
                // Stop mode 1 ends after a set number of images, each zooming by factor 2, so two
                // images give four times the starting magnification.
                mode.SelectedIndex = 1;
                Get<NumericUpDown>(plugin, "nudNumber_ZoomFactor").Value = 2;

                // Cancelled while drawing the first of three images
                count.NumericValue = 3;
                // The cancel is made from the state-change event as soon as random drawing begins.
                // BeginInvoke runs the click after the handler returns, and the test expects none
                // of the three images to be counted.
                ApplicationStateChangedHandler cancel = (s, a) =>
                {
                    if (engine.State == ApplicationState.RandomDrawing) plugin.BeginInvoke((MethodInvoker)(() => Click(plugin, "btnCancel")));
                };
                engine.ApplicationStateChanged += cancel;
                Click(plugin, "btnGo");
                Idle(engine);
                // The handler is removed so that the later runs in this test are not cancelled.
                engine.ApplicationStateChanged -= cancel;
                Assert.Equal(0, engine.RandomImagesDrawn);

                // The next run, from an area away from the old target, searches afresh and its
                // last image is centred on the new target
                double oldX = Get<Tuple<double, double>>(engine, "randomCentreOfTarget").Item1;
                // The start is moved to x = 0 or x = -1.5, whichever lies on the other side of
                // -0.75 from the old target, and zoomed by 4.
                engine.SetNextQuad(master.FromNewMid(oldX < -0.75 ? 0 : -1.5, 0).FromZoomedMag(4));
                engine.DrawNext();
                Idle(engine);
                // Checks that a run ended at four times the start's magnification (two images at
                // factor 2), that its target lay within the start's x range, and that the last
                // image is centred on the target to within half a pixel step.
                Action<Quadrilateral> endsOnItsTarget = start =>
                {
                    Tuple<double, double> target = Get<Tuple<double, double>>(engine, "randomCentreOfTarget");
                    Quadrilateral last = engine.CurrentQuad;
                    Assert.Equal(start.Magnification * 4, last.Magnification, 3);
                    Assert.InRange(target.Item1, start.XMin, start.XMax);
                    Assert.InRange(last.XMid - target.Item1, -last.Step / 2, last.Step / 2);
                    Assert.InRange(last.YMid - target.Item2, -last.Step / 2, last.Step / 2);
                };
                Quadrilateral first = engine.CurrentQuad;
                count.NumericValue = 2;
                Click(plugin, "btnGo");
                Idle(engine);
                Assert.Equal(2, engine.RandomImagesDrawn);
                endsOnItsTarget(first);

                // Target mode starts from the master area and aims for four times its
                // magnification in two images.
                engine.SetNextQuad(master);
                engine.DrawNext();
                Idle(engine);
                mode.SelectedIndex = 0;
                Get<NumericTextBox>(plugin, "tbxTarget_Magn").NumericValue = master.Magnification * 4;
                Get<NumericTextBox>(plugin, "tbxTarget_NumberImages").NumericValue = 2;
                Click(plugin, "btnGo");
                Idle(engine);
                endsOnItsTarget(master);

                // Mode 2 stops at a time an hour ahead, so the run is still going when checked and
                // is ended by Cancel.
                mode.SelectedIndex = 2;
                Get<DateTimePicker>(plugin, "dteTime_Stop").Value = DateTime.Now.AddHours(1);
                Click(plugin, "btnGo");
                Assert.Equal(ApplicationStateCategory.RandomSeries, engine.State.Category);
                Assert.True(engine.StopRandomByTime);
                Click(plugin, "btnCancel");
                Idle(engine);
            });
        }

        [Fact]
        public void ZoomSeriesWritesItsFilesAndCanBeCancelled()
        {
            Run((engine, panel) =>
            {
                string folder = TempFolder();
                // A series zooms out from the display to the whole fractal, so each starts zoomed in
                Action zoomIn = () =>
                {
                    // The master area re-centred on (0.25, 0.6) and zoomed by 100. Being
                    // off-centre, the series must move as well as zoom out.
                    engine.SetNextQuad(engine.CurrentFractal.getMasterQuad(120).FromNewMid(0.25, 0.6).FromZoomedMag(100));
                    engine.DrawNext();
                    Idle(engine);
                };
                zoomIn();
                ControlPanelPlugin plugin = Choose(panel, "Zoom Series");
                Get<TextBox>(plugin, "tbxFolder").Text = folder;
                Get<NumericTextBox>(plugin, "ntbxNumberImages").NumericValue = 2;
                Click(plugin, "btnGo");
                Idle(engine);
                // Two images give files numbered 00001 and 00002, each as an .mbx definition and a
                // .png picture.
                Assert.Equal(new[] { "zoom00001.mbx", "zoom00001.png", "zoom00002.mbx", "zoom00002.png" },
                    Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
                // From an off-centre area too, the last image (and its definition) is the whole fractal
                Quadrilateral whole = engine.CurrentFractal.getMasterQuad(engine.CurrentQuad.Res)
                    .FromNewAspectRatio(engine.CurrentQuad.XRes, engine.CurrentQuad.YRes);
                // The last definition saved and the last area drawn are both compared with the
                // whole fractal by its top-left corner, XMin and YMax.
                var saved = MandelbrotExplorerFile.LoadFromFile(Path.Combine(folder, "zoom00002.mbx")).FractalRegion.Quadrilateral;
                Assert.Equal(whole.XMin, engine.CurrentQuad.XMin, 9);
                Assert.Equal(whole.YMax, engine.CurrentQuad.YMax, 9);
                Assert.Equal(whole.XMin, saved.XMin, 9);
                Assert.Equal(whole.YMax, saved.YMax, 9);

                // Counting down, the first image saved has the highest number
                zoomIn();
                // With 50 images asked for, the first file is numbered 00050. Cancelling once an
                // image is drawn keeps the count under 50.
                Get<CheckBox>(plugin, "chkCountDown").Checked = true;
                Get<NumericTextBox>(plugin, "ntbxNumberImages").NumericValue = 50;
                Click(plugin, "btnGo");
                Ui.Until(() => engine.ZoomImagesDrawn > 0);
                Click(plugin, "btnCancel");
                Idle(engine);
                Assert.True(engine.ZoomImagesDrawn < 50);
                Assert.True(File.Exists(Path.Combine(folder, "zoom00050.png")));
            });
        }

        [Fact]
        public void TimingsShowTheLastDrawAndCancelTheRunningOne()
        {
            Run((engine, panel) =>
            {
                ControlPanelPlugin plugin = Choose(panel, "Timing Information");
                // A placeholder of dashes would mean no time has been recorded; the small engine's
                // first draw has already set one.
                Assert.NotEqual(" - - : - - : - -", Get<Label>(plugin, "lblCurrentCalcValue").Text);
                Assert.Equal("Idle", Get<Label>(plugin, "lblRunningOperationValue").Text);
                // A dwell of 200000 at resolution 600 keeps the draw going long enough to see
                // Calculating and cancel it.
                engine.SetNextFractal(new UserMandelbrot(200000, 1, false), engine.CurrentQuad.FromNewRes(600));
                engine.DrawNext();
                Assert.Equal("Calculating", Get<Label>(plugin, "lblRunningOperationValue").Text);
                Click(plugin, "btnCancel");
                Idle(engine);
                Assert.Equal("Idle", Get<Label>(plugin, "lblRunningOperationValue").Text);
                // The cancelled area is not taken on
                Assert.Equal(120, engine.CurrentQuad.Res);
            });
        }

        [Fact]
        public void CurrentDisplayFollowsWhatIsDrawn()
        {
            Run((engine, panel) =>
            {
                ControlPanelPlugin plugin = Choose(panel, "Current Display");
                var quad = Get<QuadrilateralControl>(plugin, "quadrilateralControl1");
                // The plugin's area control follows each draw: first the start area, then a Julia
                // master area at resolution 80.
                Assert.Equal(engine.CurrentQuad, quad.Quadrilateral);
                engine.SetNextFractal(new UserJulia(-1, 0, 100, false), new UserJulia(-1, 0, 100, false).getMasterQuad(80));
                engine.DrawNext();
                Idle(engine);
                Assert.Equal(engine.CurrentQuad, quad.Quadrilateral);
                // The label is "Fractal: " followed by the fractal's string form.
                Assert.Equal("Fractal: " + engine.CurrentFractal, Get<Label>(plugin, "lblCurrentFractal").Text);
            });
        }

        [Fact]
        public void FolderPagesLeadToThePluginsUnderThem()
        {
            Run((engine, panel) =>
            {
                // Collects the link labels of a folder page in the order shown.
                Func<ControlPanelPlugin, LinkLabel[]> links = page => Get<FlowLayoutPanel>(page, "panelLinks").Controls.OfType<LinkLabel>().ToArray();
                Assert.Equal(new[] { "Navigate", "Colours", "Tools" }, links(Choose(panel, "Welcome")).Select(l => l.Text));
                Assert.Equal(new[] { "Add Colour Layer", "Edit Colour Layers" }, links(Choose(panel, "Colours")).Select(l => l.Text));
                LinkLabel zoom = links(Choose(panel, "Tools")).Single(l => l.Text == "Zoom Series");
                // Following a link calls OnLinkClicked with the label's first link, which makes
                // the plugin it names the active one.
                Invoke(zoom, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(zoom.Links[0]));
                Assert.IsType<ZoomPlugin>(panel.ActivePlugin);
            });
        }
    }
}
