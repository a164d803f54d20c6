namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The settings sections that the defaults of UserSettings write to: the shared instance of each section.
    /// </summary>
    public static class SettingsService
    {
        public static GeneralSettings GeneralSettings { get { return GeneralSettings.Reference; } }
        public static LayOutSettings LayoutSettings { get { return LayOutSettings.Reference; } }
        public static MKTSettings MarketWatchSettings { get { return MKTSettings.Reference; } }
    }
}
