namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The log-off request the main window makes when it starts and keeps as its LogOffReq (its callers set no field).
    /// </summary>
    public class LogOffRequest
    {
    }
}
