using System;
using System.Linq;
using System.Windows.Forms;

using Obrilia.Basics.Controls;
using Obrilia.Mandel.App.Enum;

namespace Obrilia.Mandel.GUI.Controls.UserFractals
{
    /// <summary>
    /// Describes the user control for a Mandelbrot Set user fractal.
    /// </summary>
    internal partial class MandelbrotControl:UserFractalControl
    {
        /// <summary>
        /// Set while redrawControls writes into the child controls, so their change events do not
        /// rebuild the fractal from values that are only partly updated.
        /// </summary>
        private bool redrawing = false;
        /// <summary>
        /// Initialise the control and add Event-handlers.
        /// </summary>
        public MandelbrotControl()
        {
            InitializeComponent();
            BoundFractalChanged += new EventHandler(MandelbrotControl_BoundFractalChanged);
            cboAntiAlias.Text = "Off";
            cboSmoothing.Text = "Off";

            // Attached only after both combo boxes are set to "Off", so those initial assignments
            // do not rebuild the fractal.
            cboSmoothing.SelectedIndexChanged += new EventHandler(smoothingComboBoxes_SelectedIndexChanged);
            cboAntiAlias.SelectedIndexChanged += new EventHandler(smoothingComboBoxes_SelectedIndexChanged);
            this.BoundFractal = new Engine.UserFractals.Mandelbrot(AutoDwellSettings.Default, 1, false);
        }

        /// <summary>
        /// Redraws the controls
        /// </summary>
        private void MandelbrotControl_BoundFractalChanged(object sender, EventArgs e)
        {
            redrawControls();
        }

        /// <summary>
        /// Draw the controls.
        /// </summary>
        private void redrawControls()
        {
            redrawing = true;
            Engine.UserFractals.Mandelbrot newMan = (Engine.UserFractals.Mandelbrot)BoundFractal;
            selectMaxDwell1.DrawValues(newMan, NextQuad);
            // A despeckle dimension of 1 is shown as "Off" and any other value as its number, e.g.
            // 3 gives "3". The text must be one of the list entries.
            cboAntiAlias.Text = newMan.AntiAliasDimension ==1 ? "Off" : newMan.AntiAliasDimension.ToString();
            cboSmoothing.Text=(newMan.smoothing) ? "On" : "Off";
            redrawing = false;
        }

        /// <summary>
        /// Set the fractal from the controls.
        /// </summary>
        private void setFractalFromControls()
        {
            Engine.UserFractals.Mandelbrot newMan = (Engine.UserFractals.Mandelbrot)BoundFractal;
            // This is the inverse of redrawControls: "Off" means dimension 1, and any other entry
            // is parsed, e.g. "4" gives 4.
            int aa = (cboAntiAlias.Text == "Off") ? 1 : int.Parse(cboAntiAlias.Text);
            bool smooth = (cboSmoothing.Text == "On");

            if (selectMaxDwell1.BoundSettings == App.Enum.AutoDwellSettings.Manual)
            {
                // A manual dwell below 1 is raised to 1, e.g. 0 becomes 1.
                newMan = new Engine.UserFractals.Mandelbrot((selectMaxDwell1.NumericValue < 1 ? 1 : selectMaxDwell1.NumericValue),aa,smooth);
            }
            else
            {
                newMan = new Engine.UserFractals.Mandelbrot(selectMaxDwell1.BoundSettings,aa,smooth);
            }

            // Only a fractal that differs from the bound one is assigned, so a change that leaves
            // every value the same does not replace it.
            if (!newMan.Equals(BoundFractal)) BoundFractal = newMan;
        }

        /// <summary>
        /// Changes the Enabled property of all controls in user control in sympathy with this.Editable property.
        /// </summary>
        internal override void EditableChanged()
        {
            selectMaxDwell1.SetEditable(Editable);
            cboAntiAlias.Enabled = cboSmoothing.Enabled = Editable;
        }

        /// <summary>
        /// Redraws to show whether spinner should be on or off
        /// </summary>
        internal override void NextQuadChanged()
        {
            redrawControls();
        }

        private void selectMaxDwell1_ValuesChanged(object sender, EventArgs e)
        {
            if (!redrawing) setFractalFromControls();
        }

        private void smoothingComboBoxes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!redrawing) setFractalFromControls();
        }
    }
}
