using System.Windows.Controls;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The earnings page of news and events, beside FNA, IPO and the others (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public partial class Earnings : UserControl
    {
    }
}
