/*
 * Shows and edits the region the engine will draw next, along with the name of the next fractal.
 * The engine's NextQuad is copied into the QuadrilateralControl when calculation parameters or the
 * application state change, or when the plugin becomes current. User edits go back through the
 * control's QuadrilateralChanged handler to engine.SetNextQuad. While the engine is not idle,
 * editing and every button are disabled. The two shortcut buttons only replace the control's
 * quadrilateral, either with the region now displayed or with the next fractal's full extent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.Engine.Fractals;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI.Controls;

namespace Obrilia.Mandel.GUI.Plugins
{
    public class NextQuadPlugin : ControlPanelPlugin
    {
        private IContainer components = null;
        private QuadrilateralControl quadrilateralControl1;
        private Label label1;
        private Button btnDrawNext;
        private Button cmdSetToCurrent;
        private ToolTip toolTip1;
        private Button cmdZoomAllOut;
        private Label lblCurrentFractal;

        internal NextQuadPlugin(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Determines the next quadrilateral to show and displays it (if any)
        /// </summary>
        private void setDisplayedQuadrilateral()
        {
            // When the engine has no next quad, the label, the control and the Draw Next state are
            // all left as they were.
            if (engine.NextQuad != null)
            {
                lblCurrentFractal.Text = "Fractal: " + engine.NextFractal;

                quadrilateralControl1.Quadrilateral = engine.NextQuad;

                setDrawNextState();
            }
        }

        /// <summary>
        /// Determines if the "Draw Next" button should be enabled
        /// </summary>
        private void setDrawNextState()
        {
            // Drawing is offered only when idle and the next fractal or colour map differs from the one drawn.
            btnDrawNext.Enabled = engine.State == ApplicationState.Idle && (engine.NextFractalChanged || engine.NextColourMapChange);
        }


        /********************************************************
         *        internal methods used by the core           *
         ********************************************************/

        /// <summary>
        /// The controlpanel can call this to communicate any changes in the engine which this plugin may need
        /// </summary>
        internal override void EngineNextCalcParametersChanged(NextCalcParametersChangedArgs args)
        {
            setDisplayedQuadrilateral();
        }

        internal override void PluginNowCurrent()
        {
            setDisplayedQuadrilateral();
            setEditability();
        }

        internal override string DisplayName
        {
            get { return "Next Area to Draw"; }
        }

        internal override System.Drawing.Image Icon
        {
            get { return Properties.Resources.plugin_NextArrow; }
        }

        internal override string HelpURL
        {
            get { return "/help/3.0/advfeat/navigation/next.htm"; }
        }

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {
            setDisplayedQuadrilateral(); // so we can get a refreshed quad after a new calc
            setEditability();            // so the editability is updated when the calc is started/finished
            setDrawNextState();          // so we can get a drawNext when fractal changed during a calc
        }

        private void setEditability()
        {
            // Editing is allowed only while idle; in any other state the control's inputs are
            // disabled.
            if (engine.State == ApplicationState.Idle)
            {
                quadrilateralControl1.EditingMode = QuadrilateralControl.EditingModes.Editable;
            }
            else
            {
                quadrilateralControl1.EditingMode = QuadrilateralControl.EditingModes.ControlsDisabled;
            }

            // Each shortcut is offered only while idle and only when it would change something,
            // judged by Equals against the target quad.
            cmdSetToCurrent.Enabled = engine.State == ApplicationState.Idle && !quadrilateralControl1.Quadrilateral.Equals(engine.CurrentQuad);

            cmdZoomAllOut.Enabled = engine.State == ApplicationState.Idle && !quadrilateralControl1.Quadrilateral.Equals(getMasterQuad());
        }

        private void btnDrawNext_Click(object sender, EventArgs e)
        {
            engine.DrawNext();
        }

        private void quadrilateralControl1_QuadrilateralChanged(object sender, EventArgs e)
        {
            // The engine is called only when the control's quadrilateral differs, by !=, from
            // engine.NextQuad. After every edit, the shortcut buttons are re-evaluated.
            if (engine.NextQuad != quadrilateralControl1.Quadrilateral)
                engine.SetNextQuad(quadrilateralControl1.Quadrilateral);

            setEditability();
        }

        /// <summary>
        /// Returns the master Quad details based on the current display Quad and the next fractal
        /// </summary>
        private Quadrilateral getMasterQuad()
        {
            // The master quad is built by the next fractal at the resolution of the quad now
            // displayed, so zooming all out keeps the current resolution.
            return engine.NextFractal.getMasterQuad(engine.CurrentQuad.Res);
        }

        private void cmdSetToCurrent_Click(object sender, EventArgs e)
        {
            // Only the control is set here; the engine is updated through
            // quadrilateralControl1_QuadrilateralChanged.
            quadrilateralControl1.Quadrilateral = engine.CurrentQuad;
        }

        private void cmdZoomAllOut_Click(object sender, EventArgs e)
        {
            quadrilateralControl1.Quadrilateral = getMasterQuad();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.quadrilateralControl1 = new QuadrilateralControl();
            this.label1 = new Label();
            this.btnDrawNext = new Button();
            this.cmdSetToCurrent = new Button();
            this.cmdZoomAllOut = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.lblCurrentFractal = new Label();
            this.SuspendLayout();
            // 
            // quadrilateralControl1
            // 
            this.quadrilateralControl1.EditingMode = QuadrilateralControl.EditingModes.Editable;
            this.quadrilateralControl1.Location = new Point(0, 56);
            this.quadrilateralControl1.Name = "quadrilateralControl1";
            this.quadrilateralControl1.Size = new Size(200, 240);
            this.quadrilateralControl1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.quadrilateralControl1, "The co-ordinates of the next area to be drawn can be viewed and set here");
            this.quadrilateralControl1.QuadrilateralChanged += new EventHandler(this.quadrilateralControl1_QuadrilateralChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(132, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Next Area to Draw";
            this.toolTip1.SetToolTip(this.label1, "This plugin allows you to view and set the next area\r\nto be drawn within the current fractal. There is a\r\ndifferent plugin to change the fractal.");
            // 
            // btnDrawNext
            // 
            this.btnDrawNext.Image = Properties.Resources.btn_Play;
            this.btnDrawNext.Location = new Point(60, 350);
            this.btnDrawNext.Name = "btnDrawNext";
            this.btnDrawNext.Size = new Size(80, 40);
            this.btnDrawNext.TabIndex = 4;
            this.btnDrawNext.Text = "Draw Next";
            this.btnDrawNext.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDrawNext, "Draw the next region (only enabled when the region has changed)");
            this.btnDrawNext.UseVisualStyleBackColor = true;
            this.btnDrawNext.Click += new EventHandler(this.btnDrawNext_Click);
            // 
            // cmdSetToCurrent
            // 
            this.cmdSetToCurrent.Location = new Point(3, 302);
            this.cmdSetToCurrent.Name = "cmdSetToCurrent";
            this.cmdSetToCurrent.Size = new Size(80, 40);
            this.cmdSetToCurrent.TabIndex = 2;
            this.cmdSetToCurrent.Text = "Current Display";
            this.toolTip1.SetToolTip(this.cmdSetToCurrent, "Click to reset the next area to be drawn back to the currently displayed region of the fractal");
            this.cmdSetToCurrent.UseVisualStyleBackColor = true;
            this.cmdSetToCurrent.Click += new EventHandler(this.cmdSetToCurrent_Click);
            // 
            // cmdZoomAllOut
            // 
            this.cmdZoomAllOut.Location = new Point(117, 302);
            this.cmdZoomAllOut.Name = "cmdZoomAllOut";
            this.cmdZoomAllOut.Size = new Size(80, 40);
            this.cmdZoomAllOut.TabIndex = 3;
            this.cmdZoomAllOut.Text = "Zoom Right Out";
            this.toolTip1.SetToolTip(this.cmdZoomAllOut, "Click to set the next area to be drawn to be the entire fractal, with no zooming in at all");
            this.cmdZoomAllOut.UseVisualStyleBackColor = true;
            this.cmdZoomAllOut.Click += new EventHandler(this.cmdZoomAllOut_Click);
            // 
            // lblCurrentFractal
            // 
            this.lblCurrentFractal.AutoSize = true;
            this.lblCurrentFractal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCurrentFractal.Location = new Point(3, 36);
            this.lblCurrentFractal.Name = "lblCurrentFractal";
            this.lblCurrentFractal.Size = new Size(140, 13);
            this.lblCurrentFractal.TabIndex = 5;
            this.lblCurrentFractal.Text = "Fractal: Mandelbrot Set";
            this.toolTip1.SetToolTip(this.lblCurrentFractal, "The currently displayed fractal");
            // 
            // NextQuadPlugin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblCurrentFractal);
            this.Controls.Add(this.cmdZoomAllOut);
            this.Controls.Add(this.cmdSetToCurrent);
            this.Controls.Add(this.btnDrawNext);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.quadrilateralControl1);
            this.MaximumSize = new Size(200, 0);
            this.MinimumSize = new Size(200, 400);
            this.Name = "NextQuadPlugin";
            this.Size = new Size(200, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
