namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The message the global watch's save shows when the service's reply holds no market watch (SaveScripListWindow);
    /// the key holds its own name.
    /// </summary>
    internal static class ExceptionMsg
    {
        internal const string ReceiveMessageErrorMW = "ReceiveMessageErrorMW";
    }
}
