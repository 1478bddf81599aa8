using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Basics.Controls;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.UserFractals;

namespace Obrilia.Mandel.GUI.Controls
{
    /// <summary>
    /// Chooses how a fractal's maximum dwell is set: automatically (the dwell the settings give for
    /// the next area is shown) or manually (the dwell is typed). ValuesChanged is raised for the
    /// user's changes only, not for DrawValues.
    /// </summary>
    internal class SelectMaxDwell : UserControl
    {
        private Label lblHeading;
        private ComboBox cboSettings;
        private Label lblDwell;
        private NumericTextBox ntbxDwell;
        private bool drawing;

        internal event EventHandler ValuesChanged;

        public SelectMaxDwell()
        {
            lblHeading = new Label { AutoSize = true, Location = new Point(3, 3), Text = "Maximum Dwell" };
            cboSettings = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(3, 22), Size = new Size(165, 21) };
            cboSettings.Items.AddRange(AutoDwellSettings.AllSettings);
            lblDwell = new Label { AutoSize = true, Location = new Point(3, 53), Text = "Dwell:" };
            ntbxDwell = new NumericTextBox { Location = new Point(48, 50), Size = new Size(120, 20), TextBoxType = NumericTextBox.NumericTextBoxType.WholeNumber, AllowCommas = true };
            cboSettings.SelectedIndexChanged += controls_Changed;
            ntbxDwell.NumericValueChanged += controls_Changed;
            Controls.AddRange(new Control[] { lblHeading, cboSettings, lblDwell, ntbxDwell });
            Size = new Size(180, 80);
        }

        /// <summary>
        /// Hides the heading and moves the controls up into its place
        /// </summary>
        internal bool HideHeading
        {
            get { return !lblHeading.Visible; }
            set
            {
                lblHeading.Visible = !value;
                int top = value ? 0 : 19;
                cboSettings.Top = top + 3;
                lblDwell.Top = top + 34;
                ntbxDwell.Top = top + 31;
            }
        }

        internal AutoDwellSettings BoundSettings
        {
            get { return (AutoDwellSettings)cboSettings.SelectedItem; }
        }

        /// <summary>
        /// The manual maximum dwell
        /// </summary>
        internal long NumericValue
        {
            get { return (long)ntbxDwell.NumericValue; }
        }

        /// <summary>
        /// Shows the fractal's settings; with automatic settings, the dwell they give for the next
        /// area (none while there is no next area).
        /// </summary>
        internal void DrawValues(AutoDwellFractal fractal, Quadrilateral nextQuad)
        {
            drawing = true;
            cboSettings.SelectedItem = fractal.AutoDwellSettings;
            if (fractal.AutoDwellSettings == AutoDwellSettings.Manual)
            {
                ntbxDwell.NumericValue = fractal.ManualMaximumDwell;
            }
            else if (nextQuad != null)
            {
                ntbxDwell.NumericValue = fractal.AutoDwellSettings.ConvertToDwell(nextQuad.Magnification);
            }
            ntbxDwell.ReadOnly = fractal.AutoDwellSettings != AutoDwellSettings.Manual;
            drawing = false;
        }

        internal void SetEditable(bool editable)
        {
            cboSettings.Enabled = ntbxDwell.Enabled = editable;
        }

        private void controls_Changed(object sender, EventArgs e)
        {
            if (drawing) return;
            ntbxDwell.ReadOnly = BoundSettings != AutoDwellSettings.Manual;
            if (ValuesChanged != null) ValuesChanged(this, new EventArgs());
        }
    }
}
