
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Action types of the equity trade requests (written for a gap: no file held it; members as its callers use them).
    /// </summary>
    public static class EquityTradeRequestConstants
    {
    }
}
