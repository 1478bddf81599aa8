/*
 * A fixed-size control panel plugin holding a single button, built from the engine and panel that
 * the base plugin class receives. It supplies the display name and icon the control panel shows
 * for it, and it overrides the plugin callbacks for state changes, progress updates, mouse moves,
 * clock ticks and becoming current.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


using Obrilia.Mandel.Engine;
using Obrilia.Mandel.Engine.Application;


namespace Obrilia.Mandel.GUI.Plugins
{
    public class TestPluginA : ControlPanelPlugin
    {
        private IContainer components;
        
        
        private System.Windows.Forms.Button cmdLoadFacebook;
		
		
		
        #region   INITIALIZATION

        /// <summary>
        /// The engine and panel go to the base class first, and then InitializeComponent creates
        /// the button and wires its Click handler, so the button exists before any callback can
        /// reach it.
        /// </summary>
        internal TestPluginA(ApplicationEngine engine, ControlPanel panel) : base(engine, panel)
        {
            InitializeComponent();
        }

        #endregion -INITIALIZATION



        #region  PROPERTIES

        internal override string DisplayName
        {
            get { return "Test Panel"; }
        }

        internal override Image Icon
        {
            get { return Properties.Resources.Star; }
        }

        #endregion -PROPERTIES



        #region  METHODS

        internal override void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
        {

        }

        internal override void PictureBoxMouseMoved(MouseEventArgs args)
        {

        }

        internal override void ControlPanelClockTick()
        {
        }

        internal override void PluginNowCurrent()
        {
        }

        internal override void EngineOperationProgressUpdated(OperationProgressUpdatedArgs args)
        {
        }

        private void cmdLoadFacebook_Click(object sender, EventArgs e)
        {

        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        #endregion -METHODS






        #region  DISPOSAL

        /// <summary>
        /// The designer container is released only when disposing is true, and only if it was
        /// created, before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion -DISPOSAL



        #region  WINDOWS FORM DESIGNER




        /// <summary>
        /// MaximumSize with a height of 0 means no height limit, so together with MinimumSize the
        /// width stays at 200 and the height is at least 400.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdLoadFacebook = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmdLoadFacebook
            // 
            this.cmdLoadFacebook.Location = new System.Drawing.Point(30, 13);
            this.cmdLoadFacebook.Name = "cmdLoadFacebook";
            this.cmdLoadFacebook.Size = new System.Drawing.Size(141, 23);
            this.cmdLoadFacebook.TabIndex = 0;
            this.cmdLoadFacebook.Text = "Facebook Upload";
            this.cmdLoadFacebook.UseVisualStyleBackColor = true;
            this.cmdLoadFacebook.Click += new System.EventHandler(this.cmdLoadFacebook_Click);
            // 
            // TestPluginA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdLoadFacebook);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "TestPluginA";
            this.Size = new System.Drawing.Size(200, 400);
            this.ResumeLayout(false);

		}
		#endregion -WINDOWS FORM DESIGNER
	}
}
