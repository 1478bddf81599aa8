using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine.Application;

namespace Obrilia.Mandel.GUI.Plugins
{
    /// <summary>
    /// A folder page of the control panel: a heading, a few words, and a link to each plugin listed
    /// under it in ControlPanelPluginInfo, which makes that plugin the active one.
    /// </summary>
    public class NavigatePlugin : ControlPanelPlugin
    {
        private Label lblHeading;
        private Label lblIntroduction;
        private FlowLayoutPanel panelLinks;
        private string displayName;

        internal NavigatePlugin(ApplicationEngine engine, ControlPanel panel, string displayName, string introduction)
            : base(engine, panel)
        {
            this.displayName = displayName;
            lblHeading = new Label { AutoSize = true, Location = new Point(10, 8), Text = displayName };
            lblHeading.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblIntroduction = new Label { Location = new Point(10, 32), Size = new Size(180, 80), Text = introduction };
            panelLinks = new FlowLayoutPanel { Location = new Point(10, 116), Size = new Size(180, 270), FlowDirection = FlowDirection.TopDown };
            Controls.AddRange(new Control[] { lblHeading, lblIntroduction, panelLinks });
        }

        internal override string DisplayName
        {
            get { return displayName; }
        }

        internal override Image Icon
        {
            get { return Properties.Resources.plugin_Folder; }
        }

        /// <summary>
        /// The plugins that follow this page, up to the next page
        /// </summary>
        internal virtual List<ControlPanelPluginInfo> LinkedPlugins()
        {
            List<ControlPanelPluginInfo> linked = new List<ControlPanelPluginInfo>();
            bool under = false;
            foreach (ControlPanelPluginInfo info in ControlPanelPluginInfo.AllPlugins)
            {
                if (info.Indent == 0) under = info.PluginClassName == GetType().FullName;
                else if (under) linked.Add(info);
            }
            return linked;
        }

        /// <summary>
        /// The links are built when the page is first shown: building them reads each plugin's
        /// name, which creates the plugin, and a page must not do that while it is being created
        /// itself.
        /// </summary>
        internal override void PluginNowCurrent()
        {
            if (panelLinks.Controls.Count > 0) return;
            foreach (ControlPanelPluginInfo info in LinkedPlugins())
            {
                LinkLabel link = new LinkLabel { AutoSize = true, Text = info.DisplayName, Margin = new Padding(3, 4, 3, 4) };
                link.LinkClicked += (o, e) => ControlPanel.CurrentPluginDisplayName = ((LinkLabel)o).Text;
                panelLinks.Controls.Add(link);
            }
        }
    }

    public class NavigatePluginWelcome : NavigatePlugin
    {
        internal NavigatePluginWelcome(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel, "Welcome",
                "Click on the picture to zoom in, or choose a part of the control panel below, or from the list above.")
        {
        }

        /// <summary>
        /// Nothing is listed under the welcome page, so it leads to the other pages
        /// </summary>
        internal override List<ControlPanelPluginInfo> LinkedPlugins()
        {
            return new List<ControlPanelPluginInfo>(Array.FindAll(ControlPanelPluginInfo.AllPlugins,
                info => info.Indent == 0 && info.PluginClassName != GetType().FullName));
        }
    }

    public class NavigatePluginNavigate : NavigatePlugin
    {
        internal NavigatePluginNavigate(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel, "Navigate", "See where you are, choose the next area to draw, or change the fractal.")
        {
        }
    }

    public class NavigatePluginColours : NavigatePlugin
    {
        internal NavigatePluginColours(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel, "Colours", "Add colour layers to the picture, and edit the layers it has.")
        {
        }
    }

    public class NavigatePluginTools : NavigatePlugin
    {
        internal NavigatePluginTools(ApplicationEngine engine, ControlPanel panel)
            : base(engine, panel, "Tools", "Timings, random exploration, zoom series and sharing on Facebook.")
        {
        }
    }
}
