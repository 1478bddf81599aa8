/*
 * Gathers the settings for a zoom series in a control panel plugin and hands them to the engine,
 * which runs the series. This class only starts it, cancels it and mirrors its progress.
 * setButtons decides which buttons are on; it runs on every input change and every engine state
 * change. showProgress drives the progress bar and label; it runs on state changes and on progress
 * updates. Both also run when the plugin becomes current, so the panel shows the engine's present
 * state as soon as it is visible.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Obrilia.Basics.Controls;
using Obrilia.Mandel.Engine.Application;

namespace Obrilia.Mandel.GUI.Plugins
{
    /// <summary>
    /// Saves a series of numbered images zooming out from the current display to the whole
    /// fractal (ApplicationEngine.RunZoomSequence), with a definition file for each if asked.
    /// </summary>
    public class ZoomPlugin : ControlPanelPlugin
    {
        private Label lblPluginHeading, lblNumber, lblFirst, lblFolder, lblFileName, lblProgress;
        private NumericTextBox ntbxNumberImages, ntbxFirstNumber;
        private CheckBox chkCountDown, chkSaveDefinitions;
        private TextBox tbxFolder, tbxFileName;
        private ComboBox cboImageType;
        private Button btnBrowse, btnGo, btnCancel;
        private ProgressBar progressBar;

        internal ZoomPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel)
        {
            lblPluginHeading = new Label { AutoSize = true, Location = new Point(10, 8), Text = "Zoom Series" };
            lblPluginHeading.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblNumber = new Label { AutoSize = true, Location = new Point(3, 40), Text = "Number of images:" };
            // The number of images defaults to ten, and setButtons keeps Start disabled while it
            // is below one.
            ntbxNumberImages = new NumericTextBox { Location = new Point(120, 37), Size = new Size(70, 20), TextBoxType = NumericTextBox.NumericTextBoxType.WholeNumber, NumericValue = 10 };
            lblFirst = new Label { AutoSize = true, Location = new Point(3, 66), Text = "Numbers start at:" };
            ntbxFirstNumber = new NumericTextBox { Location = new Point(120, 63), Size = new Size(70, 20), TextBoxType = NumericTextBox.NumericTextBoxType.WholeNumber, NumericValue = 1 };
            chkCountDown = new CheckBox { AutoSize = true, Location = new Point(6, 89), Text = "Count down (deepest image last)" };
            lblFolder = new Label { AutoSize = true, Location = new Point(3, 116), Text = "Folder:" };
            // The default folder is a "Zoom Series" folder under the user's documents folder.
            tbxFolder = new TextBox { Location = new Point(6, 132), Size = new Size(154, 20), Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Zoom Series") };
            btnBrowse = new Button { Location = new Point(163, 131), Size = new Size(27, 22), Text = "..." };
            lblFileName = new Label { AutoSize = true, Location = new Point(3, 160), Text = "File name:" };
            tbxFileName = new TextBox { Location = new Point(6, 176), Size = new Size(120, 20), Text = "zoom" };
            cboImageType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 176), Size = new Size(60, 21) };
            cboImageType.Items.AddRange(new object[] { ".png", ".jpg", ".bmp", ".gif" });
            // The drop-down holds only these four extensions, and btnGo_Click appends the chosen
            // one to the file name, so every saved name ends in one of them.
            cboImageType.SelectedIndex = 0;
            chkSaveDefinitions = new CheckBox { AutoSize = true, Location = new Point(6, 204), Text = "Save each image's definition", Checked = true };
            btnGo = new Button { Image = Properties.Resources.btn_Play, Location = new Point(10, 232), Size = new Size(85, 40), Text = "Start", TextImageRelation = TextImageRelation.ImageBeforeText };
            btnCancel = new Button { Image = Properties.Resources.btn_Cancel, Location = new Point(105, 232), Size = new Size(85, 40), Text = "Cancel", TextImageRelation = TextImageRelation.ImageBeforeText };
            progressBar = new ProgressBar { Location = new Point(6, 284), Size = new Size(184, 16) };
            lblProgress = new Label { AutoSize = true, Location = new Point(3, 304) };

            btnBrowse.Click += btnBrowse_Click;
            btnGo.Click += btnGo_Click;
            // Cancel is handed straight to the engine, and the button's enabled state follows
            // engine.CancelAllowed rather than anything held in this plugin.
            btnCancel.Click += (o, e) => engine.CancelOperation();
            // Only these three inputs re-check the buttons, because they are the only inputs
            // setButtons tests. The first number and the check boxes have no effect on whether
            // Start is allowed.
            ntbxNumberImages.NumericValueChanged += (o, e) => setButtons();
            tbxFolder.TextChanged += (o, e) => setButtons();
            tbxFileName.TextChanged += (o, e) => setButtons();
            Controls.AddRange(new Control[] { lblPluginHeading, lblNumber, ntbxNumberImages, lblFirst, ntbxFirstNumber, chkCountDown,
                lblFolder, tbxFolder, btnBrowse, lblFileName, tbxFileName, cboImageType, chkSaveDefinitions, btnGo, btnCancel, progressBar, lblProgress });
        }

        internal override string DisplayName
        {
            get { return "Zoom Series"; }
        }

        internal override Image Icon
        {
            get { return Properties.Resources.plugin_Zoom; }
        }

        internal override void PluginNowCurrent()
        {
            setButtons();
            showProgress();
        }

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {
            setButtons();
            showProgress();
        }

        internal override void EngineOperationProgressUpdated(OperationProgressUpdatedArgs args)
        {
            showProgress();
        }

        private void setButtons()
        {
            // Start needs the engine to be Idle, at least one image, and a folder and file name
            // that are not blank once trimmed, so a folder made only of spaces counts as blank.
            // Any other state, including a different operation that is running, keeps Start
            // disabled.
            btnGo.Enabled = engine.State == ApplicationState.Idle && ntbxNumberImages.NumericValue >= 1
                && tbxFolder.Text.Trim() != "" && tbxFileName.Text.Trim() != "";
            btnCancel.Enabled = engine.CancelAllowed;
        }

        private void showProgress()
        {
            // Progress shows for every ZoomSeries state, whether drawing, saving or cancelling,
            // and is hidden as soon as the engine's state leaves that category.
            bool running = engine.State.Category == ApplicationStateCategory.ZoomSeries;
            progressBar.Visible = lblProgress.Visible = running;
            if (running)
            {
                // The value is clamped because a ProgressBar throws on a value outside its range,
                // which is 0 to 100 by default. For example, 104 is shown as 100 and -3 as 0.
                progressBar.Value = Math.Max(0, Math.Min(100, engine.OverallOperationProgressPercent));
                // The counts are read from the engine on each update, so the label reads, for
                // example, "3 of 10 images saved".
                lblProgress.Text = engine.ZoomImagesDrawn + " of " + engine.NumberZoomImages + " images saved";
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the folder currently typed in. Cancelling it leaves that text
            // unchanged, and the using block disposes the dialog either way.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = tbxFolder.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) tbxFolder.Text = dialog.SelectedPath;
            }
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            // The first number is passed as one less than typed, so the default of 1 is sent as 0.
            // The folder and base name are trimmed here just as in setButtons, and the extension
            // is joined on, so "zoom" with ".png" becomes "zoom.png". The casts to int drop any
            // fraction.
            engine.RunZoomSequence((int)ntbxNumberImages.NumericValue, chkCountDown.Checked, (int)ntbxFirstNumber.NumericValue - 1,
                tbxFolder.Text.Trim(), tbxFileName.Text.Trim() + cboImageType.Text, chkSaveDefinitions.Checked);
        }
    }
}
