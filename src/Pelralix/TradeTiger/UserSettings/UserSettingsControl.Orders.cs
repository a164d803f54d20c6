namespace Pelralix.TradeTiger.UserSettings
{
    /// <summary>
    /// Members the main window's settings tool window (MainWindow.CreateUserSettingsToolWindow) calls on this
    /// control.
    /// </summary>
    public partial class UserSettingsControl
    {
        /// <summary>
        /// Copies the saved preferences (the settings this control edits) into its controls; the settings tool window
        /// runs it each time it opens.
        /// </summary>
        public void LoadSettings()
        {
            LoadSavedSettings(currentSettings);
        }

        /// <summary>
        /// Refreshes the grids of an already made settings view (the shortcut list and the market-watch preview) before
        /// the tool window shows it again.
        /// </summary>
        public void RefreshSettings()
        {
            RefreshShortCuts();
            RefreshMarketWatchPreview();
        }
    }
}
