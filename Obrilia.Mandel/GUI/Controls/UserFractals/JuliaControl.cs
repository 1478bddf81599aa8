using System;
using System.Linq;
using System.Windows.Forms;

using Obrilia.Basics.Controls;

namespace Obrilia.Mandel.GUI.Controls.UserFractals
{
    /// <summary>
    /// Describes the user control for a Julia Set user fractal.
    /// </summary>
    internal partial class JuliaControl:UserFractalControl
    {
        /// <summary>
        /// Set while redrawControls writes into the child controls, so their change events do not
        /// rebuild the fractal from half-updated values, such as a new X with the old Y.
        /// </summary>
        private bool redrawingControls = false;
        /// <summary>
        /// Create the control and initialise values
        /// </summary>
        public JuliaControl()
        {
            InitializeComponent();
            cboSmoothing.Text = "Off";
            BoundFractalChanged += new EventHandler(JuliaControl_BoundFractalChanged);
            // Attached only after the initial "Off" is set, so that assignment does not build a
            // fractal from the controls.
            cboSmoothing.SelectedIndexChanged += new EventHandler(cboSmoothing_SelectedIndexChanged);
            this.BoundFractal = new Engine.UserFractals.Julia(-1.25, 0, App.Enum.AutoDwellSettings.Default, false);
        }

        private void cboSmoothing_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!redrawingControls) setFractalFromControls();
        }

        private void JuliaControl_BoundFractalChanged(object sender, EventArgs e)
        {
            redrawControls();
        }

        /// <summary>
        /// Draw the controls.
        /// </summary>
        private void redrawControls()
        {
            redrawingControls = true;
            // BoundFractal must be a Julia here, or the cast throws InvalidCastException.
            Engine.UserFractals.Julia newJul = (Engine.UserFractals.Julia)BoundFractal;

            selectMaxDwell1.DrawValues(newJul, NextQuad);
            cboSmoothing.Text = (newJul.smoothing) ? "On" : "Off";
            tbxX.NumericValue = newJul.JuliaBase.Item1;
            tbxY.NumericValue = newJul.JuliaBase.Item2;

            redrawingControls = false;
        }

        /// <summary>
        /// Set the fractal from values in the controls.
        /// </summary>
        private void setFractalFromControls()
        {
            Engine.UserFractals.Julia newJul = (Engine.UserFractals.Julia)BoundFractal;
            bool smooth = (cboSmoothing.Text == "On");

            if (selectMaxDwell1.BoundSettings == App.Enum.AutoDwellSettings.Manual)
            {
                // In case someone fiddles with the control too much and actually ends up with a number less than 1
                newJul = new Engine.UserFractals.Julia(tbxX.NumericValue, tbxY.NumericValue, (selectMaxDwell1.NumericValue < 1 ? 1 : selectMaxDwell1.NumericValue), smooth);
            }
            else
            {
                newJul = new Engine.UserFractals.Julia(tbxX.NumericValue, tbxY.NumericValue, selectMaxDwell1.BoundSettings, smooth);
            }

            // Only a fractal that differs from the bound one is assigned, so an edit that leaves
            // the values the same does not replace it.
            if (!newJul.Equals(BoundFractal)) BoundFractal = newJul;
        }

        internal override void EditableChanged()
        {
            selectMaxDwell1.SetEditable(Editable);
            tbxX.Enabled = tbxY.Enabled = Editable;
            cboSmoothing.Enabled = Editable;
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
            if (!redrawingControls) setFractalFromControls();
        }

        private void tbx_NumericValueChanged(object sender, EventArgs e)
        {
            if (!redrawingControls) setFractalFromControls();
        }
    }
}
