using System.Configuration;
using System.Linq;

namespace Velberel.Utils.Configuration
{
    /// <summary>
    /// Reads the application settings.
    /// </summary>
    public static class ConfigurationUtil
    {
        public static bool ExistConfigurationSetting(string key)
        {
            return ConfigurationManager.AppSettings.AllKeys.Contains(key);
        }

        public static string GetConfigurationSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static string GetConfigurationSetting(string key, string defaultValue)
        {
            return ExistConfigurationSetting(key) ? ConfigurationManager.AppSettings[key] : defaultValue;
        }
    }
}
