namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>The name of the message the report openers log an error under, valued by its own name as Constants' other messages are.</summary>
        public static string DNLDevoloperMsg = "DNLDevoloperMsg";

        /// <summary>The name of the message the scrip master download logs when it fails (MainWindow.AllScripMasterDownloader).</summary>
        public static string DownloadScripMasterFailed = "DownloadScripMasterFailed";
    }
}
