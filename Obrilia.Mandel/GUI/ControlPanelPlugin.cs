using System;
using System.Windows.Forms;
using System.Drawing;
using Obrilia.Mandel.Engine.Application;

namespace Obrilia.Mandel.GUI
{
	/// <summary>
	/// Base for every side-panel tool. Subclasses must override DisplayName and Icon: the base
	/// getters throw, and ControlPanel reads both when the plugin is added. The Engine and Picture
	/// handlers are empty by default and are called only while the plugin is active.
	/// </summary>
	public class ControlPanelPlugin : UserControl
	{
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTipNotification;
        private Button btnHidden;
        /// <summary>
        /// This constructor builds no child components. Only the two-argument constructor calls
        /// InitializeComponent, so only it creates toolTipNotification.
        /// </summary>
        public ControlPanelPlugin()
        {
        }

        /// <summary>
        /// Engine and ControlPanel have private setters, so they are fixed once construction ends.
        /// </summary>
        internal ControlPanelPlugin(ApplicationEngine engine, ControlPanel cpanel) : this()
        {
			InitializeComponent();
            this.engine = engine;
            ControlPanel = cpanel;
		}

        // The display name of the plugin
        internal virtual String DisplayName
        {
            get { throw new System.NotImplementedException("Must set Display Name for each Control Panel Plugin"); }
        }

        // The icon of the plugin
        internal virtual Image Icon
        {
            get { throw new System.NotImplementedException("Must set icon for each Control Panel Plugin"); }
        }

        // The engine that is associated with the plugin
        internal ApplicationEngine engine { get; private set; }

        // The control panel containing this plugin
        internal ControlPanel ControlPanel { get; private set; }

		// Handle an application state change - a plugin should override this method if it has to do 
		// anything about an application state change; but it will automatically be
		// notified of application state changes when it is active
 		internal virtual void EngineApplicationStateChanged(ApplicationStateChangedArgs args)
		{		}

        // Handle a new values for the next calc event - a plugin should override this method if it has to do 
        // anything about it; but it will automatically be notified if the plugin is active
        internal virtual void EngineNextCalcParametersChanged(NextCalcParametersChangedArgs args)
        { }

        // Handle choosing a new next colour map
        internal virtual void EngineNextColourMapChanged(System.EventArgs args)
        { }

        // Handle current content change event - a plugin should override this method if it has to do 
        // anything about it; but it will automatically be notified if the plugin is active
        internal virtual void EngineCurrentContentChanged(CurrentContentChangedArgs args)
        { }
        

        // Handle an engine operation updated - a plugin should override this method if it has to do
        // anything with this new information
        internal virtual void EngineOperationProgressUpdated(OperationProgressUpdatedArgs args)
        { }

        // Called by the control panel when a plugin becomes the current one
        internal virtual void PluginNowCurrent()
        { }

        // Called by the control panel to allow plugins to peform time-related action, such 
        // as repainting a progress bar
        internal virtual void ControlPanelClockTick()
        { }

        // Handle mouse being moved over the picture box
        internal virtual void PictureBoxMouseMoved(MouseEventArgs args)
        { }

        // Handle mouse moving off the picture box
        internal virtual void PictureBoxMouseLeave(EventArgs args)
        { }

        // Display a helpful tooltip
        internal void ShowNotificationToolTip(String message, int duration)
        {
            // Duration is in milliseconds. The tooltip shows as a balloon anchored to this plugin.
            toolTipNotification.Show(message, this, duration);
        }

        internal virtual String HelpURL
        {
            // Empty means ControlPanel uses the main window help topic instead.
            get { return ""; }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTipNotification = new System.Windows.Forms.ToolTip(this.components);
            this.btnHidden = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // toolTipNotification
            // 
            this.toolTipNotification.IsBalloon = true;
            // 
            // btnHidden
            // 
            this.btnHidden.Location = new System.Drawing.Point(27, 191);
            this.btnHidden.Name = "btnHidden";
            this.btnHidden.Size = new System.Drawing.Size(0, 0);
            this.btnHidden.TabIndex = 0;
            this.btnHidden.Text = "button1";
            this.btnHidden.UseVisualStyleBackColor = true;
            // 
            // ControlPanelPlugin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnHidden);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "ControlPanelPlugin";
            this.Size = new System.Drawing.Size(200, 400);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
