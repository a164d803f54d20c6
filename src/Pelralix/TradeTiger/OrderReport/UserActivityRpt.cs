namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The parameters of a cash order's activity report; ReportsBase fills and reads them.
    /// </summary>
    public class UserActivityRpt
    {
    }
}
