using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.ScripMasterDownloader
{
    public partial class MasterDownloaderControl
    {
        /// <summary>The lines of the exchanges' master download progress, in the order they came ("exchange: state").</summary>
        public readonly ObservableCollection<string> MasterLog = new ObservableCollection<string>();

        /// <summary>An exchange's master download progress (the MF exchange's handlers): a line of MasterLog.</summary>
        public void UpdateMasterLog(string exchange, string state)
        {
            MasterLog.Add(exchange + ": " + state);
        }
    }
}
