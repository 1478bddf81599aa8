using System.Configuration;

namespace Obrilia.SocNetLib.Facebook.Properties
{
    /// <summary>
    /// Where the Facebook Graph API is; a program (or a test) may point it elsewhere.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("https://graph.facebook.com")]
        public string GraphUrl
        {
            get { return (string)this["GraphUrl"]; }
            set { this["GraphUrl"] = value; }
        }
    }
}
