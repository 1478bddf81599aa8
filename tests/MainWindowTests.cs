/*
 * Drives the main window end to end. Each test builds a MainGUI, either with no file or with a
 * file to load, waits for the engine to reach Idle, and then works its controls, menus and
 * dialogs. It checks the engine's current and next fractal, area and image. Private fields such as
 * the engine, picture box and status label are reached by field name through Get. Dialogs are set
 * up through Modal before the click that opens them. JuliaFile writes a saved region that serves
 * as a start-up file, a file to open and a file to drop.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrilia.Mandel.App;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.App.Settings;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI;
using Obrilia.Mandel.Serialize;
using Xunit;
using static Obrilia.Tests.EngineTests;
using static Obrilia.Tests.Peek;
using Quadrilateral = Obrilia.Mandel.Engine.Quadrilateral;
using UserJulia = Obrilia.Mandel.Engine.UserFractals.Julia;
using UserMandelbrot = Obrilia.Mandel.Engine.UserFractals.Mandelbrot;

namespace Obrilia.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Runs a test on a main window, created as Program.Launch creates it after the expiry
        /// check, and closed afterwards
        /// </summary>
        private static void Window(string file, Action<MainGUI, ApplicationEngine> test)
        {
            Ui.Run(() =>
            {
                var gui = new MainGUI();
                // With no file the window takes the default start-up path. With a file name it
                // goes through loading, which the later tests use with good, missing and broken
                // files.
                if (file == null) gui.Initialise(); else gui.Initialise(file);
                gui.Show();
                // The engine is a private field of the window, so it is read by name, and renaming
                // that field breaks every test here.
                var engine = Get<ApplicationEngine>(gui, "engine");
                try
                {
                    // Waiting for Idle lets the start-up draw or load finish before the test looks
                    // at the image or fractal.
                    Ui.Until(() => engine.State == ApplicationState.Idle);
                    test(gui, engine);
                }
                finally { gui.Close(); }
            });
        }

        private static string JuliaFile()
        {
            // Each call writes the file anew: a Julia set at (-1, 0) with maximum dwell 150 and
            // smoothing off, its master area at resolution 100, and the layer list from
            // EngineFileTests.EveryLayer.
            string file = Path.Combine(TempFolder(), "julia.mbx");
            var julia = new UserJulia(-1, 0, 150, false);
            new MandelbrotExplorerFile
            {
                // The region stores both the fractal and its area, so loading the file gives a
                // fractal equal to UserJulia(-1, 0, 150, false), which the tests compare by
                // equality.
                FractalRegion = new FractalRegion { Fractal = julia.GetSerialisedFractal(), Quadrilateral = julia.getMasterQuad(100).GetSerialisedQuadrilateral() },
                ColourScheme = EngineFileTests.EveryLayer().GetSerialisedLayerList()
            }.SaveToFile(file);
            return file;
        }

        [Fact]
        public void TheLaunchStopsAtTheExpiredBeta()
        {
            Ui.Run(() =>
            {
                // The forms open before the launch are recorded, so that afterwards only the ones
                // the bootstrap opened are examined.
                Form[] before = Application.OpenForms.Cast<Form>().ToArray();
                string caption = null;
                // The answer is registered before the entry point runs, because the expiry box is
                // modal and would otherwise block the test; the box's caption is kept for the
                // check.
                Modal.Answer(DialogResult.OK, box => caption = box.Text);
                // The bootstrap assembly's entry point is called with an empty argument array, as
                // a start with no command line would be.
                Assembly.Load("ObriliaMandelBootstrap").EntryPoint.Invoke(null, new object[] { new string[0] });
                Assert.Equal("Beta Expired", caption);
                Form[] opened = Application.OpenForms.Cast<Form>().Except(before).ToArray();
                // Only the splash screen is left: no main window was made
                Assert.Equal("SplashScreen", opened.Single().GetType().Name);
                // The splash screen is closed so that it does not stay open into later tests.
                opened.Single().Close();
            });
        }

        [Fact]
        public void TheDefaultImageAppearsInTheWindow()
        {
            Window(null, (gui, engine) =>
            {
                Assert.IsType<UserMandelbrot>(engine.CurrentFractal);
                // Same rather than Equal: the picture box must show the engine's own bitmap
                // object.
                Assert.Same(engine.CurrentImage, Get<PictureBox>(gui, "pbxFractal").Image);
                // The point (-0.2, 0) lies inside the Mandelbrot set, so with the default colours
                // it is black. Pixel (2, 2) sits near the corner of the master area, outside the
                // set, so it is white.
                Assert.Equal(Color.Black.ToArgb(), Argb(engine, -0.2, 0));
                Assert.Equal(Color.White.ToArgb(), engine.CurrentImage.GetPixel(2, 2).ToArgb());
                Assert.Equal("Idle", Get<ToolStripStatusLabel>(gui, "lblStatus").Text);
            });
        }

        [Fact]
        public void AFileGivenAtTheStartIsDrawn()
        {
            Window(JuliaFile(), (gui, engine) =>
            {
                // Equality with a freshly built Julia shows that the file brings back every
                // setting, not just the fractal type.
                Assert.Equal(new UserJulia(-1, 0, 150, false), engine.CurrentFractal);
                // Eight layers is the count of the scheme JuliaFile saved from EveryLayer, so the
                // colour map was loaded too and not left at the default.
                Assert.Equal(8, ((Obrilia.Mandel.Engine.ColourMaps.LayeredColourMap)engine.CurrentColourMap).LayerCount);
            });
        }

        [Fact]
        public void AMissingOrBrokenFileIsReportedAndTheDefaultDrawn()
        {
            // The file is cut off after two opening tags, so reading its XML fails. Together with
            // a path that does not exist, this covers both ways a start-up file can fail.
            string broken = Path.Combine(TempFolder(), "broken.mbx");
            File.WriteAllText(broken, "<MandelbrotExplorerFile><FractalRegion>");
            foreach (string file in new[] { Path.Combine(TempFolder(), "missing.mbx"), broken })
            {
                string message = null;
                // The answer is set up before the window exists, because the error box comes up
                // while the window loads. The message is the text of every control on the box,
                // joined by spaces.
                Ui.Run(() => Modal.Answer(DialogResult.OK, box => message = string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text))));
                Window(file, (gui, engine) =>
                {
                    // Waiting for the message shows that the error was reported, not merely that
                    // the default fractal was drawn.
                    Ui.Until(() => message != null);
                    Assert.IsType<UserMandelbrot>(engine.CurrentFractal);
                });
            }
            // A name without the explorer file extension is not reported in a box: Initialise
            // itself throws SerialisationException.
            Ui.Run(() => Assert.Throws<SerialisationException>(() => new MainGUI().Initialise("picture.txt")));
        }

        [Fact]
        public void ClicksActAsTheCursorModeSays()
        {
            Window(null, (gui, engine) =>
            {
                var picture = Get<PictureBox>(gui, "pbxFractal");
                Action<string, MouseButtons, int, int> mouse = (what, button, x, y) => Invoke(picture, what, new MouseEventArgs(button, 1, x, y, 0));
                // A single click acts once the double-click time has passed; a double click's
                // action replaces its first click's
                Action<int, int, bool> click = (x, y, twice) =>
                {
                    mouse("OnMouseClick", MouseButtons.Left, x, y);
                    if (twice) mouse("OnMouseDoubleClick", MouseButtons.Left, x, y);
                    DateTime later = DateTime.Now.AddMilliseconds(SystemInformation.DoubleClickTime + 100);
                    Ui.Until(() => DateTime.Now > later);
                    Idle(engine);
                };
                Quadrilateral before = engine.CurrentQuad;
                // The indexer maps pixel (x, y) of an area to its point in the plane, which is
                // compared below with the centre of the new area.
                Tuple<double, double> clicked = before[100, 200];

                click(100, 200, false);
                // In Zoom In mode a single left click doubles the magnification and centres on the
                // clicked point, checked to six and nine decimal places.
                Assert.Equal(before.Magnification * 2, engine.CurrentQuad.Magnification, 6);
                Assert.Equal(clicked.Item1, engine.CurrentQuad.XMid, 9);
                Assert.Equal(clicked.Item2, engine.CurrentQuad.YMid, 9);

                before = engine.CurrentQuad;
                click(30, 40, true);
                // The new area has four times the magnification of the area before the pair of
                // clicks and is centred on the pixel as it lay in that earlier area. This shows
                // the single click's zoom by two was not also applied.
                Assert.Equal(before.Magnification * 4, engine.CurrentQuad.Magnification, 6);
                Assert.Equal(before[30, 40].Item1, engine.CurrentQuad.XMid, 9);

                ToolStripItem[] modes = Get<ToolStrip>(gui, "toolStripModes").Items.Cast<ToolStripItem>().ToArray();
                // The modes are used by index below, so this order check guards the PerformClick
                // calls.
                Assert.Equal(new[] { "Zoom In", "Zoom Out", "Pointer", "Select Region" }, modes.Select(m => m.Text));
                modes[1].PerformClick();
                click(10, 10, false);
                // Zoom Out halves the magnification: from four times the earlier area it ends at
                // twice.
                Assert.Equal(before.Magnification * 2, engine.CurrentQuad.Magnification, 6);

                modes[2].PerformClick();
                click(10, 10, false);
                // A click in Pointer mode must leave the next fractal unchanged.
                Assert.False(engine.NextFractalChanged);

                modes[3].PerformClick();
                // Select Region works by dragging: press at (40, 30), move and release at (200,
                // 150). This sets the next area rather than drawing it.
                Quadrilateral current = engine.CurrentQuad;
                mouse("OnMouseDown", MouseButtons.Left, 40, 30);
                mouse("OnMouseMove", MouseButtons.Left, 200, 150);
                mouse("OnMouseUp", MouseButtons.Left, 200, 150);
                // The selection keeps the window's pixel width, and its minimum corner is the
                // plane point under the press. For the far edge only a lower bound, the x under
                // the release, is checked.
                Assert.Equal(current.XRes, engine.NextQuad.XRes);
                Assert.Equal(current[40, 30].Item1, engine.NextQuad.XMin, 9);
                Assert.Equal(current[40, 30].Item2, engine.NextQuad.YMin, 9);
                Assert.True(engine.NextQuad.XMax >= current[200, 0].Item1);
            });
        }

        /// <summary>
        /// The file name is queued first because the file dialog opens inside the menu click and
        /// would otherwise block it.
        /// </summary>
        private static void ChooseFile(MainGUI gui, string menu, string file)
        {
            Modal.ChooseFile(file);
            Click(gui, menu);
        }

        [Fact]
        public void FileMenuAndDropActOnFiles()
        {
            Window(null, (gui, engine) =>
            {
                string folder = TempFolder();
                // Opening the Julia file replaces the default fractal once the load has reached
                // Idle.
                ChooseFile(gui, "openToolStripMenuItem", JuliaFile());
                Idle(engine);
                Assert.Equal(new UserJulia(-1, 0, 150, false), engine.CurrentFractal);

                string saved = Path.Combine(folder, "saved.mbr");
                ChooseFile(gui, "saveToolStripMenuItem", saved);
                Idle(engine);
                // Reading the saved file back shows that Save wrote a region with a fractal in it.
                Assert.NotNull(MandelbrotExplorerFile.LoadFromFile(saved).FractalRegion.Fractal);

                string image = Path.Combine(folder, "saved.png");
                ChooseFile(gui, "saveImageToolStripMenuItem", image);
                Idle(engine);
                // The PNG has the same pixel size as the displayed image. The bitmap is disposed
                // so that the file is not left locked.
                using (var bitmap = new Bitmap(image)) Assert.Equal(engine.CurrentImage.Size, bitmap.Size);
                // An image type that cannot be written is reported, and the window stays
                string message = null;
                // The answer to the error box is passed along with the file name, because that box
                // only appears after the file dialog returns. Its message text is captured for the
                // check.
                Modal.ChooseFile(Path.Combine(folder, "saved.tif"), () => Modal.Answer(DialogResult.OK, box => message = Modal.Message(box)));
                Click(gui, "saveImageToolStripMenuItem");
                Assert.Equal("Cannot save images using an extension of .tif", message);
                Assert.True(gui.Visible);

                // A plain Mandelbrot is drawn first, so the dropped file's Julia set is a change
                // that can be seen.
                engine.SetNextFractal(new UserMandelbrot(100, 1, false), new UserMandelbrot(100, 1, false).getMasterQuad(80));
                engine.DrawNext();
                Idle(engine);
                var data = new DataObject(DataFormats.FileDrop, new[] { saved });
                // A drop is made by calling OnDragDrop with a FileDrop list holding the saved
                // file. The state is checked at once, because the load is still under way when the
                // handler returns.
                Invoke(gui, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(ApplicationState.LoadingDragFile, engine.State);
                Idle(engine);
                Assert.Equal(new UserJulia(-1, 0, 150, false), engine.CurrentFractal);
            });
        }

        [Fact]
        public void OptionsChangeAFavouriteAndTheButtonsFollow()
        {
            // Options saves the preferences to disk. The favourites are therefore kept here and
            // written back in finally, so a failing test does not change later starts.
            string favourites = Preferences.Default.PluginFavourites;
            try
            {
                Window(null, (gui, engine) =>
                {
                    var panel = Get<ControlPanel>(gui, "controlPanel1");
                    // Counts the check-box plugin buttons in the first pane of the control panel's
                    // split container, one for each favourite.
                    Func<int> buttons = () => Get<SplitContainer>(panel, "cpanelSplitContainer").Panel1.Controls.OfType<CheckBox>().Count();
                    Assert.Equal(8, buttons());
                    // Options opens modally from the menu, so its answer is registered first: tick
                    // only two favourites and press OK.
                    Modal.Answer(DialogResult.OK, form =>
                    {
                        foreach (ListViewItem item in Get<ListView>(form, "lvwFavourites").Items)
                            item.Checked = item.Text == "Timing Information" || item.Text == "Zoom Series";
                        Click(form, "btnOK");
                    });
                    // Lists every other setting as name=value, sorted, so the test can show that
                    // only the favourites changed.
                    Func<string[]> others = () => Preferences.Default.Properties.Cast<SettingsProperty>()
                        .Where(p => p.Name != "PluginFavourites").Select(p => p.Name + "=" + Preferences.Default[p.Name]).OrderBy(s => s).ToArray();
                    string[] before = others();
                    Click(gui, "optionsToolStripMenuItem");
                    // What was saved is what a new start reads: the favourites, and the rest as they were
                    Preferences.Default.Reload();
                    // The two ticked items are stored by their plugin class names, Timings first
                    // and Zoom second, joined by a dot.
                    Assert.Equal("TimingsPlugin.ZoomPlugin", Preferences.Default.PluginFavourites);
                    Assert.Equal(before, others());
                    // The panel rebuilds its buttons from the new favourites without a restart:
                    // eight before, two after.
                    Assert.Equal(2, buttons());

                    // Closed by its close box, Options leaves what was saved in use
                    Modal.Answer(DialogResult.None, form =>
                    {
                        // The 9 set while the dialog is open must be undone when it closes without
                        // OK, so the check below sees the saved 2.
                        Preferences.Default.ZoomPlusSingleLeftFactor = 9;
                        form.Close();
                    });
                    Click(gui, "optionsToolStripMenuItem");
                    Assert.Equal(2, Preferences.Default.ZoomPlusSingleLeftFactor);
                });
            }
            finally
            {
                // Reload throws away any in-memory changes the test left, before the original
                // favourites are put back and saved.
                Preferences.Default.Reload();
                Preferences.Default.PluginFavourites = favourites;
                Preferences.Default.Save();
            }
        }
    }
}
