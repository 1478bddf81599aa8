/*
 * Ties the window to one ApplicationEngine. The constructor subscribes to the engine's events, and
 * each event copies the engine's state into the menus, the picture's cursor, the status bar and
 * the shown image. Clicks on the picture become the engine's next quadrilateral through the
 * current CursorMode's ClickActions. A single click waits on clickTimer so that a double click can
 * replace it, and in CrossHair mode a left drag picks a region instead. Files from the Open menu
 * or a drop pass fileOpenArgs before the engine loads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI;
using Obrilia.Mandel.Properties;
using Obrilia.Mandel.Serialize;
using Quadrilateral = Obrilia.Mandel.Engine.Quadrilateral;

namespace Obrilia.Mandel.App
{
    /// <summary>
    /// The main window: the picture the engine has drawn, the control panel beside it, the cursor
    /// modes that say what a click on the picture does, the file menu and the operation's status.
    /// </summary>
    internal class MainGUI : Form
    {
        private ApplicationEngine engine;
        /// <summary>
        /// This is null until the constructor's SetCursorMode, and showCursor returns early while
        /// it is.
        /// </summary>
        private CursorMode cursorMode;
        /// <summary>
        /// Where a Select Region drag began; null when no drag is under way
        /// </summary>
        private Point? selectionStart;
        /// <summary>
        /// Held in picture-box pixels and normalised so that Left never exceeds Right. It is reset
        /// to Empty at each drag start, so a press and release without a move gives an empty area
        /// that MouseUp ignores.
        /// </summary>
        private Rectangle selection;
        /// <summary>
        /// A single click's action waits the double-click time, and is dropped when a double click comes
        /// </summary>
        private Timer clickTimer;
        /// <summary>
        /// Set by each single click and run on the timer's tick; a later click replaces an earlier
        /// one.
        /// </summary>
        private MethodInvoker pendingClick;

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveImageToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStrip toolStripModes;
        private Panel panelPicture;
        private PictureBox pbxFractal;
        private ControlPanel controlPanel1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lblStatus;
        private ToolStripProgressBar progressBar;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private SaveFileDialog saveImageDialog1;
        private HelpProvider helpProvider1;

        internal MainGUI()
        {
            InitializeComponent();
            helpProvider1.HelpNamespace = Resources.HelpURL;
            helpProvider1.SetHelpKeyword(this, Resources.MainWindowHelp);

            engine = new ApplicationEngine();
            // The handlers are attached before either Initialise overload starts the engine, so
            // the engine's first state change is seen.
            engine.ApplicationStateChanged += engine_ApplicationStateChanged;
            engine.CurrentContentChanged += engine_CurrentContentChanged;
            engine.OperationProgressUpdated += (o, args) => showStatus();
            controlPanel1.AddEngineListeners(engine);
            controlPanel1.AddPlugins(engine, helpProvider1);

            foreach (CursorMode mode in new[] { CursorMode.ZoomIn, CursorMode.ZoomOut, CursorMode.Point, CursorMode.CrossHair })
            {
                // The button's Tag holds its mode, and both the click handler and SetCursorMode
                // read it back.
                ToolStripButton button = new ToolStripButton(mode.Name) { Tag = mode };
                button.Click += (o, args) => SetCursorMode((CursorMode)((ToolStripButton)o).Tag);
                toolStripModes.Items.Add(button);
            }
            SetCursorMode(CursorMode.ZoomIn);
        }

        /// <summary>
        /// The splash screen to close once this window has loaded
        /// </summary>
        internal Form SplashScreen { get; set; }

        /// <summary>
        /// Starts with the default fractal
        /// </summary>
        internal void Initialise()
        {
            engine.Initialise();
        }

        /// <summary>
        /// Starts with a file; a file of a type that cannot be opened throws a SerialisationException.
        /// A file that cannot be read is reported when the engine finds it so, and the default
        /// fractal is drawn instead.
        /// </summary>
        internal void Initialise(string filename)
        {
            // The result is dropped; the call is made only so that an unopenable file throws
            // before the engine sees the name.
            fileOpenArgs(filename);
            engine.Initialise(filename);
        }

        private static FileOpenArgs fileOpenArgs(string filename)
        {
            FileOpenArgs args = ApplicationEngine.getFileOpenArgsFromFilename(filename);
            // Only the parameters and colour scheme flags decide; a file that would bring neither
            // is refused.
            if (!args.IncludeParameters && !args.IncludeColourScheme)
            {
                throw new SerialisationException(SerialisationExceptionCategory.IllegalFileType,
                    "The file " + filename + " is not of a type that Mandelbrot Explorer can open");
            }
            return args;
        }

        internal void SetCursorMode(CursorMode mode)
        {
            cursorMode = mode;
            foreach (ToolStripButton button in toolStripModes.Items)
            {
                // Every item of toolStripModes is cast to ToolStripButton with a CursorMode Tag,
                // so nothing else may be added to that strip.
                button.Checked = (CursorMode)button.Tag == mode;
            }
            showCursor();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (SplashScreen != null)
            {
                // The splash screen closes after the base Load handlers have run, before the
                // window is first shown.
                SplashScreen.Close();
            }
        }

        #region Engine Events

        private void engine_ApplicationStateChanged(object source, ApplicationStateChangedArgs args)
        {
            bool idle = engine.State == ApplicationState.Idle;
            // The menus start disabled and turn on only when the engine reports exactly the Idle
            // state. The cursor instead follows the state's category.
            openToolStripMenuItem.Enabled = saveToolStripMenuItem.Enabled = saveImageToolStripMenuItem.Enabled = idle;
            showCursor();
            showStatus();
            if (engine.LastOperationFailed)
            {
                // Shown once the engine's handlers have returned, not inside them
                string message = engine.LastOperationErrorMsg;
                BeginInvoke((MethodInvoker)(() => MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning)));
            }
        }

        private void engine_CurrentContentChanged(object source, CurrentContentChangedArgs args)
        {
            // The engine may draw on the same bitmap (the random explorer's box), so it is always
            // repainted.
            pbxFractal.Image = engine.CurrentImage;
            pbxFractal.Invalidate();
        }

        private void showStatus()
        {
            lblStatus.Text = engine.CurrentOperationStatus;
            // The bar takes only 0 to 100, so the engine's figure is clamped: 130 shows as 100 and
            // -5 as 0.
            progressBar.Value = Math.Max(0, Math.Min(100, engine.OverallOperationProgressPercent));
        }

        private void showCursor()
        {
            if (cursorMode == null) return;
            pbxFractal.Cursor = engine.State.Category == ApplicationStateCategory.Idle ? cursorMode.IdleCursor : cursorMode.BusyCursor;
        }

        #endregion

        #region Picture Events

        private void pbxFractal_MouseClick(object sender, MouseEventArgs e)
        {
            // The button is read and the location captured now, because the timer runs the action
            // later.
            ClickActions action = e.Button == MouseButtons.Right ? cursorMode.RightClick : cursorMode.LeftClick;
            pendingClick = () => zoomAt(action, e.Location);
            clickTimer.Start();
        }

        private void clickTimer_Tick(object sender, EventArgs e)
        {
            clickTimer.Stop();
            pendingClick();
        }

        private void pbxFractal_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The first click of the pair has already started the timer. Stopping it drops that
            // click's action, and the double click acts at once.
            clickTimer.Stop();
            zoomAt(e.Button == MouseButtons.Right ? cursorMode.RightDoubleClick : cursorMode.LeftDoubleClick, e.Location);
        }

        /// <summary>
        /// Zooms about the pixel clicked by the action's factor, and draws if the action says so.
        /// Modes without click actions, and clicks while the engine is busy, do nothing.
        /// </summary>
        private void zoomAt(ClickActions action, Point location)
        {
            Quadrilateral current = engine.CurrentQuad;
            // Points beyond the quad's XRes or YRes have no coordinates and are ignored.
            if (action == null || engine.State != ApplicationState.Idle || current == null
                || location.X >= current.XRes || location.Y >= current.YRes)
            {
                return;
            }
            // The clicked pixel's coordinates become the new middle, and then the magnification is
            // changed by the action's Factor. With AutoDraw off, the new area waits as the next
            // quad.
            Tuple<double, double> point = current[location.X, location.Y];
            engine.SetNextQuad(current.FromNewMid(point.Item1, point.Item2).FromZoomedMag(action.Factor));
            if (action.AutoDraw)
            {
                engine.DrawNext();
            }
        }

        private void pbxFractal_MouseDown(object sender, MouseEventArgs e)
        {
            if (cursorMode == CursorMode.CrossHair && e.Button == MouseButtons.Left && engine.State == ApplicationState.Idle)
            {
                selectionStart = e.Location;
                selection = Rectangle.Empty;
            }
        }

        private void pbxFractal_MouseMove(object sender, MouseEventArgs e)
        {
            if (selectionStart != null)
            {
                Point start = selectionStart.Value;
                // From a start of (50, 40) with the mouse at (20, 90), the rectangle runs from
                // (20, 40) to (50, 90), whichever way the drag goes.
                selection = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
                pbxFractal.Invalidate();
            }
            controlPanel1.PictureBoxMouseMoved(e);
        }

        /// <summary>
        /// The dragged rectangle, kept within the picture, becomes the next area to draw, at the
        /// size of the current picture.
        /// </summary>
        private void pbxFractal_MouseUp(object sender, MouseEventArgs e)
        {
            if (selectionStart == null) return;
            // The drag is cleared and the picture repainted before the checks below, so the yellow
            // frame goes even when the drag is rejected.
            selectionStart = null;
            pbxFractal.Invalidate();
            Quadrilateral current = engine.CurrentQuad;
            Rectangle area = Rectangle.Intersect(selection, new Rectangle(0, 0, current.XRes, current.YRes));
            // Both sides must span at least 2 pixels after clipping to the picture.
            if (area.Width < 2 || area.Height < 2 || engine.State != ApplicationState.Idle) return;
            Tuple<double, double> topLeft = current[area.Left, area.Top];
            // Right and Bottom are exclusive, so the last pixel inside is one less, and adding
            // Step reaches that pixel's far edge. A 20-pixel-wide area from x 10 covers pixels 10
            // to 29, the full width of 20 steps. Only the next quad is set; nothing here starts
            // drawing.
            Tuple<double, double> bottomRight = current[area.Right - 1, area.Bottom - 1];
            engine.SetNextQuad(current.FromSubset(topLeft.Item1, bottomRight.Item1 + current.Step, topLeft.Item2, bottomRight.Item2 + current.Step, true));
        }

        private void pbxFractal_MouseLeave(object sender, EventArgs e)
        {
            controlPanel1.PictureBoxMouseLeave(e);
        }

        private void pbxFractal_Paint(object sender, PaintEventArgs e)
        {
            if (selectionStart != null)
            {
                // The frame is drawn over the picture box, not onto the engine's bitmap, so it
                // disappears at the first repaint once selectionStart is cleared.
                e.Graphics.DrawRectangle(Pens.Yellow, selection);
            }
        }

        #endregion

        #region Menus and Files

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                openFile(openFileDialog1.FileName, false);
            }
        }

        private void openFile(string filename, bool fromDragDrop)
        {
            try
            {
                FileOpenArgs args = fileOpenArgs(filename);
                engine.LoadFile(filename, args.IncludeParameters, args.IncludeColourScheme, args.IncludeRawData, fromDragDrop);
            }
            catch (SerialisationException ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (ApplicationEngineStateException)
            {
                MessageBox.Show(this, "Files can only be opened while Mandelbrot Explorer is idle", Text);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    engine.SaveFile(saveFileDialog1.FileName, ApplicationState.SavingFile);
                }
                catch (SerialisationException ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void saveImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveImageDialog1.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    engine.SaveImage(saveImageDialog1.FileName);
                }
                catch (ArgumentException ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (OptionsForm options = new OptionsForm())
            {
                options.ShowDialog(this);
            }
        }

        private void MainGUI_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted; anything else shows the no-drop effect.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void MainGUI_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                // Of several dropped files, only the first is opened.
                openFile(files[0], true);
            }
        }

        private static string filter(string description, string extension)
        {
            // filter("PNG image", ".png") gives "PNG image (*.png)|*.png", and such pairs joined
            // by | make a dialog's Filter.
            return description + " (*" + extension + ")|*" + extension;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the menus, the picture box inside a scrolling panel, the control panel, the
        /// status strip, the dialogs and clickTimer, whose interval is the system's double-click
        /// time. Docked controls are laid out from the last added to the first. So the menu strip
        /// takes the top edge before the mode strip, the status strip takes the bottom, the control
        /// panel takes the right, and the picture panel fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.saveImageToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripModes = new ToolStrip();
            this.panelPicture = new Panel();
            this.pbxFractal = new PictureBox();
            this.controlPanel1 = new ControlPanel();
            this.statusStrip1 = new StatusStrip();
            this.lblStatus = new ToolStripStatusLabel();
            this.progressBar = new ToolStripProgressBar();
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.saveImageDialog1 = new SaveFileDialog();
            this.helpProvider1 = new HelpProvider();
            this.clickTimer = new Timer(this.components) { Interval = SystemInformation.DoubleClickTime };
            this.clickTimer.Tick += new EventHandler(this.clickTimer_Tick);
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem, this.toolsToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.openToolStripMenuItem, this.saveToolStripMenuItem, this.saveImageToolStripMenuItem, new ToolStripSeparator(), this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Text = "&File";
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.openToolStripMenuItem.Enabled = false;
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            this.saveToolStripMenuItem.Text = "&Save...";
            this.saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            this.saveImageToolStripMenuItem.Text = "Save &Image...";
            this.saveImageToolStripMenuItem.Enabled = false;
            this.saveImageToolStripMenuItem.Click += new EventHandler(this.saveImageToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            this.toolsToolStripMenuItem.DropDownItems.Add(this.optionsToolStripMenuItem);
            this.toolsToolStripMenuItem.Text = "&Tools";
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripModes
            // 
            this.toolStripModes.Name = "toolStripModes";
            // 
            // panelPicture
            // 
            this.panelPicture.AutoScroll = true;
            this.panelPicture.Controls.Add(this.pbxFractal);
            this.panelPicture.Dock = DockStyle.Fill;
            this.panelPicture.Name = "panelPicture";
            // 
            // pbxFractal
            // 
            this.pbxFractal.Location = new Point(0, 0);
            this.pbxFractal.Name = "pbxFractal";
            this.pbxFractal.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbxFractal.MouseClick += new MouseEventHandler(this.pbxFractal_MouseClick);
            this.pbxFractal.MouseDoubleClick += new MouseEventHandler(this.pbxFractal_MouseDoubleClick);
            this.pbxFractal.MouseDown += new MouseEventHandler(this.pbxFractal_MouseDown);
            this.pbxFractal.MouseMove += new MouseEventHandler(this.pbxFractal_MouseMove);
            this.pbxFractal.MouseUp += new MouseEventHandler(this.pbxFractal_MouseUp);
            this.pbxFractal.MouseLeave += new EventHandler(this.pbxFractal_MouseLeave);
            this.pbxFractal.Paint += new PaintEventHandler(this.pbxFractal_Paint);
            // 
            // controlPanel1
            // 
            this.controlPanel1.Dock = DockStyle.Right;
            this.controlPanel1.Name = "controlPanel1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.lblStatus, this.progressBar });
            this.statusStrip1.Name = "statusStrip1";
            this.lblStatus.Spring = true;
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.progressBar.Size = new Size(150, 16);
            // 
            // dialogs
            // 
            this.openFileDialog1.Filter = "Mandelbrot Explorer files|*" + Resources.FileExt_AllData + ";*" + Resources.FileExt_Region + ";*" + Resources.FileExt_Colour
                + ";*" + Resources.FileExt_Raw + ";*" + Resources.FileExt_LegacyRegion + ";*" + Resources.FileExt_LegacyColour;
            this.saveFileDialog1.Filter = filter("Region and colours", Resources.FileExt_AllData) + "|" + filter("Region", Resources.FileExt_Region)
                + "|" + filter("Colours", Resources.FileExt_Colour) + "|" + filter("Region with the raw dwells", Resources.FileExt_Raw)
                + "|" + filter("Raw dwells as text", Resources.FileExt_Csv);
            this.saveImageDialog1.Filter = filter("PNG image", ".png") + "|" + filter("JPEG image", ".jpg") + "|" + filter("Bitmap", ".bmp") + "|" + filter("GIF image", ".gif");
            // 
            // MainGUI
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(840, 600);
            this.Controls.Add(this.panelPicture);
            this.Controls.Add(this.controlPanel1);
            this.Controls.Add(this.toolStripModes);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainGUI";
            this.Text = "Mandelbrot Explorer";
            this.DragEnter += new DragEventHandler(this.MainGUI_DragEnter);
            this.DragDrop += new DragEventHandler(this.MainGUI_DragDrop);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
