namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The NPS portfolio the server last sent, held in Constants.NpsData.
    /// </summary>
    public class NpsPortfolioResponse
    {
    }
}
