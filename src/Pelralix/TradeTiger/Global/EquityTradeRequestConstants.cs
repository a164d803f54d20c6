
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Action types of the equity trade requests.
    /// </summary>
    public static class EquityTradeRequestConstants
    {
    }
}
