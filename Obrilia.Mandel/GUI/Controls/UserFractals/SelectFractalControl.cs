using System;
using System.Windows.Forms;

using Obrilia.Basics.Controls;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.GUI.Controls;

namespace Obrilia.Mandel.GUI.Controls.UserFractals
{
    /// <summary>
    /// Control for selecting what kind of user fractal to create, and to determine what fractal that should be.
    /// </summary>
    internal partial class SelectFractalControl:UserFractalControl
    {
        /// <summary>
        /// Enumeration of the type of fractal that has been selected in the control. Needed in case Julia and Mandelbrot fractals share parameters that may be inadvertently changed.
        /// </summary>
        internal enum FractalTypeSelected { Mandelbrot, Julia }

        /// <summary>
        /// Family whose child control currently supplies BoundFractal. The child change handlers
        /// forward only when their family matches, so changes in the hidden child are ignored.
        /// </summary>
        private FractalTypeSelected fractalType;
        /// <summary>
        /// Set while displayNewValue changes cboFractalType.Text. Without it the selection handler
        /// would still compare against the old fractalType and pull in the other child's fractal.
        /// </summary>
        private bool redrawing = false;


        /// <summary>
        /// Creates the control and initialises variables.
        /// </summary>
        public SelectFractalControl()
        {
            InitializeComponent();
            BoundFractalChanged += new EventHandler(SelectFractalControl_BoundFractalChanged);
            mandelbrotControl.BoundFractalChanged += new EventHandler(mandelbrotControl_BoundFractalChanged);
            juliaControl.BoundFractalChanged += new EventHandler(juliaControl_BoundFractalChanged);
        }

        private void juliaControl_BoundFractalChanged(object sender, EventArgs e)
        {
            if (fractalType == FractalTypeSelected.Julia) this.BoundFractal = juliaControl.BoundFractal;
        }

        private void mandelbrotControl_BoundFractalChanged(object sender, EventArgs e)
        {
            if (fractalType == FractalTypeSelected.Mandelbrot) this.BoundFractal = mandelbrotControl.BoundFractal;
        }

        /// <summary>
        /// Display the Mandelbrot or Julia controls as required
        /// </summary>
        private void SelectFractalControl_BoundFractalChanged(object sender, EventArgs e)
        {
            displayNewValue();
        }


        /// <summary>
        /// Displays either the Mandelbrot or Julia control as required.
        /// </summary>
        private void displayNewValue()
        {
            redrawing = true;
            // A bound fractal of neither type leaves the selection and visibility as they were.
            if (this.BoundFractal is Engine.UserFractals.Mandelbrot)
            {
                cboFractalType.Text = "Mandelbrot Set";
                // fractalType is updated before the child receives the fractal, so the child's
                // change event matches the new family and is forwarded.
                fractalType = FractalTypeSelected.Mandelbrot;
                mandelbrotControl.BoundFractal = this.BoundFractal;
                mandelbrotControl.Visible = true;
                juliaControl.Visible = false;
            }
            else if (this.BoundFractal is Engine.UserFractals.Julia)
            {
                cboFractalType.Text = "Julia Set";
                fractalType = FractalTypeSelected.Julia;
                juliaControl.BoundFractal = this.BoundFractal;
                juliaControl.Visible = true;
                mandelbrotControl.Visible = false;
            }
            redrawing = false;
        }


        /// <summary>
        /// Show the Mandelbrot or Julia control, as required.
        /// </summary>
        private void cboFractalType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!redrawing)
            {
                FractalTypeSelected newFTS;
                // The text can only be one of the two list entries; any other value throws.
                if (cboFractalType.Text == "Mandelbrot Set") newFTS = FractalTypeSelected.Mandelbrot;
                else if (cboFractalType.Text == "Julia Set") newFTS = FractalTypeSelected.Julia;
                else throw new ArgumentException("Type of new fractal selected ("+cboFractalType.Text+") was not expected and cannot be handled");

                // Each child keeps the last fractal it held, so switching family restores that
                // family's earlier settings rather than starting over.
                if (newFTS != fractalType)
                {
                    if (newFTS==FractalTypeSelected.Julia)  // If we've swapped back to a Julia Set...
                    {
                        this.BoundFractal=juliaControl.BoundFractal;
                    }
                    if (newFTS==FractalTypeSelected.Mandelbrot) // If we've swapped back to a Mandelbrot Set... 
                    {
                        this.BoundFractal = mandelbrotControl.BoundFractal;
                    }
                }
            }
        }




        /// <summary>
        /// Changes the Editable property of the two controls that this control contains, in sympathy with this.Editable property.
        /// </summary>
        internal override void EditableChanged()
        {
            mandelbrotControl.Editable = this.Editable;
            juliaControl.Editable = this.Editable;
            cboFractalType.Enabled = this.Editable;
        }

        /// <summary>
        /// Changes the NextQuad property of the two controls that this control contains, in sympathy with this.NextQuad property.
        /// </summary>
        internal override void NextQuadChanged()
        {
            mandelbrotControl.NextQuad = this.NextQuad;
            juliaControl.NextQuad = this.NextQuad;
        }
    }
}
