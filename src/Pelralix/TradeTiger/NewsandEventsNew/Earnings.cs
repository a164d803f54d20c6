using System.Windows.Controls;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The earnings page of news and events, beside FNA, IPO and the others (members as its callers use them).
    /// </summary>
    public partial class Earnings : UserControl
    {
    }
}
