using System.Configuration;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The members the main window's constructor piece reads from Utility, written from its calls.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>Makes the window the owner every window opened through Utility takes (WPFParent).</summary>
        public static void RegisterMainWindow(Window window)
        {
            WPFParent = window;
        }

        /// <summary>
        /// Sets an appSettings key of the program's configuration file (added when missing); with save the file is
        /// written and the section read again, so ConfigurationManager.AppSettings gives the new value.
        /// </summary>
        public static void UpdateAppSetting(string key, string value, bool save)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings[key] == null)
                config.AppSettings.Settings.Add(key, value);
            else
                config.AppSettings.Settings[key].Value = value;
            if (save)
            {
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        /// <summary>Whether the program runs as installed: the appSettings value of this name is "true" (no setting: not installed).</summary>
        public static bool IsInstalledMode()
        {
            return ConfigurationManager.AppSettings["IsInstalledMode"] == "true";
        }
    }
}
