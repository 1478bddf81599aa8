using System.Drawing;
using System.Windows.Forms;

namespace Obrilia.MandelBootstrap
{
    /// <summary>
    /// Shown while the program loads; the main window closes it once it has loaded.
    /// </summary>
    class SplashScreen : Form
    {
        public SplashScreen()
        {
            Label title = new Label { Dock = DockStyle.Fill, Text = "Mandelbrot Explorer\r\n\r\nLoading...", TextAlign = ContentAlignment.MiddleCenter };
            title.Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
            Controls.Add(title);
            ClientSize = new Size(360, 160);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
