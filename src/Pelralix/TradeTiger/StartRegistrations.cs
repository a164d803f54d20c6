using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>The user settings file the main window's start-up registers from the program's folders (FoldersPath.AppDataSettingsPath).</summary>
    public static class UserSettingsXMLOperation
    {
        public static string SettingsFile { get; private set; }

        public static void Register(FoldersPath folders)
        {
            SettingsFile = folders.AppDataSettingsPath;
        }
    }

    /// <summary>The window the indices' static data is shown in, registered by the main window's start-up.</summary>
    public static class IndicesStaticData
    {
        public static MainWindow Window { get; private set; }

        public static void Register(MainWindow window)
        {
            Window = window;
        }
    }

    /// <summary>The window the web application's data files are kept for, set by the layout load.</summary>
    public static class WebAppDataFiles
    {
        public static MainWindow Window { get; private set; }

        public static void Initialize(MainWindow window)
        {
            Window = window;
        }
    }
}
