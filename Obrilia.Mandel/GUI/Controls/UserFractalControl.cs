using System.Windows.Forms;
using Obrilia.Mandel.Engine;

namespace Obrilia.Mandel.GUI.Controls
{
    /// <summary>
    /// Common base class for controls that display fractals on a screen.
    /// </summary>
    internal class UserFractalControl : UserControl
    {
        private UserFractal boundFractal;
        private bool editable;
        private Quadrilateral nextQuad;

        internal event System.EventHandler BoundFractalChanged;

        private void OnBoundFractalChanged()
        {
            if (BoundFractalChanged != null)
                this.BoundFractalChanged(this, new System.EventArgs());
        }

        /// <summary>
        /// Bind a fractal to be displayed
        /// </summary>
        internal UserFractal BoundFractal
        {
            get
            {
                return this.boundFractal;
            }
            set
            {
                // The event fires when the old value was null, even if the new one is null too, or
                // when Equals reports a difference. The new reference is stored either way.
                bool different = this.boundFractal == null || !this.boundFractal.Equals(value);
                this.boundFractal = value;
                if (different)
                    this.OnBoundFractalChanged();
            }
        }

        /// <summary>
        /// The next Quadrilateral to be drawn on screen
        /// </summary>
        internal Quadrilateral NextQuad
        {
            get
            {
                return nextQuad;
            }
            set
            {
                // As with BoundFractal, any assignment while the current value is null counts as a
                // change.
                bool different = nextQuad == null || nextQuad != value;
                nextQuad = value;
                if (different)
                    NextQuadChanged();
            }
        }

        /// <summary>
        /// Whether or not the fractal is allowed to be 
        /// painted
        /// </summary>
        internal bool Editable
        {
            get { return editable; }
            set
            {
                // The hook runs on every assignment, even when the value is unchanged.
                editable = value;
                EditableChanged();
            }
        }

        /// <summary>
        /// Called when Editable is changed.
        /// To be overridden in child classes.
        /// </summary>
        internal virtual void EditableChanged()
        {
        }

        /// <summary>
        /// Called when NextQuad is changed.
        /// To be overridden in child classes.
        /// </summary>
        internal virtual void NextQuadChanged()
        {
        }

    }
}
