/*
 * Shows the engine's current fractal name and the quadrilateral of the region on screen, in a
 * control panel plugin that cannot edit them. It keeps no copy of its own: it reads the engine
 * again both when it becomes the current plugin and whenever the engine reports new current
 * content, so the display stays in step with whatever the engine is showing now.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI.Controls;

namespace Obrilia.Mandel.GUI.Plugins
{
    /// <summary>
    /// Shows what is on screen now: the fractal and the region drawn, with its magnification.
    /// </summary>
    public class CurrentDisplayPlugin : ControlPanelPlugin
    {
        private Label lblPluginHeading;
        private Label lblCurrentFractal;
        private QuadrilateralControl quadrilateralControl1;

        internal CurrentDisplayPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel)
        {
            lblPluginHeading = new Label { AutoSize = true, Location = new Point(10, 8), Text = "Current Display" };
            lblPluginHeading.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblCurrentFractal = new Label { AutoSize = true, Location = new Point(3, 36) };
            lblCurrentFractal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            quadrilateralControl1 = new QuadrilateralControl { Location = new Point(0, 56), Size = new Size(200, 240) };
            // Hiding the editing controls lets the quadrilateral be shown without being changed
            // from this plugin.
            quadrilateralControl1.EditingMode = QuadrilateralControl.EditingModes.ControlsHidden;
            Controls.AddRange(new Control[] { lblPluginHeading, lblCurrentFractal, quadrilateralControl1 });
        }

        internal override string DisplayName
        {
            get { return "Current Display"; }
        }

        internal override Image Icon
        {
            get { return Properties.Resources.plugin_CurrentDisplay; }
        }

        internal override void PluginNowCurrent()
        {
            showCurrent();
        }

        internal override void EngineCurrentContentChanged(CurrentContentChangedArgs args)
        {
            showCurrent();
        }

        /// <summary>
        /// Both refresh paths come here. Because nothing is cached between calls, each refresh
        /// reflects the engine at that moment.
        /// </summary>
        private void showCurrent()
        {
            // Nothing is shown until the engine has drawn its first image.
            if (engine.CurrentQuad == null) return;
            lblCurrentFractal.Text = "Fractal: " + engine.CurrentFractal;
            quadrilateralControl1.Quadrilateral = engine.CurrentQuad;
        }
    }
}
