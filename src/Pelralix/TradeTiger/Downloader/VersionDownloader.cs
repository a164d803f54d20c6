using System.Windows.Controls;

namespace Pelralix.TradeTiger.Downloader
{
    /// <summary>
    /// The version downloader screen the client opens in a tool window (members as its callers use them).
    /// </summary>
    public partial class VersionDownloader : UserControl
    {
    }
}
