using System.Configuration;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The members the main window's constructor reads from Utility.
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

        /// <summary>
        /// The embedded browser for the options given, on its way to their address: WebView2 where it is enabled, else
        /// Gecko where its add-on is enabled; null when neither is.
        /// </summary>
        public static Pelralix.TradeTiger.WebBrowserHelper OpenActiveXControl(Window owner, BrowserOptions options)
        {
            Pelralix.TradeTiger.WebBrowserHelper browser = null;
            if (Constants.IsWebview2Enabled)
                browser = new A.VMT();
            else if (Constants.IsGeckoBrowEnabled)
                browser = new A.PMT();
            if (browser != null)
                browser.Navigate(options);
            return browser;
        }

        /// <summary>Whether the program runs as installed: the appSettings value of this name is "true" (no setting: not installed).</summary>
        public static bool IsInstalledMode()
        {
            return ConfigurationManager.AppSettings["IsInstalledMode"] == "true";
        }

        /// <summary>Brings the window that holds the element to the front of the others and activates it.</summary>
        public static void ShiftWindowOntop(FrameworkElement element)
        {
            Window window = element == null ? null : Window.GetWindow(element);
            if (window == null)
                return;
            window.Topmost = true;
            window.Topmost = false;
            window.Activate();
        }

        /// <summary>A chart window that can still be worked on: made and loaded (not closed).</summary>
        public static bool IsValidControl(Window window)
        {
            return window != null && window.IsLoaded;
        }

        /// <summary>
        /// Takes the clip off a chart window when the main window is maximised or restored, so it draws whole in the new
        /// size; a minimised main window leaves it as it is.
        /// </summary>
        public static void removeClip(Window window, WindowState mainWindowState)
        {
            if (window != null && mainWindowState != WindowState.Minimized)
                window.Clip = null;
        }
    }
}
