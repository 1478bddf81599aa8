/*
 * Loads the control panel onto a form, wired to a small engine, and checks that every plugin
 * listed in ControlPanelPluginInfo.AllPlugins can be made active by its display name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Obrilia.Mandel.App.Enum;
using Obrilia.Mandel.Engine.Application;
using Obrilia.Mandel.GUI;
using Xunit;
using static Obrilia.Tests.EngineTests;

namespace Obrilia.Tests
{
    public class ControlPanelTests
    {
        /// <summary>
        /// A control panel as the main window holds it, on a shown form
        /// </summary>
        internal static ControlPanel Panel(ApplicationEngine engine)
        {
            var form = new Form { Width = 260, Height = 560 };
            var panel = new ControlPanel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            panel.AddEngineListeners(engine);
            panel.AddPlugins(engine, new HelpProvider());
            form.Show();
            // Lets the newly shown form handle its pending messages before the test uses the
            // panel.
            Application.DoEvents();
            return panel;
        }

        [Fact]
        public void EveryPluginLoadsAndCanBeChosen()
        {
            Ui.Run(() =>
            {
                ApplicationEngine engine = Small();
                ControlPanel panel = Panel(engine);
                ControlPanelPluginInfo[] all = ControlPanelPluginInfo.AllPlugins;
                Assert.Equal(all[0].PluginClassName, panel.ActivePlugin.GetType().FullName);
                // Going through the list in reverse makes the first choice the last plugin, so the
                // panel has to switch away from the first plugin, which is active by default.
                foreach (ControlPanelPluginInfo info in all.Reverse())
                {
                    panel.CurrentPluginDisplayName = info.DisplayName;
                    Application.DoEvents();
                    Assert.Equal(info.PluginClassName, panel.ActivePlugin.GetType().FullName);
                }
                panel.FindForm().Close();
            });
        }
    }
}
