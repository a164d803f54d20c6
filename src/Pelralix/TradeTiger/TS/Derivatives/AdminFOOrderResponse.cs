namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// One row of the admin F&amp;O order report; the exchange classes keep a list of them.
    /// </summary>
    public class AdminFOOrderResponse
    {
    }
}
