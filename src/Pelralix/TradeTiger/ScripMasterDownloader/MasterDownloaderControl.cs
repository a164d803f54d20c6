using System.Windows.Controls;

namespace Pelralix.TradeTiger.ScripMasterDownloader
{
    /// <summary>
    /// The scrip-master download screen that the exchanges report their master downloads to
    /// (TradeTigerClient.MasterDownloaderWindow).
    /// </summary>
    public partial class MasterDownloaderControl : UserControl
    {
    }
}
