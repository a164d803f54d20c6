using System;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Exception texts for the market watch's error log lines.
    /// </summary>
    public static class CharacterConversions
    {
        public static string GetExceptionMessage(Exception ex)
        {
            return ex == null ? string.Empty : ex.Message;
        }

        public static string GetInnerMostMessage(Exception ex)
        {
            if (ex == null) return string.Empty;
            while (ex.InnerException != null) ex = ex.InnerException;
            return ex.Message;
        }
    }
}
