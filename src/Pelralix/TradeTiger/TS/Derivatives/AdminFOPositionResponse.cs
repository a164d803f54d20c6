namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// One row of the admin F&amp;O position report; the exchange classes keep a list of them.
    /// </summary>
    public class AdminFOPositionResponse
    {
    }
}
