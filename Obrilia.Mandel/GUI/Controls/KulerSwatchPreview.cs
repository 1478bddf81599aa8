using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Kuler;

namespace Obrilia.Mandel.GUI.Controls
{
    /// <summary>
    /// Shows the colours of a Kuler theme side by side, each in an equal strip.
    /// </summary>
    internal class KulerSwatchPreview : UserControl
    {
        private Color[] colours = new Color[0];

        public KulerSwatchPreview()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        internal void SetTheme(ColourTheme theme)
        {
            SetTheme(Array.ConvertAll(theme.Swatches, swatch => swatch.Colour));
        }

        internal void SetTheme(Color[] colours)
        {
            this.colours = colours;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintSwatches(e.Graphics, ClientRectangle, colours);
        }

        /// <summary>
        /// Fills the area with the colours, left to right; the last strip takes up any rounding.
        /// </summary>
        internal static void PaintSwatches(Graphics g, Rectangle area, Color[] colours)
        {
            for (int i = 0; i < colours.Length; i++)
            {
                int left = area.Left + area.Width * i / colours.Length;
                int right = area.Left + area.Width * (i + 1) / colours.Length;
                using (Brush brush = new SolidBrush(colours[i]))
                {
                    g.FillRectangle(brush, left, area.Top, right - left, area.Height);
                }
            }
        }
    }

    /// <summary>
    /// One result of a Kuler search: the theme's name above its colours. It draws everything
    /// itself, so a click anywhere on it is its own Click.
    /// </summary>
    internal class KulerThemeSummary : UserControl
    {
        private ColourTheme theme;

        public KulerThemeSummary()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The slot of this control among the results
        /// </summary>
        internal int ControlIndex { get; set; }

        internal void SetKulerTheme(ColourTheme theme)
        {
            this.theme = theme;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (theme == null) return;
            TextRenderer.DrawText(e.Graphics, theme.Name, Font, new Rectangle(2, 0, Width - 4, 15), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            KulerSwatchPreview.PaintSwatches(e.Graphics, new Rectangle(2, 16, Width - 6, Height - 20),
                Array.ConvertAll(theme.Swatches, swatch => swatch.Colour));
        }
    }
}
