using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obrilia.Mandel.GUI.Controls
{
    public partial class RangeSelector : UserControl
    {
        /// <summary>
        /// Set while Repaint calls Refresh. Refresh raises Paint at once, and the Paint handler
        /// calls Repaint, so without this flag the two would call each other without end.
        /// </summary>
        bool redrawing;

        /// <summary>
        /// All three start transparent, so until a brush is assigned only the default background
        /// shows.
        /// </summary>
        private Brush brushBelowMin = Brushes.Transparent;
        private Brush brushInRegion = Brushes.Transparent;
        private Brush brushAboveMax = Brushes.Transparent;

        /// <summary>
        /// Invoked when MinimumValue and/or MaximumValue is changed
        /// </summary>
        public event EventHandler ValuesChanged;

        protected void OnValuesChanged(EventArgs args)
        {
            if (ValuesChanged != null)
                ValuesChanged(this, args);
        }

        public RangeSelector()
        {
            this.InitializeComponent();
        }

        // Repaints the RangeSelector, so that it matches the 
        // sizes and colours
        void Repaint()
        {
            redrawing = true;

            // First, paint the whole control by default
            this.Refresh();
            redrawing = false;

            // Work out the size of each brush size
            int leftWidth = (int)Math.Floor(this.Width * minimumValue / 100);
            // Floor on the left edge and ceiling on the right keep the in-range band at least as
            // wide as the exact range. With Width 120, minimum 21 and maximum 79: left 25 (from
            // 25.2), right 95 (from 94.8), middle 70, right-hand part 25.
            int rightWidth = (int)Math.Ceiling(this.Width * maximumValue / 100); // rounds up
            int midWidth = rightWidth - leftWidth;
            int overflowWidth = this.Width - rightWidth;
            Graphics g = this.CreateGraphics();
            // Each part is filled only when its width is positive, e.g. nothing is drawn left of
            // the band when the minimum is 0.
            if (leftWidth > 0)
            {
                // Below minimum region
                g.FillRectangle(brushBelowMin, new Rectangle(new Point(0, 0), new Size(leftWidth, this.Height)));
            }
            if (rightWidth > leftWidth)
            {
                // Between min and max regions
                g.FillRectangle(brushInRegion, new Rectangle(new Point(leftWidth, 0), new Size(midWidth, this.Height)));
            }
            if (rightWidth < this.Width)
            {
                // Above max region
                g.FillRectangle(brushAboveMax, new Rectangle(new Point(rightWidth, 0), new Size(overflowWidth, this.Height)));
            }
            g.Dispose();
        }

        /// <summary>
        /// The colour to use for the area below the minimum
        /// </summary>
        internal Brush BrushBelowMin
        {
            get { return brushBelowMin; }
            set
            {
                brushBelowMin = value;
                this.Repaint();
            }
        }

        /// <summary>
        /// The colour to use for the area in between the minimum and maximum values
        /// </summary>
        internal Brush BrushInRegion
        {
            get { return brushInRegion; }
            set
            {
                brushInRegion = value;
                this.Repaint();
            }
        }

        /// <summary>
        /// The colour to use for the area above the maximum
        /// </summary>
        internal Brush BrushAboveMax
        {
            get { return brushAboveMax; }
            set
            {
                brushAboveMax = value;
                this.Repaint();
            }
        }

        private void RangeSelector_Paint(object sender, PaintEventArgs e)
        {
            if (!redrawing)
                this.Repaint();
            }

        private double minimumValue = 20;

        /// <summary>
        /// The value to set the minimum to. Constrained to [0,100].
        /// </summary>
        internal double MinimumValue
        {
            get { return minimumValue; }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 100)
                    value = 100;
                // A value at or above the maximum pushes the old maximum down to the minimum and
                // becomes the new maximum, so minimum never exceeds maximum. With 20 and 80,
                // setting 90 gives 80 and 90.
                if (value < maximumValue)
                    minimumValue = value;
                else
                {
                    minimumValue = maximumValue;
                    maximumValue = value;
                }

                this.Repaint();
                this.OnValuesChanged(new EventArgs());
            }
        }

        private double maximumValue = 80;

        /// <summary>
        /// The value to set the maximum to. Constrained to [0,100].
        /// </summary>
        internal double MaximumValue
        {
            get { return maximumValue; }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 100)
                    value = 100;
                // Mirror of MinimumValue: with 20 and 80, setting 10 gives 10 and 20.
                if (value > minimumValue)
                    maximumValue = value;
                else
                {
                    maximumValue = minimumValue;
                    minimumValue = value;
                }

                this.Repaint();
                this.OnValuesChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Sets both values to their defaults, 0 and 100.
        /// </summary>
        internal void ResetValues()
        {
            minimumValue = 0;
            maximumValue = 100;

            this.Repaint();
            this.OnValuesChanged(new EventArgs());
        }

        /// <summary>
        /// Sets both values at once
        /// </summary>
        /// <param name="minimum">The new minimum value. If greater than the maximum,
        /// it will swap the two values.</param>
        /// <param name="maximum">The new maximum value. If less than the mimimum, it
        /// will swap the two values.</param>
        internal void SetNewValues(double minimum, double maximum)
        {
            // Constrain values to [0,100]
            if (minimum < 0)
                minimum = 0;
            if (maximum < 0)
                maximum = 0;
            if (minimum > 100)
                minimum = 100;
            if (maximum > 100)
                maximum = 100;

            // Make sure that minimum <= maximum
            if (minimum > maximum)
            {
                double temp = minimum;
                minimum = maximum;
                maximum = temp;
            }

            // Fields are set directly so the setters' swapping does not run again, and only one
            // repaint and one event follow.
            this.minimumValue = minimum;
            this.maximumValue = maximum;

            this.Repaint();
            this.OnValuesChanged(new EventArgs());
        }

        private void RangeSelector_MouseClick(object sender, MouseEventArgs e)
        {
            // Maps the click to a percentage, e.g. X 30 on a 120-pixel control gives 25. Outside
            // the band any button moves the nearer edge out to it; inside, left moves the minimum,
            // right moves the maximum, and other buttons do nothing.
            double positionValue = 100d * e.X / this.Width;
            bool click = (e.Button == MouseButtons.Left);
            bool rightClick = (e.Button == MouseButtons.Right);
            if (positionValue < minimumValue)
                this.MinimumValue = positionValue;
            else if (positionValue > maximumValue)
                this.MaximumValue = positionValue;
            else
            {
                if (click)
                    this.MinimumValue = positionValue;
                if (rightClick)
                    this.MaximumValue = positionValue;
            }
        }

    }
}
