using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Downloader
{
    /// <summary>
    /// The events of the version downloader that the client wires when it makes the downloader
    /// (TradeTigerClient.InitializeVersionDownloader), as that wiring and its handlers use them.
    /// </summary>
    public partial class VersionDownloader
    {
        /// <summary>The handler of a log line of the downloader.</summary>
        public delegate void OnLoggerHanlder(object sender, string message);

        /// <summary>The handler of a message the downloader asks to show.</summary>
        public delegate void OnShowMessageBoxHanlder(object sender, Constants.MessageEventArgs e);

        /// <summary>The handler of an action code of the downloader (hide, show, shut down, exit).</summary>
        public delegate void OnActionHandler(object sender, Constants.ActionEventArgs e);

        /// <summary>The handler of a change of the downloader's settings (whether the secure link is to open).</summary>
        public delegate void OnDownloaderUserSettingsChanged(bool openSecureLink);

        /// <summary>A log line of the downloader.</summary>
        public event OnLoggerHanlder OnLogger;

        /// <summary>A message the downloader asks to show.</summary>
        public event OnShowMessageBoxHanlder OnShowMessageBox;

        /// <summary>An action code of the downloader.</summary>
        public event OnActionHandler OnAction;

        /// <summary>A change of the downloader's settings.</summary>
        public event OnDownloaderUserSettingsChanged UserSettingsChanged;
    }
}
