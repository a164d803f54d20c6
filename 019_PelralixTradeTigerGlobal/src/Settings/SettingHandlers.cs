namespace Pelralix.TradeTiger.Global.Settings
{
    /// <summary>
    /// The general section under the name the settings screen writes to: the program's one
    /// GeneralSettings instance.
    /// </summary>
    public static class GeneralSettingHandler
    {
        public static GeneralSettings Instance { get { return GeneralSettings.Instance; } }
    }

    /// <summary>
    /// The layout section under the name the settings screen writes to: the program's one
    /// LayOutSettings instance.
    /// </summary>
    public static class LayoutConfig
    {
        public static LayOutSettings Instance { get { return LayOutSettings.Reference; } }
    }
}
