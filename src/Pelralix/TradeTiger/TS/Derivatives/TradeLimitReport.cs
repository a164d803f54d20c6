namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// One row of the derivatives trade limit report; the exchange classes keep a list of them.
    /// </summary>
    public class TradeLimitReport
    {
    }
}
