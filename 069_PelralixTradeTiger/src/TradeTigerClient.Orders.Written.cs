namespace Pelralix.TradeTiger
{
    using System;

    /// <summary>
    /// Members the order pieces (TradeTigerClient.Orders*.cs) read that no piece declares, written from their calls.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The time stamp a request to the trading server carries (BuildQueryForSubsRequest puts one before and one
        /// after its fields): the local time now, in the layout the program writes its record time stamps in.
        /// </summary>
        private static string GetCurrentTimeStamp()
        {
            return DateTime.Now.ToString("dd MMM yyyy hh:mm:ss.fff tt");
        }
    }
}
