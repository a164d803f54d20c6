namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The log a message goes to through GeneralEvents.RaiseMessageLog.
    /// </summary>
    public enum LogFileTypes
    {
        Exception
    }
}
