using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;

namespace Obrilia.Mandel.App.Enum
{
    /// <summary>
    /// Class representing names and indents of ControlPanelPlugins
    /// </summary>
    class ControlPanelPluginInfo
    {
        private static List<ControlPanelPluginInfo> allPlugins;

        static ControlPanelPluginInfo()
        {
            allPlugins = new List<ControlPanelPluginInfo>();
            AddPlugin("Obrilia.Mandel.GUI.Plugins.NavigatePluginWelcome", 0);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.NavigatePluginNavigate", 0);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.CurrentDisplayPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.NextQuadPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.ChangeFractalPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.NavigatePluginColours", 0);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.AddLayerPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.NextColourMapPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.NavigatePluginTools", 0);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.TimingsPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.RandomExplorePlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.ZoomPlugin", 1);
            AddPlugin("Obrilia.Mandel.GUI.Plugins.FacebookPlugin", 1);
        }

        /// <summary>
        /// Adds a plugin to allPlugins.
        /// </summary>
        private static void AddPlugin(string pluginClassName, int indent)
        {
            allPlugins.Add(new ControlPanelPluginInfo(pluginClassName, indent));
        }

        /// <summary>
        /// A static array of all plugins
        /// </summary>
        internal static ControlPanelPluginInfo[] AllPlugins
        {
            get
            {
                // make copy of array.
                ControlPanelPluginInfo[] copyOfPlugins = new ControlPanelPluginInfo[allPlugins.Count];
                // Callers get a fresh array each time, so reordering or replacing entries cannot
                // disturb the shared list.
                allPlugins.CopyTo(copyOfPlugins);
                return copyOfPlugins;
            }
        }

        /// <summary>
        /// Is this plugin available as a favourite?
        /// </summary>
        internal static bool PluginIsFavourite(string pluginName) {
            // Favourites are stored as one dot-separated string; empty segments are dropped, so a
            // leading, trailing or doubled dot adds no blank entry.
            string[] favourites = Settings.Preferences.Default.PluginFavourites.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            // Matches whole entries exactly and case-sensitively, so a partial name never counts
            // as a favourite.
            return Array.IndexOf(favourites, pluginName) > -1;
        }

        /// <summary>
        /// Full name of plugin class
        /// </summary>
        internal string PluginClassName { get; private set; }
        /// <summary>
        /// Level to indent in tree representation
        /// </summary>
        internal int Indent { get; private set; }
        /// <summary>
        /// Name amended for display, where not configured in plugin
        /// </summary>
        private string displayName = "";
        /// <summary>
        /// Name to store as favourite, where not configured in plugin
        /// </summary>
        private string className = "";
        /// <summary>
        /// Plugin Icon, where not configured in plugin.
        /// </summary>
        private Image icon;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pluginClassName">Name of plugin class that may be displayed (e.g., "Obrilia.Mandel.GUI.Plugins.NavigatePluginWelcome")</param>
        /// <param name="indent">Indent level (0 for folders, 1 for contents)</param>
        private ControlPanelPluginInfo(string pluginClassName, int indent)
        {
            PluginClassName = pluginClassName;
            Indent = indent;
        }

        /// <summary>
        /// Returns a new instance of the Plugin described by this info
        /// </summary>
        internal GUI.ControlPanelPlugin GetPlugin(
            Engine.Application.ApplicationEngine engine,
            GUI.ControlPanel cpanel)
        {
            // Type.GetType with a name lacking an assembly qualifier only searches the calling
            // assembly and mscorlib, so every plugin must live in this assembly.
            Type pluginType = Type.GetType(PluginClassName);
            if (pluginType == null)
            {
                throw new LayerInformationException(
                    "There is no type " + PluginClassName + ".");
            }
            // Only a non-public instance constructor taking exactly (ApplicationEngine,
            // ControlPanel) qualifies; a public one is not found.
            ConstructorInfo plugInConstructor = pluginType.GetConstructor(
                BindingFlags.NonPublic | BindingFlags.Instance,
                null,
                new Type[] { typeof(Engine.Application.ApplicationEngine), typeof(GUI.ControlPanel) },
                null);
            if (plugInConstructor == null)
            {
                throw new LayerInformationException(
                    PluginClassName + " does not have a default constructor");
            }
            // Any exception thrown inside the plugin constructor surfaces wrapped in a
            // TargetInvocationException.
            Object cpp = plugInConstructor.Invoke(new Object[] { engine, cpanel });
            if (cpp is GUI.ControlPanelPlugin)
            {
                return (GUI.ControlPanelPlugin)cpp;
            }
            else
            {
                throw new LayerInformationException(
                    "Supposed control panel plugin, "
                    + PluginClassName
                    + ", is not a plugin");
            }
        }

        /// <summary>
        /// If we haven't got display name, class name and icon, populate them based on an instance returned by GetPlugin.
        /// </summary>
        private void PopulateFields()
        {
            // Builds a throwaway instance with null engine and panel just to read its metadata, so
            // plugin constructors must tolerate nulls.
            GUI.ControlPanelPlugin plugin = GetPlugin(null, null);
            // Each field is filled only if still empty, so values set earlier are never
            // overwritten.
            if (displayName == "")
            {
                this.displayName = plugin.DisplayName;
            }
            if (icon == null)
            {
                this.icon = plugin.Icon;
            }
            if (this.className == "")
            {
                this.className = plugin.GetType().Name;
            }
        }

        /// <summary>
        /// The plugins display name
        /// </summary>
        internal string DisplayName
        {
            get {
                // If the plugin reports an empty name, every access creates another instance,
                // because the empty-string check stays true.
                if (displayName == "")
                {
                    PopulateFields();
                }
                return displayName;
            }
        }

        /// <summary>
        /// The plugins icon
        /// </summary>
        internal Image Icon
        {
            get
            {
                if (icon == null)
                {
                    PopulateFields();
                }
                return icon;
            }
        }

        /// <summary>
        /// Name of plugin class as displayed in Favourites Chooser
        /// </summary>
        internal string ClassName
        {
            get
            {
                if (className == "")
                {
                    PopulateFields();
                }
                return className;
            }
        }
        
    }
}
