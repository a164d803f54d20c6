namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// True when the scrip masters of the segments the user's application needs are ready
        /// (IsScripMasterDownloaded); the main window's search key opens the scrip list only then.
        /// </summary>
        internal bool IsScripMasterLoaded
        {
            get { return IsScripMasterDownloaded(); }
        }
    }
}
