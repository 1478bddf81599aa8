using System.Configuration;

namespace Obrilia.Kuler.Properties
{
    /// <summary>
    /// Where the Kuler service is; a program (or a test) may point it elsewhere.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("http://kuler-api.adobe.com/rss")]
        public string KulerBaseUrl
        {
            get { return (string)this["KulerBaseUrl"]; }
            set { this["KulerBaseUrl"] = value; }
        }
    }
}
