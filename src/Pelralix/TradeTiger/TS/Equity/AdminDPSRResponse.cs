namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the admin DP/SR report; the cash exchange keeps a list of them.
    /// </summary>
    public class AdminDPSRResponse
    {
    }
}
