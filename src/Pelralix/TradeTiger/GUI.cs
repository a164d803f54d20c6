using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The settings of the main window's tool windows (MainWindow's CreateUserSettingsToolWindow).
    /// </summary>
    public static class GUI
    {
        /// <summary>
        /// Checks a tool window's content against the tool window settings.
        /// </summary>
        public static class WindowSetting
        {
            /// <summary>
            /// Called once the content is set in its tool window (new or reused): the content keeps the look its own
            /// .xaml gives it, so nothing is changed.
            /// </summary>
            public static void CheckForToolwindowSetting(UserControl content)
            {
            }
        }
    }
}
