using System.Configuration;

namespace Obrilia.Mandel.Properties
{
    /// <summary>
    /// The application's fixed settings.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        internal static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Ten to the power Resources.MaxMag; beyond it a double no longer tells pixels apart.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("1E+13")]
        public double MaximumMagnification
        {
            get { return (double)this["MaximumMagnification"]; }
        }

        /// <summary>
        /// The id of the Facebook application that signs the user in; a placeholder here, like the
        /// program's other keys.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("YOUR_FACEBOOK_APP_ID")]
        public string FacebookApplicationId
        {
            get { return (string)this["FacebookApplicationId"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("48")]
        public int KeepUploadedImagesHours
        {
            get { return (int)this["KeepUploadedImagesHours"]; }
        }
    }
}
