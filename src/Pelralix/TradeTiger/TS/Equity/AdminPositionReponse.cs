namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the admin cash position report; the cash exchange keeps a list of them.
    /// </summary>
    public class AdminPositionReponse
    {
    }
}
