
namespace Pelralix.TradeTiger.Ticker
{
    /// <summary>
    /// One scrip's entry in the ticker (written for a gap: no file held it; members as FeedServerExchanges' ticker builders use them).
    /// </summary>
    public class TickerData
    {
    }
}
