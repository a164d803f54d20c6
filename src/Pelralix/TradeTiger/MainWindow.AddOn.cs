namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the add-on download's progress (AddonDownload_ProgressChanged queues it at every fifth percent): written to the log.
        /// </summary>
        private void UpdateDownloadProgress(int progress)
        {
            Logger.Logger.GetInstance.Info("Add-on download " + progress + "%");
        }
    }
}
