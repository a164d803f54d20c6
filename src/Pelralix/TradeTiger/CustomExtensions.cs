namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Helpers of the feed server exchanges' scrip look-ups.
    /// </summary>
    internal static class CustomExtensions
    {
        /// <summary>
        /// The exchange under which a look-up is made: the exchange's code, name or alias as given, without
        /// surrounding blanks (the look-ups list every code, name and alias they take).
        /// </summary>
        internal static string GetExchange(string exchangeName)
        {
            return exchangeName == null ? null : exchangeName.Trim();
        }
    }
}
