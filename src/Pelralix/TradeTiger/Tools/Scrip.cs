namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// One scrip row of the smart search result (SmartSearchViewModel.Result), which the window turns
    /// into a market watch item through the token of its exchange.
    /// </summary>
    public class Scrip
    {
    }
}
