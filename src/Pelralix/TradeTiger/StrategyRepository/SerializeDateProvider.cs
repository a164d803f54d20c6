using System;
using System.IO;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// Where the repository keeps its cached data: one file a kind ("Call", "Trade", ...) in the
    /// strategy repository folder.
    /// </summary>
    public static class SerializeDateProvider
    {
        public static string GetStrategyPath(string name)
        {
            return Path.Combine(Constants.StrategyRepositoryFolder, name + ".dat");
        }
    }

    /// <summary>
    /// Codes and formats of the call feed.
    /// </summary>
    public static class ApplicationConstants
    {
        public const int CallStatus_NEWCALL = 1;
        public const int CallStatus_UPDATECALL = 2;

        /// <summary>The feed's date-time form, e.g. "06-01-80 00:00:00".</summary>
        public const string FULL_DATETIME_FORMAT = "dd-MM-yy HH:mm:ss";
    }

    public static class DateTimeExtensions
    {
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds since 1 Jan 1970 (UTC), e.g. 1 Jan 1970 00:01 gives 60.
        /// </summary>
        public static long ToSecondsLong(this DateTime value)
        {
            return (long)(value.ToUniversalTime() - epoch).TotalSeconds;
        }
    }
}
