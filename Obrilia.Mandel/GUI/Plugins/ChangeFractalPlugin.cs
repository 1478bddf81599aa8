/*
 * Lets the user view and edit which fractal the engine will draw next, and apply, cancel or draw
 * that choice. The selector control shows the engine's next fractal read-only until the edit
 * button is clicked. lastKnownFractal and lastKnownQuad record what was last loaded into the
 * control, so a stale view can be spotted. When the engine is idle and the next parameters are
 * unchanged, pending edits are left alone. Any change to the next parameters, or the engine
 * leaving idle, reloads the control and drops those edits. Applying keeps the current region when
 * the new fractal is similar to the old one, and otherwise uses the new fractal's whole area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Obrilia.Mandel;
using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.Properties;


namespace Obrilia.Mandel.GUI.Plugins
{
    public partial class ChangeFractalPlugin : ControlPanelPlugin
    {
        /// <summary>
        /// Next quad when the control was last loaded; null until the first load.
        /// </summary>
        private Quadrilateral lastKnownQuad;
        private UserFractal lastKnownFractal;

        internal ChangeFractalPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel) 
        {
            InitializeComponent();
            // Refreshes the region warning and the Apply button while the user edits.
            selectFractalControl1.BoundFractalChanged += new EventHandler(selectFractalControl1_BoundFractalChanged);
        }
        
        internal override string DisplayName
        {
            get { return "Change Fractal"; }
        }

        internal override string HelpURL
        {
            get { return "/help/3.0/advfeat/navigation/fractal.htm"; }
        }

        internal override Image Icon
        {
            get { return Resources.plugin_ChangeFractal; }
        }

       

        /// <summary>
        /// Reloads the control from the engine's next fractal and quad and makes it read-only.
        /// Pending edits are lost. The edit button is re-enabled only when the engine is idle.
        /// </summary>
        private void displayCurrentFractal()
        {
            lastKnownQuad = engine.NextQuad;
            lastKnownFractal = engine.NextFractal;

            selectFractalControl1.NextQuad = engine.NextQuad;
            selectFractalControl1.BoundFractal = engine.NextFractal;
            selectFractalControl1.Editable = false;   
            cmdStartEdit.Visible = true;
            cmdStartEdit.Enabled = engine.State.Category == ApplicationStateCategory.Idle;
            btnCancelEdit.Enabled = false;

            displayQuadWarnings();
        }

        private void displayQuadWarnings()
        {
            // Equals compares the edited fractal with the engine's next one; the warning and Apply
            // show only when they differ.
            lblQuadWarningHeading.Visible = lblQuadWarningDetail.Visible = btnApply.Enabled = !selectFractalControl1.BoundFractal.Equals(engine.NextFractal);

            // Similar fractals share a region, so the current region can be kept; otherwise Apply
            // uses the whole fractal.
            if (selectFractalControl1.BoundFractal.IsSimilar(engine.NextFractal))
                lblQuadWarningDetail.Text = "Current Region";
            else
                lblQuadWarningDetail.Text = "Whole Fractal";

        }

        private void setDrawNextState()
        {
            // Drawing next and resetting to the current display both need an idle engine and a
            // next fractal that differs from the one shown.
            btnDrawNext.Enabled = (cmdSetToCurrent.Enabled = engine.State == ApplicationState.Idle && engine.NextFractalChanged);
        }

        
        private void allowOrDisallowEditing()
        {
            if (engine.State.Category == ApplicationStateCategory.Idle)
            {
                // Reloads only when the cached values no longer match the engine, which keeps an
                // edit in progress while idle.
                if (lastKnownFractal == null || lastKnownQuad == null || !lastKnownFractal.Equals(engine.NextFractal) || !lastKnownQuad.Equals(engine.NextQuad))
                    displayCurrentFractal();
                cmdStartEdit.Enabled = true;
            }
            else
            {
                // A busy engine always forces a read-only reload and stops editing.
                displayCurrentFractal();
                cmdStartEdit.Enabled = false;
            }
        }

        private void selectFractalControl1_BoundFractalChanged(object sender, EventArgs e)
        {
            displayQuadWarnings();
        }


        internal override void EngineNextCalcParametersChanged(NextCalcParametersChangedArgs args)
        {
            // New next parameters always replace whatever the user was editing.
            displayCurrentFractal();
            setDrawNextState();
        }

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {
            allowOrDisallowEditing();
            setDrawNextState();
        }


        internal override void PluginNowCurrent()
        {

            // On the first show, or when the engine changed while another plugin was current, the
            // control is reloaded.
            if (lastKnownFractal == null || lastKnownQuad == null || !lastKnownFractal.Equals(engine.NextFractal) || !lastKnownQuad.Equals(engine.NextQuad))
            {
                displayCurrentFractal();
                lastKnownFractal = engine.NextFractal;
                lastKnownQuad = engine.NextQuad;
            }

            allowOrDisallowEditing();
            setDrawNextState();
        }

        private void cmdStartEdit_Click(object sender, EventArgs e)
        {
            selectFractalControl1.Editable = true;
            // The edit button is hidden while editing; Cancel or a reload brings it back.
            cmdStartEdit.Visible = false;
            cmdStartEdit.Enabled = false;
            btnCancelEdit.Enabled = true;
        }
        
        

        private void btnCancelEdit_Click(object sender, EventArgs e)
        {
            displayCurrentFractal();
        }

        private void btnDrawNext_Click(object sender, EventArgs e)
        {
            engine.DrawNext();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (selectFractalControl1.BoundFractal.IsSimilar(engine.NextFractal))    // The quadrilateral they are currently viewing of the previous fractal being displayed exists for the new fractal
                engine.SetNextFractal(selectFractalControl1.BoundFractal, engine.NextQuad);
            else
                engine.SetNextFractal(selectFractalControl1.BoundFractal, selectFractalControl1.BoundFractal.getMasterQuad(engine.NextQuad.Res));
        }

        private void cmdSetToCurrent_Click(object sender, EventArgs e)
        {
            // Resets the next fractal and quad to the ones on display; the engine's change
            // notification then reloads this panel.
            engine.SetNextFractal(engine.CurrentFractal, engine.CurrentQuad);
        }

       
    }
}
