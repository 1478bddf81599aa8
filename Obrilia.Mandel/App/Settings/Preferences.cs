/*
 * Declares the user-scoped settings as typed properties over ApplicationSettingsBase, each getter
 * and setter going through the indexer under its own name. Each default is given as text that the
 * settings system converts to the property's type when no stored value exists. One shared,
 * synchronized instance is reached through Default. Save marks every value as changed first, so
 * defaults are written too. The zoom settings come in factor and auto-draw pairs, one pair for
 * each mouse button and click count.
 */
using System.ComponentModel;
using System.Configuration;

namespace Obrilia.Mandel.App.Settings
{
    /// <summary>
    /// The user's preferences, kept between runs. Besides the properties, a setting can be read
    /// by its name through the indexer (as ClickActions does), and PropertyChanged tells of each
    /// change. The Options form shows the browsable ones; the rest have their own pages there.
    /// </summary>
    internal sealed class Preferences : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// locked. The instance is built once, when the class is first used.
        /// </summary>
        private static Preferences defaultInstance = (Preferences)Synchronized(new Preferences());

        internal static Preferences Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes a setting that is still at its default as an empty value, which loads back
        /// empty; each value is set to itself first, so that all are written as they stand.
        /// </summary>
        public override void Save()
        {
            // Reading PropertyValue loads the default of any setting not yet read, and assigning
            // it marks the value as changed, so base.Save finds every setting to write.
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }

        /// <summary>
        /// Each indexer key must match the property name exactly, since settings are stored and
        /// looked up by that name. A mismatch fails at run time, not at build time.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoStartFileDrag
        {
            get { return (bool)this["AutoStartFileDrag"]; }
            set { this["AutoStartFileDrag"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoStartFileOpen
        {
            get { return (bool)this["AutoStartFileOpen"]; }
            set { this["AutoStartFileOpen"] = value; }
        }

        /// <summary>
        /// The default text is parsed as the whole number 640.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("640")]
        public int DefaultImageSize
        {
            get { return (int)this["DefaultImageSize"]; }
            set { this["DefaultImageSize"] = value; }
        }

        /// <summary>
        /// This setting is hidden from the Options grid, as are two of the settings below.
        /// </summary>
        [UserScopedSetting, Browsable(false), DefaultSettingValue("")]
        public string FacebookAuthKey
        {
            get { return (string)this["FacebookAuthKey"]; }
            set { this["FacebookAuthKey"] = value; }
        }

        /// <summary>
        /// The default is a template with three names in braces, kept here as plain text; nothing
        /// in this class fills them.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("{FractalName} at a magnification of {Magn}, calculated in {CalcTime}")]
        public string FacebookUploadCaption
        {
            get { return (string)this["FacebookUploadCaption"]; }
            set { this["FacebookUploadCaption"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool FacebookUseCaption
        {
            get { return (bool)this["FacebookUseCaption"]; }
            set { this["FacebookUseCaption"] = value; }
        }

        /// <summary>
        /// Stored as an int with a default of 0; this class sets no range on it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int MultiProc_Max
        {
            get { return (int)this["MultiProc_Max"]; }
            set { this["MultiProc_Max"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool MultiProc_On
        {
            get { return (bool)this["MultiProc_On"]; }
            set { this["MultiProc_On"] = value; }
        }

        /// <summary>
        /// Hidden from the grid; its default is eight plugin names joined by dots.
        /// </summary>
        [UserScopedSetting, Browsable(false), DefaultSettingValue("CurrentDisplayPlugin.NextQuadPlugin.ChangeFractalPlugin.AddLayerPlugin.NextColourMapPlugin.RandomExplorePlugin.ZoomPlugin.FacebookPlugin")]
        public string PluginFavourites
        {
            get { return (string)this["PluginFavourites"]; }
            set { this["PluginFavourites"] = value; }
        }

        /// <summary>
        /// RandomMaxPercent and RandomMinPercent default to 60 and 20. Each is stored on its own,
        /// with no check between them here.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("60")]
        public double RandomMaxPercent
        {
            get { return (double)this["RandomMaxPercent"]; }
            set { this["RandomMaxPercent"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("20")]
        public double RandomMinPercent
        {
            get { return (double)this["RandomMinPercent"]; }
            set { this["RandomMinPercent"] = value; }
        }

        [UserScopedSetting, Browsable(false), DefaultSettingValue("com")]
        public string ZazzleTLD
        {
            get { return (string)this["ZazzleTLD"]; }
            set { this["ZazzleTLD"] = value; }
        }

        /// <summary>
        /// The defaults for zooming in are 2 for a single left click, 10 for a single right click,
        /// 4 for a double left click and 100 for a double right click.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public double ZoomPlusSingleLeftFactor
        {
            get { return (double)this["ZoomPlusSingleLeftFactor"]; }
            set { this["ZoomPlusSingleLeftFactor"] = value; }
        }

        /// <summary>
        /// Each Auto setting defaults to True and sits beside the factor for the same click.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomPlusSingleLeftAuto
        {
            get { return (bool)this["ZoomPlusSingleLeftAuto"]; }
            set { this["ZoomPlusSingleLeftAuto"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("10")]
        public double ZoomPlusSingleRightFactor
        {
            get { return (double)this["ZoomPlusSingleRightFactor"]; }
            set { this["ZoomPlusSingleRightFactor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomPlusSingleRightAuto
        {
            get { return (bool)this["ZoomPlusSingleRightAuto"]; }
            set { this["ZoomPlusSingleRightAuto"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4")]
        public double ZoomPlusDoubleLeftFactor
        {
            get { return (double)this["ZoomPlusDoubleLeftFactor"]; }
            set { this["ZoomPlusDoubleLeftFactor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomPlusDoubleLeftAuto
        {
            get { return (bool)this["ZoomPlusDoubleLeftAuto"]; }
            set { this["ZoomPlusDoubleLeftAuto"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("100")]
        public double ZoomPlusDoubleRightFactor
        {
            get { return (double)this["ZoomPlusDoubleRightFactor"]; }
            set { this["ZoomPlusDoubleRightFactor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomPlusDoubleRightAuto
        {
            get { return (bool)this["ZoomPlusDoubleRightAuto"]; }
            set { this["ZoomPlusDoubleRightAuto"] = value; }
        }

        /// <summary>
        /// The ZoomMinus settings repeat the ZoomPlus defaults click for click, 2, 10, 4 and 100,
        /// with Auto on for all of them.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public double ZoomMinusSingleLeftFactor
        {
            get { return (double)this["ZoomMinusSingleLeftFactor"]; }
            set { this["ZoomMinusSingleLeftFactor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomMinusSingleLeftAuto
        {
            get { return (bool)this["ZoomMinusSingleLeftAuto"]; }
            set { this["ZoomMinusSingleLeftAuto"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("10")]
        public double ZoomMinusSingleRightFactor
        {
            get { return (double)this["ZoomMinusSingleRightFactor"]; }
            set { this["ZoomMinusSingleRightFactor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomMinusSingleRightAuto
        {
            get { return (bool)this["ZoomMinusSingleRightAuto"]; }
            set { this["ZoomMinusSingleRightAuto"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("4")]
        public double ZoomMinusDoubleLeftFactor
        {
            get { return (double)this["ZoomMinusDoubleLeftFactor"]; }
            set { this["ZoomMinusDoubleLeftFactor"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomMinusDoubleLeftAuto
        {
            get { return (bool)this["ZoomMinusDoubleLeftAuto"]; }
            set { this["ZoomMinusDoubleLeftAuto"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("100")]
        public double ZoomMinusDoubleRightFactor
        {
            get { return (double)this["ZoomMinusDoubleRightFactor"]; }
            set { this["ZoomMinusDoubleRightFactor"] = value; }
        }

        /// <summary>
        /// Last of the pairs. Any setting added here needs the UserScopedSetting and
        /// DefaultSettingValue attributes and an indexer key equal to its name, as every property
        /// here has.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ZoomMinusDoubleRightAuto
        {
            get { return (bool)this["ZoomMinusDoubleRightAuto"]; }
            set { this["ZoomMinusDoubleRightAuto"] = value; }
        }
    }
}
