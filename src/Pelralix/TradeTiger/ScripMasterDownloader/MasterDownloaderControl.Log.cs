namespace Pelralix.TradeTiger.ScripMasterDownloader
{
    public partial class MasterDownloaderControl
    {
        /// <summary>
        /// An exchange's master download progress (the MF exchange's handlers). The control has no view that shows a
        /// log, so the line is not kept.
        /// </summary>
        public void UpdateMasterLog(string exchange, string state)
        {
        }
    }
}
