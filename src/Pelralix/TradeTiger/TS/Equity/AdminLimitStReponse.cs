namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// One row of the admin limit statement; the cash exchange keeps a list of them.
    /// </summary>
    public class AdminLimitStReponse
    {
    }
}
