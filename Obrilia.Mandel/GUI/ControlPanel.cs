using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Basics.Controls;
using Obrilia.Mandel.Engine.ColourMaps;
using Obrilia.Mandel.App.Enum;

namespace Obrilia.Mandel.GUI
{
	/// <summary>
	/// Side panel for the plugins. Panel1 holds the picture combo and up to eight favourite
	/// buttons; Panel2 holds only the active plugin. Plugins, buttons and combo items share one
	/// index: entry i of each belongs to the same plugin.
	/// </summary>
	internal class ControlPanel : System.Windows.Forms.UserControl
	{
        // List of plugins; one is active at any one time (this depends on what
        // the user has selected in the combo box)
        private List<ControlPanelPlugin> plugins;
        /// <summary>
        /// Every plugin gets a button, even if it is never shown. RefreshButtons only decides which
        /// buttons sit in Panel1.
        /// </summary>
        private List<CheckBox> buttons;
        /// <summary>
        /// Index into plugins, buttons and combo items. It stays null until the first plugin is
        /// added, and every forwarder checks for null first.
        /// </summary>
        private int? activePlugin;

        // Object to use to lock this class to ensure that there is no concurrency
        // in crucial parts
        private Object lockObject;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private SplitContainer cpanelSplitContainer;


		public ControlPanel()
		{
			InitializeComponent();
            plugins = new List<ControlPanelPlugin>();
            buttons = new List<CheckBox>();
            activePlugin = null;
            lockObject = new Object();
		}
        

        // Add all the relevant listeners for the engine
        internal void AddEngineListeners(ApplicationEngine engine)
        {
             // Add a listener for an application state change event
            engine.ApplicationStateChanged +=
                new ApplicationStateChangedHandler(
                (Object sender, ApplicationStateChangedArgs args) =>
                {
                    // Engine events go only to the active plugin. Inactive plugins miss them, so
                    // PluginNowCurrent is a plugin's chance to catch up.
                    if (activePlugin != null) { plugins[(int)activePlugin].EngineApplicationStateChanged(args); }

                }
            );

            // Add a listener for a new calc parameter event
            engine.NextCalcParametersChanged +=
                new NextCalcParametersChangedHandler(
                (Object sender, NextCalcParametersChangedArgs args) =>
                {
                    if (activePlugin != null) { plugins[(int)activePlugin].EngineNextCalcParametersChanged(args); }

                }
            );

            // Add a listener for current content changed
            engine.CurrentContentChanged +=
                new CurrentContentChangedHandler(
                (Object sender, CurrentContentChangedArgs args) =>
                {
                    if (activePlugin != null) { plugins[(int)activePlugin].EngineCurrentContentChanged(args); }

                }
            );

            // Add a listener for operation progress
            engine.OperationProgressUpdated +=
                new OperationProgressUpdatedHandler(
                (Object sender, OperationProgressUpdatedArgs args) =>
                {
                    if (activePlugin != null) { plugins[(int)activePlugin].EngineOperationProgressUpdated(args); }

                }
            );

            // Add a listener for changes to the next colour map
            engine.NextColourMapChanged += 
                new EventHandler(
                (Object sender, EventArgs args) =>
                {
                    if (activePlugin != null) { plugins[(int)activePlugin].EngineNextColourMapChanged(args); }

                }
            );
        }

        // Add all the plugins
        internal void AddPlugins(ApplicationEngine engine, HelpProvider helpProvider)
        {
            // Iterate through the list of all available plugins, create them,
            // and add them to the plugin list in this control panel
            foreach (ControlPanelPluginInfo plugin in ControlPanelPluginInfo.AllPlugins)
            {
                // The order of AllPlugins fixes each plugin's index in all three parallel lists.
                AddPlugin(plugin.GetPlugin(engine, this), false, plugin.Indent, helpProvider);
            }
            // Laid out once, after all buttons exist, rather than once per plugin.
            RefreshButtons();

            // Editing the favourites in the preferences moves the buttons without a restart.
            Obrilia.Mandel.App.Settings.Preferences.Default.PropertyChanged +=
                new System.ComponentModel.PropertyChangedEventHandler(Default_PropertyChanged);
        }
        
        void Default_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PluginFavourites")
            {
                RefreshButtons();
            }
        }
                
        // Add one plugin to the list of plugins (also adds the plugin's button to the collection of buttons)
        private void AddPlugin(ControlPanelPlugin plugin, bool hasButton, int indent, HelpProvider helpProvider)
        {
            lock (lockObject)
            {
                plugins.Add(plugin);

                // Ensure the plugin will dock in place
                plugin.Dock = System.Windows.Forms.DockStyle.Fill;

                // Suspend layout until both plugin and button are added
                this.SuspendLayout();
                // An empty HelpURL falls back to the main window help topic.
                this.cpanelSplitContainer.Panel1.SuspendLayout();

                // Add help for the plugin
                string helpStr = ((plugin.HelpURL == "")
                    ?   Properties.Resources.MainWindowHelp
                    :   plugin.HelpURL);
                helpProvider.SetHelpNavigator(plugin, HelpNavigator.Topic);
                helpProvider.SetHelpKeyword(plugin, helpStr);

                // Create and add the button
                CheckBox newButton = new CheckBox();
                // The 24 px size matches the 24 px step used in RefreshButtons.
                newButton.Size = new System.Drawing.Size(24, 24);
                newButton.Appearance = Appearance.Button;
                newButton.Image = plugin.Icon;
                // CheckedChanged also fires on uncheck. The handler ignores unchecks.
                newButton.CheckedChanged += new System.EventHandler(this.button_checkedChanged);

                // Add help for the button
                helpProvider.SetHelpNavigator(newButton, HelpNavigator.Topic);
                helpProvider.SetHelpKeyword(newButton, helpStr);

                panelButtonToolTips.SetToolTip(newButton, plugin.DisplayName);

                buttons.Add(newButton);
                // Each indent level is 16 px, e.g. indent 2 gives 32 px.
                pluginSelectorCombo.Items.Add(new PictureComboBoxItem(plugin.DisplayName, plugin.Icon, indent * 16));

                // If there is no active plugin yet, make the first one active
                if (activePlugin == null)
                {
                    // Only the first plugin added takes this branch, so plugin 0 is active after
                    // loading.
                    SetActivePlugin(0);
                }

                // Now apply the changes
                this.cpanelSplitContainer.Panel1.ResumeLayout();
                this.ResumeLayout();
            }
        }
        internal void RefreshButtons()
        {
            // Start off at 0, showing at most 8 buttons
            int index = 0;
            // Eight buttons at 24 px is 192 px, which fits the 200 px panel width.
            int max = 8;

            // First remove all existing
            foreach(CheckBox btn in buttons)
            {
                // Buttons are removed but not disposed. They stay in the list for the next
                // refresh.
                this.cpanelSplitContainer.Panel1.Controls.Remove(btn);
            }

            // Now add one by one
            for(int i = 0; i < plugins.Count; i++)
            {
                // Only show favourites, up to the maximum
                if(ControlPanelPluginInfo.PluginIsFavourite(plugins[i].GetType().Name) && index < max)
                {
                   // Placed by shown count, not plugin index, so there are no gaps. The third
                   // favourite sits at x = 48 whatever its plugin index.
                   buttons[i].Location = new System.Drawing.Point(24 * index, 0);
                   this.cpanelSplitContainer.Panel1.Controls.Add(buttons[i]);
                   index++;
                }
            }
        }

        // Notify the active plugin of a mouse move on the picture box
        internal void PictureBoxMouseMoved(MouseEventArgs args)
        {
            // Mouse events, like engine events, reach only the active plugin.
            if (activePlugin != null) { plugins[(int)activePlugin].PictureBoxMouseMoved(args); }
        }

        // Notify the active plugin of a mouse leave on the picture box
        internal void PictureBoxMouseLeave(EventArgs args)
        {
            if (activePlugin != null) { plugins[(int)activePlugin].PictureBoxMouseLeave(args); }
        }

        private void button_checkedChanged(object sender, System.EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                // The button's list index equals the plugin and combo index. Changing the combo
                // then activates the plugin.
                pluginSelectorCombo.SelectedIndex = buttons.IndexOf((CheckBox)sender);
            }
        }

        // Change the active plugin
        private void SetActivePlugin(int index)
        {
            lock (lockObject)
            {
                // Check the plugin index is okay
                if (index < 0 || index >= plugins.Count)
                    throw new System.IndexOutOfRangeException("Cannot set active plugin to " + index +
                        " when there are only " + plugins.Count + " plugins");

                // Don't re-layout while changing plugins
                this.cpanelSplitContainer.Panel2.SuspendLayout();
                this.cpanelSplitContainer.Panel1.SuspendLayout();
                this.SuspendLayout();

                // Remove the currently active plugin from the panel
                if (activePlugin != null)
                {
                    // The old plugin leaves Panel2 before the new one enters, so Panel2 never
                    // holds two.
                    this.cpanelSplitContainer.Panel2.Controls.Remove(plugins[(int)activePlugin]);

                    // Mark the appropriate button as unchecked
                    buttons[(int)activePlugin].Checked = false;
                }

                // Add the next plugin to the panel
                this.cpanelSplitContainer.Panel2.Controls.Add(plugins[index]);

                // Mark the appropriate button as checked
                pluginSelectorCombo.SelectedIndex = index;
                // Setting Checked fires button_checkedChanged, which writes this index back to the
                // combo. That call re-enters this method on the same thread; Monitor locks are
                // re-entrant, so it does not deadlock.
                buttons[index].Checked = true;

                // Mark this as the current plugin
                activePlugin = index;

                // Allow layout now
                this.cpanelSplitContainer.Panel2.ResumeLayout();
                this.cpanelSplitContainer.Panel1.ResumeLayout();

                // Called after activePlugin is updated, so ActivePlugin already returns this
                // plugin inside PluginNowCurrent.
                plugins[(int)activePlugin].PluginNowCurrent();

                this.ResumeLayout();
            }
        }

        private void pluginSelectorCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetActivePlugin(pluginSelectorCombo.SelectedIndex);
        }

        /// <summary>
        /// The timer ticks every 200 ms, which is five ticks a second, and only the active plugin
        /// is told.
        /// </summary>
        private void handleClockTick()
        {
            // Only do something if there's a current plugin
            if (activePlugin != null)
            {
                plugins[(int)activePlugin].ControlPanelClockTick();
            }
        }

        /// <summary>
        /// The getter returns an empty string when no plugin is active.
        /// </summary>
        internal String CurrentPluginDisplayName 
        {
            get
            {
                // If there isn't a plugin there return an empty string; otherwise
                // return the name of the active plugin
                if (activePlugin == null) { return ""; }
                else { return plugins[(int)activePlugin].DisplayName; }
            }
            set
            {
                for (int i = 0; i < plugins.Count; ++i)
                {
                    // The match is exact, and the first plugin with that name wins.
                    if (plugins[i].DisplayName == value) { SetActivePlugin(i);  return; }
                }
                // An unknown name leaves the active plugin unchanged.
                throw new ArgumentException("Cannot select the requested plugin; there is not one called " + value);
            }
        }

        internal ControlPanelPlugin ActivePlugin
        {
            // Null until the first plugin has been added.
            get { return (activePlugin == null ? null : plugins[(int)activePlugin]); }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            handleClockTick();
        }

        private void pluginSelectorCombo_ButtonClick(object sender, EventArgs e)
        {
            pluginSelectorCombo.DroppedDown = !pluginSelectorCombo.DroppedDown;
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
				// Only the active plugin and the favourites are children, so the rest go here.
				foreach (ControlPanelPlugin plugin in plugins) plugin.Dispose();
				foreach (CheckBox button in buttons) button.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.cpanelSplitContainer = new System.Windows.Forms.SplitContainer();
            this.pluginSelectorCombo = new PictureComboBox();
            this.panelButtonToolTips = new System.Windows.Forms.ToolTip(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.cpanelSplitContainer.Panel1.SuspendLayout();
            this.cpanelSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // cpanelSplitContainer
            // 
            this.cpanelSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cpanelSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cpanelSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.cpanelSplitContainer.IsSplitterFixed = true;
            this.cpanelSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.cpanelSplitContainer.Name = "cpanelSplitContainer";
            this.cpanelSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // cpanelSplitContainer.Panel1
            // 
            this.cpanelSplitContainer.Panel1.Controls.Add(this.pluginSelectorCombo);
            this.cpanelSplitContainer.Size = new System.Drawing.Size(200, 459);
            this.cpanelSplitContainer.SplitterDistance = 53;
            this.cpanelSplitContainer.TabIndex = 0;
            // 
            // pluginSelectorCombo
            // 
            this.pluginSelectorCombo.DropDownWidth = 191;
            this.pluginSelectorCombo.DroppedDown = false;
            this.pluginSelectorCombo.ItemHeight = 18;
            this.pluginSelectorCombo.Location = new System.Drawing.Point(2, 27);
            this.pluginSelectorCombo.MaxDropDownItems = 8;
            this.pluginSelectorCombo.Name = "pluginSelectorCombo";
            this.pluginSelectorCombo.SelectedIndex = -1;
            this.pluginSelectorCombo.Size = new System.Drawing.Size(194, 21);
            this.pluginSelectorCombo.StaticDisplayItem = null;
            this.pluginSelectorCombo.TabIndex = 1;
            this.pluginSelectorCombo.SelectedIndexChanged += new System.EventHandler(this.pluginSelectorCombo_SelectedIndexChanged);
            this.pluginSelectorCombo.ButtonClick += new System.EventHandler(this.pluginSelectorCombo_ButtonClick);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ControlPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cpanelSplitContainer);
            this.MaximumSize = new System.Drawing.Size(200, 0);
            this.MinimumSize = new System.Drawing.Size(200, 459);
            this.Name = "ControlPanel";
            this.Size = new System.Drawing.Size(200, 459);
            this.cpanelSplitContainer.Panel1.ResumeLayout(false);
            this.cpanelSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.ToolTip panelButtonToolTips;
        private System.Windows.Forms.Timer timer1;
        private PictureComboBox pluginSelectorCombo;
	}
}
