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

    /// <summary>
    /// The default layout's general section under the name the settings screen writes to: no
    /// file holds a separate store for it, so it is the program's one GeneralSettings instance.
    /// </summary>
    public static class UserSettingDefaultLayoutHandler
    {
        public static GeneralSettings Instance { get { return GeneralSettings.Instance; } }
    }

    /// <summary>
    /// The default layout's layout section under the name the settings screen writes to: no
    /// file holds a separate store for it, so it is the program's one LayOutSettings instance.
    /// </summary>
    public static class LayoutConfigDefaultLayoutHandler
    {
        public static LayOutSettings Instance { get { return LayOutSettings.Reference; } }
    }
}
